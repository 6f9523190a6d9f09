using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

[Collection("Host")]
public class ViewerJobsTests
{
    readonly ITestOutputHelper output;
    public ViewerJobsTests(ITestOutputHelper output) { this.output = output; }

    void P(string what) => output.WriteLine(what + ": " + MenuController.Instance.ActiveMenuCategory);

    [Fact]
    public void ScratchOrientation()
    {
        var s = new Session();
        s.Type("wait 40", "enter", "wait 60", "tab", "wait 40", "downArrow", "wait 20", "downArrow", "wait 20", "enter", "wait 40");
        P("orient");
        var fwd = GameObject.Find("MenuController/AdjustOrientationMenu/Panel/ForwardAxisDropdown").GetComponent<TMPro.TMP_Dropdown>();
        output.WriteLine("options " + fwd.options.Count + " value " + fwd.value + " " + fwd.captionText.text);
        var model = ViewerDisplayParent.Instance.ModelGameObjectList[0].transform;
        output.WriteLine("rot " + model.rotation.eulerAngles);
        s.Type("click MenuController/AdjustOrientationMenu/Panel/RotateXButton", "wait 5");
        output.WriteLine("rot " + model.rotation.eulerAngles);
        fwd.value = 2;
        output.WriteLine("rot " + model.rotation.eulerAngles + " fwd " + ModelOrientationController.Instance.ForwardAxis);
        s.Type("click MenuController/AdjustOrientationMenu/Panel/PreviewButton", "wait 30");
        P("preview");
        s.Type("escape", "wait 30");
        P("back");
        s.Type("click MenuController/AdjustOrientationMenu/Panel/AdjustScaleButton", "wait 30");
        P("scale");
        s.Type("hold equals", "wait 10", "release equals", "wait 5");
        output.WriteLine("scale " + model.localScale);
        s.Type("escape", "wait 30");
        P("back");
        s.Type("click MenuController/AdjustOrientationMenu/Panel/ApplyButton", "wait 30");
        P("apply");
        output.WriteLine("rot " + model.rotation.eulerAngles + " scale " + model.localScale);
        s.Type("tab", "wait 40", "downArrow", "wait 20", "downArrow", "wait 20", "downArrow", "wait 20", "enter", "wait 40");
        P("set composition");
        output.WriteLine(File.ReadAllText(Path.Combine(s.PersistentPath, "orientation_HDRP.json")).Replace("\n", " ").Replace("  ", ""));
        s.Restart();
        s.Type("wait 40", "enter", "wait 60");
        model = ViewerDisplayParent.Instance.ModelGameObjectList[0].transform;
        output.WriteLine("after restart rot " + model.rotation.eulerAngles + " scale " + model.localScale+ " fwd " + ModelOrientationController.Instance.ForwardAxis);
    }

    static string[] Row(int n)
    {
        var lines = new System.Collections.Generic.List<string> { "tab", "wait 40" };
        for (int i = 0; i < n; i++) { lines.Add("downArrow"); lines.Add("wait 20"); }
        lines.Add("enter"); lines.Add("wait 40");
        return lines.ToArray();
    }

    [Fact]
    public void ScratchMaterial()
    {
        var s = new Session();
        s.Type("wait 40", "enter", "wait 60");
        s.Type(Row(10));
        P("material");
        var model = ViewerDisplayParent.Instance.ModelGameObjectList[0];
        var mat = model.GetComponentInChildren<MeshRenderer>().material;
        output.WriteLine("metal " + mat.GetFloat("_Metallic") + " smooth " + mat.GetFloat("_Smoothness") + " color " + mat.color);
        var panel = "MenuController/MaterialSettingMenu/MaterialParamController/Panel/";
        GameObject.Find(panel + "MetallicSlider").GetComponent<UnityEngine.UI.Slider>().value = 0.5f;
        GameObject.Find(panel + "AlphaSlider").GetComponent<UnityEngine.UI.Slider>().value = -0.5f;
        output.WriteLine("metal " + mat.GetFloat("_Metallic") + " smooth " + mat.GetFloat("_Smoothness") + " color " + mat.color);
        s.Type("click " + panel + "DoneButton", "wait 30");
        P("done");
        s.Type(Row(10));
        P("material2");
        GameObject.Find(panel + "SmoothnessSlider").GetComponent<UnityEngine.UI.Slider>().value = 0.25f;
        output.WriteLine("metal " + mat.GetFloat("_Metallic") + " smooth " + mat.GetFloat("_Smoothness") + " color " + mat.color);
        s.Type("click " + panel + "DoneButton", "wait 30");
        s.Type(Row(10));
        GameObject.Find(panel + "MetallicSlider").GetComponent<UnityEngine.UI.Slider>().value = -1f;
        output.WriteLine("before back metal " + mat.GetFloat("_Metallic"));
        s.Type("escape", "wait 30");
        P("back");
        output.WriteLine("after back metal " + mat.GetFloat("_Metallic") + " smooth " + mat.GetFloat("_Smoothness") + " color " + mat.color);
        output.WriteLine(File.ReadAllText(Path.Combine(s.PersistentPath, "MaterialParameterData.json")).Replace("\n", " ").Replace("  ", ""));
        s.Restart();
        s.Type("wait 40", "enter", "wait 60");
        mat = ViewerDisplayParent.Instance.ModelGameObjectList[0].GetComponentInChildren<MeshRenderer>().material;
        output.WriteLine("restart metal " + mat.GetFloat("_Metallic") + " smooth " + mat.GetFloat("_Smoothness") + " color " + mat.color);
    }
}
