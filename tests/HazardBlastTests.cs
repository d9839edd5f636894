/*
 * Checks the blast of a claymore and of a bomb as their own components set it off. Mine builds a
 * 1x1 trigger carrying the hazard, with a ClaymoreBlast child centred on it, and Player builds a
 * gravity-free body tagged Player. The tests step or run the engine, then read PlayerBehaviour's
 * static death flags, whether the blast child is still there and whether the objects still exist.
 */
using UnityEngine;
using Xunit;

// The claymore's and the bomb's blast (ClaymoreBlast), run from their callers.
public class HazardBlastTests : TestWorld
{
    static GameObject Player(Vector3 position)
    {
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        player.transform.position = position;
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<BoxCollider2D>();
        return player;
    }

    static GameObject Mine<T>(Vector3 position) where T : MonoBehaviour, new()
    {
        GameObject mine = new GameObject("Mine");
        mine.transform.position = position;
        mine.AddComponent<BoxCollider2D>().isTrigger = true;
        mine.AddComponent<T>();
        GameObject blast = new GameObject("Blast");
        blast.transform.SetParent(mine.transform);
        blast.transform.localPosition = Vector3.zero;
        blast.AddComponent<ClaymoreBlast>();
        return mine;
    }


    [Fact]
    public void AClaymoreKillsThePlayerWhoStepsOnIt()
    {
        GameObject mine = null, player = null;
        // The player at x=0.5 overlaps the mine's trigger (-0.5 to 0.5) from the first step.
        Engine.Build(() => { mine = Mine<Claymore>(Vector3.zero); player = Player(new Vector3(0.5f, 0, 0)); });
        Engine.Step(2);
        Assert.True(PlayerBehaviour.dead);
        Assert.True(PlayerBehaviour.chaoticDeath);
        Engine.Run(1.1f);
        Assert.Equal(0, mine.transform.childCount);
        // The spent claymore is quiet when stepped on again.
        player.transform.position = new Vector3(30, 0, 0);
        Engine.Step(2);
        player.transform.position = Vector3.zero;
        Engine.Step(2);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ABlastSparesAPlayerOutOfReach()
    {
        GameObject mine = null;
        Engine.Build(() => { mine = Mine<Claymore>(Vector3.zero); Player(new Vector3(30, 0, 0)); });
        Engine.Step(2);
        // The blast is set off by hand, with the player 30 units away.
        mine.GetComponentInChildren<ClaymoreBlast>().Explode();
        Engine.Step();
        Assert.False(PlayerBehaviour.dead);
    }

    [Fact]
    public void ABombIsGoneOnceItsBlastHasLeft()
    {
        GameObject bomb = null;
        Engine.Build(() =>
        {
            // The bomb starts at x=-3 with speed 2 and the player stands at 0; they are expected
            // to meet within the first second.
            bomb = Mine<BombicaBehaviour>(new Vector3(-3, 0, 0));
            Rigidbody2D body = bomb.AddComponent<Rigidbody2D>();
            body.gravityScale = 0;
            bomb.GetComponent<BombicaBehaviour>().moveSpeed = 2;
            bomb.GetComponent<BombicaBehaviour>().explosion = new GameObject("Explosion");
            Player(Vector3.zero);
        });
        Engine.Run(1f);
        Assert.True(PlayerBehaviour.dead);
        Engine.Run(1f);
        Assert.Equal(0, bomb.transform.childCount);
        Engine.Run(1.6f);
        // UnityEngine.Object's == makes a destroyed object compare equal to null.
        Assert.True(bomb == null);
        Assert.Null(GameObject.Find("Explosion"));
    }
}
