/*
 * Renders a model to a JPG thumbnail, named after the model, under the app's persistent data
 * folder, and later checks, loads or deletes that file. CreateThumbnail hides the scene theme
 * behind a screenshot theme and fits an offscreen camera to the model's mesh. It then renders into
 * a temporary texture, saves the image and restores every setting it changed.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using System.Linq;

public class Thumbnail2DHandler : Singleton<Thumbnail2DHandler>
{
    [SerializeField] private Camera myCamera;
    [SerializeField] public CustomPassVolume customPassVolume;
    [SerializeField] private GameObject ScreenShotTheme;
    [SerializeField] private float screenShotZoffset;

    private void SetLayer(GameObject _object, int _layer)
    {
        foreach (Transform i in _object.GetComponentsInChildren<Transform>(true))
        {
            i.gameObject.layer = _layer;
        }
    }

    private bool IsModelPresentInPrefabs(string modelName)
    {
        List<LayoutDataTuple> _list = LayoutDataHandler.Instance.elements;
        return _list.Any(x => x.isPrefab && x.prefabData.ModelName == modelName);
    }

    public void CreateThumbnail(GameObject _object, string _modelName, int _width, int _height, bool thumbnailUpdate = false)
    {

        string path = Path.Combine(Application.persistentDataPath, "ThumbnailScreenshots");

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        string filePath = Path.Combine(path, _modelName + ".jpg");

        // An existing file is kept unless thumbnailUpdate is set.
        if (File.Exists(filePath) && !thumbnailUpdate)
        {
            return;
        }

        // Both custom passes are off during the render and turned on again afterwards, so at least
        // two must exist.
        customPassVolume.customPasses[0].enabled = false;
        customPassVolume.customPasses[1].enabled = false;

        // The previous active texture is saved so it can be restored after ReadPixels, which reads
        // from the active texture.
        RenderTexture _currentActiveRT = RenderTexture.active;
        RenderTexture _renderTexture = RenderTexture.GetTemporary(_width, _height);

        RenderTexture.active = _renderTexture;
        myCamera.targetTexture = _renderTexture;

        // Every child moves to layer 1 here and to layer 0 afterwards, whatever layer it had
        // before.
        SetLayer(_object, 1);
        GameObject temp = SRDPlayer.Theme.ThemeController.Instance.GetThemeObject();
        temp.SetActive(false);
        ScreenShotTheme.SetActive(true);

        // The third argument is the horizontal half angle taken from the aspect ratio: with a 60°
        // field of view at 1920×1080, atan(tan 30° × 1.778) ≈ 45.7°.
        var proportions = new CamAutoPos(myCamera.transform.rotation, 1.0f / 2.0f * myCamera.fieldOfView,
         Mathf.Rad2Deg * Mathf.Atan(Mathf.Tan(Mathf.Deg2Rad * (myCamera.fieldOfView) / 2) * _width / _height),
         myCamera.nearClipPlane, myCamera.farClipPlane);

        // After fitting the camera to the mesh vertices, this pulls it back by screenShotZoffset
        // along its view direction.
        myCamera.transform.position = proportions.getCamPos(Singleton<SingleViewCameraScreenshotHandler>.Instance.getMeshVerts(_object)) +
                                                           (-screenShotZoffset) * myCamera.transform.forward;

        myCamera.Render();

        ScreenShotTheme.SetActive(false);
        temp.SetActive(true);

        Texture2D screenshot = new Texture2D(_renderTexture.width, _renderTexture.height, TextureFormat.ARGB32, false); // Support Transparancy
        screenshot.ReadPixels(new Rect(0, 0, _renderTexture.width, _renderTexture.height), 0, 0);

        screenshot.Apply();

        // Save the byte array to a file
        File.WriteAllBytes(filePath, screenshot.EncodeToJPG());
        Destroy(screenshot);

        RenderTexture.active = _currentActiveRT;
        myCamera.targetTexture = null;
        RenderTexture.ReleaseTemporary(_renderTexture);

        SetLayer(_object, 0);
        customPassVolume.customPasses[0].enabled = true;
        customPassVolume.customPasses[1].enabled = true;
    }

    public bool IsThumbnailPresent(string modelName)
    {
        string path = Path.Combine(Path.Combine(Application.persistentDataPath, "ThumbnailScreenshots"), modelName + ".jpg");

        return File.Exists(path);
    }

    public static Texture2D LoadThumbnail(string modelName)
    {
        string filePath = Path.Combine(Path.Combine(Application.persistentDataPath, "ThumbnailScreenshots"), modelName + ".jpg");

        Texture2D _tex2D = null;

        if (File.Exists(filePath))
        {
            Debug.Log("filePath : " + filePath);
            byte[] bytes = File.ReadAllBytes(filePath);

            // LoadImage resizes this 1×1 placeholder to the file's size; null is returned when the
            // file is missing.
            _tex2D = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            _tex2D.LoadImage(bytes);
        }

        return _tex2D;
    }

    public void DeleteThumbnail(string modelName)
    {
        // A thumbnail still used by a prefab element in the layout is kept.
        if (IsThumbnailPresent(modelName) && !IsModelPresentInPrefabs(modelName))
        {
            string path = Path.Combine(Path.Combine(Application.persistentDataPath, "ThumbnailScreenshots"), modelName + ".jpg");

            File.Delete(path);
        }
    }
}
