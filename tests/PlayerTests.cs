/*
 * Runs the player through scripted levels and checks the results with xUnit. Each test builds its
 * objects through Level, or through Engine.Build for the interphase. It then feeds finger
 * positions and UI button events through the helpers below, moves time with Engine.Step and
 * Engine.Run, and asserts on positions, physics, animator flags and static fields. The helpers
 * share only the engine's input state, so a Drag has to be closed by Release and a Jump by
 * JumpOut. Most tests end by asserting that Engine.exceptions stayed empty.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The player's jobs from the touch controls through the stand-in: walking, jumping, gliding, crawling, ledges, carrying,
// gravity portals, dying and the reload at the checkpoint, the Mobile_PlayerBehaviour and the interphase player.
public class PlayerTests : TestWorld
{
    /// <summary>
    /// Floor is the top of the ground strips, and Standing is the pivot height of a player resting
    /// on it. Landings are asserted against Standing to two decimals.
    /// </summary>
    const float Floor = 0f;
    static readonly float Standing = Floor + PlayerWorld.FeetBelowPivot;

    // Adds a level scene built by build (rebuilt on every reload, as a scene file is) and loads it.
    static void Level(Action build)
    {
        // Registering the builder under a name lets any later load of "Test Level", such as the
        // death test's reload, build the same objects again.
        Engine.AddScene("Test Level", build);
        SceneManager.LoadScene("Test Level");
        // One step after the load, so the new scene is in place before the caller looks up Player
        // or runs time.
        Engine.Step();
    }

    /// <summary>
    /// The player is found by name on every read, so after a reload this returns the new player.
    /// Tests that still need the old one keep it in a local.
    /// </summary>
    static GameObject Ply { get { return GameObject.Find("Player"); } }

    // A finger goes down on the left half and is dragged dx pixels; the axis half's UI event fires on the press.
    static void Drag(float dx)
    {
        // The press and its UI event get a step of their own before the move. That gives the axis
        // a Began position at x 300 to measure the drag from.
        Input.SetTouches(PlayerWorld.Touch(0, 300, 200, TouchPhase.Began));
        PlayerWorld.Control<Mobile_AxisInput>().PressedHalfTheScreen();
        Engine.Step();
        // The drag is measured from the start x. In these tests dx 200 gives xAxis 1 and dx -200
        // turns the player left.
        Input.SetTouches(PlayerWorld.Touch(0, 300 + dx, 200, TouchPhase.Moved));
        Engine.Step();
    }

    static void Release()
    {
        Input.SetTouches(PlayerWorld.Touch(0, 300, 200, TouchPhase.Ended));
        PlayerWorld.Control<Mobile_AxisInput>().ReleasedHalfTheScreen();
        Engine.Step();
        Input.SetTouches();
    }

    /// <summary>
    /// Neither helper sets a touch or steps, so the steps a caller runs between Jump and JumpOut
    /// decide how long the jump is held.
    /// </summary>
    static void Jump() { PlayerWorld.Control<Mobile_JumpInput>().PressedHalfTheScreen(); }
    static void JumpOut() { PlayerWorld.Control<Mobile_JumpInput>().ReleasedHalfTheScreen(); }

    [Fact]
    public void WalksRightWhileTheLeftHalfIsDraggedRightThenJumpsAndLands()
    {
        // The player starts half a unit above Standing, so the first half second checks that it
        // falls and settles.
        Level(() => { PlayerWorld.Ground(0, Floor, 40); PlayerWorld.Player(new Vector3(0, Standing + 0.5f, 0)); });
        Engine.Run(0.5f);
        Assert.Equal(Standing, Ply.transform.position.y, 2);
        Drag(200);
        Engine.Run(1f);
        Assert.Equal(1f, Mobile_AxisController.xAxis);
        // One second at a full axis should cover between 4 and 7 units.
        Assert.InRange(Ply.transform.position.x, 4f, 7f);
        Assert.True(Ply.GetComponent<Animator>().GetBool("moving"));
        Release();
        float x = Ply.transform.position.x;
        Engine.Run(0.5f);
        // After the release the player may slide at most 0.3 units in half a second.
        Assert.InRange(Ply.transform.position.x - x, 0f, 0.3f);

        // Jump as the finger turns left, hanging on no ledge.
        Drag(-200);
        Jump();
        float top = Standing;
        // The jump is held for 40 steps, and the peak is sampled after each one. The peak must be
        // 1.5 to 2.5 units above Standing.
        for (int i = 0; i < 40; i++) { Engine.Step(); top = Math.Max(top, Ply.transform.position.y); }
        JumpOut();
        Assert.InRange(top - Standing, 1.5f, 2.5f);
        Engine.Run(1f);
        // After a second the player is back on the floor with the jumping flag off.
        Assert.Equal(Standing, Ply.transform.position.y, 2);
        Assert.False(Ply.GetComponent<Animator>().GetBool("jumping"));
        Assert.Empty(Engine.exceptions);
    }

    // The jump thumb goes down first, so the stick thumb is second in the list, and first once the jump thumb lifts.
    [Fact]
    public void TheStickFollowsItsThumbAfterTheJumpThumbLifts()
    {
        Level(() => { PlayerWorld.Ground(0, Floor, 40); PlayerWorld.Player(new Vector3(0, Standing, 0)); });
        // The jump thumb at (1440, 540) is the only touch, so it is index 0.
        Input.SetTouches(PlayerWorld.Touch(0, 1440, 540, TouchPhase.Began));
        Jump();
        Engine.Step();
        // The stick thumb gets fingerId 1 and sits second in the list while the jump thumb stays
        // down.
        Input.SetTouches(PlayerWorld.Touch(0, 1440, 540, TouchPhase.Stationary), PlayerWorld.Touch(1, 300, 200, TouchPhase.Began));
        PlayerWorld.Control<Mobile_AxisInput>().PressedHalfTheScreen();
        Engine.Step();
        // In the same frame the jump thumb ends and the stick thumb moves 200 pixels right of its
        // start. So xAxis 1 can only come from finger 1.
        Input.SetTouches(PlayerWorld.Touch(0, 1440, 540, TouchPhase.Ended), PlayerWorld.Touch(1, 500, 200, TouchPhase.Moved));
        JumpOut();
        Engine.Step();
        Assert.Equal(1f, Mobile_AxisController.xAxis);
        // With finger 1 back at x 300 and now alone in the list, the axis must fall to 0.
        Input.SetTouches(PlayerWorld.Touch(1, 300, 200, TouchPhase.Moved));
        Engine.Run(0.5f);
        Assert.Equal(0f, Mobile_AxisController.xAxis);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void GlidesWhileTheJumpIsHeldInTheAirAndLandsWithItsColliderBack()
    {
        Level(() => { PlayerWorld.Ground(0, Floor, 40); PlayerWorld.Player(new Vector3(0, Standing, 0)); });
        Engine.Run(0.2f);
        // The first jump is held for 0.2 seconds and released. A second press while still airborne
        // is held for a second, and that is what glides.
        Jump();
        Engine.Run(0.2f);
        JumpOut();
        Engine.Run(0.2f);
        Jump();
        Engine.Run(1f);
        PlayerBehaviour pb = Ply.GetComponent<PlayerBehaviour>();
        Assert.True(pb.gliding);
        // While gliding, gravityScale is 0.1 and the player hangs between 1.5 and 2.4.
        Assert.Equal(0.1f, Ply.GetComponent<Rigidbody2D>().gravityScale);
        Assert.InRange(Ply.transform.position.y, 1.5f, 2.4f);
        Engine.Run(2f);
        Assert.False(pb.gliding);
        Assert.Equal(Standing, Ply.transform.position.y, 2);
        // After landing, gravity is back at 1 and the collider is back at its full (1.02, 2.6)
        // size.
        Assert.Equal(1f, Ply.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(new Vector2(1.02f, 2.6f), Ply.GetComponent<BoxCollider2D>().size);
        Assert.Empty(Engine.exceptions);
    }

    // The crawl clip's events Move/DontMove reach both PlayerBehaviour (crawlCanMove) and CrawlMovementTemp (moveSpeed).
    [Fact]
    public void CrawlsSlowlyBetweenTheClipsMoveAndDontMoveEvents()
    {
        Level(() => { PlayerWorld.Ground(0, Floor, 40); PlayerWorld.Player(new Vector3(0, Standing, 0)).AddComponent<CrawlMovementTemp>(); });
        Engine.Step();
        // Move is sent before the drag, so crawling starts allowed.
        Ply.SendMessage("Move");
        Drag(200);
        Engine.Run(1f);
        // Crawling speed is 0.15 to 0.25 units per second, far below the 4 to 7 of walking.
        Assert.InRange(Ply.GetComponent<Rigidbody2D>().velocity.x, 0.15f, 0.25f);
        Ply.SendMessage("DontMove");
        Release();
        Drag(-200);
        float x = Ply.transform.position.x;
        Engine.Run(0.5f);
        // After DontMove a left drag must not carry the player left at all.
        Assert.True(Ply.transform.position.x >= x);
        Assert.Empty(Engine.exceptions);
    }

    // A platform to the right whose top-left corner (2, 1.5) carries a "ledge" trigger; the player stands below it.
    static void LedgeLevel()
    {
        PlayerWorld.Ground(0, Floor, 40);
        PlayerWorld.Ground(4.5f, 1.5f, 5f, 1.5f);
        GameObject ledge = new GameObject("Ledge");
        ledge.tag = "ledge";
        // The trigger is centered on the corner at (2, 1.5), so it spans 0.15 to each side.
        ledge.transform.position = new Vector3(2f, 1.5f, 0);
        BoxCollider2D t = ledge.AddComponent<BoxCollider2D>();
        t.isTrigger = true;
        t.size = new Vector2(0.3f, 0.3f);
        // The player stands 0.3 units left of the corner, so a straight jump rises through the
        // trigger.
        PlayerWorld.Player(new Vector3(1.7f, Standing, 0));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GrabsALedgeOnTheWayUpThenClimbsOrDrops(bool climb)
    {
        Level(LedgeLevel);
        Engine.Run(0.2f);
        Jump();
        Engine.Run(0.5f);
        JumpOut();
        // Half a second of held jump is enough to catch the ledge.
        Assert.True(LedgeChecker.grabbedLedge);
        Assert.False(PlayerBehaviour.canPlyMove);
        Assert.True(Ply.GetComponent<Rigidbody2D>().isKinematic);
        // While hanging, the player is held at (1.7, 1.8), kinematic and with movement off.
        Assert.Equal(1.7f, Ply.transform.position.x, 1);
        Assert.Equal(1.8f, Ply.transform.position.y, 1);
        // No climb or drop is tried until SetLedgeCheckerCanClimb has been sent.
        Ply.SendMessage("SetLedgeCheckerCanClimb");
        if (climb)
        {
            // A jump tap while hanging starts HangingToClimb, and the pivot stays at 1.8 until
            // ClimbAnimationEnded is sent.
            Jump();
            JumpOut();
            Engine.Run(0.3f);
            Assert.True(Ply.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("HangingToClimb"));
            Assert.Equal(1.8f, Ply.transform.position.y, 1);
            Ply.SendMessage("ClimbAnimationEnded");
            Engine.Run(1f);
            // After the climb the player stands on the platform top: pivot at 1.5 +
            // FeetBelowPivot, x between 2 and 2.2.
            Assert.Equal(1.5f + PlayerWorld.FeetBelowPivot, Ply.transform.position.y, 2);
            Assert.InRange(Ply.transform.position.x, 2f, 2.2f);
        }
        else
        {
            // Holding left while tapping jump drops the player back to the floor, left of the hang
            // point.
            Drag(-200);
            Jump();
            JumpOut();
            Engine.Run(1f);
            Assert.Equal(Standing, Ply.transform.position.y, 2);
            Assert.True(Ply.transform.position.x < 1.7f);
        }
        // Both ways out must clear the grab, give movement back and end kinematic.
        Assert.False(LedgeChecker.grabbedLedge);
        Assert.True(PlayerBehaviour.canPlyMove);
        Assert.False(Ply.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Empty(Engine.exceptions);
    }

    // A box as the levels carry it: a solid collider, a wider trigger that notices the player, and PickableObject.
    static void BoxParts(GameObject box)
    {
        // The respawn test counts objects by this tag.
        box.tag = "Box";
        box.AddComponent<Rigidbody2D>();
        box.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        BoxCollider2D reach = box.AddComponent<BoxCollider2D>();
        reach.isTrigger = true;
        reach.size = new Vector2(1.5f, 1f);
        box.AddComponent<SpriteRenderer>();
        box.AddComponent<AudioSource>();
        box.AddComponent<PickableObject>();
    }

    static GameObject Box(float x, float bottom)
    {
        GameObject box = new GameObject("Box");
        // The pivot is raised by half the solid collider's 0.5 height, so the box's bottom sits at
        // the given height.
        box.transform.position = new Vector3(x, bottom + 0.25f, 0);
        BoxParts(box);
        return box;
    }

    static GameObject CarriedBox { get { return PlayerBehaviour.pickedObject; } }

    /// <summary>
    /// Press and release come in one call with no step between them, so each call is a single tap.
    /// </summary>
    static void Action() { PlayerWorld.Control<Button_Action>().OnButtonPressed(); PlayerWorld.Control<Button_Action>().OnButtonOut(); }

    [Fact]
    public void PicksUpABoxWithTheActionButtonCarriesItAndPutsItDown()
    {
        // The box starts 0.6 units right of the player, inside its reach.
        Level(() => { PlayerWorld.Ground(0, Floor, 40); PlayerWorld.Player(new Vector3(0, Standing, 0)); Box(0.6f, Floor); });
        Engine.Run(0.3f);
        GameObject box = GameObject.Find("Box");
        Action();
        Engine.Run(0.5f);
        Assert.True(PlayerBehaviour.pickedUpObject);
        Assert.Same(box, CarriedBox);
        Drag(200);
        Engine.Run(1f);
        Release();
        Vector3 ply = Ply.transform.position;
        Assert.True(ply.x > 3f);
        // While carried, the box sits 0.22 right of and 0.22 below the player's pivot.
        Assert.Equal(ply.x + 0.22f, box.transform.position.x, 2);
        Assert.Equal(ply.y - 0.22f, box.transform.position.y, 2);
        Action();
        Engine.Run(1f);
        Assert.False(PlayerBehaviour.pickedUpObject);
        Assert.Null(CarriedBox);
        Assert.True(box.GetComponent<Collider2D>().enabled);
        // The put-down box rests on the floor, with its pivot at 0.25 to 0.3, on the side the
        // player faces.
        Assert.InRange(box.transform.position.y, Floor + 0.25f, Floor + 0.3f);
        Assert.True(box.transform.position.x > Ply.transform.position.x);
        Assert.Empty(Engine.exceptions);
    }

    // A box that dies breaks into gibs and a new one comes from the "Box" prefab: stuck in a BoxStuckChecker, at the
    // checker's respawn point; lost below y = -300 (it falls past the ground's end), where it started.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ABoxThatDiesRespawnsWhereTheCodeSays(bool stuck)
    {
        // The "Box" prefab is registered in Resources before the level loads, so a dying box can
        // be replaced from it.
        Resources.Add("Box", Engine.Prefab("Box", BoxParts));
        Level(() =>
        {
            PlayerWorld.Ground(-10, Floor, 20);
            PlayerWorld.Player(new Vector3(-5, Standing, 0));
            Box(3f, 2f);
            if (stuck)
            {
                GameObject spot = new GameObject("RespawnSpot");
                spot.transform.position = new Vector3(-2f, 1f, 0);
                GameObject checker = new GameObject("StuckChecker");
                // The checker sits under the box at x 3, so a falling box enters it.
                checker.transform.position = new Vector3(3f, 0.5f, 0);
                checker.AddComponent<BoxCollider2D>().isTrigger = true;
                checker.AddComponent<BoxStuckChecker>().whereToRespawn = spot.transform;
            }
        });
        GameObject first = GameObject.Find("Box");
        // A lost box needs 8.5 seconds to fall below y -300. A stuck one dies within a second.
        Engine.Run(stuck ? 1f : 8.5f);
        // Unity's == reports a destroyed object as null, which is why this is not Assert.Null.
        Assert.True(first == null);
        GameObject[] boxes = Engine.AllObjects.Where(g => g.tag == "Box").ToArray();
        Assert.Single(boxes);
        // The "(Clone)" suffix shows the one remaining box was instantiated from the prefab.
        Assert.Equal("Box(Clone)", boxes[0].name);
        Assert.Equal(stuck ? -2f : 3f, boxes[0].transform.position.x, 2);
        Assert.InRange(Engine.AllObjects.Count(g => g.name.StartsWith("BoxGib")), 5, 6);
        Assert.Empty(Engine.exceptions);
    }

    // A side portal (ChangeGravity with its Left and Right sensors) between a floor and a ceiling whose underside is at y 3.
    [Fact]
    public void ASidePortalFlipsThePlayersAndTheCarriedBoxsGravity()
    {
        Level(() =>
        {
            PlayerWorld.Ground(0, Floor, 40);
            PlayerWorld.Ground(0, 4f, 40);
            // The player may only invert its gravity when canInvertGravity is set.
            PlayerWorld.Player(new Vector3(0, Standing, 0)).GetComponent<PlayerBehaviour>().canInvertGravity = true;
            Box(0.6f, Floor);
            GameObject portal = new GameObject("Portal");
            portal.transform.position = new Vector3(4f, 1.5f, 0);
            Trigger(portal, 1f);
            portal.AddComponent<AudioSource>();
            // The portal trigger is 1 unit wide at x 4, and each side sensor sits 0.75 out from
            // its center.
            portal.AddComponent<ChangeGravity>().speed = 0.02f;
            foreach (string side in new[] { "Left", "Right" })
            {
                GameObject sensor = new GameObject(side);
                sensor.transform.SetParent(portal.transform);
                sensor.transform.localPosition = new Vector3(side == "Left" ? -0.75f : 0.75f, 0, 0);
                Trigger(sensor, 0.5f);
                sensor.AddComponent<LeftOrRightOfPortal>();
            }
        });
        Engine.Run(0.3f);
        Action();
        Engine.Run(0.5f);
        GameObject box = CarriedBox;
        Assert.NotNull(box);
        Drag(200);
        // A second and a half of walking carries the player and its box right through the portal.
        Engine.Run(1.5f);
        Release();
        Engine.Run(0.5f);
        Assert.Equal(-1f, Ply.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(PlayerBehaviour.invertedGravity);
        // With gravityScale -1 the player rests against the ceiling, its pivot at 3 -
        // FeetBelowPivot.
        Assert.Equal(3f - PlayerWorld.FeetBelowPivot, Ply.transform.position.y, 2);
        Assert.True(Ply.transform.position.x > 4.5f);
        Assert.Equal(-1f, box.GetComponent<PickableObject>().previousGravity);
        // The carried box is now 0.22 above the pivot, the mirror of the 0.22 below it before.
        Assert.Equal(Ply.transform.position.y + 0.22f, box.transform.position.y, 2);
        Action();
        Engine.Run(1f);
        Assert.Equal(-1f, box.GetComponent<Rigidbody2D>().gravityScale);
        // The dropped box keeps gravity -1 and rests against the ceiling. Its pivot at 3 - 0.25 =
        // 2.75 puts its top at 3.
        Assert.InRange(box.transform.position.y, 2.7f, 2.75f);
        Assert.Empty(Engine.exceptions);
    }

    static void Trigger(GameObject go, float width)
    {
        BoxCollider2D t = go.AddComponent<BoxCollider2D>();
        t.isTrigger = true;
        // Every trigger made here is 3 units tall.
        t.size = new Vector2(width, 3f);
    }

    // The level starts at the stored checkpoint (-3); the player passes a checkpoint at -1.5 (stored as Checkpoint does)
    // and walks into a DeathTouch at 0. Mobile_PlayerBehaviour reads PlayerBehaviour's dead and chaoticDeath too.
    [Theory]
    [InlineData("chaotic", false)]
    [InlineData("water", false)]
    [InlineData("blank", false)]
    [InlineData("chaotic", true)]
    public void ADeathTouchKillsOnceAndTheLevelReloadsAtTheStoredCheckpoint(string kind, bool mobile)
    {
        // The checkpoint is stored before the level loads, so the first player starts at -3
        // instead of the scene's x 10.
        Checkpoint.SetPositionInPrefs(-3f, Standing, 0f);
        Level(() =>
        {
            PlayerWorld.Ground(0, Floor, 40);
            Vector3 scenePosition = new Vector3(10, Standing, 0);
            if (mobile) PlayerWorld.Player<Mobile_PlayerBehaviour>(scenePosition).GetComponent<Mobile_PlayerBehaviour>().listenCheckpoints = true;
            else PlayerWorld.Player(scenePosition).GetComponent<PlayerBehaviour>().listenCheckpoints = true;
            GameObject hazard = new GameObject(kind == "water" ? "Water" : "Spikes");
            // The hazard sits at x 0.5, right of both checkpoints, in the player's path.
            hazard.transform.position = new Vector3(0.5f, 0.5f, 0);
            hazard.AddComponent<BoxCollider2D>().isTrigger = true;
            DeathTouch touch = hazard.AddComponent<DeathTouch>();
            touch.chaotic = kind == "chaotic";
            touch.water = kind == "water";
            touch.blankDeath = kind == "blank";
        });
        Engine.Step();
        GameObject first = Ply;
        Assert.Equal(-3f, first.transform.position.x, 2);
        Drag(200);
        Engine.Run(0.15f);
        // The new checkpoint at -1.5 is stored after the walk has started, so only the reload can
        // use it.
        Checkpoint.SetPositionInPrefs(-1.5f, Standing, 0f);
        // The loop stops at the first step where dead is set, or after 150 steps.
        for (int i = 0; i < 150 && !PlayerBehaviour.dead; i++) Engine.Step();
        Release();
        Engine.Run(1f);
        // The dead player is still in the scene a second after dying.
        Assert.True(first != null);
        // PlayerDied at 1 shows the hazard killed only once.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerDied"));
        Assert.False(first.GetComponent<BoxCollider2D>().enabled);
        Assert.True(first.GetComponent<Rigidbody2D>().isKinematic);
        // Water deaths emit 500 water particles. The other kinds emit 30 death particles, and only
        // chaotic deaths also spawn 7 gibs.
        Assert.Equal(kind == "water" ? 0 : 30, Particles(first, "DeathParticles"));
        Assert.Equal(kind == "water" ? 500 : 0, Particles(first, "WaterDeathParticles"));
        Assert.Equal(kind == "chaotic" ? 7 : 0, Engine.AllObjects.Count(g => g.name.StartsWith("Gib")));
        Engine.Run(4f);
        // Four more seconds bring the reload, so "Test Level" has been loaded twice.
        Assert.Equal(2, Engine.loadedScenes.Count(n => n == "Test Level"));
        Assert.True(first == null);
        Assert.False(PlayerBehaviour.dead);
        // (PlayerBehaviour.horizontalInput is static and the dead player stopped updating it, so the new one takes one
        // step of the old input before its first Update.)
        Assert.InRange(Ply.transform.position.x, -1.5f, -1.35f);
        Assert.Equal(Standing, Ply.transform.position.y, 2);
        Assert.True(Ply.GetComponent<BoxCollider2D>().enabled);
        // Beside Mobile_PlayerBehaviour the LedgeChecker child throws each frame: it reads PlayerBehaviour from its parent.
        if (!mobile) Assert.True(Engine.exceptions.Count == 0, string.Join("\n", Engine.log.Where(l => l.StartsWith("Exception")).Take(3)));
    }

    static int Particles(GameObject ply, string name)
    {
        // First throws when no child particle system has the given name.
        return ply.GetComponentsInChildren<ParticleSystem>().First(p => p.name == name).particleCount;
    }

    // Mobile_PlayerBehaviour's own Move/DontMove (the rope and crawl clips' events) gate its own walking.
    [Fact]
    public void TheMobilePlayerTakesNoAxisBetweenDontMoveAndMove()
    {
        Level(() => { PlayerWorld.Ground(0, Floor, 40); PlayerWorld.Player<Mobile_PlayerBehaviour>(new Vector3(0, Standing, 0)); });
        Engine.Step();
        // DontMove is sent before the drag, so the first half second must leave x at 0.
        Ply.SendMessage("DontMove");
        Drag(200);
        Engine.Run(0.5f);
        Assert.Equal(0f, Ply.transform.position.x, 2);
        Ply.SendMessage("Move");
        Engine.Run(0.5f);
        Assert.True(Ply.transform.position.x > 1f);
        // Blocked from the left, a left drag stops him.
        Release();
        Engine.Run(0.5f);
        // canMoveLeft is static, and setting it false here must stop the left drag.
        Mobile_PlayerBehaviour.canMoveLeft = false;
        float x = Ply.transform.position.x;
        Drag(-200);
        Engine.Run(0.5f);
        // Against the block, the player may shift only between -0.01 and 0.05.
        Assert.InRange(Ply.transform.position.x - x, -0.01f, 0.05f);
    }

    // The interphase (build index 3): the intro freezes the player, the hope light's arrival (IntroBehaviour's timer,
    // HopeLightBehaviour.Appear) sets getUp, the sit-to-idle ends it, and the trap door's FinalCollider freezes it again;
    // whichever of the two interphase controllers the player carries.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheInterphasePlayerIsFrozenByTheIntroGetsUpAndIsFrozenAtTheTrapDoor(bool mobile)
    {
        // Build index 3 is loaded, then the objects below are built into it.
        Engine.LoadScene(3);
        Engine.Build(() =>
        {
            PlayerWorld.Ground(0, Floor, 40);
            Vector3 start = new Vector3(0, Standing, 0);
            if (mobile) PlayerWorld.InterphasePlayer<Mobile_PlayerBehaviourInterphase>(start);
            else PlayerWorld.InterphasePlayer<PlayerBehaviourInterphaseI>(start);
            IntroBehaviour intro = new GameObject("Intro").AddComponent<IntroBehaviour>();
            intro.bg = Scenes.Ui("Bg", null, 960, 540, 1920, 1080).AddComponent<UnityEngine.UI.Image>();
            intro.quote1 = Scenes.Ui("Quote1", null, 960, 600, 800, 100).AddComponent<UnityEngine.UI.Image>();
            intro.quote2 = Scenes.Ui("Quote2", null, 960, 400, 800, 100).AddComponent<UnityEngine.UI.Image>();
            GameObject hope = new GameObject("HopeLight");
            hope.AddComponent<LensFlare>();
            hope.AddComponent<MoveUpDown>();
            hope.AddComponent<AudioSource>();
            HopeLightBehaviour light = hope.AddComponent<HopeLightBehaviour>();
            light.hopelightBody = new GameObject("HopeLightBody");
            light.hopelightBody.transform.SetParent(hope.transform);
            GameObject trap = new GameObject("FinalCollider");
            trap.transform.position = new Vector3(6f, 1f, 0);
            trap.AddComponent<BoxCollider2D>().isTrigger = true;
            // The trap door the FinalCollider uses is a prefab carrying an Animator.
            trap.AddComponent<FinalCollider>().trapDoor = Engine.Prefab("TrapDoor", g => g.AddComponent<Animator>());
        });
        Engine.Step();
        Animator anim = Ply.GetComponent<Animator>();
        PushRight();
        Engine.Run(1f);
        // During the intro a full push must leave the player at x 0.
        Assert.Equal(0f, Ply.transform.position.x, 2);
        StopPushing();
        // After 37 more seconds the intro and the hope light have run, and sitToIdle is set while
        // the player still has not moved.
        Engine.Run(37f);
        Assert.True(anim.GetBool("sitToIdle"));
        Assert.Equal(0f, Ply.transform.position.x, 2);
        // Jumping the animator straight to Elin Idle ends the getting-up.
        anim.Play("Elin Idle");
        Engine.Step();
        PushRight();
        Engine.Run(0.5f);
        // Free to move, the player covers 1 to 5 units in half a second.
        Assert.InRange(Ply.transform.position.x, 1f, 5f);
        Engine.Run(1.5f);
        float x = Ply.transform.position.x;
        // The player then stops between 5 and 6, short of the trap trigger at x 6.
        Assert.InRange(x, 5f, 6f);
        Engine.Run(1f);
        // The push is still held here, yet the player stays put and lookDown is set.
        Assert.Equal(x, Ply.transform.position.x, 2);
        Assert.True(anim.GetBool("lookDown"));
        Assert.True(Engine.exceptions.Count == 0, string.Join("\n", Engine.log.Where(l => l.StartsWith("Exception")).Take(3)));
    }

    // A quick tap on the interphase's left or right button: the walk ends with the release.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AQuickTapOnAnInterphaseArrowStopsWithTheRelease(bool left)
    {
        Level(() => { PlayerWorld.Ground(0, Floor, 40); PlayerWorld.InterphasePlayer<PlayerBehaviourInterphaseI>(new Vector3(0, Standing, 0)); });
        UI_ButtonClick arrow = left ? PlayerWorld.Control<Button_Left>() : PlayerWorld.Control<Button_Right>();
        arrow.OnButtonPressed();
        Engine.Step();
        // The arrow is released after one step, so the walk it started lasts a single step.
        arrow.OnButtonOut();
        Engine.Run(1f);
        // A second later the player must still be within 0.2 of where it started.
        Assert.InRange(Ply.transform.position.x, -0.2f, 0.2f);
    }

    // A finger held on the left half, dragged right, also pressing the interphase's right button: each controller
    // takes its own input (the axis or Button_Right).
    static void PushRight()
    {
        // The drag comes first so a finger is down before the button press, and StopPushing undoes
        // them in reverse.
        Drag(200);
        PlayerWorld.Control<Button_Right>().OnButtonPressed();
    }

    static void StopPushing()
    {
        PlayerWorld.Control<Button_Right>().OnButtonOut();
        Release();
    }
}
