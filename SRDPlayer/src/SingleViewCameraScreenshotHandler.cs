/*
 * Makes a JPEG thumbnail of an object like the grid handler does, but frames the object first. It
 * collects the world-space vertices of active meshes under the object and passes them, with the
 * camera's rotation, field-of-view angles and clip planes, to CamAutoPos to get a camera position.
 * The camera is then pulled back along its forward axis by screenShotZoffset. During the render
 * the theme object is hidden and a separate screenshot backdrop is shown. Files use the same
 * ThumbnailScreenshots folder and naming as the grid handler, so both read and write the same
 * thumbnails.
 */
using System.Collections.Generic;
using System.IO;
using SRDPlayer.Theme;
using UnityEngine;

public class SingleViewCameraScreenshotHandler : Singleton<SingleViewCameraScreenshotHandler>
{
    [SerializeField] private Camera myCamera;
    [SerializeField] private GameObject ScreenShotTheme;
    [SerializeField] private float screenShotZoffset;


    private void TakeScreenshot(GameObject _object, string _modelName, int _width, int _height)
    {
        string folderPath = Path.Combine(Application.persistentDataPath, "ThumbnailScreenshots");
        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }

        string absolutePath = Path.Combine(folderPath, _modelName + ".jpg");

        // Check if the screenshot already exists
        if (File.Exists(absolutePath) && !Singleton<MenuController>.Instance.check_DioramaMode())
        {
            // Outside diorama mode an existing thumbnail is reused. In diorama mode this check
            // fails, so the thumbnail is rendered again and the file is overwritten.
            return;
        }

        RenderTexture previousRenderTexture = RenderTexture.active;
        // Create a temporary render texture with the specified width and height.
        RenderTexture renderTexture = RenderTexture.GetTemporary(_width, _height);
        RenderTexture.active = renderTexture;
        myCamera.targetTexture = renderTexture;
        SetLayer(_object, 1);

        //Turn off the theme to prevent it from being in the way
        GameObject theme = ThemeController.Instance.GetThemeObject();
        // GetThemeObject must return an object here. The theme is re-enabled right after Render
        // and before the pixels are read, which works because the image is already in the render
        // texture by then.
        theme.SetActive(false);
        ScreenShotTheme.SetActive(true);
        //Change camera View to fit the object
        CamAutoPos c = new CamAutoPos(myCamera.transform.rotation,
            //fovAngle
            0.5f * myCamera.fieldOfView,
            //hfovAngle
            Mathf.Rad2Deg * Mathf.Atan(Mathf.Tan(0.5f * Mathf.Deg2Rad * myCamera.fieldOfView) * _width / _height),
            //near
            myCamera.nearClipPlane,
            //far
            myCamera.farClipPlane);
        // The half horizontal angle comes from the half vertical angle and the aspect ratio. With
        // fieldOfView 60 at 1600x900, tan(30°) ≈ 0.577 times 16/9 gives about 1.026, whose
        // arctangent is about 45.7°. Multiplying by the float tangent first keeps width / height
        // out of integer division. A positive screenShotZoffset moves the camera back, away from
        // the computed position.
        myCamera.transform.position = c.getCamPos(getMeshVerts(_object)) + (-screenShotZoffset * myCamera.transform.forward);

        //Taking ScreenShot
        myCamera.Render();

        ScreenShotTheme.SetActive(false);
        theme.SetActive(true);

