using System.Linq;
using GAF.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The boss fight, the endings and the credits, run from their starts as in StoryTests.
public class BossTests : StoryWorld
{
    // The boss's clip as its animation asset sets it up.
    static GAFMovieClip BossClip(GameObject go)
    {
        GAFMovieClip boss = Clip<GAFMovieClip>(go, ("Intro", 1, 30), ("Idle", 31, 60), ("Special Attack", 61, 90), ("Injured", 91, 100),
            ("Death", 101, 120), ("Shift Side OUT", 121, 130), ("Shift Side IN", 131, 140));
        boss.playAutomatically = true;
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
        for (int i = 0; i < count; i++)
        {
            BossFightPlayerChecker slot = Trigger(name + i, x + i, y, 0.9f, 1f, row.transform).AddComponent<BossFightPlayerChecker>();
            slot.blackPortal = portal;
            slot.stalagmite = rock;
        }
        return row;
    }

    static T WithQuake<T>(GameObject go) where T : Component, new()
    {
        go.AddComponent<AudioSource>().clip = new AudioClip { length = 60f };
        go.AddComponent<EarthquakeScript>();
        return go.AddComponent<T>();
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
            sequence.transform.position = new Vector3(0f, 20f, 0f);
            fight = WithQuake<BossFightSequence1>(sequence);
            fight.enabled = false;
            fight.boss = boss;
            GameObject portal = PortalPrefab(), rock = StalagmitePrefab();
            fight.sequence1Placeholders = Slots("ArmSlot", 5, 0f, 0f, portal, rock);
            fight.sequence1Stalagmites = Slots("RockSlot", 7, 0f, 10f, portal, rock);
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
            fight.earthquakeParticles.Stop();
            fight.evilLaugh = Audio("Laugh");
            fight.rezanje = new[] { Audio("Cut") };
            ActivateSequences start = Trigger("Activate", -5f, 0f, 1f, 1f, sequence.transform).AddComponent<ActivateSequences>();
            start.sequence1 = true;
            start.bossMusic = music = Audio("BossMusic");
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
        Assert.True(left == null && right == null);

        bool armsStruck = false, shook = false;
        for (int i = 0; i < 1500 && !shook; i++)
        {
            Engine.Step();
            armsStruck |= Engine.AllObjects.Any(g => g.GetComponent<BossFightArmBehaviour>() != null && g.GetComponent<BossFightArmBehaviour>().hit);
            shook = sequence.transform.position != new Vector3(0f, 20f, 0f);
        }
        Assert.True(armsStruck && shook);
        Assert.True(fight.earthquakeParticles.isPlaying);
        Engine.Run(3f);
        Assert.Contains(Engine.AllObjects, g => g.name == "Stalagmite(Clone)");
        Engine.Run(6f);
        Assert.Equal(new Vector3(0f, 20f, 0f), sequence.transform.position);
        Assert.Equal(0f, sequence.GetComponent<EarthquakeScript>().shake);
        Assert.False(fight.earthquakeParticles.isPlaying);
        Assert.True(fight.sequence1Placeholders.GetComponentsInChildren<BossFightPlayerChecker>().All(slot => slot.free || slot.transform.childCount > 0));
        NoErrors();
    }
}
