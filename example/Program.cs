// The start: the host's part. It gives the engine stand-in the build list, builds the logo, quote, main menu and
// loading scenes as their scene files would (scene files are not written), and runs the frame loop on commands read
// from standard input: a key name presses that key for one frame, "click LABEL" clicks the menu entry showing that
// label (or named so), "wait SECONDS" runs frames. It prints each scene load and the texts on screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] BuildList =
    {
        "Logo", "Quotes", "MainMenu", "ACT I - Interphase", "ACT I - Level I", "ACT I - Otherworld", "ACT II - Level I",
        "ACT II - Otherworld", "ACT III - Level I", "ACT III - Otherworld", "ACT III - Level II", "ACT III - Hotel", "LoadingScene"
    };

    // Gives the build list; the levels are named only, their scenes are not built here.
    public static void Register()
    {
        foreach (string name in BuildList)
        {
            Action build = () => { };
            if (name == "Logo") build = Logo;
            if (name == "Quotes") build = Quotes;
            if (name == "MainMenu") build = MainMenu;
            if (name == "LoadingScene") build = LoadingScene;
            Engine.AddScene(name, build);
        }
    }

    static void Logo()
    {
        Camera();
        new GameObject("FriskyFatalLogo").AddComponent<SpriteRenderer>().gameObject.AddComponent<FriskyFatalLogo>();
        new GameObject("Loader").AddComponent<ScriptInsteadOfLogo>();
    }

    static void Quotes()
    {
        Camera();
        QuotesManager quotes = new GameObject("Quotes").AddComponent<QuotesManager>();
        quotes.quote = Ui("Quote", quotes.transform, 960, 600, 1200, 200).AddComponent<Text>();
        quotes.author = Ui("Author", quotes.transform, 960, 400, 600, 60).AddComponent<Text>();
        quotes.gameObject.AddComponent<ScriptInsteadOfLogo>();
    }

    static void LoadingScene()
    {
        Camera();
        LevelLoader loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
        loader.fadeToBlack = Ui("FadeToBlack", null, 960, 540, 1920, 1080).AddComponent<Image>();
        loader.fadeToBlack.color = new Color(0, 0, 0, 0);
    }

    static void MainMenu()
    {
        Camera();
        GameObject settings = new GameObject("Settings");
        settings.AddComponent<Custom_SaveLoad>();
        settings.AddComponent<MouseSettings>().mouseEnabled = true;
        settings.AddComponent<SET_NO_BREAKS>();

        GameObject controls = Ui("MenuControls", null, 960, 540, 0, 0);
        MainMenuControls menu = controls.AddComponent<MainMenuControls>();
        // The buttons have their own parent: hovering the options button hides the controls object, opening options
        // hides the buttons.
        GameObject elements = Ui("MenuElements", null, 960, 540, 0, 0);
        ButtonControls continueGame = Button("Continue", elements.transform, 700, "txtContinue");
        ButtonControls newGame = Button("New Game", elements.transform, 600, "txtNewGame");
        ButtonControls loadCheckpoint = Button("Load Checkpoint", elements.transform, 500, "txtLoadCheckpoint");
        ButtonControls exit = Button("Exit", elements.transform, 300, "txtExit");
        ButtonControls[] buttons = { continueGame, newGame, loadCheckpoint, exit };
        menu.elements = buttons.Select(b => b.gameObject).ToArray();
        continueGame.continueGame = true;
        continueGame.continueText = continueGame.GetComponentInChildren<Text>();
        newGame.newGame = true;
        loadCheckpoint.loadCheckpoint = true;
        exit.exit = true;
        GameObject title = Ui("SoullessTitle", elements.transform, 960, 900, 600, 120);
        title.AddComponent<Image>();
        ButtonControls cheat = title.AddComponent<ButtonControls>();
        cheat.selneraCheatZaOtkljucavanje = true;

        GameObject optionsButton = Ui("Options", null, 960, 400, 80, 80);
        optionsButton.AddComponent<Image>();
        optionsButton.AddComponent<ConstantlyRotate>().left = true;
        Label(optionsButton.transform, "txtOptions");
        OptionsMenuActivate activate = optionsButton.AddComponent<OptionsMenuActivate>();
        activate.overColor = new Color32(107, 125, 214, 255);
        activate.mainMenuControls = controls;
        activate.mainMenu = elements;
        activate.optionsMenu = OptionsMenu(elements);
        menu.oma = activate;
        menu.optionsMenu = activate.optionsMenu;
        foreach (ButtonControls b in buttons) b.oma = activate;
        cheat.oma = activate;

        newGame.confirmNewGameObj = ConfirmNewGame(buttons, menu);
        loadCheckpoint.loadCheckpointObjects = CheckpointPicker(elements);
        loadCheckpoint.loadCheckpointObjects.SetActive(false);
    }

    static GameObject ConfirmNewGame(ButtonControls[] buttons, MainMenuControls menu)
    {
        GameObject confirm = Ui("ConfirmNewGame", null, 960, 540, 800, 400);
        Label(confirm.transform, "txtAreYouSureYouWantToStartNewGame");
        Label(Ui("Warning", confirm.transform, 960, 480, 600, 40).transform, "txtYourProgressWillBeLost");
        DumbFreakingFade fade = confirm.AddComponent<DumbFreakingFade>();
        fade.bc = buttons;
        fade.mmc = menu;
        fade.yes = Ui("Yes", confirm.transform, 860, 400, 120, 50).AddComponent<Image>();
        fade.no = Ui("No", confirm.transform, 1060, 400, 120, 50).AddComponent<Image>();
        Label(fade.yes.transform, "txtYes");
        Label(fade.no.transform, "txtNo");
        Options_discardApply yes = fade.yes.gameObject.AddComponent<Options_discardApply>();
        Options_discardApply no = fade.no.gameObject.AddComponent<Options_discardApply>();
        yes.newGame = no.newGame = true;
        yes.other = fade.no;
        no.other = fade.yes;
        confirm.SetActive(false);
        return confirm;
    }

    static GameObject OptionsMenu(GameObject menuElements)
    {
        GameObject options = Ui("OptionsMenu", null, 960, 540, 1200, 800);
        OptionsMainController main = options.AddComponent<OptionsMainController>();
        main.menuElements = menuElements;
        List<GameObject> rows = new List<GameObject>();
        OptionsMenuOneControl Row(string name, float y, string label)
        {
            GameObject row = Ui(name, options.transform, 960, y, 800, 60);
            row.AddComponent<Image>();
            Label(row.transform, label);
            OptionsMenuOneControl control = row.AddComponent<OptionsMenuOneControl>();
            control.index = rows.Count;
            rows.Add(row);
            return control;
        }
        GameObject Value(OptionsMenuOneControl row, string property)
        {
            GameObject value = Ui(property, row.transform, 1200, row.transform.position.y, 200, 60);
            value.AddComponent<Text>();
            Arrow(value.transform, 1080, property, true);
            Arrow(value.transform, 1320, property, false);
            return value;
        }
        OptionsMenuOneControl resolution = Row("ResolutionRow", 800, "txtResolution");
        OptionsMenuOneControl fullscreen = Row("FullscreenRow", 700, "txtFullscreen");
        OptionsMenuOneControl display = Row("DisplayRow", 600, "txtDisplay");
        // Accept runs the rows in the order they subscribed (their Start order): the display row reapplies the
        // current resolution in fullscreen, so it goes first, and the language is stored last, after the fullscreen
        // row has read its label in the old language.
        Value(display, "display").AddComponent<Options_display>().omoc = display;
        Value(resolution, "resolution").AddComponent<Options_resolution>().omoc = resolution;
        Value(fullscreen, "fullscreen").AddComponent<Options_Fullscreen>().omoc = fullscreen;
        OptionsMenuOneControl audio = Row("AudioRow", 500, "txtAudioVolume");
        Value(audio, "audio").AddComponent<Options_audio>().omoc = audio;
        OptionsMenuOneControl language = Row("LanguageRow", 400, "txtLanguage");
        Options_language languages = Value(language, "language").AddComponent<Options_language>();
        languages.omoc = language;
        languages.languages = new[] { "English", "Simplified Chinese", "French", "German", "Russian", "Spanish" };
        Row("Accept", 250, "txtAccept").accept = true;
        Row("Back", 170, "txtBack").cancel = true;
        main.elements = rows.ToArray();
        options.SetActive(false);
        return options;
    }

    static void Arrow(Transform value, float x, string property, bool left)
    {
        // Named by its row, "Resolution Left" to "Language Right", so that a user can click each one.
        string row = char.ToUpper(property[0]) + property.Substring(1);
        GameObject arrow = Ui(row + (left ? " Left" : " Right"), value, x, value.position.y, 40, 40);
        arrow.AddComponent<Image>();
        OptionsMenu_arrows arrows = arrow.AddComponent<OptionsMenu_arrows>();
        arrows.left = left;
        arrows.color = new Color32(107, 125, 214, 255);
        typeof(OptionsMenu_arrows).GetField(property).SetValue(arrows, true);
    }

    static ButtonControls Button(string name, Transform parent, float y, string label)
    {
        GameObject button = Ui(name, parent, 960, y, 300, 60);
        button.AddComponent<Image>();
        Label(button.transform, label);
        return button.AddComponent<ButtonControls>();
    }

    // A label whose text follows the saved language, as the menu's Text objects carry.
    public static Text Label(Transform parent, string flag)
    {
        GameObject label = Ui("Label", parent, parent.position.x, parent.position.y, 0, 0);
        Text text = label.AddComponent<Text>();
        MainMenuUILanguageChanger changer = label.AddComponent<MainMenuUILanguageChanger>();
        typeof(MainMenuUILanguageChanger).GetField(flag).SetValue(changer, true);
        return text;
    }

    // A UI object at a screen position (pixels), as on an overlay canvas.
    public static GameObject Ui(string name, Transform parent, float x, float y, float width, float height)
    {
        GameObject go = new GameObject(name);
        RectTransform rect = go.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(width, height);
        if (parent != null) rect.SetParent(parent);
        rect.position = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Camera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    // The checkpoint picker that Load Checkpoint opens (hiding mainMenu): the act buttons, each act's row of pictures
    // named as the levels' Checkpoint objects, with markers where each one places the player, and the yes/no dialog.
    // Entries past an act's start carry the state flags of the story so far. The pictures slide 450 a step within
    // their row (iTween.MoveTo, local).
    static GameObject CheckpointPicker(GameObject mainMenu)
    {
        GameObject picker = new GameObject("LoadCheckpointObjects");
        // The controller sits on an object of its own that stays active, so that its Start has run (and the title's
        // unlock cheat can reach the acts) before the picker is first opened.
        CheckpointController cc = new GameObject("CheckpointController").AddComponent<CheckpointController>();
        cc.background = Ui("Background", picker.transform, 960, 540, 1920, 1080);
        cc.background.AddComponent<Image>();
        cc.background.SetActive(false);

        string[][] names =
        {
            new[] { "actI_cp0", "actI_cp1", "actI_cp2", "actI_cp3", "actI_otherworld" },
            new[] { "actII_cp1", "actII_cp2", "actII_cp3", "actII_otherworld" },
            new[] { "actIII_cp1", "actIII_cp2", "actIII_cp22", "actIII_cp23", "actIII_otherworld" },
        };
        GameObject[] rows = new GameObject[3], markers = new GameObject[3];
        Sprite locked = new Sprite { name = "Locked" };
        for (int act = 0; act < 3; act++)
        {
            rows[act] = Ui("ACT_" + (act + 1), picker.transform, 0, 0, 1920, 400);
            markers[act] = new GameObject("ACT_" + (act + 1) + " Positions");
            markers[act].transform.SetParent(picker.transform);
            for (int i = 0; i < names[act].Length; i++)
            {
                GameObject picture = Ui(names[act][i], rows[act].transform, 450 * i, 0, 400, 225);
                picture.AddComponent<Image>().sprite = new Sprite { name = names[act][i] };
                CheckpointPositionHolder entry = picture.AddComponent<CheckpointPositionHolder>();
                entry.lockedImage = locked;
                entry.disableAnimacijuIskakanja = act > 0 || i > 0;
                entry.disableIntroCveceAnimaciju = entry.disableOtherworldIntro_actI = entry.zavrsioOtherworld = entry.disableIntroAnimacijuACT2 = act > 0;
                entry.movingWallPomeren = entry.disableOtherworldIntro_actII = entry.zavrsioOtherworld2 = act > 1;
                GameObject marker = new GameObject(names[act][i]);
                marker.transform.SetParent(markers[act].transform);
                marker.transform.position = new Vector3(20 * i, 2, 0);
            }
            rows[act].SetActive(false);
        }
        // After the rows, so that on unloading the pictures leave the question while it still exists.
        GameObject dialog = Ui("AreYouSure", picker.transform, 960, 540, 800, 400);
        Label(dialog.transform, "txtAreYouSureCheckpoint");
        cc.areYouSure = dialog.AddComponent<LoadCheckpoint_areyousure>();
        cc.areYouSure.yes = Ui("Yes", dialog.transform, 860, 400, 120, 50).AddComponent<Image>();
        cc.areYouSure.no = Ui("No", dialog.transform, 1060, 400, 120, 50).AddComponent<Image>();
        Label(cc.areYouSure.yes.transform, "txtYes");
        Label(cc.areYouSure.no.transform, "txtNo");
        cc.areYouSure.yes.gameObject.AddComponent<Options_discardApply>().other = cc.areYouSure.no;
        cc.areYouSure.no.gameObject.AddComponent<Options_discardApply>().other = cc.areYouSure.yes;
        dialog.SetActive(false);

        foreach (CheckpointPositionHolder entry in picker.GetComponentsInChildren<CheckpointPositionHolder>(true))
        {
            entry.areYouSure = dialog;
            entry.act1cps = rows[0];
            entry.act2cps = rows[1];
        }
        cc.act1 = rows[0];
        cc.act2 = rows[1];
        cc.act3 = rows[2];
        cc.act1checkpoints = markers[0];
        cc.act2checkpoints = markers[1];
        cc.act3checkpoints = markers[2];

        GameObject back = Ui("Back", picker.transform, 200, 1000, 200, 60);
        back.AddComponent<Image>();
        back.AddComponent<Button_Action>();
        Label(back.transform, "txtBack");
        GameObject select = Ui("SelectACT", picker.transform, 960, 540, 1200, 600);
        string[] buttons = { "ACT I", "ACT II", "ACT III", "Interphase" };
        for (int i = 0; i < buttons.Length; i++)
        {
            GameObject button = Ui(buttons[i], select.transform, 400, 750 - 140 * i, 400, 100);
            button.AddComponent<Image>();
            Button_SelectACT selectAct = button.AddComponent<Button_SelectACT>();
            selectAct.interphase = i == 3;
            selectAct.act = i < 3 ? rows[i] : null;
            selectAct.buttons = back;
            selectAct.cc = cc;
            selectAct.lc = cc.areYouSure;
        }

        LoadCheckpoint_Enabler enabler = picker.AddComponent<LoadCheckpoint_Enabler>();
        enabler.mainMenu = mainMenu;
        enabler.disableObjects = new[] { cc.background, rows[0], rows[1], rows[2] };
        enabler.enableObjects = new[] { select };
        return picker;
    }
}

