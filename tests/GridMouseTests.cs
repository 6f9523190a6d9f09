using System.Collections.Generic;
using SRDPlayer.MouseSupport;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class GridMouseTests
{
    // The typed line that puts the mouse over a point of the scene.
    static string MoveTo(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        return $"move {p.x:0} {p.y:0}";
    }

    static Vector3 Cell(int index)
    {
        return Singleton<LayoutDataHandler>.Instance.elements[index].gameObject.transform.position;
    }

    static string Label()
    {
        return Singleton<HighlightModelData>.Instance.displayName.text;
    }

    static MenuCategory Menu()
    {
        return Singleton<MenuController>.Instance.ActiveMenuCategory;
    }

    static Transform Shown()
    {
        return Singleton<ViewerDisplayParent>.Instance.transform.GetChild(0);
    }

    // The pointer's hover moves the highlight and the name label, a double click on empty
    // floor opens nothing, the keys move on (up from EV Car to the last model, the one above
    // refused), a double click on a model opens it.
    [Fact]
    public void HoverKeysAndDoubleClickBrowseTheGrid()
    {
        var s = new Session();
        s.Type("wait 40", MoveTo(Cell(2)), "wait 3");
        Assert.Equal("EV Car", Label());
        s.Type(MoveTo(Cell(6) + new Vector3(0.1f, 0f, 0f)), "wait 10", "leftButton", "wait 3", "leftButton", "wait 40");
        Assert.Equal(MenuCategory.EXPLORE, Menu());
        s.Type("upArrow", "wait 10");
        Assert.Equal("Chair", Label());
        s.Type("upArrow", "wait 10");
        Assert.Equal("Chair", Label());
        s.Type(MoveTo(Cell(1)), "wait 3", "leftButton", "wait 3", "leftButton", "wait 60");
        Assert.Equal(MenuCategory.SINGLEVIEW, Menu());
        Assert.StartsWith("RotateTrex", Shown().name);
    }

    // A click outside the open global menu closes it, a right click opens the screen's
    // menu; in single view a left drag moves the model, a right drag turns it, the wheel zooms,
    // a click at the left edge goes to the previous model and a click on the middle of an options
    // row runs that row.
    [Fact]
    public void MouseClosesMenusOpensContextMenusAndHandlesTheModel()
    {
        var s = new Session();
        s.Type("wait 40", "f1", "wait 30");
        Assert.Equal(MenuCategory.GLOBALMENU, Menu());
        s.Type(MoveTo(Cell(2)), "wait 3", "leftButton", "wait 30");
        Assert.Equal(MenuCategory.EXPLORE, Menu());
        s.Type("rightButton", "wait 5");
        Assert.True(Object.FindObjectOfType<ExploreMiniMenuController>().transform.GetChild(0).gameObject.activeSelf);
        s.Type("escape", "wait 5", "leftButton", "wait 3", "leftButton", "wait 60");
        Assert.Equal(MenuCategory.SINGLEVIEW, Menu());

        Transform model = Shown();
        Vector3 position = model.position;
        s.Type("move 1800 1000", "wait 3", "hold leftButton", "move 1900 1040", "move 2000 1080", "release leftButton", "wait 5");
        Assert.True(model.position.x > position.x);
        Quaternion rotation = model.rotation;
        s.Type("hold rightButton", "move 2100 1080", "move 2200 1080", "release rightButton", "wait 5");
        Assert.NotEqual(rotation, model.rotation);
        float scale = model.localScale.x;
        s.Type("wheel 1", "wheel 1", "wheel 1", "wheel 1", "wheel 1", "wheel 1", "wait 5");
        Assert.True(model.localScale.x > scale);

        s.Type("move 100 1000", "wait 20", "leftButton", "wait 60");
        Assert.StartsWith("RotateTrex", Shown().name);

        s.Type("tab", "wait 40");
        s.Type(MoveTo(Singleton<MenuController>.Instance.m_SingleViewOptionsCommonList._items[6].transform.position), "wait 10", "leftButton", "wait 30");
        Assert.Equal(MenuCategory.EDITCATEGORY, Menu());
    }

    // A filter that matches nothing empties the grid: the pointer over where the cells were then
    // finds none and nothing throws.
    [Fact]
    public void EmptyGridUnderThePointerThrowsNothing()
    {
        var s = new Session();
        var errors = new List<string>();
        Application.LogCallback log = (condition, stack, type) =>
        {
            if (type == LogType.Exception || type == LogType.Error)
                errors.Add(condition);
        };
        s.Type("wait 40");
        Vector3 cell = Cell(0);
        s.Type(MoveTo(cell), "wait 3");
        ContentManager.FilterByCategory(Category.SCANNED);
        s.Type("wait 20");
        Application.logMessageReceived += log;
        s.Type(MoveTo(cell + new Vector3(0.01f, 0f, 0f)), "wait 20");
        Application.logMessageReceived -= log;
        Assert.Empty(Singleton<LayoutDataHandler>.Instance.elements);
        Assert.Empty(errors);
    }
}
