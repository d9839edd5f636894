/*
 * Drives the menu scenes through the test host. Menu loads build index 2, and each test then
 * clicks objects by their names with Host.Click, advances frames with Engine.Step or Engine.Run,
 * and checks the loaded scenes, PlayerPrefs keys, Screen settings and on-screen labels. Obj,
 * Arrow, Value and Options find objects by name among all live objects, so a test calls Menu or
 * PauseMenu before using them. PauseMenu builds its own pause overlay in scene 3 from
 * ButtonControls, LoadCheckpoint_areyousure, MainMenuControls and PauseGame, and the pause tests
 * drive that overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main menu, options, pause menu and translated labels, played through the pointer and keys.
public class MenuTests : TestWorld
{
    // Static state survives Engine.Reset; put it back as a fresh start of the game sees it.
    public MenuTests()
    {
        // xUnit builds a new instance for each test, so every test starts with one display, even
        // after the arrows test widens the list to two.
        Display.displays = new[] { new Display() };
    }

    /// <summary>
    /// Build index 2 is the main menu: every scene list asserted after it starts with "MainMenu".
    /// The half second lets its start-up frames run before the first click.
    /// </summary>
    static void Menu()
    {
        Engine.LoadScene(2);
        Engine.Run(0.5f);
    }

    /// <summary>
    /// A linear search over every live object that returns null when no object has the name, so a
    /// missing object fails with a NullReferenceException where it is used, not as an assertion.
    /// </summary>
    static GameObject Obj(string name) { return Engine.AllObjects.FirstOrDefault(g => g.name == name); }

    // Clicks the row's arrow by its name, "Resolution Left" and so on.
    static void Arrow(string row, bool left)
    {
        // Capitalises the row name and appends the side, so ("resolution", true) clicks
        // "Resolution Right". A click that finds nothing fails the test here.
        Assert.True(Host.Click(char.ToUpper(row[0]) + row.Substring(1) + (left ? " Left" : " Right")));
    }

    /// <summary>
    /// The value text sits on the object named exactly as the row is passed, in lower case;
    /// Value("audio") reads "Yes" or "No".
    /// </summary>
    static string Value(string row) { return Obj(row).GetComponent<Text>().text; }

    static void Options()
    {
        Assert.True(Host.Click("Options"));
        // Two frames let the click be handled and the panel switch on before the check.
        Engine.Step(2);
        Assert.True(Obj("OptionsMenu").activeSelf);
    }

    /// <summary>
    /// The cases are no save (no dialog), a save answered Yes, and a save answered No. The "poceo"
    /// key marks a saved game.
    /// </summary>
    [Theory]
    [InlineData(false, null)]
    [InlineData(true, "Yes")]
    [InlineData(true, "No")]
    public void NewGameStartsOverKeepingTheLanguageAndAsksFirstWhenAGameIsSaved(bool saved, string answer)
    {
        PlayerPrefs.SetString("Language", "French");
        PlayerPrefs.SetFloat("levelToLoad", 5);
        if (saved) PlayerPrefs.SetFloat("poceo", 1);
        Menu();
        GameObject confirm = Obj("ConfirmNewGame");
        Assert.True(Host.Click("New Game"));
        Engine.Step(2);
        // The confirmation dialog shows only when a game is saved; without one, New Game starts
        // straight away.
        Assert.Equal(saved, confirm.activeSelf);
        if (answer != null) Assert.True(Host.Click(answer));
        Engine.Run(2.5f);
        // A null answer (nothing saved) starts the game too, so only "No" stays on the menu.
        bool starts = answer != "No";
        Assert.Equal(starts ? new[] { "MainMenu", "LoadingScene", "ACT I - Interphase" } : new[] { "MainMenu" }, Engine.loadedScenes);
        Assert.Equal("French", PlayerPrefs.GetString("Language"));
        // Starting removes at least one of the two save keys while Language survives; after "No"
        // both keys remain.
        Assert.Equal(!starts, PlayerPrefs.HasKey("levelToLoad") && PlayerPrefs.HasKey("poceo"));
        if (!starts)
        {
            // After "No" the dialog is closed and New Game is clickable again.
            Assert.True(!confirm.activeSelf && Obj("New Game").GetComponent<ButtonControls>().enabled);
            Assert.True(Host.Click("New Game"));
            Engine.Step(2);
            // A second click reopens the dialog with Yes highlighted, while Load Checkpoint stays
            // disabled behind it.
            Assert.True(confirm.GetComponent<DumbFreakingFade>().yes.enabled && !Obj("Load Checkpoint").GetComponent<ButtonControls>().enabled);
        }
        Assert.Empty(Engine.exceptions);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ContinueIsHiddenWithNothingSavedAndOtherwiseLoadsTheSavedLevel(bool saved)
    {
        if (saved) PlayerPrefs.SetFloat("poceo", 1);
        PlayerPrefs.SetFloat("levelToLoad", 5);
        Menu();
        // Host.Click returns false when Continue cannot be clicked, so with nothing saved the
        // button is absent.
        Assert.Equal(saved, Host.Click("Continue"));
        Engine.Run(2.5f);
        Assert.Equal(saved ? new[] { "MainMenu", "LoadingScene", "ACT I - Otherworld" } : new[] { "MainMenu" }, Engine.loadedScenes);
    }

    [Fact]
    public void LoadCheckpointOpensThePickerAndExitQuits()
    {
        Menu();
        // The picker is whatever loadCheckpointObjects the ButtonControls flagged loadCheckpoint
        // opens. First throws if no such button exists.
        GameObject picker = Engine.AllObjects.Select(g => g.GetComponent<ButtonControls>()).First(b => b != null && b.loadCheckpoint).loadCheckpointObjects;
        Assert.False(picker.activeSelf);
        Assert.True(Host.Click("Exit"));
        // The host only records the quit request; the test keeps running and clicks on.
        Assert.True(Application.quitRequested);
        Assert.True(Host.Click("Load Checkpoint"));
        Assert.True(picker.activeSelf);
        Assert.False(Obj("MenuElements").activeSelf);
    }

    [Fact]
    public void TheOptionsButtonOpensOptionsAndASecondClickClosesThem()
    {
        Menu();
        Options();
        Host.PointAt(Obj("Accept").transform.position);
        // Left, the cog turns 10 degrees a second: a quarter turn and more before the second click.
        Engine.Run(10f);
        // While options are open, the main buttons are out of the hierarchy.
        Assert.False(Obj("New Game").activeInHierarchy);
        Assert.True(Host.Click("Options"));
        Engine.Step(2);
        Assert.False(Obj("OptionsMenu").activeSelf);
        Assert.True(Obj("New Game").activeInHierarchy);
    }

    [Fact]
    public void ArrowsChangeEveryRowAndAcceptAppliesAndStoresThemAtOnce()
    {
        // A second display gives the display row somewhere to step to, which later shows as
        // "Display 1" and is stored as monitor 1.
        Display.displays = new[] { new Display(), new Display() };
        Menu();
        Options();
        Arrow("resolution", true);
        Arrow("fullscreen", false);
        Arrow("display", true);
        Arrow("audio", true);
        Arrow("language", false);
        // The start prints the texts on screen, the rows' values among them.
        string[] values = { "1600x900", "Windowed", "Display 1", "No", "Simplified Chinese" };
        // Intersect keeps the order of Host.Labels, so the values must appear on screen in the
        // same order as the rows.
        Assert.Equal(values, Host.Labels().Intersect(values));
        // The arrows alone apply nothing; the host's starting 1920x1080 fullscreen still holds
        // until Accept.
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.True(Host.Click("Accept"));
        Engine.Run(0.3f);
        Assert.False(Obj("OptionsMenu").activeSelf);
        Assert.Equal((1600, 900, false), (Screen.width, Screen.height, Screen.fullScreen));
        // The second display is stored as index 1; audio "No" is stored as volume 0.
        Assert.Equal(1, PlayerPrefs.GetInt("UnitySelectMonitor"));
        Assert.Equal(0, PlayerPrefs.GetInt("AudioVolume"));
        Assert.Equal("Simplified Chinese", PlayerPrefs.GetString("Language"));
        // Accept retranslates the main menu at once, and the reopened options show their values in
        // Chinese as well.
        Assert.Contains("新游戏", Host.Labels());
        Options();
        Assert.Equal("窗口化", Value("fullscreen"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ASecondAcceptKeepsTheAcceptedResolution()
    {
        Menu();
        // The first round sets 1280x720 windowed. The second round changes only the language, and
        // its Accept must not bring back the previous resolution.
        for (int i = 0; i < 2; i++)
        {
            Options();
            Arrow(i == 0 ? "resolution" : "language", false);
            if (i == 0) Arrow("fullscreen", false);
            Assert.True(Host.Click("Accept"));
            Engine.Run(0.3f);
        }
        Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
        // A window of a size the list lacks is accepted too.
        Screen.SetResolution(1000, 700, false);
        Options();
        Assert.True(Host.Click("Accept"));
        Engine.Run(0.3f);
        Assert.Empty(Engine.exceptions);
    }

    /// <summary>
    /// The arrow flips in both directions, 10 to 0 and 0 to 10, whichever value is stored.
    /// </summary>
    [Theory]
    [InlineData(10, 0)]
    [InlineData(0, 10)]
    public void TheAudioArrowFlipsTheStoredVolumeAndTheMusicFollows(int stored, int expected)
    {
        PlayerPrefs.SetInt("AudioVolume", stored);
        Menu();
        AudioSource music = null;
        // A music source at 0.8 volume with the component that follows the stored volume.
        Engine.Build(() =>
        {
            music = new GameObject("Music").AddComponent<AudioSource>();
            music.volume = 0.8f;
            music.gameObject.AddComponent<SetAudioVolumeFromOptions>();
        });
        // Switched off and on again while muted, it keeps the music's level for later.
        SetAudioVolumeFromOptions follower = music.GetComponent<SetAudioVolumeFromOptions>();
        follower.enabled = false;
        follower.enabled = true;
        Options();
        Arrow("audio", false);
        Engine.Step();
        Assert.Equal(expected, PlayerPrefs.GetInt("AudioVolume"));
        Assert.Equal(expected == 10 ? "Yes" : "No", Value("audio"));
        // Switching audio back on restores the music's own 0.8, not full volume; switching it off
        // mutes to 0.
        Assert.Equal(expected == 10 ? 0.8f : 0f, music.volume);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BackOrEscapeLeavesOptionsWithoutApplying(bool escape)
    {
        Menu();
        Options();
        Arrow("resolution", true);
        Arrow("fullscreen", true);
        Arrow("language", true);
        if (escape) Input.PressKey(KeyCode.Escape);
        else Assert.True(Host.Click("Back"));
        Engine.Run(0.3f);
        Assert.False(Obj("OptionsMenu").activeSelf);
        Assert.True(Obj("New Game").activeInHierarchy);
        // Leaving discards the pending choices: Screen is unchanged, Language is never written,
        // and reopening shows the defaults.
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.False(PlayerPrefs.HasKey("Language"));
        Options();
        Assert.Equal(new[] { "1920x1080", "Fullscreen", "English" }, new[] { "resolution", "fullscreen", "language" }.Select(Value));
    }

    // A level with the pause menu: Continue, Main Menu, Reload Checkpoint and its are-you-sure dialog (Yes reloads, No resumes).
    static PauseGame PauseMenu()
    {
        // Build index 3 is "ACT I - Interphase", the first scene of the list asserted after it.
        Engine.LoadScene(3);
        PauseGame pause = null;
        Engine.Build(() =>
        {
            GameObject menu = Scenes.Ui("PauseMenu", null, 960, 540, 800, 800);
            ButtonControls Button(string name, Transform parent, float x, float y)
            {
                GameObject go = Scenes.Ui(name, parent, x, y, 300, 60);
                go.AddComponent<Image>();
                ButtonControls b = go.AddComponent<ButtonControls>();
                b.pauseMenuControls = true;
                return b;
            }
            ButtonControls resume = Button("Continue", menu.transform, 960, 700);
            ButtonControls mainMenu = Button("Main Menu", menu.transform, 960, 600);
            ButtonControls reload = Button("Reload Checkpoint", menu.transform, 960, 500);
            // A chained assignment that sets all three flags to true.
            resume.continueGamePause = mainMenu.mainMenu = reload.loadCheckpoint = true;
            GameObject sure = Scenes.Ui("AreYouSure", menu.transform, 960, 300, 600, 200);
            LoadCheckpoint_areyousure dialog = sure.AddComponent<LoadCheckpoint_areyousure>();
            ButtonControls yes = Button("Yes", sure.transform, 800, 300);
            ButtonControls no = Button("No", sure.transform, 1120, 300);
            // Yes reloads the checkpoint; No behaves like Continue and resumes the game.
            yes.reloadCheckpoint = no.continueGamePause = true;
            dialog.yes = yes.GetComponent<Image>();
            dialog.no = no.GetComponent<Image>();
            reload.loadCheckpointObjects = sure;
            // The dialog and the menu both start hidden; the Pause object's PauseGame shows the
            // menu through its elements field.
            sure.SetActive(false);
            menu.SetActive(false);
            GameObject button = Scenes.Ui("Pause", null, 1850, 1000, 80, 80);
            button.AddComponent<Image>();
            MainMenuControls controls = button.AddComponent<MainMenuControls>();
            controls.pauseMenu = true;
            controls.elements = new[] { resume.gameObject, mainMenu.gameObject, reload.gameObject };
            pause = button.AddComponent<PauseGame>();
            pause.elements = menu;
        });
        // Two frames let the built objects run their start-up before the test acts.
        Engine.Step(2);
        return pause;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EscapeOrThePauseButtonPausesAndContinueResumesAtTheTimeScaleFromBefore(bool escape)
    {
        PauseGame pause = PauseMenu();
        // A request to resume while not paused leaves the game running.
        PauseGame.unpause = true;
        Engine.Step();
        Assert.Equal(1f, Time.timeScale);
        // A slowed time scale set before pausing; Continue must restore 0.5, not 1.
        Time.timeScale = 0.5f;
        if (escape) Input.PressKey(KeyCode.Escape);
        else pause.PressedPause();
        Engine.Step();
        // Pausing stops time and audio, shows the cursor and opens the menu.
        Assert.True(PauseGame.paused && AudioListener.pause && Cursor.visible && Obj("PauseMenu").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Host.Click("Continue"));
        Engine.Step();
        Assert.False(PauseGame.paused || AudioListener.pause || Cursor.visible || Obj("PauseMenu").activeSelf);
        Assert.Equal(0.5f, Time.timeScale);
    }

    /// <summary>
    /// Main Menu goes through LoadingScene back to MainMenu. Reload Checkpoint, answered Yes, loads
    /// Interphase again directly; the null third entry is dropped by the Where.
    /// </summary>
    [Theory]
    [InlineData("Main Menu", "LoadingScene", "MainMenu")]
    [InlineData("Reload Checkpoint", "ACT I - Interphase", null)]
    public void MainMenuAndReloadCheckpointLeaveThePausedLevel(string button, string next, string then)
    {
        PauseMenu();
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(Host.Click(button));
        if (button == "Reload Checkpoint")
        {
            Engine.Step();
            LoadCheckpoint_areyousure dialog = Obj("AreYouSure").GetComponent<LoadCheckpoint_areyousure>();
            // The dialog opens with No highlighted and Yes not.
            Assert.True(dialog.gameObject.activeInHierarchy && dialog.no.enabled && !dialog.yes.enabled);
            Assert.True(Host.Click("Yes"));
        }
        Engine.Run(2.5f);
        Assert.Equal(new[] { "ACT I - Interphase", next, then }.Where(s => s != null), Engine.loadedScenes);
        // Leaving the paused level resets the time scale to 1.
        Assert.Equal(1f, Time.timeScale);
        // On failure, the engine log is printed as the message.
        Assert.True(Engine.exceptions.Count == 0, string.Join("\n", Engine.log));
    }

    [Fact]
    public void AReplayedCoroutineRunsAsTheNodeItReturns()
    {
        // The node from replayCoroutine must itself finish within two frames; here the coroutine
        // is started with an empty argument array.
        CoroutineNode node = CoroutineManager.Core.replayCoroutine(CoroutineManager.Core.startCoroutine(new object[0]));
        Engine.Step(2);
        Assert.True(node.finished);
    }

    [Fact]
    public void TheMenuSceneShowsTheCursorAndStoresFirstSession()
    {
        Cursor.visible = false;
        PlayerPrefs.SetInt("FirstSession", 1);
        Menu();
        Assert.True(Cursor.visible);
        // The default of -1 tells an absent key apart from the 0 the menu writes.
        Assert.Equal(0, PlayerPrefs.GetInt("FirstSession", -1));
    }

    [Fact]
    public void MenuLabelsShowTheSavedLanguage()
    {
        PlayerPrefs.SetString("Language", "German");
        Menu();
        // Exactly four labels in this order, so Continue is absent with nothing saved.
        Assert.Equal(new[] { "Neues Spiel", "Checkpoint laden", "Optionen", "Beenden" }, Host.Labels());
    }

    /// <summary>
    /// Each localisation component with the German text or sprite name it should show.
    /// </summary>
    [Theory]
    [InlineData(typeof(Localization_agree), "Ich kann")]
    [InlineData(typeof(Localization_disagree), "Ich kann nicht")]
    [InlineData(typeof(Localization_feedHim), "Füttere\nihn")]
    [InlineData(typeof(Localization_dontFeedHim), "Füttere\nihn\nnicht")]
    [InlineData(typeof(Localization_nextFloor), "Nächste Ebene")]
    [InlineData(typeof(LocalisationForNotes), "Mama hat heute mit Papa gestritten.")]
    [InlineData(typeof(ImgLocalization_BasicTutorial), "german")]
    [InlineData(typeof(ImgLocalization_QuoteI), "imgGerman")]
    [InlineData(typeof(ImgLocalization_SpriteRenderer), "german")]
    public void LevelLabelsShowTheSavedLanguage(Type script, string german)
    {
        PlayerPrefs.SetString("Language", "German");
        GameObject go = null;
        Engine.Build(() =>
        {
            go = Scenes.Ui("Label", null, 0, 0, 100, 30);
            // AddComponent<T> is called through reflection because the component type comes in as
            // a parameter.
            Component label = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(go, null);
            // Each kind gets the display component it writes to: TextMesh for the Localization_
            // scripts, SpriteRenderer, Text for notes, and Image otherwise.
            if (script.Name.StartsWith("Localization_")) go.AddComponent<TextMesh>();
            else if (script == typeof(ImgLocalization_SpriteRenderer)) go.AddComponent<SpriteRenderer>();
            else if (label is LocalisationForNotes notes)
            {
                notes.note1 = true;
                notes.textCanvas = go.AddComponent<Text>();
            }
            else go.AddComponent<Image>();
            // Each public Sprite field gets a sprite named after the field, so the shown sprite's
            // name, such as "german", reveals which field was chosen.
            foreach (FieldInfo f in script.GetFields().Where(f => f.FieldType == typeof(Sprite)))
                f.SetValue(label, new Sprite { name = f.Name });
        });
        Engine.Step(2);
        // Reads the first display component present, in the same order the build chose them.
        string shown = go.GetComponent<TextMesh>()?.text ?? go.GetComponent<Text>()?.text
            ?? go.GetComponent<Image>()?.sprite?.name ?? go.GetComponent<SpriteRenderer>().sprite?.name;
        // Only the text before the first blank line is compared, so a longer note still matches
        // its opening sentence.
        Assert.Equal(german, shown.Split("\n\n")[0]);
    }

    // The title's first click starts a timer of one tick a second; at the 15th tick 13 or 14 clicks unlock everything.
    [Theory]
    [InlineData(12, 0f, false)]
    [InlineData(13, 0f, true)]
    [InlineData(14, 0f, true)]
    [InlineData(15, 0f, false)]
    [InlineData(13, 15f, false)]
    public void TheTitleCheatUnlocksEveryCheckpointAfterItsPresses(int presses, float pauseBeforeLast, bool unlocked)
    {
        Menu();
        for (int i = 0; i < presses; i++)
        {
            // The wait falls only before the last press.
            if (i == presses - 1) Engine.Run(pauseBeforeLast);
            Assert.True(Host.Click("SoullessTitle"));
        }
        // 18 s carries the timer past its 15th tick.
        Engine.Run(18f);
        // All 14 of the menu's checkpoint picker, which is still closed.
        Assert.Equal(unlocked ? 14 : 0, Custom_SaveLoad.unlockedCheckpoints.Count);
        Assert.Empty(Engine.exceptions);
    }
}
