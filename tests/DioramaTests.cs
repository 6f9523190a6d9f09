using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class DioramaTests
{
    const string Panel = "MenuController/CreateDioramaPanel/Panel/";
    const string Sort = "MenuController/SortMenu/Panel/SortDropdown";

    static string[] Down(int rows)
    {
        return Enumerable.Repeat(new[] { "downArrow", "wait 20" }, rows).SelectMany(keys => keys).ToArray();
    }

    // The single view options' "Add Model For Diorama" row, then the model `right` cells to the right on the grid.
    static void AddModel(Session s, int down, int right)
    {
        s.Type("tab", "wait 40");
        s.Type(Down(down));
        s.Type("enter", "wait 90");
        s.Type(Enumerable.Repeat(new[] { "rightArrow", "wait 10" }, right).SelectMany(keys => keys).ToArray());
        s.Type("enter", "wait 150");
    }

    static DioramaTransformationSaveData[] Saved(Session s, string name)
    {
        string file = Path.Combine(s.PersistentPath, "diorama_transformation.json");
        return JsonUtility.FromJson<DioramaTransformationSaveList>(File.ReadAllText(file)).DataList.Where(d => d.DioramaName == name).ToArray();
    }

    // Three models put together, the parent and a child chosen by keys, one moved, saved under a name (an
    // empty name refused first), saved as new under another; after a restart both are on the grid, and opening one
    // brings its models back where they were.
    [Fact]
    public void ADioramaIsSavedSavedAsNewAndReopenedAfterARestart()
    {
        var s = new Session();
        s.Type("wait 40", "enter", "wait 120");
        AddModel(s, 8, 1);
        AddModel(s, 2, 2);
        ViewerDisplayParent viewer = Singleton<ViewerDisplayParent>.Instance;
        Assert.Equal(new[] { "Couch", "RotateTrex", "RotateEV Car" }, viewer.ModelGameObjectList.Select(m => m.name.Replace("(Clone)", "")));

        // In edit mode a down press past the last row shown keeps the highlight there.
        s.Type("tab", "wait 40");
        s.Type(Down(4));
        s.Type("tab", "wait 40");

        s.Type("v", "wait 5");
        Assert.True(viewer.flag_SelectVDP);
        s.Type("c", "wait 5", "rightBracket", "wait 5");
        Assert.False(viewer.flag_SelectVDP);
        Assert.Equal(1, viewer.SelectedGameObjectIndex);
        Vector3 before = viewer.ModelGameObjectList[1].transform.position;
        s.Type("hold w", "wait 10", "release w", "wait 5");
        Assert.NotEqual(before, viewer.ModelGameObjectList[1].transform.position);

        s.Type("escape", "wait 30", "click " + Panel + "SaveButton", "wait 5");
        Assert.True(Singleton<DioramaToastMessages>.Instance.m_DioramaCautionToast.activeSelf);
        Assert.False(File.Exists(Path.Combine(s.PersistentPath, "diorama_transformation.json")));
        s.Type("escape", "wait 30", "escape", "wait 30", "type Alpha", "enter", "wait 5", "click " + Panel + "SaveButton", "wait 120");
        Assert.Equal(3, Saved(s, "Alpha").Length);
        Vector3[] placed = viewer.ModelGameObjectList.Select(m => m.transform.localPosition).ToArray();

        s.Type("tab", "wait 40");
        s.Type(Down(8));
        s.Type("enter", "wait 70");
        Assert.True(Singleton<Diorama_UI>.Instance.createDioramaPanel.m_Panel.activeSelf);
        s.Type("click " + Panel + "SaveAsNewButton", "wait 30", "click " + Panel + "DioramaNameInputField", "wait 5"); // "Alpha" refused, then the name clicked
        Assert.True(Singleton<Diorama_UI>.Instance.inputFieldDioramaName.isFocused);
        s.Type("type Beta", "enter", "wait 5", "click " + Panel + "SaveAsNewButton", "wait 120");
        Assert.Equal(3, Saved(s, "Alpha").Length);
        Assert.Equal(3, Saved(s, "Beta").Length);
        Assert.True(Directory.Exists(Path.Combine(s.PersistentPath, "3D_Thumbnails", "Beta")));

        s.Restart();
        s.Type("wait 60");
        Assert.Equal(new[] { "Alpha", "Beta" }, Singleton<LayoutDataHandler>.Instance.elements.Where(e => e.isDiorama)
            .Select(e => e.m_DummyThumbnailHandler.m_FileImportSaveData.modelName));
        s.Type("tab", "wait 40", "downArrow", "wait 20", "enter", "wait 30", "click " + Sort, "click " + Sort + "/Dropdown List/Item 2: Name (A-Z)", "wait 5", "escape", "wait 40");
        s.Type("enter", "wait 150");
        viewer = Singleton<ViewerDisplayParent>.Instance;
        Assert.Equal(new[] { "Couch", "RotateTrex", "RotateEV Car" }, viewer.ModelGameObjectList.Select(m => m.name.Replace("(Clone)", "")));
        for (int i = 0; i < placed.Length; i++)
        {
            Assert.True(Vector3.Distance(placed[i], viewer.ModelGameObjectList[i].transform.localPosition) < 1e-4f, viewer.ModelGameObjectList[i].name);
        }
    }
}
