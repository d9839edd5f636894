/*
 * Runs each scenery and start-up script through simulated frames and checks its object's state at
 * chosen moments. Most tests create their objects inside Engine.Build and then advance time with
 * Engine.Step, which counts frames, or Engine.Run, which counts seconds. Sprite, Player, Zone,
 * MainCamera and the Near/NearV checks come from the SceneryWorld base. Several scripts talk
 * through static flags such as FadeWall.shouldFade, PlayerBehaviour.canPlyMove and
 * ThunderBehaviour.strike, which tests set between building and running. Many timed checks sit a
 * tenth of a second either side of the expected moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The moving scenery and the small start scripts, each changing its object over frames as its code says.
public class SceneryTests : SceneryWorld
{
    // An object with a sprite and the script, at (x, y).
    static T Make<T>(float x = 0f, float y = 0f) where T : Component, new()
    {
        // The object takes the script's type name, and the script goes onto the object that
        // already holds the sprite, so GetComponent<SpriteRenderer>() on the returned script
        // reaches that sprite.
        return Sprite(typeof(T).Name, x, y).gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Matches names exactly over the live objects. Instantiated prefabs carry Unity's "(Clone)"
    /// suffix, which is why the spawn tests look up names like "Cloud(Clone)".
    /// </summary>
    static IEnumerable<GameObject> Named(string name) { return Engine.AllObjects.Where(g => g.name == name); }

    // An angle as -180..180.
    static float Angle(float degrees) { return ((degrees % 360f) + 540f) % 360f - 180f; }

    // ---- lights, skies and backgrounds ----

    // The flicker loop flips the light once per interval (1 s): smooth eases to alphaTo first, normal jumps later.
    [Theory]
    [InlineData(true, 0.2f, 1f, 0.2f)]
    [InlineData(false, 1f, 0.2f, 1f)]
    public void LightFlickersOncePerInterval(bool smooth, float at09, float at19, float at29)
    {
        SpriteRenderer light = null;
        Engine.Build(() =>
        {
            LightFlicker flicker = Make<LightFlicker>();
            flicker.smoothFlicker = smooth;
            flicker.smoothSpeed = 5f;
            flicker.smoothTime = 1f;
            // Equal minimum and maximum pin the normal interval to exactly 1 s, so both cases flip
            // on whole seconds.
            flicker.normalFlickerSpeedMin = flicker.normalFlickerSpeedMax = 1f;
            flicker.alphaTo = 0.2f;
            light = flicker.GetComponent<SpriteRenderer>();
        });
        List<float> alphas = new List<float>();
        // There are 145 steps. The checks read indices 44, 94 and 144, which are the 45th, 95th
        // and 145th steps; the at09/at19/at29 names place these at 0.9, 1.9 and 2.9 s.
        for (int frame = 1; frame <= 145; frame++)
        {
            Engine.Step();
            alphas.Add(light.color.a);
        }
        Near(at09, alphas[44]);
        Near(at19, alphas[94]);
        Near(at29, alphas[144]);
        // Takes the sign of each step-to-step change and drops flat steps, leaving only
        // directions. For alphas 1, 1, 0.8, 0.6, 0.6, 0.9 the list is -1, -1, +1.
        List<int> turns = alphas.Zip(alphas.Skip(1), (a, b) => Math.Sign(b - a)).Where(s => s != 0).ToList();
        // Counts direction reversals in that list; the example above has one. In 2.9 s the light
        // must reverse once or twice and no more, which rules out flickering every frame.
        Assert.InRange(turns.Zip(turns.Skip(1), (a, b) => a != b).Count(t => t), 1, 2);
    }

    [Fact]
    public void CloudsDriftRightFadedAndGoPastTheEdge()
    {
        MovingCloudBehaviour cloud = null, dim = null, far = null;
        Engine.Build(() =>
        {
            cloud = Make<MovingCloudBehaviour>(0f, 5f);
            dim = Make<MovingCloudBehaviour>(0f, 7f);
            dim.dim = true;
            far = Make<MovingCloudBehaviour>(30.95f, 5f);
        });
        // After 1 s the normal cloud has moved 0.09 to 0.31 to the right, so its drift is roughly
        // 0.1 to 0.3 units per second, and its y is unchanged.
        Engine.Run(1f);
        Assert.InRange(cloud.transform.position.x, 0.09f, 0.31f);
        Assert.Equal(5f, cloud.transform.position.y, 3);
        // Alpha is checked on the 0..255 byte scale. A normal cloud lands on 50 to 149 and a dim
        // one on 20 to 50, with each bound padded by half a step.
        Assert.InRange(cloud.GetComponent<SpriteRenderer>().color.a * 255f, 49.5f, 149.5f);
        Assert.InRange(dim.GetComponent<SpriteRenderer>().color.a * 255f, 19.5f, 50.5f);
        // This makes seven seconds in all, and the far cloud started at 30.95 is expected to be
        // destroyed by then. Unity's overloaded == makes a destroyed component compare equal to
        // null.
        Engine.Run(6f);
        Assert.True(far == null);
    }

    [Fact]
    public void CloudGeneratorSpawnsACloudEveryTenToFifteenSeconds()
    {
        Engine.Build(() =>
        {
            CloudGenerator generator = new GameObject("CloudGenerator").AddComponent<CloudGenerator>();
            generator.transform.position = new Vector3(-5f, 6f, 0f);
            // Both entries use the same prefab name, so whichever one the generator picks, its
            // clone is named Cloud(Clone).
            generator.clouds = new[] { Engine.Prefab("Cloud"), Engine.Prefab("Cloud") };
        });
        // With spawns 10 to 15 s apart, no cloud may exist yet at 9.9 s.
        Engine.Run(9.9f);
        Assert.Empty(Named("Cloud(Clone)"));
        // This reaches 31 s in all. The first cloud comes between 10 and 15 s and the second
        // between 20 and 30 s; a third appears only if both gaps were close to 10 s, so there are
        // two or three clones.
        Engine.Run(21.1f);
        Assert.InRange(Named("Cloud(Clone)").Count(), 2, 3);
        // With zero tolerance, every cloud must appear exactly at the generator's position, with
        // no random offset.
        Assert.All(Named("Cloud(Clone)"), c => NearV(new Vector3(-5f, 6f, 0f), c.transform.position, 0f));
    }

    // Side 1 spawns crows that fly right; the other side turns them 179 degrees about y, so they fly left.
    [Fact]
    public void CrowSpawnersSendSmallCrowsAcrossFromEachSide()
    {
        Engine.Build(() =>
        {
            foreach (int side in new[] { 1, 2 })
            {
                CrowSpawner spawner = new GameObject("Spawner" + side).AddComponent<CrowSpawner>();
                // The spawners sit at y 10 and y 20, so each side's crows are checked against
                // their own height.
                spawner.transform.position = new Vector3(0f, side * 10f, 0f);
                spawner.side = side;
                // A separate prefab name per side keeps the two sides' clones apart in Named.
                spawner.crowPrefab = Engine.Prefab("Crow" + side, go => go.AddComponent<BackgroundCrowBehavior>());
            }
        });
        // No crows exist by 4.9 s, and at least one of each by 10.1 s.
        Engine.Run(4.9f);
        Assert.Empty(Named("Crow1(Clone)").Concat(Named("Crow2(Clone)")));
        Engine.Run(5.2f);
        foreach (int side in new[] { 1, 2 })
        {
            Transform crow = Named("Crow" + side + "(Clone)").First().transform;
            // A crow may start from 1 below to 1.1 above its spawner, and it is shrunk to between
            // 0.062 and 0.11 on x.
            Assert.InRange(crow.position.y, side * 10f - 1f, side * 10f + 1.1f);
            Assert.InRange(crow.localScale.x, 0.062f, 0.11f);
            float x = crow.position.x;
            // This extra second runs inside the loop, so side 2's crow is looked up a second later
            // than side 1's. The sign flip turns side 2's leftward movement into a positive
            // distance of 0.99 to 2.21.
            Engine.Run(1f);
            Assert.InRange((crow.position.x - x) * (side == 1 ? 1f : -1f), 0.99f, 2.21f);
        }
    }

    [Fact]
    public void CrowFliesItsPathAndTheCameraZoomsOutAndBackInWhenItMeetsIt()
    {
        GameObject crow = null;
        Camera cam = null;
        Transform where1 = null, where2 = null;
        Engine.Build(() =>
        {
            cam = MainCamera(3f, 0f);
            // The camera gets a collider for the crow to meet. The crow carries the kinematic
            // Rigidbody2D that Unity needs on one side of a 2D trigger contact.
            cam.gameObject.AddComponent<BoxCollider2D>();
            GameObject canvas = Canvases(1)[0];
            iTweenPath path = new GameObject("Path").AddComponent<iTweenPath>();
            path.pathName = "FireFlyPath";
            // The two nodes are 30 units apart on x. The crow's x of 2 at 2 s and 12 at 12 s shows
            // it moving along them at one unit per second.
            path.nodes = new List<Vector3> { Vector3.zero, new Vector3(30f, 0f, 0f) };
            crow = new GameObject("Crow");
            crow.AddComponent<Rigidbody2D>().isKinematic = true;
            crow.AddComponent<BoxCollider2D>().isTrigger = true;
            CrowMovement movement = crow.AddComponent<CrowMovement>();
            movement.whereCamera1 = where1 = new GameObject("WhereCamera1").transform;
            movement.whereCamera2 = where2 = new GameObject("WhereCamera2").transform;
            where1.position = new Vector3(6f, 4f, -10f);
            where2.position = new Vector3(9f, 3f, -10f);
        });
        // Both static flags are set after Build and before the first step. By 2 s the crow has
        // already cleared shouldFade, while the camera size is still its starting 3.
        FadeWall.shouldFade = CameraFollowCrow.followCrow = true;
        Engine.Run(2f);
        Near(2f, crow.transform.position.x);
        Assert.Equal(3f, cam.orthographicSize);
        Assert.False(FadeWall.shouldFade);
        // At 5 s the camera is zooming out, with a size between 4 and 6.06, and the first static
        // canvas is scaled to 2.02.
        Engine.Run(3f);
        Assert.InRange(cam.orthographicSize, 4f, 6.06f);
        Near(2.02f, CanvasesController.staticCanvases[0].transform.localScale.x);
        // At 12 s the zoom has come back in to 2.06 and the camera sits at WhereCamera2. The
        // canvas scale is back to 1, and both flags have swapped: shouldFade is on and followCrow
        // is off.
        Engine.Run(7f);
        Near(12f, crow.transform.position.x);
        Near(2.06f, cam.orthographicSize);
        NearV(where2.position, cam.transform.position);
        Near(1f, CanvasesController.staticCanvases[0].transform.localScale.x);
        Assert.True(FadeWall.shouldFade);
        Assert.False(CameraFollowCrow.followCrow);
    }

    [Fact]
    public void BatfuckEyePulsesAndItsBodyAndWingsBob()
    {
        GameObject body = null, eye = null, wing = null;
        Engine.Build(() =>
        {
            // The body carries no script of its own, yet it is expected to bob, following the eye
            // parented to it. The wing stands alone at x 1.
            body = new GameObject("Batfuck");
            eye = Make<Batfuck_eye>(0f, 0f).gameObject;
            eye.transform.SetParent(body.transform);
            wing = Make<Batfuck_wings>(1f, 0f).gameObject;
        });
        // At 0.8 s the eye is at scale 1.2 and the body is 0.1 up. At 1.5 s the wing is tilted to
        // -30 degrees and 0.15 down. At 1.6 s the eye and body are back at rest, and by 3 s the
        // wing is level again.
        Engine.Run(0.8f);
        Near(1.2f, eye.transform.localScale.x);
        Near(0.1f, body.transform.position.y, 0.01f);
        Engine.Run(0.7f);
        // Angle folds the Euler reading into -180..180 so that -30 can match. A read-back of 330
        // gives 330 + 540 = 870, then 870 % 360 = 150, and 150 - 180 = -30.
        Near(-30f, Angle(wing.transform.eulerAngles.z), 1f);
        Near(-0.15f, wing.transform.position.y, 0.01f);
        Engine.Run(0.1f);
        Near(1f, eye.transform.localScale.x);
        Near(0f, body.transform.position.y, 0.01f);
        Engine.Run(1.4f);
        Near(0f, Angle(wing.transform.eulerAngles.z), 1f);
    }

    [Fact]
    public void HandOfWallAndItsArmRiseAndShowTogetherAfterTheHandsDelay()
    {
        HandOfWall_Hand hand = null;
        HandOfWall_Arm arm = null;
        Engine.Build(() =>
        {
            hand = Make<HandOfWall_Hand>(0f, 0f);
            arm = Make<HandOfWall_Arm>(0f, 0f);
            arm.transform.SetParent(hand.transform);
        });
        // rand is read straight after Build, so the hand has already picked its random delay,
        // which lies between 0.4 and 2.4 s.
        Assert.InRange(hand.rand, 0.4f, 2.4f);
        Engine.Run(0.35f);
        Assert.Equal(1f, hand.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0f, hand.transform.position.y);
        // Runs to rand + 2.5 s from the start, subtracting the 0.35 s already run. The arm's alpha
        // follows the hand's down to 0.6, and the arm tilts 30 degrees about its local x.
        Engine.Run(hand.rand + 2.5f - 0.35f);
        Near(0.6f, hand.GetComponent<SpriteRenderer>().color.a);
        Near(0.6f, arm.GetComponent<SpriteRenderer>().color.a);
        Near(1.05f, hand.transform.localScale.x);
        Near(1.01f, hand.transform.position.y);
        Near(30f, Angle(arm.transform.localEulerAngles.x), 1f);
    }

    [Fact]
    public void ScreamingFaceShowsRisesAndStretchesItsMouthAfterItsDelay()
    {
        ScreamingFace face = null;
        SpriteRenderer eyes = null, mouth = null;
        Engine.Build(() =>
        {
            face = Sprite("Face").gameObject.AddComponent<ScreamingFace>();
            eyes = Sprite("Eyes");
            mouth = Sprite("Mouth");
            eyes.transform.SetParent(face.transform);
            mouth.transform.SetParent(face.transform);
        });
        // Uses the same delay pattern as the hand. The face, eyes and mouth all end at alpha 0.6;
        // the mouth stretches to 1.6 on y with its x left at 1, and the eyes stretch to 1.1.
        Engine.Run(face.rand + 2.5f);
        foreach (SpriteRenderer sr in new[] { face.GetComponent<SpriteRenderer>(), eyes, mouth }) Near(0.6f, sr.color.a);
        Near(0.3f, face.transform.position.y);
        Near(1.6f, mouth.transform.localScale.y);
        Near(1.1f, eyes.transform.localScale.y);
        Assert.Equal(1f, mouth.transform.localScale.x);
    }

    [Fact]
    public void ShroomStretchesWhileThePlayerIsOnIt()
    {
        GameObject player = null;
        ShroomWiggle shroom = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            shroom = Zone<ShroomWiggle>(6f);
        });
        // The player starts at x 2, outside the zone at x 6. The short run lets the objects run
        // their first frames before the player moves in.
        Engine.Run(0.2f);
        MovePlayer(player, 6f);
        Engine.Run(2f);
        // The shroom stretches only on y, to 1.05 within 0.002, and it returns to 1 within 2 s of
        // the player leaving.
        Near(1.05f, shroom.transform.localScale.y, 0.002f);
        Assert.Equal(1f, shroom.transform.localScale.x);
        MovePlayer(player, 2f);
        Engine.Run(2f);
        Near(1f, shroom.transform.localScale.y, 0.002f);
    }

    // ---- bobbing, turning and orbiting ----

    [Fact]
    public void FloatUpDownBobsBetweenItsStartAndAmplitude()
    {
        FloatUpDown bob = null;
        Engine.Build(() =>
        {
            bob = Make<FloatUpDown>(4f, 2f);
            // The z of 3 set here is expected back as 0 in the last check, so the script writes
            // the whole position and not only y.
            bob.transform.position = new Vector3(4f, 2f, 3f);
            bob.amplitude = 1f;
            bob.speed = 180f;
        });
        List<float> ys = new List<float>();
        for (int i = 0; i < 100; i++)
        {
            Engine.Step();
            ys.Add(bob.transform.position.y);
        }
        // Over 100 steps y ranges from the start of 2 up to 3, which is the start plus the
        // amplitude, and never goes below the start. It reaches the top on the 25th step.
        Near(3f, ys.Max(), 0.01f);
        Near(2f, ys.Min(), 0.01f);
        Near(3f, ys[24], 0.01f);
        // The with expression replaces y in a copy of the position, so only x and z are compared,
        // with zero tolerance: x stays 4 and z is 0.
        NearV(new Vector3(4f, 2f, 0f), bob.transform.position with { y = 2f }, 0f);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MoveUpDownGoesUpThenDownUnlessStopped(bool stop)
    {
        MoveUpDown mover = null;
        Engine.Build(() =>
        {
            mover = Make<MoveUpDown>(0f, 5f);
            mover.move = true;
            mover.offset = 1f;
            mover.stop = stop;
        });
        List<float> ys = new List<float>();
        for (int i = 0; i < 50; i++)
        {
            Engine.Step();
            ys.Add(mover.transform.position.y);
        }
        // stop overrides move: y stays exactly 5 on all 50 steps.
        if (stop) Assert.All(ys, y => Assert.Equal(5f, y));
        else
        {
            // Up for 0.3 s, then down for 0.3 s (eased, so the top comes a little after the turn).
            int top = ys.IndexOf(ys.Take(30).Max());
            // The top is searched for only in the first 30 steps, which cover the rise. It must
            // exceed 5.1, and some later step must fall at least 0.05 below it.
            Assert.True(ys[top] > 5.1f, "went up to " + ys[top]);
            Assert.True(ys.Skip(top).Min() < ys[top] - 0.05f, "came down to " + ys.Skip(top).Min());
        }
    }

    // Degrees about z after one second at speed 90.
    [Theory]
    [InlineData("ConstantlyRotate left", 90f)]
    [InlineData("ConstantlyRotate right", -90f)]
    [InlineData("ConstantlyRotate pauseMenu", 180f)]
    [InlineData("RotateAnything", 90f)]
    public void ObjectTurnsAtItsSpeed(string script, float degrees)
    {
        GameObject go = null;
        Engine.Build(() =>
        {
            go = new GameObject("Turning");
            if (script == "RotateAnything") go.AddComponent<RotateAnything>().speed = 90f;
            else
            {
                ConstantlyRotate rotate = go.AddComponent<ConstantlyRotate>();
                rotate.speed = 90f;
                // pauseMenu also sets left, so that case turns the same way as left but is
                // expected to reach 180 degrees where left reaches 90.
                rotate.left = script.EndsWith("left") || script.EndsWith("pauseMenu");
                rotate.pauseMenu = script.EndsWith("pauseMenu");
            }
        });
        Engine.Run(1f);
        // Both sides go through Angle because eulerAngles.z reads back in 0..360. The
        // right-turning case's -90 reads back as 270, and 270 + 540 = 810, 810 % 360 = 90, 90 -
        // 180 = -90.
        Near(Angle(degrees), Angle(go.transform.eulerAngles.z), 0.5f);
    }

    [Fact]
    public void SvastikasOrbitFromPointToPointEveryFourSeconds()
    {
        // Places eight points 45 degrees apart on a circle of radius 3 around (0, 5), starting at
        // angle 0. Point 0 is (3, 5) and point 2 is (0, 8).
        Vector3[] points = Enumerable.Range(0, 8)
            .Select(i => new Vector3(3f * Mathf.Cos(i * Mathf.PI / 4f), 5f + 3f * Mathf.Sin(i * Mathf.PI / 4f), 0f)).ToArray();
        GameObject[] legs = null;
        Engine.Build(() =>
        {
            CircleSvastikasBehaviour circle = new GameObject("Circle").AddComponent<CircleSvastikasBehaviour>();
            legs = points.Select((p, i) =>
            {
                GameObject leg = Make<CircleSvastikas>(p.x, p.y).gameObject;
                // Each leg is named after its starting index. The last check shows that the name
                // follows the point the leg currently sits on.
                leg.name = i.ToString();
                leg.transform.SetParent(circle.transform);
                return leg;
            }).ToArray();
        });
        Engine.Run(2.5f);
        // At 2.5 s the leg is halfway between points 0 and 1 on the straight chord, since the
        // expected value is the midpoint of the two points.
        NearV((points[0] + points[1]) * 0.5f, legs[0].transform.position);
        Engine.Run(2f);
        // At 4.5 s every leg has moved on one point, with leg 7 wrapping to point 0. By 8.5 s leg
        // 0 has moved twice and has been renamed 2.
        NearV(points[1], legs[0].transform.position, 0.1f);
        NearV(points[0], legs[7].transform.position, 0.1f);
        Engine.Run(4f);
        NearV(points[2], legs[0].transform.position, 0.1f);
        Assert.Equal("2", legs[0].name);
    }

    [Fact]
    public void DoorDecorPingPongsFromItsOffsetAndScale()
    {
        DoorDecorMovement decor = null;
        Engine.Build(() =>
        {
            decor = Make<DoorDecorMovement>(2f, 3f);
            decor.tweenPosition = true;
            // Equal minimum and maximum make the x offset exactly 1, and y stays 3 in every check.
            decor.minimumOffsetX = decor.maximumOffsetX = 1f;
            decor.positionSpeed = 1f;
            decor.tweenScale = true;
            decor.scaleTo = new Vector3(2f, 2f, 2f);
            // The square root of 3 is the length of (1, 1, 1), the gap between unit scale and
            // scale 2. The checks expect the scale to cover it in 1 s, just as the position covers
            // its 1-unit offset at speed 1.
            decor.scaleSpeed = Mathf.Sqrt(3f);
        });
        // Two steps in, the decor is already at its far end, with x 3 and scale 2. One second
        // later it is back at the start, and one second after that it is out again.
        Engine.Step(2);
        NearV(new Vector3(3f, 3f, 0f), decor.transform.position, 0.05f);
        Near(2f, decor.transform.localScale.x);
        Engine.Run(1f);
        NearV(new Vector3(2f, 3f, 0f), decor.transform.position, 0.05f);
        Near(1f, decor.transform.localScale.x);
        Engine.Run(1f);
        NearV(new Vector3(3f, 3f, 0f), decor.transform.position, 0.05f);
    }

    // ---- flowers, fades and falling things ----

    [Fact]
    public void BigFlowerHoldsThePlayerWhileButterfliesFlyOutAndTheTitleShows()
    {
        GameObject player = null, butterfly = null;
        BigAssFlowerBehavior flower = null;
        NaslovBehavior title = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            MainCamera(0f, 2f);
            flower = Zone<BigAssFlowerBehavior>(6f);
            flower.gameObject.AddComponent<Animator>();
            flower.butterfly = butterfly = new GameObject("Butterfly");
            butterfly.AddComponent<Animator>();
            flower.FlyingButterfliesPrefab = Engine.Prefab("FlyingButterflies");
            title = Make<NaslovBehavior>(0f, 4f);
            flower.Naslov = title.gameObject;
        });
        // canPlyMove is static and set true before running, so the later false shows the flower
        // taking movement away from the player.
        PlayerBehaviour.canPlyMove = true;
        Engine.Run(0.2f);
        MovePlayer(player, 6f);
        // Times here are measured from the move. By 0.3 s the player is held. By 0.8 s the
        // butterfly animator runs at speed 1 while the flower's is 0. By 1.8 s the flower's runs
        // too, still with no flying butterflies. By 3.3 s they appear and the title starts to fade
        // in. By 8.3 s the player is free again.
        Engine.Run(0.3f);
        Assert.False(PlayerBehaviour.canPlyMove);
        Engine.Run(0.5f);
        Assert.Equal(1f, butterfly.GetComponent<Animator>().GetFloat("speed"));
        Assert.Equal(0f, flower.GetComponent<Animator>().GetFloat("speed"));
        Engine.Run(1f);
        Assert.Equal(1f, flower.GetComponent<Animator>().GetFloat("speed"));
        Assert.Empty(Named("FlyingButterflies(Clone)"));
        Engine.Run(1.5f);
        Assert.NotEmpty(Named("FlyingButterflies(Clone)"));
        Assert.True(title.fadeIn);
        Engine.Run(5f);
        Assert.True(PlayerBehaviour.canPlyMove);
        int butterflies = Named("FlyingButterflies(Clone)").Count();
        // There are 25 to 35 clones, and one more second adds none, so spawning has stopped.
        Assert.InRange(butterflies, 25, 35);
        Engine.Run(1f);
        Assert.Equal(butterflies, Named("FlyingButterflies(Clone)").Count());
    }

    [Fact]
    public void PlayerAnimatorGetsCrawlingAtTheStartAndBlackUpInItsZone()
    {
        GameObject player = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            player.AddComponent<Animator>();
            // The crawl script receives the player directly and sets crawling within 0.2 s.
            // blackUp2 stays false until the player enters the BlackUp2 zone, and is true two
            // steps later.
            new GameObject("Trailer").AddComponent<TrailerCrawlScript>().ply = player;
            Zone<BlackUp2>(6f);
        });
        Engine.Run(0.2f);
        Assert.True(player.GetComponent<Animator>().GetBool("crawling"));
        Assert.False(player.GetComponent<Animator>().GetBool("blackUp2"));
        MovePlayer(player, 6f);
        Engine.Step(2);
        Assert.True(player.GetComponent<Animator>().GetBool("blackUp2"));
    }

    [Theory]
    [InlineData(true, 0f, 1f)]
    [InlineData(false, 1f, 0f)]
    public void WhiteCubeFadesOnceThePlayerLeavesItsZone(bool fadeIn, float before, float after)
    {
        GameObject player = null;
        SpriteRenderer cube = null;
        Engine.Build(() =>
        {
            // The player starts inside the zone, so nothing fades until it walks out.
            player = Player(6f);
            cube = Sprite("WhiteCube", 10f, 3f);
            WhiteCubeFade fade = Zone<WhiteCubeFade>(6f);
            fade.fadeIn = fadeIn;
            fade.ObjectToFade = cube.gameObject;
            fade.speed = 3f;
        });
        Engine.Run(0.5f);
        // Before the exit the cube holds the opposite of its target: 0 when fading in and 1 when
        // fading out.
        Assert.Equal(before, cube.color.a);
        MovePlayer(player, 2f);
        Engine.Run(3f);
        Near(after, cube.color.a, 0.01f);
    }

    [Theory]
    [InlineData(false, 0f)]
    [InlineData(true, 1f)]
    public void FadeOutAfterTimeFadesThenGoes(bool justDestroy, float alpha)
    {
        SpriteRenderer sprite = null;
        Engine.Build(() =>
        {
            sprite = Sprite("Text");
            FadeOutAfterTime fade = sprite.gameObject.AddComponent<FadeOutAfterTime>();
            // With time 1 the sprite is untouched at 0.9 s. At 1.9 s it has faded to 0, or with
            // justDestroy is still fully opaque. Either way it is gone by 2.1 s.
            fade.time = 1f;
            fade.justDestroy = justDestroy;
        });
        Engine.Run(0.9f);
        Assert.Equal(1f, sprite.color.a);
        Engine.Run(1f);
        Near(alpha, sprite.color.a);
        Engine.Run(0.2f);
        Assert.True(sprite == null);
    }

    // Each removes its object once its own timer runs out.
    [Theory]
    [InlineData("SelfDestruct", 1f)]
    [InlineData("FallingRubleBehavior", 3f)]
    [InlineData("BackgroundCrowBehavior", 45f)]
    [InlineData("FadeOutAfterTime", 2f)]
    public void ObjectRemovesItselfAfterItsTime(string script, float seconds)
    {
        GameObject go = null;
        Engine.Build(() =>
        {
            go = Sprite(script).gameObject;
            // SelfDestruct is given 1 s here. FallingRubleBehavior and BackgroundCrowBehavior are
            // given no time, so their 3 s and 45 s come from the scripts. FadeOutAfterTime with
            // time 1 and justDestroy lasts 2 s.
            if (script == "SelfDestruct") go.AddComponent<SelfDestruct>().time = 1f;
            if (script == "FallingRubleBehavior") go.AddComponent<FallingRubleBehavior>();
            if (script == "BackgroundCrowBehavior") go.AddComponent<BackgroundCrowBehavior>();
            if (script == "FadeOutAfterTime")
            {
                FadeOutAfterTime fade = go.AddComponent<FadeOutAfterTime>();
                fade.time = 1f;
                fade.justDestroy = true;
            }
        });
        // The object must still exist 0.1 s before the expected time and be gone 0.1 s after it.
        Engine.Run(seconds - 0.1f);
        Assert.True(go != null);
        Engine.Run(0.2f);
        Assert.True(go == null);
    }

    [Fact]
    public void FallingRockDropsSpinningUntilARockDestroyer()
    {
        FallingRockBehavior rock = null;
        Engine.Build(() =>
        {
            rock = Make<FallingRockBehavior>(0f, 30f);
            rock.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            rock.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            // The tag marks this object as the rock's stopping point. Its 20-wide, 1-tall collider
            // sits at the origin, under the rock falling from y 30.
            GameObject destroyer = new GameObject("RockDestroyer") { tag = "RockDestroyer" };
            destroyer.AddComponent<BoxCollider2D>().size = new Vector2(20f, 1f);
        });
        // After 0.5 s the rock has dropped 4.9 to 10.1 units and turned 49 to 101 degrees. Its
        // scale lies between 0.2 and 0.65, and its sprite has a fixed tint.
        Engine.Run(0.5f);
        Assert.InRange(30f - rock.transform.position.y, 4.9f, 10.1f);
        Assert.InRange(Angle(rock.transform.eulerAngles.z), 49f, 101f);
        Assert.InRange(rock.transform.localScale.x, 0.2f, 0.65f);
        Assert.Equal((Color)new Color32(0x1D, 0x3C, 0x4E, 255), rock.GetComponent<SpriteRenderer>().color);
        // By 3.5 s the rock has been removed.
        Engine.Run(3f);
        Assert.True(rock == null);
    }

    [Fact]
    public void RubbleFallsFromTheGeneratorsSpanAndFades()
    {
        GenerateRubble generator = null;
        Engine.Build(() =>
        {
            generator = new GameObject("GenerateRubble").AddComponent<GenerateRubble>();
            generator.transform.position = new Vector3(10f, 8f, 0f);
            // The 4-wide box sets the span. Pieces are expected at x 10 to 12, from the
            // generator's x to the right edge of the box.
            generator.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(4f, 1f);
            generator.rubble = Engine.Prefab("Rubble", go =>
            {
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<FallingRubleBehavior>();
            });
        });
        // No piece exists before 0.9 s, and at least one exists by 2.1 s.
        Engine.Run(0.9f);
        Assert.Empty(Named("Rubble(Clone)"));
        Engine.Run(1.2f);
        GameObject piece = Named("Rubble(Clone)").First();
        Assert.InRange(piece.transform.position.x, 10f, 12f);
        float y = piece.transform.position.y;
        // When first seen, the piece may already have fallen up to 1.8 below the generator's y of
        // 8.
        Assert.InRange(y, 6.2f, 8f);
        Engine.Run(1f);
        // One second later the piece is exactly 1.5 lower and almost transparent.
        Near(y - 1.5f, piece.transform.position.y);
        Assert.True(piece.GetComponent<SpriteRenderer>().color.a < 0.2f);
        Engine.Run(4f);
        // At 7.1 s only 1 to 3 pieces remain, because the FallingRubleBehavior on each piece
        // removes it after 3 s.
        Assert.InRange(Named("Rubble(Clone)").Count(), 1, 3);
    }

    [Fact]
    public void LevelFadeClearsTheBlackThenRemovesItself()
    {
        LevelFade fade = null;
        UnityEngine.UI.Image black = null;
        Engine.Build(() =>
        {
            fade = new GameObject("LevelFade").AddComponent<LevelFade>();
            fade.blackFade = black = Scenes.Ui("Black", null, 960, 540, 1920, 1080).AddComponent<UnityEngine.UI.Image>();
            black.color = Color.black;
        });
        Engine.Step();
        // Setting a to 1 compares only the RGB. After one step the image has turned white while
        // keeping almost full alpha, so the screen stays covered as it starts to clear.
        Assert.Equal(Color.white, black.color with { a = 1f });
        Assert.True(black.color.a > 0.9f);
        Engine.Run(0.5f);
        Assert.InRange(black.color.a, 0.2f, 0.8f);
        // By 5.1 s alpha is exactly 0 and the LevelFade is gone.
        Engine.Run(4.6f);
        Assert.Equal(0f, black.color.a);
        Assert.True(fade == null);
    }

    [Fact]
    public void PortalParticlesBurstOncePerRequestAndTheColliderGoesWithTheDeadPlayer()
    {
        ParticleSystem particles = null;
        Engine.Build(() =>
        {
            particles = new GameObject("PortalParticles").AddComponent<ParticleSystem>();
            particles.gameObject.AddComponent<BoxCollider2D>();
            particles.gameObject.AddComponent<PortalParticlesOnPlayer>();
        });
        // After one step the system is already playing, with a start size of 0.
        Engine.Step();
        Assert.Equal(0f, particles.startSize);
        Assert.True(particles.isPlaying);
        // The request goes through two static fields set after the first step. Three steps later
        // exactly 200 particles exist, at size 0.1 and in the requested colour.
        PortalParticlesOnPlayer.particleColor = Color.red;
        PortalParticlesOnPlayer.emitParticles = true;
        Engine.Step(3);
        Assert.Equal(200, particles.particleCount);
        Assert.Equal(0.1f, particles.startSize);
        Assert.Equal(Color.red, particles.startColor);
        Assert.True(particles.GetComponent<Collider2D>().enabled);
        // Another static, PlayerBehaviour.dead, turns the collider off within one step.
        PlayerBehaviour.dead = true;
        Engine.Step();
        Assert.False(particles.GetComponent<Collider2D>().enabled);
    }

    // ---- creatures ----

    static FluffballBehaviour Fluffball(float x, float y = 0.5f)
    {
        // Each fluffball gets the components its tests read, including an audio source with a
        // clip. The default y of 0.5 is the height the drowned check measures its rise from.
        FluffballBehaviour fluff = Make<FluffballBehaviour>(x, y);
        fluff.gameObject.AddComponent<Animator>();
        fluff.gameObject.AddComponent<Rigidbody2D>();
        fluff.gameObject.AddComponent<BoxCollider2D>();
        fluff.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
        return fluff;
    }

    [Fact]
    public void FluffballIdlesAndHopsAbout()
    {
        FluffballBehaviour fluff = null;
        // The fixed seed, set before Build, makes the random idle and hop choices repeat on every
        // run.
        UnityEngine.Random.seed = 3;
        Engine.Build(() =>
        {
            Ground();
            fluff = Fluffball(5f);
            fluff.moves = true;
        });
        // The fluffball stays at x 5 through 2.9 s. By 22.9 s it has moved and has shown a look-up
        // or a blink.
        Engine.Run(2.9f);
        Assert.Equal(5f, fluff.transform.position.x);
        Engine.Run(20f);
        Animator anim = fluff.GetComponent<Animator>();
        Assert.True(anim.GetBool("lookup") || anim.GetBool("blink"));
        Assert.NotEqual(5f, fluff.transform.position.x);
    }

    [Fact]
    public void FluffballIsScaredWhileThePlayerTouchesIt()
    {
        GameObject player = null;
        FluffballBehaviour fluff = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            fluff = Fluffball(5f);
        });
        Animator anim = fluff.GetComponent<Animator>();
        Engine.Run(0.2f);
        // Touching from x 6 sets scared with a transition of 1. Stepping away to 9 flips the
        // transition to -1 while scared stays true, and 0.3 s later scared clears.
        MovePlayer(player, 6f);
        Engine.Step(2);
        Assert.True(anim.GetBool("scared"));
        Assert.Equal(1f, anim.GetFloat("scaredTransition"));
        MovePlayer(player, 9f);
        Engine.Step(2);
        Assert.Equal(-1f, anim.GetFloat("scaredTransition"));
        Assert.True(anim.GetBool("scared"));
        Engine.Run(0.3f);
        Assert.False(anim.GetBool("scared"));
    }

    [Fact]
    public void DeadFluffballDarkensWithItsSoundAndADrownedOneFloatsUp()
    {
        FluffballBehaviour dead = null, drowned = null;
        Engine.Build(() =>
        {
            Ground();
            dead = Fluffball(2f);
            drowned = Fluffball(6f);
        });
        Engine.Run(0.2f);
        // The death flags are set after 0.2 s of normal running, each paired with canPlayDeath.
        dead.dead = dead.canPlayDeath = true;
        drowned.drowned = drowned.canPlayDeath = true;
        // Within 1 s the dead one is near black. The drowned one is only darkened, to red 0.05 to
        // 0.3, and its gravity is cut to 0.05 so it rises above its starting 0.5.
        Engine.Run(1f);
        Assert.True(dead.GetComponent<SpriteRenderer>().color.r < 0.05f);
        Assert.True(dead.GetComponent<AudioSource>().isPlaying);
        Assert.InRange(drowned.GetComponent<SpriteRenderer>().color.r, 0.05f, 0.3f);
        Assert.Equal(0.05f, drowned.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(drowned.transform.position.y > 0.6f);
        Assert.True(drowned.GetComponent<AudioSource>().isPlaying);
        // Each sound plays once, through to its end.
        Engine.Run(0.1f);
        Assert.False(dead.GetComponent<AudioSource>().isPlaying || drowned.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ClipsStartAtRandomFrames()
    {
        GAF.Core.GAFMovieClip[] clips = null;
        // The seed of 7 makes the random start frames repeat on every run.
        UnityEngine.Random.seed = 7;
        Engine.Build(() => clips = Enumerable.Range(0, 3)
            .Select(i => new GameObject("Clip" + i).AddComponent<GAF.Core.GAFMovieClip>()).ToArray());
        // Two frames each: both come up.
        foreach (GAF.Core.GAFMovieClip clip in clips) { clip.AddSequence("Idle", 1, 2); clip.gameObject.AddComponent<PlayOnRandomFrame>(); }
        // The sequences and the random-frame scripts are added after Build, before the first step.
        // After that step all three clips are playing, and they are not all on the same frame.
        Engine.Step();
        Assert.All(clips, c => Assert.True(c.isPlaying()));
        Assert.True(clips.Select(c => c.currentFrameNumber).Distinct().Count() > 1);
    }

    [Fact]
    public void HopeFollowsItsLightFacingThePlayer()
    {
        GameObject light = null, player = null;
        SetPosToHopeLight hope = null, turned = null;
        Engine.Build(() =>
        {
            player = new GameObject("Player");
            light = new GameObject("HopeLight");
            light.transform.position = new Vector3(5f, 2f, 0f);
            hope = new GameObject("Hope").AddComponent<SetPosToHopeLight>();
            turned = new GameObject("HopeTurned").AddComponent<SetPosToHopeLight>();
            turned.ignoreRotation = true;
            foreach (SetPosToHopeLight h in new[] { hope, turned })
            {
                h.hopeLight = light;
                h.ply = player;
            }
        });
        // With the player at the origin, a light at x 5 leaves the Hope unturned, and a light at x
        // -5 turns it 180 degrees about y. In both cases the Hope copies the light's position
        // exactly.
        Engine.Step();
        NearV(light.transform.position, hope.transform.position, 0f);
        Assert.Equal(Quaternion.identity, hope.transform.rotation);
        light.transform.position = new Vector3(-5f, 2f, 0f);
        Engine.Step();
        NearV(light.transform.position, hope.transform.position, 0f);
        Assert.Equal(Quaternion.Euler(0f, 180f, 0f), hope.transform.rotation);
        // Faces away from the player: the heading to the player (-158.2 degrees from (5, 2)) plus 180.
        light.transform.position = new Vector3(5f, 2f, 0f);
        Engine.Step();
        Near(21.8f, Angle(turned.transform.eulerAngles.z), 0.1f);
    }

    [Fact]
    public void LoadingHopeWandersInsideItsBox()
    {
        LoadingHopeRandomMovement hope = null;
        Engine.Build(() =>
        {
            hope = Make<LoadingHopeRandomMovement>();
            hope.min = new Vector3(-4f, -2f, 0f);
            hope.max = new Vector3(4f, 2f, 0f);
        });
        // One step lets it pick its first spot, which must lie in the box from (-4, -2) to (4, 2).
        // Four seconds later it is somewhere else in the box, scaled 0.7 to 1 and tilted about z.
        Engine.Step();
        Vector3 start = hope.transform.position;
        Func<Vector3, bool> inside = p => p.x >= -4f && p.x <= 4f && p.y >= -2f && p.y <= 2f;
        Assert.True(inside(start));
        Engine.Run(4f);
        Assert.True(inside(hope.transform.position));
        Assert.NotEqual(start, hope.transform.position);
        Assert.InRange(hope.transform.localScale.x, 0.7f, 1f);
        Assert.NotEqual(0f, hope.transform.eulerAngles.z);
    }

    // ---- camera effects, thunder and start scripts ----

    static ThunderBehaviour Thunder()
    {
        ThunderBehaviour thunder = Make<ThunderBehaviour>();
        thunder.gameObject.AddComponent<AudioSource>().clip = new AudioClip { length = 3f };
        return thunder;
    }

    [Fact]
    public void ScriptedThunderFlashesTwiceAndSwapsThePlayerForTheBoy()
    {
        ThunderBehaviour thunder = null;
        SpriteRenderer ply = null, boy = null;
        Engine.Build(() =>
        {
            thunder = Thunder();
            thunder.ply = (ply = Sprite("Player")).gameObject;
            thunder.boy = (boy = Sprite("Boy")).gameObject;
            FadeWall wall = ply.gameObject.AddComponent<FadeWall>();
            wall.mainCam = MainCamera(0f, 0f);
            boy.color = new Color(1f, 1f, 1f, 0f);
        });
        SpriteRenderer flash = thunder.GetComponent<SpriteRenderer>();
        Engine.Step();
        Assert.Equal(0f, flash.color.a);
        // Both statics are set between steps. One step later the flash is lit and the sound plays.
        // strike is reset to false so the flash fires once, the player is hidden, the boy is shown
        // and the player's FadeWall is disabled.
        ThunderBehaviour.strike = ThunderBehaviour.changeBoyAndPly = true;
        Engine.Step();
        Assert.True(flash.color.a > 0.9f);
        Assert.True(thunder.GetComponent<AudioSource>().isPlaying);
        Assert.False(ThunderBehaviour.strike);
        Assert.Equal(0f, ply.color.a);
        Assert.Equal(1f, boy.color.a);
        Assert.False(ply.GetComponent<FadeWall>().enabled);
        // This checks the second flash. About 0.3 s after the strike the flash has dimmed below
        // 0.5, and by 0.42 s it is lit again. By about 2 s it is out and the swap is undone, with
        // the player visible and the boy hidden.
        Engine.Run(0.3f);
        Assert.True(flash.color.a < 0.5f);
        Engine.Run(0.12f);
        Assert.True(flash.color.a > 0.9f);
        Engine.Run(1.6f);
        Assert.True(flash.color.a < 0.05f);
        Assert.True(ply.color.a > 0.95f && boy.color.a < 0.05f);
    }

    [Fact]
    public void RandomThunderStrikesDoubleAfterEachCooldown()
    {
        ThunderBehaviour thunder = null;
        Engine.Build(() =>
        {
            thunder = Thunder();
            thunder.randomlyStrike = true;
            // Equal bounds fix the cooldown at exactly 1 s.
            thunder.cooldownTimeMin = thunder.cooldownTimeMax = 1f;
        });
        int flashes = 0;
        float last = 0f;
        // A flash counts on any step where alpha rises more than 0.5 above the previous step.
        // Fades downward never count, and each sudden lighting counts once.
        for (int i = 0; i < 125; i++)
        {
            Engine.Step();
            float a = thunder.GetComponent<SpriteRenderer>().color.a;
            if (a > last + 0.5f) flashes++;
            last = a;
        }
        Assert.Equal(5, flashes);
    }

    [Fact]
    public void StartScriptsKeepTheScreenAwakeStartCrashReportsAndUnload()
    {
        Engine.Build(() =>
        {
            new GameObject("FPS").AddComponent<FPS>();
            new GameObject("TestFairy").AddComponent<TestFairy_Enabler>();
            new GameObject("Unload").AddComponent<Mobile_UnloadShit>();
        });
        // Checked before any step, because the unload script has already logged by the end of
        // Build.
        Assert.Contains("Here unloading", Engine.log);
        Engine.Step();
        // -1 is Unity's SleepTimeout.NeverSleep value. The crash-report class's static state shows
        // it was started with the given token.
        Assert.Equal(-1, Screen.sleepTimeout);
        Assert.True(TestFairyUnity.TestFairy.started);
        Assert.Equal("YOUR_TESTFAIRY_APP_TOKEN", TestFairyUnity.TestFairy.appToken);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void HotelZoneUnloadsOrLoadsTheAnimalsWhenThePlayerEnters(bool load)
    {
        GameObject player = null;
        GameObject[] animals = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            Mobile_HotelLoadAnimal zone = Zone<Mobile_HotelLoadAnimal>(6f);
            zone.unload = !load;
            zone.load = load;
            animals = new[] { "Receptionist", "Ogry", "Anger", "Worm", "Weasel" }.Select(n => new GameObject(n)).ToArray();
            // Animals start active when unloading and inactive when loading, so each case begins
            // in the state it must change.
            foreach (GameObject animal in animals) animal.SetActive(!load);
            zone.receptionist = animals[0];
            zone.ogry = animals[1];
            zone.anger = animals[2];
            zone.worm = animals[3];
            zone.weasel = animals[4];
        });
        Engine.Run(0.2f);
        // Nothing changes before the player enters. Two steps after entry, loading has activated
        // every animal and unloading has destroyed every one, with no exceptions recorded.
        Assert.All(animals, a => Assert.True(a != null && a.activeSelf != load));
        MovePlayer(player, 6f);
        Engine.Step(2);
        Assert.All(animals, a => Assert.True(load ? a.activeSelf : a == null));
        Assert.Empty(Engine.exceptions);
    }

    // Outside the hotel the zone saves its spot and loads the next level through the loading scene; in it, it goes.
    [Theory]
    [InlineData(10)]
    [InlineData(11)]
    public void ActThreeTransitionLoadsTheHotelOrSwitchesOff(int scene)
    {
        // The scene is loaded by index before Build. In the index 10 case its name, ACT III -
        // Level II, heads loadedScenes ahead of the two loads the zone makes.
        Engine.LoadScene(scene);
        GameObject player = null;
        Mobile_Act3SceneTransition zone = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            zone = Zone<Mobile_Act3SceneTransition>(6f);
        });
        Engine.Run(0.2f);
        MovePlayer(player, 6f);
        Engine.Run(3f);
        if (scene == 11)
        {
            Assert.False(zone.gameObject.activeSelf);
            Assert.Equal(new[] { "ACT III - Hotel" }, Engine.loadedScenes);
            return;
        }
        Assert.Equal(new[] { "ACT III - Level II", "LoadingScene", "ACT III - Hotel" }, Engine.loadedScenes);
        // The saved checkpoint is (6, 1): the player's x on entering, and y 1.
        Assert.Equal(6f, PlayerPrefs.GetFloat("checkpointX"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("checkpointY"));
    }
}
