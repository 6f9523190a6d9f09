using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Single view and its menus, through the start's scene and typed lines.
[Collection("Host")]
public class ViewerJobsTests
{
    readonly List<string> exceptions = new List<string>();

    void Log(string message, string stack, LogType type)
    {
        if (type == LogType.Exception)
        {
            exceptions.Add(message + "\n" + stack);
        }
    }

    // Opens the single view on the grid's second sample (a key move first, as a user browses).
    Session OpenSingleView(Session s = null)
    {
        Application.logMessageReceived -= Log;
        Application.logMessageReceived += Log;
        s ??= new Session();
        s.Type("wait 40", "rightArrow", "wait 20", "enter", "wait 60");
        return s;
    }

    static Transform Model => ViewerDisplayParent.Instance.ModelGameObjectList[0].transform;

    // The single view's options list (Options key), down to the given row, chosen with enter.
    static string[] Row(int row)
    {
        var lines = new List<string> { "tab", "wait 40" };
        for (int i = 0; i < row; i++)
        {
            lines.Add("downArrow");
            lines.Add("wait 20");
        }
        lines.Add("enter");
        lines.Add("wait 40");
        return lines.ToArray();
    }

    void NoExceptions()
    {
        Application.logMessageReceived -= Log;
        Assert.Empty(exceptions);
    }

    // Single view: move, rotate, zoom (its toast shows the scale), next/previous model and
    // auto-rotate; kept after a restart.
    [Fact]
    public void SingleViewTransformsAreKeptAfterARestart()
    {
        Session s = OpenSingleView();
        Assert.StartsWith("RotateTrex", Model.name);
        s.Type("hold d", "wait 10", "release d", "hold j", "wait 10", "release j", "hold equals", "wait 10", "release equals", "wait 2");
        Vector3 position = Model.position, scale = Model.localScale;
        Assert.True(position.x > 0f && scale.x > 1f && Model.eulerAngles.y > 0f);
        Assert.Equal("x" + (scale.x / 0.572f).ToString("F3"), GameObject.Find("ScaleSizeToastMessages/ScaleSizeToast/Message").GetComponent<Text>().text);

        s.Type("period", "wait 150");
        Assert.StartsWith("RotateEV Car", Model.name);
        s.Type("comma", "wait 150");
        Assert.StartsWith("RotateTrex", Model.name);
        Assert.Equal(scale, Model.localScale);
        s.Type("hold minus", "wait 10", "release minus", "wait 2"); float zoomed = Model.localScale.x;
        s.Type("move 1920 1080", "wheel 1", "wheel 1", "wheel 1", "wheel 1", "wheel 1", "wheel 1", "wait 5");
        Assert.True(zoomed < scale.x && Model.localScale.x > zoomed); scale = Model.localScale;
        s.Type(Row(1));
        Assert.True(Model.GetComponent<ModelTransformationHandler>().ShouldAutoRotate);
        s.Type("escape", "wait 60");

        s.Restart();
        OpenSingleView(s);
        Assert.StartsWith("RotateTrex", Model.name);
        Assert.Equal(position.x, Model.position.x, 5);
        Assert.Equal(scale.x, Model.localScale.x, 5);
        Assert.True(Model.GetComponent<ModelTransformationHandler>().ShouldAutoRotate);
        NoExceptions();
    }

    // A model without animation refuses the animation row; the play key does nothing on it.
    [Fact]
    public void ModelWithoutAnimationRefusesTheAnimationRow()
    {
        Session s = OpenSingleView();
        s.Type(Row(4));
        s.Type("space", "wait 2");
        Assert.Equal(MenuCategory.SINGLEVIEWOPTIONSMENU, MenuController.Instance.ActiveMenuCategory);
        Assert.Null(ModelAnimationController.Instance.Data);
        NoExceptions();
    }

