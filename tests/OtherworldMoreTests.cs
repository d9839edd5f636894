/*
 * Chase tests for the otherworld levels. Otherworld loads a build index, resets the static flags
 * of the camera, the killer and the player, starts a fresh unlocked-checkpoint list, and then
 * builds the player, ground, following camera and killer into owPlayer, owCamera and owKiller.
 * Each test adds its own start object or hazard, runs time, and checks those statics, PlayerPrefs
 * keys, positions and the unlocked checkpoints. Player, Obj, Zone, Add and Near are helpers shared
 * by the partial class.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The otherworld of ACT I and II: the intros, the killer and the camera of the chase, the hope piece that
// drives the killer back and the platform that falls after a while; the helpers are in MechanicsTests.cs and
// OtherworldTests.cs.
public partial class MechanicsTests
{
    /// <summary>
    /// Set by Otherworld and null before it runs.
    /// </summary>
    GameObject owCamera, owPlayer, owKiller;

    // The otherworld scene of that build index: ground with its top at 0, the player (created first, as its Start
    // must not undo the intro's freeze) at height y, the following camera and the main killer far off.
    void Otherworld(int scene, float y)
    {
        Engine.LoadScene(scene);
        // These flags are static and would otherwise carry over from an earlier test; the intros
        // are expected to set them.
        Otherworld_Camera.cameraMove = Otherworld_MainKiller.moveKiller = PlayerBehaviour.notMovingButAnimating = false;
        Otherworld_Camera.yPosition = 0f;
        // A new list, so each Contains check sees only what this test unlocked.
        Custom_SaveLoad.unlockedCheckpoints = new List<string>();
        Engine.Build(() =>
        {
            owPlayer = Player(0f, y, true, 1f);
            PlayerWorld.Ground(0f, 0f, 60f);
            owCamera = MainCamera(0f, 0f);
            Add<Otherworld_Camera>(owCamera, c => { c.ply = owPlayer; c.speed = 5f; });
            owKiller = Obj("Killer", -20f, 7f);
            // The tests measure this speed as 2.5 units a second once the killer moves: +5 in 2 s
            // and +2.5 in 1 s.
            Add<Otherworld_MainKiller>(owKiller, k => { k.ply = owPlayer; k.speed = 0.05f; });
        });
    }

    [Fact]
    public void ActIIntroFreezesThePlayerUntilHeLandsThenDarkensAndTheCameraFollowsToItsNewHeight()
    {
        // Starts at 4, and the intro is expected to advance it to 5.
        PlayerPrefs.SetFloat("levelToLoad", 4f);
        Otherworld(5, 3f);
        SpriteRenderer gradient = null;
        Engine.Build(() =>
        {
            gradient = Obj("Gradient").AddComponent<SpriteRenderer>();
            gradient.color = new Color(0f, 0f, 0f, 0f);
            gradient.gameObject.SetActive(false);
            Add<Otherworld_Level1Start>(Obj("Level1Start"), s => { s.ply = owPlayer; s.gradient = gradient; s.killer = owKiller; });
            // A camera-change zone at x 6 that moves the camera's target height to 4.
            Add<Otherworld_ChangeCamera>(Zone(Obj("ChangeCamera", 6f, 0.5f)), c => c.yPos = 4f);
        });
        // At 0.3 s the player is still in the air: frozen but animating, and the chase is not
        // started.
        Engine.Run(0.3f);
        Assert.False(PlayerBehaviour.canPlyMove);
        Assert.True(PlayerBehaviour.notMovingButAnimating);
        Assert.False(Otherworld_Camera.cameraMove || Otherworld_MainKiller.moveKiller);
        Assert.False(gradient.gameObject.activeSelf);
        Assert.False(owKiller.activeSelf);
        Assert.Equal(5f, PlayerPrefs.GetFloat("levelToLoad"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("startedOtherworld1"));
        Assert.Contains("actI_otherworld", Custom_SaveLoad.unlockedCheckpoints);

        // By 1.2 s he has landed; control returns, the gradient is shown and fading in, and the
        // killer sets off.
        Engine.Run(0.9f);
        Assert.True(PlayerBehaviour.canPlyMove);
        Assert.False(PlayerBehaviour.notMovingButAnimating);
        Assert.True(Otherworld_Camera.cameraMove && Otherworld_MainKiller.moveKiller);
        Assert.True(gradient.gameObject.activeSelf);
        Assert.True(gradient.color.a > 0.5f);
        Assert.True(owKiller.activeSelf);
        float x = owKiller.transform.position.x;

        // Puts the player in the camera-change zone, so the camera must reach both the player's x
        // of 6 and the new height of 4.
        owPlayer.transform.position = new Vector3(6f, 0.5f, 0f);
        Engine.Run(2f);
        Near(x + 5f, owKiller.transform.position.x, 0.1f);
        Assert.Equal(4f, Otherworld_Camera.yPosition);
        Near(6f, owCamera.transform.position.x, 0.1f);
        Near(4f, owCamera.transform.position.y, 0.1f);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ActIIIntroTurnsOnItsSceneryThenAfterTheLandingFacesThePlayerLeftAndSetsTheKillerOff()
    {
        // Build index 7 is the ACT II otherworld.
        Otherworld(7, 3f);
        GameObject introOff = null, introOn = null;
        Engine.Build(() =>
        {
            introOff = Obj("Hud");
            introOn = Obj("IntroScenery");
            introOn.SetActive(false);
            Add<Otherworld_Level2Start>(Obj("Level2Start"), s => { s.ply = owPlayer; s.killer = owKiller; s.turnOff = new[] { introOff }; s.turnOn = new[] { introOn }; });
        });
        // At 1.2 s the scenery has switched over, but the player is still frozen and the killer
        // hidden.
        Engine.Run(1.2f);
        Assert.False(introOff.activeSelf);
        Assert.True(introOn.activeSelf);
        Assert.False(PlayerBehaviour.canPlyMove);
        Assert.False(owKiller.activeSelf);
        Assert.Equal(7f, PlayerPrefs.GetFloat("levelToLoad"));
        Assert.Contains("actII_otherworld", Custom_SaveLoad.unlockedCheckpoints);

        Engine.Run(0.4f);
        Assert.True(PlayerBehaviour.canPlyMove);
        // Facing left is stored as -1.
        Assert.Equal(-1f, owPlayer.GetComponent<PlayerBehaviour>().sideFacing);
        Assert.True(owKiller.activeSelf);
        Assert.True(Otherworld_Camera.cameraMove && Otherworld_MainKiller.moveKiller);
        float x = owKiller.transform.position.x;
        Engine.Run(1f);
        Near(x + 2.5f, owKiller.transform.position.x, 0.06f);
        // The killer keeps the camera's height while it runs.
        Assert.Equal(owCamera.transform.position.y, owKiller.transform.position.y);
        Assert.Empty(Engine.exceptions);
    }

    // Once the intro has been seen, the start object bows out, the camera follows at once and the killer waits beside
    // the player (behind him in ACT I, ahead of him in ACT II) for the first press, here a touch.
    [Theory]
    [InlineData(5, -3.5f, false)]
    [InlineData(7, 3.9f, true)]
    public void SeenIntroLeavesTheKillerBesideThePlayerUntilTheFirstTouch(int scene, float killerOffset, bool checkpointSaved)
    {
        // These keys mark the intro of that level as already seen.
        PlayerPrefs.SetFloat(scene == 5 ? "NePustajIntroAnimacijuOtherworldLevel1" : "NePustajIntroAnimacijuOtherworldLevel2", 1f);
        Otherworld(scene, 0.5f);
        GameObject start = Obj("LevelStart");
        Engine.Build(() =>
        {
            if (scene == 5) Add<Otherworld_Level1Start>(start, s => s.ply = owPlayer);
            else Add<Otherworld_Level2Start>(start, s => { s.ply = owPlayer; s.killer = owKiller; });
        });
        Engine.Run(0.5f);
        Assert.False(start.activeSelf);
        Assert.True(Otherworld_Camera.cameraMove);
        Assert.True(PlayerBehaviour.canPlyMove);
        Assert.Equal(checkpointSaved, Custom_SaveLoad.unlockedCheckpoints.Contains("actII_otherworld"));
        Assert.True(owKiller.activeSelf);
        Near(killerOffset, owKiller.transform.position.x);
        Assert.Equal(owCamera.transform.position.y, owKiller.transform.position.y);

        // A touch that begins on the right half of a 1920-wide screen.
        Input.SetTouches(PlayerWorld.Touch(0, 1440, 540, TouchPhase.Began));
        Engine.Run(1f);
        Assert.True(Otherworld_MainKiller.moveKiller);
        Near(killerOffset + 2.5f, owKiller.transform.position.x, 0.06f);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void FreeingTheHopePieceDrivesTheKillerBackOnce()
    {
        GameObject ply = null, killer = null;
        Engine.Build(() =>
        {
            killer = Obj("Killer", 0f, 0f);
            GameObject cage = Zone(Obj("HopePiece1", 5f, 0f));
            cage.AddComponent<FreeHopePiece>();
            Add<Otherworld_FreeHope>(cage, f => f.killer = killer);
            ply = Player(0f, 0f);
        });
        // A press out of the cage's reach does nothing to the killer.
        Engine.Run(0.1f);
        PressAction();
        Engine.Run(1.5f);
        Assert.Equal(0f, killer.transform.position.y);

        ply.transform.position = new Vector3(5f, 0f, 0f);
        Engine.Run(0.1f);
        PressAction();
        Engine.Run(1.5f);
        // Freeing the piece pushes the killer 5 down in y. A second press moves it no further, and
        // the piece is counted once.
        Near(-5f, killer.transform.position.y);
        PressAction();
        Engine.Run(1.5f);
        Near(-5f, killer.transform.position.y);
        Assert.Equal(1, PlayerPrefs.GetInt("HopePiecesTotal"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("HopePiece1"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PlatformStartsFallingAWhileAfterThePlayerStepsOnIt()
    {
        GameObject ply = null, platform = null;
        Engine.Build(() =>
        {
            platform = Zone(Obj("FallingPlatform", 0f, 0f), 2f, 1f);
            // A tween that moves 10 down once over 1 s, held disabled until the fall combination
            // enables it.
            Add<PlatformTweener>(platform, p => { p.shouldMove = p.moveOnlyOneDirection = true; p.offset = new Vector3(0f, -10f, 0f); p.timeOne = 1f; p.enabled = false; });
            Add<Otherworld_fallCombination>(platform, f => f.time = 0.5f);
            ply = Player(5f, 0f);
        });
        // On for 0.2 s, off for 0.1 s, then on again; the platform has not moved yet at 0.6 s.
        Engine.Run(0.2f);
        ply.transform.position = Vector3.zero;
        Engine.Run(0.2f);
        ply.transform.position = new Vector3(5f, 0f, 0f);
        Engine.Run(0.1f);
        ply.transform.position = Vector3.zero;
        Engine.Run(0.1f);
        Assert.Equal(0f, platform.transform.position.y);
        Engine.Run(1.5f);
        // Within the next 1.5 s the fall starts and ends at -10.
        Near(-10f, platform.transform.position.y);
        Assert.Empty(Engine.exceptions);
    }
}
