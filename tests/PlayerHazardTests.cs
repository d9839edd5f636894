using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The rest of the player's jobs with the PlayerWorld player, each from its start through the stand-in: the
// vertical gravity portal, boxes meeting portals, the hazards that kill, the box makers, BoxCheat and the wind lift.
public class PlayerHazardTests : TestWorld
{
    const float Floor = 0f;
    static readonly float Standing = Floor + PlayerWorld.FeetBelowPivot;

    // A level scene built by build (rebuilt on a reload), loaded.
    static void Level(Action build)
    {
        Engine.AddScene("Test Level", build);
        SceneManager.LoadScene("Test Level");
        Engine.Step(2);
    }

    static GameObject Ply { get { return GameObject.Find("Player"); } }
    static Rigidbody2D PlyRB { get { return Ply.GetComponent<Rigidbody2D>(); } }

    static void Jump() { PlayerWorld.Control<Mobile_JumpInput>().PressedHalfTheScreen(); PlayerWorld.Control<Mobile_JumpInput>().ReleasedHalfTheScreen(); }
    static void Action() { PlayerWorld.Control<Button_Action>().OnButtonPressed(); PlayerWorld.Control<Button_Action>().OnButtonOut(); }

    // A finger dragged dx pixels on the left half (0 lifts it).
    static void Drag(float dx)
    {
        Input.SetTouches(PlayerWorld.Touch(0, 300, 200, dx == 0f ? TouchPhase.Ended : TouchPhase.Began));
        if (dx == 0f) PlayerWorld.Control<Mobile_AxisInput>().ReleasedHalfTheScreen();
        else PlayerWorld.Control<Mobile_AxisInput>().PressedHalfTheScreen();
        Engine.Step();
        if (dx == 0f) Input.SetTouches();
        else Input.SetTouches(PlayerWorld.Touch(0, 300 + dx, 200, TouchPhase.Moved));
        Engine.Step();
    }

