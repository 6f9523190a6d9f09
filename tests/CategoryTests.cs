using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class CategoryTests
{
    const string Search = "MenuController/SearchMenu/Panel/";
    const string Sort = "MenuController/SortMenu/Panel/SortDropdown";

    // A session whose saved data holds an imported model not loaded yet ("box", 400 bytes, animal,
    // imported 2024-06-01, newer than the samples).
    static Session WithImportedModel()
    {
        var s = new Session(path =>
        {
            string obj = Path.Combine(path, "box.obj");
            File.WriteAllText(obj, "v 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\n");
            var data = new ModelDataList();
            data.m_ExternalModelDataList.Add(new FileImportSaveData
            {
                modelName = "box", extension = ".obj", filepath = obj, bounds = new Bounds(Vector3.zero, Vector3.one), categoryStr = "Animal",
                category = Category.ANIMAL, gridIndex = 7, lastModifiedTimeBinary = new DateTime(2024, 6, 1).ToBinary(), fileSize = 400,
            });
            File.WriteAllText(Path.Combine(path, "FileImportData_HDRP.json"), JsonUtility.ToJson(data));
        });
        s.Type("wait 60");
        return s;
    }

    static string[] Grid()
    {
        return Singleton<LayoutDataHandler>.Instance.elements.Select(e => e.isPrefab ? e.prefabData.ModelName : e.gameObject.name).ToArray();
    }

    // Single view of the highlighted model, its options, "Tag Select", by keys the category list opened
    // on the model's category and moved down the given number of items, picked, down to OK, back to the grid.
    // Keys wait for the loading bar of a model that single view loads to be gone (input is off while it is up).
    static void EditTag(Session s, int down)
    {
        s.Type("enter", "wait 160");
        // A first load in the process can take longer than that: the native loader's threads run beside the frames.
        for (int i = 0; i < 500 && MenuController.Instance.progressBar.gameObject.activeSelf; i++)
        {
            s.Type("wait 2");
        }
        var lines = new List<string> { "tab", "wait 40" };
        for (int i = 0; i < 6; i++)
        {
            lines.Add("downArrow");
            lines.Add("wait 20");
        }
        lines.AddRange(new[] { "enter", "wait 40", "enter", "wait 40" });
        lines.AddRange(Enumerable.Repeat(new[] { "downArrow", "wait 10" }, down).SelectMany(l => l));
        lines.AddRange(new[] { "enter", "wait 40", "downArrow", "wait 40", "enter", "wait 30", "escape", "wait 60" });
        s.Type(lines.ToArray());
    }

    // The model under the highlight and the model its label names.
    static string[] HighlightAndLabel()
    {
        LayoutHandler grid = Singleton<LayoutHandler>.Instance;
        int under = Enumerable.Range(0, Grid().Length).FirstOrDefault(i => Vector3.Distance(grid.GetPositionForIndex(i), grid.Highlight.position) < 0.01f, -1);
        return new[] { under < 0 ? "none" : Grid()[under], Singleton<HighlightModelData>.Instance.displayName.text };
    }

    static readonly string[] OpenSearch = { "tab", "wait 40", "enter", "wait 30" };
    static readonly string[] OpenSort = { "tab", "wait 40", "downArrow", "wait 20", "enter", "wait 30" };

    static string[] SortBy(string item)
    {
        return new[] { "click " + Sort, "click " + Sort + "/Dropdown List/" + item, "wait 5" };
    }

    // Change the category of a sample and of an imported model; filter by two categories, then clear; kept after a restart.
    [Fact]
    public void CategoriesChangedInTheEditTagMenuFilterTheGridAndAreKept()
    {
        Session s = WithImportedModel();
        EditTag(s, 4); // the first sample, Architecture & Home, to Food & Drink
        s.Type(OpenSort);
        s.Type(SortBy("Item 5: Date modified (newest first)"));
        s.Type("escape", "wait 40");
        Assert.Equal("box", Grid()[0]);
        EditTag(s, 11); // box, Animal, down past the last: Scanned

        // A click on the 7th cell first (it locks the cell): the filter and Clear put the highlight on the first model, which the label names.
        Vector3 seventh = Camera.main.WorldToScreenPoint(Singleton<LayoutDataHandler>.Instance.elements[6].gameObject.transform.position);
        s.Type($"move {seventh.x:0} {seventh.y:0}", "wait 10", "leftButton", "wait 40");
        s.Type(OpenSearch);
        s.Type("click " + Search + "FOOD_DRINK", "click " + Search + "SCANNED", "click " + Search + "FilterButton", "wait 30");
        Assert.Equal(new[] { "box", "Couch" }, Grid().OrderBy(n => n));
        Assert.Equal(new[] { Grid()[0], Grid()[0] }, HighlightAndLabel());
        Vector3 second = Camera.main.WorldToScreenPoint(Singleton<LayoutHandler>.Instance.GetPositionForIndex(1));
        s.Type("escape", "wait 40", $"move {second.x:0} {second.y:0}", "wait 10"); // the hover, not the old lock, moves the highlight
        Assert.Equal(new[] { Grid()[1], Grid()[1] }, HighlightAndLabel());
        s.Type(OpenSearch);
        s.Type("click " + Search + "ClearButton", "wait 30");
        Assert.Equal(8, Grid().Length);
        Assert.Equal(new[] { Grid()[0], Grid()[0] }, HighlightAndLabel());

        s.Restart();
        s.Type("wait 60");
        s.Type(OpenSearch);
        s.Type("click " + Search + "FOOD_DRINK", "click " + Search + "SCANNED", "click " + Search + "FilterButton");
        Assert.Equal(new[] { "box", "Couch" }, Grid().OrderBy(n => n));
    }

    // Sort by each of the code's orders, samples and the imported model together; a keyword search narrows the grid, restoring brings it back.
    [Fact]
    public void SortOrdersPlaceSamplesAndImportedModelsAndASearchNarrowsTheGrid()
    {
        Session s = WithImportedModel();
        s.Type(OpenSort);

        // The imported model is the smallest and the newest; the samples tie on size and date.
        s.Type(SortBy("Item 1: File size (descending)"));
        Assert.Equal("box", Grid().Last());
        s.Type(SortBy("Item 2: Name (A-Z)"));
        Assert.Equal(new[] { "box", "Chair", "City", "Couch", "EV Car", "Guitar", "Robot", "Trex" }, Grid());
        s.Type(SortBy("Item 3: Name (Z-A)"));
        Assert.Equal(new[] { "Trex", "Robot", "Guitar", "EV Car", "Couch", "City", "Chair", "box" }, Grid());
        s.Type(SortBy("Item 4: Date modified (oldest first)"));
        Assert.Equal("box", Grid().Last());
        s.Type(SortBy("Item 5: Date modified (newest first)"));
        Assert.Equal("box", Grid()[0]);
        s.Type(SortBy("Item 0: File size (ascending)"));
        Assert.Equal("box", Grid()[0]);

        ContentManager.SearchByKeyword("o");
        s.Type("wait 2");
        Assert.Equal(new[] { "box", "Couch", "Robot" }, Grid().OrderBy(n => n));
        ContentManager.RestoreUIList();
        s.Type("wait 2");
        Assert.Equal(8, Grid().Length);
    }

    [Fact]
    public void AKeywordThatMatchesNothingLeavesAnEmptyGrid()
    {
        var s = new Session();
        s.Type("wait 40");
        var errors = new List<string>();
        Application.LogCallback log = (message, stack, type) =>
        {
            if (type == LogType.Exception || type == LogType.Error)
            {
                errors.Add(message + stack);
            }
        };
        Application.logMessageReceived += log;
        ContentManager.SearchByKeyword("no such model");
        s.Type("wait 2", "rightArrow", "wait 10", "upArrow", "enter", "wait 10");
        Application.logMessageReceived -= log;

        Assert.Empty(Grid());
        Assert.False(Singleton<LayoutHandler>.Instance.Highlight.gameObject.activeSelf);
        Assert.True(errors.Count == 0, string.Join("\n", errors.Take(1)));
        ContentManager.RestoreUIList(); // the grid back, its highlight and label on the first model
        s.Type("wait 30");
        Assert.Equal(("Couch", 0u), (Singleton<HighlightModelData>.Instance.displayName.text, Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex));
    }
}
