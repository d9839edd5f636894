/*
 * Builds an air balloon rig from plain game objects and drives it with simulated action, jump and
 * horizontal-axis input. One test unties the balloon at its rope, boards it, raises and steers it,
 * then leaves it with a held action press. The other flies a rope-less balloon right through a
 * checkpoint, an on/off switch zone and spikes until the level reloads. Both tests reset the
 * static movement and axis values first, because statics keep whatever an earlier test left in
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The air balloon; the helpers are in MechanicsTests.cs.
public partial class MechanicsTests
{
    /// <summary>
    /// Built on the first PressJump call in a test and reused for any later presses in the same
    /// test.
    /// </summary>
    Mobile_JumpInput jump;

    // A balloon tied at x, its rope at ropeX (or none), the rider given; tagged "Balloon" as the level's is.
    static AirBalloonControls Balloon(float x, GameObject ply, float ropeX = float.NaN)
    {
        // The root carries the body, the zone and the "Balloon" tag, and every other part is
        // parented under it so that it moves with the balloon.
        GameObject root = Tagged(Zone(Body(Obj("AirBalloon", x, 0f)), 2f, 3f), "Balloon");
        root.AddComponent<AudioSource>();
        Obj("UseIcon", x, 2f, root.transform);
        GameObject envelope = Obj("Balloon", x, 2f, root.transform);
        Zone(Tagged(Obj("Head", x, 3f, envelope.transform), "BalloonHead"), 1f, 0.5f);
        GameObject basket = Obj("Basket", x, -1f, root.transform);
        // The basket's "death" sequence is the one the hazard test expects to be playing once the
        // balloon has died.
        basket.AddComponent<GAF.Core.GAFBakedMovieClip>().AddSequence("death", 1, 20);
        GameObject fire = Obj("Fire", x, 1f, root.transform);
        fire.AddComponent<ParticleSystem>();
        fire.SetActive(false);
        Obj("ReleaseBar", x, -2f, root.transform).AddComponent<Mobile_BalloonReleaseBar>();
        // destroyBalloon is a second AudioSource on the root, separate from the one added above,
        // so the death-sound check only sees that source.
        AirBalloonControls controls = Add<AirBalloonControls>(root, c => { c.ply = ply; c.moveSpeed = 100f; c.fire = fire; c.balloon = envelope; c.basket = basket; c.destroyBalloon = root.AddComponent<AudioSource>(); });
        // With the default NaN no rope is built, so the caller has to untie the balloon itself, as
        // the hazard test does by clearing tied.
        if (!float.IsNaN(ropeX))
        {
            GameObject rope = Zone(Obj("Rope", ropeX, 0f), 2f, 2f);
            Obj("RopeIcon", ropeX, 1f, rope.transform);
            rope.AddComponent<GAF.Core.GAFBakedMovieClip>().AddSequence("untied", 1, 10);
            // The flight song gets a clip so that isPlaying can become true once the rope is
            // untied.
            Add<RopeBalloon>(rope, r => { r.balloon = root; r.flightSong = rope.AddComponent<AudioSource>(); r.flightSong.clip = new AudioClip(); });
        }
        return controls;
    }

    void PressJump()
    {
        // The button is built inside Engine.Build like the rest of the scene, and only once per
        // test.
        if (jump == null)
            Engine.Build(() =>
            {
                GameObject b = Scenes.Ui("Jump", null, 1500f, 200f, 900f, 1080f);
                b.AddComponent<Image>();
                jump = b.AddComponent<Mobile_JumpInput>();
            });
        jump.PressedHalfTheScreen();
    }

    [Fact]
    public void BalloonIsUntiedBoardedRaisedSteeredAndLeftWithALongPress()
    {
        // Both are statics, so values left by another test would otherwise leak into this one.
        AirBalloonControls.canMove = false;
        Mobile_AxisController.xAxis = 0f;
        GameObject ply = null;
        AirBalloonControls balloon = null;
        Engine.Build(() =>
        {
            ply = Player(-10f, 0f);
            balloon = Balloon(0f, ply, -10f);
        });
        Rigidbody2D rb = balloon.GetComponent<Rigidbody2D>();
        // The player starts at the rope's x of -10. One press and release is expected to untie the
        // balloon, disable the rope and start its flight song.
        Engine.Run(0.2f);
        PressAction();
        ReleaseAction();
        Engine.Run(0.2f);
        Assert.False(balloon.tied);
        Assert.False(GameObject.Find("Rope").GetComponent<RopeBalloon>().enabled);
        Assert.True(GameObject.Find("Rope").GetComponent<RopeBalloon>().flightSong.isPlaying);

        // Moving the player onto the balloon at x 0 lets the next press board it. The player then
        // becomes its child and loses both its collider and the normal movement flag.
        ply.transform.position = Vector3.zero;
        Engine.Run(0.2f);
        PressAction();
        ReleaseAction();
        Engine.Run(0.2f);
        Assert.True(balloon.driving);
        Assert.Same(balloon.transform, ply.transform.parent);
        Assert.False(ply.GetComponent<BoxCollider2D>().enabled);
        Assert.False(PlayerBehaviour.canPlyMove);

        // Holding jump for one second is expected to lift balloon and rider above y 2 from a start
        // at 0. After that, one second of full right axis should move the balloon more than 1.5
        // units and tilt it past 5 degrees.
        PressJump();
        Engine.Run(1f);
        Assert.True(balloon.transform.position.y > 2f, "balloon at " + balloon.transform.position.y);
        Assert.True(ply.transform.position.y > 2f);
        float x = balloon.transform.position.x;
        Mobile_AxisController.xAxis = 1f;
        Engine.Run(1f);
        Assert.True(balloon.transform.position.x - x > 1.5f);
        Assert.True(balloon.transform.eulerAngles.z > 5f);

        // A held action press fills the release bar. After 0.5 s its x scale should be 0.5 / 3,
        // about 0.167. Releasing after about one second held drops the player, restores its
        // collider and physics, and empties the bar.
        PressAction();
        Engine.Run(0.5f);
        Assert.True(balloon.driving);
        Near(0.5f / 3f, balloon.GetComponentInChildren<Mobile_BalloonReleaseBar>().transform.localScale.x);
        Engine.Run(0.5f);
        ReleaseAction();
        Engine.Run(0.1f);
        Assert.False(balloon.driving);
        Assert.Null(ply.transform.parent);
        Assert.True(ply.GetComponent<BoxCollider2D>().enabled);
        Assert.False(ply.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(0f, balloon.GetComponentInChildren<Mobile_BalloonReleaseBar>().transform.localScale.x);
        Assert.Empty(Engine.exceptions);

        // The player dies: the balloon's one-second death sound plays once.
        balloon.destroyBalloon.clip = new AudioClip();
        PlayerBehaviour.dead = true;
        // 1.5 s outlasts a single play of the sound, so isPlaying would only still be true if the
        // sound had been started again.
        Engine.Run(1.5f);
        Assert.False(balloon.destroyBalloon.isPlaying);
    }

    [Fact]
    public void BalloonFlyingThroughACheckpointAndIntoAHazardDiesAndTheLevelReloads()
    {
        // Scene 6 is loaded first, so the reload after death adds the same scene name a second
        // time, as the final assertion expects.
        Engine.LoadScene(6);
        AirBalloonControls.canMove = false;
        Mobile_AxisController.xAxis = 0f;
        // Cleared here so that the later value of 1 can only come from crossing the checkpoint at
        // x 6.
        PlayerPrefs.SetFloat("BalloonListensCheckpoints", 0f);
        GameObject ply = null, on = null, off = null;
        AirBalloonControls balloon = null;
        AudioSource song = null;
        Engine.Build(() =>
        {
            ply = Player(0f, 0f);
            balloon = Balloon(0f, ply);
            balloon.transform.position = new Vector3(0f, 0f, 0f);
            song = Obj("FlightSong").AddComponent<AudioSource>();
            // A 100-second clip keeps the song playing through the whole flight once the
            // checkpoint starts it.
            song.clip = new AudioClip { length = 100f };
            Add<AirBallonCheckpoint>(Zone(Obj("BalloonCheckpoint", 6f, 0f), 1f, 10f), c => c.flightSong = song);
            on = Obj("On");
            on.SetActive(false);
            off = Obj("Off");
            Add<BehavioursTurnOnOff>(Zone(Obj("TurnOnOff", 10f, 0f), 1f, 10f), b => { b.turnOn = new[] { on }; b.turnOff = new[] { off }; });
            Zone(Obj("Spikes", 16f, 0f), 1f, 10f).AddComponent<DeathTouch>();
        });
        Engine.Run(0.2f);
        // This balloon has no rope, so it is untied directly before boarding.
        balloon.tied = false;
        PressAction();
        ReleaseAction();
        Mobile_AxisController.xAxis = 1f;
        // 5.5 s of full right axis is expected to pass the checkpoint at x 6 and the switch zone
        // at x 10 without reaching the spikes at x 16. The next 3 s reach the spikes.
        Engine.Run(5.5f);
        Assert.Equal(1f, PlayerPrefs.GetFloat("BalloonListensCheckpoints"));
        Assert.True(song.isPlaying);
        Assert.True(on.activeSelf);
        Assert.False(off.activeSelf);
        Engine.Run(3f);
        Assert.Equal("death", balloon.basket.GetComponent<GAF.Core.GAFBakedMovieClip>().currentSequence.name);
        // Unity's == reports a destroyed object as null, so this passes whether the icon was
        // destroyed or the field was cleared.
        Assert.True(balloon.useIcon == null);
        Assert.False(CameraFollowPlayer.followPlayerStatic);
        Assert.Empty(Engine.exceptions);
        // The level reload is expected within three more seconds.
        Engine.Run(3f);
        Assert.Equal(new[] { "ACT II - Level I", "ACT II - Level I" }, Engine.loadedScenes);
    }
}
