/*
 * Drives the camera, background and audio components through a simulated engine and checks what
 * they do to positions, scales, canvases and volumes. Each test builds its objects inside
 * Engine.Build, advances time with Engine.Run or Engine.Step, and moves the player into trigger
 * zones with MovePlayer. Player, MainCamera, Zone, Canvases, Sprite and Source come from the
 * SceneryWorld base class. Several components share static fields such as
 * CameraFollowPlayer.followPlayerStatic, ChangeCameraSettings.offsetY,
 * CameraFollowCrow.followCrow, FadeWall.shouldFade, Otherworld_Camera.yPosition and
 * CanvasesController.currentCanvas, which the tests read or set directly.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The camera, the parallax backgrounds and the music and sound zones, each from its start through the stand-in.
public class CameraSoundTests : SceneryWorld
{
    /// <summary>
    /// Builds a main camera at (x, y) with a CameraFollowPlayer tracking the given player at follow
    /// speed 2, with following on. The EdgeCollider2D is added because the zoom-limit test expects
    /// the follow script to switch it off and on again. Every caller runs this inside Engine.Build.
    /// </summary>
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
        // Declared outside the lambda so the objects made inside Engine.Build can be read after it
        // returns.
        GameObject player = null, canvas = null;
        CameraFollowPlayer follow = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            follow = FollowCamera(player, 2f, 2f);
            canvas = Canvases(1)[0];
            // The first zone, at x 8, raises the offset by 2, zooms to 4.5 and sets an x limit of
            // 5. The second, at x 14, only zooms back to 3.
            ChangeCameraSettings zone = Zone<ChangeCameraSettings>(8f);
            zone.changeOffset = true;
            zone.yOffset = 2f;
            zone.changeSize = true;
            zone.size = 4.5f;
            zone.zoomSpeed = 1f;
            zone.changeBoundariesX = true;
            zone.xAxis = 5f;
            ChangeCameraSettings back = Zone<ChangeCameraSettings>(14f);
            back.changeSize = true;
            back.size = 3f;
            back.zoomSpeed = 1f;
        });
        Transform cam = follow.transform;
        // Lets the camera settle on the player before the zone is entered.
        Engine.Run(0.5f);
        MovePlayer(player, 8f);
        Engine.Run(0.25f);
        // The background scales with the zone's zoom, easing in and out as it is told (1 -> 1.5 over 0.87 s).
        Assert.InRange(canvas.transform.localScale.x, 1.02f, 1.15f);
        // Three more seconds is long enough for both the zoom and the follow to finish. The canvas
        // scale follows the zoom as the new size over the starting size 3, so 4.5 / 3 = 1.5.
        Engine.Run(3f);
        Near(8f, cam.position.x);
        Near(2.5f, cam.position.y);
        Near(4.5f, follow.GetComponent<Camera>().orthographicSize);
        Near(1.5f, canvas.transform.localScale.x);
        // Inside the zone, with the camera free to follow, its edge collider is expected off. Once
        // the camera is held at the limit it is expected on again.
        Assert.False(follow.GetComponent<EdgeCollider2D>().enabled);

        // Left of the zone's limit the camera holds and keeps the player inside its view (4.5 * 16/9 = 8 each side).
        for (float x = 8f; x > -3f; x -= 0.1f)
        {
            // The player moves 0.1 per frame rather than jumping, so the camera chases it up to
            // the limit the way it would in play.
            MovePlayer(player, x);
            Engine.Step();
        }
        // The held x must lie between 4.5 and 6. The player ends 8 to its left, at the view's left
        // edge.
        float held = cam.position.x;
        Assert.InRange(held, 4.5f, 6f);
        // Half a second more must leave the camera exactly where it was, so holding is a hard stop
        // and not a slow drift.
        Engine.Run(0.5f);
        Assert.Equal(held, cam.position.x);
        Near(held - 8f, player.transform.position.x);
        Assert.True(follow.GetComponent<EdgeCollider2D>().enabled);

        // Zoomed back to 3, the background is back at its own scale.
        MovePlayer(player, 14f);
        // At zoom speed 1, three seconds takes the size from 4.5 back to 3, so the canvas scale
        // returns to 3 / 3 = 1.
        Engine.Run(3f);
        Near(1f, canvas.transform.localScale.x);
        // Checks that no component raised an exception during the run, as recorded by Engine.
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void CameraStartsAtTheSavedCheckpointAndLevelFourRaisesTheOffset()
    {
        // The stored checkpoint (30, 4) and the prefs flag are written before scene 4 loads, so
        // the camera's start reads them.
        PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1f);
        Checkpoint.SetPositionInPrefs(30f, 4f, 0f);
        Engine.LoadScene(4);
        CameraFollowPlayer follow = null;
        Engine.Build(() => follow = FollowCamera(Player(30f), 0f, 0f));
        Engine.Step();
        // One step is enough. The camera starts at the checkpoint's x, at z -10, with y between
        // 3.5 and 4. Level four sets the shared offsetY to 1.5.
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
            // CameraFollowCrow shares the camera's object with CameraFollowPlayer and is given a
            // crow at (10, 3).
            follow.gameObject.AddComponent<CameraFollowCrow>().Crow = crow;
        });
        Engine.Step();
        Near(-10f, follow.transform.position.z);
        float y = follow.transform.position.y;
        // After one step the camera's y is already near the crow's 3. That y is kept from here on.
        Assert.InRange(y, 2.8f, 3f);
        crow.transform.position = new Vector3(14f, 5f, 0f);
        Engine.Run(2f);
        // With the crow moved to (14, 5), the camera reaches x 14 but keeps its earlier y, so only
        // the crow's x is followed. The player follow is expected to be switched off meanwhile.
        NearV(new Vector3(14f, y, -10f), follow.transform.position);
        Assert.False(follow.followPlayer);

        // CrowMovement ends the crow follow; the player follow takes the camera back.
        CameraFollowCrow.followCrow = false;
        // Clearing the static followCrow flag hands control back. One second at follow speed 2
        // brings the camera to the player at x 2.
        Engine.Run(1f);
        Near(2f, follow.transform.position.x);
    }

    [Fact]
    public void SetCameraFollowZoneHoldsTheCameraWhileThePlayerStays()
    {
        GameObject player = null;
        CameraFollowPlayer follow = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            follow = FollowCamera(player, 2f, 2f);
            // The SetCameraFollow zone at x 7 is given the camera it holds.
            Zone<SetCameraFollow>(7f, 4f).cam = follow.GetComponent<Camera>();
        });
        Engine.Run(0.2f);
        MovePlayer(player, 7f);
        Engine.Run(1f);
        // While the player stands in the zone, the camera stays between 2 and 4 instead of
        // reaching 7. Once the player leaves for 12, it catches up.
        Assert.InRange(follow.transform.position.x, 2f, 4f);
        MovePlayer(player, 12f);
        Engine.Run(1f);
        Near(12f, follow.transform.position.x);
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
            // The first zone, at x 10, pans over one second to the fixed point (12, 5, -10). The
            // second zone, at x 16, keeps its defaults. The later assertions expect it to give the
            // camera back to the player and show only the third canvas.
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
        // During the pan, the static follow flag is off, so the camera does not return to the
        // player.
        Assert.False(CameraFollowPlayer.followPlayerStatic);

        MovePlayer(player, 16f);
        Engine.Run(2f);
        Assert.True(CameraFollowPlayer.followPlayerStatic);
        Near(16f, follow.transform.position.x);
        // Of three canvases, only index 2 is active after the hand-back.
        Assert.Equal(new[] { false, false, true }, canvases.Select(c => c.activeSelf));
    }

    [Theory]
    [InlineData(5, "NePustajIntroAnimacijuOtherworldLevel1", true, false)]
    [InlineData(9, "NePustajIntroAnimacijuOtherworldLevel3", true, true)]
    [InlineData(7, "NePustajIntroAnimacijuOtherworldLevel2", false, false)]
    public void OtherworldCameraFollowsThePlayerOnceTheIntroIsSeen(int scene, string introSeen, bool seen, bool vertical)
    {
        // The intro flag is written only in the seen cases. cameraMove must end up equal to
        // whether it was set.
        if (seen) PlayerPrefs.SetFloat(introSeen, 1f);
        // yPosition is static, so each case sets it. A horizontal level uses it as the camera's y,
        // giving the expected y of 1.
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
        // Without the intro, the camera stays where it was built apart from z -10. The vertical
        // case, scene 9, only checks y 2.5 and not x.
        if (!seen) NearV(new Vector3(-5f, -5f, -10f), at);
        else if (vertical) Near(2.5f, at.y);
        else NearV(new Vector3(9f, 1f, -10f), at);
        Assert.Equal(seen, Otherworld_Camera.cameraMove);
    }

    /// <summary>
    /// Both the Lerp and the inverseLerp modes must meet the same timeline.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FadeToHouseZoomsAndMovesTheCameraAfterItsDelays(bool inverse)
    {
        Camera cam = null;
        GameObject canvas = null;
        Engine.Build(() =>
        {
            cam = MainCamera(0f, 0f);
            canvas = Canvases(1)[0];
            FadeToHouse fade = cam.gameObject.AddComponent<FadeToHouse>();
            fade.Lerp = !inverse;
            fade.inverseLerp = inverse;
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
        // At 0.15 s, both delays are still running: 0.2 s for the position and 0.5 s for the size.
        // The camera is exactly unmoved, with tolerance 0, and still at its starting size 3.
        Engine.Run(0.15f);
        NearV(new Vector3(0f, 0f, -10f), cam.transform.position, 0f);
        Assert.Equal(3f, cam.orthographicSize);
        // By 2.35 s, the first position (5, 2) and size 6 are reached, and the canvas scale
        // follows as 6 / 3 = 2. The second position still waits for its 2.5 s delay.
        Engine.Run(2.2f);
        Near(5f, cam.transform.position.x);
        Near(6f, cam.orthographicSize);
        Near(2f, canvas.transform.localScale.x);
        // At 4.35 s the second target, x 9, has been reached.
        Engine.Run(2f);
        Near(9f, cam.transform.position.x);
    }

    [Fact]
    public void VignettingEasesToTheZonesTarget()
    {
        GameObject player = null;
        UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignette = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            Camera cam = MainCamera(2f, 2f);
            vignette = cam.gameObject.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
            ChangeVignetting zone = Zone<ChangeVignetting>(6f);
            zone.mainCam = cam.gameObject;
            zone.targetIntensity = 0.3f;
        });
        Engine.Run(1f);
        // 0.036 is the intensity before any zone is entered.
        Assert.Equal(0.036f, vignette.intensity);
        MovePlayer(player, 6f);
        Engine.Run(3f);
        // After the player leaves, the intensity is expected to stay near 0.3 and not return to
        // 0.036.
        Assert.InRange(vignette.intensity, 0.2f, 0.3f);
        MovePlayer(player, 2f);
        Engine.Run(3f);
        Assert.InRange(vignette.intensity, 0.29f, 0.3f);
    }

    [Fact]
    public void VignetteBeatsToThreeTimesItsStartAndBack()
    {
        UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignette = null;
        Engine.Build(() =>
        {
            Camera cam = MainCamera(2f, 2f);
            vignette = cam.gameObject.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
            cam.gameObject.AddComponent<VignetteBeat>();
        });
        // Each of two 60-frame windows must see the intensity dip to about its start, 0.036, and
        // peak at about three times that, 0.108. This shows the beat repeats.
        for (int beat = 0; beat < 2; beat++)
        {
            float low = 1f, high = 0f;
            for (int i = 0; i < 60; i++)
            {
                Engine.Step();
                low = Mathf.Min(low, vignette.intensity);
                high = Mathf.Max(high, vignette.intensity);
            }
            Assert.InRange(low, 0.036f, 0.04f);
            Assert.InRange(high, 0.1f, 0.108f);
        }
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
            // The zone is either a Checkpoint or a SetCanvas. Both take index 2 of three canvases
            // and are expected to behave alike.
            player = Player(2f, true);
            MainCamera(2f, 2f).orthographicSize = 4.5f;
            canvases = Canvases(3);
            if (script == "Checkpoint") Zone<Checkpoint>(6f).indexOfCanvas = 2;
            else Zone<SetCanvas>(6f).canvasIndex = 2;
        });
        Engine.Run(0.5f);
        // At start only canvas 0 shows, already scaled to the camera as 4.5 / 3 = 1.5.
        Assert.Equal(new[] { true, false, false }, canvases.Select(c => c.activeSelf));
        Near(1.5f, canvases[0].transform.localScale.x);
        MovePlayer(player, 6f);
        // Two steps give the trigger time to fire and the controller time to switch canvases.
        Engine.Step(2);
        Assert.Equal(new[] { false, false, true }, canvases.Select(c => c.activeSelf));
        Assert.Equal(2, CanvasesController.currentCanvas);
        Near(1.5f, canvases[2].transform.localScale.x);
        // Leaving and entering again must not rescale the shown canvas. It stays 1.5 instead of
        // compounding to 1.5 * 1.5 = 2.25.
        MovePlayer(player, 2f);
        Engine.Step(2);
        MovePlayer(player, 6f);
        Engine.Step(2);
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
            // The zone tints the tree red and switches between the two fix objects along with the
            // canvases.
            LightChange light = Zone<LightChange>(6f);
            light.spritesToColor = new[] { tree.gameObject };
            light.colorsToColorTo = new[] { new Color(1f, 0f, 0f, 1f) };
            light.nextCanvasFix = nextFix;
            light.prevCanvasFix = prevFix;
        });
        Engine.Run(0.2f);
        MovePlayer(player, 6f);
        Engine.Run(1f);
        // One second in, the next canvas is already shown while canvas 0 is still fading out, at
        // alpha below 0.9.
        Assert.Equal(new[] { true, true, false }, canvases.Select(c => c.activeSelf));
        Assert.True(canvases[0].GetComponent<SpriteRenderer>().color.a < 0.9f);
        Engine.Run(2f);
        // After the fade, only canvas 1 remains and the tree's green is 0. The next-canvas fix
        // object is the active one.
        Assert.Equal(new[] { false, true, false }, canvases.Select(c => c.activeSelf));
        Near(0f, tree.color.g);
        Assert.True(nextFix.activeSelf && !prevFix.activeSelf);

        // Leaving and entering again runs the change backwards. Canvas 0 returns at full alpha,
        // and the previous-canvas fix becomes the active one.
        MovePlayer(player, 2f);
        Engine.Run(0.5f);
        MovePlayer(player, 6f);
        Engine.Run(3f);
        Assert.Equal(new[] { true, false, false }, canvases.Select(c => c.activeSelf));
        Assert.Equal(0, CanvasesController.currentCanvas);
        Near(1f, canvases[0].GetComponent<SpriteRenderer>().color.a);
        // Back to the colour read at Start.
        Near(1f, tree.color.g);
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
        // Two passes show that the fix steps to canvas 1 only once. A second exit leaves it on
        // canvas 1 rather than moving on.
        for (int pass = 0; pass < 2; pass++)
        {
            Engine.Run(0.2f);
            MovePlayer(player, 6f);
            Engine.Run(0.2f);
            MovePlayer(player, 2f);
            Engine.Run(3f);
            Assert.Equal(1, CanvasesController.currentCanvas);
            Assert.Equal(new[] { false, true, false }, canvases.Select(c => c.activeSelf));
            // Shown at 4.5 / 3 of its scale, then scaled again to the camera: the same 1.5.
            Near(1.5f, canvases[1].transform.localScale.x);
        }
    }

    // ---- music and sound ----

    [Fact]
    public void SongChangerFadesTheOldSongOutAndTheNextIn()
    {
        GameObject player = null;
        AudioSource old = null, next = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            old = Source("OldSong", 0.8f, true);
            next = Source("NextSong", 0.6f);
            SongChanger changer = Zone<SongChanger>(6f);
            changer.songToStop = old;
            changer.nextSong = next;
            // Both fades last one second, so half a second in, each song is part way.
            changer.fadeOutTime = changer.fadeInTime = 1f;
            old.gameObject.AddComponent<SetAudioVolumeFromOptions>();
            next.gameObject.AddComponent<SetAudioVolumeFromOptions>();
        });
        Engine.Run(0.2f);
        MovePlayer(player, 6f);
        Engine.Run(0.5f);
        Assert.True(old.isPlaying && next.isPlaying);
        // Halfway through, the old song is between 0.3 and 0.65 of its 0.8 and the new one between
        // 0.1 and 0.4 of its 0.6.
        Assert.InRange(old.volume, 0.3f, 0.65f);
        Assert.InRange(next.volume, 0.1f, 0.4f);
        // After the fades, the old song is stopped at 0 and the new one holds its own 0.6, with
        // SetAudioVolumeFromOptions present on both.
        Engine.Run(2f);
        Assert.False(old.isPlaying);
        Assert.Equal(0f, old.volume);
        Assert.True(next.isPlaying);
        Assert.Equal(0.6f, next.volume);
    }

    [Fact]
    public void SourceIsSilentWhileTheOptionsStoreTheSoundAsOff()
    {
        AudioSource music = null;
        Engine.Build(() =>
        {
            music = Source("Music", 0.7f, true);
            music.gameObject.AddComponent<SetAudioVolumeFromOptions>();
        });
        Engine.Run(0.1f);
        Assert.Equal(0.7f, music.volume);
        // An options volume of 0 silences the source within two steps. Setting 4 restores the 0.7
        // it had at start.
        PlayerPrefs.SetInt("AudioVolume", 0);
        Engine.Step(2);
        Assert.Equal(0f, music.volume);
        PlayerPrefs.SetInt("AudioVolume", 4);
        Engine.Step(2);
        Assert.Equal(0.7f, music.volume);
    }

    // The player is d outside the zone's box both sideways and below: full volume within 2, one step of 0.2 off
    // per unit beyond, silent past 6; level with the box, by the sideways distance alone.
    [Theory]
    [InlineData(1f, 1f)]
    [InlineData(2.5f, 0.8f)]
    [InlineData(4.5f, 0.4f)]
    [InlineData(7f, 0f)]
    [InlineData(7f, 0f, 7.5f)]
    public void SoundEffectFadesSetsTheVolumeByThePlayersDistance(float d, float volume, float lower = 0f)
    {
        AudioSource sound = null;
        Engine.Build(() =>
        {
            Player(2f);
            sound = Source("Waterfall", 0.5f, true);
            SoundEffectFades fades = Zone<SoundEffectFades>(0f, 2f);
            // With d = 4.5, the 2.5 units beyond the minimum count as three steps, so 1 - 3 * 0.2
            // = 0.4. With d = 2.5, the 0.5 beyond counts as one step, giving 0.8. In the last case
            // the zone's y is 1.5 + 7 - 7.5 = 1, which is the level case.
            fades.transform.position = new Vector3(3f + d, 1.5f + d - lower, 0f);
            fades.player = GameObject.Find("Player");
            fades.soundToPlay = sound;
            fades.minimalDistance = 2f;
            fades.distanceStep = 1f;
            fades.maxVolume = 1f;
            fades.volumeStep = 0.2f;
        });
        Engine.Run(0.1f);
        Near(volume, sound.volume, 0.001f);
    }

    [Fact]
    public void ZonesPlayTheZombieAndSwitchThePlayersSoundBackOn()
    {
        GameObject player = null;
        AudioSource growl = null;
        Engine.Build(() =>
        {
            player = Player(2f);
            // The player's own source starts disabled, so only the second zone can be what turns
            // it on.
            player.AddComponent<AudioSource>().enabled = false;
            growl = Zone<ZombieSound>(6f).gameObject.AddComponent<AudioSource>();
            growl.clip = new AudioClip();
            Zone<bugFixer_playerEnableSound>(10f);
        });
        Engine.Run(0.2f);
        MovePlayer(player, 6f);
        Engine.Step(2);
        Assert.True(growl.isPlaying);
        // The zombie zone plays its growl but leaves the player's source as it was.
        Assert.False(player.GetComponent<AudioSource>().enabled);
        MovePlayer(player, 10f);
        Engine.Step(2);
        Assert.True(player.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void FadingWallQuietsTheRainOnceTheCameraHasZoomedIn()
    {
        Camera cam = null;
        SpriteRenderer wall = null;
        AudioSource rain = null;
        Engine.Build(() =>
        {
            cam = MainCamera(0f, 0f);
            cam.orthographicSize = 6f;
            wall = Sprite("Wall");
            FadeWall fade = wall.gameObject.AddComponent<FadeWall>();
            fade.mainCam = cam;
            fade.fadeSpeed = 3f;
            rain = Source("Rain", 0.8f, true);
            rain.gameObject.AddComponent<SilentRain>();
        });
        // shouldFade is static and is set after Build, outside the object setup.
        FadeWall.shouldFade = true;
        Engine.Run(0.5f);
        // While the camera stays at size 6, neither the wall nor the rain changes.
        Assert.Equal(1f, wall.color.a);
        Assert.Equal(0.8f, rain.volume);
        // Shrinking the camera to 3 counts as zoomed in. The wall fades, and the rain drops while
        // it fades.
        cam.orthographicSize = 3f;
        Engine.Run(2f);
        Assert.True(wall.color.a < 0.05f);
        Assert.InRange(rain.volume, 0.031f, 0.3f);
        // The rain settles near 0.03 rather than going fully silent.
        Engine.Run(6f);
        Near(0.03f, rain.volume, 0.01f);
    }

    [Fact]
    public void DestroyerSoundPlaysWhileTheDoorIsBetweenItsStops()
    {
        AudioSource hum = null;
        Engine.Build(() =>
        {
            ButtonDoor door = new GameObject("Destroyer").AddComponent<ButtonDoor>();
            door.transform.position = new Vector3(10f, 2f, 0f);
            door.noNeedForButton = true;
            door.offset = new Vector3(5f, 0f, 0f);
            door.upSpeed = door.downSpeed = 10f;
            // The door uses no button and waits one second at each stop.
            door.toEndWaitTime = door.toStartWaitTime = 1f;
            hum = Source("DestroyerSound", 1f);
            hum.gameObject.AddComponent<DestroyerPlatformingSound>().buttonDoor = door.gameObject;
        });
        // The hum is sampled at 0.5, 1.2, 1.9 and 2.9 s. It is expected only at 1.2 s, while the
        // door travels between its stops.
        Engine.Run(0.5f);
        Assert.False(hum.isPlaying);
        Engine.Run(0.7f);
        Assert.True(hum.isPlaying);
        Engine.Run(0.7f);
        Assert.False(hum.isPlaying);
        Engine.Run(1f);
        Assert.False(hum.isPlaying);
    }

    [Fact]
    public void SpikesSoundPlaysWhenAChildTweenerRaisesGoneUp()
    {
        AudioSource clang = null;
        Engine.Build(() =>
        {
            clang = Source("Spikes", 1f);
            clang.loop = false;
            clang.gameObject.AddComponent<OutOfGroundSpikesSoundEffect>();
            GameObject spike = new GameObject("Spike");
            spike.transform.SetParent(clang.transform);
            PlatformTweener tweener = spike.AddComponent<PlatformTweener>();
            tweener.offset = new Vector3(0f, 1f, 0f);
            // Both tween legs take 0.5 s, and shouldMove starts the tween without any trigger.
            tweener.timeOne = tweener.timeTwo = 0.5f;
            tweener.shouldMove = true;
        });
        // The first check falls before the child tweener finishes both legs, at 1 s. The second
        // falls after.
        Engine.Run(0.8f);
        Assert.False(clang.isPlaying);
        Engine.Run(0.5f);
        Assert.True(clang.isPlaying);
    }

    [Fact]
    public void RockPlaysOneOfItsSoundsWhenItLands()
    {
        AudioSource audio = null;
        // Each clip is 3 s long, so a clip started on landing is still playing when it is checked.
        AudioClip[] clips = { new AudioClip { length = 3f }, new AudioClip { length = 3f } };
        Engine.Build(() =>
        {
            Ground();
            GameObject rock = new GameObject("Rock");
            rock.transform.position = new Vector3(0f, 3f, 0f);
            rock.AddComponent<Rigidbody2D>();
            rock.AddComponent<BoxCollider2D>();
            audio = rock.AddComponent<AudioSource>();
            rock.AddComponent<IndianaRocksSound>().rockSounds = clips;
        });
        // The rock falls from y 3 onto the ground. At 0.5 s it has not landed, and by 1 s it has
        // and is playing one of its clips.
        Engine.Run(0.5f);
        Assert.False(audio.isPlaying);
        Engine.Run(0.5f);
        Assert.True(audio.isPlaying);
        Assert.Contains(audio.clip, clips);
    }

    [Fact]
    public void BridgeSoundFadesInOnceTheLeverIsOnThenOutAndStops()
    {
        AudioSource bridge = null;
        SwitchActivator lever = null;
        pzl2_bridgeSound sound = null;
        Engine.Build(() =>
        {
            lever = new GameObject("Lever").AddComponent<SwitchActivator>();
            // The lever component is disabled so that only the test sets activated.
            lever.enabled = false;
            bridge = Source("BridgeSound", 0.9f);
            sound = bridge.gameObject.AddComponent<pzl2_bridgeSound>();
            sound.swa = lever;
        });
        Engine.Run(0.2f);
        Assert.False(bridge.isPlaying);
        lever.activated = true;
        // A quarter second after the lever is on, the sound is playing and part way through its
        // fade in.
        Engine.Run(0.25f);
        Assert.True(bridge.isPlaying);
        Assert.InRange(bridge.volume, 0.1f, 0.8f);
        Engine.Run(1f);
        Assert.Equal(0.9f, bridge.volume);
        // Within two more seconds the sound fades out to 0, stops and disables its own component.
        Engine.Run(2f);
        Assert.False(bridge.isPlaying);
        Assert.Equal(0f, bridge.volume);
        Assert.False(sound.enabled);
    }
}
