using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class ImportTests
{
    const string CategoryPanel = "MenuController/FileBrowserSelectCategoryMenu/Panel/";

    readonly string dir = Path.Combine(Path.GetTempPath(), "srd-import-" + System.Guid.NewGuid().ToString("N"));

    public ImportTests()
    {
        Directory.CreateDirectory(dir);
    }

    // From the grid: the global menu's file import (the menu opens on its last choice, so a later
    // import needs no move), the file's path typed into the browser, submit.
    static void Browse(Session session, string path, bool first = true)
    {
        session.Type("f1", "wait 30", first ? "rightArrow" : "wait 1", "wait 30", "enter", "wait 30",
            "click FileBrowser/Filename", "type " + path, "click FileBrowser/SubmitButton", "wait 20");
    }

    static void Import(Session session, string path, string category, bool first = true)
    {
        Browse(session, path, first);
        session.Type("click " + CategoryPanel + "CategoryDropdown", "wait 5",
            "click " + CategoryPanel + "CategoryDropdown/Dropdown List/" + category, "wait 5",
            "click " + CategoryPanel + "DoneButton", "wait 60");
    }

    static LayoutDataTuple OnGrid(string name)
    {
        return Singleton<LayoutDataHandler>.Instance.elements.SingleOrDefault(e => !e.isPrefab && e.gameObject != null && e.gameObject.name == name);
    }

    static string Saved(Session session)
    {
        string path = Path.Combine(session.PersistentPath, "FileImportData_HDRP.json");
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    string WriteBox()
    {
        File.WriteAllText(Path.Combine(dir, "box.obj"), "mtllib box.mtl\nv 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nvt 0 0\nvt 1 0\nvt 1 1\nvt 0 1\nusemtl Red\nf 1/1 2/2 3/3 4/4\n");
        File.WriteAllText(Path.Combine(dir, "box.mtl"), "newmtl Red\nKd 1 0 0\nmap_Kd red.png\n");
        var texture = new Texture2D(2, 2);
        File.WriteAllBytes(Path.Combine(dir, "red.png"), texture.EncodeToPNG());
        return Path.Combine(dir, "box.obj");
    }

    // Import an OBJ with its .mtl and PNG into a chosen category (by keys: the list opened, down
    // item by item to the last and once more, picked, down past the unlit toggle to Done): on the grid
    // with its thumbnail, kept after a restart.
    [Fact]
    public void ImportedModelIsOnTheGridInItsCategoryAfterARestart()
    {
        var session = new Session();
        session.Type("wait 40");
        Browse(session, WriteBox());
        session.Type("enter", "wait 40");
        session.Type(Enumerable.Repeat(new[] { "downArrow", "wait 10" }, 13).SelectMany(l => l).ToArray());
        session.Type("enter", "wait 40", "downArrow", "wait 40", "downArrow", "wait 40", "enter", "wait 60");

        session.WaitFor(() => OnGrid("box") != null);
        Assert.NotNull(OnGrid("box"));
        session.Type("wait 60");
        LayoutHandler grid = Singleton<LayoutHandler>.Instance;
        Assert.Equal(("box", true), (Singleton<HighlightModelData>.Instance.displayName.text, Vector3.Distance(grid.Highlight.position, grid.GetPositionForIndex((int)grid.LayoutData.currentCellIndex)) < 0.01f));
        Assert.True(File.Exists(Path.Combine(session.PersistentPath, "ThumbnailScreenshots", "box.jpg")));
        Assert.Contains("\"modelName\": \"box\"", Saved(session));

        session.Restart();
        session.Type("wait 40");
        LayoutDataTuple box = OnGrid("box");
        Assert.Equal(Category.SCANNED, box.m_DummyThumbnailHandler.m_FileImportSaveData.category);
        Assert.NotNull(box.gameObject.transform.Find("box_Thumbnail"));
    }

    // Cancel in the file browser goes back to the grid; cancel during a large import hides the bar, shows the
    // toast and adds nothing, also after a quit soon after it; a later import still works, and a late Cancel keeps it.
    [Fact]
    public void CancelledImportAddsNothingAndTheNextImportWorks()
    {
        var big = new StringBuilder();
        const int n = 400;
        for (int i = 0; i <= n; i++)
        {
            for (int j = 0; j <= n; j++)
            {
                big.Append("v ").Append(i).Append(' ').Append(j).Append(' ').Append((i * j) % 7).Append('\n');
            }
        }
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < n; j++)
            {
                int a = i * (n + 1) + j + 1;
                big.Append("f ").Append(a).Append(' ').Append(a + 1).Append(' ').Append(a + n + 2).Append(' ').Append(a + n + 1).Append('\n');
            }
        }
        File.WriteAllText(Path.Combine(dir, "big.obj"), big.ToString());
        var session = new Session();
        session.Type("wait 40", "f1", "wait 30", "rightArrow", "wait 30", "enter", "wait 30", "click FileBrowser/CancelButton", "wait 60");
        Assert.Equal(MenuCategory.EXPLORE, Singleton<MenuController>.Instance.ActiveMenuCategory);
        Browse(session, Path.Combine(dir, "big.obj"), false);
        session.Type("click " + CategoryPanel + "DoneButton", "wait 30");
        var menus = Singleton<MenuController>.Instance;
        Transform bar = menus.progressBar.transform;
        Assert.True(bar.Find("LoadingCanvasWithCancelButton").gameObject.activeInHierarchy);

        session.Type("click MenuController/ModelLoadingProgress/LoadingCanvasWithCancelButton/CancelButton", "wait 70");
        Assert.False(bar.gameObject.activeSelf);
        Assert.True(menus.loadingCancelledToastMessage.activeSelf);
        Assert.Null(OnGrid("big"));
        // A quit soon after the cancel, while the cancelled load runs on.
        session.Restart();
        Assert.DoesNotContain("big", Saved(session));

        session.Type("wait 40");
        Import(session, WriteBox(), "Item 0: Human & Characters");
        session.WaitFor(() => OnGrid("box") != null);
        Assert.NotNull(OnGrid("box"));
        // Cancel, still up while the thumbnail is made, keeps a model whose load is done.
        session.Type("click MenuController/ModelLoadingProgress/LoadingCanvasWithCancelButton/CancelButton", "wait 100");
        Assert.NotNull(OnGrid("box"));
        Assert.True(File.Exists(Path.Combine(session.PersistentPath, "ThumbnailScreenshots", "box.jpg")));
    }

    // A file that is no model shows the unsupported notice, which OK closes back to the grid; nothing is kept.
    [Fact]
    public void GarbageFileShowsTheUnsupportedNotice()
    {
        File.WriteAllText(Path.Combine(dir, "garbage.obj"), "garbage\n");
        var session = new Session();
        session.Type("wait 40");
        Import(session, Path.Combine(dir, "garbage.obj"), "Item 1: Robot");
        var menus = Singleton<MenuController>.Instance;
        Menu notice = menus.m_UnsupportedModelCanvas.GetComponent<Menu>();
        session.WaitFor(() => notice.m_Panel.activeSelf);
        Assert.True(notice.m_Panel.activeSelf);

        session.Type("click MenuController/UnsupportedModelCanvas/Panel/OKButton", "wait 100");
        Assert.False(notice.m_Panel.activeSelf);
        Assert.Equal(MenuCategory.EXPLORE, menus.ActiveMenuCategory);
        Assert.Null(OnGrid("garbage"));
        Assert.DoesNotContain("garbage", Saved(session));
    }

    // The browser by keys: a file chosen in the list with Enter, then Right from the list to Submit
    // (the navigator's rule) and Enter opens the category step.
    [Fact]
    public void TheBrowserIsUsedByKeys()
    {
        File.WriteAllText(Path.Combine(dir, "tri.obj"), "v 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\n");
        var session = new Session();
        session.Type("wait 40", "f1", "wait 30", "rightArrow", "wait 30", "enter", "wait 30",
            "click FileBrowser/Path", "type " + dir, "click FileBrowser/Filename", "wait 30", "downArrow", "wait 30", "enter", "wait 30");
        Assert.Equal("tri.obj", GameObject.Find("FileBrowser/Filename").GetComponent<UnityEngine.UI.InputField>().text);
        session.Type("rightArrow", "wait 30", "enter", "wait 30");
        Assert.Equal(MenuCategory.FILEIMPORTSELECTCATEGORY, Singleton<MenuController>.Instance.ActiveMenuCategory);
    }
}
