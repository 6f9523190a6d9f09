using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Single view and its menus (jobs 6 to 9), through the start's scene and typed lines.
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

    // Job 6: single view: move, rotate, zoom (its toast shows the scale), next/previous model and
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

    // Job 8: adjust orientation: rotate, axes, scale, preview, apply, set as the model's composition;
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
        forward.value = 2;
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
        s.Type("click " + panel + "RotateYButton", "escape", "wait 30");
        Assert.Equal(MenuCategory.SINGLEVIEW, MenuController.Instance.ActiveMenuCategory);
        Assert.True(Quaternion.Angle(rotation, Model.rotation) < 0.01f);

        s.Type("escape", "wait 60");
        s.Restart();
        OpenSingleView(s);
        Assert.Equal(AxisOrientation.POSITIVE_X_FORWARD, ModelOrientationController.Instance.ForwardAxis);
        Assert.True(Quaternion.Angle(rotation, Model.rotation) < 0.01f);
        Assert.Equal(scale.x, Model.localScale.x, 4);
        s.Type(Row(2));
        s.Type("click " + panel + "ApplyButton", "wait 30");
        Assert.True(Quaternion.Angle(rotation, Model.rotation) < 0.01f);
        NoExceptions();
    }

    // Job 9: material settings: metallic, alpha, then a second edit of smoothness in the same single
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
        NoExceptions();
    }
}
