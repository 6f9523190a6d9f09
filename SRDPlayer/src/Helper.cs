/*
 * Static helpers for texture and sprite work. They load image files from disk, reorder or pack
 * colour channels on the CPU or through a compute shader, and read render textures back into
 * Texture2D. They also save and load PNG thumbnails under StreamingAssets/Thumbnails, where
 * SaveTextureToFile and LoadThumbnail build the same path from a name. A quaternion is normalised
 * by its magnitude. One instance-level pair drives a material's emission pulse; it requires
 * SetPulsatemat to run before StartPulsating. ClearGarbage frees unreferenced assets.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Helper
{
    /// <summary>
    /// Material whose _EmissionColor StartPulsating rewrites; it is assigned only through
    /// SetPulsatemat, and StartPulsating dereferences it unchecked.
    /// </summary>
    private Material pulsateMat;
    public static void ClearLog()
    {
    }


    /// <summary>
    /// A missing file logs an error and returns null. The 2×2 texture is only a starting object
    /// that LoadImage refills. Normal and height maps instead get a mip-mapped texture created with
    /// linear set to true, so their values are treated as data rather than sRGB colour.
    /// </summary>
    public static Texture2D GetTexture(string path, Assimp.Managed.TextureType textureType)
    {
        if (!File.Exists(path))
        {
            Debug.LogError(path + " not found!");
            return null;
        }

        byte[] contents = File.ReadAllBytes(path);

        Texture2D texture = new Texture2D(2, 2);
        if (textureType == Assimp.Managed.TextureType.NORMALS || textureType == Assimp.Managed.TextureType.HEIGHT)
        {
            texture = new Texture2D(0, 0, TextureFormat.DXT5Crunched, true, true);
        }
        ImageConversion.LoadImage(texture, contents);
        return texture;
    }

    /// <summary>
    /// Moves the source's red channel into alpha, keeps green and zeroes red and blue. That places
    /// X in alpha and Y in green, the two channels Unity's DXT5nm normal unpacking reads. GetPixel
    /// needs the source to be CPU-readable. The output is linear and has no mipmaps.
    /// </summary>
    public static Texture2D ConvertNormalMapToUnity(Texture2D source)
    {
        Texture2D unityNormalMap = new Texture2D(source.width, source.height, TextureFormat.ARGB32, false, true);

        Color color = new Color();
        for (int i = 0; i < source.width; i++)
        {
            for (int j = 0; j < source.height; j++)
            {
                color.r = 0.0f;
                color.g = source.GetPixel(i, j).g;
                color.b = 0.0f;
                color.a = source.GetPixel(i, j).r;
                unityNormalMap.SetPixel(i, j, color);
            }
        }
        unityNormalMap.Apply();
        return unityNormalMap;
    }

    public static Texture2D PackTextureChannelCPU(Texture2D rgbTexture, Texture2D greyScaleTexture)
    {
        int width = 0, height = 0;


        // Sizes must match pixel for pixel; on a mismatch an error is logged and null is returned
        // rather than a partially packed texture.
        if (rgbTexture.width != greyScaleTexture.width || rgbTexture.height != greyScaleTexture.height)
        {
            Debug.LogError("Dimensions of the input texture maps for channel pack are not same");
            return null;
        }

        width = rgbTexture.width;
        height = rgbTexture.height;


        Texture2D packedTexture = new Texture2D(width, height, TextureFormat.RGBA32, false);

        for (int i = 0; i < width; ++i)
        {
            for (int j = 0; j < height; ++j)
            {
                Color rgbCol = rgbTexture.GetPixel(i, j);
                Color greyCol = greyScaleTexture.GetPixel(i, j);

                // Alpha is the luminance-weighted grayscale of the second texture. Example: RGB
                // (1, 0, 0) with grey (0.5, 0.5, 0.5) packs to (1, 0, 0, 0.5).
                Color packedCol = new Color(rgbCol.r, rgbCol.g, rgbCol.b, greyCol.grayscale);

                packedTexture.SetPixel(i, j, packedCol);
            }
        }
        packedTexture.Apply();

        return packedTexture;
    }

    public static Texture2D PackTextureChannelGPU(Texture2D rgbTexture, Texture2D greyScaleTexture, bool invertGreyScale = false)
    {
        ComputeShader computeShader = (ComputeShader)Resources.Load("ChannelPackCompute");

        RenderTexture outRT = new RenderTexture(rgbTexture.width, rgbTexture.height, 32)
        {
            enableRandomWrite = true
        };
        outRT.Create();

        int combinePackKernel = computeShader.FindKernel("CSMain");

        computeShader.SetTexture(combinePackKernel, "specMetalRGBTexture", rgbTexture);
        computeShader.SetTexture(combinePackKernel, "glossRoughRGBTexture", greyScaleTexture);
        computeShader.SetTexture(combinePackKernel, "outPackedTexture", outRT);
        computeShader.SetBool("invertGrayscale", invertGreyScale);

        // The group counts use integer division, for example 1024 / 8 = 128 and 1020 / 8 = 127.
        computeShader.Dispatch(combinePackKernel, outRT.width / 8, outRT.height / 8, 1);

        // ReadPixels copies from whichever render texture is active, so outRT is made active for
        // the copy. The previous target is then restored, and outRT is released and destroyed,
        // leaving only the returned linear RGBA32 texture.
        RenderTexture previousActive = RenderTexture.active;
        RenderTexture.active = outRT;
        Texture2D encodedOutTexture = new Texture2D(outRT.width, outRT.height, TextureFormat.RGBA32, false, true);
        encodedOutTexture.ReadPixels(new Rect(0, 0, outRT.width, outRT.height), 0, 0);
        encodedOutTexture.Apply();
        RenderTexture.active = previousActive;
        outRT.Release();
        UnityEngine.Object.Destroy(outRT);

        return encodedOutTexture;
    }

    public static Texture2D sRGBToDXTnm(Texture2D sRGBTexture)
    {

        Texture2D DXTnmTexture = new Texture2D(sRGBTexture.width, sRGBTexture.height, TextureFormat.RGBA32, false, true); //NOTE: linear set to true
        Color color = new Color();
        for (int i = 0; i < sRGBTexture.width; i++)
        {
            for (int j = 0; j < sRGBTexture.height; j++)
            {

                color.r = 1.0f;
                color.g = sRGBTexture.GetPixel(i, j).g;
                color.b = 0.0f;
                color.a = sRGBTexture.GetPixel(i, j).r;
                DXTnmTexture.SetPixel(i, j, color);
            }
        }
        DXTnmTexture.Apply();
        return DXTnmTexture;
    }

    /// <summary>
    /// Copies rTex's full rectangle into a width × height RGB24 texture, which drops alpha. rTex is
    /// left as RenderTexture.active afterwards.
    /// </summary>
    public static Texture2D GetTexture2D(RenderTexture rTex, int width, int height)
    {
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        RenderTexture.active = rTex;
        tex.ReadPixels(new Rect(0, 0, rTex.width, rTex.height), 0, 0);
        tex.Apply();
        return tex;
    }

    public static Sprite GetSprite(Texture2D tex2D)
    {
        return Sprite.Create(tex2D, new Rect(0.0f, 0.0f, tex2D.width, tex2D.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Encodes to PNG and writes to StreamingAssets/Thumbnails/&lt;name&gt;.png, creating the
    /// folder first; a file with the same name is overwritten.
    /// </summary>
    public static void SaveTextureToFile(Texture2D tex2D, string name)
    {
        byte[] bytes = tex2D.EncodeToPNG();
        string path = Application.streamingAssetsPath + "/Thumbnails/";
        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);
        System.IO.File.WriteAllBytes(path + name + ".png", bytes);
    }

    /// <summary>
    /// Reads the file SaveTextureToFile writes for the same name, or returns null when it is
    /// absent, and wraps it in a centred-pivot sprite via GetSprite.
    /// </summary>
    public static Sprite LoadThumbnail(string name)
    {
        string path = Application.streamingAssetsPath + "/Thumbnails/" + name + ".png";
        if (!File.Exists(path))
            return null;
        var tex = new Texture2D(2, 2);
        var fileData = File.ReadAllBytes(path);
        tex = new Texture2D(2, 2);
        tex.LoadImage(fileData);
        return GetSprite(tex);
    }

    /// <summary>
    /// Scales every component by one over the 4D length. Example: (0, 0, 0, 2) becomes (0, 0, 0,
    /// 1). An all-zero quaternion gives 1/0 = infinity and NaN components.
    /// </summary>
    public static Quaternion GetNormalized(Quaternion q)
    {
        float mag = 1 / Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return new Quaternion(q.x * mag, q.y * mag, q.z * mag, q.w * mag);
    }

    public void SetPulsatemat(Material _pulsateMat)
    {
        pulsateMat = _pulsateMat;
    }
    /// <summary>
    /// Each call sets one emission value from the current Time.time, so the material animates only
    /// if this runs repeatedly. PingPong moves between 0 and pulsateDistance, and Lerp clamps its
    /// factor to 0..1. Example: min 0, max 2, speed 1, distance 1 at time 0.25 gives 0.5. A
    /// distance above 1 holds the value at maxIntensity for part of each cycle.
    /// </summary>
    public void StartPulsating(float minIntensity, float maxIntensity, float pulsateSpeed, float pulsateDistance)
    {
        float emissionValue = Mathf.Lerp(minIntensity, maxIntensity, Mathf.PingPong(Time.time * pulsateSpeed, pulsateDistance));
        // Set the emission intensity
        Color emissionColor = pulsateMat.color * Mathf.LinearToGammaSpace(emissionValue);
        pulsateMat.SetColor("_EmissionColor", emissionColor);
    }

    internal static void ClearGarbage()
    {
        //No need to call GC.Collect on release as that causes a a stutter when allocated memory reaches it's threshold
        if (Debug.isDebugBuild)
        {
            System.GC.Collect();
        }
        // Runs in every build, unlike the collection above it.
        Resources.UnloadUnusedAssets();
    }

}
