/*
 * Drives a Session with scripted key presses, clicks and waits to check the Explore options that
 * remove a model and re-import the samples. Each check reads the grid through Grid and the saved
 * JSON files under the session's persistent path. The checks repeat after Session.Restart to show
 * that each change was saved.
 */
using System.IO;
using System.Linq;
using Xunit;

[Collection("Host")]
public class RemoveModelTests
{
    static string[] Grid()
    {
        // Lists the layout elements in grid order, naming a prefab by its model name and anything
        // else by its game object's name, so samples and imports compare as plain strings.
        return Singleton<LayoutDataHandler>.Instance.elements.Select(e => e.isPrefab ? e.prefabData.ModelName : e.gameObject.name).ToArray();
    }

    // The Explore options list (tab), its row chosen by down presses, then enter.
    static void ExploreOption(Session session, int row)
    {
        session.Type("tab", "wait 40");
        for (int i = 0; i < row; i++)
        {
            session.Type("downArrow", "wait 10");
        }
        session.Type("enter", "wait 40");
    }

    // Remove on a sample hides it, kept after a restart; re-importing the samples brings it back.
    [Fact]
    public void HiddenSampleStaysHiddenUntilTheSamplesAreReimported()
    {
        var session = new Session();
        // The two right presses move the highlight onto the sample that row 3 removes, and the
        // grid afterwards lacks EV Car.
        session.Type("wait 40", "rightArrow", "wait 10", "rightArrow", "wait 10");
        ExploreOption(session, 3);
        Assert.Equal(new[] { "Couch", "Trex", "City", "Robot", "Guitar", "Chair" }, Grid());

        session.Restart();
        session.Type("wait 40");
        Assert.Equal(new[] { "Couch", "Trex", "City", "Robot", "Guitar", "Chair" }, Grid());
        // After the restart, the saved import data still names the hidden sample, in quotes.
        Assert.Contains("\"EV Car\"", File.ReadAllText(Path.Combine(session.PersistentPath, "FileImportData_HDRP.json")));

        // Row 4 re-imports the samples. The grids are compared sorted, because their order isn't
        // checked.
        ExploreOption(session, 4);
        Assert.Equal(Start.MainScene.Samples.Select(s => s.model).OrderBy(n => n), Grid().OrderBy(n => n));
        session.Restart();
        session.Type("wait 40");
        Assert.Equal(Start.MainScene.Samples.Select(s => s.model).OrderBy(n => n), Grid().OrderBy(n => n));
    }

    // Remove on an imported model takes it off the grid, its saved data and its
    // thumbnails, for good.
    [Fact]
    public void RemovedImportedModelIsGoneWithItsDataAndThumbnails()
    {
        // A unique temp directory holds the OBJ to import: four vertices and two triangles, listed
        // in the grid as wedge after its file name.
        string dir = Path.Combine(Path.GetTempPath(), "srd-remove-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string obj = Path.Combine(dir, "wedge.obj");
        File.WriteAllText(obj, "v 0 0 0\nv 1 0 0\nv 0 1 0\nv 0 0 1\nf 1 2 3\nf 1 3 4\n");
        var session = new Session();
        // Opens the import browser, types the OBJ's path, submits it, confirms the category, then
        // waits 200 for the import.
        session.Type("wait 40", "f1", "wait 30", "rightArrow", "wait 30", "enter", "wait 30",
            "click FileBrowser/Filename", "type " + obj, "click FileBrowser/SubmitButton", "wait 30",
            "click MenuController/FileBrowserSelectCategoryMenu/Panel/DoneButton", "wait 200");
        string[] samples = Start.MainScene.Samples.Select(s => s.model).ToArray();
        // The imported model is appended after all the samples.
        Assert.Equal(samples.Append("wedge"), Grid());
        string thumbnail = Path.Combine(session.PersistentPath, "ThumbnailScreenshots", "wedge.jpg");
        string thumbnail3D = Path.Combine(session.PersistentPath, "3D_Thumbnails", "wedge");
        Assert.True(File.Exists(thumbnail) && Directory.Exists(thumbnail3D));

        // The highlight is on the model just imported.
        ExploreOption(session, 3);
        Assert.Equal(samples, Grid());
        // Removal deletes both thumbnail forms and the model's entry in the saved import data, not
        // just its grid row.
        Assert.False(File.Exists(thumbnail) || Directory.Exists(thumbnail3D));
        Assert.DoesNotContain("wedge", File.ReadAllText(Path.Combine(session.PersistentPath, "FileImportData_HDRP.json")));
        session.Restart();
        session.Type("wait 40");
        Assert.Equal(samples, Grid());

        // Imported again and put in a demo set, then removed after a restart (before it is opened):
        // it leaves the grid and the saved set.
        session.Type("f1", "wait 30", "rightArrow", "wait 30", "enter", "wait 30",
            "click FileBrowser/Filename", "type " + obj, "click FileBrowser/SubmitButton", "wait 30",
            "click MenuController/FileBrowserSelectCategoryMenu/Panel/DoneButton", "wait 200");
        session.Restart();
        // Adds the re-imported wedge to a demo set, types the set's name Set W, and confirms with
        // the DemoSettings OK button.
        session.Type("wait 40", "f1", "wait 40", "rightArrow", "wait 20", "rightArrow", "wait 20", "enter", "wait 60", "enter", "wait 60",
            "upArrow", "wait 40", "rightArrow", "wait 40", "rightArrow", "wait 40", "enter", "wait 40", "f2", "wait 40", "type Set W", "enter",
            "click MenuController/DemoSettings/Panel/OkButton", "wait 30");
        string demoFile = Path.Combine(session.PersistentPath, "demoModeSerializer_HDRP.json");
        Assert.Contains("wedge", File.ReadAllText(demoFile));
        session.Restart();
        session.Type("wait 40", "upArrow", "wait 20", "rightArrow", "wait 20", "rightArrow", "wait 20");
        ExploreOption(session, 3);
        Assert.Equal(samples, Grid());
        // Removal also takes the model out of the saved demo set file.
        Assert.DoesNotContain("wedge", File.ReadAllText(demoFile));
    }
}
