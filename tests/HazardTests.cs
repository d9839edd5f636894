/*
 * Builds hazards from templates made with Engine.Prefab and handed to an ArrowGenerator. The
 * arrows have a tip carrying ArrowCollision and are switched on when the player enters a
 * Mobile_ClaymoreEnabler zone. The bombs have a ClaymoreBlast child and are thrown by a generator
 * set to bombica. The tests count spawned copies through the generator's child count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Hazards: arrows, claymores and bombs, rocks and the smaller traps; the helpers are in MechanicsTests.cs.
public partial class MechanicsTests
{
    [Fact]
    public void ArrowsStartOnceTheEnablerZoneIsEnteredAndKillThePlayerTheyHit()
    {
        // The scene is loaded first, so the reload after death shows up as the same scene name
        // listed twice.
        Engine.LoadScene(4);
        GameObject ply = null;
        ArrowGenerator generator = null;
        Engine.Build(() =>
        {
            GameObject arrow = Engine.Prefab("Arrow", a =>
            {
                Body(a).GetComponent<Rigidbody2D>().mass = 50f;
                a.AddComponent<SpriteRenderer>();
                Add<ArrowMovement>(a, m => { m.speed = 2f; m.lifespan = 8f; });
                GameObject tip = Zone(Obj("Tip", 0f, 0f, a.transform), 0.5f, 0.2f);
                tip.AddComponent<ArrowCollision>();
                tip.AddComponent<AudioSource>();
            });
            generator = Add<ArrowGenerator>(Obj("ArrowGenerator", 0f, 0f), g => { g.arrow = arrow; g.delay = 0.5f; g.moveSpeed = 6f; g.arrowLifespan = 1f; g.arrowGravityScale = 0f; });
            generator.gameObject.AddComponent<AudioSource>();
            Add<Mobile_ClaymoreEnabler>(Zone(Obj("ArrowsOn", -6f, 0f)), e => { e.enable = true; e.ag = new[] { generator }; });
            // At (-6,5) the player is above the 1x1 enabler zone at (-6,0), so the arrows stay off
            // until it is moved down.
            ply = Player(-6f, 5f, true);
        });
        Engine.Run(1.2f);
        Assert.Equal(0, generator.transform.childCount);
        ply.transform.position = new Vector3(-6f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.True(generator.canSpawn);
        while (generator.transform.childCount == 0) Engine.Step();
        Rigidbody2D first = generator.transform.GetChild(0).GetComponent<Rigidbody2D>();
        Engine.Step();
        // A moveSpeed of 6 is expected to show as a velocity of -6 along x.
        Near(-6f, first.velocity.x, 0.1f);
        Engine.Run(1.7f);
        // With arrowLifespan 1, the first arrow is expected to be gone 1.7 s later.
        Assert.True(first == null);
        Engine.Run(0.8f);
        Assert.True(generator.transform.childCount > 0);
        // The player at x=-6 is in the arrows' path and is expected to die without the chaotic
        // death that the blasts give.
        Assert.True(PlayerBehaviour.dead);
        Assert.False(PlayerBehaviour.chaoticDeath);
        Assert.False(ply.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerDied"));
        Assert.Empty(Engine.exceptions);
        Engine.Run(3f);
        Assert.Equal(new[] { "ACT I - Level I", "ACT I - Level I" }, Engine.loadedScenes);
    }

    static GameObject Blast(GameObject parent, float x, float y)
    {
        GameObject blast = Obj("Blast", x, y, parent.transform);
        blast.AddComponent<ParticleSystem>();
        blast.AddComponent<ClaymoreBlast>();
        return blast;
    }

    [Fact]
    public void BombFlyingIntoThePlayerBlowsUpKillsHimAndIsGone()
    {
        GameObject ply = null;
        ArrowGenerator generator = null;
        Engine.Build(() =>
        {
            GameObject bomb = Engine.Prefab("Bombica", b =>
            {
                Zone(Body(b), 0.5f, 0.5f);
                b.AddComponent<BombicaBehaviour>();
                Blast(b, 0f, 0f);
            });
            generator = Add<ArrowGenerator>(Obj("BombGenerator", 0f, 0f), g => { g.arrow = bomb; g.bombica = true; g.delay = 0.5f; g.moveSpeed = 2f; });
            ply = Player(6f, 0f);
        });
        // There is no enabler zone here, so spawning is switched on directly.
        generator.canSpawn = true;
        Engine.Run(2.5f);
        Assert.True(PlayerBehaviour.dead);
        Assert.True(PlayerBehaviour.chaoticDeath);
        // Spawning is stopped so that the 3.5 s run can empty the generator.
        generator.canSpawn = false;
        Engine.Run(3.5f);
        Assert.Equal(0, generator.transform.childCount);
        Assert.DoesNotContain(Engine.AllObjects, g => g.GetComponent<ClaymoreBlast>() != null);
        Assert.Empty(Engine.exceptions);
    }
}
