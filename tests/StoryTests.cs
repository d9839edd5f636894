/*
 * Plays the story's scripted sequences end to end by building small scenes in the test engine and
 * driving them as a player would: moving the player into trigger boxes, pressing the touch action
 * button and pulling levers. StoryWorld supplies the shared pieces (camera, action button and
 * subtitles from Common, players, triggers, levers, GAF clips, audio, particles and the objective
 * banner), and StoryTests builds each cutscene, hope piece, note and hotel test on top. Progress
 * is read through static flags such as PlayerBehaviour.canPlyMove and CutsceneDialog.sentences,
 * through PlayerPrefs and through Engine.loadedScenes, so each test waits with Engine.Run for the
 * scripted times before it asserts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A level's common parts for the story's jobs, shared with BossTests.
// The story's jobs run from their starts: the player entering a trigger, the action button as the touch UI raises it,
// the levers; the dialogue is read on with the action button, as the player does.
public abstract class StoryWorld : TestWorld
{
    /// <summary>
    /// Set by Common and used by Press, so Common must run inside a test's Build before any Press,
    /// Pull or TalkThrough.
    /// </summary>
    protected Button_Action button;

    // What every level holds for these jobs: the camera, the touch action button and the subtitles.
    protected void Common()
    {
        Scenes.Camera();
        GameObject action = new GameObject("Button_Action");
        action.AddComponent<Image>();
        button = action.AddComponent<Button_Action>();
        // The subtitle script gets its text, background and prompt image by hand; the tests then
        // follow a talk through the static CutsceneDialog.sentences and doneTalking.
        CutsceneDialog dialog = new GameObject("Subtitles").AddComponent<CutsceneDialog>();
        dialog.subsTextObj = new GameObject("Text").AddComponent<Text>();
        dialog.backgroundObj = new GameObject("Background").AddComponent<Image>();
        dialog.spaceObj = new GameObject("Space").AddComponent<Image>();
    }

    // The action button pressed for a frame.
    protected void Press()
    {
        button.OnButtonPressed();
        Engine.Step();
    }

    // Reads a talk to its end: the action button each time the prompt has shown.
    protected void TalkThrough()
    {
        // Each round first waits 0.7 s for the prompt, then checks doneTalking, and only then
        // presses, so a finished talk is never pressed again; 60 rounds give a talk at most about
        // 42 s.
        for (int i = 0; i < 60; i++)
        {
            Engine.Run(0.7f);
            if (CutsceneDialog.doneTalking) break;
            Press();
        }
        // One more wait after the loop, so a talk that ended on the last press has time to set
        // doneTalking before the check.
        Engine.Run(0.7f);
        Assert.True(CutsceneDialog.doneTalking);
    }

    // A plain player: no gravity, so it stays where a test puts it.
    protected static GameObject Player(float x, float y)
    {
        GameObject ply = new GameObject("Player") { tag = "Player" };
        ply.transform.position = new Vector3(x, y, 0f);
        ply.AddComponent<Rigidbody2D>().gravityScale = 0f;
        ply.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1f);
        // The Animator is where the fall and ending tests read flags such as timeSlowed, and the
        // ending hands it to EndTalkAct1.
        ply.AddComponent<Animator>();
        ply.AddComponent<AudioSource>();
        return ply;
    }

    protected static GameObject Trigger(string name, float x, float y, float width = 1f, float height = 1f, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // Position is set after SetParent, so x and y stay world coordinates even when a parent is
        // given.
        if (parent != null) go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0f);
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, height);
        return go;
    }

    protected static void MoveTo(GameObject ply, float x, float y)
    {
        ply.transform.position = new Vector3(x, y, 0f);
        // Two steps give the moved body time to register as a trigger contact before the caller
        // asserts on what the contact started.
        Engine.Step(2);
    }

    protected static AudioSource Audio(string name)
    {
        AudioSource source = new GameObject(name).AddComponent<AudioSource>();
        // The 60 s length is longer than any wait in these tests, so a source the scripts start
        // does not run out on its own during a test.
        source.clip = new AudioClip { length = 60f };
        return source;
    }

    protected static T Silent<T>(GameObject go) where T : Component, new()
    {
        // The source is added before the script, so it is already on the object when the script is
        // added.
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The engine log is the failure message, so a script error deep in a long sequence shows what
    /// led to it.
    /// </summary>
    protected static void NoErrors() { Assert.True(Engine.exceptions.Count == 0, string.Join("\n", Engine.log)); }

    // The level's player, whose PlayerBehaviour the cutscenes reset and stop.
    protected static GameObject LevelPlayer(float x, float y)
    {
        GameObject ply = Player(x, y);
        // Unlike Player, this one carries an enabled PlayerBehaviour, whose static canPlyMove and
        // canGlide the tests read as the cutscenes stop and release the player.
        ply.AddComponent<PlayerBehaviour>();
        return ply;
    }

    // A GAF clip as its animation asset sets it up: named sequences, waiting for its cue.
    protected static T Clip<T>(GameObject go, params (string name, uint start, uint end)[] sequences) where T : GAFInternal.Core.GAFClip, new()
    {
        T clip = go.AddComponent<T>();
        // The clip stays idle until a script plays one of its sequences; the receptionist test
        // turns playAutomatically back on.
        clip.playAutomatically = false;
        // Each tuple gives a sequence's name and its first and last frame, as ("Fly", 1, 40).
        foreach (var s in sequences) clip.AddSequence(s.name, s.start, s.end);
        return clip;
    }

    // A lever, used with the action button while the player stands at it.
    protected static SwitchActivator Lever(string name, float x, float y)
    {
        // The lever is a 1 by 1 trigger, so the player must stand on it for the action button to
        // reach it; Pull moves the player onto its centre.
        GameObject go = Trigger(name, x, y);
        SwitchActivator lever = go.AddComponent<SwitchActivator>();
        lever.handle = new GameObject(name + "Handle").transform;
        lever.handle.SetParent(go.transform);
        // One source serves for both the on and the off sound.
        lever.leverOn = lever.leverOff = go.AddComponent<AudioSource>();
        return lever;
    }

    protected void Pull(GameObject ply, SwitchActivator lever)
    {
        // Press itself steps one frame; the extra Step after it leaves a further frame for the
        // lever's state to change before the caller reads activated.
        MoveTo(ply, lever.transform.position.x, lever.transform.position.y);
        Press();
        Engine.Step();
    }

    // The level's backgrounds; the level starts at its first one (as SetCanvas sets it).
    protected static GameObject[] Canvases(int count)
    {
        CanvasesController controller = new GameObject("Canvases").AddComponent<CanvasesController>();
        controller.canvases = Enumerable.Range(0, count).Select(i => new GameObject("Canvas" + i)).ToArray();
        // Unlike SceneryWorld.Canvases, these canvases are not parented under the controller.
        foreach (GameObject canvas in controller.canvases) canvas.AddComponent<SpriteRenderer>();
        return controller.canvases;
    }

    protected static ParticleSystem Particles(string name) { return new GameObject(name).AddComponent<ParticleSystem>(); }

    protected static NewObjective Objective()
    {
        NewObjective banner = Silent<NewObjective>(new GameObject("NewObjective"));
        banner.background = new GameObject("ObjectiveBackground").AddComponent<Image>();
        banner.objectiveText = new GameObject("ObjectiveTitle").AddComponent<Text>();
        banner.changeableObjectiveText = new GameObject("ObjectiveText").AddComponent<Text>();
        return banner;
    }
}

/// <summary>
/// Each test builds its scene in Engine.Build, waits out the scripted timings and checks static
/// flags, positions, PlayerPrefs and loaded scenes; tests that call no LoadScene run in whatever
/// scene the engine starts with.
/// </summary>
public class StoryTests : StoryWorld
{
    // ---- Openings and cutscenes ----

    [Fact]
    public void InterphaseIntroBringsTheLightThenTheTutorialAndTheTrapDoor()
    {
        // Loading scene 3 is also what the end of the test expects back as levelToLoad.
        Engine.LoadScene(3);
        GameObject ply = null, hope = null, pause = null;
        TutorialEventManager tutorial = null;
        Engine.Build(() =>
        {
            Common();
            ply = Player(-4f, -2.3f);
            ply.AddComponent<Mobile_PlayerBehaviourInterphase>();
            IntroBehaviour intro = new GameObject("Intro").AddComponent<IntroBehaviour>();
            intro.bg = new GameObject("Bg").AddComponent<Image>();
            intro.quote1 = new GameObject("Quote1").AddComponent<Image>();
            intro.quote2 = new GameObject("Quote2").AddComponent<Image>();
            GameObject thunder = new GameObject("Thunder");
            thunder.AddComponent<SpriteRenderer>();
            thunder.AddComponent<AudioSource>();
            ThunderBehaviour strike = thunder.AddComponent<ThunderBehaviour>();
            strike.ply = ply;
            ply.AddComponent<SpriteRenderer>();
            ply.AddComponent<FadeWall>().enabled = false;
            strike.boy = new GameObject("Boy");
            strike.boy.AddComponent<SpriteRenderer>();
            pause = new GameObject("Pause");
            tutorial = new GameObject("Tutorial").AddComponent<TutorialEventManager>();
            tutorial.gameObject.AddComponent<Image>();
            tutorial.pauseObj = pause;
            // The light is a 0.6 by 0.6 trigger at the origin, which the move to x 0.5 later
            // reaches.
            hope = Trigger("HopeLight", 0f, 0f, 0.6f, 0.6f);
            hope.AddComponent<LensFlare>();
            hope.AddComponent<MoveUpDown>();
            HopeLightBehaviour light = Silent<HopeLightBehaviour>(hope);
            light.hopelightBody = new GameObject("Body");
            light.hopelightBody.transform.SetParent(hope.transform);
            light.tutorial = tutorial;
            // Both are prefabs spawned by the scripts, so the test looks their copies up under
            // Unity's "(Clone)" names.
            light.finalCollider = Engine.Prefab("FinalCollider", go =>
            {
                go.AddComponent<BoxCollider2D>().isTrigger = true;
                go.AddComponent<FinalCollider>().trapDoor = Engine.Prefab("TrapDoor", door => door.AddComponent<Animator>());
            });
        });
        // After 38 s the intro must have shown the light's flare, finished the thunder's swap back
        // (changeBoyAndPly false) and left the player almost fully opaque.
        Engine.Run(38f);
        Assert.True(hope.GetComponent<LensFlare>().enabled);
        Assert.True(ThunderBehaviour.changeBoyAndPly == false && ply.GetComponent<SpriteRenderer>().color.a > 0.9f);
        // After the light's first talk the tutorial is up: the pause object is hidden and the
        // player held until the action button closes it.
        TalkThrough();
        Engine.Step(2);
        Assert.False(pause.activeSelf);
        Assert.False(Mobile_PlayerBehaviourInterphase.canPlyMove);
        Engine.Run(0.2f);
        Press();
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.True(pause.activeSelf && Mobile_PlayerBehaviourInterphase.canPlyMove);

        // Touching the light must spawn FinalCollider; moving on to x -1.45 then starts the
        // trap-door talk and holds the player again.
        MoveTo(ply, 0.5f, -2.6f);
        Engine.Run(1f);
        GameObject finalCollider = GameObject.Find("FinalCollider(Clone)");
        Assert.NotNull(finalCollider);
        MoveTo(ply, -1.45f, -2.3f);
        GameObject door = GameObject.Find("TrapDoor(Clone)");
        Assert.False(Mobile_PlayerBehaviourInterphase.canPlyMove);
        Engine.Run(0.2f);
        TalkThrough();
        Assert.True(FinalCollider.hopeProceed && Mobile_PlayerBehaviourInterphase.canPlyMove);
        // Destroyed Unity objects compare equal to null, which is how these asserts check that
        // FinalCollider and later the light have been removed.
        Assert.True(finalCollider == null && door.GetComponent<Animator>().speed == 2f);
        Engine.Run(6f);
        Assert.True(hope == null);
        Assert.Equal(3f, PlayerPrefs.GetFloat("levelToLoad"));
        NoErrors();
    }

    [Fact]
    public void ActIOpeningJumpsOutTalksBloomsTheFlowersAndGivesWings()
    {
        // Scene 4 is the first level of Act I, as the ending test's loaded-scene list shows.
        Engine.LoadScene(4);
        GameObject ply = null, hope = null, act = null, intro = null, flower = null;
        GAF.Core.GAFBakedMovieClip butterfly = null;
        NaslovBehavior title = null;
        TutorialEventManager shift = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            hope = new GameObject("HopeLight");
            hope.transform.position = new Vector3(0f, -1f, 7f);
            hope.AddComponent<LensFlare>();
            Silent<HopeLightAppear>(hope);
            Act1Level1Behaviour opening = new GameObject("Act1Level1").AddComponent<Act1Level1Behaviour>();
            act = opening.gameObject;
            opening.trapDoor = Engine.Prefab("TrapDoor");
            opening.player = ply;
            opening.hopeLight = hope;
            opening.introGround = new GameObject("IntroGround");
            opening.introGround.AddComponent<EdgeCollider2D>();
            opening.introMusic = Audio("IntroMusic");
            opening.hopeVoice = hope.GetComponent<AudioSource>();
            opening.pticice = Audio("Birds");
            // Reaching this trigger at x 10 must store NePustajIskakanjeVise as 1 and switch on
            // the player's listenCheckpoints.
            Trigger("NoMoreJumpOut", 10f, 0f).AddComponent<DisableIntroAnimation>().iskakanjeIzPodaAnimacija = true;
            GameObject tutorials = Trigger("Tutorials", 15f, 0f);
            ACTITutorials tips = tutorials.AddComponent<ACTITutorials>();
            // With showShift set, the Tutorials trigger at x 15 raises the shift tutorial, which
            // holds the player until the action button closes it.
            tips.showShift = true;
            shift = new GameObject("ShiftTutorial").AddComponent<TutorialEventManager>();
            shift.gameObject.AddComponent<Image>();
            shift.pauseObj = new GameObject("Pause");
            tips.shift = shift;
            IntroTriggerBehaviour flowers = Trigger("IntroTrigger", 20f, 0f).AddComponent<IntroTriggerBehaviour>();
            intro = flowers.gameObject;
            flower = new GameObject("Flower");
            // The flower starts black; after the bloom its red channel is expected near 1.
            flower.AddComponent<SpriteRenderer>().color = Color.black;
            flower.AddComponent<AnimatedFlowersNew>();
            flowers.flowers = new[] { flower };
            GameObject swarm = new GameObject("Butterflies");
            butterfly = Clip<GAF.Core.GAFBakedMovieClip>(new GameObject("Butterfly"), ("Fly", 1, 40));
            butterfly.transform.SetParent(swarm.transform);
            flowers.butterflies = new[] { swarm };
            // An empty array, so the bloom has no stems to handle.
            flowers.stabiljke = new GameObject[0];
            flowers.cameraButterfly1 = Clip<GAF.Core.GAFBakedMovieClip>(new GameObject("CameraButterfly1"), ("Fly", 1, 40)).gameObject;
            flowers.cameraButterfly2 = Clip<GAF.Core.GAFBakedMovieClip>(new GameObject("CameraButterfly2"), ("Fly", 1, 40)).gameObject;
            title = new GameObject("Naslov").AddComponent<NaslovBehavior>();
            title.gameObject.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            flowers.naslov = title;
            flowers.hopeLight = hope;
            flowers.cveceAudio = Audio("Flowers");
            flowers.introMusic = opening.introMusic;
            flowers.fadeCube = new GameObject("FadeCube");
        });
        // By 6.5 s the opening has started its three-sentence talk.
        Engine.Run(6.5f);
        Assert.Equal(3, CutsceneDialog.sentences.Count);
        TalkThrough();
        Engine.Run(2f);
        Assert.False(act.activeSelf);
        Assert.True(hope.GetComponent<HopeLightAppear>().enabled && CameraFollowPlayer.followPlayerStatic);
        Assert.True(PlayerBehaviour.canPlyMove);
        Assert.True(GameObject.Find("IntroMusic").GetComponent<AudioSource>().volume > 0.99f && !hope.GetComponent<AudioSource>().isPlaying);

        // The velocity is cleared so the moves below place the player without earlier motion
        // carrying it off the triggers.
        ply.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        MoveTo(ply, 10f, 0f);
        Assert.Equal(1f, PlayerPrefs.GetFloat("NePustajIskakanjeVise"));
        Assert.True(ply.GetComponent<PlayerBehaviour>().listenCheckpoints);
        MoveTo(ply, 15f, 0f);
        Assert.True(shift.showTutorial && !PlayerBehaviour.canPlyMove);
        Engine.Run(0.2f);
        Press();
        Assert.True(!shift.gameObject.activeSelf && PlayerBehaviour.canPlyMove);

        // 19.6 lies inside the 1-wide IntroTrigger at x 20, which spans 19.5 to 20.5, so this
        // starts the flower cutscene and holds the player.
        MoveTo(ply, 19.6f, 0f);
        Assert.False(PlayerBehaviour.canPlyMove);
        // 18.5 s covers the bloom: FlowersBloomed is stored as 1, the butterflies play, the title
        // object is destroyed and the light shows for the next talk.
        Engine.Run(18.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("FlowersBloomed"));
        Assert.True(flower.GetComponent<SpriteRenderer>().color.r > 0.99f);
        Assert.True(butterfly.isPlaying() && flowers(intro).cameraButterfly2.GetComponent<GAF.Core.GAFBakedMovieClip>().isPlaying());
        Assert.True(title == null && HopeLightAppear.hopeLightShowUp);
        Assert.Equal(3, CutsceneDialog.sentences.Count);
        TalkThrough();
        // Two more talks 11 s apart; after the second the IntroTrigger object is destroyed and the
        // player is released within 0.6 of (23.25, 21).
        Engine.Run(11f);
        TalkThrough();
        Engine.Run(0.5f);
        Assert.True(intro == null);
        Assert.True(PlayerBehaviour.canPlyMove && CameraFollowPlayer.followPlayerStatic);
        Assert.True(Vector2.Distance(ply.transform.position, new Vector2(23.25f, 21f)) < 0.6f);
        NoErrors();
    }

    /// <summary>
    /// Gets the IntroTriggerBehaviour back from its object, since the local that held it lived only
    /// inside Build.
    /// </summary>
    static IntroTriggerBehaviour flowers(GameObject intro) { return intro.GetComponent<IntroTriggerBehaviour>(); }

    [Fact]
    public void LevelStartsRecordTheLevelToLoadAndActIIIntroPlaysUntilSeen()
    {
        Engine.LoadScene(6);
        ACT2Intro intro = null;
        // A Step after Build lets the level-start scripts run before the checks.
        Engine.Build(() => intro = new GameObject("ACT2Intro").AddComponent<ACT2Intro>());
        Engine.Step();
        Assert.True(intro.gameObject.activeSelf);
        Assert.Equal(6f, PlayerPrefs.GetFloat("levelToLoad"));
        // With NePustajIntroAnimacijuLevel2 stored as 1 the same scene, rebuilt, must leave
        // ACT2Intro inactive.
        PlayerPrefs.SetFloat("NePustajIntroAnimacijuLevel2", 1);
        Engine.LoadScene(6);
        Engine.Build(() => intro = new GameObject("ACT2Intro").AddComponent<ACT2Intro>());
        Engine.Step();
        Assert.False(intro.gameObject.activeSelf);
        // Level3Start in scene 8 records 8 as levelToLoad in the same way.
        Engine.LoadScene(8);
        Engine.Build(() => new GameObject("Level3Start").AddComponent<Level3Start>());
        Engine.Step();
        Assert.Equal(8f, PlayerPrefs.GetFloat("levelToLoad"));
    }

    [Fact]
    public void CaptureOfHopelightTalksThenTheLeverDropsTheCagesAndTheChaseGoesOn()
    {
        GameObject ply = null, friendCage = null, hopeCage = null;
        SwitchActivator lever = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            // The capture trigger at x 3 sits between the start at 0 and the lever at 6.
            IntroToBoss_CaptureHopelight capture = Trigger("Capture", 3f, 0f).AddComponent<IntroToBoss_CaptureHopelight>();
            capture.friendCage = friendCage = new GameObject("FriendCage");
            capture.hopeCage = hopeCage = new GameObject("HopeCage");
            capture.hopeLight = new GameObject("HopeLight");
            capture.hopeLight.AddComponent<LensFlare>();
            Silent<HopeLightAppear>(capture.hopeLight);
            capture.swa = lever = Lever("Lever", 6f, 0f);
            capture.preBossAudio = Audio("PreBoss");
        });
        Engine.Run(1f);
        MoveTo(ply, 3f, 0f);
        Assert.False(PlayerBehaviour.canPlyMove);
        // Pulled before the capture talk, the lever stays off.
        Pull(ply, lever);
        Assert.False(lever.activated);
        // Back at the trigger the talk plays; after it the same pull turns the lever on.
        MoveTo(ply, 3f, 0f);
        TalkThrough();
        Engine.Run(1f);
        Pull(ply, lever);
        Assert.True(lever.activated);
        // 2 s for the cages to settle: the hope cage at y -5.7 to two decimals and the friend cage
        // moved right of 0.
        Engine.Run(2f);
        Assert.Equal(-5.7f, hopeCage.transform.position.y, 2);
        Assert.True(PlayerBehaviour.canPlyMove && friendCage.transform.position.x > 0f);
        NoErrors();
    }

    [Fact]
    public void ActIIFallSlowsThePlayerHopelightDiesAndTheNextLevelLoads()
    {
        Engine.LoadScene(6);
        GameObject ply = null, trapDoor = null, hope = null;
        GameObject[] canvases = null;
        Engine.Build(() =>
        {
            Common();
            // The player starts at y 5 and gets a downward speed before being moved onto the fall
            // trigger at the origin.
            ply = LevelPlayer(0f, 5f);
            canvases = Canvases(2);
            FallingFinalAnimations fall = Trigger("Fall", 0f, 0f).AddComponent<FallingFinalAnimations>();
            fall.HopelightPowerParticles = Particles("Power1");
            fall.HopelightPowerParticles2 = Particles("Power2");
            fall.PlayerPowerUpParticles = Particles("PlayerPower");
            fall.PlayerPowerUpParticles.transform.SetParent(ply.transform);
            fall.hopelight = hope = new GameObject("HopeLight");
            hope.AddComponent<LensFlare>();
            hope.AddComponent<MoveUpDown>().speed = 2f;
            fall.trapDoor = trapDoor = new GameObject("TrapDoor");
            trapDoor.SetActive(false);
            fall.startMusic = Audio("Start");
            fall.loopingPads = Audio("Pads");
            fall.finalMusic = Audio("Final");
            fall.hopeBody = new GameObject("HopeBody");
            fall.hopeBody.AddComponent<Animator>();
        });
        Engine.Run(1f);
        ply.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -3f);
        MoveTo(ply, 0f, 0f);
        Engine.Run(1.2f);
        // The fall trigger must stop the player dead, set SetPlyFall.stop and the timeSlowed bool,
        // and switch to the second canvas.
        Assert.Equal(Vector2.zero, ply.GetComponent<Rigidbody2D>().velocity);
        Assert.True(SetPlyFall.stop && ply.GetComponent<Animator>().GetBool("timeSlowed"));
        Assert.True(canvases[1].activeSelf && CanvasesController.currentCanvas == 1);
        Assert.Equal(7, CutsceneDialog.sentences.Count);
        TalkThrough();
        // Once the seven-sentence talk is read, the power-up particles under the player are gone.
        Assert.Null(ply.GetComponentInChildren<ParticleSystem>());
        Engine.Run(5f);
        // 5 s later the trap door shows, the final falling bool is set and the light's flare is at
        // brightness 0.
        Assert.True(trapDoor.activeSelf && ply.GetComponent<Animator>().GetBool("finalFallingAniimation"));
        Assert.Equal(0f, hope.GetComponent<LensFlare>().brightness);
        Engine.Run(6f);
        // The stored checkpoint x is compared exactly, so it must be written as this float value
        // before the next level loads.
        Assert.Equal(-2.823206f, PlayerPrefs.GetFloat("checkpointX"));
        Assert.Equal(new[] { "ACT II - Level I", "LoadingScene", "ACT III - Level I" }, Engine.loadedScenes);
    }

    [Fact]
    public void ActIEndingTearsTheWingsHopelightTalksShowsTheObjectiveAndLoadsActII()
    {
        Engine.LoadScene(4);
        GameObject ply = null, eyes = null, black = null;
        EndingBehaviour ending = null;
        NewObjective banner = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            banner = Objective();
            ending = Trigger("Ending", 3f, 0f).AddComponent<EndingBehaviour>();
            ending.ply = ply;
            ending.rightHand = new GameObject("RightHand");
            ending.leftHand = new GameObject("LeftHand");
            ending.eyes = eyes = new GameObject("Eyes");
            // Hands and eyes start inactive; by the end of the tearing the eyes are expected
            // inactive again.
            foreach (GameObject part in new[] { ending.rightHand, ending.leftHand, eyes }) part.SetActive(false);
            ending.featherParticles = Particles("Feathers1");
            ending.featherParticles2 = Particles("Feathers2");
            ending.portalParticles = Particles("Portal1");
            ending.portalParticles2 = Particles("Portal2");
            black = new GameObject("Black");
            black.AddComponent<SpriteRenderer>().color = Color.black;
            ending.blacksToFade = new[] { black };
            ending.rainSong = Audio("Rain");
            ending.bossShowsUp = Audio("Boss");
            ending.wingTorn = Audio("WingTorn");
            // A 700-wide ground centred at x 0 spans -350 to 350, under the ending trigger at 3,
            // EndTalk at 300 and EndActI at 320.
            new GameObject("Ground").AddComponent<BoxCollider2D>().size = new Vector2(700f, 1f);
            GameObject.Find("Ground").transform.position = new Vector3(0f, -1f, 0f);
            EndTalkAct1 talk = Trigger("EndTalk", 300f, 0f).AddComponent<EndTalkAct1>();
            talk.ply = ply;
            talk.plyAnim = ply.GetComponent<Animator>();
            talk.rainSong = ending.rainSong;
            Trigger("EndActI", 320f, 0f).AddComponent<EndActI>();
        });
        Engine.Run(1f);
        MoveTo(ply, 3f, 0f);
        Assert.False(PlayerBehaviour.canPlyMove);
        Engine.Run(9.5f);
        // 200 feather particles at 9.5 s show the tearing is under way.
        Assert.Equal(200, ending.featherParticles.particleCount);
        Engine.Run(12.5f);
        // Both scripts keep their own static wingsTornOff, and both must be set.
        Assert.True(EndingBehaviour.wingsTornOff && EndTalkAct1.wingsTornOff);
        Assert.True(PlayerBehaviour.canPlyMove && !PlayerBehaviour.canGlide);
        // Wingless, the player walks at speed 20 after the ending and at 80 after the EndTalk
        // talk, with gliding off in both.
        Assert.Equal(20f, ply.GetComponent<PlayerBehaviour>().moveSpeed);
        Assert.True(black == null && !eyes.activeSelf);
        Assert.Equal(1f, ending.rainSong.volume);

        MoveTo(ply, 300f, 0f);
        // EndTalk holds the player: canPlyMove off and the body kinematic until its nine-sentence
        // talk ends.
        Assert.True(!PlayerBehaviour.canPlyMove && ply.GetComponent<Rigidbody2D>().isKinematic);
        Engine.Run(3.2f);
        Assert.Equal(9, CutsceneDialog.sentences.Count);
        TalkThrough();
        Assert.True(PlayerBehaviour.canPlyMove && !PlayerBehaviour.canGlide);
        Assert.Equal(80f, ply.GetComponent<PlayerBehaviour>().moveSpeed);
        Assert.Equal("Find your wings!", banner.changeableObjectiveText.text);
        // The objective banner fades in above alpha 0.3 and is below 0.1 six seconds later.
        Assert.True(banner.background.color.a > 0.3f);
        Engine.Run(6f);
        Assert.True(banner.background.color.a < 0.1f);

        MoveTo(ply, 320f, 0f);
        // Reaching EndActI loads Act II through the loading scene within 3 s.
        Engine.Run(3f);
        Assert.Equal(new[] { "ACT I - Level I", "LoadingScene", "ACT II - Level I" }, Engine.loadedScenes);
        Assert.Empty(Engine.exceptions);
    }

    // ---- Hope pieces ----

    static FreeHopePiece HopePiece(string name, float x)
    {
        // A 2 by 2 trigger; its first child is the cage and its second the press text, which the
        // test reads back by index.
        FreeHopePiece piece = Trigger(name, x, 0f, 2f, 2f).AddComponent<FreeHopePiece>();
        GameObject cage = new GameObject("Cage");
        cage.transform.SetParent(piece.transform);
        FreeHopeBreakCage breaker = cage.AddComponent<FreeHopeBreakCage>();
        // Created in this order so that GetChild 0 to 3 below are front, base, back and the piece
        // itself.
        foreach (string part in new[] { "Front", "Base", "Back", "HopePiece" })
        {
            GameObject go = new GameObject(part);
            go.transform.SetParent(cage.transform);
            go.transform.position = new Vector3(x, 0f, 0f);
        }
        breaker.frontCage = cage.transform.GetChild(0).gameObject;
        breaker.baseCage = cage.transform.GetChild(1).gameObject;
        breaker.backCage = cage.transform.GetChild(2).gameObject;
        breaker.hopePiece = cage.transform.GetChild(3).gameObject;
        breaker.hopePiece.AddComponent<LensFlare>();
        breaker.hopeHeart = breaker.hopePiece.AddComponent<SpriteRenderer>();
        FreeHopeText text = new GameObject("PressText").AddComponent<FreeHopeText>();
        text.transform.SetParent(piece.transform);
        text.gameObject.AddComponent<SpriteRenderer>();
        text.breakCage = breaker;
        return piece;
    }

    [Fact]
    public void FreeingAHopePieceCountsItBreaksTheCageAndHopelightThanksThePlayer()
    {
        GameObject ply = null, hope = null;
        FreeHopePiece piece = null, other = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            hope = new GameObject("HopeLight");
            hope.AddComponent<LensFlare>();
            Silent<HopeLightAppear>(hope);
            piece = HopePiece("HopePiece1", 5f);
            other = HopePiece("HopePiece2", 10f);
        });
        Engine.Run(1f);
        Transform text = piece.transform.GetChild(1);
        // The press text is scaled to nothing while the player is away.
        Assert.True(text.localScale.x < 0.01f);
        // A press while far from the piece must count nothing.
        Press();
        Assert.Equal(0, PlayerPrefs.GetInt("HopePiecesTotal"));
        MoveTo(ply, 5f, 0f);
        Engine.Run(1f);
        Assert.True(text.localScale.x > 0.9f);
        // Two presses are made, yet the total must be 1, stored with the piece's name as key, and
        // the other piece left untouched.
        Press();
        Press();
        Assert.Equal(1, PlayerPrefs.GetInt("HopePiecesTotal"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("HopePiece1"));
        Assert.False(other.freeLight);
        Engine.Run(1f);
        Transform cage = piece.transform.GetChild(0);
        // As the cage breaks the front drops below y 0 and the piece rises above it.
        Assert.True(cage.GetChild(0).position.y < -0.1f && cage.GetChild(3).position.y > 0.1f);
        Assert.True(text.localScale.x < 0.5f);
        Assert.True(HopeLightAppear.hopeLightShowUp && hope.GetComponent<LensFlare>().enabled);
        Assert.Single(CutsceneDialog.sentences);
        // The thanks is picked from four lines, so the test accepts any of them.
        Assert.Contains(CutsceneDialog.sentences[0], new[] { "That was one of my kind, thank you!", "Thank you for helping, Elin!", "You truly are wonderful, thanks!", "Thanks for saving her!" });
        TalkThrough();
        Engine.Step();
        Assert.False(HopeLightAppear.hopeLightShowUp);
        Engine.Run(10f);
        // 10 s after the talk the freed piece's object is destroyed.
        Assert.True(piece == null);
        NoErrors();

        // Rebuilding with HopePiece1 stored as 1 must leave that piece inactive from the start.
        Engine.LoadScene(4);
        Engine.Build(() => piece = HopePiece("HopePiece1", 5f));
        Engine.Step();
        Assert.False(piece.gameObject.activeSelf);
    }

    [Fact]
    public void LightChangeMovesToTheNextBackgroundAndLerpsTheSpritesBackAndForth()
    {
        GameObject ply = null, sprite = null;
        GameObject[] canvases = null;
        Engine.Build(() =>
        {
            Scenes.Camera();
            // The gravity-free Player without PlayerBehaviour is enough, as only the trigger
            // contact matters here.
            ply = Player(0f, 0f);
            canvases = Canvases(2);
            LightChange change = Trigger("LightChange", 3f, 0f).AddComponent<LightChange>();
            sprite = new GameObject("Tree");
            sprite.AddComponent<SpriteRenderer>().color = Color.white;
            change.spritesToColor = new[] { sprite };
            change.colorsToColorTo = new[] { Color.red };
            change.nextCanvasFix = new GameObject("NextFix");
            change.prevCanvasFix = new GameObject("PrevFix");
        });
        Engine.Step();
        // Entering at x 3 moves on to canvas 1 and lerps the tree from white to red, so green
        // falls near 0.
        MoveTo(ply, 3f, 0f);
        Engine.Run(3f);
        Assert.True(canvases[1].activeSelf && !canvases[0].activeSelf);
        Assert.True(sprite.GetComponent<SpriteRenderer>().color.g < 0.05f);
        // Leaving and re-entering goes back to canvas 0 and lerps the tree back to white.
        MoveTo(ply, 0f, 0f);
        MoveTo(ply, 3f, 0f);
        Engine.Run(3f);
        Assert.True(canvases[0].activeSelf && !canvases[1].activeSelf);
        Assert.True(sprite.GetComponent<SpriteRenderer>().color.g > 0.95f);
        NoErrors();
    }

    // ---- Notes ----

    [Theory]
    [InlineData("English", "Mommy fought with daddy today.", false)]
    [InlineData("French", "Maman s'est disputée avec papa aujourd'hui.", true)]
    public void NoteOpensOnTheActionButtonInTheSavedLanguageAndCloses(string language, string opening, bool escape)
    {
        // The language picks the note's text; the French case closes with Escape instead of the
        // action button.
        PlayerPrefs.SetString("Language", language);
        GameObject ply = null, icon = null, paper = null;
        Text text = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            PaperInteract note = Trigger("Note", 3f, 0f).AddComponent<PaperInteract>();
            note.interactIcon = icon = new GameObject("Icon");
            note.paperGUI = paper = new GameObject("PaperGUI");
            paper.AddComponent<Image>();
            new GameObject("E").AddComponent<Image>().transform.SetParent(paper.transform);
            note.paperGUIText = new GameObject("PaperText");
            text = note.paperGUIText.AddComponent<Text>();
            note.LevelFade = new GameObject("LevelFade").AddComponent<Image>();
            note.ply = ply;
            LocalisationForNotes words = note.gameObject.AddComponent<LocalisationForNotes>();
            words.note1 = true;
            words.textCanvas = text;
            // Paper and text start hidden and show only on the press.
            paper.SetActive(false);
            note.paperGUIText.SetActive(false);
        });
        Engine.Step();
        // The interact icon sits at scale zero until the player stands at the note, then at scale
        // one.
        Assert.Equal(Vector3.zero, icon.transform.localScale);
        MoveTo(ply, 3f, 0f);
        Engine.Run(1f);
        Assert.Equal(Vector3.one, icon.transform.localScale);
        Press();
        Engine.Step();
        Assert.True(paper.activeSelf && text.gameObject.activeSelf);
        Assert.StartsWith(opening, text.text);
        // Reading holds the player and makes the body kinematic; closing must undo both.
        Assert.True(!PlayerBehaviour.canPlyMove && ply.GetComponent<Rigidbody2D>().isKinematic);
        Engine.Run(1.5f);
        if (escape)
        {
            Input.PressKey(KeyCode.Escape);
            Engine.Step();
        }
        else Press();
        Assert.True(PlayerBehaviour.canPlyMove && !ply.GetComponent<Rigidbody2D>().isKinematic);
        Engine.Run(1.5f);
        // The paper and text hide only after 1.5 s more, while control is already back.
        Assert.False(paper.activeSelf || text.gameObject.activeSelf);
        NoErrors();
    }

    // ---- The hotel ----

    // A hotel character: its trigger, its voice and its talk prompt.
    static T Speaker<T>(string name, float x) where T : Component, new()
    {
        // Silent puts the voice before the script, and the prompt is the trigger's only child,
        // which GetComponentInChildren then finds.
        GameObject go = Trigger(name, x, 0f, 2f, 2f);
        T speaker = Silent<T>(go);
        GameObject prompt = new GameObject(name + "Prompt");
        prompt.transform.SetParent(go.transform);
        prompt.AddComponent<AnimalsShowText>();
        return speaker;
    }

    static GameObject Label(string name, string text)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<TextMesh>().text = text;
        return go;
    }

    [Fact]
    public void ReceptionistWelcomesFirstThenAnswersWithAShortLine()
    {
        GameObject ply = null;
        ReceptionistBehavior robot = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            robot = Speaker<ReceptionistBehavior>("Receptionist", 3f);
            // This clip plays on its own, unlike the other clips built here.
            Clip<GAF.Core.GAFBakedMovieClip>(robot.gameObject, ("Idle", 1, 60), ("Wave", 61, 96)).playAutomatically = true;
        });
        Engine.Run(1f);
        MoveTo(ply, 3f, 0f);
        Engine.Run(1f);
        Assert.True(robot.GetComponentInChildren<AnimalsShowText>().showText);
        Press();
        // The first talk is the five-sentence welcome, and the prompt hides while it runs.
        Assert.Equal("Welcome to the 'End of The Line Motel'.", CutsceneDialog.sentences[0]);
        Assert.Equal(5, CutsceneDialog.sentences.Count);
        Assert.False(robot.GetComponentInChildren<AnimalsShowText>().showText);
        TalkThrough();
        // Each press after that gives one single line from three.
        Press();
        Assert.Single(CutsceneDialog.sentences);
        Assert.Contains(CutsceneDialog.sentences[0], new[] { "Property owned by Pride Inc.", "SELF DESTRUCT MECHANISM INITIATED.", "You are now on hold. Please enjoy the eerie elevator music that comes." });
        TalkThrough();
        // Between talks the clip is on Idle or Wave.
        Assert.Contains(robot.GetComponent<GAF.Core.GAFBakedMovieClip>().currentSequence.name, new[] { "Idle", "Wave" });
        NoErrors();
    }

    [Fact]
    public void HotelRoomsFadeAndTheElevatorRidesOneFloorPerRoomVisit()
    {
        GameObject ply = null, elevator = null, doors = null, intoBlack = null, fromBlack = null, roomInto = null, roomFrom = null;
        AudioSource pride = null, rain = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            HotelElevator lift = Trigger("Elevator", 0f, 0f, 2f, 2f).AddComponent<HotelElevator>();
            elevator = lift.gameObject;
            elevator.AddComponent<AudioSource>();
            // Sequences Idle 1 to 10, Moving 11 to 20 and Stopping 21 to 30, which the asserts
            // below name.
            Clip<GAF.Core.GAFMovieClip>(elevator, ("Idle", 1, 10), ("Moving", 11, 20), ("Stopping", 21, 30));
            lift.canGoToNextFloor = true;
            GameObject prompt = new GameObject("ElevatorPrompt");
            prompt.AddComponent<AnimalsShowText>();
            lift.text = new[] { prompt.transform };
            // Three floors at y 0, 5 and 10, each an empty object whose position the lift moves
            // to.
            lift.floors = new[] { 0f, 5f, 10f }.Select(y => { GameObject f = new GameObject("Floor"); f.transform.position = new Vector3(0f, y, 0f); return f; }).ToArray();
            lift.elevatorDoors = doors = new GameObject("Doors");
            RoomFade room = Trigger("RoomDoor", 20f, 0f).AddComponent<RoomFade>();
            room.enterRoom = room.elevator = room.playPrideMusic = true;
            intoBlack = new GameObject("IntoBlack");
            fromBlack = new GameObject("FromBlack");
            intoBlack.AddComponent<SpriteRenderer>();
            fromBlack.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            room.roomIntoBlacks = new[] { intoBlack };
            room.roomFromBlacks = new[] { fromBlack };
            room.prideMusic = pride = Audio("Pride");
            room.hotelMusic = Audio("Hotel");
            RoomTransitioner transition = Trigger("Transition", 30f, 0f).AddComponent<RoomTransitioner>();
            transition.roomTransitionInto = roomInto = new GameObject("RoomInto");
            transition.roomTransitionFrom = roomFrom = new GameObject("RoomFrom");
            roomInto.AddComponent<SpriteRenderer>();
            roomFrom.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
            transition.TransitionSpeed = 3f;
            transition.rainSong = rain = Audio("Rain");
        });
        Engine.Run(0.5f);
        MoveTo(ply, 0f, 0f);
        Press();
        Assert.True(doors.activeSelf);
        Assert.Equal("Moving", elevator.GetComponent<GAF.Core.GAFMovieClip>().currentSequence.name);
        // 12 s covers the ride from y 0 to 5; the lift then shows Stopping with the doors hidden
        // and nextFlorEnabled off.
        Engine.Run(12f);
        Assert.Equal(new Vector3(0f, 5f, 0f), elevator.transform.position);
        Assert.False(doors.activeSelf || HotelElevator.nextFlorEnabled);
        Assert.Equal("Stopping", elevator.GetComponent<GAF.Core.GAFMovieClip>().currentSequence.name);
        MoveTo(ply, 0f, 5f);
        // A second press at floor 5 must leave the lift where it is until a room has been visited.
        Press();
        Engine.Run(1f);
        Assert.Equal(new Vector3(0f, 5f, 0f), elevator.transform.position);

        // Through the door at 20 and on to 25: the room's blacks swap, the pride music plays and
        // the next floor is enabled again.
        MoveTo(ply, 20f, 0f);
        MoveTo(ply, 25f, 0f);
        Engine.Run(3.5f);
        Assert.True(HotelElevator.nextFlorEnabled && pride.isPlaying);
        Assert.True(intoBlack.GetComponent<SpriteRenderer>().color.a < 0.01f && fromBlack.GetComponent<SpriteRenderer>().color.a > 0.99f);
        MoveTo(ply, 0f, 5f);
        Press();
        Engine.Run(12f);
        // After the room visit the same press carries the lift on to y 10.
        Assert.Equal(new Vector3(0f, 10f, 0f), elevator.transform.position);

        // The transitioner at x 30 swaps the room sprites and turns the rain below volume 0.1.
        MoveTo(ply, 30f, 0f);
        Engine.Run(3f);
        Assert.True(roomInto.GetComponent<SpriteRenderer>().color.a < 0.01f && roomFrom.GetComponent<SpriteRenderer>().color.a > 0.99f);
        Assert.True(rain.volume < 0.1f);
        NoErrors();
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SlothFailsThePlayerWhoStaysAfterItsTalk(bool stay)
    {
        GameObject ply = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            // The sloth at x 3: staying 30 s after its four-sentence talk stores one failure;
            // walking off to x 10 first brings a further talk and stores none.
            Speaker<SlothTest>("Sloth", 3f);
        });
        Engine.Run(1f);
        MoveTo(ply, 3f, 0f);
        Press();
        Assert.Equal(4, CutsceneDialog.sentences.Count);
        TalkThrough();
        if (!stay)
        {
            MoveTo(ply, 10f, 0f);
            Assert.StartsWith("Why are you so stubborn?", CutsceneDialog.sentences[0]);
            TalkThrough();
        }
        Engine.Run(30f);
        Assert.Equal(stay ? 1 : 0, PlayerPrefs.GetInt("failedTests"));
        if (stay) Assert.Equal("See, being lazy always pays off.", CutsceneDialog.sentences[0]);
        NoErrors();
    }

    [Theory]
    [InlineData(false, true, 1)]
    [InlineData(false, false, 0)]
    [InlineData(true, true, 1)]
    [InlineData(true, false, 0)]
    public void WeaselAndWormStoreAFailureForTheWrongLever(bool worm, bool wrongLever, int failed)
    {
        // The wrong lever is the worm's food switch or the weasel's agree switch; only pulling it
        // stores a failure.
        GameObject ply = null, wrongText = null;
        SwitchActivator wrong = null, right = null;
        AudioSource voice = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            wrong = Lever("WrongLever", 6f, 0f);
            right = Lever("RightLever", 9f, 0f);
            wrongText = new GameObject("WrongText");
            if (worm)
            {
                WormTest test = Speaker<WormTest>("Worm", 3f);
                test.foodSwitch = wrong;
                test.dontFoodSwitch = right;
                test.feedHimText = wrongText;
                test.dontFeedHimText = new GameObject("RightText");
            }
            else
            {
                WeaselTest test = Speaker<WeaselTest>("Weasel", 3f);
                test.agreeSwitch = wrong;
                test.disagreeSwitch = right;
                test.agreeText = wrongText;
                test.disagreeText = new GameObject("RightText");
            }
            voice = GameObject.Find(worm ? "Worm" : "Weasel").GetComponent<AudioSource>();
            voice.clip = new AudioClip { length = 60f };
        });
        Engine.Run(1f);
        // Pulled before the talk, the wrong lever stays off.
        Pull(ply, wrong);
        Assert.False(wrong.activated);
        MoveTo(ply, 3f, 0f);
        Press();
        TalkThrough();
        Assert.True(wrongText.activeSelf && wrong.canUseSwitch && right.canUseSwitch);
        MoveTo(ply, 7.5f, 0f);
        Engine.Run(1f);
        // Either lever hides the wrong text and starts a talk, and the voice must have stopped
        // once that talk is read.
        Pull(ply, wrongLever ? wrong : right);
        Engine.Step();
        Assert.Equal(failed, PlayerPrefs.GetInt("failedTests"));
        Assert.False(wrongText.activeSelf);
        TalkThrough();
        Assert.False(voice.isPlaying || wrongText.activeSelf);
        NoErrors();
    }

    [Theory]
    [InlineData(0, "NNN", false)]
    [InlineData(1, "NNN", true)]
    [InlineData(0, "YNN", true)]
    [InlineData(0, "NNY", true)]
    public void PrideChoosesItsFinalSpeechByTheStoredFailures(int storedBefore, string answers, bool failed)
    {
        // Failures stored earlier count: with one stored, three no answers still lead to the
        // failing speech.
        PlayerPrefs.SetInt("failedTests", storedBefore);
        GameObject ply = null;
        PrideTest pride = null;
        SwitchActivator no = null, yes = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            pride = Speaker<PrideTest>("Pride", 3f);
            pride.leftSwitch = no = Lever("NoLever", 6f, 0f);
            pride.rightSwitch = yes = Lever("YesLever", 9f, 0f);
            // Both labels start empty; the test expects "Yes" in the right one before each
            // question.
            pride.leftText = Label("NoText", "");
            pride.rightText = Label("YesText", "");
            Trigger("EndHotel", 20f, 0f).AddComponent<EndHotel>().pt = pride;
        });
        Engine.Run(1f);
        MoveTo(ply, 3f, 0f);
        Press();
        Assert.Equal(5, CutsceneDialog.sentences.Count);
        TalkThrough();
        // Each character is one answer: Y pulls the yes lever, any other the no lever, as in
        // "YNN".
        foreach (char answer in answers)
        {
            Assert.True(pride.rightText.activeSelf && yes.canUseSwitch);
            Assert.Equal("Yes", pride.rightText.GetComponent<TextMesh>().text);
            Pull(ply, answer == 'Y' ? yes : no);
            Engine.Run(0.2f);
            // Once finalTextOnlyOnce is set the answers have led into the final speech, which the
            // asserts after the loop read instead of a question's talk.
            if (!pride.finalTextOnlyOnce) TalkThrough();
        }
        Assert.Equal(failed ? 1 : 0, PlayerPrefs.GetInt("failedTests"));
        Assert.Equal("Alright.", CutsceneDialog.sentences[0]);
        // Both endings open with "Alright."; the second line and the count, 25 failing or 14
        // passing, tell them apart.
        Assert.Equal(failed ? "Ha-ha-ha-ha..." : "Congratulations, Elin. You've outsmarted even me.", CutsceneDialog.sentences[1]);
        Assert.Equal(failed ? 25 : 14, CutsceneDialog.sentences.Count);
        TalkThrough();
        // Reaching EndHotel at x 20 must disable the Pride script.
        MoveTo(ply, 20f, 0f);
        Assert.False(pride.enabled);
        NoErrors();
    }
}
