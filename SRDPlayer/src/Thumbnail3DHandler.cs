/*
 * Turns a scene object into an impostor thumbnail, stores it on disk and rebuilds it later.
 * CreateThumbnail strips mesh components that have no mesh and builds an impostor with the
 * inspector's graph and sizes. It then writes the mesh as flattened JSON arrays, six material
 * values as JSON and the two impostor textures as PNGs under
 * persistentDataPath/3D_Thumbnails/<name>. The load methods reverse this, rebuilding a Mesh and a
 * copy of impostorMaterial from those same files. Saving and loading share folder layout, file
 * names and shader property names, so any change must be made on both sides.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using ProjectDawn.Impostor;
using System.Diagnostics;
using System.IO;

public class Thumbnail3DHandler : Singleton<Thumbnail3DHandler>
{
    /// <summary>
    /// Each thumbnail gets its own subfolder of this folder, named after the thumbnail;
    /// LoadAllThumbnails treats every subfolder as one thumbnail.
    /// </summary>
    readonly string thumbnailsFolder = "3D_Thumbnails";

    /// <summary>
    /// Template that LoadMaterial clones; its shader must expose the same properties that
    /// GetMaterialData reads from built impostors.
    /// </summary>
    [SerializeField] Material impostorMaterial;
    [SerializeField] public ImpostorGraph impostorGraph;

    /// <summary>
    /// These three values reach the builder under the input names "Frames", "Resolution" and
    /// "Resolution2".
    /// </summary>
    [SerializeField] public int frames = 14;
    [SerializeField] public int resolution = 4096;
    [SerializeField] public int resolution2 = 4096;

    /// <summary>
    /// Builds, saves and reports one thumbnail, returning its object together with its triangle
    /// count, build time and save time, all in seconds.
    /// </summary>
    public ThumbnailData CreateThumbnail(string _name, GameObject _gameObject, Transform _parent)
    {
        // Custom passes 0 and 1 stay off while the impostor is built and saved, and are switched
        // back on before any toast is shown.
        Singleton<Thumbnail2DHandler>.Instance.customPassVolume.customPasses[0].enabled = false;
        Singleton<Thumbnail2DHandler>.Instance.customPassVolume.customPasses[1].enabled = false;

        // The source object is modified in place before it is handed to the builder.
        GameObject thumbGameObject = CreateImpostor(_name, RemoveNullMesh(_gameObject), _parent, out float timeToCreate) ;

        SaveThumbnail(_name, thumbGameObject, out float timeToSave);

        Singleton<Thumbnail2DHandler>.Instance.customPassVolume.customPasses[0].enabled = true;
        Singleton<Thumbnail2DHandler>.Instance.customPassVolume.customPasses[1].enabled = true;
        // A toast appears only while the diorama save canvas is the active menu.
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.DIORAMA_SAVE_CANVAS)
        {
            string toastText = null;
            string completeTextString = null;
            // The chosen suffix is appended to the diorama name field; for example, the name
            // "Harbor" with English gives "Harbor Saved".
            switch (SettingsPanelController.settings.language.languageToUse)
            {
                case Language.ENGLISH:
                    toastText = " Saved";
                    completeTextString = Singleton<Diorama_UI>.Instance.inputFieldDioramaName.text + toastText;
                    break;
                case Language.CHINESE_T:
                    toastText = " 已保存";
                    completeTextString = Singleton<Diorama_UI>.Instance.inputFieldDioramaName.text + toastText;
                    break;
                case Language.FRENCH:
                    toastText = " Enregistré";
                    completeTextString = Singleton<Diorama_UI>.Instance.inputFieldDioramaName.text + toastText;
                    break;
                case Language.JAPANESE:
                    toastText = " を保存しました";
                    completeTextString = Singleton<Diorama_UI>.Instance.inputFieldDioramaName.text + toastText;
                    break;
                case Language.KOREAN:
                    toastText = " Saved";
                    completeTextString = Singleton<Diorama_UI>.Instance.inputFieldDioramaName.text + toastText;
                    break;
                case Language.SPANISH:
                    toastText = " Enregistré";
                    completeTextString = Singleton<Diorama_UI>.Instance.inputFieldDioramaName.text + toastText;
                    break;
                default:
                    toastText = " Saved";
                    completeTextString = Singleton<Diorama_UI>.Instance.inputFieldDioramaName.text + toastText;
                    break;
            }
            Singleton<DioramaToastMessages>.Instance.EnableToastMessages(DioramaToast.Diorama_SAVE,completeTextString);
        }

        // The index array holds three entries per triangle, so 36 indices give 12 triangles; the
        // last time value is passed as 0 because nothing is loaded here.
        return new ThumbnailData(thumbGameObject, (thumbGameObject.GetComponent<MeshFilter>().mesh.triangles.Length) / 3, timeToCreate, timeToSave, 0f);
    }
    /// <summary>
    /// Removes the MeshRenderer and MeshFilter wherever a filter has no shared mesh, and each
    /// SkinnedMeshRenderer that has no mesh. DestroyImmediate makes the removal take effect before
    /// the builder runs in the same call.
    /// </summary>
    GameObject RemoveNullMesh(GameObject obj)
    {
        var _meshFilters = obj.GetComponentsInChildren<MeshFilter>();
        foreach (var _meshFilter in _meshFilters)
        {
            if (_meshFilter.sharedMesh == null)
            {
                DestroyImmediate(_meshFilter.gameObject.GetComponent<MeshRenderer>());
                DestroyImmediate(_meshFilter);
            }
        }
        var _skinnedMeshRenderers = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (var _skinnedMeshRenderer in _skinnedMeshRenderers)
        {
            if (_skinnedMeshRenderer.sharedMesh == null)
            {
                DestroyImmediate(_skinnedMeshRenderer);
            }
        }
        return obj;
    }

    #region Impostor Creation
    /// <summary>
    /// Configures a temporary ImpostorBuilder by named inputs, builds, and puts the result's mesh
    /// and material on a new object named "&lt;name&gt;_Thumbnail" under _parent.
    /// </summary>
    GameObject CreateImpostor(string _name, GameObject _gameObject, Transform _parent, out float _timeTaken)
    {
        var _timer = new System.Diagnostics.Stopwatch();
        _timer.Start();

        var _builder = ScriptableObject.CreateInstance<ImpostorBuilder>();
        _builder.Graph = impostorGraph;
        _builder.SetGameObject("Source", _gameObject);
        _builder.SetInteger("Frames", frames);
        _builder.SetInteger("Resolution", resolution);
        _builder.SetInteger("Resolution2", resolution2);
        var _impostor = _builder.Build();

        var _thumbnailGameObject = new GameObject(_name + "_Thumbnail");
        _thumbnailGameObject.transform.SetParent(_parent);
        _thumbnailGameObject.AddComponent<MeshFilter>().mesh = _impostor.Mesh;
        _thumbnailGameObject.AddComponent<MeshRenderer>().material = _impostor.Material;

        _timer.Stop();
        // Whole milliseconds are turned into seconds rounded to two places: 1234 ms becomes 1.234,
        // then 123.4, rounded to 123, giving 1.23.
        _timeTaken = _timer.ElapsedMilliseconds / 1000f;
        _timeTaken = Mathf.Round(_timeTaken * 100f) / 100f;
        // The builder is destroyed only after its mesh and material have been assigned to the new
        // object.
        DestroyImmediate(_builder);
        return _thumbnailGameObject;
    }
    #endregion

    #region Save Thumbnails
    /// <summary>
    /// Reads the mesh and material back from the built object and times the whole JSON and PNG
    /// write. "BaseAlpha" and "NormalDepth" must match the names that LoadMaterial sets.
    /// </summary>
    void SaveThumbnail(string _name, GameObject _gameObject, out float _timeTaken)
    {
        var _timer = new System.Diagnostics.Stopwatch();
        _timer.Start();
        var _meshData = GetMeshData(_gameObject.GetComponent<MeshFilter>().mesh);
        var _material = _gameObject.GetComponent<MeshRenderer>().material;
        var _materialData = GetMaterialData(_material);
        var _baseTexture = _material.GetTexture("BaseAlpha");
        var _normalTexture = _material.GetTexture("NormalDepth");
        SaveThumbnail(_name, _meshData, _materialData, _baseTexture, _normalTexture);
        _timer.Stop();
        _timeTaken = _timer.ElapsedMilliseconds / 1000f;
        _timeTaken = Mathf.Round(_timeTaken * 100f) / 100f;
    }
    /// <summary>
    /// Flattens every mesh channel to a plain array so that JsonUtility can serialize it. Vertices
    /// are sized by vertexCount and every other channel by its own length, so an unused channel
    /// becomes an empty array.
    /// </summary>
    MeshData GetMeshData(Mesh _mesh)
    {
        var _meshData = new MeshData();
        _meshData.name = _mesh.name;
        _meshData.vertices = GetFlattenedArray(_mesh.vertices, _mesh.vertexCount);
        _meshData.normals = GetFlattenedArray(_mesh.normals, _mesh.normals.Length);
        _meshData.tangets = GetFlattenedArray(_mesh.tangents, _mesh.tangents.Length);
        _meshData.triangles = GetFlattenedArray(_mesh.triangles, _mesh.triangles.Length);
        _meshData.colors = GetFlattenedArray(_mesh.colors, _mesh.colors.Length);
        _meshData.uv = GetFlattenedArray(_mesh.uv, _mesh.uv.Length);
        _meshData.uv2 = GetFlattenedArray(_mesh.uv2, _mesh.uv2.Length);
        _meshData.uv3 = GetFlattenedArray(_mesh.uv3, _mesh.uv3.Length);
        _meshData.uv4 = GetFlattenedArray(_mesh.uv4, _mesh.uv4.Length);
        _meshData.uv5 = GetFlattenedArray(_mesh.uv5, _mesh.uv5.Length);
        _meshData.uv6 = GetFlattenedArray(_mesh.uv6, _mesh.uv6.Length);
        _meshData.uv7 = GetFlattenedArray(_mesh.uv7, _mesh.uv7.Length);
        _meshData.uv8 = GetFlattenedArray(_mesh.uv8, _mesh.uv8.Length);
        return _meshData;
    }
    /// <summary>
    /// Vector i occupies slots 3i to 3i+2; for example, two vectors give six floats. A _count
    /// larger than the array throws.
    /// </summary>
    float[] GetFlattenedArray(Vector3[] _vectors, int _count)
    {
        var _array = new float[_count * 3];
        for (int i = 0; i < _count; i++)
        {
            _array[(i * 3) + 0] = _vectors[i].x;
            _array[(i * 3) + 1] = _vectors[i].y;
            _array[(i * 3) + 2] = _vectors[i].z;
        }
        return _array;
    }
    /// <summary>
    /// Same layout with a stride of four, so w is kept.
    /// </summary>
    float[] GetFlattenedArray(Vector4[] _vectors, int _count)
    {
        var _array = new float[_count * 4];
        for (int i = 0; i < _count; i++)
        {
            _array[(i * 4) + 0] = _vectors[i].x;
            _array[(i * 4) + 1] = _vectors[i].y;
            _array[(i * 4) + 2] = _vectors[i].z;
            _array[(i * 4) + 3] = _vectors[i].w;
        }
        return _array;
    }
    /// <summary>
    /// Stride two; only x and y are stored.
    /// </summary>
    float[] GetFlattenedArray(Vector2[] _vectors, int _count)
    {
        var _array = new float[_count * 2];
        for (int i = 0; i < _count; i++)
        {
            _array[(i * 2) + 0] = _vectors[i].x;
            _array[(i * 2) + 1] = _vectors[i].y;
        }
        return _array;
    }
    /// <summary>
    /// Stride four in r, g, b, a order, which GetColorFromArray reads back in the same order.
    /// </summary>
    float[] GetFlattenedArray(Color[] _colors, int _count)
    {
        var _array = new float[_count * 4];
        for (int i = 0; i < _count; i++)
        {
            _array[(i * 4) + 0] = _colors[i].r;
            _array[(i * 4) + 1] = _colors[i].g;
            _array[(i * 4) + 2] = _colors[i].b;
            _array[(i * 4) + 3] = _colors[i].a;
        }
        return _array;
    }
    /// <summary>
    /// Copies the first _count indices into a new array.
    /// </summary>
    int[] GetFlattenedArray(int[] _array, int _count)
    {
        var _flattenedArray = new int[_count];
        for (int i = 0; i < _count; i++)
        {
            _flattenedArray[i] = _array[i];
        }
        return _flattenedArray;
    }
    /// <summary>
    /// Captures the six shader values needed to restore the impostor look; the property names,
    /// including "_Alpha_Clip_Treshold", must match LoadMaterial and the shader.
    /// </summary>
    MaterialData GetMaterialData(Material _material)
    {
        var _materialData = new MaterialData();
        _materialData.smoothness = _material.GetFloat("_Smoothness");
        _materialData.metallic = _material.GetFloat("_Metallic");
        _materialData.size = _material.GetFloat("_ImpostorSize");
        _materialData.offset = _material.GetVector("_ImpostorOffset");
        _materialData.frames = _material.GetFloat("_ImpostorFrames");
        _materialData.alphaClipThreshold = _material.GetFloat("_Alpha_Clip_Treshold");
        return _materialData;
    }
    /// <summary>
    /// Copies a texture into a CPU-readable RGBA32 Texture2D by blitting it to a temporary
    /// RenderTexture and reading its pixels back. The previously active RenderTexture is restored
    /// afterwards, and the caller must destroy the returned texture.
    /// </summary>
    Texture2D GetTexture2DFromTexture(Texture texture)
    {
        RenderTexture currentRT = RenderTexture.active;
        RenderTexture renderTexture = new RenderTexture(texture.width, texture.height, 32);
        Graphics.Blit(texture, renderTexture);
        RenderTexture.active = renderTexture;
        Texture2D convertedTexture = new Texture2D(texture.width, texture.height, TextureFormat.RGBA32, false);
        convertedTexture.ReadPixels(new Rect(0, 0, texture.width, texture.height), 0, 0);
        convertedTexture.Apply();
        RenderTexture.active = currentRT;
        renderTexture.Release();
        Destroy(renderTexture);
        return convertedTexture;
    }
    /// <summary>
    /// Creates the folder if needed and always writes mesh.json. It writes material.json and each
    /// PNG only when the matching input is non-null. Existing files under the same name are
    /// overwritten.
    /// </summary>
    void SaveThumbnail(string _name, MeshData _meshData, MaterialData _materialData, Texture _baseTexture, Texture _normalTexture)
    {
        var _directoryPath = Path.Combine(Application.persistentDataPath, thumbnailsFolder, _name);
        if (!Directory.Exists(_directoryPath))
        {
            Directory.CreateDirectory(_directoryPath);
        }
        File.WriteAllText(Path.Combine(_directoryPath, "mesh.json"), JsonUtility.ToJson(_meshData));
        if (_materialData != null)
        {
            File.WriteAllText(Path.Combine(_directoryPath, "material.json"), JsonUtility.ToJson(_materialData));
        }
        if (_baseTexture != null)
        {
            var _baseTexture2D = GetTexture2DFromTexture(_baseTexture);
            File.WriteAllBytes(Path.Combine(_directoryPath, "baseTexture.png"), _baseTexture2D.EncodeToPNG());
            Destroy(_baseTexture2D);
        }
        if (_normalTexture != null)
        {
            var _normalTexture2D = GetTexture2DFromTexture(_normalTexture);
            File.WriteAllBytes(Path.Combine(_directoryPath, "normalTexture.png"), _normalTexture2D.EncodeToPNG());
            Destroy(_normalTexture2D);
        }
    }
    #endregion

    #region Load Thumbnails
    /// <summary>
    /// Returns null with _timeToLoad left at 0 when mesh.json or material.json is missing. The new
    /// object has no parent, unlike one from CreateThumbnail.
    /// </summary>
    public Transform LoadThumbnail(string _name, out float _timeToLoad)
    {
        _timeToLoad = 0;

        var _timer = new System.Diagnostics.Stopwatch();
        _timer.Start();
        var _mesh = LoadMesh(_name);
        if (_mesh == null) 
        {
            _timer.Stop();
            return null;
        }
        var _material = LoadMaterial(_name);
        if (_material == null)
        {
            _timer.Stop();
            return null;
        }
        var _meshGameObject = new GameObject(_name + "_Thumbnail");
        _meshGameObject.AddComponent<MeshFilter>().mesh = _mesh;
        _meshGameObject.AddComponent<MeshRenderer>().material = _material;
        _timer.Stop();
        _timeToLoad = _timer.ElapsedMilliseconds / 1000f;
        _timeToLoad = Mathf.Round(_timeToLoad * 100f) / 100f;
        return _meshGameObject.transform;
    }
    /// <summary>
    /// Returns null if mesh.json is absent. Vertices are set before triangles because Unity rejects
    /// indices that point past the vertex count.
    /// </summary>
    Mesh LoadMesh(string _name)
    {
        var _path = Path.Combine(Application.persistentDataPath, thumbnailsFolder, _name, "mesh.json");
        if (!File.Exists(_path)) { return null; }
        var _meshData = JsonUtility.FromJson<MeshData>(File.ReadAllText(_path));
        var _mesh = new Mesh();
        _mesh.name = _meshData.name;
        _mesh.SetVertices(GetVector3FromArray(_meshData.vertices));
        _mesh.SetNormals(GetVector3FromArray(_meshData.normals));
        _mesh.SetTangents(GetVector4FromArray(_meshData.tangets));
        _mesh.triangles = _meshData.triangles;
        _mesh.SetColors(GetColorFromArray(_meshData.colors));
        _mesh.SetUVs(0, GetVector2FromArray(_meshData.uv));
        _mesh.SetUVs(1, GetVector2FromArray(_meshData.uv2));
        _mesh.SetUVs(2, GetVector2FromArray(_meshData.uv3));
        _mesh.SetUVs(3, GetVector2FromArray(_meshData.uv4));
        _mesh.SetUVs(4, GetVector2FromArray(_meshData.uv5));
        _mesh.SetUVs(5, GetVector2FromArray(_meshData.uv6));
        _mesh.SetUVs(6, GetVector2FromArray(_meshData.uv7));
        _mesh.SetUVs(7, GetVector2FromArray(_meshData.uv8));
        return _mesh;
    }
    /// <summary>
    /// Integer division drops a trailing partial group; for example, seven floats yield two vectors
    /// and the last float is ignored.
    /// </summary>
    List<Vector3> GetVector3FromArray(float[] _array)
    {
        var _vector3Array = new List<Vector3>();
        for (int i = 0; i < _array.Length/3; i++)
        {
            _vector3Array.Add(new Vector3(_array[(i*3) + 0], _array[(i * 3) + 1], _array[(i*3) + 2]));
        }
        return _vector3Array;
    }
    List<Vector4> GetVector4FromArray(float[] _array)
    {
        var _vector3Array = new List<Vector4>();
        for (int i = 0; i < _array.Length/4; i++)
        {
            _vector3Array.Add(new Vector4(_array[(i*4) + 0], _array[(i*4) + 1], _array[(i*4) + 2], _array[(i*4) + 3]));
        }
        return _vector3Array;
    }
    List<Vector2> GetVector2FromArray(float[] _array)
    {
        var _vector2Array = new List<Vector2>();
        for (int i = 0; i < _array.Length/2; i++)
        {
            _vector2Array.Add(new Vector2(_array[(i*2) + 0], _array[(i*2) + 1]));
        }
        return _vector2Array;
    }
    List<Color> GetColorFromArray(float[] _array)
    {
        var _colorArray = new List<Color>();
        for (int i = 0; i < _array.Length/4; i++)
        {
            _colorArray.Add(new Color(_array[(i*4) + 0], _array[(i*4) + 1], _array[(i*4) + 2], _array[(i*4) + 3]));
        }
        return _colorArray;
    }
    /// <summary>
    /// Each call clones impostorMaterial, so thumbnails never share a material. A missing PNG
    /// leaves the template's texture in that slot.
    /// </summary>
    Material LoadMaterial(string _name)
    {
        var _path = Path.Combine(Application.persistentDataPath, thumbnailsFolder, _name, "material.json");
        if (!File.Exists(_path)) { return null; }
        var _materialData = JsonUtility.FromJson<MaterialData>(File.ReadAllText(_path));
        var _material = Instantiate(impostorMaterial);
        _material.SetFloat("_Smoothness", _materialData.smoothness);
        _material.SetFloat("_Metallic", _materialData.metallic);
        _material.SetFloat("_ImpostorSize", _materialData.size);
        _material.SetVector("_ImpostorOffset", _materialData.offset);
        _material.SetFloat("_ImpostorFrames", _materialData.frames);
        _material.SetFloat("_Alpha_Clip_Treshold", _materialData.alphaClipThreshold);
        _path = Path.Combine(Application.persistentDataPath, thumbnailsFolder, _name, "baseTexture.png");
        if (File.Exists(_path))
        {
            // LoadImage resizes this 0×0 texture to the size of the PNG.
            var _texture = new Texture2D(0, 0);
            _texture.LoadImage(File.ReadAllBytes(_path));
            _material.SetTexture("BaseAlpha", _texture);
        }
        _path = Path.Combine(Application.persistentDataPath, thumbnailsFolder, _name, "normalTexture.png");
        if (File.Exists(_path))
        {
            var _texture = new Texture2D(0, 0);
            _texture.LoadImage(File.ReadAllBytes(_path));
            _material.SetTexture("NormalDepth", _texture);
        }
        return _material;
    }
    /// <summary>
    /// Returns null when the root folder does not exist. Otherwise it returns one entry per
    /// subfolder, including null entries for incomplete ones, so the list's count equals the folder
    /// count. Only the total time is kept.
    /// </summary>
    public List<Transform> LoadAllThumbnails(out float _timeToLoad)
    {
        _timeToLoad = 0;
        var _path = Path.Combine(Application.persistentDataPath, thumbnailsFolder);
        if (!Directory.Exists(_path))
        {
            return null;
        }
        var _timer = new System.Diagnostics.Stopwatch();
        _timer.Start();
        var _thumbs = new List<Transform>();
        var _meshDatas = Directory.GetDirectories(_path);
        foreach (var _meshData in _meshDatas)
        {
            var _name = Path.GetFileName(_meshData);
            _thumbs.Add(LoadThumbnail(_name, out _));
        }
        _timer.Stop();
        _timeToLoad = _timer.ElapsedMilliseconds / 1000f;
        _timeToLoad = Mathf.Round(_timeToLoad * 100f) / 100f;
        return _thumbs;
    }
    #endregion

    #region Utility
    /// <summary>
    /// A thumbnail counts as present only when both JSON files exist; the PNGs are not checked,
    /// which matches what LoadThumbnail requires.
    /// </summary>
    public bool IsThumbnailPresent(string _name)
    {
        var _dirPath = Path.Combine(Application.persistentDataPath, thumbnailsFolder, _name);
        bool _meshPresent = File.Exists(Path.Combine(_dirPath, "mesh.json"));
        bool _materialPresent = File.Exists(Path.Combine(_dirPath, "material.json"));
        return _meshPresent && _materialPresent;
    }

    /// <summary>
    /// The folder is deleted recursively only when IsThumbnailPresent passes, so a folder holding
    /// just one of the JSON files is left on disk.
    /// </summary>
    public void DeleteThumbnail(string _name)
    {
        if (IsThumbnailPresent(_name))
        {
            Directory.Delete(Path.Combine(Application.persistentDataPath, thumbnailsFolder, _name), true);
        }
    }
    #endregion
}