        // Create a new texture with the specified width and height.
        Texture2D screenshotTexture = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.RGB24, false);
        screenshotTexture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        screenshotTexture.Apply();

        File.WriteAllBytes(absolutePath, screenshotTexture.EncodeToJPG());
        Destroy(screenshotTexture);

        // Reset the render texture.
        RenderTexture.active = previousRenderTexture;
        myCamera.targetTexture = null;
        RenderTexture.ReleaseTemporary(renderTexture);
        SetLayer(_object, 0);
    }

    /// <summary>
    /// Removes mesh components whose sharedMesh is null, together with the MeshRenderer beside such
    /// a MeshFilter, so the vertex pass never reads a null mesh. DestroyImmediate is used because
    /// Destroy waits until the end of the frame, and the following GetComponentsInChildren calls
    /// would still return these components. The passed object is changed permanently and then
    /// returned.
    /// </summary>
    private GameObject RemoveNullMesh(GameObject obj)
    {
        foreach (MeshFilter child in obj.GetComponentsInChildren<MeshFilter>())
        {
            if (child.sharedMesh == null)
            {
                DestroyImmediate(child.gameObject.GetComponent<MeshRenderer>());
                DestroyImmediate(child);
            }
        }
        foreach (SkinnedMeshRenderer child in obj.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            if (child.sharedMesh == null)
            {
                DestroyImmediate(child);
            }
        }

        return obj;
    }

    /// <summary>
    /// Only meshes on objects active in the hierarchy are counted. Skinned meshes contribute their
    /// stored sharedMesh vertices, not their currently posed shape.
    /// </summary>
    public Vector3[] getMeshVerts(GameObject gobj)
    {
        RemoveNullMesh(gobj);
        List<Vector3[]> verts = new List<Vector3[]>();
        //Object에 있는 Mesh verts들 가져오기
        foreach (MeshFilter child in gobj.GetComponentsInChildren<MeshFilter>())
        {
            if (child.gameObject.activeInHierarchy)
            {
                verts.Add(transVec(child.transform.localToWorldMatrix, child.sharedMesh.vertices));
            }
        }
        foreach (SkinnedMeshRenderer child in gobj.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            if (child.gameObject.activeInHierarchy)
            {
                verts.Add(transVec(child.transform.localToWorldMatrix, child.sharedMesh.vertices));
            }
        }

        return combVec(verts.ToArray());
    }

    /// <summary>
    /// Maps each local vertex to world space with MultiplyPoint3x4, which applies position,
    /// rotation and scale without a projective divide. The input array is left unchanged.
    /// </summary>
    private Vector3[] transVec(Matrix4x4 mat, Vector3[] vec)
    {
        Vector3[] returnVec = new Vector3[vec.Length];
        for (int i = 0; i < vec.Length; i++)
        {
            returnVec[i] = mat.MultiplyPoint3x4(vec[i]);
        }

        return returnVec;
    }
    /// <summary>
    /// Flattens the per-mesh arrays into one. The first pass sums the lengths so the result is
    /// allocated once, and the second pass copies each array after the previous one. For lengths 3
    /// and 5, the result holds 8 points and the second array starts at index 3. With no meshes the
    /// result is empty.
    /// </summary>
    private Vector3[] combVec(Vector3[][] v)
    {
        int index = 0;
        int a = 0;
        foreach (Vector3[] i in v)
        {
            a += i.Length;
        }

        Vector3[] ret = new Vector3[a];

        foreach (Vector3[] i in v)
        {
            i.CopyTo(ret, index);
            index += i.Length;
        }

        return ret;
    }

    private void SetLayer(GameObject _object, int _layer)
    {
        foreach (Transform trans in _object.GetComponentsInChildren<Transform>(true))
        {
            trans.gameObject.layer = _layer;
        }
    }

    // Static method to call TakeScreenshot with parameters
    public static void TakeScreenshot_Static(GameObject _object,  int width, int height, string modelName)
    {
        Singleton<SingleViewCameraScreenshotHandler>.Instance.TakeScreenshot(_object, modelName, width, height);
    }

    // Static method to check if the screenshot file exists
    public static bool DoesTextureExist(string modelName)
    {
        string folderPath = Path.Combine(Application.persistentDataPath, "ThumbnailScreenshots");
        string filePath = Path.Combine(folderPath, modelName + ".jpg");
        return File.Exists(filePath);
    }

    // Static method to load the screenshot texture
    public static Texture2D LoadTexture(string modelName)
    {
        string folderPath = Path.Combine(Application.persistentDataPath, "ThumbnailScreenshots");
        string filePath = Path.Combine(folderPath, modelName + ".jpg");

        Texture2D texture = null;

        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
            texture.LoadImage(fileData);
        }

        return texture;
    }
}