// The event system's and the player's part: the pointer, clicks and keys.
public static class Host
{
    static readonly HashSet<MonoBehaviour> entered = new HashSet<MonoBehaviour>();

    // Moves the pointer, sending pointer enter and exit to the UI objects under it, as the event system does.
    public static void PointAt(Vector3 position)
    {
        Input.mousePosition = position;
        MonoBehaviour[] handlers = Engine.AllObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
            .Where(b => b is IPointerEnterHandler && b.transform is RectTransform).ToArray();
        // All exits first, then the enters, so that an exit from the entry left does not undo the one entered.
        foreach (MonoBehaviour b in handlers)
            if (!Contains((RectTransform)b.transform, position) && entered.Remove(b) && b is IPointerExitHandler exit) exit.OnPointerExit(new PointerEventData());
        foreach (MonoBehaviour b in handlers)
            if (Contains((RectTransform)b.transform, position) && entered.Add(b)) ((IPointerEnterHandler)b).OnPointerEnter(new PointerEventData());
        entered.RemoveWhere(b => b == null);
    }

    // Whether the point is in the rectangle as it stands, turned or not: its place along the bottom edge (corner 0 to 3)
    // and the left edge (corner 0 to 1), from 0 up to but not including 1.
    static bool Contains(RectTransform rect, Vector3 p)
    {
        Vector3[] c = new Vector3[4];
        rect.GetWorldCorners(c);
        Vector3 d = p - c[0], right = c[3] - c[0], up = c[1] - c[0];
        float u = Vector3.Dot(d, right) / Vector3.Dot(right, right), v = Vector3.Dot(d, up) / Vector3.Dot(up, up);
        return u >= 0 && u < 1 && v >= 0 && v < 1;
    }

