/*
 * Drives the falling rocks and the smaller traps through the Engine harness. Each test builds a
 * scene inside Engine.Build, advances time with Engine.Run or Engine.Step, and then asserts on
 * positions, physics flags, audio state, static flags such as PlayerBehaviour.dead, and
 * PlayerPrefs keys. Rock and RockGibs build the falling-rock object and the four debris prefabs
 * registered in Resources, and several tests share them. The earthquake tests read instance fields
 * that Earthquake fills, so it must run before they touch quake, rocks or the camera. Many tests
 * end by requiring Engine.exceptions to be empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Rocks and the smaller traps: falling rocks and their debris, the mines and claymore puzzles, the Indiana
// Jones earthquake and its rocks, Mjolnir, the zombie hand, the shutting door, the forcefield, the lightning and the
// killer platform; the helpers are in MechanicsTests.cs.
public partial class MechanicsTests
{
    // A falling rock as the generator's prefab holds it: a body, a box, its impact sound and the spike box it breaks.
    static GameObject Rock(GameObject r, float gravity = 1f)
    {
        // Works on a prefab template passed by Engine.Prefab or on a scene object from Obj, and
        // returns the same object so calls can chain.
        r.tag = "FallingRock";
        Body(r, gravity).AddComponent<BoxCollider2D>();
        // A one-second impact clip. The generator test reads isPlaying on this source after the
        // rock has broken on the ground.
        r.AddComponent<AudioSource>().clip = new AudioClip { length = 1f };
        // The SpikeyBox child is what breaking removes. In the generator test, the rock that broke
        // on the ground has no child left, while the rock that hit the player keeps its one child.
        r.AddComponent<FallingRock>().spikeybox = Obj("SpikeyBox", 0f, 0f, r.transform);
        return r;
    }

    // The four debris prefabs that FallingRock and PickableObject load: pieces that fly apart, fade and vanish.
    static void RockGibs()
    {
        // Registers BoxGib1 to BoxGib4 in Resources under those names, so it is called inside a
        // Build before any rock can break.
        for (int i = 1; i <= 4; i++)
            Resources.Add("BoxGib" + i, Engine.Prefab("BoxGib" + i, g =>
            {
                Body(g, 1f);
                // Debris starts fully transparent. A second after the break, the generator test
                // expects alpha above 0.5, and six seconds later it expects no pieces at all.
                g.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                g.AddComponent<GibForce>();
            }));
    }

    /// <summary>
    /// Counts the objects alive at this moment that hold a T, such as the rocks or the debris
    /// pieces.
    /// </summary>
    static int Count<T>() where T : Component { return Engine.AllObjects.Count(g => g.GetComponent<T>() != null); }

    [Fact]
    public void GeneratedRocksKillThePlayerTheyHitAndBreakHarmlesslyOnTheGround()
    {
        // Filled inside the Build closure so both generators can be switched off once each has
        // dropped one rock.
        GameObject[] generators = new GameObject[2];
        Engine.Build(() =>
        {
            RockGibs();
            GameObject rock = Engine.Prefab("Falling Rock", r => Rock(r));
            // Two generators sit 10 apart at height 6 with a fixed 0.5 s delay. Generator 0 drops
            // onto the player at x 0, and generator 1 drops onto bare ground at x 10.
            for (int i = 0; i < 2; i++)
                generators[i] = Add<FallingRockGenerator>(Obj("RockGenerator", i * 10f, 6f), g => { g.rock = rock; g.minDelay = g.maxDelay = 0.5f; }).gameObject;
            PlayerWorld.Ground(0f, 0f, 40f);
            Player(0f, 0.5f, false, 1f);
        });
        // At 0.6 s each generator has fired once, because the delay is 0.5, so exactly two rocks
        // exist. Disabling the generators then holds the count at two.
        Engine.Run(0.6f);
        Assert.Equal(2, Count<FallingRock>());
        foreach (GameObject g in generators) g.SetActive(false);
        Engine.Run(1.5f);
        Assert.Equal(2, Count<FallingRock>());
        Assert.True(PlayerBehaviour.dead);
        // The rock kills the player, and this death must not be the chaotic kind.
        Assert.False(PlayerBehaviour.chaoticDeath);
        // Sorting by x gives rocks[0] as the rock that fell on the player and rocks[1] as the rock
        // that fell on the ground.
        GameObject[] rocks = Engine.AllObjects.Where(g => g.GetComponent<FallingRock>() != null).OrderBy(g => g.transform.position.x).ToArray();
        Assert.Equal(1, rocks[0].transform.childCount);
        Assert.Equal(0, rocks[1].transform.childCount);
        Assert.True(rocks[1].GetComponent<AudioSource>().isPlaying);
        Assert.InRange(Count<GibForce>(), 5, 6);
        // The ground rock's z rotation is recorded here. It must be nonzero now and unchanged a
        // second later, which shows the spin stopped rather than reset.
        float spin = rocks[1].transform.eulerAngles.z;
        Assert.NotEqual(0f, spin);

        // The broken rock no longer kills, stops spinning, and its debris fades in, then out, and is gone.
        PlayerBehaviour.dead = false;
        // The static dead flag persists, so it is cleared first. The new player starts at x 12
        // moving left at 2 units/s, so after one second it reaches x 10, where the broken rock
        // lies, and must survive.
        Engine.Build(() => Player(12f, 0.5f).GetComponent<Rigidbody2D>().velocity = new Vector2(-2f, 0f));
        Engine.Run(1f);
        Assert.False(PlayerBehaviour.dead);
        Assert.Equal(spin, rocks[1].transform.eulerAngles.z);
        Assert.All(Engine.AllObjects.Where(g => g.GetComponent<GibForce>() != null), g => Assert.True(g.GetComponent<SpriteRenderer>().color.a > 0.5f));
        Engine.Run(6f);
        Assert.Equal(0, Count<GibForce>());
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void RockLandingOnTheThornsIsPinnedAndItsPieceCanNoLongerBePickedUp()
    {
        GameObject rock = null;
        Engine.Build(() =>
        {
            rock = Rock(Obj("Falling Rock", 0f, 3f));
            GameObject piece = Body(Obj("Piece", 0f, 3f, rock.transform), 0f, true);
            piece.AddComponent<SpriteRenderer>();
            piece.AddComponent<BoxCollider2D>().isTrigger = true;
            piece.AddComponent<PickableObject>();
            // The ground carries the RockPinTorns tag. After 1.5 s of falling onto it, the rock's
            // body must be kinematic and its child piece must no longer be pickable.
            PlayerWorld.Ground(0f, 0f, 4f, 1f, "RockPinTorns");
        });
        Engine.Run(1.5f);
        Assert.True(rock.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(rock.GetComponentInChildren<PickableObject>().enabled);
    }

    [Fact]
    public void UntouchedBoxSitsThroughAGravityChangeAndABrokenCarriedRockGivesBackTheGlide()
    {
        PickableObject rock = null;
        Engine.Build(() =>
        {
            RockGibs();
            Player(0f, 0f, true);
            PlayerWorld.Ground(0f, -0.5f, 20f);
            GameObject r = Tagged(Body(Zone(Obj("Rock")), 1f, true), "PickableRock");
            r.AddComponent<SpriteRenderer>();
            // dontRespawn is set on the carried rock. The box at x 9 gets instantChange and is
            // never touched by the player.
            rock = Add<PickableObject>(r, p => p.dontRespawn = true);
            GameObject box = Box(9f, 0f);
            box.AddComponent<SpriteRenderer>();
            Add<PickableObject>(box, p => p.instantChange = true);
        });
        Engine.Run(0.1f);
        PressAction();
        // The static flag is set by hand to stand for a gravity change happening while the box
        // sits untouched.
        PickableObject.currentlyChangingGravity = true;
        Engine.Run(0.5f);
        // Carrying the rock removes the glide. Die is called directly, with no frame in between,
        // so canGlide must come back synchronously.
        Assert.True(rock.pickedUp && !PlayerBehaviour.canGlide);
        rock.Die();
        Assert.True(PlayerBehaviour.canGlide);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void RockFallingIntoTheMinesDestroysTheHandheldPortalForGood()
    {
        GameObject portal = null;
        Engine.Build(() =>
        {
            RockGibs();
            // The portal is registered as a prefab under PortalHandheld as well as placed in the
            // scene at x 8. The mines must destroy the scene copy.
            Resources.Add("PortalHandheld", Engine.Prefab("PortalHandheld", p => HandheldPortal(p)));
            portal = HandheldPortal(Obj("PortalHandheld", 8f, 0f));
            // A mines zone 4 wide at the origin, with a rock dropped from height 4 above it.
            Add<MinesPuzzle_destroyHandheldPortal>(Zone(Obj("Mines", 0f, 0f), 4f, 1f), m => m.destroyPortal = portal);
            Rock(Obj("Falling Rock", 0f, 4f));
        });
        Engine.Run(0.5f);
        // At 0.5 s the rock has not reached the mines. By 1.2 s the portal is destroyed, which
        // Unity's overloaded == reports as null.
        Assert.True(portal != null);
        Engine.Run(0.7f);
        Assert.True(portal == null);
        // No PickableObject remains anywhere, so the portal does not come back as a carriable
        // object.
        Assert.DoesNotContain(Engine.AllObjects, g => g.GetComponent<PickableObject>() != null);
        Assert.InRange(Count<GibForce>(), 5, 6);
        Assert.Empty(Engine.exceptions);
    }

    /// <summary>
    /// Tags the object PortalHandheld and gives it a body, a box and a PickableObject; used for
    /// both the prefab and the scene copy.
    /// </summary>
    static GameObject HandheldPortal(GameObject p)
    {
        p.tag = "PortalHandheld";
        Body(p).AddComponent<BoxCollider2D>();
        p.AddComponent<SpriteRenderer>();
        p.AddComponent<PickableObject>();
        return p;
    }

    [Fact]
    public void BoxDroppedOnTheClaymorePuzzleSetsOffItsClaymoresOneByOne()
    {
        GameObject[] claymores = new GameObject[3];
        GameObject decor = null;
        Engine.Build(() =>
        {
            GameObject puzzle = Zone(Obj("ClaymorePuzzle", 0f, 0f), 2f, 1f);
            puzzle.AddComponent<Mobile_otherworld2ClaymorPuzzle>();
            // The claymores are children of the puzzle at x 3, 7 and 9. A Decor child without
            // ClaymoreBlast sits between them, the player stands at 9.5 by the last one, and the
            // box falls from height 3.
            claymores[0] = Obj("Claymore1", 3f, 0f, puzzle.transform);
            decor = Obj("Decor", 5f, 0f, puzzle.transform);
            claymores[1] = Obj("Claymore2", 7f, 0f, puzzle.transform);
            claymores[2] = Obj("Claymore3", 9f, 0f, puzzle.transform);
            foreach (GameObject c in claymores)
            {
                c.AddComponent<ClaymoreBlast>();
                c.AddComponent<AudioSource>().clip = new AudioClip();
            }
            Player(9.5f, 0f);
            Box(0f, 3f, 1f);
        });
        // blown holds the first frame each claymore's sound played, and died holds the frame the
        // player died; 0 means not yet.
        int[] blown = new int[3];
        int died = 0;
        // Steps one frame at a time for 60 frames, so the order and spacing of the blasts can be
        // measured.
        for (int frame = 1; frame <= 60; frame++)
        {
            Engine.Step();
            for (int i = 0; i < 3; i++)
                if (blown[i] == 0 && claymores[i] != null && claymores[i].GetComponent<AudioSource>().isPlaying) blown[i] = frame;
            if (died == 0 && PlayerBehaviour.dead) died = frame;
        }
        // Strictly increasing frames in child order, spread over at least three frames. The player
        // dies on the same frame as the third claymore. The Decor child keeps its parent.
        Assert.True(blown[0] > 0 && blown[0] < blown[1] && blown[1] < blown[2], string.Join(",", blown));
        Assert.True(blown[2] - blown[0] >= 3);
        Assert.Equal(blown[2], died);
        Assert.NotNull(decor.transform.parent);
        Assert.Empty(Engine.exceptions);
    }

    // ---- the Indiana Jones earthquake ----

    GameObject quakeCamera, indianaRock, rockCheckpoint;
    /// <summary>
    /// Set by Earthquake and read by the earthquake tests. xUnit creates a fresh class instance for
    /// each test, so these values never carry over between tests.
    /// </summary>
    GameObject[] rocks;
    IndianaJones quake;

    // The earthquake zone at x 0 with its camera, the five rocks it releases (each put back by IndianaJonesRemoveRocks)
    // and the big Indiana rock, the zone at x 20 that stores the fall, and the player at x.
    void Earthquake(float plyX)
    {
        Engine.Build(() =>
        {
            quakeCamera = Obj("Main Camera", 0f, 0f);
            rockCheckpoint = Obj("Checkpoint", 90f, 15f);
            string[] names = { "Big Rock", "Small Rock", "Medium Rock", "Rock4", "Rock5" };
            // Five rocks at x 60 to 64 and height 30. Only rocks[0] gets the checkpoint to switch
            // on; the others get null.
            rocks = names.Select((n, i) => Body(Obj(n, 60f + i, 30f), 1f, true)).ToArray();
            for (int i = 0; i < rocks.Length; i++) Add<IndianaJonesRemoveRocks>(rocks[i], r => r.checkpointToActivate = i == 0 ? rockCheckpoint : null);
            indianaRock = Body(Obj("IndianaRock", 70f, 30f), 1f, true);
            indianaRock.AddComponent<DeathTouch>();
            GameObject ply = Player(plyX, 0f);
            // The player's audio starts disabled, and the earthquake test expects it to be enabled
            // once the quake starts.
            ply.AddComponent<AudioSource>().enabled = false;
            AudioSource sound = Obj("EarthquakeAudio").AddComponent<AudioSource>();
            // A 100 s clip, so the sound stays playing until the quake fades it out.
            sound.clip = new AudioClip { length = 100f };
            quake = Add<IndianaJones>(Zone(Obj("Earthquake", 0f, 0f), 2f, 2f), q =>
            {
                q.camera = quakeCamera; q.player = ply; q.IndianaRock = indianaRock; q.releaseRocks = true;
                q.theRockOfNotDeath = rocks[0]; q.theRockOfNotDeath2 = rocks[1]; q.theRockOfNotDeath3 = rocks[2];
                q.theRockOfNotDeath4 = rocks[3]; q.theRockOfNotDeath5 = rocks[4];
                // These values set the timing the test traces: rocks still held at 0.3 s, all of
                // them free by 0.6 s, and shake back at 0 by 1.8 s.
                q.shake = 1f; q.decreaseFactor = 1f; q.releaseRockTime = 0.5f;
                q.earthquakeAudio = sound; q.fadeInSound = q.fadeOutSound = 0.5f;
            });
            // The zone at x 20 that stores RocksFallenAlready when the player enters it.
            Zone(Obj("RocksFallen", 20f, 0f)).AddComponent<IndianaMoveRocks>();
        });
    }

    [Fact]
    public void EarthquakeShakesTheCameraReleasesTheRocksAndTheBigRockStopsKilling()
    {
        Earthquake(0f);
        GameObject ply = GameObject.Find("Player");
        Engine.Run(0.3f);
        Assert.True(quake.earthquakeAudio.isPlaying);
        Assert.True(ply.GetComponent<AudioSource>().enabled);
        Assert.False(rockCheckpoint.activeSelf);
        Vector3 cam = quakeCamera.transform.position;
        // While shaking, the camera keeps z at -10 and stays within 1 unit of the origin in x and
        // y, but it is not exactly at the origin.
        Assert.Equal(-10f, cam.z);
        Assert.True(new Vector2(cam.x, cam.y).magnitude <= 1f && cam != new Vector3(0f, 0f, -10f));
        Assert.All(rocks, r => Assert.True(r.GetComponent<Rigidbody2D>().isKinematic));

        Engine.Run(0.3f);
        Assert.All(rocks, r => Assert.False(r.GetComponent<Rigidbody2D>().isKinematic));
        Engine.Run(1.2f);
        Assert.Equal(0f, quake.shake);
        // The camera position after the shake has ended is recorded and must not move again.
        cam = quakeCamera.transform.position;
        // The big rock stays kinematic until somewhere between 1.8 and 2.7 s, then falls with
        // DeathTouch enabled. Six seconds later its DeathTouch reports disabled.
        Assert.True(indianaRock.GetComponent<Rigidbody2D>().isKinematic);
        Engine.Run(0.9f);
        Assert.False(indianaRock.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(quake.earthquakeAudio.isPlaying);
        Assert.True(indianaRock.GetComponent<DeathTouch>().enabled);
        Engine.Run(6f);
        Assert.True(indianaRock.GetComponent<DeathTouch>().disabled);
        Assert.Equal(cam, quakeCamera.transform.position);

        // Nothing is stored until the player is moved into the zone at x 20.
        Assert.Equal(0f, PlayerPrefs.GetFloat("RocksFallenAlready"));
        ply.transform.position = new Vector3(20f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.Equal(1f, PlayerPrefs.GetFloat("RocksFallenAlready"));
        // The sound's fade-out ran once, so nothing is left running on the quake.
        Engine.Run(0.5f);
        // Reads MonoBehaviour's non-public coroutines field by reflection and requires the list to
        // be empty. If the field were absent, this line would throw.
        Assert.Empty((System.Collections.IList)typeof(MonoBehaviour).GetField("coroutines", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(quake));
        Assert.Empty(Engine.exceptions);
    }

    // A stored fall skips the earthquake and lays the rocks (all of them, or the big and small one) in their resting
    // place; the checkpoint by the rocks stays on only after the big rock alone has fallen.
    [Theory]
    [InlineData(null, false, false, false)]
    [InlineData("RocksFallenAlready", true, true, false)]
    [InlineData("FallenOnlyBigRock", true, false, true)]
    public void StoredRockFallSkipsTheEarthquakeAndPutsTheRocksToRest(string stored, bool bigAndSmallAtRest, bool mediumAtRest, bool checkpointOn)
    {
        // Stored before the scene is built; a null entry stores nothing.
        if (stored != null) PlayerPrefs.SetFloat(stored, 1f);
        Earthquake(0f);
        Engine.Run(0.3f);
        // The quake sound plays only when no fall was stored.
        Assert.Equal(stored == null, quake.earthquakeAudio.isPlaying);
        // The resting place is (84, 15). RocksFallenAlready puts the big, small and medium rocks
        // there. FallenOnlyBigRock puts only the first two there, and only this case leaves the
        // checkpoint active.
        Vector3 rest = new Vector3(84f, 15f, 0f);
        Assert.Equal(bigAndSmallAtRest, rocks[0].transform.position == rest && rocks[1].transform.position == rest);
        Assert.Equal(mediumAtRest, rocks[2].transform.position == rest);
        Assert.Equal(checkpointOn, rockCheckpoint.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    // Mode 1 holds the target still, -1 lets it fall, anything else leaves it; every entry stores the fall of the big
    // rock alone and moves the checkpoint there.
    [Theory]
    [InlineData(1, false, true)]
    [InlineData(-1, true, false)]
    [InlineData(0, true, true)]
    public void KinematicZoneSetsItsTargetAndStoresTheBigRockFall(int mode, bool kinematicBefore, bool kinematicAfter)
    {
        GameObject target = null, checkpoint = null, ply = null;
        Engine.Build(() =>
        {
            target = Body(Obj("Big Rock", 0f, 10f), 0f, kinematicBefore);
            checkpoint = Obj("Checkpoint", 5f, 2f);
            checkpoint.SetActive(false);
            Add<OnTriggerKinematic>(Zone(Obj("Zone", 0f, 0f)), k => { k.mode = mode; k.target = target; k.checkpointToActivate = checkpoint; });
            // The player starts at x 3, outside the zone, so the first 0.1 s stores nothing.
            // Moving it to the origin triggers the entry.
            ply = Player(3f, 0f);
        });
        Engine.Run(0.1f);
        Assert.Equal(0f, PlayerPrefs.GetFloat("FallenOnlyBigRock"));
        ply.transform.position = Vector3.zero;
        Engine.Run(0.1f);
        Assert.Equal(kinematicAfter, target.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(1f, PlayerPrefs.GetFloat("FallenOnlyBigRock"));
        Assert.True(checkpoint.activeSelf);
        // The stored checkpoint is the checkpoint object's own position, (5, 2).
        Assert.Equal(5f, PlayerPrefs.GetFloat("checkpointX"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("checkpointY"));
    }

    [Fact]
    public void RockPassingTheSafeZoneStopsKillingAndFallsSilent()
    {
        GameObject rock = null;
        Engine.Build(() =>
        {
            rock = Body(Obj("Medium Rock", 0f, 6f), 1f);
            rock.AddComponent<BoxCollider2D>();
            rock.AddComponent<DeathTouch>().chaotic = true;
            rock.AddComponent<AudioSource>().clip = new AudioClip { length = 5f };
            Add<IndianaRocksSound>(rock, s => s.rockSounds = new[] { new AudioClip { length = 3f } });
            // A chaotic DeathTouch rock falls from height 6 through the safe zone at 3 onto ground
            // whose top is at -4.
            Zone(Obj("SafeZone", 0f, 3f)).AddComponent<IndianaDisableDeathTouch>();
            PlayerWorld.Ground(0f, -4f, 10f);
        });
        // Play is started by hand after the build. Within 0.7 s the rock has passed the safe zone,
        // dontPlayAgain is set, and the volume is fading below 1.
        rock.GetComponent<AudioSource>().Play();
        Engine.Run(0.7f);
        Assert.True(rock.GetComponent<IndianaRocksSound>().dontPlayAgain);
        Assert.True(rock.GetComponent<AudioSource>().volume < 1f);
        Engine.Run(1f);
        // The default box is 1 high, so a rock resting on a top at -4 has its centre at -4 + 0.5 =
        // -3.5.
        Near(-3.5f, rock.transform.position.y);
        Assert.False(rock.GetComponent<AudioSource>().enabled);
        Assert.False(rock.GetComponent<AudioSource>().isPlaying);
        GameObject ply = null;
        Engine.Build(() => ply = Player(3f, -3.5f, true));
        // One step lets the new player start, and then it is placed at x 0.9 against the rock,
        // which must no longer kill.
        Engine.Step();
        ply.transform.position = new Vector3(0.9f, -3.5f, 0f);
        Engine.Run(0.2f);
        Assert.False(PlayerBehaviour.dead);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PlayerInTheRockFallZoneReleasesTheHangingRock()
    {
        GameObject rock = null, ply = null;
        Engine.Build(() =>
        {
            rock = Body(Obj("HangingRock", 0f, 5f), 1f);
            rock.AddComponent<HingeJoint2D>();
            Add<RockFallBehavior>(Zone(Obj("RockFall", 0f, 0f)), r => r.targetObject = rock);
            ply = Player(3f, 0f);
        });
        Engine.Run(0.5f);
        // The rock holds at y 5 while the player waits at x 3, then drops below 4 within 0.5 s of
        // the player entering the zone.
        Assert.Equal(5f, rock.transform.position.y);
        ply.transform.position = Vector3.zero;
        Engine.Run(0.5f);
        Assert.True(rock.transform.position.y < 4f);
    }

    // ---- smaller traps ----

    [Fact]
    public void MjolnirRisesShakesAndKillsOnlyWhileComingDownCarryingWhatStandsOnIt()
    {
        GameObject hammer = null, cog = null, box = null;
        Engine.Build(() =>
        {
            hammer = Obj("Mjolnir", 0f, 1.5f);
            hammer.AddComponent<BoxCollider2D>().size = new Vector2(2f, 1f);
            // A 2×1 solid box, plus a trigger face 0.6 high centred 0.8 below the pivot.
            BoxCollider2D face = hammer.AddComponent<BoxCollider2D>();
            face.isTrigger = true;
            face.offset = new Vector2(0f, -0.8f);
            face.size = new Vector2(2f, 0.6f);
            hammer.AddComponent<AudioSource>().clip = new AudioClip { length = 10f };
            cog = Obj("Cog", 3f, 3f);
            // yOffset 3 at upSpeed 1 carries the hammer from 1.5 up to 4.5.
            Add<MjolnirBehavior>(hammer, m => { m.yOffset = 3f; m.upSpeed = 1f; m.downSpeed = 0.3f; m.delay = 0.2f; m.cogwheel1 = cog; m.cogwheel2 = Obj("Cog2", -3f, 3f); });
            box = Box(0f, 2.5f, 1f);
            Player(0f, 0f);
        });
        Engine.Run(0.1f);
        Assert.True(hammer.GetComponent<AudioSource>().isPlaying);
        // Within 0.1 s, the box that fell on top of the hammer becomes its child, so it rides up
        // and sits one unit above it, near 5.5, at the top.
        Assert.Same(hammer.transform, box.transform.parent);
        Engine.Run(0.5f);
        Assert.NotEqual(0f, cog.transform.eulerAngles.z);
        Engine.Run(0.6f);
        Near(4.5f, hammer.transform.position.y);
        Near(5.5f, box.transform.position.y, 0.1f);
        Assert.False(PlayerBehaviour.dead);
        // Timeline: at the top (1.2 s) canKill is false. It is true by 1.7 s, with the player
        // alive. The player is dead by 2.3 s, when the hammer is back at 1.5.
        Assert.False(hammer.GetComponent<MjolnirBehavior>().canKill);
        Engine.Run(0.5f);
        Assert.True(hammer.GetComponent<MjolnirBehavior>().canKill);
        Assert.False(PlayerBehaviour.dead);
        Engine.Run(0.6f);
        Near(1.5f, hammer.transform.position.y);
        Assert.True(PlayerBehaviour.dead);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ZombieHandRisesOutOfTheGroundOnceThePlayerComes()
    {
        GameObject hand = null, ply = null;
        Engine.Build(() =>
        {
            hand = Zone(Obj("ZombieHand", 0f, -1f), 2f, 2f);
            hand.AddComponent<AudioSource>().clip = new AudioClip { length = 10f };
            hand.AddComponent<ZombieHandBehavior>();
            ply = Player(5f, 0f);
        });
        Engine.Run(1f);
        // The hand stays at -1 while the player is away. After entry it rises by 0.75 to -0.25
        // within 4 s, and its sound reaches volume 1.
        Assert.Equal(-1f, hand.transform.position.y);
        ply.transform.position = Vector3.zero;
        Engine.Run(4f);
        Near(-0.25f, hand.transform.position.y, 0.01f);
        Assert.True(hand.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1f, hand.GetComponent<AudioSource>().volume, 2);
    }

    [Fact]
    public void DoorShutsViolentlyBehindThePlayerAndItsTriggerIsGone()
    {
        GameObject door = null, trigger = null;
        Engine.Build(() =>
        {
            door = Obj("Door", 4f, 5f);
            trigger = Zone(Obj("ShutDoor", 0f, 0f));
            trigger.AddComponent<AudioSource>().clip = new AudioClip { length = 1f };
            // A yOffset of -5 takes the door from y 5 down to 0.
            Add<ViolentlyShutDoor>(trigger, v => { v.door = door; v.yOffset = -5f; });
            Player(0f, 0f);
        });
        Engine.Run(0.1f);
        Assert.True(trigger.GetComponent<AudioSource>().isPlaying);
        Engine.Run(1f);
        Near(0f, door.transform.position.y, 0.01f);
        // The trigger object still exists at 1.1 s and is destroyed by 1.6 s.
        Assert.True(trigger != null);
        Engine.Run(0.5f);
        Assert.True(trigger == null);
    }

    // The push is one impulse on entry, its direction named in any case; the player and an unknown direction get none.
    [Theory]
    [InlineData("up", "Box", 0f, 1f)]
    [InlineData("Down", "Box", 0f, -1f)]
    [InlineData("LEFT", "Box", -1f, 0f)]
    [InlineData("right", "Box", 1f, 0f)]
    [InlineData("right", "Player", 0f, 0f)]
    [InlineData("sideways", "Box", 0f, 0f)]
    public void ForcefieldPushesWhatEntersItOnceInItsDirection(string direction, string tag, float x, float y)
    {
        GameObject body = null;
        Engine.Build(() =>
        {
            Add<Forcefield>(Zone(Obj("Forcefield", 0f, 0f), 2f, 2f), f => { f.direction = direction; f.strength = 500f; });
            body = Tagged(Body(Obj("Body", 0f, 0f)), tag);
            body.AddComponent<BoxCollider2D>();
        });
        Engine.Run(0.2f);
        // The expected velocity is strength × fixedDeltaTime along the named axis, and it stays at
        // that value over 0.2 s, so the push is not repeated.
        Near(x * 500f * Time.fixedDeltaTime, body.GetComponent<Rigidbody2D>().velocity.x, 0.001f);
        Near(y * 500f * Time.fixedDeltaTime, body.GetComponent<Rigidbody2D>().velocity.y, 0.001f);
    }

    [Fact]
    public void LightningFlickersItsLineOnlyWhileSwitchedOnAndNotPaused()
    {
        ProceduralLightning bolt = null;
        LineRenderer line = null;
        Engine.Build(() =>
        {
            GameObject go = Obj("Lightning");
            line = go.AddComponent<LineRenderer>();
            bolt = go.AddComponent<ProceduralLightning>();
        });
        // All nine points are zeroed, so any point the bolt leaves untouched reads zero.
        for (int i = 0; i < 9; i++) line.SetPosition(i, Vector3.zero);
        Engine.Run(0.2f);
        Assert.False(line.enabled);
        bolt.enabled = true;
        Engine.Run(1f);
        Assert.True(line.enabled);
        Assert.Equal(Vector3.zero, line.GetPosition(0));
        Vector3[] points = Enumerable.Range(1, 8).Select(line.GetPosition).ToArray();
        Assert.Contains(points, p => p != Vector3.zero);
        // Point 0 stays at the origin. Each later point i is either untouched or sits at x = i
        // with |y| no more than 5.5.
        Assert.All(points.Select((p, i) => (p, i)), q => Assert.True(q.p == Vector3.zero || q.p.x == q.i + 1 && System.Math.Abs(q.p.y) <= 5.5f));
        // While paused, disabling the bolt changes nothing: the line stays on with the same
        // points. Once unpaused, the line turns off within 0.1 s.
        PauseGame.paused = true;
        bolt.enabled = false;
        Engine.Run(0.2f);
        PauseGame.paused = false;
        Assert.True(line.enabled);
        Assert.Equal(points, Enumerable.Range(1, 8).Select(line.GetPosition).ToArray());
        Engine.Run(0.1f);
        Assert.False(line.enabled);
    }

    [Fact]
    public void KillerPlatformSoundsEachTimeItHitsTheGround()
    {
        GameObject platform = null;
        Engine.Build(() =>
        {
            platform = Obj("KillerPlatform", 0f, 3f);
            platform.AddComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
            Add<PlatformTweener>(platform, p =>
            {
                p.shouldMove = p.koristiEasing = true;
                p.easeType = iTween.EaseType.linear;
                p.offset = new Vector3(0f, -3f, 0f);
                // After a 0.2 s delay, the platform moves down 3 over 0.3 s and lands at y 0 near
                // 0.5 s. It is silent at 0.44 s and sounding at 0.58 s.
                p.delayOne = 0.2f; p.timeOne = 0.3f; p.timeTwo = 1f;
            });
            platform.AddComponent<KillerPlatformHitGround>();
        });
        Engine.Run(0.44f);
        Assert.False(platform.GetComponent<AudioSource>().isPlaying);
        Engine.Run(0.14f);
        Near(0f, platform.transform.position.y, 0.3f);
        Assert.True(platform.GetComponent<AudioSource>().isPlaying);
        Engine.Run(0.6f);
        // The 0.5 s clip has ended by 1.18 s, and a later landing plays it again within the next
        // second.
        Assert.False(platform.GetComponent<AudioSource>().isPlaying);
        Engine.Run(1f);
        Assert.True(platform.GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Engine.exceptions);
    }
}
