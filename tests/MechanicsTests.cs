/*
 * Builds level mechanics from small parts and runs each from its start. Obj, Add, Zone and Body
 * put together plain objects, while Player, Box, Lever and GroundButton add the components the
 * mechanics react to; the class is partial, so the other mechanics test files share these
 * builders. PressAction builds one on-screen action button the first time a test needs it, then
 * calls its pressed handler. Each test moves the player by setting its transform, runs Engine for
 * fixed spans, then checks positions with Near, static flags and Engine.exceptions.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The level mechanics, each run from its start: a "Player"-tagged body entering a trigger, the action
// button pressed through Button_Action as the UI raises it, a lever pulled, a box set on a button.
public partial class MechanicsTests : TestWorld
{
    /// <summary>
    /// Built on the first PressAction; xUnit creates a new instance for each test, so each test
    /// gets its own button.
    /// </summary>
    Button_Action action;

    public MechanicsTests()
    {
        // The flag is static, so each test sets it again instead of inheriting a value left by an
        // earlier test.
        PlayerBehaviour.canPlyMove = true;
    }

    static GameObject Obj(string name, float x = 0f, float y = 0f, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        // The position is set after SetParent, so x and y are world coordinates even for a child.
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static GameObject Zone(GameObject go, float w = 1f, float h = 1f)
    {
        BoxCollider2D c = go.AddComponent<BoxCollider2D>();
        c.isTrigger = true;
        c.size = new Vector2(w, h);
        return go;
    }

    static GameObject Body(GameObject go, float gravity = 0f, bool kinematic = false)
    {
        Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
        rb.gravityScale = gravity;
        rb.isKinematic = kinematic;
        return go;
    }

    // The minimal player; PlayerBehaviour (with what its Start and Die read) only for the scripts that read it.
    static GameObject Player(float x, float y, bool behaviour = false, float gravity = 0f)
    {
        // Gravity defaults to 0, so the player stays where a test puts it unless the test asks for
        // gravity.
        GameObject ply = Body(Obj("Player", x, y), gravity);
        ply.tag = "Player";
        ply.AddComponent<BoxCollider2D>();
        if (behaviour)
        {
            ply.AddComponent<Animator>();
            ply.AddComponent<AudioSource>();
            ply.AddComponent<SpriteRenderer>();
            Obj("Flare", x, y, ply.transform).AddComponent<LensFlare>();
            // The ParticleSystem sits on the player itself and is handed over as its death
            // particles.
            ply.AddComponent<PlayerBehaviour>().deathParticles = ply.AddComponent<ParticleSystem>();
        }
        return ply;
    }

    static GameObject Box(float x, float y, float gravity = 0f)
    {
        GameObject box = Body(Obj("Box", x, y), gravity);
        box.tag = "Box";
        box.layer = LayerMask.NameToLayer("Box");
        box.AddComponent<BoxCollider2D>();
        return box;
    }

    static SwitchActivator Lever(float x, float y)
    {
        // A 2x2 trigger, so the player must be within one unit of the lever's centre on each axis.
        GameObject lever = Zone(Obj("Lever", x, y), 2f, 2f);
        SwitchActivator swa = lever.AddComponent<SwitchActivator>();
        swa.handle = Obj("Handle", x, y, lever.transform).transform;
        // leverOn and leverOff are two separate AudioSources on the same object.
        swa.leverOn = lever.AddComponent<AudioSource>();
        swa.leverOff = lever.AddComponent<AudioSource>();
        return swa;
    }

    static PushGroundButton GroundButton(float x, float y)
    {
        // A 1x0.5 trigger spanning y -0.25 to 0.25; a body at y=0.5 with a 1x1 collider reaches
        // down to 0 and overlaps it.
        GameObject button = Zone(Obj("GroundButton", x, y), 1f, 0.5f);
        button.AddComponent<SpriteRenderer>();
        button.AddComponent<AudioSource>();
        return button.AddComponent<PushGroundButton>();
    }

    // The on-screen action button, pressed and let go as its UI event handlers are called.
    void PressAction()
    {
        // The button is built in its own Build during the test, after the scene is already
        // running.
        if (action == null)
            Engine.Build(() =>
            {
                GameObject b = Scenes.Ui("Action", null, 1800f, 200f, 150f, 150f);
                b.AddComponent<Image>();
                action = b.AddComponent<Button_Action>();
            });
        action.OnButtonPressed();
    }

    /// <summary>
    /// Lets go of the button through the pointer-exit handler, with an empty event.
    /// </summary>
    void ReleaseAction() { action.OnPointerExit(new PointerEventData()); }

    static void Near(float expected, float actual, float tolerance = 0.05f)
    {
        // With the default tolerance of 0.05, Near(3f, 2.97f) passes and Near(3f, 2.9f) fails, and
        // the message shows both values.
        Assert.True(Math.Abs(expected - actual) <= tolerance, "expected " + expected + ", was " + actual);
    }

    // ---- levers and buttons ----

    [Fact]
    public void LeverPulledWithTheActionButtonDrivesItsDoorsGatesAndPlatforms()
    {
        SwitchActivator swa = null;
        GameObject ply = null, door = null, follower = null, bridge = null, gate = null, wall = null, black = null, white = null;
        ConstantlyRotate cog = null;
        PlatformTweener platform = null;
        Engine.Build(() =>
        {
            swa = Lever(0f, 0f);
            door = Obj("Door", 5f, 0f);
            // The door is expected to rise 3 at speed 10 while the lever is on and to sink back
            // when it is off.
            Add<ButtonDoor>(door, d => { d.noNeedForButton = true; d.swa = swa; d.offset = new Vector3(0f, 3f, 0f); d.upSpeed = d.downSpeed = 10f; });
            follower = Obj("Door2", 8f, 0f);
            // Wait times of 100 s keep this door from returning on its own during the test, so
            // only the lever, through ButtonDoorOnSwitch, moves it down 2 and back.
            Add<ButtonDoor>(follower, d => { d.noNeedForButton = true; d.offset = new Vector3(0f, -2f, 0f); d.upSpeed = d.downSpeed = 10f; d.toEndWaitTime = d.toStartWaitTime = 100f; });
            Add<ButtonDoorOnSwitch>(follower, s => s.swa = swa);
            bridge = Obj("Bridge", 10f, 0f);
            Add<DropOnSwitch>(bridge, s => s.lever = swa);
            gate = Obj("Gate", 12f, 0f);
            gate.AddComponent<SpriteRenderer>();
            gate.AddComponent<BoxCollider2D>();
            Add<JapaneseGate>(gate, g => { g.swa = swa; g.speed = 5f; });
            wall = Obj("Wall", 14f, 0f);
            Add<MoveOnSwitch>(wall, m => { m.trueSwitch = swa.gameObject; m.trueOffset = new Vector3(0f, 4f, 0f); m.moveTime = 1f; });
            black = Obj("BlackPortal", 16f, 0f);
            white = Obj("WhitePortal", 17f, 0f);
            // The portal switcher sits on the lever's own object: on hides the black portal and
            // shows the white one, and off does the reverse.
            Add<pzl2_blackAndWhitePortal>(swa.gameObject, p => { p.blackPortal = black; p.whitePortal = white; });
            cog = Add<ConstantlyRotate>(Obj("Cog", 18f, 0f), c => c.speed = 90f);
            // The platform is disabled until ActivateOnSwitch turns it on, and a delayTwo of 10 s
            // keeps its return from showing within the test.
            platform = Add<PlatformTweener>(Obj("Platform", 20f, 0f), p => { p.shouldMove = true; p.offset = new Vector3(0f, 2f, 0f); p.timeOne = p.timeTwo = 1f; p.delayTwo = 10f; p.enabled = false; });
            Add<ActivateOnSwitch>(Obj("Activator"), a => { a.swa = swa; a.rotate = cog; a.platformTween = platform; });
            // The player starts at y=5, outside the lever's 2x2 zone, so the first press is
            // expected to do nothing.
            ply = Player(0f, 5f);
        });
        Engine.Run(0.2f);
        PressAction();
        Engine.Run(0.2f);
        Assert.False(swa.activated);

        ply.transform.position = Vector3.zero;
        Engine.Run(0.1f);
        PressAction();
        Engine.Run(2f);
        Assert.True(swa.activated);
        Near(3f, door.transform.position.y);
        Near(-2f, follower.transform.position.y);
        Assert.False(bridge.activeSelf);
        Assert.False(gate.GetComponent<BoxCollider2D>().enabled);
        Assert.True(gate.GetComponent<SpriteRenderer>().color.a < 0.1f);
        Near(4f, wall.transform.position.y);
        Assert.False(black.activeSelf);
        Assert.True(white.activeSelf);
        Assert.True(cog.enabled);
        Near(2f, platform.transform.position.y);
        // The handle is expected to swing to about 0.7 along local x when the lever is pulled.
        Near(0.7f, swa.handle.localPosition.x, 0.1f);

        PressAction();
        Engine.Run(2f);
        Assert.False(swa.activated);
        Near(0f, door.transform.position.y);
        Near(0f, follower.transform.position.y);
        Assert.True(gate.GetComponent<BoxCollider2D>().enabled);
        Assert.True(black.activeSelf);
        Assert.False(white.activeSelf);
        Assert.False(cog.enabled);
        // Switching off disables the platform in place, which is why the third press lifts it from
        // y=2 to y=4.
        Assert.False(platform.enabled);

        PressAction();
        Engine.Run(1.5f);
        Near(4f, platform.transform.position.y);
        Assert.Empty(Engine.exceptions);
    }

    [Theory]
    [InlineData(false, false, true)]
    [InlineData(true, false, false)]
    [InlineData(false, true, false)]
    public void LeverIsLockedByOneTimeUseOrACarriedObject(bool oneTime, bool carrying, bool flipsBack)
    {
        // A plain lever flips back on the second press, a one-time lever stays on, and a carried
        // object blocks the second press, so that lever stays on too.
        SwitchActivator swa = null;
        Engine.Build(() =>
        {
            swa = Lever(0f, 0f);
            swa.oneTimeLever = oneTime;
            Player(0f, 0f);
        });
        Engine.Run(0.1f);
        PressAction();
        Engine.Run(0.1f);
        // The static flag is set between the two presses, so only the second press sees a carried
        // object.
        PlayerBehaviour.pickedUpObject = carrying;
        PressAction();
        Engine.Run(0.1f);
        Assert.Equal(!flipsBack, swa.activated);
    }

    [Fact]
    public void TimedLeverSwitchesItselfOffAndItsDoorCloses()
    {
        SwitchActivator swa = null;
        GameObject door = null;
        Engine.Build(() =>
        {
            swa = Lever(0f, 0f);
            // finishTime is 2 s, with a looping clip so that isPlaying can be read after the timer
            // is stopped.
            Add<SwitchOnTimer>(swa.gameObject, t => { t.finishTime = 2f; t.timerAudio = swa.gameObject.AddComponent<AudioSource>(); t.timerAudio.clip = new AudioClip(); t.timerAudio.loop = true; });
            door = Obj("Door", 5f, 0f);
            Add<ButtonDoor>(door, d => { d.noNeedForButton = true; d.swa = swa; d.offset = new Vector3(0f, 3f, 0f); d.upSpeed = d.downSpeed = 10f; });
            Player(0f, 0f);
        });
        Engine.Run(0.1f);
        PressAction();
        Engine.Run(1.5f);
        Assert.True(swa.activated);
        Near(3f, door.transform.position.y);
        // By 3.6 s the 2 s timer has switched the lever off and the door is back at 0.
        Engine.Run(2f);
        Assert.False(swa.activated);
        Near(0f, door.transform.position.y);
        // The lever goes on, then off a second later; the looping timer sound is expected to stop,
        // and a third press turns the lever on again.
        PressAction();
        Engine.Run(1f);
        PressAction();
        Engine.Run(0.1f);
        Assert.False(swa.GetComponent<SwitchOnTimer>().timerAudio.isPlaying);
        PressAction();
        Engine.Run(1.5f);
        Assert.True(swa.activated);
    }

    [Fact]
    public void SpringLeverPushesTheBoatOncePerPullAndSpringsBack()
    {
        SwitchToggler swt = null;
        GameObject boat = null;
        Engine.Build(() =>
        {
            GameObject lever = Zone(Obj("Toggler", 0f, 0f), 2f, 2f);
            swt = Add<SwitchToggler>(lever, s => { s.handle = Obj("Handle", 0f, 0f, lever.transform).transform; s.leverOn = lever.AddComponent<AudioSource>(); s.leverOff = lever.AddComponent<AudioSource>(); });
            boat = Body(Obj("Boat", 10f, 0f));
            // Each pull adds 2 units of velocity along x, so the boat reads 2 after one pull and 4
            // after two; it is gravity-free, with nothing else pushing it.
            Add<RowingBoat>(boat, r => { r.swt = swt; r.force = new Vector2(2f, 0f); });
            Player(0f, 0f);
        });
        Engine.Run(0.1f);
        PressAction();
        Engine.Run(0.5f);
        Assert.True(swt.activated);
        Near(2f, boat.GetComponent<Rigidbody2D>().velocity.x);
        // Within 1 s the toggler is expected to spring back off by itself.
        Engine.Run(1f);
        Assert.False(swt.activated);
        PressAction();
        Engine.Run(0.2f);
        Near(4f, boat.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void BoxOnTheGroundButtonOpensItsDoorGateAndDoorwayUntilItIsTakenAway()
    {
        PushGroundButton button = null;
        GameObject door = null, gate = null, box = null;
        EdgeCollider2D doorway = null;
        Engine.Build(() =>
        {
            button = GroundButton(0f, 0f);
            door = Obj("Door", 5f, 0f);
            Add<ButtonDoor>(door, d => { d.groundSwitch = button.gameObject; d.offset = new Vector3(0f, 3f, 0f); d.upSpeed = d.downSpeed = 10f; });
            gate = Obj("Gate", 8f, 0f);
            gate.AddComponent<SpriteRenderer>();
            gate.AddComponent<BoxCollider2D>();
            Add<JapaneseGate>(gate, g => { g.activator = button.gameObject; g.speed = 5f; });
            GameObject secret = Obj("SecretDoorway", 10f, 0f);
            doorway = secret.AddComponent<EdgeCollider2D>();
            Add<ACTIISecretRoomDoorway>(secret, s => s.pressurePad = button);
            // The box starts at y=3, well above the button's trigger, so the button is not pushed
            // until the box is moved down.
            box = Box(0f, 3f);
        });
        Engine.Run(0.5f);
        Assert.False(button.pushed);
        // At y=0.5 the box's 1x1 collider reaches down to y=0 and overlaps the trigger.
        box.transform.position = new Vector3(0f, 0.5f, 0f);
        Engine.Run(2f);
        Assert.True(button.pushed);
        Near(3f, door.transform.position.y);
        Assert.False(gate.GetComponent<BoxCollider2D>().enabled);
        Assert.False(doorway.enabled);

        // Lifting the box away is expected to undo all three: the door goes down, the gate is
        // solid again and the doorway collider comes back.
        box.transform.position = new Vector3(0f, 5f, 0f);
        Engine.Run(2f);
        Assert.False(button.pushed);
        Near(0f, door.transform.position.y);
        Assert.True(gate.GetComponent<BoxCollider2D>().enabled);
        Assert.True(doorway.enabled);
        Assert.Empty(Engine.exceptions);
    }

    [Theory]
    [InlineData("Player", "Default", false, true)]
    [InlineData("Untagged", "IgnoreCollision", false, false)]
    [InlineData("Untagged", "Animals", false, false)]
    [InlineData("Fluffball", "Default", false, false)]
    [InlineData("Untagged", "Default", true, false)]
    public void GroundButtonIsPushedOnlyBySolidBodiesOutsideTheIgnoredLayers(string tag, string layer, bool trigger, bool pushed)
    {
        // Only the Player row pushes the button; the IgnoreCollision or Animals layer, the
        // Fluffball tag, or a trigger collider each leave the button up.
        PushGroundButton button = null;
        Engine.Build(() =>
        {
            button = GroundButton(0f, 0f);
            // The 1x1 body at y=0.5 overlaps the button's trigger from the start.
            GameObject body = Body(Obj("Body", 0f, 0.5f));
            body.tag = tag;
            body.layer = LayerMask.NameToLayer(layer);
            body.AddComponent<BoxCollider2D>().isTrigger = trigger;
        });
        Engine.Run(0.3f);
        Assert.Equal(pushed, button.pushed);
    }

    [Fact]
    public void EnteringTheTriggerStartsItsPlatformsAndSpinners()
    {
        PlatformTweener platform = null;
        ConstantlyRotate cog = null;
        GameObject ply = null;
        Engine.Build(() =>
        {
            // The platform is disabled, with an offset of 3 along x over 1 s, so once the trigger
            // enables it, it is expected at x=13.
            platform = Add<PlatformTweener>(Obj("Platform", 10f, 0f), p => { p.shouldMove = true; p.offset = new Vector3(3f, 0f, 0f); p.timeOne = 1f; p.delayTwo = 10f; p.enabled = false; });
            cog = Add<ConstantlyRotate>(Obj("Cog", 12f, 0f), c => { c.speed = 90f; c.enabled = false; });
            Add<ActivateOnTrigger>(Zone(Obj("Trigger", 0f, 0f), 2f, 2f), a => { a.pt = platform; a.cr = new[] { cog }; });
            // The player starts above the 2x2 trigger, so nothing starts until it is moved to the
            // origin.
            ply = Player(0f, 5f);
        });
        Engine.Run(0.5f);
        Assert.False(platform.enabled);
        ply.transform.position = Vector3.zero;
        Engine.Run(1.5f);
        Assert.True(platform.enabled);
        Near(13f, platform.transform.position.x);
        Assert.True(cog.enabled);
        // At speed 90, the cog is expected to have turned away from zero within 1.5 s.
        Assert.NotEqual(0f, cog.transform.eulerAngles.z);
    }

    [Fact]
    public void LeverOpensTheLanternDoorOnceAndTheMechanismGoesAwayAfterItsSound()
    {
        SwitchActivator swa = null;
        GameObject door = null, mechanism = null;
        Engine.Build(() =>
        {
            swa = Lever(0f, 0f);
            door = Obj("Door", 5f, 0f);
            mechanism = Obj("DoorAndLanterns", 5f, 0f);
            // The 3.5 s clip outlasts the first 3 s run, and the mechanism is expected to be there
            // until after that.
            mechanism.AddComponent<AudioSource>().clip = new AudioClip { length = 3.5f };
            Add<DoorAndLanterns>(mechanism, d => { d.door = door; d.switchMechanic = swa.gameObject; d.time = 2f; });
            Player(0f, 0f);
        });
        Engine.Run(0.1f);
        PressAction();
        Engine.Run(3f);
        // The door is expected at y=1.2, within 0.01, and to stay there after the lever is pulled
        // twice more.
        Near(1.2f, door.transform.position.y, 0.01f);
        Assert.True(mechanism != null);
        PressAction();
        PressAction();
        Engine.Run(1f);
        Assert.True(mechanism == null);
        Near(1.2f, door.transform.position.y, 0.01f);
    }

    [Fact]
    public void PlatformRisesOnItsLeverArmingItsSpikesAndTheResetZoneSendsItDown()
    {
        SwitchActivator swa = null;
        UpPlatform up = null;
        GameObject spikes = null, ply = null;
        Engine.Build(() =>
        {
            swa = Lever(0f, 0f);
            GameObject platform = Body(Obj("UpPlatform", 10f, 0f), 0f, true);
            platform.AddComponent<BoxCollider2D>();
            spikes = Obj("DeathTouch", 10f, 3f);
            // A speed of 2 and howHigh of 3 fit a rise of about 1.5 s, inside the 2 s run.
            up = Add<UpPlatform>(platform, u => { u.swa = swa; u.speed = 2f; u.howHigh = 3f; });
            Add<pzl1_activateDeathTouch>(platform, d => d.deathTouch = spikes);
            // The reset zone at x=-10 is expected to switch the lever off, disarm the spikes and
            // bring the platform back to y=0.
            Add<ResetPlatformUp>(Zone(Obj("ResetZone", -10f, 0f), 2f, 2f), r => r.platform = platform);
            ply = Player(0f, 0f);
        });
        Engine.Run(0.1f);
        PressAction();
        Engine.Run(2f);
        Assert.True(up.reachedTop);
        Assert.True(spikes.activeSelf);
        Near(3f, up.transform.position.y, 0.1f);

        ply.transform.position = new Vector3(-10f, 0f, 0f);
        Engine.Run(2f);
        Assert.False(swa.activated);
        Assert.False(spikes.activeSelf);
        Near(0f, up.transform.position.y, 0.1f);
    }

    [Fact]
    public void PassingTheFakeSwitchRaisesTheElevatorForGood()
    {
        WoodenElevatorUpdated weu = null;
        Engine.Build(() =>
        {
            GameObject elevator = Obj("WoodenElevator", 10f, 0f);
            elevator.AddComponent<AudioSource>();
            Add<ConstantlyRotate>(Obj("Cog", 10f, 0f, elevator.transform));
            // The lever at x=20 is out of the player's reach, so only the AfterFakeSwitch zone is
            // expected to lift the elevator.
            weu = Add<WoodenElevatorUpdated>(elevator, w => { w.offset = new Vector3(0f, 5f, 0f); w.swa = Lever(20f, 0f); });
            Add<pzl2_afterFakeSwitch>(Zone(Obj("AfterFakeSwitch", 0f, 0f), 2f, 2f), f => f.woodenElevetaor = elevator);
            Player(0f, 0f);
        });
        Engine.Run(0.5f);
        // Within half a second the elevator is at y=5, to 0.001, with its component disabled and
        // PomeriMovingWall saved as 1.
        Near(5f, weu.transform.position.y, 0.001f);
        Assert.False(weu.enabled);
        Assert.Equal(1f, PlayerPrefs.GetFloat("PomeriMovingWall"));
    }

    [Fact]
    public void ZonesTheyEnterSwitchOffTheRobotTalkAndTheJumpAndGlide()
    {
        GameObject robot = null, sc = null, ply = null;
        Engine.Build(() =>
        {
            robot = Obj("RobotTalk");
            sc = Obj("SC");
            Add<pzl2_specialRobotCheckpoint>(Zone(Obj("RobotCheckpoint", 0f, 1f)), c => { c.robotTalk = robot; c.sc = sc; });
            // The zone is built before the player, so its updates come first.
            Add<DisableJumpAndGlide>(Zone(Obj("NoJump", 10f, 1f)));
            PlayerWorld.Ground(0f, 0f, 40f);
            ply = PlayerWorld.Player(new Vector3(0f, PlayerWorld.FeetBelowPivot, 0f));
        });
        Engine.Run(0.1f);
        // Both objects are switched off within the first 0.1 s, while jumping is still allowed
        // outside the NoJump zone.
        Assert.False(robot.activeSelf);
        Assert.False(sc.activeSelf);
        Assert.True(PlayerBehaviour.canJump);
        // The player is moved into the NoJump zone at x=10; the jump press is then expected to
        // leave its feet height unchanged and gliding off.
        ply.transform.position = new Vector3(10f, PlayerWorld.FeetBelowPivot, 0f);
        Engine.Run(0.1f);
        PlayerWorld.Control<Mobile_JumpInput>().PressedHalfTheScreen();
        Engine.Run(0.5f);
        Near(PlayerWorld.FeetBelowPivot, ply.transform.position.y, 0.01f);
        Assert.False(PlayerBehaviour.canGlide);
    }

    [Fact]
    public void SkipAreaFadesOutMovesThePlayerOnAndGoesAway()
    {
        GameObject ply = null, skip = null;
        Image fade = null;
        Engine.Build(() =>
        {
            fade = Scenes.Ui("BlackFade", null, 960f, 540f, 1920f, 1080f).AddComponent<Image>();
            fade.color = new Color(1f, 1f, 1f, 0f);
            skip = Zone(Obj("SkipArea", 0f, 0f));
            Add<SkipArea>(skip, s => { s.canvasBlackFade = fade.gameObject; s.targetPosition = new Vector3(50f, 2f, 0f); });
            ply = Player(0f, 0f);
        });
        // Expected timeline: dark by 1.4 s with the player still at 0, moved to x=50 by 1.6 s, and
        // by 3.1 s the area gone and the fade mostly clear.
        Engine.Run(1.4f);
        Assert.True(fade.color.a > 0.9f);
        Near(0f, ply.transform.position.x);
        Engine.Run(0.2f);
        Near(50f, ply.transform.position.x);
        Engine.Run(1.5f);
        Assert.True(skip == null);
        Assert.True(fade.color.a < 0.3f);
    }

    [Fact]
    public void LeavingTheDoorwayOpensItsDoorsAndTheDoorIsRemoved()
    {
        GameObject doors = null, ply = null;
        BoxCollider2D left = null, right = null;
        Engine.Build(() =>
        {
            doors = Obj("Doors", 0f, 0f);
            doors.AddComponent<Animator>();
            left = doors.AddComponent<BoxCollider2D>();
            right = doors.AddComponent<BoxCollider2D>();
            Add<DestroyColliders>(Zone(Obj("Doorway", 0f, 0f, doors.transform), 2f, 2f), d => { d.leftDoor = left; d.rightDoor = right; });
            ply = Player(0f, 0f);
        });
        Engine.Run(0.2f);
        Assert.True(left.enabled);
        // Leaving the doorway disables both colliders at once; closeDoor is expected 1.5 s later
        // and the doors destroyed within 4 s more.
        ply.transform.position = new Vector3(5f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.False(left.enabled || right.enabled);
        Engine.Run(1.5f);
        Assert.True(doors.GetComponent<Animator>().GetBool("closeDoor"));
        Engine.Run(4f);
        Assert.True(doors == null);
    }

    // ---- colour puzzle ----

    static readonly Color Red = new Color(1f, 0f, 0f, 1f), Blue = new Color(0f, 0f, 1f, 1f), Yellow = new Color(1f, 1f, 0f, 1f);

    [Theory]
    [InlineData("RBBYRY", true)]
    [InlineData("BRYBYR", true)]
    [InlineData("RBBYYR", true)]
    [InlineData("RRBYRY", false)]
    [InlineData("RBYYRY", false)]
    public void SteppingOnTheColourSwitchesMixesTheBallsAndTheRightMixesOpenTheDoor(string steps, bool opens)
    {
        ColorBallsListener.finished = 3; // as a puzzle solved before a reload leaves it
        GameObject ply = null, door = null;
        ColorBallBehaviour[] balls = new ColorBallBehaviour[6];
        ColorPuzzleCompleted completed = null;
        Engine.Build(() =>
        {
            GameObject listener = Obj("ColorBalls");
            listener.AddComponent<ColorBallsListener>();
            // Six balls with indexes 1 to 6, paired below as 1-2 purple, 3-4 green and 5-6 orange.
            for (int i = 0; i < 6; i++)
            {
                int index = i + 1;
                GameObject ball = Obj("Ball" + index, i, 10f);
                ball.AddComponent<SpriteRenderer>();
                balls[i] = Add<ColorBallBehaviour>(ball, b => b.index = index);
            }
            Add<ColorPuzzleChecker>(Obj("Purple", 0f, 0f, listener.transform), c => { c.purple = true; c.colorBallOne = balls[0]; c.colorBallTwo = balls[1]; });
            Add<ColorPuzzleChecker>(Obj("Green", 0f, 0f, listener.transform), c => { c.green = true; c.colorBallOne = balls[2]; c.colorBallTwo = balls[3]; });
            Add<ColorPuzzleChecker>(Obj("Orange", 0f, 0f, listener.transform), c => { c.orange = true; c.colorBallOne = balls[4]; c.colorBallTwo = balls[5]; });
            // Red at x=-5, blue at 0 and yellow at 5, each a ground button with its colour
            // overridden.
            foreach (var (x, color) in new[] { (-5f, Red), (0f, Blue), (5f, Yellow) })
            {
                PushGroundButton button = GroundButton(x, 0f);
                button.overrideColor = color;
                button.gameObject.AddComponent<ColorButtonSwitch>();
            }
            completed = Obj("Completed").AddComponent<ColorPuzzleCompleted>();
            Obj("Light", 0f, 0f, completed.transform).AddComponent<SpriteRenderer>();
            door = Obj("ColorDoor", 20f, 0f);
            Add<ColorPuzzleDoor>(door, d => { d.cpc = completed; d.yOffset = 3f; });
            ply = Player(0f, 5f);
        });
        Engine.Run(0.1f);
        // Each step stands on a button for 0.2 s and then steps off for 0.2 s, so every letter is
        // a separate press, in order.
        foreach (char step in steps)
        {
            ply.transform.position = new Vector3(step == 'R' ? -5f : step == 'B' ? 0f : 5f, 0.5f, 0f);
            Engine.Run(0.2f);
            ply.transform.position = new Vector3(0f, 5f, 0f);
            Engine.Run(0.2f);
        }
        // In the first row, RBBYRY gives the pairs RB, BY and RY, mixing purple, green and orange,
        // so the door opens. BRYBYR shows that the order within a pair does not matter. RRBYRY
        // fails at the first pair and RBYYRY at the second.
        Engine.Run(3f);
        Assert.Equal(opens, completed.completedPuzzle);
        Near(opens ? 3f : 0f, door.transform.position.y);
        if (opens)
        {
            // The last ball takes the colour of the sixth step.
            Assert.Equal(steps[5] == 'R' ? Red : Yellow, balls[5].paintedColor);
            Assert.Equal(Color.green, completed.GetComponentInChildren<SpriteRenderer>().color);
            // A red press after completion is still expected to paint ball 1.
            ply.transform.position = new Vector3(-5f, 0.5f, 0f);
            Engine.Run(1f);
            Assert.NotEqual(Color.white, balls[0].paintedColor);
        }
        else
        {
            // A wrong mix is expected to reset the count and leave every ball white.
            Assert.Equal(0, ColorBallsListener.times);
            Assert.All(balls, b => Assert.Equal(Color.white, b.GetComponent<SpriteRenderer>().color));
        }
        Assert.Empty(Engine.exceptions);
    }

    // ---- combo puzzle ----

    [Theory]
    [InlineData("ABC", true)]
    [InlineData("ACB", false)]
    [InlineData("ACABC", true)]
    public void SwitchesPressedInTheDesiredOrderOpenTheDoorAndAWrongOrderResets(string steps, bool opens)
    {
        GameObject ply = null, door = null, box = null;
        ComboPuzzleController controller = null;
        Engine.Build(() =>
        {
            GameObject puzzle = Obj("ComboPuzzle");
            puzzle.AddComponent<AudioSource>();
            door = Obj("ComboDoor", 20f, 0f);
            GameObject lamp = Obj("Lamp", 15f, 3f);
            lamp.AddComponent<SpriteRenderer>();
            box = Box(25f, 0f);
            box.AddComponent<SpriteRenderer>();
            box.AddComponent<PickableObject>();
            controller = Add<ComboPuzzleController>(puzzle, c => { c.desiredCombo = "ABC"; c.lamp = lamp; c.door = door; c.boxDestroy = box; });
            for (int i = 0; i < 3; i++)
            {
                // Switches A, B and C sit at x 0, 5 and 10, as children of the puzzle object.
                GameObject sw = Zone(Obj("Switch" + (char)('A' + i), i * 5f, 0f, puzzle.transform));
                sw.AddComponent<SpriteRenderer>().color = Blue;
                sw.AddComponent<AudioSource>();
                Add<ComboPuzzleSwitches>(sw, c => { c.comboAdd = (char)('A' + i); c.puzzleController = puzzle; });
            }
            ply = Player(0f, 5f);
        });
        Engine.Run(0.1f);
        foreach (char step in steps)
        {
            ply.transform.position = new Vector3((step - 'A') * 5f, 0f, 0f);
            Engine.Run(0.2f);
            ply.transform.position = new Vector3(0f, 5f, 0f);
            Engine.Run(0.2f);
        }
        // In ACABC, A then C breaks the order and resets it, and the A, B, C that follow match.
        Engine.Run(5f);
        Color lamp = controller.lamp.GetComponent<SpriteRenderer>().color;
        Near(opens ? 1f : 0f, door.transform.position.y);
        Assert.Equal(opens ? Color.green : Color.red, lamp);
        // Success is expected to destroy the box named in boxDestroy and turn the lamp green;
        // failure leaves the lamp red.
        Assert.Equal(opens, box == null);
        if (!opens)
        {
            // A wrong order is expected to empty the static combo string and stop every switch's
            // colour lerp.
            Assert.Equal("", ComboPuzzleController.comboString);
            Assert.All(controller.GetComponentsInChildren<ComboPuzzleSwitches>(), c => Assert.False(c.lerpColor));
        }
        Assert.Empty(Engine.exceptions);
    }

    // ---- lasers ----

    static LaserController Turret(float x)
    {
        GameObject turret = Obj("Laser", x, 0f);
        GameObject body = Obj("Body", x, 0f, turret.transform);
        body.AddComponent<SpriteRenderer>();
        GameObject beam = Obj("Beam", x, 0f, body.transform);
        beam.AddComponent<SpriteRenderer>();
        // A y scale of 6 is the beam's full length, and 0 means the beam is off.
        beam.transform.localScale = new Vector3(1f, 6f, 1f);
        Obj("Ball", x, 0f, body.transform).AddComponent<SpriteRenderer>();
        return Add<LaserController>(turret, l => l.duration = 0.5f);
    }

    [Fact]
    public void TurretsFireInSequenceEachForItsDurationAndTheSequenceWraps()
    {
        LaserController[] lasers = null;
        Engine.Build(() =>
        {
            lasers = new[] { Turret(0f), Turret(5f) };
            Add<SequenceLasers>(Obj("Sequence"), s => { s.lasers = lasers; s.delayBetween = 1f; });
        });
        // The turret's first child is Body, and Body's first child is Beam.
        float Beam(int i) => lasers[i].transform.GetChild(0).GetChild(0).localScale.y;
        Engine.Run(0.5f);
        // After the first turret is turned off and on again, its beam is expected to read 0.
        lasers[0].gameObject.SetActive(false);
        lasers[0].gameObject.SetActive(true);
        Assert.Equal(0f, Beam(0));
        // With a duration of 0.5 and delayBetween of 1, turret 0 fires at 1.3 s, turret 1 at 2.3 s
        // and turret 0 again at 3.3 s, so the two-turret sequence wraps.
        Engine.Run(0.8f);
        Near(6f, Beam(0));
        Assert.Equal(0f, Beam(1));
        // While firing, the body's colour is expected to have a green of 77/255.
        Near(77f / 255f, lasers[0].GetComponentInChildren<SpriteRenderer>().color.g, 0.01f);
        Engine.Run(1f);
        Assert.Equal(0f, Beam(0));
        Near(6f, Beam(1));
        Engine.Run(1f);
        Near(6f, Beam(0));
        Assert.Equal(0f, Beam(1));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void BlockingTheBeamChangesItLightsTheFinalLaserAndOpensTheDoor()
    {
        SpriteRenderer beam = null, changed = null, final = null;
        GameObject blocker = null, door = null;
        Engine.Build(() =>
        {
            GameObject beamObject = Zone(Obj("LaserBeam", 0f, 0f), 1f, 6f);
            beam = beamObject.AddComponent<SpriteRenderer>();
            changed = Obj("ChangedBeam", 0f, 0f).AddComponent<SpriteRenderer>();
            changed.enabled = false;
            Add<ChangeLaserBeam>(beamObject, c => c.changeLaser = changed);
            final = Obj("FinalLaser", 10f, 0f).AddComponent<SpriteRenderer>();
            FinalLaserLit lit = Add<FinalLaserLit>(final.gameObject, f => f.finalLaser = changed);
            door = Obj("LazerDoor", 15f, 0f);
            Add<LazerDoor>(door, d => { d.fll = lit; d.yOffset = 4f; });
            blocker = Box(5f, 0f);
            blocker.tag = "LaserBlocker";
        });
        Engine.Run(0.5f);
        blocker.transform.position = Vector3.zero;
        Engine.Run(0.2f);
        // After 0.2 s the beam is still on; the change is expected only after the 3 s run.
        Assert.True(beam.enabled);
        Engine.Run(3f);
        Assert.False(beam.enabled);
        Assert.True(changed.enabled);
        // The final laser is expected to turn green and the door to rise 4.
        Assert.True(final.color.r < 0.05f && final.color.g > 0.95f);
        Near(4f, door.transform.position.y);

        blocker.transform.position = new Vector3(5f, 0f, 0f);
        Engine.Run(3f);
        Assert.True(beam.enabled);
        Assert.False(changed.enabled);
        Near(0f, door.transform.position.y);
        // A 0.1 s block is too short to change the beam again.
        blocker.transform.position = Vector3.zero;
        Engine.Run(0.1f);
        blocker.transform.position = new Vector3(5f, 0f, 0f);
        Engine.Run(1f);
        Assert.True(beam.enabled);
    }

    // ---- wind ----

    static GameObject Tagged(GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    static GameObject Child(Component parent, string name)
    {
        // Enumerating a Transform walks only its direct children, and First throws if none has the
        // name.
        return parent.transform.Cast<Transform>().First(t => t.name == name).gameObject;
    }

    // A turbine blowing along +x, with the children it looks up by tag; the lever, when given, runs it.
    static WindTurbine Turbine(float x, float y, SwitchActivator lever = null)
    {
        GameObject t = Zone(Obj("Turbine", x, y));
        // The 6x2 scale turns the 1x1 trigger into a zone 6 wide and 2 tall, from x-3 to x+3, so
        // bodies at x=1 are inside it.
        t.transform.localScale = new Vector3(6f, 2f, 1f);
        Add<Rotate3D>(Tagged(Obj("Propeller", x, y, t.transform), "TurbinePropeller"), r => { r.axis = 'x'; r.speed = 300f; });
        Tagged(Obj("Leaves", x, y, t.transform), "TurbineLeaves").AddComponent<ParticleSystem>();
        Tagged(Obj("Wind", x, y, t.transform), "TurbineWind");
        // The blades carry DeathTouch and are expected to be active while the turbine runs.
        Obj("Blades", x, y, t.transform).AddComponent<DeathTouch>();
        return Add<WindTurbine>(t, w => { w.lever = lever != null ? lever.gameObject : null; w.forceMultiplierPly = w.forceMulitplierBox = 10f; });
    }

    [Fact]
    public void WindPushesThePlayerABoxAndTheBalloonOnlyWhileItsLeverRunsTheTurbine()
    {
        SwitchActivator swa = null;
        WindTurbine[] turbines = new WindTurbine[3];
        GameObject[] pushed = new GameObject[3];
        GameObject rising = null;
        Engine.Build(() =>
        {
            swa = Lever(-10f, 0f);
            // Three horizontal turbines at y 0, 10 and 20, all run by the one lever, push the
            // player, the box and a balloon.
            for (int i = 0; i < 3; i++) turbines[i] = Turbine(0f, i * 10f, swa);
            pushed[0] = Player(1f, 0f, true);
            pushed[1] = Box(1f, 10f);
            pushed[1].AddComponent<SpriteRenderer>();
            pushed[1].AddComponent<PickableObject>();
            pushed[2] = Tagged(Body(Obj("Balloon", 1f, 20f)), "Balloon");
            pushed[2].AddComponent<CircleCollider2D>();
            WindTurbine up = Turbine(0f, 30f, swa);
            // Turned almost 90 degrees and marked not horizontal, this turbine is expected to lift
            // the balloon placed on it.
            up.transform.eulerAngles = new Vector3(0f, 0f, 89.99f);
            up.Horizontal = false;
            rising = Tagged(Body(Obj("Balloon", 0f, 30f)), "Balloon");
            rising.AddComponent<CircleCollider2D>();
        });
        Engine.Run(1f);
        // With the lever off nothing moves, the wind child is off and the propeller's speed is 0.
        Assert.All(pushed, p => Near(1f, p.transform.position.x, 0.001f));
        Assert.False(Child(turbines[0], "Wind").activeSelf);
        Assert.Equal(0f, turbines[0].GetComponentInChildren<Rotate3D>().speed);

        GameObject ply = pushed[0];
        // The player walks to the lever at x=-10, pulls it, and is put back in the wind at x=1.
        ply.transform.position = new Vector3(-10f, 0f, 0f);
        Engine.Run(0.1f);
        PressAction();
        ply.transform.position = new Vector3(1f, 0f, 0f);
        Engine.Run(1f);
        Assert.True(swa.activated);
        Assert.All(pushed, p => Assert.True(p.transform.position.x > 1.1f, p.name + " at " + p.transform.position.x));
        Assert.True(rising.transform.position.y > 30.1f);
        Assert.True(Child(turbines[0], "Wind").activeSelf);
        Assert.True(Child(turbines[0], "Blades").activeSelf);
        Assert.NotEqual(Quaternion.identity, turbines[0].GetComponentInChildren<Rotate3D>().transform.rotation);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PlatformRisesWhileItsTurbineRunsAndFallsWhenTheZonesOrTheTimerTurnItOff()
    {
        WindTurbine turbine = null, timed = null;
        GameObject platform = null, ply = null;
        Engine.Build(() =>
        {
            turbine = Turbine(0f, 0f);
            // Gravity 1 keeps the platform resting on the ground below it until the turbine lifts
            // it by an offset of 3 at speed 2.
            platform = Body(Obj("LiftablePlatform", 20f, 0f), 1f);
            platform.AddComponent<BoxCollider2D>();
            Add<LiftablePlatform>(platform, l => { l.propeller = turbine.gameObject; l.offset = 3f; l.speed = 2f; });
            Obj("Ground", 20f, -1f).AddComponent<BoxCollider2D>().size = new Vector2(10f, 1f);
            Add<Mobile_TurbineEnabler>(Zone(Obj("TurbineOn", -10f, 0f)), e => { e.enable = true; e.wt = new[] { turbine }; });
            // The on zone is at x=-10 and the off zone at x=-20; the player starts at x=-30,
            // outside both.
            Add<Mobile_TurbineEnabler>(Zone(Obj("TurbineOff", -20f, 0f)), e => { e.disable = true; e.wt = new[] { turbine }; });
            timed = Turbine(0f, 50f);
            // A separate turbine on a timer turns off and on with 1 s delays, and the test checks
            // it only through enabled.
            Add<TurbinesOnOff>(timed.gameObject, t => { t.turnOffDelay = 1f; t.turnOnDelay = 1f; });
            ply = Player(-30f, 0f);
        });
        Engine.Run(1.5f);
        Assert.False(turbine.enabled);
        Assert.False(timed.enabled);
        Near(0f, platform.transform.position.y);
        // Turned off and on while disabled, the turbine is expected to stay disabled.
        turbine.gameObject.SetActive(false);
        turbine.gameObject.SetActive(true);

        ply.transform.position = new Vector3(-10f, 0f, 0f);
        Engine.Run(1f);
        Assert.True(timed.enabled);
        Engine.Run(1.5f);
        Assert.True(turbine.enabled);
        // Back at the 300 set in Turbine, after the 0 it reads while off.
        Assert.Equal(300f, turbine.GetComponentInChildren<Rotate3D>().speed);
        Near(3f, platform.transform.position.y, 0.1f);
        Assert.False(timed.enabled);

        ply.transform.position = new Vector3(-20f, 0f, 0f);
        Engine.Run(1.5f);
        Assert.False(turbine.enabled);
        Near(0f, platform.transform.position.y);
        Assert.False(Child(turbine, "Wind").activeSelf);
        // Turning off is expected to hide the wind and make the leaves' start colour fully
        // transparent.
        Assert.Equal(0f, Child(turbine, "Leaves").GetComponent<ParticleSystem>().startColor.a);
        Assert.Empty(Engine.exceptions);
    }
}
