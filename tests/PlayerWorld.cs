using UnityEngine;
using UnityEngine.UI;

// The player as the scenes carry it, the ground it stands on and the touches that drive it. Build these inside a scene's
// build (Engine.AddScene) or Engine.Build, so fields are set before Awake/OnEnable run.
// The player is scaled 0.4 as in the levels: its box reaches 0.636 below the pivot (the feet, inside the 0.7 ground ray).
public static class PlayerWorld
{
    public const float FeetBelowPivot = 0.636f;

    // The level player: PlayerBehaviour with its body, collider, animator, audio, sprite, the LedgeChecker child, the
    // death flare and particles, and the touch controls (axis half, jump half, action button).
    public static GameObject Player(Vector3 position) { return Player<PlayerBehaviour>(position); }

    // The same player driven by another full controller (PlayerBehaviour or Mobile_PlayerBehaviour).
    public static GameObject Player<T>(Vector3 position) where T : MonoBehaviour, new()
    {
        GameObject ply = Body(position);
        dynamic pb = ply.AddComponent<T>();
        pb.moveSpeed = 300f;
        pb.sideFacing = 1f;
        pb.jumpAudio = Clip("jump");
        pb.glidingAudio = Clip("gliding");
        pb.grassWalkingAudio = Clip("grass");
        pb.deathAudio = Clip("death");
        pb.waterDeathAudio = Clip("waterDeath");
        pb.deathParticles = Child(ply, "DeathParticles").AddComponent<ParticleSystem>();
        pb.waterDeathParticles = Child(ply, "WaterDeathParticles").AddComponent<ParticleSystem>();
        pb.gib1 = Gib(1); pb.gib2 = Gib(2); pb.gib3 = Gib(3); pb.gib4 = Gib(4); pb.gib5 = Gib(5); pb.gib6 = Gib(6); pb.gib7 = Gib(7);
        Child(ply, "DeathFlare").AddComponent<LensFlare>();
        Child(ply, "PortalParticleEmiter").AddComponent<ParticleSystem>();
        LedgeTrigger(ply).AddComponent<LedgeChecker>().sideFacing = 1;
        Controls(false);
        return ply;
    }

    // The interphase player: PlayerBehaviourInterphaseI (or Mobile_PlayerBehaviourInterphase) with LedgeCheckerInterphaseI,
    // and the touch controls with the interphase's left and right buttons.
    public static GameObject InterphasePlayer<T>(Vector3 position) where T : MonoBehaviour, new()
    {
        GameObject ply = Body(position);
        dynamic pb = ply.AddComponent<T>();
        pb.moveSpeed = 300f;
        pb.walkingOnWood = Clip("wood");
        LedgeTrigger(ply).AddComponent<LedgeCheckerInterphaseI>().sideFacing = 1;
        Controls(true);
        return ply;
    }

    // A solid box whose top edge is at y.
    public static GameObject Ground(float x, float top, float width, float height = 1f, string tag = "Untagged")
    {
        GameObject ground = new GameObject("Ground");
        ground.tag = tag;
        ground.transform.position = new Vector3(x, top - height / 2f, 0f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return ground;
    }

    // A finger on the screen (pixels, 1920x1080), for Input.SetTouches.
    public static Touch Touch(int fingerId, float x, float y, TouchPhase phase)
    {
        return new Touch { fingerId = fingerId, position = new Vector2(x, y), phase = phase };
    }

    // The touch control of that type (the objects are named after their scripts).
    public static T Control<T>() where T : Component
    {
        return GameObject.Find(typeof(T).Name).GetComponent<T>();
    }

    static GameObject Body(Vector3 position)
    {
        GameObject ply = new GameObject("Player");
        ply.tag = "Player";
        // On Ignore Raycast, as the player's own rays (Grounded, the glide ray) must not hit its collider.
        ply.layer = LayerMask.NameToLayer("Ignore Raycast");
        ply.transform.position = position;
        ply.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
        ply.AddComponent<Rigidbody2D>();
        BoxCollider2D box = ply.AddComponent<BoxCollider2D>();
        box.offset = new Vector2(0f, -0.29f);
        box.size = new Vector2(1.02f, 2.6f);
        ply.AddComponent<SpriteRenderer>();
        ply.AddComponent<Animator>();
        ply.AddComponent<AudioSource>();
        return ply;
    }

    // The ledge checker's trigger at the head, on the facing side.
    static GameObject LedgeTrigger(GameObject ply)
    {
        GameObject checker = Child(ply, "LedgeChecker");
        BoxCollider2D trigger = checker.AddComponent<BoxCollider2D>();
        trigger.isTrigger = true;
        trigger.offset = new Vector2(0.6f, 0.9f);
        trigger.size = new Vector2(0.3f, 0.45f);
        return checker;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
        return child;
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static GameObject Gib(int i) { return Engine.Prefab("Gib" + i, g => g.AddComponent<SpriteRenderer>()); }

    // The touch-control canvas, as the scenes lay it out on a 1920x1080 screen: the axis half (its controller appears
    // under the finger), the jump half and the action button, and in the interphase the left and right buttons.
    static void Controls(bool interphase)
    {
        if (Camera.main == null) Scenes.Camera();
        GameObject controller = Scenes.Ui("Mobile_AxisController", null, 300, 200, 200, 200);
        controller.AddComponent<Image>();
        controller.AddComponent<Mobile_AxisController>();
        Scenes.Ui("Knob", controller.transform, 300, 200, 60, 60).AddComponent<Image>();
        controller.SetActive(false);
        GameObject axis = Scenes.Ui("Mobile_AxisInput", null, 480, 540, 960, 1080);
        axis.AddComponent<Image>();
        axis.AddComponent<Mobile_AxisInput>().controller = controller;
        if (interphase)
        {
            Scenes.Ui("Button_Left", null, 150, 150, 200, 200).AddComponent<Image>().gameObject.AddComponent<Button_Left>();
            Scenes.Ui("Button_Right", null, 400, 150, 200, 200).AddComponent<Image>().gameObject.AddComponent<Button_Right>();
        }
        Scenes.Ui("Mobile_JumpInput", null, 1440, 540, 960, 1080).AddComponent<Image>().gameObject.AddComponent<Mobile_JumpInput>();
        Scenes.Ui("Button_Action", null, 1700, 300, 150, 150).AddComponent<Image>().gameObject.AddComponent<Button_Action>();
    }
}