    // The active menu entry showing this label (or named so).
    public static GameObject Find(string label)
    {
        foreach (GameObject go in Engine.AllObjects.Where(g => g.activeInHierarchy && g.transform is RectTransform))
        {
            Text text = go.GetComponent<Text>();
            if (go.name == label && go.GetComponent<Image>() != null) return go;
            if (text != null && string.Equals(text.text, label, StringComparison.OrdinalIgnoreCase) && go.transform.parent != null)
                return go.transform.parent.gameObject;
        }
        return null;
    }

    // Points at the entry for a frame, presses it for a frame and lets go for a frame. A touch button (UI_ButtonClick) also gets OnButtonPressed and
    // OnButtonOut, as the scene's pointer down and up events on it call them.
    public static bool Click(string label)
    {
        GameObject target = Find(label);
        if (target == null) return false;
        PointAt(target.transform.position);
        Engine.Step();
        Input.SetMouseButton(0, true);
        Engine.Step();
        foreach (UI_ButtonClick button in target.GetComponents<UI_ButtonClick>()) if (button.isActiveAndEnabled) button.OnButtonPressed();
        Input.SetMouseButton(0, false);
        foreach (UI_ButtonClick button in target.GetComponents<UI_ButtonClick>()) if (button.isActiveAndEnabled) button.OnButtonOut();
        Engine.Step();
        return true;
    }

