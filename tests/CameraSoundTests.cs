using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The camera, the parallax backgrounds and the music and sound zones, each from its start through the stand-in.
public class CameraSoundTests : SceneryWorld
{
    static CameraFollowPlayer FollowCamera(GameObject player, float x, float y)
    {
        Camera camera = MainCamera(x, y);
        camera.gameObject.AddComponent<EdgeCollider2D>();
        CameraFollowPlayer follow = camera.gameObject.AddComponent<CameraFollowPlayer>();
        follow.Player = player;
        follow.followSpeed = 2f;
        follow.followPlayer = true;
        return follow;
    }

    // ---- camera ----

    [Fact]
    public void CameraFollowsThePlayerWithTheOffsetSizeAndLimitAZoneSets()
    {
        GameObject player = null, canvas = null;
        CameraFollowPlayer follow = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            follow = FollowCamera(player, 2f, 2f);
            canvas = Canvases(1)[0];
            ChangeCameraSettings zone = Zone<ChangeCameraSettings>(8f);
            zone.changeOffset = true;
            zone.yOffset = 2f;
            zone.changeSize = true;
            zone.size = 4.5f;
            zone.zoomSpeed = 1f;
            zone.changeBoundariesX = true;
            zone.xAxis = 5f;
        });
        Transform cam = follow.transform;
        Engine.Run(0.5f);
        MovePlayer(player, 8f);
        Engine.Run(0.25f);
        // The background scales with the zone's zoom, easing in and out as it is told (1 -> 1.5 over 0.87 s).
        Assert.InRange(canvas.transform.localScale.x, 1.02f, 1.15f);
        Engine.Run(3f);
        Near(8f, cam.position.x);
        Near(2.5f, cam.position.y);
        Near(4.5f, follow.GetComponent<Camera>().orthographicSize);
        Near(1.5f, canvas.transform.localScale.x);
        Assert.False(follow.GetComponent<EdgeCollider2D>().enabled);

        // Left of the zone's limit the camera holds and keeps the player inside its view (4.5 * 16/9 = 8 each side).
        for (float x = 8f; x > -3f; x -= 0.1f)
        {
            MovePlayer(player, x);
            Engine.Step();
        }
        float held = cam.position.x;
        Assert.InRange(held, 4.5f, 6f);
        Engine.Run(0.5f);
        Assert.Equal(held, cam.position.x);
        Near(held - 8f, player.transform.position.x);
        Assert.True(follow.GetComponent<EdgeCollider2D>().enabled);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void CameraStartsAtTheSavedCheckpointAndLevelFourRaisesTheOffset()
    {
        PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1f);
        Checkpoint.SetPositionInPrefs(30f, 4f, 0f);
        Engine.LoadScene(4);
        CameraFollowPlayer follow = null;
        Engine.Build(() => follow = FollowCamera(Player(30f), 0f, 0f));
        Engine.Step();
        Near(30f, follow.transform.position.x);
        Near(-10f, follow.transform.position.z);
        Assert.InRange(follow.transform.position.y, 3.5f, 4f);
        Assert.Equal(1.5f, ChangeCameraSettings.offsetY);
    }

    [Fact]
    public void CameraFollowsTheCrowSidewaysUntilTheFollowEnds()
    {
        GameObject crow = null;
        CameraFollowPlayer follow = null;
        Engine.Build(() =>
        {
            follow = FollowCamera(Player(2f), 2f, 2f);
            crow = new GameObject("Crow");
            crow.transform.position = new Vector3(10f, 3f, 0f);
            follow.gameObject.AddComponent<CameraFollowCrow>().Crow = crow;
        });
        Engine.Step();
        Near(-10f, follow.transform.position.z);
        float y = follow.transform.position.y;
        Assert.InRange(y, 2.8f, 3f);
        crow.transform.position = new Vector3(14f, 5f, 0f);
        Engine.Run(2f);
        NearV(new Vector3(14f, y, -10f), follow.transform.position);
        Assert.False(follow.followPlayer);

        // CrowMovement ends the crow follow; the player follow takes the camera back.
        CameraFollowCrow.followCrow = false;
        Engine.Run(1f);
        Near(2f, follow.transform.position.x);
    }

    [Fact]
    public void SetCameraFollowZoneSetsTheCamerasFollowWhileThePlayerStays()
    {
        GameObject player = null;
        CameraFollowPlayer follow = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            follow = FollowCamera(player, 2f, 2f);
            follow.enabled = false;
            SetCameraFollow zone = Zone<SetCameraFollow>(6f);
            zone.cam = follow.GetComponent<Camera>();
        });
        Engine.Run(0.2f);
        Assert.True(follow.followPlayer);
        MovePlayer(player, 6f);
        Engine.Run(0.2f);
        Assert.False(follow.followPlayer);
    }

    [Fact]
    public void BossFightZonesPanTheCameraAwayThenHandItBackWithCanvasTwo()
    {
        GameObject player = null;
        GameObject[] canvases = null;
        CameraFollowPlayer follow = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            follow = FollowCamera(player, 2f, 2f);
            canvases = Canvases(3);
            BossFightSpecialCamera pan = Zone<BossFightSpecialCamera>(10f);
            pan.start = true;
            pan.time = 1f;
            pan.whereToMove = new GameObject("WhereToMove").transform;
            pan.whereToMove.position = new Vector3(12f, 5f, -10f);
            Zone<BossFightSpecialCamera>(16f);
        });
        Engine.Run(0.5f);
        MovePlayer(player, 10f);
        Engine.Run(1.5f);
        NearV(new Vector3(12f, 5f, -10f), follow.transform.position);
        Assert.False(CameraFollowPlayer.followPlayerStatic);

        MovePlayer(player, 16f);
        Engine.Run(2f);
        Assert.True(CameraFollowPlayer.followPlayerStatic);
        Near(16f, follow.transform.position.x);
        Assert.Equal(new[] { false, false, true }, canvases.Select(c => c.activeSelf));
    }

    [Theory]
    [InlineData(5, "NePustajIntroAnimacijuOtherworldLevel1", true, false)]
    [InlineData(9, "NePustajIntroAnimacijuOtherworldLevel3", true, true)]
    [InlineData(7, "NePustajIntroAnimacijuOtherworldLevel2", false, false)]
    public void OtherworldCameraFollowsThePlayerOnceTheIntroIsSeen(int scene, string introSeen, bool seen, bool vertical)
    {
        if (seen) PlayerPrefs.SetFloat(introSeen, 1f);
        Otherworld_Camera.yPosition = 1f;
        Engine.LoadScene(scene);
        GameObject player = null;
        Camera cam = null;
        Engine.Build(() =>
        {
            player = Player(3f);
            cam = MainCamera(-5f, -5f);
            Otherworld_Camera follow = cam.gameObject.AddComponent<Otherworld_Camera>();
            follow.ply = player;
            follow.speed = 10f;
        });
        Engine.Step();
        MovePlayer(player, 9f);
        Engine.Run(2f);
        Vector3 at = cam.transform.position;
        if (!seen) NearV(new Vector3(-5f, -5f, -10f), at);
        else if (vertical) Near(2.5f, at.y);
        else NearV(new Vector3(9f, 1f, -10f), at);
        Assert.Equal(seen, Otherworld_Camera.cameraMove);
    }

    [Fact]
    public void FadeToHouseZoomsAndMovesTheCameraAfterItsDelays()
    {
        Camera cam = null;
        GameObject canvas = null;
        Engine.Build(() =>
        {
            cam = MainCamera(0f, 0f);
            canvas = Canvases(1)[0];
            FadeToHouse fade = cam.gameObject.AddComponent<FadeToHouse>();
            fade.Lerp = true;
            fade.sizeToFadeTo = 6f;
            fade.sizeLerpSpeed = 10f;
            fade.sizeLerpDelay = 0.5f;
            fade.lerpPosition = true;
            fade.posToLerpTo = new Vector3(5f, 2f, -10f);
            fade.posLerpDelay = 0.2f;
            fade.posLerpSpeed = 10f;
            fade.lerpSecondPosition = true;
            fade.secondPosToLerpTo = new Vector3(9f, 2f, -10f);
            fade.secondPosLerpDelay = 2.5f;
            fade.secondPosLerpSpeed = 10f;
        });
        Engine.Run(0.15f);
        NearV(new Vector3(0f, 0f, -10f), cam.transform.position, 0f);
        Assert.Equal(3f, cam.orthographicSize);
        Engine.Run(2.2f);
        Near(5f, cam.transform.position.x);
        Near(6f, cam.orthographicSize);
        Near(2f, canvas.transform.localScale.x);
        Engine.Run(2f);
        Near(9f, cam.transform.position.x);
    }

    // ---- backgrounds ----

    [Theory]
    [InlineData("Checkpoint")]
    [InlineData("SetCanvas")]
    public void ZoneShowsItsCanvasAloneScaledToTheCamera(string script)
    {
        GameObject player = null;
        GameObject[] canvases = null;
        Engine.Build(() =>
        {
            player = Player(2f, true);
            MainCamera(2f, 2f).orthographicSize = 4.5f;
            canvases = Canvases(3);
            if (script == "Checkpoint") Zone<Checkpoint>(6f).indexOfCanvas = 2;
            else Zone<SetCanvas>(6f).canvasIndex = 2;
        });
        Engine.Run(0.5f);
        Assert.Equal(new[] { true, false, false }, canvases.Select(c => c.activeSelf));
        Near(1.5f, canvases[0].transform.localScale.x);
        MovePlayer(player, 6f);
        Engine.Step(2);
        Assert.Equal(new[] { false, false, true }, canvases.Select(c => c.activeSelf));
        Assert.Equal(2, CanvasesController.currentCanvas);
        Near(1.5f, canvases[2].transform.localScale.x);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void LightChangeSwitchesToTheNextCanvasAndColoursThenBackOnTheNextEntry()
    {
        GameObject player = null, nextFix = null, prevFix = null;
        GameObject[] canvases = null;
        SpriteRenderer tree = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            MainCamera(2f, 2f);
            canvases = Canvases(3);
            tree = Sprite("Tree");
            nextFix = new GameObject("NextCanvasFix");
            prevFix = new GameObject("PrevCanvasFix");
            LightChange light = Zone<LightChange>(6f);
            light.spritesToColor = new[] { tree.gameObject };
            light.colorsToColorTo = new[] { new Color(1f, 0f, 0f, 1f) };
            light.nextCanvasFix = nextFix;
            light.prevCanvasFix = prevFix;
        });
        Engine.Run(0.2f);
        MovePlayer(player, 6f);
        Engine.Run(1f);
        Assert.Equal(new[] { true, true, false }, canvases.Select(c => c.activeSelf));
        Assert.True(canvases[0].GetComponent<SpriteRenderer>().color.a < 0.9f);
        Engine.Run(2f);
        Assert.Equal(new[] { false, true, false }, canvases.Select(c => c.activeSelf));
        Near(0f, tree.color.g);
        Assert.True(nextFix.activeSelf && !prevFix.activeSelf);

        MovePlayer(player, 2f);
        Engine.Run(0.5f);
        MovePlayer(player, 6f);
        Engine.Run(3f);
        Assert.Equal(new[] { true, false, false }, canvases.Select(c => c.activeSelf));
        Assert.Equal(0, CanvasesController.currentCanvas);
        Near(1f, canvases[0].GetComponent<SpriteRenderer>().color.a);
        // Back toward the colours read at Start; the first CustomLerp still pulls toward red (see CustomLerp).
        Assert.InRange(tree.color.g, 0.3f, 1f);
        Assert.True(prevFix.activeSelf && !nextFix.activeSelf);
    }

    [Fact]
    public void LightChangeFixStepsToItsCanvasOnceWhenThePlayerLeaves()
    {
        GameObject player = null;
        GameObject[] canvases = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            MainCamera(2f, 2f).orthographicSize = 4.5f;
            canvases = Canvases(3);
            LightChangeFix fix = Zone<LightChangeFix>(6f);
            fix.expectedCanvas = 1;
            fix.nextCanvas = true;
        });
        for (int pass = 0; pass < 2; pass++)
        {
            Engine.Run(0.2f);
            MovePlayer(player, 6f);
            Engine.Run(0.2f);
            MovePlayer(player, 2f);
            Engine.Run(3f);
            Assert.Equal(1, CanvasesController.currentCanvas);
            Assert.Equal(new[] { false, true, false }, canvases.Select(c => c.activeSelf));
            // Shown at 4.5 / 3 of its scale, then scaled again to the camera: the calls compound.
            Near(2.25f, canvases[1].transform.localScale.x);
        }
    }
}
