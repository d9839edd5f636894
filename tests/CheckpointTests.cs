/*
 * Exercises checkpoint storage, the save file and the main menu's checkpoint picker against a
 * simulated engine. After each scene load, the test rebuilds the level with Level, and
 * RunUntilLoaded waits for the load to be recorded in Engine.loadedScenes. Positions are read back
 * through PlayerPrefs and the checkpoint helpers, and unlocked names from save.dat under dataPath.
 * The picker is driven by name through Host.Click, with OpenPicker, Press and Pick wrapping the
 * menu steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Checkpoints, saves and the checkpoint picker. The level scenes are empty builders, so a test builds a
// level's objects itself once the level has loaded, as its scene file would.
public class CheckpointTests : TestWorld
{
    // A new run starts with no checkpoints unlocked in memory.

    static void RunUntilLoaded(string scene)
    {
        // Counting entries first means a reload of the same scene still counts, because it waits
        // for a new entry with the matching name. The death test relies on this. After 500 steps
        // without such an entry, the assert fails.
        int before = Engine.loadedScenes.Count;
        for (int i = 0; i < 500 && !(Engine.loadedScenes.Count > before && Engine.loadedScenes.Last() == scene); i++) Engine.Step();
        Assert.Equal(scene, Engine.loadedScenes.Last());
    }

    // A level: camera, one background canvas, the player and the given objects. A player listening to checkpoints
    // starts at the stored one, at the origin while none is stored, so levels start there.
    static GameObject Level(Vector3 playerAt, Action objects)
    {
        GameObject player = null;
        Engine.Build(() =>
        {
            Scenes.Camera();
            new GameObject("Canvases").AddComponent<CanvasesController>().canvases = new[] { new GameObject("Background") };
            player = Body("Player", "Player", playerAt);
            player.AddComponent<Animator>();
            player.AddComponent<AudioSource>();
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<LensFlare>();
            PlayerBehaviour behaviour = player.AddComponent<PlayerBehaviour>();
            // With listenCheckpoints on, the player takes its start from the stored checkpoint and
            // not from playerAt.
            behaviour.listenCheckpoints = true;
            behaviour.deathParticles = player.AddComponent<ParticleSystem>();
            objects();
        });
        return player;
    }

    /// <summary>
    /// A physics body with a box collider, so it can touch trigger zones. The tests tag it Player
    /// or Balloon.
    /// </summary>
    static GameObject Body(string name, string tag, Vector3 at)
    {
        GameObject body = new GameObject(name) { tag = tag };
        body.transform.position = at;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<BoxCollider2D>();
        return body;
    }

    /// <summary>
    /// A 2 by 2 trigger box. The tests place it below a body so the body falls into it.
    /// </summary>
    static GameObject Trigger(string name, Vector3 at)
    {
        GameObject trigger = new GameObject(name);
        trigger.transform.position = at;
        BoxCollider2D box = trigger.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(2f, 2f);
        return trigger;
    }

    static List<string> SavedCheckpoints(string dataPath)
    {
        // Parses save.dat as JSON into PlayerData and returns its unlockedCheckpoints list.
        // File.ReadAllText throws if the file is absent.
        return JsonUtility.FromJson<PlayerData>(File.ReadAllText(Path.Combine(dataPath, "save.dat"))).unlockedCheckpoints;
    }

    // Clicks a button of the picker, then lets its pictures slide.
    static void Press(string button)
    {
        Assert.True(Host.Click(button));
        Engine.Run(0.3f);
    }

    static void OpenPicker(string act)
    {
        // Scene 2 is the main menu. 1.5 s lets it settle before Load Checkpoint and then the act's
        // tab are clicked.
        Engine.LoadScene(2);
        Engine.Run(1.5f);
        Assert.True(Host.Click("Load Checkpoint"));
        Press(act);
    }

    // Clicks the picture, then "yes" in the question it opens.
    static void Pick(string checkpoint)
    {
        Assert.True(Host.Click(checkpoint));
        Assert.True(Host.Click("Yes"));
    }

    /// <summary>
    /// A locked checkpoint's picture shows the sprite named Locked.
    /// </summary>
    static bool ShowsLocked(string checkpoint) { return Host.Find(checkpoint).GetComponent<Image>().sprite.name == "Locked"; }

    [Theory]
    [InlineData("Player")]
    [InlineData("Balloon")]
    public void TouchingACheckpointStoresItsPositionAndUnlockAndFadesInItsMusic(string tag)
    {
        Engine.LoadScene(8);
        AudioSource song = null;
        // In the Balloon case, the balloon and the checkpoint sit at x 20, away from the player at
        // the origin, so only the balloon can touch it.
        float x = tag == "Player" ? 0f : 20f;
        Level(Vector3.zero, () =>
        {
            if (tag == "Balloon") Body("Balloon", tag, new Vector3(x, 0f, 0f));
            Checkpoint checkpoint = Trigger("actIII_cp3", new Vector3(x, -4f, 0f)).AddComponent<Checkpoint>();
            checkpoint.songToPlay = song = new GameObject("Song").AddComponent<AudioSource>();
            song.clip = new AudioClip();
            song.loop = true;
            song.volume = 0.6f;
        });
        Engine.Run(2.5f);

        // After 2.5 s, the stored position, the in-memory list and save.dat each hold the
        // checkpoint. Its song plays at its own 0.6.
        Assert.Equal(new Vector3(x, -4f, 0f), CheckpointsGeneral.GetPositionFromPrefs());
        Assert.Equal(new[] { "actIII_cp3" }, Custom_SaveLoad.unlockedCheckpoints);
        Assert.Equal(new[] { "actIII_cp3" }, SavedCheckpoints(dataPath));
        Assert.True(song.isPlaying);
        Assert.Equal(0.6f, song.volume, 2);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void OtherworldCheckpointStoresItsOwnKeysAndF7RestartsAtTheNextOne()
    {
        // The intro-seen flag is written before the scene loads.
        PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1f);
        Engine.LoadScene(5);
        Action objects = () =>
        {
            CheckpointOtherworld checkpoint = Trigger("Checkpoint1", new Vector3(0f, -4f, 0f)).AddComponent<CheckpointOtherworld>();
            checkpoint.sideFacing = -1;
            checkpoint.nextCheckpoint = Trigger("Checkpoint2", new Vector3(30f, 4f, 0f));
        };
        Level(Vector3.zero, objects);
        Engine.Run(1.5f);
        Assert.Equal(new Vector3(0f, -4f, 0f), CheckpointsGeneralOtherworld.GetPositionFromPrefsOtherworld());
        Assert.Equal(-1f, CheckpointsGeneralOtherworld.GetFacingSideFromPrefsOtherworld());
        // The otherworld checkpoint writes its own keys and leaves the ordinary checkpointX key
        // unset.
        Assert.False(PlayerPrefs.HasKey("checkpointX"));

        // F7 reloads the level. The rebuilt player must start at the next checkpoint (30, 4),
        // still facing -1.
        Input.PressKey(KeyCode.F7);
        RunUntilLoaded("ACT I - Otherworld");
        GameObject player = Level(Vector3.zero, objects);
        Engine.Step();
        Assert.Equal(30f, player.transform.position.x);
        Assert.Equal(4f, player.transform.position.y, 1);
        Assert.Equal(-1f, player.GetComponent<PlayerBehaviour>().sideFacing);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void DeathReloadsTheLevelWithThePlayerAtTheCheckpoint()
    {
        Engine.LoadScene(8);
        Action objects = () =>
        {
            Trigger("actIII_cp3", new Vector3(0f, -4f, 0f)).AddComponent<Checkpoint>();
            // The checkpoint at y -4 lies between the player and blankDeath spikes at y -9, so the
            // player passes the checkpoint before dying.
            Trigger("Spikes", new Vector3(0f, -9f, 0f)).AddComponent<DeathTouch>().blankDeath = true;
        };
        Level(Vector3.zero, objects);
        RunUntilLoaded("ACT III - Level I");
        GameObject player = Level(Vector3.zero, objects);
        Engine.Step();
        // The same scene name appears twice: the first load and the reload after death.
        Assert.Equal(new[] { "ACT III - Level I", "ACT III - Level I" }, Engine.loadedScenes);
        Assert.Equal(0f, player.transform.position.x);
        Assert.Equal(-4f, player.transform.position.y, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerDied"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AfterARestartThePickerOffersTheReachedCheckpointAndLoadsItsLevelThere()
    {
        // actI_cp3 stands where the picker's marker for it places the player.
        Action objects = () => Trigger("actI_cp3", new Vector3(60f, 2f, 0f)).AddComponent<Checkpoint>();
        Engine.LoadScene(4);
        Level(new Vector3(60f, 6f, 0f), objects);
        Engine.Run(1f);

        // Reset starts the engine afresh while keeping dataPath, so only save.dat carries the
        // reached checkpoint. The in-memory list is cleared by hand and the scenes are registered
        // again.
        Engine.Reset(dataPath);
        Custom_SaveLoad.unlockedCheckpoints = new List<string>();
        Scenes.Register();
        OpenPicker("ACT I");
        Assert.False(ShowsLocked("actI_cp3"));
        Assert.True(ShowsLocked("actI_cp2"));
        Pick("actI_cp3");
        RunUntilLoaded("ACT I - Level I");
        GameObject player = Level(Vector3.zero, objects);
        Engine.Step();

        Assert.Equal(new[] { "MainMenu", "LoadingScene", "ACT I - Level I" }, Engine.loadedScenes);
        Assert.Equal(60f, player.transform.position.x);
        Assert.Equal(2f, player.transform.position.y, 1);
        // Loading at cp3 also marks the earlier cp2 as passed in PlayerPrefs.
        Assert.Equal(1f, PlayerPrefs.GetFloat("actI_cp2"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void LockedCheckpointCannotBePickedNoClosesTheQuestionAndYesAfterNoLoads()
    {
        OpenPicker("ACT I");
        GameObject question = Engine.AllObjects.First(g => g.name == "AreYouSure");
        // Clicking a locked checkpoint must not open the question.
        Assert.True(Host.Click("actI_cp2"));
        Assert.False(question.activeSelf);

        Assert.True(Host.Click("actI_cp0"));
        Assert.True(question.activeSelf);
        // Pressing Return with the question open answers no. The question closes and no scene
        // loads.
        Input.PressKey(KeyCode.Return);
        Engine.Run(1.5f);
        Assert.False(question.activeSelf);
        Assert.Equal(new[] { "MainMenu" }, Engine.loadedScenes);
        // No by its button; when the question opens again, Yes is taken.
        Assert.True(Host.Click("actI_cp0"));
        Assert.True(Host.Click("No"));
        Assert.False(question.activeSelf);
        Pick("actI_cp0");
        RunUntilLoaded("ACT I - Level I");
        Assert.Empty(Engine.exceptions);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OtherworldDoorOpensOnceItsIntroWasSeenAndLoadsTheOtherworld(bool seen)
    {
        // Language and volume are written first so the test can check that the load keeps them.
        PlayerPrefs.SetString("Language", "French");
        PlayerPrefs.SetInt("AudioVolume", 4);
        if (seen) PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel2", 1f);
        Engine.LoadScene(10);
        GameObject question = null;
        Level(Vector3.zero, () =>
        {
            GameObject ground = new GameObject("Ground");
            ground.transform.position = new Vector3(0f, -2f, 0f);
            ground.AddComponent<BoxCollider2D>().size = new Vector2(10f, 1f);
            LoadDoorBehaviour door = Trigger("Door_OtherWorldACTII", new Vector3(0f, -1f, 0f)).AddComponent<LoadDoorBehaviour>();
            door.otherworld = true;
            door.keyhole = new GameObject("Keyhole");
            door.keyhole.AddComponent<SpriteRenderer>();
            door.e = new GameObject("E");
            door.e.AddComponent<SpriteRenderer>();
            door.act2 = new GameObject("ACT_2");
            question = Scenes.Ui("AreYouSure", null, 960, 540, 800, 400);
            door.areyousure = question.AddComponent<LoadCheckpoint_areyousure>();
            door.areyousure.yes = Scenes.Ui("Yes", question.transform, 860, 400, 120, 50).AddComponent<Image>();
            door.areyousure.no = Scenes.Ui("No", question.transform, 1060, 400, 120, 50).AddComponent<Image>();
            door.areyousure.yes.gameObject.AddComponent<Options_discardApply>().other = door.areyousure.no;
            door.areyousure.no.gameObject.AddComponent<Options_discardApply>().other = door.areyousure.yes;
            question.SetActive(false);
        });
        Engine.Run(1f);
        Input.PressKey(KeyCode.E);
        Engine.Step(2);
        // Without the intro flag, pressing E at the door leaves the question closed, and the test
        // ends there.
        Assert.Equal(seen, question.activeSelf);
        if (!seen) return;

        Assert.True(Host.Click("Yes"));
        RunUntilLoaded("ACT II - Otherworld");
        // Loading the Otherworld through the door also marks the first act's otherworld as
        // complete.
        Assert.Equal(1f, PlayerPrefs.GetFloat("ACTI_otherworldComplete"));
        Assert.Equal(("French", 4), (PlayerPrefs.GetString("Language"), PlayerPrefs.GetInt("AudioVolume")));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void MenuCheatUnlocksEveryCheckpoint()
    {
        OpenPicker("ACT II");
        Assert.True(ShowsLocked("actII_cp2"));
        Press("Back");
        Press("Back");
        GameObject menu = Engine.AllObjects.First(g => g.name == "MenuControls");
        Assert.True(menu.activeSelf);

        // The title carries the cheat: thirteen clicks within the first seconds, then fifteen seconds.
        for (int i = 0; i < 13; i++) Assert.True(Host.Click("SoullessTitle"));
        // Sixteen seconds covers the fifteen-second wait after the clicks.
        Engine.Run(16f);

        // The menu has 14 CheckpointPositionHolder objects. All of them must be saved, in the
        // order the objects are listed.
        string[] all = Engine.AllObjects.Select(g => g.GetComponent<CheckpointPositionHolder>()).Where(h => h != null).Select(h => h.name).ToArray();
        Assert.Equal(14, all.Length);
        Assert.Equal(all, SavedCheckpoints(dataPath));
        Assert.True(Host.Click("Load Checkpoint"));
        Press("ACT II");
        // The checkpoint that was locked before the cheat now opens the question.
        Assert.True(Host.Click("actII_cp2"));
        Assert.True(Engine.AllObjects.First(g => g.name == "AreYouSure").activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PickingAnActIIICheckpointWritesItsFlagsAndLoadsItsScene()
    {
        // save.dat is written before the menu opens, so the picker finds the checkpoint unlocked.
        File.WriteAllText(Path.Combine(dataPath, "save.dat"), "{\"unlockedCheckpoints\":[\"actIII_cp22\"]}");
        OpenPicker("ACT III");
        // Setting failedTests on the holder makes the pick write failedTests = 1 to PlayerPrefs.
        Host.Find("actIII_cp22").GetComponent<CheckpointPositionHolder>().failedTests = true;
        Pick("actIII_cp22");
        RunUntilLoaded("ACT III - Hotel");

        Assert.Equal(1, PlayerPrefs.GetInt("failedTests"));
        Assert.Equal(new Vector3(40f, 2f, 0f), CheckpointsGeneral.GetPositionFromPrefs());
        // Picking actIII_cp22 sets actIII_cp1, actIII_cp22 and actII_cp3 to 1 and leaves
        // actIII_cp23 at 0.
        Assert.Equal(new[] { 1f, 1f, 1f, 0f }, new[] { "actIII_cp1", "actIII_cp22", "actII_cp3", "actIII_cp23" }.Select(k => PlayerPrefs.GetFloat(k)));
        Assert.Equal(1f, PlayerPrefs.GetFloat("PomeriMovingWall"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void DeleteInTheMenuErasesTheSaveForTheRestOfTheRun()
    {
        File.WriteAllText(Path.Combine(dataPath, "save.dat"), "{\"unlockedCheckpoints\":[\"actI_cp1\"]}");
        OpenPicker("ACT I");
        Assert.False(ShowsLocked("actI_cp1"));
        // One step after Delete in the picker, save.dat is gone.
        Input.PressKey(KeyCode.Delete);
        Engine.Step();
        Assert.False(File.Exists(Path.Combine(dataPath, "save.dat")));

        // Reopening the picker in the same run shows the checkpoint locked again.
        OpenPicker("ACT I");
        Assert.True(ShowsLocked("actI_cp1"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void SaveGameRoundTripsValues()
    {
        // Setting killedEye a second time replaces its value in place. The file keeps
        // first-written order, with one "name value" line per key, and an absent key reads 0.
        SaveGame.SetInt("killedEye", 3);
        SaveGame.SetInt("ending", 7);
        SaveGame.SetInt("killedEye", 5);

        Assert.Equal(5, SaveGame.GetInt("killedEye"));
        Assert.Equal(7, SaveGame.GetInt("ending"));
        Assert.Equal(0, SaveGame.GetInt("missing"));
        Assert.Equal(new[] { "killedEye 5", "ending 7" }, File.ReadAllLines(Path.Combine(dataPath, "savefile.txt")));
    }

    [Theory]
    [InlineData(KeyCode.F1, 3)]
    [InlineData(KeyCode.F2, 4)]
    [InlineData(KeyCode.F3, 5)]
    [InlineData(KeyCode.F4, 6)]
    [InlineData(KeyCode.F5, 7)]
    [InlineData(KeyCode.F6, 8)]
    public void DebugModeKeysLoadTheirLevels(KeyCode key, int buildIndex)
    {
        // F1 to F6 load build indexes 3 to 8, whose names are looked up in Scenes.BuildList.
        Engine.LoadScene(10);
        Engine.Build(() => new GameObject("Debug").AddComponent<DebugMode>());
        Engine.Step();
        Input.PressKey(key);
        RunUntilLoaded(Scenes.BuildList[buildIndex]);
        Assert.Empty(Engine.exceptions);
    }
}
