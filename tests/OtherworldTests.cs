using System.Linq;
using UnityEngine;
using Xunit;

// The otherworld: the portal there, the intros, the killer and camera of the chase, the way back.
public partial class MechanicsTests
{
    static GameObject MainCamera(float x, float y)
    {
        GameObject cam = Obj("Main Camera", x, y);
        // The tag is what lets Camera.main find this camera.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        return cam;
    }

    [Fact]
    public void ActIIIChaseStartsItsOwnKillerRisingAfterTheIntro()
    {
        Engine.LoadScene(9);
        // Both killer flags are static and are reset before the intro runs.
        Otherworld3_Killer.moveKiller = Otherworld_MainKiller.moveKiller = false;
        GameObject ply = null, killer = null, cam = null, checkpoint = null, hidden = null;
        Engine.Build(() =>
        {
            cam = MainCamera(0f, 0f);
            ply = Player(0f, 5f);
            Add<Otherworld_Camera>(cam, c => { c.ply = ply; c.speed = 10f; });
            killer = Obj("Killer", 0f, -10f);
            Add<Otherworld3_Killer>(killer, k => { k.ply = ply; k.speed = 0.05f; });
            hidden = Obj("IntroOnly");
            hidden.SetActive(false);
            Add<Otherworld_Level3Start>(Zone(Obj("Start", 0f, 0f)), s => { s.killer = killer; s.turnOff = new GameObject[0]; s.turnOn = new[] { hidden }; });
            checkpoint = Obj("Checkpoint");
            checkpoint.SetActive(false);
            Add<Otherworld3_specialCheckpoint1>(Zone(Obj("SpecialCheckpoint", 0f, 20f)), c => c.g = checkpoint);
        });
        // While the player hangs at y 5, above the start zone, everything stays frozen, but the
        // intro-only object is already shown.
        Engine.Run(1f);
        Assert.False(killer.activeSelf);
        Assert.False(PlayerBehaviour.canPlyMove);
        Assert.False(Otherworld_Camera.cameraMove);
        Assert.True(hidden.activeSelf);

        // Dropping the player into the start zone begins the chase.
        ply.transform.position = Vector3.zero;
        Engine.Run(0.7f);
        Assert.True(killer.activeSelf);
        Assert.True(PlayerBehaviour.canPlyMove);
        Assert.True(Otherworld_Camera.cameraMove);
        float y = killer.transform.position.y;
        Engine.Run(1f);
        // The killer climbs 2.5 in 1 s.
        Near(y + 2.5f, killer.transform.position.y, 0.1f);

        // The special checkpoint at y 20 switches its object on, and the camera settles near y 22.
        ply.transform.position = new Vector3(0f, 20f, 0f);
        Engine.Run(2f);
        Assert.True(checkpoint.activeSelf);
        Near(22f, cam.transform.position.y, 0.5f);
        Assert.Contains("actIII_otherworld", Custom_SaveLoad.unlockedCheckpoints);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PortalLiftsThePlayerIntoTheOtherworldAndItsEndLeadsBackToTheLevel()
    {
        // Build index 4 is "ACT I - Level I".
        Engine.LoadScene(4);
        GameObject ply = null, door = null;
        AudioSource music = null;
        Engine.Build(() =>
        {
            Obj("Ground", 0f, -1f).AddComponent<BoxCollider2D>().size = new Vector2(20f, 1f);
            ply = Player(0f, 5f, true);
            door = Obj("PortalDoor", 0f, 2f);
            door.AddComponent<Animator>();
            door.SetActive(false);
            Add<PortalToOtherworld>(Zone(Obj("Portal", 0f, 0f)), p => p.door = door);
            music = Obj("PreOtherworldMusic").AddComponent<AudioSource>();
            // A long clip, so the music is still playing when it is checked.
            music.clip = new AudioClip { length = 100f };
            Add<PreOtherworldMusic>(Zone(Obj("MusicZone", 0f, 5f)), m => { m.preOtherworldMusic = music; m.fadeIn = true; });
        });
        Engine.Run(0.5f);
        Assert.True(music.isPlaying);
        // Moves the player into the portal zone, which shows the door, freezes control and makes
        // the body kinematic.
        ply.transform.position = new Vector3(0f, 0.1f, 0f);
        Engine.Run(0.5f);
        Assert.True(door.activeSelf);
        Assert.False(PlayerBehaviour.canPlyMove);
        Assert.True(ply.GetComponent<Rigidbody2D>().isKinematic);
        float y = ply.transform.position.y;
        Engine.Run(8f);
        // The player rises 4.5 over 8 s, and within 4 s more the otherworld has loaded through
        // LoadingScene.
        Near(y + 4.5f, ply.transform.position.y, 0.1f);
        Engine.Run(4f);
        Assert.Equal(new[] { "ACT I - Level I", "LoadingScene", "ACT I - Otherworld" }, Engine.loadedScenes);

        // The end zone and a new player are built into the otherworld scene that is now loaded.
        Engine.Build(() => { Zone(Obj("End", 0f, 0f)).AddComponent<Otherworld_Level1End>(); Player(0f, 0f); });
        Engine.Run(4f);
        Assert.Equal(1f, PlayerPrefs.GetFloat("ACTI_otherworldComplete"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("NePustajIskakanjeVise"));
        Assert.Equal("ACT I - Level I", Engine.loadedScenes.Last());
    }
}
