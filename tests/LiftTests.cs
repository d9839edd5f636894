/*
 * Runs lifts and platforms for fixed spans and checks their positions with Near against the
 * offsets, speeds and times each test sets. Elevators carry their lever as a child and are driven
 * by PressAction, and the player rides along by being parented to the lift. The other platforms
 * move on their own or when the player enters their trigger. The last test checks that a tweened
 * platform carries the player but leaves a box under its own parent.
 */
using UnityEngine;
using Xunit;

// Lifts and platforms; the helpers are in MechanicsTests.cs.
public partial class MechanicsTests
{
    [Fact]
    public void ElevatorCarriesThePlayerUpOnItsLeverAndSinksBackWhenItIsOff()
    {
        SwitchActivator swa = null;
        GameObject ply = null, elevator = null;
        ConstantlyRotate cog = null;
        Engine.Build(() =>
        {
            // A 3x2 trigger, so the player at the origin stands inside it from the start.
            elevator = Zone(Obj("WoodenElevator", 0f, 0f), 3f, 2f);
            elevator.AddComponent<AudioSource>();
            cog = Add<ConstantlyRotate>(Obj("Cog", 2f, 0f, elevator.transform), c => c.speed = 90f);
            swa = Lever(0f, 0f);
            swa.transform.SetParent(elevator.transform);
            // An offset of 5 at speed 20 is a quarter-second trip, well inside the runs that
            // follow each press.
            Add<WoodenElevator>(elevator, w => { w.offset = new Vector3(0f, 5f, 0f); w.upSpeed = w.downSpeed = 20f; });
            ply = Player(0f, 0f);
        });
        Engine.Run(0.2f);
        // The player is parented to the lift while inside it, which is how it ends up at y=5 with
        // the lift.
        Assert.Same(elevator.transform, ply.transform.parent);
        Assert.False(cog.enabled);
        PressAction();
        Engine.Run(1f);
        Assert.True(cog.enabled && cog.left);
        Engine.Run(3f);
        Near(5f, elevator.transform.position.y);
        Near(5f, ply.transform.position.y);
        // A second press sends the lift back to y=0 and stops the cog.
        PressAction();
        Engine.Run(4f);
        Near(0f, elevator.transform.position.y);
        Assert.False(cog.enabled);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void UpdatedElevatorMovesOnItsLeverWhileRiddenAndTheResetZoneSendsItBack()
    {
        SwitchActivator swa = null;
        GameObject ply = null, elevator = null;
        Engine.Build(() =>
        {
            elevator = Zone(Obj("WoodenElevator", 0f, 0f), 3f, 2f);
            elevator.AddComponent<AudioSource>();
            Add<ConstantlyRotate>(Obj("Cog", 2f, 0f, elevator.transform));
            swa = Lever(0f, 0f);
            swa.transform.SetParent(elevator.transform);
            // The offset of 8 is covered in a timeTakenDuringLerp of 1 s, so 1.5 s is enough for
            // the lift to arrive.
            WoodenElevatorUpdated weu = Add<WoodenElevatorUpdated>(elevator, w => { w.offset = new Vector3(8f, 0f, 0f); w.timeTakenDuringLerp = 1f; });
            Add<ResetWoodenElevator>(Zone(Obj("Reset", -20f, 0f)), r => r.weu = weu);
            ply = Player(0f, 0f);
        });
        Engine.Run(0.2f);
        PressAction();
        Engine.Run(1.5f);
        Near(8f, elevator.transform.position.x);
        Near(8f, ply.transform.position.x);
        Assert.True(elevator.GetComponentInChildren<ConstantlyRotate>().enabled);

        // Standing in the reset zone at x=-20 is expected to unparent the player, return the lift
        // to x=0 and switch its lever off.
        ply.transform.position = new Vector3(-20f, 0f, 0f);
        Engine.Run(1f);
        Assert.Null(ply.transform.parent);
        Near(0f, elevator.transform.position.x);
        Assert.False(swa.activated);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void HotelElevatorGoesUpOneFloorOnTheActionButtonAndStops()
    {
        HotelElevator hotel = null;
        GameObject doors = null, prompt = null;
        Engine.Build(() =>
        {
            GameObject lift = Zone(Obj("HotelElevator", 0f, 0f), 3f, 3f);
            lift.AddComponent<AudioSource>();
            GAF.Core.GAFMovieClip clip = lift.AddComponent<GAF.Core.GAFMovieClip>();
            clip.AddSequence("Moving", 1, 10);
            clip.AddSequence("Stopping", 11, 20);
            doors = Obj("Doors", 0f, 0f, lift.transform);
            prompt = Obj("Prompt", 0f, 2f);
            prompt.AddComponent<AnimalsShowText>();
            hotel = Add<HotelElevator>(lift, h => { h.canGoToNextFloor = true; h.elevatorDoors = doors; h.text = new[] { prompt.transform };
                // Floors sit at y=0 and y=7, and canGoToNextFloor lets the first press move the
                // lift up to the second.
                h.floors = new[] { Obj("Floor0", 0f, 0f), Obj("Floor1", 0f, 7f) }; });
            Player(0f, 0f);
        });
        Engine.Run(0.2f);
        Assert.True(prompt.GetComponent<AnimalsShowText>().showText);
        PressAction();
        Engine.Run(1f);
        Assert.True(doors.activeSelf);
        Assert.Equal("Moving", hotel.GetComponent<GAF.Core.GAFMovieClip>().currentSequence.name);
        Engine.Run(10f);
        Near(7f, hotel.transform.position.y);
        Assert.False(doors.activeSelf);
        Assert.Equal("Stopping", hotel.GetComponent<GAF.Core.GAFMovieClip>().currentSequence.name);
        // nextFlorEnabled is static, so its value stays set after the test ends.
        Assert.False(HotelElevator.nextFlorEnabled);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PlatformsRunTheirRoutesAndThePlayerSetsOffTheRisingOnes()
    {
        PlatformTweener tweener = null, oneWay = null;
        GameObject random = null, updown = null, patrol = null, next = null, ramp = null, ply = null;
        int downs = 0;
        Engine.Build(() =>
        {
            // An offset of 2 up, with 1 s legs and 0.5 s holds: expected at y=2 after 1.1 s, and
            // back at 0 with GoneDown raised once by 2.9 s.
            tweener = Add<PlatformTweener>(Obj("Tweener", 0f, 0f), p => { p.shouldMove = true; p.offset = new Vector3(0f, 2f, 0f); p.timeOne = p.timeTwo = 1f; p.delayOne = p.delayTwo = 0.5f; });
            tweener.GoneDown += () => downs++;
            oneWay = Add<PlatformTweener>(Obj("OneWay", 5f, 0f), p => { p.shouldMove = true; p.moveOnlyOneDirection = true; p.offset = new Vector3(0f, 2f, 0f); p.timeOne = 1f; });
            random = Obj("Random", 10f, 0f);
            // An offset of 3 at speed 1 along x: expected at x=13 after about a second and back at
            // 10 after another.
            Add<PlatformRandomMovement>(random, p => { p.movingX = true; p.offset = 3f; p.speed = 1f; });
            updown = Body(Obj("UpDown", 20f, 0f), 0f, true);
            Add<UpDownPlatform>(updown, p => { p.start = true; p.lowY = 2f; p.speed = 2f; p.waitForUp = 1.5f; p.waitForDown = 1.5f; });
            patrol = Obj("Patrol", 30f, 0f);
            // The two spots are 2 apart and the speed is 2, so each leg takes about 1 s.
            Add<TwoWayPatrol>(patrol, p => { p.Spot1 = Obj("Spot1", 32f, 0f); p.Spot2 = Obj("Spot2", 30f, 0f); p.speed = 2f; });
            next = Obj("NextPlatform", 40f, -5f);
            Add<RisingPlatform>(Zone(Obj("Rising", 40f, 0f)), r => { r.nextPlatform = next; r.yOffset = 1f; });
            ramp = Obj("Ramp", 50f, -3f);
            Add<RampUp>(Zone(Obj("RampTrigger", 40f, 0f)), r => { r.ramp = ramp; r.pos = new Vector3(50f, 0f, 0f); r.speed = 20f; });
            // Both the rising and the ramp triggers sit at x=40; the player at y=5 stays above
            // them until it is moved down.
            ply = Player(40f, 5f);
        });
        Engine.Run(1.1f);
        Near(2f, tweener.transform.position.y);
        Near(2f, oneWay.transform.position.y);
        Near(13f, random.transform.position.x, 0.2f);
        Near(-2f, updown.transform.position.y, 0.1f);
        Near(32f, patrol.transform.position.x, 0.3f);
        Near(-5f, next.transform.position.y);
        Engine.Run(1f);
        Near(10f, random.transform.position.x, 0.2f);
        Near(30f, patrol.transform.position.x, 0.3f);
        Engine.Run(0.8f);
        Near(0f, tweener.transform.position.y);
        Near(2f, oneWay.transform.position.y);
        Near(0f, updown.transform.position.y, 0.1f);
        Assert.Equal(1, downs);

        ply.transform.position = new Vector3(40f, 0f, 0f);
        Engine.Run(6f);
        Near(1f, next.transform.position.y);
        Near(0f, ramp.transform.position.y);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TweenedPlatformCarriesThePlayerButLeavesABoxInItsOwnHolder()
    {
        GameObject platform = null, holder = null, box = null, ply = null;
        Engine.Build(() =>
        {
            platform = Obj("Platform", 0f, 0f);
            // 6x1, so the player at x=2 lands on the platform.
            platform.AddComponent<BoxCollider2D>().size = new Vector2(6f, 1f);
            Add<PlatformTweener>(platform, p => { p.shouldMove = p.movePlayerWithIt = true; p.offset = new Vector3(3f, 0f, 0f); p.timeOne = p.timeTwo = 1f; });
            holder = Obj("Holder");
            box = Box(0f, 1f, 1f);
            box.transform.SetParent(holder.transform);
            // Gravity 1 lets the player and the box fall onto the platform; the box is placed
            // under Holder.
            ply = Player(2f, 1f, false, 1f);
        });
        Engine.Run(0.5f);
        Assert.Same(platform.transform, ply.transform.parent);
        Assert.Same(holder.transform, box.transform.parent);
        // Moved well away, the box must still keep Holder as its parent.
        box.transform.position = new Vector3(-20f, 5f, 0f);
        Engine.Run(0.2f);
        Assert.Same(holder.transform, box.transform.parent);
    }
}
