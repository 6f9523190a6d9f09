using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Host")]
public class DemoTests
{
    const string Settings = "MenuController/DemoSettings/Panel/";
    const string Tiles = "MenuController/DemoMode/Panel/DemoSetList/Content/";
    const string DemoMode = "MenuController/DemoMode/";

    // The global menu (F1), its third entry: the demo sets list.
    static void OpenDemoMode(Session s)
    {
        s.Type("wait 40", "f1", "wait 40", "rightArrow", "wait 20", "rightArrow", "wait 20", "enter", "wait 60");
    }

    // From the list: Create Demo (its tile is selected), a pick of each grid cell in turn (the
    // highlight starts on the first), then the settings (F2) and the name.
    static void NewSet(Session s, string name, int cells)
    {
        s.Type("enter", "wait 60");
        for (int i = 0; i < cells; i++)
        {
            s.Type(i == 0 ? "wait 1" : "rightArrow", "wait 40", "enter", "wait 40");
        }
        s.Type("f2", "wait 40", "type " + name, "enter");
    }

    // Options (Tab) in a playing set, its last row: exit to the list.
    static void ExitToList(Session s)
    {
        s.Type("tab", "wait 40", "downArrow", "wait 20", "downArrow", "wait 20", "downArrow", "wait 20", "enter", "wait 60");
    }

    static string Pick(string dropdown, int item, string text)
    {
        return "click " + Settings + dropdown + "/Dropdown List/Item " + item + ": " + text;
    }

    static DemoSet SavedSet(Session s, string name)
    {
        string json = File.ReadAllText(Path.Combine(s.PersistentPath, "demoModeSerializer_HDRP.json"));
        return JsonUtility.FromJson<DemoModeContent>(json).Sets.Find(set => set.demoListName == name);
    }

    static string[] Models(DemoSet set)
    {
        return set.selectedModels.Select(m => m.modelname).ToArray();
    }

    static bool IsOn(string toggle)
    {
        return GameObject.Find(Settings + toggle).GetComponent<Toggle>().isOn;
    }