    static GameObject Obj(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    static GameObject Trigger(GameObject go, float w, float h)
    {
        BoxCollider2D c = go.AddComponent<BoxCollider2D>();
        c.isTrigger = true;
        c.size = new Vector2(w, h);
        return go;
    }

    // A box as the levels carry it (solid collider, reach trigger, PickableObject) with its dust particles.
    static void BoxParts(GameObject box)
    {
        box.tag = "Box";
        box.AddComponent<Rigidbody2D>();
        box.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        Trigger(box, 1.5f, 1f);
        box.AddComponent<SpriteRenderer>();
        box.AddComponent<AudioSource>();
        box.AddComponent<PickableObject>();
        Obj("Dust", 0f, 0f, box.transform).AddComponent<ParticleSystem>();
    }

    static GameObject Box(float x, float bottom)
    {
        GameObject box = Obj("Box", x, bottom + 0.25f);
        BoxParts(box);
        return box;
    }

    // ---- the vertical gravity portal ----

    // A floor, a ceiling whose underside is at 5, and a vertical portal at y 2.5 (tagged "portal") with its bottom
    // (DownPortalCollider) and top (UpPortalCollider) sensors.
    static void PortalLevel()
    {
        PlayerWorld.Ground(0, Floor, 40);
        PlayerWorld.Ground(0, 6f, 40);
        GameObject portal = Trigger(Obj("Portal", 0f, 2.5f), 2f, 0.4f);
        portal.tag = "portal";
        portal.AddComponent<SpriteRenderer>();
        portal.AddComponent<AudioSource>();
        portal.AddComponent<ChangeGravityUpDown>();
        Obj("PortalParticles", 0f, 2.5f, portal.transform).AddComponent<ParticleSystem>();
        DownPortalCollider down = Trigger(Obj("Down", 0f, 2f, portal.transform), 2f, 0.3f).AddComponent<DownPortalCollider>();
        UpPortalCollider up = Trigger(Obj("Up", 0f, 3f, portal.transform), 2f, 0.3f).AddComponent<UpPortalCollider>();
        down.otherCol = up;
        up.otherCol = down;
    }

    static int Particles(GameObject go, string name)
    {
        return go.GetComponentsInChildren<ParticleSystem>().First(p => p.name == name).particleCount;
    }

    // Jumping into the portal from either side (through the sensor on that side) flips gravity at once; the player
    // lands on the ceiling upside down carrying its box, and jumps back down to the floor the same way.
    [Fact]
    public void AJumpThroughTheVerticalPortalFlipsGravityAtOnceBothWays()
    {
        Level(() =>
        {
            PortalLevel();
            PlayerWorld.Player(new Vector3(0, Standing, 0)).GetComponent<PlayerBehaviour>().canInvertGravity = true;
            Box(0.6f, Floor).AddComponent<ObjectChangeGravity>();
        });
        Engine.Run(0.3f);
        Action();
        Engine.Run(0.5f);
        GameObject box = PlayerBehaviour.pickedObject;
        Assert.NotNull(box);
        Jump();
        for (int i = 0; i < 50 && PlyRB.gravityScale == 1f; i++) Engine.Step();
        Assert.Equal(-1f, PlyRB.gravityScale);
        Assert.False(PlayerBehaviour.invertedGravity);
        Assert.Equal(180f, Ply.transform.eulerAngles.z, 1);
        Assert.Equal(100, Particles(Ply, "PortalParticleEmiter"));
        Engine.Run(1.5f);
        Assert.True(PlayerBehaviour.invertedGravity);
        Assert.Equal(5f - PlayerWorld.FeetBelowPivot, Ply.transform.position.y, 2);
        Assert.Equal(180f, Ply.transform.eulerAngles.z, 1);
        Assert.Same(box, PlayerBehaviour.pickedObject);
        Assert.Equal(-1f, box.GetComponent<PickableObject>().previousGravity);
        Assert.Equal(Ply.transform.position.y + 0.22f, box.transform.position.y, 2);

        Jump();
        for (int i = 0; i < 50 && PlyRB.gravityScale == -1f; i++) Engine.Step();
        Assert.Equal(1f, PlyRB.gravityScale);
        Engine.Run(1.5f);
        Assert.False(PlayerBehaviour.invertedGravity);
        Assert.Equal(Standing, Ply.transform.position.y, 2);
        Assert.Equal(0f, Ply.transform.eulerAngles.z, 1);
        Assert.Equal(1f, box.GetComponent<PickableObject>().previousGravity);
        Assert.Single(Engine.AllObjects.Where(g => g.tag == "Box"));
        Assert.Empty(Engine.exceptions);
    }

    // Falling into the portal through its top sensor under normal gravity flips gravity only after 0.4 s.
    [Fact]
    public void FallingIntoTheVerticalPortalFromAboveFlipsGravityAfterTheDelay()
    {
        Level(() =>
        {
            PortalLevel();
            PlayerWorld.Player(new Vector3(0, 4f, 0)).GetComponent<PlayerBehaviour>().canInvertGravity = true;
        });
        for (int i = 0; i < 50 && Particles(Ply, "PortalParticleEmiter") == 0; i++) Engine.Step();
        Engine.Run(0.3f);
        Assert.Equal(1f, PlyRB.gravityScale);
        Assert.False(PlayerBehaviour.invertedGravity);
        Engine.Run(0.12f);
        Assert.Equal(-1f, PlyRB.gravityScale);
        Assert.True(PlayerBehaviour.invertedGravity);
        Assert.Empty(Engine.exceptions);
    }

    // A loose box falling into a portal breaks and a new one comes where it started: the vertical portal breaks it
    // itself; at a side portal (tagged "portal") the box's ObjectChangeGravity does, blinking the portal's particles.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ALooseBoxThatFallsIntoAPortalBreaksAndRespawnsWhereItStarted(bool sidePortal)
    {
        Resources.Add("Box", Engine.Prefab("Box", BoxParts));
        Resources.Add("BoxChangeableGravity", Engine.Prefab("BoxChangeableGravity", ChangeableBox));
        Level(() =>
        {
            PlayerWorld.Ground(0, Floor, 40);
            PlayerWorld.Player(new Vector3(-8, Standing, 0));
            if (sidePortal)
            {
                GameObject portal = Trigger(Obj("Portal", 0f, 2.5f), 1f, 3f);
                portal.tag = "portal";
                portal.AddComponent<AudioSource>();
                portal.AddComponent<ChangeGravity>();
                Obj("PortalParticles", 0f, 2.5f, portal.transform).AddComponent<ParticleSystem>();
                ChangeableBox(Obj("Box", 0f, 4.5f));
            }
            else
            {
                PortalLevel();
                Box(0f, 3.5f);
            }
        });
        GameObject first = GameObject.Find("Box");
        for (int i = 0; i < 50 && first != null; i++) Engine.Step();
        Assert.True(first == null);
        GameObject again = Engine.AllObjects.Single(g => g.tag == "Box");
        Assert.Equal(sidePortal ? "BoxChangeableGravity(Clone)" : "Box(Clone)", again.name);
        Assert.Equal(new Vector2(0f, sidePortal ? 4.5f : 3.75f), (Vector2)again.transform.position);
        Assert.InRange(Engine.AllObjects.Count(g => g.name.StartsWith("BoxGib")), 5, 6);
        if (sidePortal) Assert.Equal(Color.black, GameObject.Find("PortalParticles").GetComponent<ParticleSystem>().startColor);
        Assert.Empty(Engine.exceptions);
    }

    static void ChangeableBox(GameObject box)
    {
        BoxParts(box);
        box.GetComponent<PickableObject>().changableGravity = true;
        box.AddComponent<ObjectChangeGravity>();
    }

    // ---- hazards that kill ----

    // The player as it dies: dead, the death recorded once, its particles and gibs.
    static void AssertDiedOnce(GameObject ply, string kind)
    {
        Assert.True(PlayerBehaviour.dead);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerDied"));
        Assert.False(ply.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(kind == "water" ? 0 : 30, Particles(ply, "DeathParticles"));
        Assert.Equal(kind == "water" ? 500 : 0, Particles(ply, "WaterDeathParticles"));
        Assert.Equal(kind == "chaotic" ? 7 : 0, Engine.AllObjects.Count(g => g.name.StartsWith("Gib")));
    }

    // LedgeCheckerDeath on the ledge checker: a DeathTouch at head height that the body itself does not touch kills
    // (chaotic or blank at once; water drowns after 1.6 s).
    [Theory]
    [InlineData("chaotic")]
    [InlineData("water")]
    [InlineData("blank")]
    public void AHazardAtTheLedgeCheckerKillsThePlayer(string kind)
    {
        Level(() =>
        {
            PlayerWorld.Ground(0, Floor, 40);
            GameObject ply = PlayerWorld.Player(new Vector3(0, Standing, 0));
            ply.GetComponentInChildren<LedgeChecker>().gameObject.AddComponent<LedgeCheckerDeath>().ply = ply;
            DeathTouch touch = Trigger(Obj("Thorns", 0.75f, Standing + 0.55f), 1f, 0.6f).AddComponent<DeathTouch>();
            (touch.chaotic, touch.water, touch.blankDeath) = (kind == "chaotic", kind == "water", kind == "blank");
        });
        Engine.Step();
        if (kind == "water")
        {
            Assert.False(PlayerBehaviour.dead);
            Assert.True(Ply.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("To Drowning"));
            Engine.Run(1.55f);
            Assert.False(PlayerBehaviour.dead);
            Engine.Run(0.1f);
            Assert.True(PlayerBehaviour.drownDeath);
        }
        Engine.Run(0.5f);
        AssertDiedOnce(Ply, kind);
        Assert.Empty(Engine.exceptions);
    }

    // SuckPlayerIn: walking into it stops the otherworld camera, throws the player towards the centre point (turning
    // it on its side) and kills it a second later, once.
    [Fact]
    public void ThePullingHoleThrowsThePlayerToItsCentreAndKillsItOnce()
    {
        Level(() =>
        {
            PlayerWorld.Ground(0, Floor, 40);
            GameObject ply = PlayerWorld.Player(new Vector3(0, Standing, 0));
            Camera.main.gameObject.AddComponent<Otherworld_Camera>().ply = ply;
            SuckPlayerIn hole = Trigger(Obj("Hole", 3f, 2f), 1f, 4f).AddComponent<SuckPlayerIn>();
            (hole.ply, hole.camera, hole.centerPoint) = (ply, Camera.main.gameObject, Obj("Centre", 7f, 3f));
        });
        Drag(200);
        for (int i = 0; i < 100 && !Ply.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Thrown"); i++) Engine.Step();
        Drag(0);
        Assert.False(Camera.main.GetComponent<Otherworld_Camera>().enabled);
        float x = Ply.transform.position.x;
        Assert.InRange(x, 2f, 3f);
        Engine.Run(0.9f);
        Assert.False(PlayerBehaviour.dead);
        Engine.Run(0.2f);
        Assert.True(PlayerBehaviour.dead);
        Engine.Run(1f);
        Assert.Equal(90f, Ply.transform.eulerAngles.z, 1);
        Assert.InRange(Ply.transform.position.x, x + 1f, 7f);
        Assert.InRange(Ply.transform.position.y, Standing + 0.5f, 3f);
        AssertDiedOnce(Ply, "blank");
        Assert.Empty(Engine.exceptions);
    }

    // CameraDestroyPlayer on the follow camera: falling down a pit out of the camera's view kills, but only below the
    // limit (ChangeCameraSettings.yAxisStatic) where the camera stops following.
    [Theory]
    [InlineData(-1f, true)]
    [InlineData(-1000f, false)]
    public void FallingOutOfTheCamerasViewKillsOnlyWhereTheCameraStoppedFollowing(float limit, bool dies)
    {
        ChangeCameraSettings.xAxisStatic = -1000f;
        ChangeCameraSettings.yAxisStatic = limit;
        ChangeCameraSettings.offsetY = ChangeCameraSettings.oSize = 0f;
        Level(() =>
        {
            PlayerWorld.Ground(-9f, Floor, 22);
            GameObject ply = PlayerWorld.Player(new Vector3(0, Standing, 0));
            GameObject cam = Camera.main.gameObject;
            cam.transform.position = new Vector3(0, Standing, -10);
            cam.AddComponent<EdgeCollider2D>();
            CameraFollowPlayer follow = cam.AddComponent<CameraFollowPlayer>();
            (follow.Player, follow.followSpeed, follow.followPlayer) = (ply, 2f, true);
            Trigger(Obj("OutOfView", 0f, Standing, cam.transform), 18f, 8f).AddComponent<CameraDestroyPlayer>();
        });
        Drag(200);
        Engine.Run(0.5f);
        Drag(0);
        Assert.False(PlayerBehaviour.dead);
        Engine.Run(2f);
        Assert.True(Ply.transform.position.y < -4f);
        Assert.Equal(dies, PlayerBehaviour.dead);
        Assert.Equal(!dies, Camera.main.GetComponent<CameraFollowPlayer>().followPlayer);
        if (dies) AssertDiedOnce(Ply, "blank");
        Assert.Empty(Engine.exceptions);
        ChangeCameraSettings.xAxisStatic = ChangeCameraSettings.yAxisStatic = 0f;
    }

    // BadassKillerSpikes, woken by the ActivateOnTrigger the player walks into: pulled down to 7.5 above the player,
    // they come down with their sound fading in, kill the player with their DeathTouch, and stop for good at y -58.
    [Fact]
    public void TheKillerSpikesComeDownOnThePlayerAndStopAtTheBottom()
    {
        Level(() =>
        {
            PlayerWorld.Ground(0, Floor, 40);
            GameObject go = Trigger(Obj("Spikes", 3f, 30f), 6f, 1f);
            go.AddComponent<DeathTouch>().chaotic = true;
            go.AddComponent<AudioSource>().clip = new AudioClip { name = "rumble" };
            BadassKillerSpikes bks = go.AddComponent<BadassKillerSpikes>();
            bks.start = true;
            bks.speed = 60f;
            bks.ply = PlayerWorld.Player(new Vector3(0, Standing, 0));
            bks.enabled = false;
            Trigger(Obj("Activate", 2f, 1f), 0.5f, 2f).AddComponent<ActivateOnTrigger>().bks = bks;
        });
        BadassKillerSpikes spikes = GameObject.Find("Spikes").GetComponent<BadassKillerSpikes>();
        Engine.Run(0.5f);
        Assert.Equal(30f, spikes.transform.position.y);
        Drag(200);
        for (int i = 0; i < 100 && !spikes.enabled; i++) Engine.Step();
        Drag(0);
        Engine.Step();
        Assert.True(spikes.GetComponent<AudioSource>().isPlaying);
        Assert.InRange(spikes.transform.position.y, 10f, 25f);
        for (int i = 0; i < 50 && !PlayerBehaviour.dead; i++) Engine.Step();
        // (They move 1.2 a frame; their box, y +-0.5, met the player's, 0 to 1.04.)
        Assert.InRange(spikes.transform.position.y, -0.5f - 1.2f, 1.54f);
        Assert.True(PlayerBehaviour.chaoticDeath);
        Engine.Run(1.5f);
        Assert.False(spikes.enabled);
        Assert.InRange(spikes.transform.position.y, -59.2f, -58f);
        AssertDiedOnce(Ply, "chaotic");
        Assert.Empty(Engine.exceptions);
    }

    // ---- boxes ----

    // Ground to x 2 with the player at 0, a pit with spikes at y -50 and a "PipeBox" pipe over it at (5, 3): a box
    // from the pipe breaks on the spikes about 3.3 s after it comes out.
    static GameObject PipeLevel()
    {
        GameObject prefab = Engine.Prefab("PipeBox", BoxParts);
        PlayerWorld.Ground(-9f, Floor, 22);
        PlayerWorld.Player(new Vector3(0, Standing, 0));
        Trigger(Obj("Spikes", 5f, -50f), 4f, 2f).AddComponent<DeathTouch>().chaotic = true;
        Obj("Pipe", 5f, 3f);
        return prefab;
    }

    static int PipeBoxes { get { return Engine.AllObjects.Count(g => g.name == "PipeBox(Clone)"); } }

    // BoxSpawner: each pull of its lever (SwitchToggler, pulled with the action button) gives a box, unless the last
    // one is still there; a broken one is not respawned, the next pull gives a new one.
    [Fact]
    public void TheBoxPipeGivesABoxOnALeverPullOnlyWhenTheLastOneIsGone()
    {
        Level(() =>
        {
            GameObject prefab = PipeLevel();
            GameObject lever = Trigger(Obj("Lever", 0f, 1f), 1f, 2f);
            SwitchToggler toggler = lever.AddComponent<SwitchToggler>();
            toggler.handle = Obj("Handle", 0f, 1f, lever.transform).transform;
            toggler.leverOn = lever.AddComponent<AudioSource>();
            toggler.leverOff = lever.AddComponent<AudioSource>();
            BoxSpawner spawner = GameObject.Find("Pipe").AddComponent<BoxSpawner>();
            (spawner.switch1, spawner.box) = (lever, prefab);
        });
        Engine.Run(0.5f);
        Assert.Equal(0, PipeBoxes);
        Action();
        Engine.Step(2);
        GameObject first = Engine.AllObjects.Single(g => g.name == "PipeBox(Clone)");
        Assert.Equal(5f, first.transform.position.x);
        Assert.InRange(first.transform.position.y, 2.8f, 3f);
        Assert.True(first.GetComponent<PickableObject>().dontRespawn);
        Engine.Run(1.6f);
        Action();
        Engine.Step(2);
        Engine.Run(1.3f);
        Assert.Same(first, Engine.AllObjects.Single(g => g.name == "PipeBox(Clone)"));
        Engine.Run(0.5f);
        Assert.True(first == null);
        Assert.Equal(0, PipeBoxes);
        Action();
        Engine.Step(2);
        Assert.Equal(1, PipeBoxes);
        Assert.Empty(Engine.exceptions);
    }

    // TimedBoxGeneration: every second a box, if the last one is gone; a broken one is not respawned.
    [Fact]
    public void TheTimedPipeGivesABoxEachSecondOnlyWhenTheLastOneIsGone()
    {
        Level(() =>
        {
            GameObject prefab = PipeLevel();
            TimedBoxGeneration timed = GameObject.Find("Pipe").AddComponent<TimedBoxGeneration>();
            (timed.delay, timed.box) = (1f, prefab);
        });
        Engine.Run(0.9f);
        Assert.Equal(0, PipeBoxes);
        Engine.Run(0.2f);
        GameObject first = Engine.AllObjects.Single(g => g.name == "PipeBox(Clone)");
        Assert.True(first.GetComponent<PickableObject>().dontRespawn);
        Engine.Run(3f);
        Assert.Same(first, Engine.AllObjects.Single(g => g.name == "PipeBox(Clone)"));
        Engine.Run(0.4f);
        Assert.Equal(0, PipeBoxes);
        Engine.Run(0.6f);
        Assert.Equal(1, PipeBoxes);
        Assert.Empty(Engine.exceptions);
    }

    // BoxCheat: a box rides what it lands on (here a platform moving right), and is let go when it leaves it (a low
    // wall stops it and the platform slides away); one that falls into water sinks, bursts its particles after 0.8 s,
    // fades out and is gone after 3 s.
    [Fact]
    public void ACheatBoxRidesWhatItLandsOnAndSinksInWater()
    {
        Level(() =>
        {
            PlayerWorld.Ground(-9f, Floor, 22);
            PlayerWorld.Player(new Vector3(-5, Standing, 0));
            GameObject platform = PlayerWorld.Ground(4f, 0f, 2f, 0.5f);
            platform.name = "Platform";
            Rigidbody2D rb = platform.AddComponent<Rigidbody2D>();
            (rb.isKinematic, rb.velocity) = (true, new Vector2(1f, 0f));
            PlayerWorld.Ground(6.5f, 1f, 1f, 0.9f);
            Trigger(Obj("Water", 10f, -3f), 4f, 2f).tag = "water";
            foreach (float x in new[] { 4f, 10f })
            {
                GameObject box = Obj(x == 4f ? "Rider" : "Sinker", x, 1.25f);
                box.tag = "Box";
                box.AddComponent<Rigidbody2D>();
                box.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
                box.AddComponent<SpriteRenderer>();
                box.AddComponent<BoxCheat>().waterDeath = Obj("Splash", x, 1.25f, box.transform).AddComponent<ParticleSystem>();
            }
        });
        GameObject rider = GameObject.Find("Rider"), sinker = GameObject.Find("Sinker");
        ParticleSystem splash = sinker.GetComponentInChildren<ParticleSystem>();
        for (int i = 0; i < 100 && sinker.transform.position.y > -1.75f; i++) Engine.Step();
        Engine.Run(0.7f);
        Assert.Same(GameObject.Find("Platform").transform, rider.transform.parent);
        Assert.Equal(0, splash.particleCount);
        float x0 = rider.transform.position.x;
        Engine.Run(0.3f);
        Assert.Equal(200, splash.particleCount);
        Engine.Run(0.5f);
        Assert.True(sinker.GetComponent<SpriteRenderer>().color.a < 0.1f);
        Assert.Equal(x0 + 0.8f, rider.transform.position.x, 1);
        Assert.Equal(0.25f, rider.transform.position.y, 2);
        Engine.Run(1.5f);
        Assert.True(sinker != null);
        Engine.Run(0.3f);
        Assert.True(sinker == null);
        Engine.Run(1f);
        Assert.Null(rider.transform.parent);
        Assert.Equal(5.75f, rider.transform.position.x, 1);
        Assert.True(rider.transform.position.y < 0f);
        Assert.Empty(Engine.exceptions);
    }

    // ---- wind ----

    // A turbine blowing up (turned 90 degrees: its 6 x 2 box stands 2 wide and 6 tall over x 4, from the floor up),
    // switched on by the Mobile_TurbineEnabler zone the player walks through: it lifts the player standing in it, a
    // glide can start inside it and keeps rising, and out of the wind the player comes down again.
    [Fact]
    public void AnUpwardTurbineLiftsThePlayerAndItsGlideUntilItLeavesTheWind()
    {
        Level(() =>
        {
            PlayerWorld.Ground(0, Floor, 40);
            PlayerWorld.Player(new Vector3(0, Standing, 0));
            GameObject t = Trigger(Obj("Turbine", 4f, 3f), 1f, 1f);
            t.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
            t.transform.localScale = new Vector3(6f, 2f, 1f);
            foreach (string part in new[] { "Propeller", "Leaves", "Wind" }) Obj(part, 4f, 0.5f, t.transform).tag = "Turbine" + part;
            t.transform.GetChild(0).gameObject.AddComponent<Rotate3D>().speed = 300f;
            t.transform.GetChild(1).gameObject.AddComponent<ParticleSystem>();
            Obj("Blades", 4f, 0.5f, t.transform).AddComponent<DeathTouch>();
            WindTurbine wind = t.AddComponent<WindTurbine>();
            (wind.Horizontal, wind.Vertical, wind.forceMultiplierPly) = (false, true, 10f);
            Mobile_TurbineEnabler on = Trigger(Obj("TurbineOn", 2f, 1f), 0.5f, 2f).AddComponent<Mobile_TurbineEnabler>();
            (on.enable, on.wt) = (true, new[] { wind });
        });
        Drag(200);
        for (int i = 0; i < 100 && !WindTurbine.insideTurbine; i++) Engine.Step();
        Drag(0);
        Engine.Run(0.8f);
        PlayerBehaviour pb = Ply.GetComponent<PlayerBehaviour>();
        Assert.InRange(Ply.transform.position.x, 3f, 5f);
        Assert.True(pb.insideTurbine);
        Assert.True(Ply.GetComponent<Animator>().GetBool("jumpingDown"));
        Assert.InRange(Ply.transform.position.y, Standing + 1f, 3.5f);
        Jump();
        PlayerWorld.Control<Mobile_JumpInput>().PressedHalfTheScreen();
        Engine.Step(2);
        Assert.True(pb.gliding);
        Assert.Equal(0.1f, PlyRB.gravityScale);
        Assert.True(PlyRB.velocity.y > 1f);
        Drag(-200);
        for (int i = 0; i < 100 && WindTurbine.insideTurbine; i++) Engine.Step();
        Drag(0);
        PlayerWorld.Control<Mobile_JumpInput>().ReleasedHalfTheScreen();
        Engine.Run(2.5f);
        Assert.False(pb.insideTurbine);
        Assert.False(pb.gliding);
        Assert.Equal(Standing, Ply.transform.position.y, 2);
        Assert.Empty(Engine.exceptions);
    }
}
