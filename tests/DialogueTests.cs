/*
 * Runs conversations from trigger to last line. Scene saves the language, clears the one-off flag,
 * and builds the subtitle box, the action button, a player parked at x=20 and then whatever
 * speakers the test adds, and finishes with a one-second run. Walk moves the player into or out of
 * a speaker's 1x1 trigger at the origin. Press calls the button's pressed handler and waits.
 * AssertTalk checks the subtitle text and CutsceneDialog's static doneTalking flag after each
 * press, and most tests end by checking that Engine recorded no exception.
 */
using UnityEngine;
using UnityEngine.UI;
using GAF.Core;
using Xunit;

// Conversations through CutsceneDialog: a speaker's trigger, the action button, the subtitles line by line, in the saved language.
public class DialogueTests : TestWorld
{
    Text subs;
    Button_Action button;
    /// <summary>
    /// Parked at x=20, far outside a speaker's default 1x1 trigger at the origin (-0.5 to 0.5), so
    /// no talk can start until Walk(0).
    /// </summary>
    GameObject player;

    // The subtitle box, the action button and a minimal player standing away from everything; then the box's opening fade-out.
    // CutsceneDialog and DialogChangeLanguage keep static state across Engine.Reset: the box's Start resets the queue, the index
    // and the fades as a scene load does; the one-off flag, which a scene load does not reset, is cleared here.
    void Scene(string language, System.Action build)
    {
        // A null language leaves the saved preference as it is; the null rows expect the English
        // lines.
        if (language != null) PlayerPrefs.SetString("Language", language);
        DialogChangeLanguage.noOrdinaryText = false;
        Engine.Build(() =>
        {
            CutsceneDialog box = new GameObject("Subtitles").AddComponent<CutsceneDialog>();
            box.subsTextObj = subs = new GameObject("Text").AddComponent<Text>();
            box.backgroundObj = new GameObject("Background").AddComponent<Image>();
            box.spaceObj = new GameObject("Space").AddComponent<Image>();
            GameObject ui = new GameObject("Action");
            ui.AddComponent<Image>();
            button = ui.AddComponent<Button_Action>();
            player = new GameObject("Player") { tag = "Player" };
            player.transform.position = new Vector3(20, 0, 0);
            // No gravity keeps the player at whatever x Walk sets, and the trigger collider lets
            // it overlap a speaker without pushing it.
            player.AddComponent<Rigidbody2D>().gravityScale = 0f;
            player.AddComponent<BoxCollider2D>().isTrigger = true;
            // Speakers are built in the same Build call as the box and the button, so all of them
            // exist before the one-second run.
            build();
        });
        Engine.Run(1f);
    }

