using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Shared set-up for the camera, background, sound and scenery tests: the scripts' statics back at their start,
// a minimal player on a ground, trigger zones, a main camera, the parallax canvases and looping sound sources.
public abstract class SceneryWorld : TestWorld
{
    protected SceneryWorld()
    {
        ChangeCameraSettings.offsetY = ChangeCameraSettings.oSize = ChangeCameraSettings.zSpeed = 0f;
        ChangeCameraSettings.xAxisStatic = ChangeCameraSettings.yAxisStatic = 0f;
        CameraFollowPlayer.followPlayerStatic = CameraFollowCrow.followCrow = Otherworld_Camera.cameraMove = false;
        Otherworld_Camera.yPosition = 0f;
        CanvasesController.currentCanvas = 0;
        CanvasesController.staticCanvases = null;
        FadeWall.silentRain = FadeWall.shouldFade = false;
        PlayerBehaviour.dead = PlayerBehaviour.canPlyMove = false;
        ThunderBehaviour.strike = ThunderBehaviour.changeBoyAndPly = false;
        Custom_SaveLoad.unlockedCheckpoints = new List<string>();
    }

    // The player as the scripts see it: named and tagged "Player", a body and a box, standing on a ground at y 0.
    // Asked for, it carries PlayerBehaviour, switched off and only read; then it floats there with no ground, as
    // collision messages reach a switched-off script and its own would need its Start.
    protected static GameObject Player(float x, bool behaviour = false)
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(x, 0.5f, 0f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        if (behaviour)
        {
            player.GetComponent<Rigidbody2D>().gravityScale = 0f;
            player.AddComponent<PlayerBehaviour>().enabled = false;
            return player;
        }
        Ground();
        return player;
    }

    // A solid floor whose top is y 0.
    protected static void Ground()
    {
        GameObject ground = new GameObject("Ground");
        ground.transform.position = new Vector3(0f, -0.5f, 0f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(400f, 1f);
    }

    protected static void MovePlayer(GameObject player, float x) { player.transform.position = new Vector3(x, 0.5f, 0f); }

    // A trigger box standing on the ground at x, holding the script.
    protected static T Zone<T>(float x, float width = 1f) where T : Component, new()
    {
        GameObject zone = new GameObject(typeof(T).Name);
        zone.transform.position = new Vector3(x, 1f, 0f);
        BoxCollider2D box = zone.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, 2f);
        return zone.AddComponent<T>();
    }

    // The game's camera: orthographic size 3, 10 in front of the scene.
    protected static Camera MainCamera(float x, float y)
    {
        GameObject camera = Scenes.Camera();
        camera.transform.position = new Vector3(x, y, -10f);
        camera.GetComponent<Camera>().orthographicSize = 3f;
        return camera.GetComponent<Camera>();
    }

    // The parallax backgrounds under one CanvasesController, each with a sprite.
    protected static GameObject[] Canvases(int count)
    {
        CanvasesController controller = new GameObject("Canvases").AddComponent<CanvasesController>();
        controller.canvases = Enumerable.Range(0, count).Select(i => new GameObject("Canvas" + i)).ToArray();
        foreach (GameObject canvas in controller.canvases)
        {
            canvas.AddComponent<SpriteRenderer>();
            canvas.transform.SetParent(controller.transform);
        }
        return controller.canvases;
    }

    protected static AudioSource Source(string name, float volume, bool playing = false)
    {
        AudioSource source = new GameObject(name).AddComponent<AudioSource>();
        source.clip = new AudioClip();
        source.loop = true;
        source.volume = volume;
        if (playing) source.Play();
        return source;
    }

    protected static SpriteRenderer Sprite(string name, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0f);
        return go.AddComponent<SpriteRenderer>();
    }

    protected static void Near(float expected, float actual, float tolerance = 0.05f)
    {
        Assert.InRange(actual, expected - tolerance, expected + tolerance);
    }

    protected static void NearV(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
    {
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + ", was " + actual);
    }
}

