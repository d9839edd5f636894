/*
 * Localises a single menu label. Each object ticks one of the bool flags in the Inspector to
 * choose which label it shows. Every frame, Update reads the "Language" PlayerPrefs key into
 * currentLanguage and calls the matching ChangeTo method. That method walks the flags in
 * declaration order and writes the first matching literal into the cached Text. The Text must be
 * cached before those writes, and Start always runs before the first Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUILanguageChanger : MonoBehaviour {

    /// <summary>
    /// Public, so it appears in the Inspector, but Update overwrites it from PlayerPrefs every
    /// frame, so a value typed there does not last at runtime.
    /// </summary>
    public string currentLanguage;

    //UI Text changes
    public bool txtContinue;
    /// <summary>
    /// Each flag selects one label, and the checks run in the order declared here, so the earlier
    /// flag wins. For example, txtContinue and txtExit both ticked shows Continue. With none
    /// ticked, the Text keeps its authored content.
    /// </summary>
    public bool txtNewGame;
    public bool txtLoadCheckpoint;
    public bool txtExit;
    public bool txtOptions;
    public bool txtResolution;
    public bool txtFullscreen;
    public bool txtWindowed;
    public bool txtDisplay;
    public bool txtAudioVolume;
    public bool txtLanguage;
    public bool txtAccept;
    public bool txtBack;
    public bool txtMainMenu;
    public bool txtReloadCheckpoint;
    /// <summary>
    /// Long prompts like this one rely on the Text component's own wrapping, since the strings
    /// contain no line breaks.
    /// </summary>
    public bool txtAreYouSureYouWantToStartNewGame;
    public bool txtYourProgressWillBeLost;
    public bool txtYes;
    public bool txtNo;
    /// <summary>
    /// Last in every chain, so it is reached only when all other flags are false.
    /// </summary>
    public bool txtAreYouSureCheckpoint;

    /// <summary>
    /// Cached in Start and written by every ChangeTo method, so the object needs a Text component.
    /// Without one, GetComponent returns null and the first write fails.
    /// </summary>
    Text txt;

    // Use this for initialization
    void Start () {
        txt = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // Read every frame, so a new value saved under "Language" shows on the next frame without
        // reloading the scene. A missing key means "English".
        currentLanguage = PlayerPrefs.GetString("Language", "English");
        // Comparison is exact and case-sensitive, and these six strings are the only accepted
        // values.
        switch (currentLanguage)
        {
            case "English":
                ChangeToEnglish();
                break;

            case "Simplified Chinese":
                ChangeToChinese();
                break;

            case "French":
                ChangeToFrench();
                break;
            case "German":
                ChangeToGerman();
                break;
            case "Russian":
                ChangeToRussian();
                break;
            case "Spanish":
                ChangeToSpanish();
                break;
            // Any other value leaves the label as it was and prints the message once per frame.
            default:
                print("Problem with language selection");
                break;
        }
    }

    /// <summary>
    /// Writes the English literal for the first true flag. The else-if chain allows at most one
    /// assignment per call.
    /// </summary>
    void ChangeToEnglish()
    {
        if (txtContinue)
        {
            txt.text = "Continue";
        }
        else if (txtNewGame)
        {
            txt.text = "New Game";
        }
        else if (txtLoadCheckpoint)
        {
            txt.text = "Load Checkpoint";
        }
        else if (txtExit)
        {
            txt.text = "Exit";
        }
        else if (txtOptions)
        {
            txt.text = "Options";
        }
        else if (txtResolution)
        {
            txt.text = "Resolution";
        }
        else if (txtFullscreen)
        {
            txt.text = "Fullscreen";
        }
        else if (txtWindowed)
        {
            txt.text = "Windowed";
        }
        else if (txtDisplay)
        {
            txt.text = "Display";
        }
        else if (txtAudioVolume)
        {
            txt.text = "Audio Volume";
        }
        else if (txtLanguage)
        {
            // The language label itself is re-localised like the rest, so it switches along with
            // the setting on the next frame.
            txt.text = "Language";
        }
        else if (txtAccept)
        {
            // Accept, Back and the other labels each need their own object and flag, because one
            // component shows exactly one label.
            txt.text = "Accept";
        }
        else if (txtBack)
        {
            txt.text = "Back";
        }
        else if (txtMainMenu)
        {
            txt.text = "Main Menu";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "Reload Checkpoint";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            txt.text = "Are you sure you want to start new game?";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "Your progress will be lost.";
        }
        else if (txtYes)
        {
            txt.text = "Yes";
        }
        else if (txtNo)
        {
            txt.text = "No";
        }
        else if (txtAreYouSureCheckpoint)
        {
            txt.text = "Are you sure you want to load selected checkpoint？";
        }
    }

    /// <summary>
    /// Mirrors the English chain flag for flag. Keeping the branch order identical across all six
    /// methods is what makes a given flag show the same label in every language.
    /// </summary>
    void ChangeToChinese()
    {
        if (txtContinue)
        {
            txt.text = "继续";
        }
        else if (txtNewGame)
        {
            txt.text = "新游戏";
        }
        else if (txtLoadCheckpoint)
        {
            txt.text = "载入存档点";
        }
        else if (txtExit)
        {
            txt.text = "退出";
        }
        else if (txtOptions)
        {
            txt.text = "选项";
        }
        else if (txtResolution)
        {
            txt.text = "分辨率";
        }
        else if (txtFullscreen)
        {
            txt.text = "全屏";
        }
        else if (txtWindowed)
        {
            txt.text = "窗口化";
        }
        else if (txtDisplay)
        {
            txt.text = "显示";
        }
        else if (txtAudioVolume)
        {
            txt.text = "音量";
        }
        else if (txtLanguage)
        {
            txt.text = "语言";
        }
        else if (txtAccept)
        {
            txt.text = "接受";
        }
        else if (txtBack)
        {
            txt.text = "返回";
        }
        else if (txtMainMenu)
        {
            txt.text = "主菜单";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "重新载入存档点";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            txt.text = "确定想要开始新游戏？";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "您的游戏进度将会丢失。";
        }
        else if (txtYes)
        {
            txt.text = "是";
        }
        else if (txtNo)
        {
            txt.text = "否";
        }
        else if (txtAreYouSureCheckpoint)
        {
            txt.text = "你确信要装载所有选中的关卡吗？";
        }
    }

    /// <summary>
    /// Uses the same ordering as English. Strings here run longer, for example "Charger le point de
    /// contrôle" against "Load Checkpoint", so the Text must have room for the extra width.
    /// </summary>
    void ChangeToFrench()
    {
        if (txtContinue)
        {
            txt.text = "Continuer";
        }
        else if (txtNewGame)
        {
            txt.text = "Nouvelle partie";
        }
        else if (txtLoadCheckpoint)
        {
            txt.text = "Charger le point de contrôle";
        }
        else if (txtExit)
        {
            txt.text = "Quitter";
        }
        else if (txtOptions)
        {
            txt.text = "Options";
        }
        else if (txtResolution)
        {
            txt.text = "Résolution";
        }
        else if (txtFullscreen)
        {
            txt.text = "Plein écran";
        }
        else if (txtWindowed)
        {
            txt.text = "Fenêtré";
        }
        else if (txtDisplay)
        {
            txt.text = "Affichage";
        }
        else if (txtAudioVolume)
        {
            txt.text = "Volume audio";
        }
        else if (txtLanguage)
        {
            txt.text = "Langue";
        }
        else if (txtAccept)
        {
            txt.text = "Accepter";
        }
        else if (txtBack)
        {
            txt.text = "Retour";
        }
        else if (txtMainMenu)
        {
            txt.text = "Menu principal";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "Recharger le point de contrôle";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            // The space before the question mark follows French typography and is part of the
            // literal.
            txt.text = "Êtes-vous sûr de vouloir commencer une nouvelle partie ?";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "Votre progression sera perdue.";
        }
        else if (txtYes)
        {
            txt.text = "Oui";
        }
        else if (txtNo)
        {
            txt.text = "Non";
        }
        else if (txtAreYouSureCheckpoint)
        {
            txt.text = "Êtes-vous certain de vouloir charger le point de contrôle sélectionné?";
        }
    }

    /// <summary>
    /// Adding a new label means a new flag plus one branch in each of the six methods, placed at
    /// the same position.
    /// </summary>
    void ChangeToGerman()
    {
        if (txtContinue)
        {
            txt.text = "Weiter";
        }
        else if (txtNewGame)
        {
            txt.text = "Neues Spiel";
        }
        else if (txtLoadCheckpoint)
        {
            txt.text = "Checkpoint laden";
        }
        else if (txtExit)
        {
            txt.text = "Beenden";
        }
        else if (txtOptions)
        {
            txt.text = "Optionen";
        }
        else if (txtResolution)
        {
            txt.text = "Auflösung";
        }
        else if (txtFullscreen)
        {
            txt.text = "Vollbildschirm";
        }
        else if (txtWindowed)
        {
            txt.text = "Fensteransicht";
        }
        else if (txtDisplay)
        {
            // The same word as the English label, but kept as its own literal so it can be changed
            // independently.
            txt.text = "Display";
        }
        else if (txtAudioVolume)
        {
            txt.text = "Lautstärke";
        }
        else if (txtLanguage)
        {
            txt.text = "Sprache";
        }
        else if (txtAccept)
        {
            txt.text = "Akzeptieren";
        }
        else if (txtBack)
        {
            txt.text = "Zurück";
        }
        else if (txtMainMenu)
        {
            txt.text = "Hauptmenü";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "Checkpoint neu laden";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            txt.text = "Bist du sicher, dass du eine neues Spiel starten möchtest?";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "Dein Fortschritt geht verloren.";
        }
        else if (txtYes)
        {
            txt.text = "Ja";
        }
        else if (txtNo)
        {
            txt.text = "Nein";
        }
        else if (txtAreYouSureCheckpoint)
        {
            txt.text = "Bist du sicher, dass du den ausgewählten Speicherstand laden möchtest";
        }
    }

    /// <summary>
    /// Cyrillic literals need a font that contains those glyphs, as the Chinese ones do.
    /// </summary>
    void ChangeToRussian()
    {
        if (txtContinue)
        {
            txt.text = "Продолжить";
        }
        else if (txtNewGame)
        {
            txt.text = "Новая игра";
        }
        else if (txtLoadCheckpoint)
        {
            txt.text = "Загрузить контрольную точку";
        }
        else if (txtExit)
        {
            txt.text = "Выход";
        }
        else if (txtOptions)
        {
            txt.text = "Настройки";
        }
        else if (txtResolution)
        {
            txt.text = "Разрешение";
        }
        else if (txtFullscreen)
        {
            txt.text = "Полноэкранный";
        }
        else if (txtWindowed)
        {
            txt.text = "Оконный";
        }
        else if (txtDisplay)
        {
            txt.text = "Дисплей";
        }
        else if (txtAudioVolume)
        {
            txt.text = "Громкость звука";
        }
        else if (txtLanguage)
        {
            txt.text = "Язык";
        }
        else if (txtAccept)
        {
            txt.text = "Принять";
        }
        else if (txtBack)
        {
            txt.text = "Назад";
        }
        else if (txtMainMenu)
        {
            // Main Menu and Reload Checkpoint come after Back in the chain, so ticking Back
            // alongside either shows Back.
            txt.text = "Главное меню";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "Перезагрузить контрольную точку";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            txt.text = "Вы уверены, что хотите начать новую игру?";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "Ваш прогресс будет потерян.";
        }
        else if (txtYes)
        {
            txt.text = "Да";
        }
        else if (txtNo)
        {
            txt.text = "Нет";
        }
        else if (txtAreYouSureCheckpoint)
        {
            txt.text = "Ты уверена, что хочешь загрузить выбранную контрольную точку";
        }
    }

    /// <summary>
    /// Selected for "Spanish". The inverted opening mark in the new-game prompt is part of the
    /// literal.
    /// </summary>
    void ChangeToSpanish()
    {
        if (txtContinue)
        {
            txt.text = "Continuar";
        }
        else if (txtNewGame)
        {
            txt.text = "Nueva partida";
        }
        else if (txtLoadCheckpoint)
        {
            txt.text = "Cargar punto de control";
        }
        else if (txtExit)
        {
            txt.text = "Salir";
        }
        else if (txtOptions)
        {
            txt.text = "Opciones";
        }
        else if (txtResolution)
        {
            txt.text = "Resolución";
        }
        else if (txtFullscreen)
        {
            txt.text = "Pantalla completa";
        }
        else if (txtWindowed)
        {
            txt.text = "Modo ventana";
        }
        else if (txtDisplay)
        {
            txt.text = "Monitor";
        }
        else if (txtAudioVolume)
        {
            txt.text = "Volumen";
        }
        else if (txtLanguage)
        {
            txt.text = "Idioma";
        }
        else if (txtAccept)
        {
            // Accept is checked before Back, so an object ticked for both shows "Aceptar".
            txt.text = "Aceptar";
        }
        else if (txtBack)
        {
            txt.text = "Atrás";
        }
        else if (txtMainMenu)
        {
            txt.text = "Menú principal";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "Recargar punto de control";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            txt.text = "¿Estás seguro de que quieres comenzar una nueva partida?";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "Se perderá tu progreso.";
        }
        else if (txtYes)
        {
            txt.text = "Sí";
        }
        else if (txtNo)
        {
            // "No" is the same word in English and Spanish, but it keeps its own branch so the
            // chains stay parallel.
            txt.text = "No";
        }
        else if (txtAreYouSureCheckpoint)
        {
            // This is the final branch, so with only txtAreYouSureCheckpoint ticked, Spanish shows
            // this text.
            txt.text = "Seguro que quieres cargar el punto de control seleccionado";
        }
    }
}
