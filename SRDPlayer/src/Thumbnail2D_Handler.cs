using UnityEngine;
using UnityEngine.Rendering;
using System.IO;

// THIS SCRIPT TAKES SCREENSHOTS
public class Thumbnail2D_Handler : Singleton<Thumbnail2D_Handler>
{

    private static Thumbnail2D_Handler instance;

    public Camera myCamera;

    bool takeScreenshotOnNextFrame;

    string filePath;
    string activeModelName;
    public int activePresetIndex;


    // put in a new folder only for thumbnails
    private const string temp = "TempThumbnails";

    public string combinedPath
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, temp);
        }
    }

    private void Awake()
    {
        instance = this;
        RenderPipelineManager.endFrameRendering += RenderPipelineManager_endFrameRendering;
    }

    private void Start()
    {
        // Ensure the thumbnail folder exists
        if (!Directory.Exists(combinedPath))
        {
            Directory.CreateDirectory(combinedPath);
        }
    }

    private void RenderPipelineManager_endFrameRendering(ScriptableRenderContext arg1, Camera[] arg2)
    {
        if (takeScreenshotOnNextFrame)
        {
            SaveScreenShot();
            takeScreenshotOnNextFrame = false;
        }
    }

    void SaveScreenShot()
    {
        RenderTexture rt = myCamera.targetTexture;

        var renderResult = new Texture2D(rt.width, rt.height, TextureFormat.RGB24, false);
        var rect = new Rect(0, 0, rt.width, rt.height);

        RenderTexture previousActive = RenderTexture.active;
        RenderTexture.active = rt;
        renderResult.ReadPixels(rect, 0, 0);
        RenderTexture.active = previousActive;
        byte[] byteArray = renderResult.EncodeToJPG();

        filePath = Path.Combine(combinedPath + "\\" + activeModelName + activePresetIndex.ToString() + ".jpg");

        File.WriteAllBytes(filePath, byteArray);
        RenderTexture.ReleaseTemporary(rt);
        myCamera.targetTexture = null;
    }

    void TakeScreenshot(int width, int height, string modelName, int presetIndex)
    {
        myCamera.targetTexture = RenderTexture.GetTemporary(width, height, 16);
        activeModelName = modelName;
        activePresetIndex = presetIndex;
        takeScreenshotOnNextFrame = true;
    }

    public static void TakeScreenshot_Static(int width, int height, string modelName, int presetIndex)
    {
        instance.TakeScreenshot(width, height, modelName, presetIndex);
    }

    // Load in as button texture instead
    public static Texture2D LoadTexture(string ModelName, int presetID)
    {
        string filePath = Application.dataPath + "/Resources/ThumbnailsStorage/" + ModelName + presetID.ToString() + ".jpg";

        Texture2D tex = null;


        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(1, 1, TextureFormat.RGB24, false);
            tex.LoadImage(fileData);
        }

        return tex;
    }

    public static Texture2D LoadTextureViaPath(string filePath)
    {
        Texture2D tex = null;


        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(1, 1, TextureFormat.RGB24, false);
            tex.LoadImage(fileData);
        }

        return tex;
    }

    public static void DeleteTexture(string ModelName, int presetID)
    {
        string filePath = Application.dataPath + "/Resources/ThumbnailsStorage/" + ModelName + presetID.ToString() + ".jpg";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
            File.Delete(filePath + ".meta");

            //Refresh Project Window
            RefreshEditorProjectWindow();
        }
    }

    public static void RefreshEditorProjectWindow()
    {
#if UNITY_EDITOR
        UnityEditor.AssetDatabase.ImportAsset("Assets/Resources/ThumbnailsStorage");
#endif
    }
}