// The moving scenery and the small start scripts, each changing its object over frames as its code says.
public class SceneryTests : SceneryWorld
{
    // An object with a sprite and the script, at (x, y).
    static T Make<T>(float x = 0f, float y = 0f) where T : Component, new()
    {
        return Sprite(typeof(T).Name, x, y).gameObject.AddComponent<T>();
    }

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
            flicker.normalFlickerSpeedMin = flicker.normalFlickerSpeedMax = 1f;
            flicker.alphaTo = 0.2f;
            light = flicker.GetComponent<SpriteRenderer>();
        });
        List<float> alphas = new List<float>();
        for (int frame = 1; frame <= 145; frame++)
        {
            Engine.Step();
            alphas.Add(light.color.a);
        }
        Near(at09, alphas[44]);
        Near(at19, alphas[94]);
        Near(at29, alphas[144]);
        List<int> turns = alphas.Zip(alphas.Skip(1), (a, b) => Math.Sign(b - a)).Where(s => s != 0).ToList();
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
        Engine.Run(1f);
        Assert.InRange(cloud.transform.position.x, 0.09f, 0.31f);
        Assert.Equal(5f, cloud.transform.position.y, 3);
        Assert.InRange(cloud.GetComponent<SpriteRenderer>().color.a * 255f, 49.5f, 149.5f);
        Assert.InRange(dim.GetComponent<SpriteRenderer>().color.a * 255f, 19.5f, 50.5f);
        Assert.True(far == null);
    }

    [Fact]
    public void CloudGeneratorSpawnsACloudEveryTenToFifteenSeconds()
    {
        Engine.Build(() =>
        {
            CloudGenerator generator = new GameObject("CloudGenerator").AddComponent<CloudGenerator>();
            generator.transform.position = new Vector3(-5f, 6f, 0f);
            generator.clouds = new[] { Engine.Prefab("Cloud"), Engine.Prefab("Cloud") };
        });
        Engine.Run(9.9f);
        Assert.Empty(Named("Cloud(Clone)"));
        Engine.Run(21.1f);
        Assert.InRange(Named("Cloud(Clone)").Count(), 2, 3);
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
                spawner.transform.position = new Vector3(0f, side * 10f, 0f);
                spawner.side = side;
                spawner.crowPrefab = Engine.Prefab("Crow" + side, go => go.AddComponent<BackgroundCrowBehavior>());
            }
        });
        Engine.Run(4.9f);
        Assert.Empty(Named("Crow1(Clone)").Concat(Named("Crow2(Clone)")));
        Engine.Run(5.2f);
        foreach (int side in new[] { 1, 2 })
        {
            Transform crow = Named("Crow" + side + "(Clone)").First().transform;
            Assert.InRange(crow.position.y, side * 10f - 1f, side * 10f + 1.1f);
            Assert.InRange(crow.localScale.x, 0.062f, 0.11f);
            float x = crow.position.x;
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
            cam.gameObject.AddComponent<BoxCollider2D>();
            GameObject canvas = Canvases(1)[0];
            iTweenPath path = new GameObject("Path").AddComponent<iTweenPath>();
            path.pathName = "FireFlyPath";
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
        FadeWall.shouldFade = CameraFollowCrow.followCrow = true;
        Engine.Run(2f);
        Near(2f, crow.transform.position.x);
        Assert.Equal(3f, cam.orthographicSize);
        Assert.False(FadeWall.shouldFade);
        Engine.Run(3f);
        Assert.InRange(cam.orthographicSize, 4f, 6.06f);
        Near(2.02f, CanvasesController.staticCanvases[0].transform.localScale.x);
        Engine.Run(7f);
        Near(12f, crow.transform.position.x);
        Near(2.06f, cam.orthographicSize);
        NearV(where2.position, cam.transform.position);
        Assert.True(FadeWall.shouldFade);
        Assert.False(CameraFollowCrow.followCrow);
    }

    [Fact]
    public void BatfuckEyePulsesAndItsBodyAndWingsBob()
    {
        GameObject body = null, eye = null, wing = null;
        Engine.Build(() =>
        {
            body = new GameObject("Batfuck");
            eye = Make<Batfuck_eye>(0f, 0f).gameObject;
            eye.transform.SetParent(body.transform);
            wing = Make<Batfuck_wings>(1f, 0f).gameObject;
        });
        Engine.Run(0.8f);
        Near(1.2f, eye.transform.localScale.x);
        Near(0.1f, body.transform.position.y, 0.01f);
        Engine.Run(0.7f);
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
        Assert.InRange(hand.rand, 0.4f, 2.4f);
        Engine.Run(0.35f);
        Assert.Equal(1f, hand.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0f, hand.transform.position.y);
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
        Engine.Run(0.2f);
        MovePlayer(player, 6f);
        Engine.Run(2f);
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
        Near(3f, ys.Max(), 0.01f);
        Near(2f, ys.Min(), 0.01f);
        Near(3f, ys[24], 0.01f);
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
        if (stop) Assert.All(ys, y => Assert.Equal(5f, y));
        else
        {
            // Up for 0.3 s, then down for 0.3 s (eased, so the top comes a little after the turn).
            int top = ys.IndexOf(ys.Take(30).Max());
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
                rotate.left = script.EndsWith("left") || script.EndsWith("pauseMenu");
                rotate.pauseMenu = script.EndsWith("pauseMenu");
            }
        });
        Engine.Run(1f);
        Near(Angle(degrees), Angle(go.transform.eulerAngles.z), 0.5f);
    }

    [Fact]
    public void SvastikasOrbitFromPointToPointEveryFourSeconds()
    {
        Vector3[] points = Enumerable.Range(0, 8)
            .Select(i => new Vector3(3f * Mathf.Cos(i * Mathf.PI / 4f), 5f + 3f * Mathf.Sin(i * Mathf.PI / 4f), 0f)).ToArray();
        GameObject[] legs = null;
        Engine.Build(() =>
        {
            CircleSvastikasBehaviour circle = new GameObject("Circle").AddComponent<CircleSvastikasBehaviour>();
            legs = points.Select((p, i) =>
            {
                GameObject leg = Make<CircleSvastikas>(p.x, p.y).gameObject;
                leg.name = i.ToString();
                leg.transform.SetParent(circle.transform);
                return leg;
            }).ToArray();
        });
        Engine.Run(2.5f);
        NearV((points[0] + points[1]) * 0.5f, legs[0].transform.position);
        Engine.Run(2f);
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
            decor.minimumOffsetX = decor.maximumOffsetX = 1f;
            decor.positionSpeed = 1f;
            decor.tweenScale = true;
            decor.scaleTo = new Vector3(2f, 2f, 2f);
            decor.scaleSpeed = Mathf.Sqrt(3f);
        });
        Engine.Step(2);
        NearV(new Vector3(3f, 3f, 0f), decor.transform.position, 0.05f);
        Near(2f, decor.transform.localScale.x);
        Engine.Run(1f);
        NearV(new Vector3(2f, 3f, 0f), decor.transform.position, 0.05f);
        Near(1f, decor.transform.localScale.x);
        Engine.Run(1f);
        NearV(new Vector3(3f, 3f, 0f), decor.transform.position, 0.05f);
    }
}