    // A speaker at the origin with its trigger, sound, clip and prompt child.
    static T Speaker<T>() where T : MonoBehaviour, new()
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<AudioSource>();
        go.AddComponent<GAFBakedMovieClip>();
        GameObject prompt = new GameObject("Prompt");
        prompt.transform.SetParent(go.transform);
        prompt.AddComponent<AnimalsShowText>();
        // The speaker component is added last, once its collider, audio source, clip and prompt
        // child are already on the object.
        return go.AddComponent<T>();
    }

    /// <summary>
    /// 0.2 s gives the engine time to report the trigger enter or exit before the next assertion.
    /// </summary>
    void Walk(float x) { player.transform.position = new Vector3(x, 0, 0); Engine.Run(0.2f); }

    // The action button pressed as the UI's pointer-down does, then time for the line to be written (or the box to fade out).
    void Press(float seconds = 0.8f) { button.OnButtonPressed(); Engine.Run(seconds); }

    // Each press after the first shows the next line; the press after the last ends the talk and clears the text.
    void AssertTalk(params string[] lines)
    {
        // With two lines this makes three presses: the first shows line one, the second shows line
        // two, and the third ends the talk.
        Press();
        foreach (string line in lines)
        {
            Assert.False(CutsceneDialog.doneTalking);
            Assert.Equal(line, subs.text);
            Press();
        }
        Assert.True(CutsceneDialog.doneTalking);
        Assert.Equal("", subs.text);
    }

    [Theory]
    [InlineData(null, "What do you want?! Get out! I'll break your bones!", "Also, don't feed that giant worm anymore! He's already too fat.")]
    [InlineData("French", "Qu'est-ce que tu veux ?! Dehors ! Je vais te briser les os !", "Et arrête de nourrir ce ver géant ! Il est déjà bien trop gros.")]
    public void TalkingToAnNpcShowsItsLinesOneByOneInTheSavedLanguage(string language, string first, string second)
    {
        AngerDialogue anger = null;
        Scene(language, () => anger = Speaker<AngerDialogue>());
        Walk(0);
        // Entering the trigger is expected to show the prompt, and it stays shown after the talk
        // because the player never leaves.
        Assert.True(anger.GetComponentInChildren<AnimalsShowText>().showText);
        AssertTalk(first, second);
        Assert.True(anger.GetComponentInChildren<AnimalsShowText>().showText);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void LeavingTheTriggerCutsTheTalkShort()
    {
        AngerDialogue anger = null;
        Scene(null, () => anger = Speaker<AngerDialogue>());
        Walk(0);
        Press();
        Assert.Equal("What do you want?! Get out! I'll break your bones!", subs.text);
        // The player leaves mid-talk, and the extra second lets the box fade out before the queue
        // and the text are checked.
        Walk(20);
        Engine.Run(1f);
        Assert.True(CutsceneDialog.doneTalking);
        Assert.Empty(CutsceneDialog.sentences);
        Assert.Equal("", subs.text);
        Assert.False(anger.GetComponentInChildren<AnimalsShowText>().showText);
        // A press outside any trigger is expected to start nothing, so the text stays empty.
        Press();
        Assert.Equal("", subs.text);
    }

    [Fact]
    public void OneOffLinesPickedByIndexShowInTheSavedLanguageThenTheDefault()
    {
        Scene("Spanish", () => Speaker<OgryBehaviour>());
        Walk(0);
        // Each talk shows one line, and the fourth and fifth talks are expected to show the same
        // line.
        foreach (string line in new[] { "¿Tú eres quien debe salvarlo? Vaya, qué gracioso...",
            "Podría hacerlo yo, pero moverme sería un fastidio, aquí se está bien...",
            "¿De verdad eres tú la elegida? Entonces ve, sálvalo, salva el mundo...",
            "Dios, qué pesada eres... ¡vete ya! Déjame descansar...",
            "Dios, qué pesada eres... ¡vete ya! Déjame descansar..." })
        {
            AssertTalk(line);
            // A short gap between talks, so each AssertTalk starts from a finished conversation.
            Engine.Run(0.2f);
        }
        Assert.False(DialogChangeLanguage.noOrdinaryText);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheRobotBroughtBackSaysItsNewDefaultLineInTheSavedLanguage()
    {
        SwitchActivator lever = null;
        Scene("Russian", () =>
        {
            BigEyeBehaviour eye = Speaker<BigEyeBehaviour>();
            GameObject go = new GameObject("LifeSupport");
            // The lever sits at x=-20, out of the player's reach, and is flipped by setting
            // activated directly.
            go.transform.position = new Vector3(-20, 0, 0);
            lever = go.AddComponent<SwitchActivator>();
            eye.lifeSupportSwitch = go;
        });
        Walk(0);
        // Four talks of one line each; only after them is the lever expected to become usable.
        for (int i = 0; i < 4; i++) AssertTalk(Russian4[i]);
        Assert.True(lever.canUseSwitch);
        // The lever is set on and then off, each state held for 0.2 s so the frames between them
        // see both.
        lever.activated = true;
        Engine.Run(0.2f);
        lever.activated = false;
        Engine.Run(0.2f);
        AssertTalk("Ты что, серьёзно вернула меня обратно? Видно, покоя мне не видать.");
    }

    static readonly string[] Russian4 = { "О, привет. Пожалуйста, не бойся.",
        "Знаешь, меня подключили к этой машине, чтобы я жил дольше, но мне так больно.",
        "Я просто хочу, чтобы всё закончилось. Вряд ли ты поймёшь.",
        "Слушай, видишь вон тот рубильник? Используй его, он выключит машину, которая поддерживает во мне жизнь." };

    [Fact]
    public void HopelightAppearsSpeaksInItsZoneAndLeaves()
    {
        HopeLightAppear light = null;
        Scene(null, () =>
        {
            // Tagged MainCamera, the tag Camera.main looks up.
            GameObject cam = new GameObject("Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            GameObject hope = new GameObject("Hopelight");
            hope.AddComponent<LensFlare>();
            hope.AddComponent<AudioSource>();
            light = hope.AddComponent<HopeLightAppear>();
            GameObject zone = new GameObject("Zone");
            zone.AddComponent<BoxCollider2D>().isTrigger = true;
            NormalHopelightDialogue talk = zone.AddComponent<NormalHopelightDialogue>();
            // The zone's two lines; the first is expected to appear on its own, without a press,
            // within two seconds of entering.
            talk.dialogueText = new[] { "Look at that big robot.", "Let's go." };
            talk.largeRobot = true;
        });
        Walk(0);
        Assert.True(HopeLightAppear.hopeLightShowUp);
        Assert.True(light.visible);
        Engine.Run(2f);
        Assert.Equal("Look at that big robot.", subs.text);
        Press();
        Assert.Equal("Let's go.", subs.text);
        // The light is expected near x=3 while it speaks, and past x=10 a second after the talk
        // ends.
        Assert.InRange(light.transform.position.x, 2.9f, 3.1f);
        Press();
        Assert.True(CutsceneDialog.doneTalking);
        Assert.Equal("", subs.text);
        Assert.False(HopeLightAppear.hopeLightShowUp);
        Engine.Run(1f);
        Assert.True(light.transform.position.x > 10f);
        Assert.Empty(Engine.exceptions);
    }
}
