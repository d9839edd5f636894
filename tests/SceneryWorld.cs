using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Shared set-up for the camera, background, sound and scenery tests: a minimal player on a ground, trigger zones, a main camera, the parallax canvases and looping sound sources.
public abstract class SceneryWorld : TestWorld
{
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
