/*
 * Tests that drive a race through a scripted player and check what the scene and its scripts show.
 * Each test starts a race with Game.Race and feeds the player text commands: "wait" for seconds,
 * "trigger" for a car touching a named object, and "screen" to dump the HUD as lines like
 * "guitexture <path> <texture>". Assertions read scene objects, script fields and static
 * LapTimeManagerScript members, so each step's order matters. Start, lap and position, and end
 * behaviour are grouped into three classes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceStartTests
{
    [Fact]
    public void ChosenCarTakesItsGridSlotAndTheOthersTheRest()
    {
        var player = Game.Race(0, 0, 2, ("Car2HighSpeedUpgrade", 2), ("Car2AccelerationUpgrade", 2), ("Car2HandlingUpgrade", 1));
        var car = GameObject.Find("Car2");
        Assert.Equal(new Vector3(346, 1.25f, 96), car.transform.position);
        // Both angles are rounded to two decimals before comparing.
        Assert.Equal(270f, car.transform.eulerAngles.y, 2);
        // This lists which of the four computer car names exist in the scene; only CarAI2, the
        // chosen car's index, is expected to be missing.
        Assert.Equal(new[] { "CarAI0", "CarAI1", "CarAI3" }, new[] { "CarAI0", "CarAI1", "CarAI2", "CarAI3" }.Where(n => GameObject.Find(n) != null));
        // The three computer cars sit 4 units apart at x = 334, 338 and 342, behind the player at
        // 346.
        Assert.Equal(new[] { 334f, 338f, 342f }, new[] { "CarAI0", "CarAI1", "CarAI3" }.Select(n => GameObject.Find(n).transform.position.x).OrderBy(x => x));
        Assert.Same(car.transform, Game.Script<CameraScript>("Main Camera").target);
        var driving = Game.Script<CarScript>("Car2");
        Assert.Equal(5100f, driving.RigidbodyVelocityLimiterDefault);
        Assert.Equal(65.5f, driving.MotorTorqueDefault);
        Assert.Equal(0.044f, driving.WheelColliderRLSidewaysFrictionStiffness, 4);
        Assert.Equal(new[] { 4000f, 4750f, 5375f }, Game.Manager.ArrayOfScriptForChosenCarAIs.Select(c => c.RigidbodyVelocityLimiterDefault).OrderBy(v => v).ToArray());
    }

    [Fact]
    public void StartingLightsCountDownWithTheirSoundsWhileTheCarsWait()
    {
        var player = Game.Race(0, 0);
        var manager = Game.Manager;
        // Each wait is followed by a screen dump, so samples fall at 1.2, 2.2, 3.2 and 4.2
        // seconds. Every HUD line naming a starting light texture is kept, and its third
        // space-separated token, the texture name, is taken.
        var light = new[] { "1.2", "1", "1", "1" }.Select(s => player.Run("wait " + s) + player.Run("screen"))
            .Select(screen => string.Join(" ", screen.Split('\n').Where(l => l.Contains("StartingLightNumbers/")).Select(l => l.Split(' ')[2]))).ToArray();
        Assert.Equal(new[] { "StartingLightNumbers/0", "StartingLightNumbers/1", "StartingLightNumbers/2", "StartingLightNumbers/3" }, light);
        // Three number sounds and one Go sound match the four light stages seen above.
        Assert.Equal(3, manager.AudioSourceStartNumberSound.PlayCount);
        Assert.Equal(1, manager.AudioSourceStartNumberGoSound.PlayCount);
        Assert.True(manager.StartingLightsAreOn);
        // The lights are still on at 4.2 seconds, and the player's rear wheel is expected to be
        // braked while it waits.
        Assert.Equal(150f, Game.Script<CarScript>("Car0").WheelColliderRL.brakeTorque);
        // At 4.7 seconds the lights have gone off and their textures leave the HUD.
        player.Run("wait 0.5");
        Assert.False(manager.StartingLightsAreOn);
        Assert.DoesNotContain("StartingLightNumbers/", player.Run("screen"));
    }

    [Fact]
    public void RaceClockShowsTheTimeSinceTheLights()
    {
        var player = Game.Race(1, 0);
        player.Run("wait 4.5");
        // After 4.5 + 72.3 seconds the clock should read 72.3, that is 1:12.3. That is consistent
        // with timing starting at the 4.5-second mark. The trailing space in each check keeps a
        // digit such as 1 from also matching a longer texture name.
        var screen = player.Run("wait 72.3") + player.Run("screen");
        Assert.Contains("guitexture GUITextures/RaceTimeDigits/Minutes/1 ", screen);
        Assert.Contains("guitexture GUITextures/RaceTimeDigits/TensOfSeconds/1 ", screen);
        Assert.Contains("guitexture GUITextures/RaceTimeDigits/OnesOfSeconds/2 ", screen);
        Assert.Contains("guitexture GUITextures/RaceTimeDigits/OneTenthOfSeconds/3 ", screen);
    }
}

public class LapAndPositionTests
{
    [Fact]
    public void LapCountsOnlyAfterBothIntermediatesAndKeepsTheFastest()
    {
        var player = Game.Race(0, 0);
        player.Run("wait 5");
        // Crossing the lap line after the first intermediate makes this lap 1. The test then
        // expects a full lap to move the count to 2.
        player.Run("trigger Car0 Intermediate1");
        player.Run("trigger Car0 LapTimeManager");
        Assert.Equal(1, Game.Manager.LapNumberForCar);
        Game.Lap(player, "Car0", 20);
        Assert.Equal(2, Game.Manager.LapNumberForCar);
        var screen = player.Run("screen");
        Assert.Contains("guitexture GUITextures/LapNumberLabel LabelLap/Lap2Slash2", screen);
        Assert.Contains("guitexture GUITextures/FastestLapTimeDigits/TensOfSeconds/2 ", screen);
        Assert.Single(LapTimeManagerScript.ListOfLapTimes);
        // Both values are rounded to whole numbers before comparing, so small timing drift still
        // passes.
        Assert.Equal(20.5f, LapTimeManagerScript.ListOfLapTimes[0], 0);
    }

    [Fact]
    public void ComputerCarLapsAndWaypointsRankThePlayer()
    {
        var player = Game.Race(0, 0);
        player.Run("wait 5");
        // After its first waypoint the player leads the four-car field.
        player.Run("trigger Car0 Waypoints/0");
        Assert.Contains("LabelPos/Pos1Slash4", player.Run("screen"));
        player.Run("trigger CarAI1 LapTimeManager");
        // With Car0 chosen, index 0 of the computer lap array belongs to CarAI1.
        Assert.Equal(1, Game.Manager.ArrayOfLapNumbersForCarAIs[0]);
        Game.Lap(player, "CarAI1", 1);
        Assert.Equal(2, Game.Manager.ArrayOfLapNumbersForCarAIs[0]);
        // CarAI1 is a lap up and CarAI2 is further round the track, which drops the player to
        // third.
        player.Run("trigger CarAI2 Waypoints/4");
        Assert.Contains("LabelPos/Pos3Slash4", player.Run("screen"));
        Assert.Equal(3, Game.Manager.PositionForCar);
    }

    [Fact]
    public void ComputerCarsFarAheadAreSlowedAndFarBehindSpedUp()
    {
        var player = Game.Race(0, 0);
        player.Run("wait 5");
        player.Run("trigger CarAI1 Waypoints/4");
        player.Run("trigger CarAI2 Waypoints/0");
        player.Run("wait 0.1");
        var ahead = Game.Script<CarAIScript>("CarAI1");
        // The car far ahead is capped at a quarter of its default speed limit.
        Assert.Equal(ahead.RigidbodyVelocityLimiterDefault * 0.25f, ahead.RigidbodyVelocityLimiter);
        // The player passes waypoints 0 to 3, leaving CarAI2 at waypoint 0 far behind, so it
        // should chase at 1.5 times its limit.
        for (int i = 0; i < 4; i++) player.Run("trigger Car0 Waypoints/" + i);
        player.Run("wait 0.1");
        var behind = Game.Script<CarAIScript>("CarAI2");
        Assert.True(behind.IsChasingPlayerCarFarBehind);
        Assert.Equal(behind.RigidbodyVelocityLimiterDefault * 1.5f, behind.RigidbodyVelocityLimiter);
    }

    [Theory]
    [InlineData(0, 0, "CornerHardRight1")]
    [InlineData(1, 3, "CornerHardLeft1")]
    [InlineData(2, 62, "CornerHardLeft1")]
    [InlineData(3, 96, "CornerHardLeft1")]
    public void CornerSignShowsAtItsWaypointForItsDuration(int track, int nextWaypoint, string sign)
    {
        var player = Game.Race(track, 1);
        player.Run("wait 5");
        // This triggers the waypoint before nextWaypoint, wrapping round the list. For example,
        // nextWaypoint 0 gives Count - 1 and 62 gives 61.
        player.Run("trigger Car0 Waypoints/" + (nextWaypoint - 1 + WaypointsScript.ListOfWaypoints.Count) % WaypointsScript.ListOfWaypoints.Count);
        Assert.Contains("CornerWarningSignLabel LabelCornerSign/" + sign, player.Run("screen"));
        player.Run("trigger Car0 Waypoints/" + nextWaypoint);
        // The sign is expected to clear within 3.1 seconds of reaching its waypoint.
        player.Run("wait 3.1");
        Assert.DoesNotContain("CornerWarningSignLabel", player.Run("screen"));
    }
}

public class RaceEndTests
{
    [Fact]
    public void NormalRaceEndsInResultsWithTheMoneyEarned()
    {
        var player = Game.Race(0, 0);
        player.Run("wait 5");
        player.Run("trigger Car0 Waypoints/0");
        Game.Lap(player, "Car0", 30);
        Game.Lap(player, "Car0", 25);
        Assert.True(LapTimeManagerScript.RaceFinishedForPlayer);
        // The race-over label must appear between 1.9 and 2.1 seconds after the finish.
        player.Run("wait 1.9");
        Assert.DoesNotContain("RaceOverLabel", player.Run("screen"));
        player.Run("wait 0.2");
        Assert.Contains("guitexture GUITextures/RaceOverLabel LabelRaceOver/RaceOver1", player.Run("screen"));
        Assert.Contains("level loaded: Results", player.Run("wait 2"));
        Assert.Equal(1, LapTimeManagerScript.ResultsPosition);
        // 55.6 and the actual time are both rounded to whole numbers, so anything that rounds to
        // 56 passes.
        Assert.Equal(55.6f, LapTimeManagerScript.ResultsRaceTime, 0);
        // Money is checked as 1500 less 100, 55 and 25.
        Assert.Equal(1500 - 100 - 55 - 25, Game.Int("Money"));
    }

    [Fact]
    public void TimeTrialHasNoComputerCarsAndStartsLapOneAtTheFirstCrossing()
    {
        var player = Game.Race(1, 1);
        // With this second argument no computer cars are spawned.
        Assert.All(Enumerable.Range(0, 4), i => Assert.Null(GameObject.Find("CarAI" + i)));
        player.Run("wait 5");
        // The lap counter stays at 0 until the first crossing of the lap line.
        Assert.Equal(0, Game.Manager.LapNumberForCar);
        player.Run("trigger Car0 LapTimeManager");
        Assert.Equal(1, Game.Manager.LapNumberForCar);
        Game.Lap(player, "Car0", 30);
        Game.Lap(player, "Car0", 30);
        Assert.Contains("level loaded: Results", player.Run("wait 4.5"));
        Assert.Equal(2, LapTimeManagerScript.ListOfLapTimes.Count);
    }

    [Fact]
    public void EliminationPutsTheLastComputerCarOutEachTimeTheClockRunsOut()
    {
        var player = Game.Race(0, 2);
        // Before the start the lap label already shows four laps.
        Assert.Equal("LabelLap/Lap1Slash4", Game.Manager.GUITextureHolderLapNumberLabel.texture.name);
        player.Run("wait 5");
        player.Run("trigger Car0 Waypoints/0");
        player.Run("trigger CarAI1 Waypoints/0");
        player.Run("trigger CarAI2 Waypoints/0");
        var screen = player.Run("screen");
        // The elimination timer's tens digit is 4, so it reads between 40 and 49 seconds.
        Assert.Contains("EliminationTimerDigits/TensOfSeconds/4 ", screen);
        Assert.Contains("guitexture GUITextures/EliminationTimerLabel EliminationTimerLabel", screen);
        player.Run("wait 45");
        // CarAI3 never passed a waypoint, so it is last when the clock runs out after 45 seconds.
        var last = Game.Script<CarAIScript>("CarAI3");
        Assert.True(last.Eliminated);
        // An eliminated car is moved to (10, 2, 10) with its rear wheel braked.
        Assert.Equal(new Vector3(10, 2, 10), last.transform.position);
        Assert.Equal(50f, last.WheelColliderRR.brakeTorque);
        Assert.False(LapTimeManagerScript.RaceFinishedForPlayer);
    }

    [Fact]
    public void EliminationEndsThePlayersRaceWhenThePlayerIsLast()
    {
        var player = Game.Race(0, 2);
        player.Run("wait 5");
        // Every computer car passes waypoint 0 while the player does not, leaving the player last.
        foreach (var car in new[] { "CarAI1", "CarAI2", "CarAI3" }) player.Run("trigger " + car + " Waypoints/0");
        player.Run("wait 45");
        Assert.True(LapTimeManagerScript.RaceFinishedForPlayer);
        Assert.Contains("level loaded: Results", player.Run("wait 4.5"));
        Assert.Equal(4, LapTimeManagerScript.ResultsPosition);
    }

    [Fact]
    public void CareerRaceEndsWithItsGoalJudged()
    {
        // The tuples set a career race at level 0 with a 67-second goal and a maximum level index
        // of 7.
        var player = Game.Race(0, 1, 0, ("RaceType", "Career"), ("ChosenCareerLevelIndex", 0), ("CareerGoalTime", 67f), ("CareerLevelIndexMax", 7));
        player.Run("wait 5");
        player.Run("trigger Car0 LapTimeManager");
        Game.Lap(player, "Car0", 40);
        Game.Lap(player, "Car0", 35);
        player.Run("wait 4.5");
        Assert.Contains("texture CareerLevelPassed", player.Run("screen"));
        // Passing level 0 is expected to raise the stored career level index to 1.
        Assert.Equal(1, Game.Int("CareerLevelIndex"));
    }
}
