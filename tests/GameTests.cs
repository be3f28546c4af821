/*
 * xUnit tests drive Game through the same text commands as the console and check the static state
 * it leaves behind. The constructor points Console at a fresh StringWriter and restarts the menu,
 * so each test starts from a newly loaded menu. The engine state is static and shared, which is
 * why parallel test runs are turned off for the assembly. Commands are joined with '|' and split
 * back into lines.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Map is the click that the first test shows loading the map. Throttle and Dive each look,
    /// then hold Fire1 while moving the mouse down for 20 or 6 frames.
    /// </summary>
    const string Map = "click 400 300|", Throttle = "look 5 -10|drag 0 -1 20|", Dive = "look -21 -10|drag 0 -1 6|";
    readonly StringWriter output = new();

    public GameTests()
    {
        Console.SetOut(output);
        Game.Start();
    }

    /// <summary>
    /// The result is all output since the constructor, not only this call's.
    /// </summary>
    string Run(string lines)
    {
        foreach (var line in lines.Split('|')) Game.Run(line);
        return output.ToString();
    }

    [Fact]
    public void MenuPlayLoadsTheMapAndQuitQuits()
    {
        Run("click 10 10|click 400 450");
        Assert.True(Application.hasQuit && Application.loadedLevelName == "menu");
        // Start clears hasQuit and reloads the menu, so the same test can go on playing.
        Game.Start();
        Run(Map);
        Assert.Equal("map", Application.loadedLevelName);
    }

    [Fact]
    public void EndCardThanksAndEscQuits()
    {
        Application.Load("end");
        Assert.Contains("Thank you for playing", Run("esc"));
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void DraggingAGrabbedDialTurnsItUpToItsLimit()
    {
        Run(Map + Throttle + "drag 0 -1 20");
        Assert.Equal(3, Game.boat.throttle.GetValue());
        // The test expects reverse to flip the reading to the other end of the -1 to 3 range.
        Game.boat.throttle.reverse = true;
        Assert.Equal(-1, Game.boat.throttle.GetValue());
    }

    [Fact]
    public void GrabsReleaseWithinMinGrabRadOnLettingGoAndOnAnotherGrabbable()
    {
        Run(Map + "look 5 -10|drag 0 -1 5");
        var dial = Game.boat.throttle;
        float value = dial.GetValue();
        dial.Grab(dial.transform.position);
        Run("drag 0 -1 1|look 0 -3|drag 0 0 1|drag 40 19 1|drag -40 -22 1");
        Assert.Equal(value, dial.GetValue());
    }

    [Fact]
    public void DialsPilotTheBoat()
    {
        Run(Map + Dive + "look 53 6|drag 0 -1 3|look -27 10|drag 0 -1 20|frames 30");
        var boat = Game.boat.transform;
        Assert.InRange(boat.position.y, -14, -6);
        Assert.True(boat.position.z > 5 && boat.forward.x > 0.2f);
        float Heading() => MathF.Atan2(boat.forward.x, boat.forward.z);
        float start = Heading();
        // 20 frames at 0.05 cover the same second as 10 frames at 0.1, so equal heading changes
        // show that turning scales with deltaTime.
        Time.deltaTime = 0.05f;
        Run("frames 20");
        Time.deltaTime = 0.1f;
        float second = Heading();
        Run("frames 10");
        Assert.Equal(second - start, Heading() - second, 2);
    }

    [Fact]
    public void GaugeMarkersFollowTargetAndDepth()
    {
        Run(Map + Dive + "frames 20");
        float target = Game.meter.targetMeter.localPosition.y, current = Game.meter.currentMeter.localPosition.y;
        Assert.True(target < current && current < 1);
    }

    [Fact]
    public void RammingTheRockDamagesTheHullUntilTheMapReloads()
    {
        const string RamAgain = "drag 0 1 20|frames 100|drag 0 -1 20|frames 100";
        Run(Map);
        var first = Game.boat;
        // Splitting gives one part more than there are matches, so 2 means the sound played
        // exactly once in 120 frames.
        Assert.Equal(2, Run(Throttle + "frames 120").Split("boat plays its sound").Length);
        Run(RamAgain);
        Assert.Equal(Color.red, first.l.color);
        Run(RamAgain + "|" + RamAgain);
        Assert.NotSame(first, Game.boat);
    }

    [Fact]
    public void SharkBumpsPlayNoSoundButWearDownTheHull()
    {
        Run(Map);
        var first = Game.boat;
        (Game.shark.speed, Game.shark.transform.position) = (0, new Vector3(0, 0, 15));
        Assert.DoesNotContain("sound", Run(Throttle + "frames 150"));
        Assert.NotSame(first, Game.boat);
    }

    [Fact]
    public void SharkSwimsItsLoop()
    {
        Run(Map + "frames 50");
        Assert.True(Game.shark.transform.position.z < 24);
        Run("frames 50");
        Assert.True(Game.shark.transform.position.x > -6);
    }

    [Fact]
    public void DivingUnderTheRockReachesTheGoal()
    {
        Run(Map + Dive + "look 26 16|drag 0 -1 20|frames 150");
        Assert.Equal("end", Application.loadedLevelName);
    }

    [Fact]
    public void GizmosDrawTheSharkLoopAndTheDialAxes()
    {
        var lines = Run(Map + "frames 1|gizmos").Split('\n');
        // The Color record prints as 'Color { r = 1, ... }', which gives the suffix. Rays drawn
        // during the frame stay in Debug.lines, and gizmos appends to them.
        Assert.Equal(5, lines.Count(l => l.StartsWith("gizmo (") && l.EndsWith("r = 1, g = 0, b = 0, a = 1 }")));
        Assert.Equal(9, lines.Count(l => l.StartsWith("ray")));
    }
}