    // The texts on screen, the options' values among them, top to bottom and left to right.
    public static IEnumerable<string> Labels()
    {
        return Engine.AllObjects.Select(g => g.GetComponent<Text>()).Where(t => t != null && t.isActiveAndEnabled && t.text != "")
            .OrderBy(t => -t.transform.position.y).ThenBy(t => t.transform.position.x).Select(t => t.text);
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        Engine.Reset();
        Scenes.Register();
        int scene = -1;
        string labels = "";
        Engine.LoadScene(0);
        Action report = () =>
        {
            if (Engine.activeScene != scene)
            {
                scene = Engine.activeScene;
                Console.WriteLine("scene " + scene + ": " + SceneManager.GetActiveScene().name);
                labels = "";
            }
            string now = string.Join(" | ", Host.Labels());
            if (now != labels && now != "") Console.WriteLine("texts: " + now);
            labels = now;
        };
        report();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "") continue;
            if (line.StartsWith("wait "))
            {
                float seconds = float.Parse(line.Substring(5), System.Globalization.CultureInfo.InvariantCulture);
                for (int i = 0; i < Math.Round(seconds / Engine.frameTime); i++)
                {
                    Engine.Step();
                    report();
                }
            }
            else if (line.StartsWith("click "))
            {
                if (!Host.Click(line.Substring(6))) Console.WriteLine("no entry labelled " + line.Substring(6));
            }
            else if (Enum.TryParse(line, true, out KeyCode key))
            {
                Input.PressKey(key);
                Engine.Step();
            }
            else Console.WriteLine("unknown command: " + line);
            report();
        }
        if (Application.quitRequested) Console.WriteLine("quit");
        foreach (string entry in Engine.log) Console.Error.WriteLine(entry);
    }
}
