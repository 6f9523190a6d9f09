/*
 * Renders a given object through a dedicated camera into a JPEG thumbnail in the persistent data
 * folder. Other code can also check for a thumbnail or load it by model name.
 * TakeScreenshot_Static goes through the singleton instance because rendering needs the serialized
 * camera and lights. The screenshot lights stay off except during a render: Awake disables them,
 * and TakeScreenshot switches them on just before rendering and off again at the end.
 */
using System.IO;
using UnityEngine;

public class GridViewCameraScreenshotHandler : Singleton<GridViewCameraScreenshotHandler>
{
    [SerializeField] private Camera myCamera;
    [SerializeField] private GameObject[] screenshotLights;

    private void Awake()
    {
        DisableLights();
    }

    private void TakeScreenshot(GameObject _object, string _modelName, int _width, int _height)
    {
        string folderPath = Path.Combine(Application.persistentDataPath, "ThumbnailScreenshots");
        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }

        string absolutePath = Path.Combine(folderPath, _modelName + ".jpg");

        // Check if the screenshot already exists
        if (File.Exists(absolutePath))
        {
            // If a file for this name already exists it is kept, so each model name is rendered at
            // most once until its file is removed.
            return;
        }

        
        RenderTexture previousRenderTexture = RenderTexture.active;
        // Create a temporary render texture with the specified width and height.
        RenderTexture renderTexture = RenderTexture.GetTemporary(_width, _height);
        // ReadPixels below copies from whichever render texture is active, so this target must be
        // active before reading. The previously active one is saved so it can be restored
        // afterwards.
        RenderTexture.active = renderTexture;
        myCamera.targetTexture = renderTexture;
        // Layer 1 is set on the object and every child, including inactive ones, for the render.
        // The reset at the end puts each of them on layer 0, whatever layer it had before.
        SetLayer(_object, 1);
        EnableLights();
        myCamera.Render();

        // Create a new texture with the specified width and height.
        Texture2D screenshotTexture = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.RGB24, false);
        screenshotTexture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        screenshotTexture.Apply();

        File.WriteAllBytes(absolutePath, screenshotTexture.EncodeToJPG());
        // The texture is only needed for encoding, so it is destroyed as soon as the bytes are
        // written.
        Destroy(screenshotTexture);

        // Reset the render texture.
        RenderTexture.active = previousRenderTexture;
        myCamera.targetTexture = null;
        // The camera is detached from the temporary texture before that texture goes back to the
        // pool.
        RenderTexture.ReleaseTemporary(renderTexture);
        SetLayer(_object, 0);
        DisableLights();
    }

    private void SetLayer(GameObject _object, int _layer)
    {
        foreach (Transform trans in _object.GetComponentsInChildren<Transform>(true))
        {
            trans.gameObject.layer = _layer;
        }
    }

    private void EnableLights()
    {
        foreach (GameObject light in screenshotLights)
        {
            light.SetActive(true);
        }
    }
    
    private void DisableLights()
    {
        foreach (GameObject light in screenshotLights)
        {
            light.SetActive(false);
        }
    }

    // Static method to call TakeScreenshot with parameters
    public static void TakeScreenshot_Static(GameObject _object,  int width, int height, string modelName)
    {
        Singleton<GridViewCameraScreenshotHandler>.Instance.TakeScreenshot(_object, modelName, width, height);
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
            // The 1x1 size is a placeholder that LoadImage replaces with the decoded image size. A
            // missing file returns null, and nothing here destroys the returned texture.
            texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
            texture.LoadImage(fileData);
        }

        return texture;
    }
}
