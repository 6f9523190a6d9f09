/*
 * Puts an image material on the left, right and watcher skyboxes and cycles its texture through
 * images from streaming assets. The V key toggles a 360 video on two video players. Each image
 * path is imageName plus one entry of skybox_name, and each image is shown for ten seconds. The
 * previous texture is destroyed as the next one is applied.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine.Video;

public class SkyboxController : MonoBehaviour
{
    [Header("Skybox")]
    public Skybox skyboxWatcher;
    public Skybox skyboxLeft;
    public Skybox skyboxRight;

    [Header("Video Player")]
    public VideoPlayer VplayerLeft;
    public VideoPlayer VplayerRight;

    [Header("Materials")]
    public Material ImageMaterial;
    public Material VideoMaterial;
    public Material BlackMaterial;

    [Header("Paths")]
    public string videoName, imageName;
    public string videoPath, imagePath;

    [Header("Variables")]
    public string[] skybox_name;
    public Texture texture;
    public bool isVideoOn;
    private Texture2D loadedTexture;
    void Start()
    {
        videoName = @"360ImagesAndVideo\Video\space.mp4";
        videoPath = Path.Combine(Application.streamingAssetsPath, videoName);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.V))
            Show360Video();

    }
    public void Show360Images()
    {
        skyboxLeft.material = ImageMaterial;
        skyboxRight.material = ImageMaterial;
        skyboxWatcher.material = ImageMaterial;

        StartCoroutine(ChangeSkyBox());
    }

    public void Show360Video()
    {
        // Turning the video on sets the same URL on both players every time. Turning it off only
        // disables the players and leaves the URL in place.
        if (!isVideoOn)
        {
            isVideoOn = true;
            VplayerLeft.enabled = true;
            VplayerRight.enabled = true;
            VplayerLeft.url = videoPath;
            VplayerRight.url = videoPath;
        }
        else
        {
            VplayerLeft.enabled = false;
            VplayerRight.enabled = false;
            isVideoOn = false;
        }
    }
    public IEnumerator ChangeSkyBox()// change skybox
    {
        foreach (string skyboxName in skybox_name)
        {
            // The name is joined by plain concatenation, so imageName must already end with any
            // separator it needs.
            imagePath = Path.Combine(Application.streamingAssetsPath, imageName + skyboxName);
            Texture2D previousTexture = loadedTexture;
            loadedTexture = GetTexture(imagePath);
            texture = loadedTexture;
            SetTexture(texture);
            if (previousTexture != null)
                Destroy(previousTexture);
            yield return new WaitForSeconds(10f);
        }
    }

    public void SetTexture(Texture texture)
    {
        ImageMaterial.SetTexture("_MainTex", texture);
    }

    void OnDestroy()
    {
        // Frees the last texture that the cycle loaded.
        if (loadedTexture != null)
            Destroy(loadedTexture);
    }

    public static Texture2D GetTexture(string path)
    {
        // A missing file logs an error and returns null, and the caller then applies that null to
        // the material.
        if (!File.Exists(path))
        {
            Debug.LogError(path + " not found!");
            return null;
        }

        byte[] fileBytes = File.ReadAllBytes(path);
        // LoadImage resizes this 2x2 texture to the size of the decoded image.
        Texture2D texture2D = new Texture2D(2, 2);
        texture2D.LoadImage(fileBytes);

        return texture2D;
    }

}
