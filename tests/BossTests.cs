/*
 * Builds the boss fight, the endings, the credits and the demo exits from hand-made objects and
 * prefabs on top of the shared story-world setup. Each test then steps the engine and checks the
 * timeline its scene is expected to follow. BossClip, PortalPrefab, StalagmitePrefab, Slots,
 * WithQuake and PhaseTwoFight assemble the fight pieces that several tests reuse, and
 * StalagmiteHits forces a stalagmite onto the boss. Boss health, the fight's continue and
 * earthquake flags and the fall flag are statics that outlive a scene, so tests set the ones they
 * depend on, such as BossHealth.health and SetPlyFall.stop, before acting. Engine.Run takes
 * seconds, and each assert sits at a point on that timeline.
 */
using System.Linq;
using GAF.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The boss fight, the endings and the credits, run from their starts as in StoryTests.
public class BossTests : StoryWorld
{
    // The fight's static flags as a freshly started game has them (they outlive a scene).

    // The boss's clip as its animation asset sets it up.
    static GAFMovieClip BossClip(GameObject go)
    {
        // The frames run in back-to-back ranges, from Intro at 1–30 to Shift Side IN at 131–140.
        // The asserts compare currentSequence.name against these names.
        GAFMovieClip boss = Clip<GAFMovieClip>(go, ("Intro", 1, 30), ("Idle", 31, 60), ("Special Attack", 61, 90), ("Injured", 91, 100),
            ("Death", 101, 120), ("Shift Side OUT", 121, 130), ("Shift Side IN", 131, 140));
        boss.playAutomatically = true;
        // Once makes each sequence stop at its last frame instead of looping. The phase-two death
        // test switches its clip to Loop on Idle.
        boss.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Once);
        return boss;
    }

    // A portal whose arm strikes at frame 23 of its clip; the portal goes when the clip ends.
    static GameObject PortalPrefab()
    {
        return Engine.Prefab("BlackPortal", portal =>
        {
            portal.AddComponent<ParticleSystem>();
            portal.AddComponent<BossFightPortalBehaviour>();
            GameObject arm = new GameObject("Arm");
            arm.transform.SetParent(portal.transform);
            Clip<GAFMovieClip>(arm, ("Strike", 1, 30)).setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Once);
            arm.AddComponent<BossFightArmBehaviour>();
        });
    }

    /// <summary>
    /// Builds the stalagmite prefab: tagged "Stalagmite", with a body, a 0.3 × 1 box, and a clip
    /// with Fall (1–10) and Destroy (11–20) played once.
    /// </summary>
    static GameObject StalagmitePrefab()
    {
        return Engine.Prefab("Stalagmite", rock =>
        {
            rock.tag = "Stalagmite";
            rock.AddComponent<Rigidbody2D>();
            rock.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 1f);
            rock.AddComponent<BossFightStalagmite>();
            Clip<GAFMovieClip>(rock, ("Fall", 1, 10), ("Destroy", 11, 20)).setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Once);
        });
    }

    // count slots in a row under parent, each spawning portals and stalagmites.
    static GameObject Slots(string name, int count, float x, float y, GameObject portal, GameObject rock, Transform parent = null)
    {
        GameObject row = new GameObject(name);
        if (parent != null) row.transform.SetParent(parent);
        // Slot i sits at x + i on the same y and is named name + i. For example, a count of 5 from
        // x 0 gives ArmSlot0 to ArmSlot4 at x 0 to 4.
        for (int i = 0; i < count; i++)
        {
            BossFightPlayerChecker slot = Trigger(name + i, x + i, y, 0.9f, 1f, row.transform).AddComponent<BossFightPlayerChecker>();
            // Every slot in a row shares the same portal and stalagmite prefabs.
            slot.blackPortal = portal;
            slot.stalagmite = rock;
        }
        return row;
    }

    /// <summary>
    /// Puts a quake sound with a 60-second clip and an EarthquakeScript on go, then adds and
    /// returns T, so the fight component shares its object with both.
    /// </summary>
    static T WithQuake<T>(GameObject go) where T : Component, new()
    {
        go.AddComponent<AudioSource>().clip = new AudioClip { length = 60f };
        go.AddComponent<EarthquakeScript>();
        return go.AddComponent<T>();
    }

    // Phase two with its boss clip, lever, arm and stalagmite slots and quake particles.
    static BossFightSequence2 PhaseTwoFight()
    {
        BossFightSequence2 fight = WithQuake<BossFightSequence2>(new GameObject("Sequence2"));
        fight.boss = BossClip(new GameObject("Boss"));
        fight.swa = Lever("Lever", -30f, 0f);
        // One portal prefab and one stalagmite prefab serve all four rows.
        GameObject arms = PortalPrefab(), rock = StalagmitePrefab();
        // Two arm rows of three slots at y 8 and 30, and two stalagmite rows of five slots at y 0
        // and 20.
        fight.sequence2Placeholders = Slots("ArmSlotA", 3, 0f, 8f, arms, rock);
        fight.sequence2Placeholders2 = Slots("ArmSlotB", 3, 0f, 30f, arms, rock);
        fight.sequence2Stalagmites = Slots("RockSlotA", 5, 0f, 0f, arms, rock);
        fight.sequence2Stalagmites2 = Slots("RockSlotB", 5, 0f, 20f, arms, rock);
        fight.earthquakeParticles = Particles("Quake");
        return fight;
    }

    // A stalagmite from elsewhere, let through the portal, drops onto the boss.
    static void StalagmiteHits(Transform boss, Vector3 from)
    {
        // The copy is stepped once at from, away from the boss, before it is allowed to harm the
        // boss and moved onto the boss's position. This way the boss contact comes after its first
        // step.
        GameObject late = Object.Instantiate(StalagmitePrefab(), from, Quaternion.identity);
        Engine.Step();
        late.GetComponent<BossFightStalagmite>().canHarmBoss = true;
        late.transform.position = boss.position;
    }

    [Fact]
    public void PhaseOneStartsOnEntrySpawnsArmsAndShakesTheCaveAfterTheSpecialAttack()
    {
        GameObject ply = null, left = null, right = null, sequence = null;
        BossFightSequence1 fight = null;
        GAFMovieClip boss = null;
        AudioSource music = null;
        Engine.Build(() =>
        {
            Common();
            Canvases(3);
            ply = LevelPlayer(-10f, 0f);
            boss = BossClip(new GameObject("Boss"));
            sequence = new GameObject("Sequence1");
            // The raised start of (0, 20) is the reference for detecting the quake: any other
            // position means the cave is shaking. The test expects the sequence back at exactly
            // this point once the quake ends.
            sequence.transform.position = new Vector3(0f, 20f, 0f);
            fight = WithQuake<BossFightSequence1>(sequence);
            // Disabled so that only the activation trigger can start phase one, which the first
            // assert checks.
            fight.enabled = false;
            fight.boss = boss;
            GameObject portal = PortalPrefab(), rock = StalagmitePrefab();
            fight.sequence1Placeholders = Slots("ArmSlot", 5, 0f, 0f, portal, rock);
            fight.sequence1Stalagmites = Slots("RockSlot", 7, 0f, 10f, portal, rock);
            // Each side gets a platform with a disabled rotating wheel child. The test expects
            // both platforms to be destroyed about 3.5 s into the fight.
            foreach (string side in new[] { "Left", "Right" })
            {
                GameObject platform = new GameObject(side + "Platform");
                GameObject wheel = new GameObject(side + "Wheel");
                wheel.transform.SetParent(platform.transform);
                wheel.AddComponent<ConstantlyRotate>().enabled = false;
                if (side == "Left") left = platform; else right = platform;
            }
            fight.leftPlatformDown = left;
            fight.rightPlatformDown = right;
            fight.earthquakeParticles = Particles("Quake");
            // Stopped here so that playing later shows the special attack started the quake.
            fight.earthquakeParticles.Stop();
            fight.evilLaugh = Audio("Laugh");
            fight.rezanje = new[] { Audio("Cut") };
            // The activation zone is a child of the sequence at x -5. Reaching it is expected to
            // enable the fight, start the boss music, switch to the third canvas (index 2 of
            // three) and remove the zone.
            ActivateSequences start = Trigger("Activate", -5f, 0f, 1f, 1f, sequence.transform).AddComponent<ActivateSequences>();
            start.sequence1 = true;
            start.bossMusic = music = Audio("BossMusic");
            // At x -3 the special camera stops following the player. With a time of 1, it is
            // expected to sit exactly at (2, 5, -10) two seconds later.
            BossFightSpecialCamera cam = Trigger("SpecialCamera", -3f, 0f).AddComponent<BossFightSpecialCamera>();
            cam.start = true;
            cam.whereToMove = new GameObject("CamTarget").transform;
            cam.whereToMove.position = new Vector3(2f, 5f, -10f);
            cam.time = 1f;
        });
        Engine.Step();
        MoveTo(ply, -5f, 0f);
        Assert.True(fight.enabled && music.isPlaying);
        Assert.Equal(2, CanvasesController.currentCanvas);
        Assert.Null(GameObject.Find("Activate"));
        MoveTo(ply, -3f, 0f);
        Engine.Run(2f);
        Assert.False(CameraFollowPlayer.followPlayerStatic);
        Assert.Equal(new Vector3(2f, 5f, -10f), Camera.main.transform.position);
        Assert.Equal("Idle", boss.currentSequence.name);
        Engine.Run(1.5f);
        // Both references compare equal to null only once the platforms have been destroyed,
        // through Unity's overloaded ==.
        Assert.True(left == null && right == null);
        Assert.Equal(1f, music.volume);

        bool armsStruck = false, shook = false;
        // Runs up to 1500 steps, stopping as soon as the sequence has moved. armsStruck records
        // whether any arm reported a hit along the way, even if that arm is gone by the end.
        for (int i = 0; i < 1500 && !shook; i++)
        {
            Engine.Step();
            armsStruck |= Engine.AllObjects.Any(g => g.GetComponent<BossFightArmBehaviour>() != null && g.GetComponent<BossFightArmBehaviour>().hit);
            shook = sequence.transform.position != new Vector3(0f, 20f, 0f);
        }
        Assert.True(armsStruck && shook);
        Assert.True(fight.earthquakeParticles.isPlaying);
        Engine.Run(3f);
        // Instantiated copies take the prefab's name plus "(Clone)", so this finds stalagmites
        // dropped during the quake.
        Assert.Contains(Engine.AllObjects, g => g.name == "Stalagmite(Clone)");
        Engine.Run(6f);
        // Nine seconds after the shaking began, the quake is expected to be over: position
        // restored, shake at zero and particles stopped.
        Assert.Equal(new Vector3(0f, 20f, 0f), sequence.transform.position);
        Assert.Equal(0f, sequence.GetComponent<EarthquakeScript>().shake);
        Assert.False(fight.earthquakeParticles.isPlaying);
        // Every arm slot must be either free again or still holding its spawned child.
        Assert.True(fight.sequence1Placeholders.GetComponentsInChildren<BossFightPlayerChecker>().All(slot => slot.free || slot.transform.childCount > 0));
        NoErrors();
    }

    [Fact]
    public void PhaseTwoFollowsTheLeverAndStalagmitesThroughTheHandheldPortalKillTheBoss()
    {
        GameObject ply = null, platform1 = null, platform2 = null, portal1 = null, portal2 = null, bossPortal = null, ending = null, fire5 = null;
        GameObject handheld = null, portalLight = null, sequence1 = null;
        BossFightSequence2 fight = null;
        MotherfuckingBossBehaviour boss = null;
        SwitchActivator lever = null;
        EdgeCollider2D portalCanFall = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(-10f, 0f);
            GameObject gib = Engine.Prefab("BoxGib");
            // The same gib prefab answers all four resource names.
            foreach (string name in new[] { "BoxGib1", "BoxGib2", "BoxGib3", "BoxGib4" }) Resources.Add(name, gib);
            GameObject bossObject = new GameObject("Boss");
            // The boss sits at (2, -4), below the handheld portal at (2, 2.5), with a kinematic
            // body and an 8 × 1 trigger box.
            bossObject.transform.position = new Vector3(2f, -4f, 0f);
            bossObject.AddComponent<Rigidbody2D>().isKinematic = true;
            bossObject.AddComponent<BoxCollider2D>().isTrigger = true;
            bossObject.GetComponent<BoxCollider2D>().size = new Vector2(8f, 1f);
            GAFMovieClip clip = BossClip(bossObject);
            clip.setSequence("Idle", true);
            clip.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Loop);
            boss = bossObject.AddComponent<MotherfuckingBossBehaviour>();
            boss.bossMusic = Audio("BossMusic");
            boss.endingPlatform = ending = new GameObject("EndingPlatform");
            // The ending platform starts at zero scale. After the boss dies the test expects the
            // scale (0.18, 0.09, 9.22).
            ending.transform.localScale = Vector3.zero;
            sequence1 = new GameObject("Sequence1");
            boss.sequence1 = WithQuake<BossFightSequence1>(sequence1);
            boss.sequence1.enabled = false;
            GameObject sequence = new GameObject("Sequence2");
            fight = boss.sequence2 = WithQuake<BossFightSequence2>(sequence);
            fight.boss = clip;
            fight.swa = lever = Lever("Lever", -30f, 1f);
            fight.transitionPlatform1 = platform1 = new GameObject("Platform1");
            fight.transitionPlatform2 = platform2 = new GameObject("Platform2");
            // Platform2 starts inactive. Pulling the lever is expected to show it, hide the exit
            // portal and freeze the player.
            platform2.SetActive(false);
            GameObject arms = PortalPrefab(), rock = StalagmitePrefab();
            fight.sequence2Placeholders = Slots("ArmSlotA", 3, 0f, 8f, arms, rock);
            fight.sequence2Placeholders2 = Slots("ArmSlotB", 3, 0f, 30f, arms, rock);
            fight.sequence2Stalagmites = Slots("RockSlotA", 5, 0f, 0f, arms, rock);
            fight.sequence2Stalagmites2 = Slots("RockSlotB", 5, 0f, 20f, arms, rock);
            fight.earthquakeParticles = Particles("Quake");
            fight.portal = new GameObject("ExitPortal");
            fight.portal1 = portal1 = Trigger("BossPortal1", 20f, 0f);
            fight.portal2 = portal2 = new GameObject("BossPortal2");
            BossPortalBehavior enter = portal1.AddComponent<BossPortalBehavior>();
            enter.otherPortal = portal2;
            enter.bf = fight;
            GameObject transition = new GameObject("TransitionPlatform");
            // The transition platform sits at the lever's x of -30. Its edge collider is expected
            // to be destroyed or disabled one second after the lever is pulled.
            transition.AddComponent<BoxCollider2D>().size = new Vector2(4f, 1f);
            transition.transform.position = new Vector3(-30f, 0f, 0f);
            BossFightTransitionPlatform sink = transition.AddComponent<BossFightTransitionPlatform>();
            sink.swa = lever;
            sink.portalCanFall = portalCanFall = transition.AddComponent<EdgeCollider2D>();
            // Reaching x 10 is expected to set the static continueFight flag.
            BossFightStartSequence2 go = Trigger("StartSequence2", 10f, 0f).AddComponent<BossFightStartSequence2>();
            go.cam1 = new GameObject("Cam1").AddComponent<BossFightSpecialCamera>();

            // The handheld portal floats with zero gravity above the boss. Both it and its inner
            // trigger carry the "PortalHandheld" tag.
            handheld = new GameObject("PortalHandheld") { tag = "PortalHandheld" };
            handheld.transform.position = new Vector3(2f, 2.5f, 0f);
            handheld.AddComponent<Rigidbody2D>().gravityScale = 0f;
            handheld.AddComponent<BoxCollider2D>();
            handheld.AddComponent<SpriteRenderer>();
            // The test expects this handheld portal to be destroyed once the boss is dead.
            PickableObject pickable = Silent<PickableObject>(handheld);
            pickable.dontRespawn = true;
            handheld.AddComponent<PortalHandheld>();
            GameObject inner = Trigger("RucniPortal", 2f, 2.5f, 8f, 0.5f, handheld.transform);
            inner.tag = "PortalHandheld";
            Silent<RucniPortal>(inner);
            portalLight = new GameObject("PortalLight");
            portalLight.AddComponent<SpriteRenderer>();
            portalLight.AddComponent<BoxCollider2D>().isTrigger = true;
            // The light's renderer stays off until the handheld portal is marked as picked up.
            PortalActivator shown = portalLight.AddComponent<PortalActivator>();
            shown.rucniPortal = handheld;
            shown.particle = new GameObject("PortalParticles");

            // The test expects health 5 after the first second and 0 at the end, with fire5 and
            // the sequence1 object inactive by then.
            BossHealth health = new GameObject("BossHealth").AddComponent<BossHealth>();
            health.boss = clip;
            health.fire1 = new GameObject("Fire1");
            health.fire2 = new GameObject("Fire2");
            health.fire3 = new GameObject("Fire3");
            health.fire4 = new GameObject("Fire4");
            health.fire5 = fire5 = new GameObject("Fire5");
            health.ughs = new[] { Audio("Ugh1"), Audio("Ugh2") };
            health.sequence1 = sequence1;
            health.portalHandheld = pickable;
        });
        Engine.Run(1f);
        Assert.Equal(5, BossHealth.health);
        Assert.False(portalLight.GetComponent<SpriteRenderer>().enabled);

        // Pulling the lever starts the transition. Nine seconds later platform1 should be gone,
        // the exit portal showing, the player free to move, and platform2 at x 15 to three decimal
        // places.
        Pull(ply, lever);
        Assert.True(lever.activated && platform2.activeSelf && !fight.portal.activeSelf && !PlayerBehaviour.canPlyMove);
        MoveTo(ply, -10f, 0f);
        Engine.Run(1f);
        Assert.True(portalCanFall == null || !portalCanFall.enabled);
        Engine.Run(8f);
        Assert.True(platform1 == null && fight.portal.activeSelf && PlayerBehaviour.canPlyMove);
        Assert.Equal(15f, platform2.transform.position.x, 3);

        MoveTo(ply, 10f, 0f);
        Assert.True(BossFightSequence2.continueFight);
        // Marking the portal as picked up is expected to show the portal light within two steps.
        handheld.GetComponent<PortalHandheld>().pickedUp = true;
        Engine.Step(2);
        Assert.True(portalLight.GetComponent<SpriteRenderer>().enabled);
        // Entering BossPortal1 at x 20 is expected to remove both boss portals within half a
        // second.
        MoveTo(ply, 20f, 0f);
        Engine.Run(0.5f);
        Assert.False(portal1.activeSelf || portal2.activeSelf);

        bool armed = false;
        // Runs up to 15000 steps, until health reaches 0. armed records that the first arm row
        // ever held a portal. At health 1, the handheld portal is put back to (2, 17) whenever it
        // has dropped below y 10. While health is above 1, the second arm row must hold no portal
        // that isn't special.
        for (int i = 0; i < 15000 && BossHealth.health > 0; i++)
        {
            Engine.Step();
            armed |= fight.sequence2Placeholders.GetComponentsInChildren<BossFightPortalBehaviour>().Length > 0;
            if (BossHealth.health == 1 && handheld.transform.position.y < 10f) handheld.transform.position = new Vector3(2f, 17f, 0f);
            Assert.False(BossHealth.health > 1 && fight.sequence2Placeholders2.GetComponentsInChildren<BossFightPortalBehaviour>().Any(p => !p.special));
        }
        Assert.True(armed);
        Assert.Equal(0, BossHealth.health);
        // A further stalagmite from the portal while the boss dies takes no more health.
        StalagmiteHits(boss.transform, new Vector3(2f, 10f, 0f));
        Engine.Step();
        Assert.Equal(0, BossHealth.health);
        Engine.Run(2f);
        // For 700 steps after the death, no special black portal clone may exist.
        for (int i = 0; i < 700; i++, Engine.Step()) Assert.DoesNotContain(Engine.AllObjects, g => g.name == "BlackPortal(Clone)" && g.GetComponent<BossFightPortalBehaviour>().special);
        Assert.False(boss.gameObject.activeSelf);
        Assert.False(fight.enabled || fire5.activeSelf || sequence1.activeSelf);
        Assert.Equal(new Vector3(0.18f, 0.09f, 9.22f), ending.transform.localScale);
        Assert.True(handheld == null);
        NoErrors();
    }

    [Fact]
    public void AtHealthOneArmsComeOnlyThroughFreeSlotsOfTheSecondPart()
    {
        BossFightSequence2 fight = null;
        Engine.Build(() =>
        {
            Common();
            fight = PhaseTwoFight();
        });
        Engine.Step();
        BossHealth.health = 1;
        // Slots 0 and 1 of the second arm row are marked taken. At health 1 with continueFight
        // set, 550 steps must never put a child under them, while slot 2 must at some point hold
        // one and be marked taken.
        BossFightPlayerChecker[] slots = fight.sequence2Placeholders2.GetComponentsInChildren<BossFightPlayerChecker>();
        slots[0].free = slots[1].free = false;
        BossFightSequence2.continueFight = true;
        int spawned = 0;
        for (int i = 0; i < 550; i++)
        {
            Engine.Step();
            Assert.True(slots[0].transform.childCount == 0 && slots[1].transform.childCount == 0);
            if (slots[2].transform.childCount > 0 && !slots[2].free) spawned++;
        }
        Assert.True(spawned > 0);
        NoErrors();
    }

    [Fact]
    public void PhaseTwoBossTurnsBackToIdleEachQuakeDropsStalagmitesAtOneRateAndTheLastHitEndsIt()
    {
        BossFightSequence2 fight = null;
        MotherfuckingBossBehaviour boss = null;
        Engine.Build(() =>
        {
            Common();
            fight = PhaseTwoFight();
            fight.portal1 = new GameObject("BossPortal1");
            fight.portal2 = new GameObject("BossPortal2");
            fight.boss.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            fight.boss.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            boss = fight.boss.gameObject.AddComponent<MotherfuckingBossBehaviour>();
            boss.sequence2 = fight;
            boss.sequence1 = WithQuake<BossFightSequence1>(new GameObject("Sequence1"));
            boss.sequence1.enabled = false;
            boss.endingPlatform = new GameObject("EndingPlatform");
            boss.bossMusic = Audio("BossMusic");
        });
        Engine.Step();
        // Lowering and then raising the boss must leave its clip back on Idle after a second.
        fight.MoveBossDown();
        Engine.Run(1f);
        fight.MoveBossUp();
        Engine.Run(1f);
        Assert.Equal("Idle", fight.boss.currentSequence.name);
        int[] dropped = new int[2];
        // Each pass starts a quake through the static flag and lets it run 10.5 s. dropped holds
        // the total number of stalagmite clones present after each pass, so with 6 after the first
        // pass the assert allows at most 13 after the second.
        for (int quake = 0; quake < 2; quake++)
        {
            BossFightPortalBehaviour.shouldStartEarthquake = true;
            Engine.Run(10.5f);
            dropped[quake] = Engine.AllObjects.Count(g => g.name == "Stalagmite(Clone)");
        }
        Assert.True(dropped[1] <= 2 * dropped[0] + 1, string.Join(",", dropped));
        // The last hit in a quake ends the quake, and the boss music fades out.
        BossFightPortalBehaviour.shouldStartEarthquake = true;
        // With health at 1, the quake flag set and the music playing, one stalagmite from x 20 is
        // the last hit. Six seconds later the boss must be inactive and the quake particles, the
        // music and the quake sound all stopped.
        BossHealth.health = 1;
        boss.bossMusic.Play();
        StalagmiteHits(boss.transform, new Vector3(20f, 0f, 0f));
        Engine.Run(6f);
        Assert.True(BossHealth.health == 0 && !boss.gameObject.activeSelf);
        Assert.False(fight.earthquakeParticles.isPlaying || boss.bossMusic.isPlaying || fight.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0f, fight.GetComponent<EarthquakeScript>().shake);
        NoErrors();
    }

    // ---- Endings and credits ----

    [Fact]
    public void FallIsSetThenSlowedToAStopForItsDurationAndGoesOn()
    {
        // A static flag, reset here because it keeps its value from earlier tests.
        SetPlyFall.stop = false;
        GameObject ply = null;
        GameObject[] canvases = null;
        Engine.Build(() =>
        {
            Common();
            canvases = Canvases(2);
            ply = Player(-5f, 0f);
            ply.GetComponent<Rigidbody2D>().gravityScale = 1f;
            // The player falls from x -5 into the fall zone at the origin, then reaches the
            // slowdown zone at y -10, whose fixedDuration is 2 s.
            Trigger("SetPlyFall", 0f, 0f, 2f, 2f).AddComponent<SetPlyFall>();
            TimeSlowDown slow = Trigger("TimeSlowDown", 0f, -10f, 4f, 2f).AddComponent<TimeSlowDown>();
            slow.fixedDuration = 2f;
            slow.animation = Clip<GAFMovieClip>(new GameObject("SlowClip"), ("Slow", 1, 30));
        });
        Engine.Step();
        MoveTo(ply, 0f, 0f);
        Engine.Run(0.5f);
        // The fall is expected at a fixed (0, -3.2) despite a gravity scale of 1, with the
        // epicFall animator bool set.
        Assert.Equal(new Vector2(0f, -3.2f), ply.GetComponent<Rigidbody2D>().velocity);
        Assert.True(ply.GetComponent<Animator>().GetBool("epicFall"));
        Engine.Run(2.6f);
        // 2.6 s later the slowdown should be on: stop set, timeSlowed true and the second canvas
        // shown. A second after that, the player should be held still above y -11.
        Assert.True(SetPlyFall.stop && ply.GetComponent<Animator>().GetBool("timeSlowed") && canvases[1].activeSelf);
        Engine.Run(1f);
        Assert.Equal(Vector2.zero, ply.GetComponent<Rigidbody2D>().velocity);
        Assert.True(ply.transform.position.y > -11f);
        Engine.Run(1.5f);
        // Past the 2 s duration the flags clear, the fall resumes at (0, -3.2), and canvas 0 is
        // current again.
        Assert.False(SetPlyFall.stop || ply.GetComponent<Animator>().GetBool("timeSlowed"));
        Assert.Equal(new Vector2(0f, -3.2f), ply.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(0, CanvasesController.currentCanvas);
        NoErrors();
    }

    // The credits at the end of the level: scrolled up to 3200, then the bonus when every hope piece was freed.
    static RollCredits Credits()
    {
        RollCredits credits = new GameObject("Credits").AddComponent<RollCredits>();
        // Starts at y 3100, so the scroll has to carry it at least 100 units to reach the 3200
        // that the good-ending test checks.
        credits.transform.position = new Vector3(0f, 3100f, 0f);
        credits.IfAllHopePiecesCollected = new GameObject("Bonus");
        credits.IfAllHopePiecesCollected.SetActive(false);
        credits.levelFade = new GameObject("LevelFade");
        credits.levelFade.AddComponent<SpriteRenderer>().color = Color.black;
        credits.ply = new GameObject("CreditsElin");
        credits.friend = new GameObject("CreditsFriend");
        credits.text = new GameObject("CreditsText");
        return credits;
    }

    [Theory]
    [InlineData(4, false)]
    [InlineData(5, true)]
    public void GoodEndingRollsTheCreditsWithTheBonusForFiveHopePiecesThenTheMainMenu(int pieces, bool bonus)
    {
        // HopePiecesTotal decides the bonus: 4 pieces leave it hidden, while 5 show it in place of
        // the credits text and figure.
        PlayerPrefs.SetInt("HopePiecesTotal", pieces);
        GameObject ply = null, fade = null;
        RollCredits credits = null;
        AudioSource song = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            credits = Credits();
            SetEnding ending = Trigger("SetEnding", 3f, 0f).AddComponent<SetEnding>();
            ending.goodEnding = true;
            ending.ply = ply;
            ending.goodEndingSong = song = Audio("GoodEnding");
            ending.credits = credits.gameObject;
            ending.levelFade = fade = new GameObject("Fade");
            fade.AddComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
        });
        // After the trigger at x 3, the song should play and the player be frozen as a static
        // body. 7.2 s later the credits scroll, the camera is zoomed under 4.5 and the fade is
        // fully opaque. 5.3 s after that scrolling ends at y 3200 or more, and 6.5 s later the
        // main menu loads.
        Engine.Run(0.5f);
        MoveTo(ply, 3f, 0f);
        Assert.True(song.isPlaying && !PlayerBehaviour.canPlyMove && !ply.GetComponent<PlayerBehaviour>().enabled);
        Assert.Equal(RigidbodyType2D.Static, ply.GetComponent<Rigidbody2D>().bodyType);
        Engine.Run(7.2f);
        Assert.True(credits.scroll && Camera.main.orthographicSize < 4.5f);
        Assert.Equal(1f, fade.GetComponent<SpriteRenderer>().color.a);
        Engine.Run(5.3f);
        Assert.False(credits.scroll);
        Assert.True(credits.transform.position.y >= 3200f);
        Assert.Equal(bonus, credits.IfAllHopePiecesCollected.activeSelf);
        // With the bonus, both the text and the player figure are hidden; without it, at least one
        // of them stays shown.
        Assert.Equal(bonus, !credits.text.activeSelf && !credits.ply.activeSelf);
        Engine.Run(6.5f);
        Assert.Equal("MainMenu", Engine.loadedScenes.Last());
    }

    [Fact]
    public void FoulDeathBlacksOutShowsTheFriendThenRollsTheCredits()
    {
        GameObject ply = null, fade = null;
        RollCredits credits = null;
        AudioSource endSong = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            credits = Credits();
            FoulDeath death = Trigger("FoulDeath", 3f, 0f).AddComponent<FoulDeath>();
            death.levelFade = fade = new GameObject("Fade");
            fade.AddComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
            death.credits = credits.gameObject;
            death.prideSong = Audio("Pride");
            death.endSong = endSong = Audio("End");
        });
        Engine.Run(0.5f);
        // Within a second of the trigger the fade is nearly opaque and the camera stops following.
        // Seven seconds on, the camera is at a fixed point with size 4.12 and the fade is cleared.
        // Four more seconds start the credits scroll and the end song.
        MoveTo(ply, 3f, 0f);
        Engine.Run(1f);
        Assert.True(fade.GetComponent<SpriteRenderer>().color.a > 0.99f && !CameraFollowPlayer.followPlayerStatic);
        Engine.Run(7f);
        Assert.Equal(new Vector3(416.44f, -109.26f, -10f), Camera.main.transform.position);
        Assert.Equal(4.12f, Camera.main.orthographicSize);
        Assert.True(fade.GetComponent<SpriteRenderer>().color.a < 0.01f);
        Engine.Run(4f);
        Assert.True(credits.scroll && endSong.isPlaying);
        NoErrors();
    }

    [Fact]
    public void EndingControllerFreezesThePlayerRaisesTheBossAndShattersTheGround()
    {
        GameObject ply = null, left = null, right = null, thorn = null, thorn2 = null;
        GAFMovieClip boss = null;
        EdgeCollider2D ground = null;
        GameObject[] arms = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            EndingController ending = Trigger("EndingController", 3f, 0f).AddComponent<EndingController>();
            ending.boss = boss = Clip<GAFMovieClip>(new GameObject("EndBoss"), ("Intro", 1, 30), ("Special Attack", 31, 60));
            boss.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Once);
            ending.shatteringCollider = ground = new GameObject("Ground").AddComponent<EdgeCollider2D>();
            ending.shatteringGroundLeft = left = new GameObject("GroundLeft");
            ending.shatteringGroundRight = right = new GameObject("GroundRight");
            ending.cam = Camera.main.gameObject;
            // Camera following starts disabled, and the ending is expected to set its followSpeed
            // to 10.
            Camera.main.gameObject.AddComponent<CameraFollowPlayer>().enabled = false;
            ending.bossArms = arms = new[] { new GameObject("Arm1"), new GameObject("Arm2") };
            foreach (GameObject arm in arms) arm.SetActive(false);
            ending.startMusic = Audio("Start");
            EndingEffectsController effects = Trigger("Effects", 3f, 0f).AddComponent<EndingEffectsController>();
            effects.thorns = new[] { thorn = new GameObject("Thorn"), thorn2 = new GameObject("Thorn2") };
            // Thorn2 starts at scale (2, 2, 1), and after the first step thorn is expected at
            // zero. Half a second after the trigger, thorn is back at one while thorn2 is still
            // below one. A second later thorn2 is back at (2, 2, 1).
            thorn2.transform.localScale = new Vector3(2f, 2f, 1f);
        });
        Engine.Step();
        Assert.Equal(Vector3.zero, thorn.transform.localScale);
        // The player arrives moving, and the trigger is expected to stop player movement.
        ply.GetComponent<Rigidbody2D>().velocity = new Vector2(2f, 0f);
        MoveTo(ply, 3f, 0f);
        Assert.False(PlayerBehaviour.canPlyMove);
        Engine.Run(0.5f);
        Assert.True(thorn.transform.localScale == Vector3.one && thorn2.transform.localScale.x < 1f);
        Engine.Run(1f);
        Assert.Equal(new Vector3(2f, 2f, 1f), thorn2.transform.localScale);
        Assert.Equal("Special Attack", boss.currentSequence.name);
        // 2.3 s later both boss arms should show. 1.5 s after that the ground collider is off and
        // gravity scale is 1. Within six more seconds each ground half has moved more than 3 units
        // out to its own side.
        Engine.Run(2.3f);
        Assert.True(arms.All(a => a.activeSelf));
        Engine.Run(1.5f);
        Assert.True(!ground.enabled && ply.GetComponent<Rigidbody2D>().gravityScale == 1f);
        Assert.Equal(10f, Camera.main.GetComponent<CameraFollowPlayer>().followSpeed);
        Engine.Run(6f);
        Assert.True(left.transform.localPosition.x < -3f && right.transform.localPosition.x > 3f);
        NoErrors();
    }

    [Fact]
    public void EndOfDemoFadesOutToTheMainMenu()
    {
        GameObject ply = null, pause = null;
        EndOfDemo demo = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            demo = Trigger("EndOfDemo", 3f, 0f).AddComponent<EndOfDemo>();
            demo.demoBlackImage = new GameObject("DemoBlack").AddComponent<Image>();
            demo.demoBlackImage.color = new Color(1f, 1f, 1f, 0f);
            demo.demoText = new GameObject("DemoText").AddComponent<Text>();
            demo.soullessText = new GameObject("SoullessText").AddComponent<Text>();
            demo.demoText.color = demo.soullessText.color = new Color(1f, 1f, 1f, 0f);
            demo.pauseObject = pause = new GameObject("Pause");
        });
        Engine.Step();
        // The trigger hides the pause object. After 4 s the black image and the demo text are
        // nearly opaque, and 7 s later the main menu loads.
        MoveTo(ply, 3f, 0f);
        Assert.False(pause.activeSelf);
        Engine.Run(4f);
        Assert.True(demo.demoBlackImage.color.a > 0.99f && demo.demoText.color.a > 0.9f);
        Engine.Run(7f);
        Assert.Equal("MainMenu", Engine.loadedScenes.Last());
    }

    [Fact]
    public void DemoTransporterSavesItsCheckpointAndLoadsActILevelI()
    {
        GameObject ply = null;
        DemoTransporterToEnd transporter = null;
        Engine.Build(() =>
        {
            Common();
            ply = LevelPlayer(0f, 0f);
            transporter = Trigger("DemoTransporter", 3f, 0f).AddComponent<DemoTransporterToEnd>();
            transporter.demo1 = new GameObject("Demo1").AddComponent<Text>();
            transporter.demo2 = new GameObject("Demo2").AddComponent<Text>();
            transporter.checkpointTo = new GameObject("CheckpointTo");
            transporter.checkpointTo.transform.position = new Vector3(120f, 4f, 0f);
        });
        Engine.Step();
        Assert.False(transporter.demo1.enabled);
        MoveTo(ply, 3f, 0f);
        Assert.True(transporter.demo1.enabled && transporter.demo2.enabled);
        Engine.Run(4.5f);
        Assert.Equal(120f, PlayerPrefs.GetFloat("checkpointX"));
        Assert.Equal(4f, PlayerPrefs.GetFloat("checkpointY"));
        Assert.Equal("ACT I - Level I", Engine.loadedScenes.Last());
    }
}
