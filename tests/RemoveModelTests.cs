using System.IO;
using System.Linq;
using Xunit;

[Collection("Host")]
public class RemoveModelTests
{
    static string[] Grid()
    {
        return Singleton<LayoutDataHandler>.Instance.elements.Select(e => e.prefabData.ModelName).ToArray();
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

    // Job 12: Remove on a sample hides it, kept after a restart; re-importing the samples brings it back.
    [Fact]
    public void HiddenSampleStaysHiddenUntilTheSamplesAreReimported()
    {
        var session = new Session();
        session.Type("wait 40", "rightArrow", "wait 10", "rightArrow", "wait 10");
        ExploreOption(session, 3);
        Assert.Equal(new[] { "Couch", "Trex", "City", "Robot", "Guitar", "Chair" }, Grid());

        session.Restart();
        session.Type("wait 40");
        Assert.Equal(new[] { "Couch", "Trex", "City", "Robot", "Guitar", "Chair" }, Grid());
        Assert.Contains("\"EV Car\"", File.ReadAllText(Path.Combine(session.PersistentPath, "FileImportData_HDRP.json")));

        ExploreOption(session, 4);
        Assert.Equal(Start.MainScene.Samples.Select(s => s.model).OrderBy(n => n), Grid().OrderBy(n => n));
        session.Restart();
        session.Type("wait 40");
        Assert.Equal(Start.MainScene.Samples.Select(s => s.model).OrderBy(n => n), Grid().OrderBy(n => n));
    }
}