    // Adjust orientation: rotate, axes, scale, preview, apply, set as the model's composition;
    // Back reverts what was not set; kept after a restart.
    [Fact]
    public void OrientationIsAppliedAndKeptAfterARestart()
    {
        const string panel = "MenuController/AdjustOrientationMenu/Panel/";
        Session s = OpenSingleView();
        s.Type(Row(2));
        Assert.Equal(MenuCategory.ADJUSTORIENTATION, MenuController.Instance.ActiveMenuCategory);
        var forward = GameObject.Find(panel + "ForwardAxisDropdown").GetComponent<TMPro.TMP_Dropdown>();
        Assert.Equal(4, forward.options.Count);
        // By keys: down to the forward axis, its list opened, down two items to +X and picked.
        s.Type("downArrow", "wait 20", "downArrow", "wait 20", "downArrow", "wait 20", "downArrow", "wait 20", "downArrow", "wait 40", "enter", "wait 40", "downArrow", "wait 20", "downArrow", "wait 20", "enter", "wait 40");
        Assert.Equal(2, forward.value);
        Assert.Equal(AxisOrientation.POSITIVE_X_FORWARD, ModelOrientationController.Instance.ForwardAxis);
        s.Type("click " + panel + "RotateXButton", "click " + panel + "PreviewButton", "wait 30");
        Assert.Equal(MenuCategory.ADJUSTORIENTATION_PREVIEW, MenuController.Instance.ActiveMenuCategory);
        s.Type("escape", "wait 30", "click " + panel + "AdjustScaleButton", "wait 30", "hold equals", "wait 10", "release equals", "escape", "wait 30");
        s.Type("click " + panel + "ApplyButton", "wait 30");
        Assert.Equal(MenuCategory.SINGLEVIEW, MenuController.Instance.ActiveMenuCategory);
        Quaternion rotation = Model.rotation;
        Vector3 scale = Model.localScale;
        Assert.True(scale.x > 1f);
        Assert.NotEqual(Quaternion.identity, rotation);
        s.Type(Row(3));

        // Back reverts what was not set.
        s.Type(Row(2));
        forward.value = 3;
        s.Type("click " + panel + "RotateYButton", "escape", "wait 30");
        Assert.Equal(MenuCategory.SINGLEVIEW, MenuController.Instance.ActiveMenuCategory);
        Assert.Equal(AxisOrientation.POSITIVE_X_FORWARD, ModelOrientationController.Instance.ForwardAxis);
        Assert.True(Quaternion.Angle(rotation, Model.rotation) < 0.01f);

        s.Type("escape", "wait 60");
        s.Restart();
        OpenSingleView(s);
        Assert.Equal(AxisOrientation.POSITIVE_X_FORWARD, ModelOrientationController.Instance.ForwardAxis);
        Assert.True(Quaternion.Angle(rotation, Model.rotation) < 0.01f);
        Assert.Equal(scale.x, Model.localScale.x, 4);
        s.Type(Row(2));
        GameObject.Find(panel + "ForwardAxisDropdown").GetComponent<TMPro.TMP_Dropdown>().value = 3; s.Type(new[] { "click " + panel + "ApplyButton", "wait 30" }.Concat(Row(2)).ToArray()); // another pair applied without Set, then the menu again
        Assert.Equal("+X Forward", GameObject.Find(panel + "ForwardAxisDropdown/Label").GetComponent<TMPro.TMP_Text>().text);
        s.Type("click " + panel + "ApplyButton", "wait 30");
        Assert.True(Quaternion.Angle(rotation, Model.rotation) < 0.01f);
        s.Type("escape", "wait 100", "rightArrow", "wait 20", "enter", "wait 60"); // a model with no saved axes
        Assert.Equal(AxisOrientation.POSITIVE_Z_FORWARD, ModelOrientationController.Instance.ForwardAxis);
        s.Type(Row(2)); GameObject.Find(panel + "ForwardAxisDropdown").GetComponent<TMPro.TMP_Dropdown>().value = 1; s.Type(new[] { "click " + panel + "ApplyButton", "wait 30" }.Concat(Row(2)).ToArray()); // no entry: -Z applied without Set, then the menu again
        Assert.Equal(AxisOrientation.POSITIVE_Z_FORWARD, ModelOrientationController.Instance.ForwardAxis);
        NoExceptions();
    }