    // A set made with every setting is saved and listed after a restart; editing it refills
    // the settings, reorders its models and deletes one, and the edit is kept.
    [Fact]
    public void CreateAndEditADemoSet()
    {
        var s = new Session();
        OpenDemoMode(s);
        NewSet(s, "Set A", 3);
        s.Type("click " + Settings + "AutoSlideShow", "click " + Settings + "Loop", "click " + Settings + "Shuffle",
            "click " + Settings + "KeepCameraPosition", "click " + Settings + "PasswordLock",
            "click " + Settings + "IntervalDropdown", Pick("IntervalDropdown", 0, "2 sec"),
            "click " + Settings + "TransitionDropdown", "downArrow", "wait 20", "enter", "wait 20",
            "click " + Settings + "BGMDropdown", Pick("BGMDropdown", 1, "Unknown Coast"),
            "click " + Settings + "OkButton", "wait 30");

        s.Restart();
        OpenDemoMode(s);
        Assert.NotNull(GameObject.Find(Tiles + "Set A"));
        DemoSet saved = SavedSet(s, "Set A");
        Assert.Equal(new[] { "Couch(Clone)", "RotateTrex(Clone)", "RotateEV Car(Clone)" }, Models(saved));
        Assert.Equal(("Unknown Coast", 1, "Fade In/Fade Out", "2 sec"), (saved.bgmSelectedName, saved.bgmIndex, saved.transitionName, saved.intervalDropdownName));
        Assert.True(saved.isAutoSlideShow && saved.isLoop && saved.isShuffle && saved.isPasswordLock && !saved.isKeepCameraPosition);

        // Edit: pick the set (down from its tile), Edit; its settings come back.
        s.Type("click " + Tiles + "Set A/Thumbnail", "downArrow", "wait 20", "click " + DemoMode + "Panel/EditButton", "wait 60");
        Assert.Equal("Set A", GameObject.Find(Settings + "DemoNameInputField").GetComponent<InputField>().text);
        Assert.Equal("Unknown Coast", GameObject.Find(Settings + "BGMDropdown").GetComponent<Dropdown>().captionText.text);
        s.Type("click " + Settings + "BGMDropdown", Pick("BGMDropdown", 4, "Import File"), "wait 60", "click FileBrowser/CancelButton", "wait 60");
        Assert.Equal((MenuCategory.DEMOSETTINGS, "Unknown Coast"), (Singleton<MenuController>.Instance.ActiveMenuCategory, GameObject.Find(Settings + "BGMDropdown").GetComponent<Dropdown>().captionText.text));
        Assert.Equal("2 sec", GameObject.Find(Settings + "IntervalDropdown").GetComponent<TMP_Dropdown>().captionText.text);
        Assert.True(IsOn("AutoSlideShow") && IsOn("Loop") && IsOn("Shuffle") && IsOn("KeepCameraPosition") && IsOn("PasswordLock"));

        // Reorder: take the first model past the second; Right, then delete mode (Options) marks the
        // third; F2 and Yes delete it (nothing throws while its dialog is open); F2 ends the
        // reorder, OK saves the reordered set less that one.
        int exceptions = 0;
        Application.logMessageReceived += (text, trace, type) => exceptions += type == LogType.Exception ? 1 : 0;
        // Delete mode marks the second; by keys, No (left of Yes) keeps it and shows the list again.
        s.Type("click " + Settings + "ArrangeModelOrder/ReorderButton", "wait 60", "rightArrow", "wait 40", "rightArrow", "wait 40", "tab", "wait 40", "f2", "wait 40", "leftArrow", "wait 20", "enter", "wait 60");
        Assert.NotNull(GameObject.Find("MenuController/DemoReorderList/Panel/ModelList/Content/Trex"));
        s.Type("rightArrow", "wait 40",
            "enter", "wait 40", "rightArrow", "wait 40", "enter", "wait 40", "rightArrow", "wait 40",
            "tab", "wait 40", "f2", "wait 40", "click MenuController/DemoReorderList/DeleteModelsDialog/YesButton", "wait 60",
            "f2", "wait 60", "click " + Settings + "OkButton", "wait 30");
        Assert.Equal(0, exceptions);

        s.Restart();
        s.Type("wait 40");
        saved = SavedSet(s, "Set A");
        Assert.Equal(new[] { "RotateTrex(Clone)", "Couch(Clone)" }, Models(saved));
        Assert.Equal(("Unknown Coast", 1), (saved.bgmSelectedName, saved.bgmIndex));
        Assert.True(saved.isLoop && saved.isPasswordLock);

        // A set of EV Car then an imported Car (a name inside the sample's object name): deleting
        // Car in the reorder list saves the set with EV Car only.
        string dir = Path.Combine(Path.GetTempPath(), "srd-car-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "Car.obj"), "v 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\n");
        s.Type("f1", "wait 30", "rightArrow", "wait 30", "enter", "wait 30", "click FileBrowser/Filename", "type " + Path.Combine(dir, "Car.obj"),
            "click FileBrowser/SubmitButton", "wait 30", "click MenuController/FileBrowserSelectCategoryMenu/Panel/DoneButton", "wait 200");
        s.Restart();
        OpenDemoMode(s);
        // Create Demo: Right x2 picks EV Car, Up (to the last row) picks Car.
        s.Type("enter", "wait 60", "rightArrow", "wait 40", "rightArrow", "wait 40", "enter", "wait 40", "upArrow", "wait 40", "enter", "wait 40",
            "f2", "wait 40", "type Set C", "enter", "click " + Settings + "OkButton", "wait 30");
        Assert.Equal(new[] { "RotateEV Car(Clone)", "Car" }, Models(SavedSet(s, "Set C")));
        ExitToList(s);
        s.Type("click " + Tiles + "Set C/Thumbnail", "downArrow", "wait 20", "click " + DemoMode + "Panel/EditButton", "wait 60",
            "click " + Settings + "ArrangeModelOrder/ReorderButton", "wait 60", "rightArrow", "wait 40", "rightArrow", "wait 40",
            "tab", "wait 40", "f2", "wait 40", "click MenuController/DemoReorderList/DeleteModelsDialog/YesButton", "wait 60",
            "f2", "wait 60", "click " + Settings + "OkButton", "wait 30");
        Assert.Equal(new[] { "RotateEV Car(Clone)" }, Models(SavedSet(s, "Set C")));

        // On an SR1 display the rows above the first one shown are hidden: Up keeps the highlight.
        SRD.Utils.SRDSceneEnvironment.GetSRDManager().Presence.localScale = Vector3.one;
        s.Type("tab", "wait 40", "upArrow", "wait 20");
        Assert.Equal((MenuCategory.DEMOPLAYOPTIONSMENU, 0), (Singleton<MenuController>.Instance.ActiveMenuCategory, exceptions));
    }

    // The shipped sample plays from the list (next, previous, auto slide) and exits back to
    // the list; a new locked set with music previews from its settings, with its music playing and
    // its access level applied (the security settings, chosen first, allow neither moving nor
    // changing models); its imported glTF plays with its saved speed, repeat and trim each time.
    [Fact]
    public void PlayAndPreviewDemoSets()
    {
        string gltf = ViewerJobsTests.WriteAnimatedGltf(); // saved as default: speed 0.5, repeat off, trimmed at 0.3
        var s = new Session(p => File.WriteAllText(Path.Combine(p, "animationData_HDRP.json"), "{\"models\":[{\"name\":\"" + gltf + "\",\"animations\":[{\"name\":\"Turn\",\"isPlaying\":true,\"speed\":0.5,\"startTime\":0.3,\"endTime\":0.99999}]}]}"));
        var errors = new List<string>();
        Application.logMessageReceived += (message, stack, type) =>
        {
            if (type == LogType.Exception && stack.Contains("DemoPlay"))
            {
                errors.Add(message);
            }
        };
        // The security settings: neither moving nor changing models while locked; kept.
        s.Type("wait 40", "f1", "wait 30", "rightArrow", "wait 30", "rightArrow", "wait 30", "rightArrow", "wait 30", "enter", "wait 30",
            "click SettingsMenu/Panel/SecurityPanel/translateModelToggle", "click SettingsMenu/Panel/SecurityPanel/slideshowControlToggle",
            "click SettingsMenu/Panel/SecurityPanel/settingsOkButton", "wait 10");
        s.Type("f1", "wait 30", "leftArrow", "wait 30", "leftArrow", "wait 30", "enter", "wait 30", "click FileBrowser/Filename", "type " + gltf,
            "click FileBrowser/SubmitButton", "wait 30", "click MenuController/FileBrowserSelectCategoryMenu/Panel/DoneButton", "wait 200");
        s.Restart();
        DemoPlay play = Singleton<DemoPlay>.Instance;
        OpenDemoMode(s);
        s.Type("click " + Tiles + "Demo Sample/Thumbnail", "enter", "wait 60");
        Assert.Equal(MenuCategory.DEMOPLAY, Singleton<MenuController>.Instance.ActiveMenuCategory);
        Assert.Equal(AccessLevels.Access4, Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel);
        Assert.Equal("Couch(Clone)", play.currentDataTuple.gameObject.name);
        s.Type("wait 420");
        Assert.Equal("RotateTrex(Clone)", play.currentDataTuple.gameObject.name);
        s.Type("period", "wait 150");
        Assert.Equal("RotateEV Car(Clone)", play.currentDataTuple.gameObject.name);
        s.Type("comma", "wait 150");
        Assert.Equal("RotateTrex(Clone)", play.currentDataTuple.gameObject.name);
        ExitToList(s);
        Assert.Equal(MenuCategory.SELECTDEMO, Singleton<MenuController>.Instance.ActiveMenuCategory);

        s.Type("enter", "wait 60", "enter", "wait 40", "upArrow", "wait 40", "rightArrow", "wait 40", "rightArrow", "wait 40", "enter", "wait 40", "f2", "wait 40", "type Set P", "enter"); // Couch and the glTF
        s.Type("click " + Settings + "AutoSlideShow", "click " + Settings + "Loop", "click " + Settings + "PasswordLock", "click " + Settings + "BGMDropdown", Pick("BGMDropdown", 2, "Simple Idea"),
            "click " + Settings + "PreviewButton", "wait 60");
        Assert.Equal(MenuCategory.DEMOPREVIEW, Singleton<MenuController>.Instance.ActiveMenuCategory);
        Assert.Equal(AccessLevels.Access1, Singleton<AccessLevelManager>.Instance.m_CurrentAccessLevel);
        AudioSource music = Singleton<DemoSettings>.Instance.audioSource;
        Assert.True(music.isPlaying);
        Assert.Same(Singleton<BGMFileBrowser>.Instance.defaultAudios[1], music.clip);
        s.Type("period", "wait 60");
        Assert.Equal("Couch(Clone)", play.currentDataTuple.gameObject.name);
        s.Type("wait 900"); // the glTF's second turn, after the Couch
        ModelAnimationDataHandler data = ModelAnimationController.Instance.Data;
        Assert.Equal(("turn", false, 0.5f, 0.3f), (play.currentDataTuple.gameObject.name, data.Repeat, data.Speed, data.GetStartPoint()));
        Assert.Empty(errors);
        Assert.Null(SavedSet(s, "Preview"));
    }

    // Delete two sets from the list, the first by keys (No deletes nothing); they stay gone after a restart.
    [Fact]
    public void DeleteTwoDemoSets()
    {
        var s = new Session();
        string file = Path.Combine(s.PersistentPath, "demoModeSerializer_HDRP.json");
        var sets = JsonUtility.FromJson<DemoModeContent>(File.ReadAllText(file));
        foreach (string name in new[] { "Set 1", "Set 2" })
        {
            DemoSet copy = JsonUtility.FromJson<DemoSet>(JsonUtility.ToJson(sets.Sets[0]));
            copy.demoListName = name;
            sets.Sets.Add(copy);
        }
        File.WriteAllText(file, JsonUtility.ToJson(sets));
        s.Restart();
        OpenDemoMode(s);

        // Nothing throws while the delete dialog hides the list (the mouse menu tests the tiles).
        int exceptions = 0;
        Application.logMessageReceived += (text, trace, type) => exceptions += type == LogType.Exception ? 1 : 0;
        string[] delete = { "downArrow", "wait 20", "click " + DemoMode + "Panel/DeleteButton", "wait 40" };
        s.Type(new[] { "click " + Tiles + "Set 1/Thumbnail" }.Concat(delete).Concat(new[] { "click " + DemoMode + "DeleteDemoSetsDialog/NoButton", "wait 40" }).ToArray());
        Assert.NotNull(SavedSet(s, "Set 1"));
        Assert.NotNull(GameObject.Find(Tiles + "Set 1"));
        // Set 1 by keys: Right x2 to it, Down picks it, Right to Set 2's tile, Down to Delete, Enter, Enter on Yes.
        s.Type("rightArrow", "wait 20", "rightArrow", "wait 20", "downArrow", "wait 20", "rightArrow", "wait 20", "downArrow", "wait 20", "enter", "wait 40", "enter", "wait 40");
        Assert.Null(GameObject.Find(Tiles + "Set 1"));
        s.Type(new[] { "click " + Tiles + "Set 2/Thumbnail" }.Concat(delete).Concat(new[] { "click " + DemoMode + "DeleteDemoSetsDialog/YesButton", "wait 40" }).ToArray());
        Assert.Null(GameObject.Find(Tiles + "Set 2"));
        Assert.Equal(0, exceptions);

        s.Restart();
        OpenDemoMode(s);
        Assert.Null(SavedSet(s, "Set 1"));
        Assert.Null(SavedSet(s, "Set 2"));
        Assert.NotNull(SavedSet(s, "Demo Sample"));
        Assert.Null(GameObject.Find(Tiles + "Set 2"));

        // A saved set with no models (not looping) ahead of the sample: the sample's tile still plays the sample.
        sets = JsonUtility.FromJson<DemoModeContent>(File.ReadAllText(file));
        DemoSet empty = JsonUtility.FromJson<DemoSet>(JsonUtility.ToJson(sets.Sets[0]));
        (empty.demoListName, empty.isLoop) = ("Empty", false);
        empty.selectedModels.Clear();
        sets.Sets.Insert(0, empty);
        File.WriteAllText(file, JsonUtility.ToJson(sets));
        s.Restart();
        OpenDemoMode(s);
        s.Type("click " + Tiles + "Demo Sample/Thumbnail", "enter", "wait 60");
        DemoPlay play = Singleton<DemoPlay>.Instance;
        Assert.Equal(("Demo Sample", "Couch(Clone)"), (play.m_CurrentDemoSet.demoListName, play.currentDataTuple?.gameObject.name));
    }

    // A track imported through the file browser is chosen in the music dropdown (Cancel in
    // the browser goes back to the settings with the music as it was), saved with a set, listed
    // after a restart and played with the set.
    [Fact]
    public void ImportMusicForADemoSet()
    {
        string folder = Path.Combine(Path.GetTempPath(), "srd-music-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, "song.mp3"), new byte[256]);
        var s = new Session();
        OpenDemoMode(s);
        NewSet(s, "Set M", 1);
        s.Type("click " + Settings + "BGMDropdown", Pick("BGMDropdown", 4, "Import File"), "wait 60", "click FileBrowser/CancelButton", "wait 60");
        Assert.Equal((MenuCategory.DEMOSETTINGS, "None"), (Singleton<MenuController>.Instance.ActiveMenuCategory, GameObject.Find(Settings + "BGMDropdown").GetComponent<Dropdown>().captionText.text));
        s.Type("click " + Settings + "BGMDropdown", Pick("BGMDropdown", 4, "Import File"), "wait 60",
            "click FileBrowser/Path", "type " + folder, "click FileBrowser/Filename", "type song.mp3", "click FileBrowser/SubmitButton", "wait 60");
        Assert.Equal("song", GameObject.Find(Settings + "BGMDropdown").GetComponent<Dropdown>().captionText.text);
        Assert.False(Singleton<MenuController>.Instance.m_FileBrowserMenu.m_Panel.activeSelf);
        s.Type("click " + Settings + "OkButton", "wait 30");
        Assert.True(File.Exists(Path.Combine(s.PersistentPath, "FileBrowserAudio", "song.mp3")));
        Assert.Equal(("song", 4), (SavedSet(s, "Set M").bgmSelectedName, SavedSet(s, "Set M").bgmIndex));
        // Another set's track with an older file date: listed before song after the restart.
        File.WriteAllBytes(Path.Combine(s.PersistentPath, "FileBrowserAudio", "older.mp3"), new byte[256]);
        File.SetLastWriteTime(Path.Combine(s.PersistentPath, "FileBrowserAudio", "older.mp3"), new DateTime(2000, 1, 1));

        s.Restart();
        OpenDemoMode(s);
        var dropdown = Singleton<DemoSettings>.Instance.bgmDropdown;
        Assert.Equal(new[] { "None", "Unknown Coast", "Simple Idea", "Air Between Us", "older", "song", "Import File" }, dropdown.options.Select(o => o.text));
        s.Type("click " + Tiles + "Set M/Thumbnail", "enter", "wait 60");
        Assert.Equal(MenuCategory.DEMOPLAY, Singleton<MenuController>.Instance.ActiveMenuCategory);
        Assert.Same(Singleton<BGMFileBrowser>.Instance.loadedAudios[1].clip, Singleton<DemoSettings>.Instance.audioSource.clip);
        Assert.True(Singleton<DemoSettings>.Instance.audioSource.isPlaying);

        // A track whose name has an upper-case extension is imported and chosen as well.
        File.WriteAllBytes(Path.Combine(folder, "LOUD.MP3"), new byte[256]);
        ExitToList(s);
        NewSet(s, "Set U", 1);
        s.Type("click " + Settings + "BGMDropdown", Pick("BGMDropdown", 6, "Import File"), "wait 60",
            "click FileBrowser/Path", "type " + folder, "click FileBrowser/Filename", "type LOUD.MP3", "click FileBrowser/SubmitButton", "wait 60");
        Assert.True(File.Exists(Path.Combine(s.PersistentPath, "FileBrowserAudio", "LOUD.MP3")));
        Assert.Equal(("LOUD", "LOUD"), (dropdown.options[^2].text, dropdown.captionText.text));
    }

    // A set needs models and a name: without models the settings do not open; without a name OK
    // saves nothing. A new set made after one with music starts with no music.
    [Fact]
    public void EmptySetsAndNamesAreRefusedAndANewSetStartsWithoutMusic()
    {
        var s = new Session();
        OpenDemoMode(s);
        s.Type("enter", "wait 60", "f2", "wait 40");
        Assert.Equal(MenuCategory.DEMOCREATION, Singleton<MenuController>.Instance.ActiveMenuCategory);
        s.Type("enter", "wait 40", "f2", "wait 40", "click " + Settings + "BGMDropdown", Pick("BGMDropdown", 3, "Air Between Us"),
            "click " + Settings + "OkButton", "wait 30");
        Assert.Equal(MenuCategory.DEMOSETTINGS, Singleton<MenuController>.Instance.ActiveMenuCategory);
        Assert.Single(JsonUtility.FromJson<DemoModeContent>(File.ReadAllText(Path.Combine(s.PersistentPath, "demoModeSerializer_HDRP.json"))).Sets);

        s.Type("click " + Settings + "DemoNameInputField", "type Set X", "click " + Settings + "OkButton", "wait 30");
        Assert.Equal(3, SavedSet(s, "Set X").bgmIndex);
        ExitToList(s);
        NewSet(s, "Set Y", 2);
        s.Type("click " + Settings + "OkButton", "wait 30");
        Assert.Equal(("None", 0), (SavedSet(s, "Set Y").bgmSelectedName, SavedSet(s, "Set Y").bgmIndex));
    }

    // A name already taken opens the overwrite prompt instead of saving; Overwrite replaces the set,
    // also when an edited set takes the name.
    [Fact]
    public void ATakenNameIsOverwrittenOnlyThroughThePrompt()
    {
        var s = new Session();
        OpenDemoMode(s);
        NewSet(s, "Demo Sample", 1);
        s.Type("click " + Settings + "OkButton", "wait 30");
        Assert.True(Singleton<DemoModeSerializer>.Instance.demoNameWarningPanel.activeSelf);
        Assert.Equal(7, SavedSet(s, "Demo Sample").selectedModels.Count);

        s.Type("click DemoModeSerializer/DemoNameWarningPanel/OverwriteButton", "wait 30");
        Assert.Equal(new[] { "Couch(Clone)" }, Models(SavedSet(s, "Demo Sample")));
        Assert.Single(JsonUtility.FromJson<DemoModeContent>(File.ReadAllText(Path.Combine(s.PersistentPath, "demoModeSerializer_HDRP.json"))).Sets);

        // An edited set renamed to a taken name: after Overwrite its models are saved once.
        ExitToList(s);
        NewSet(s, "Set B", 2);
        s.Type("click " + Settings + "OkButton", "wait 30");
        ExitToList(s);
        s.Type("click " + Tiles + "Set B/Thumbnail", "downArrow", "wait 20", "click " + DemoMode + "Panel/EditButton", "wait 60",
            "click " + Settings + "DemoNameInputField", "type Demo Sample", "enter", "click " + Settings + "OkButton", "wait 30",
            "click DemoModeSerializer/DemoNameWarningPanel/OverwriteButton", "wait 30");
        Assert.Equal(new[] { "Couch(Clone)", "RotateTrex(Clone)" }, Models(SavedSet(s, "Demo Sample")));
    }
}
