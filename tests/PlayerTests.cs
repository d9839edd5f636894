using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The player's jobs from the touch controls through the stand-in: walking, jumping, gliding, crawling, ledges, carrying,
// gravity portals, dying and the reload at the checkpoint, the Mobile_PlayerBehaviour and the interphase player.
public class PlayerTests : TestWorld
{
    const float Floor = 0f;
    static readonly float Standing = Floor + PlayerWorld.FeetBelowPivot;

    // Adds a level scene built by build (rebuilt on every reload, as a scene file is) and loads it.
    static void Level(Action build)
    {
        Engine.AddScene("Test Level", build);
        SceneManager.LoadScene("Test Level");
        Engine.Step();
    }

    static GameObject Ply { get { return GameObject.Find("Player"); } }

    // A finger goes down on the left half and is dragged dx pixels; the axis half's UI event fires on the press.
    static void Drag(float dx)
    {
        Input.SetTouches(PlayerWorld.Touch(0, 300, 200, TouchPhase.Began));
        PlayerWorld.Control<Mobile_AxisInput>().PressedHalfTheScreen();
        Engine.Step();
        Input.SetTouches(PlayerWorld.Touch(0, 300 + dx, 200, TouchPhase.Moved));
    }

    static void Release()
    {
        Input.SetTouches(PlayerWorld.Touch(0, 300, 200, TouchPhase.Ended));
        PlayerWorld.Control<Mobile_AxisInput>().ReleasedHalfTheScreen();
        Engine.Step();
        Input.SetTouches();
    }

    static void Jump() { PlayerWorld.Control<Mobile_JumpInput>().PressedHalfTheScreen(); }
    static void JumpOut() { PlayerWorld.Control<Mobile_JumpInput>().ReleasedHalfTheScreen(); }

    [Fact]
    public void WalksRightWhileTheLeftHalfIsDraggedRightThenJumpsAndLands()
    {
        Level(() => { PlayerWorld.Ground(0, Floor, 40); PlayerWorld.Player(new Vector3(0, Standing + 0.5f, 0)); });
        Engine.Run(0.5f);
        Assert.Equal(Standing, Ply.transform.position.y, 2);
        Drag(200);
        Engine.Run(1f);
        Assert.Equal(1f, Mobile_AxisController.xAxis);
        Assert.InRange(Ply.transform.position.x, 4f, 7f);
        Assert.True(Ply.GetComponent<Animator>().GetBool("moving"));
        Release();
        float x = Ply.transform.position.x;
        Engine.Run(0.5f);
        Assert.InRange(Ply.transform.position.x - x, 0f, 0.5f);

        Jump();
        float top = Standing;
        for (int i = 0; i < 40; i++) { Engine.Step(); top = Math.Max(top, Ply.transform.position.y); }
        JumpOut();
        Assert.InRange(top - Standing, 1.5f, 2.5f);
        Engine.Run(1f);
        Assert.Equal(Standing, Ply.transform.position.y, 2);
        Assert.False(Ply.GetComponent<Animator>().GetBool("jumping"));
        Assert.Empty(Engine.exceptions);
    }
}
