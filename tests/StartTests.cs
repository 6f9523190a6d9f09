using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The program starts on the Explore grid with the sample models, and quits.
[Collection("Host")]
public class StartTests
{
    [Fact]
    public void StartsOnTheExploreGridWithTheSampleModelsAndQuits()
    {
        string persistent = Path.Combine(Path.GetTempPath(), "srd-start-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("SRD_PERSISTENT_DATA_PATH", persistent);
        Host.Reset();

        Start.MainScene.Load();
        Host.Step(30);

        var grid = Singleton<LayoutDataHandler>.Instance;
        Assert.Equal(Start.MainScene.Samples.Select(s => s.model), grid.elements.Select(e => e.prefabData.ModelName));
        Assert.Equal(0u, Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex);
        Transform highlight = Singleton<LayoutHandler>.Instance.Highlight;
        Assert.True(highlight.gameObject.activeInHierarchy);
        // The highlight eases toward the cell for a fixed time, so it ends a little short of it.
        Assert.Equal(grid.elements[0].gameObject.transform.position.x, highlight.position.x, 2);
        Assert.Equal("Couch", Singleton<HighlightModelData>.Instance.displayName.text);
        var menus = Singleton<MenuController>.Instance;
        Assert.Equal(MenuCategory.EXPLORE, menus.ActiveMenuCategory);
        Assert.False(menus.m_GlobalMenu.Active);
        Assert.False(menus.m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(File.Exists(Path.Combine(persistent, "demoModeSerializer_HDRP.json")));

        // Quitting during a frame (ApplicationManager.Quit, the quit button's handler) ends the loop.
        int frame = Host.FrameCount;
        Action quit = () => UnityEngine.Object.FindObjectOfType<ApplicationManager>().Quit();
        Host.FrameStart += quit;
        int exitCode = Host.Run(600);
        Host.FrameStart -= quit;
        Assert.Equal(0, exitCode);
        Assert.Equal(frame + 1, Host.FrameCount);
    }
}