    // Material settings: metallic, alpha, then a second edit of smoothness in the same single
    // view; Back restores; kept after a restart.
    [Fact]
    public void MaterialEditsAreKeptAfterARestart()
    {
        const string panel = "MenuController/MaterialSettingMenu/MaterialParamController/Panel/";
        Session s = OpenSingleView();
        Material material = Model.GetComponentInChildren<MeshRenderer>().material;
        float smoothness = material.GetFloat("_Smoothness");
        s.Type(Row(10));
        Assert.Equal(MenuCategory.MATERIALSETTINGS, MenuController.Instance.ActiveMenuCategory);
        GameObject.Find(panel + "MetallicSlider").GetComponent<Slider>().value = 0.5f;
        GameObject.Find(panel + "AlphaSlider").GetComponent<Slider>().value = -0.5f;
        s.Type("click " + panel + "DoneButton", "wait 30");
        s.Type(Row(10));
        GameObject.Find(panel + "SmoothnessSlider").GetComponent<Slider>().value = 0.25f;
        s.Type("click " + panel + "DoneButton", "wait 30");
        Assert.Equal((0.5f, smoothness + 0.25f, 0.5f), (material.GetFloat("_Metallic"), material.GetFloat("_Smoothness"), material.color.a));

        s.Type(Row(10));
        GameObject.Find(panel + "MetallicSlider").GetComponent<Slider>().value = -1f;
        Assert.Equal(0f, material.GetFloat("_Metallic"));
        s.Type("escape", "wait 30");
        Assert.Equal(MenuCategory.SINGLEVIEW, MenuController.Instance.ActiveMenuCategory);
        Assert.Equal(0.5f, material.GetFloat("_Metallic"));

        s.Type("escape", "wait 60");
        s.Restart();
        OpenSingleView(s);
        material = Model.GetComponentInChildren<MeshRenderer>().material;
        Assert.Equal((0.5f, smoothness + 0.25f, 0.5f), (material.GetFloat("_Metallic"), material.GetFloat("_Smoothness"), material.color.a));
        s.Type(Row(10).Concat(new[] { "click " + panel + "UnlitToggle", "escape", "wait 30" }).Concat(Row(10)).Concat(new[] { "escape", "wait 30" }).ToArray()); // unlit ticked and cancelled, then Back with no change
        Assert.False(MaterialDataSerializer.Instance.GetModelSavedMaterialParameter(0).UnlitFlag);
        NoExceptions();
    }
    // A triangle whose node turns 90 degrees about z in one second (one clip, "Turn").
    internal static string WriteAnimatedGltf()
    {
        string dir = Path.Combine(Path.GetTempPath(), "srd-anim-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var data = new MemoryStream();
        var w = new BinaryWriter(data);
        foreach (float f in new float[] { 0, 0, 0, 1, 0, 0, 0, 1, 0 }) w.Write(f);
        foreach (ushort i in new ushort[] { 0, 1, 2, 0 }) w.Write(i);
        foreach (float f in new float[] { 0, 1, 0, 0, 0, 1, 0, 0, 0.70710678f, 0.70710678f }) w.Write(f);
        w.Flush();
        string json = "{\"asset\":{\"version\":\"2.0\"},\"scene\":0,\"scenes\":[{\"nodes\":[0]}]," +
            "\"nodes\":[{\"name\":\"Root\",\"children\":[1]},{\"name\":\"Body\",\"mesh\":0}]," +
            "\"meshes\":[{\"name\":\"Tri\",\"primitives\":[{\"attributes\":{\"POSITION\":0},\"indices\":1}]}]," +
            "\"animations\":[{\"name\":\"Turn\",\"samplers\":[{\"input\":2,\"output\":3,\"interpolation\":\"LINEAR\"}],\"channels\":[{\"sampler\":0,\"target\":{\"node\":1,\"path\":\"rotation\"}}]}]," +
            "\"accessors\":[{\"bufferView\":0,\"componentType\":5126,\"count\":3,\"type\":\"VEC3\",\"min\":[0,0,0],\"max\":[1,1,0]}," +
            "{\"bufferView\":1,\"componentType\":5123,\"count\":3,\"type\":\"SCALAR\"}," +
            "{\"bufferView\":2,\"componentType\":5126,\"count\":2,\"type\":\"SCALAR\",\"min\":[0],\"max\":[1]}," +
            "{\"bufferView\":3,\"componentType\":5126,\"count\":2,\"type\":\"VEC4\"}]," +
            "\"bufferViews\":[{\"buffer\":0,\"byteOffset\":0,\"byteLength\":36},{\"buffer\":0,\"byteOffset\":36,\"byteLength\":6}," +
            "{\"buffer\":0,\"byteOffset\":44,\"byteLength\":8},{\"buffer\":0,\"byteOffset\":52,\"byteLength\":32}]," +
            $"\"buffers\":[{{\"byteLength\":{data.Length},\"uri\":\"data:application/octet-stream;base64,{Convert.ToBase64String(data.ToArray())}\"}}]}}";
        string path = Path.Combine(dir, "turn.gltf");
        File.WriteAllText(path, json);
        return path;
    }

    // Opens the single view on the imported model, the cell after the samples (five to a row),
    // where the highlight is after an import.
    Session OpenImported(Session s, bool navigate)
    {
        Application.logMessageReceived -= Log;
        Application.logMessageReceived += Log;
        s.Type("wait 40");
        int cell = Start.MainScene.Samples.Length;
        var lines = new List<string>();
        for (int i = 0; navigate && i < cell / 5 + cell % 5; i++)
        {
            lines.Add(i < cell / 5 ? "upArrow" : "rightArrow");
            lines.Add("wait 30");
        }
        s.Type(lines.ToArray());
        s.Type("enter", "wait 200");
        return s;
    }

    // Model animation on an imported glTF: play/pause, seek, repeat, speed, trim, save as
    // default; after a restart the saved defaults come back, playing at the clip's real speed.
    [Fact]
    public void AnimationDefaultsAreKeptAfterARestart()
    {
        const string category = "MenuController/FileBrowserSelectCategoryMenu/Panel/";
        const string panel = "MenuController/AnimationControl/AnimationControlMenu/Panel/AnimationControlPanel/";
        string path = WriteAnimatedGltf();
        var s = new Session();
        s.Type("wait 40", "f1", "wait 30", "rightArrow", "wait 30", "enter", "wait 30",
            "click FileBrowser/Filename", "type " + path, "click FileBrowser/SubmitButton", "wait 30",
            "click " + category + "DoneButton", "wait 200");
        OpenImported(s, false);
        Assert.Equal("turn", Model.name);
        ModelAnimationDataHandler data = ModelAnimationController.Instance.Data;
        Assert.Equal(1, data.TuplesCount);
        s.Type(Row(4));
        Assert.Equal(MenuCategory.ANIMATIONCONTROLMENU, MenuController.Instance.ActiveMenuCategory);

        Assert.True(data.IsPlaying);
        s.Type("click " + panel + "PlayButton", "wait 2");
        Assert.False(data.IsPlaying);
        float paused = data.AnimationComponent["Turn"].time;
        s.Type("click " + panel + "SpeedButton", "wait 10"); // a speed change on a paused clip keeps it paused where it was
        Assert.False(data.IsPlaying);
        Assert.Equal(paused, data.AnimationComponent["Turn"].time);
        s.Type("click " + panel + "SeekButton", "wait 2");
        GameObject.Find(panel + "SeekBar/SeekSlider").GetComponent<Slider>().value = 0.5f;
        Assert.Equal(0.5f, data.AnimationComponent["Turn"].normalizedTime, 3);
        Assert.Equal(0.5f, data.GetCurrentPointTimeSeconds(), 3); // the clip's 1 s, not its 1000 ticks
        s.Type("click " + panel + "SeekButton", "click " + panel + "RepeatButton", "click " + panel + "AdjustButton", "wait 2");
        GameObject.Find(panel + "AdjustSeekBarPanel/DoubleSlider/StartSlider").GetComponent<Slider>().value = 0.3f;
        s.Type("click " + panel + "SaveAsDefaultButton", "wait 2");
        Assert.True(data.IsPlaying);
        Assert.True(GameObject.Find("MenuController/AppliedToDefaultToast").activeSelf);
        s.Type("escape", "wait 30", "escape", "wait 60");

        s.Restart();
        s.Type("wait 40", "enter", "wait 200", "escape", "wait 100"); // a static sample first: its tuple must not take the glTF's defaults
        OpenImported(s, true);
        data = ModelAnimationController.Instance.Data;
        Assert.Equal((false, 1.5f, 0.3f), (data.Repeat, data.Speed, data.GetStartPoint()));
        AnimationState state = data.AnimationComponent["Turn"];
        float before = state.normalizedTime;
        s.Type("wait 6");
        Assert.Equal(8 * Time.deltaTime * 1.5f / state.length, state.normalizedTime - before, 2);
        s.Type(Row(4));
        s.Type("click " + panel + "SeekButton", "wait 2"); // opened on the stopped clip, the bar shows its times; a seek moves them
        var current = GameObject.Find(panel + "SeekBar/CurrentTime").GetComponent<TMPro.TMP_Text>();
        Assert.Equal("00:00:01", current.text);
        GameObject.Find(panel + "SeekBar/SeekSlider").GetComponent<Slider>().value = 0.5f;
        Assert.Equal("00:00:00", current.text);
        s.Type("click " + panel + "SeekButton", "click " + panel + "RepeatButton", "click " + panel + "SeekButton", "click " + panel + "SaveAsDefaultButton", "escape", "wait 30"); // repeat on, saved and left with the bar open
        Assert.True(data.Repeat && File.ReadAllText(Path.Combine(s.PersistentPath, "animationData_HDRP.json")).Contains("\"isRepeat\": true"));
        s.Type(Row(4).Concat(new[] { "click " + panel + "SeekButton", "wait 2" }).ToArray());
        Assert.NotNull(GameObject.Find(panel + "SeekBar")); // the first Seek opens the bar
        s.Type("click " + panel + "AdjustButton", "wait 2"); // trims moved but not saved, then the clip reopened: the old end must not clamp its saved start
        GameObject.Find(panel + "AdjustSeekBarPanel/DoubleSlider/StartSlider").GetComponent<Slider>().value = 0f;
        GameObject.Find(panel + "AdjustSeekBarPanel/DoubleSlider/EndSlider").GetComponent<Slider>().value = 0.1f;
        s.Type(new[] { "escape", "wait 30", "escape", "wait 60", "enter", "wait 200" }.Concat(Row(4)).ToArray());
        Assert.Equal(0.3f, ModelAnimationController.Instance.Data.GetStartPoint(), 3);
        NoExceptions();
    }
}
