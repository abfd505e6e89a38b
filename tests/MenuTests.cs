/*
 * Loads each menu level with chosen PlayerPrefs and clicks at screen fractions. It checks the
 * level each button loads, the prefs it writes, and the textures and buttons that the screen
 * command reports in pixels. The menus pass choices on to later levels through prefs such as
 * RaceType, RaceMode, ChosenCar, ChosenTrack and the career goals, and the results screen reads
 * the race outcome from LapTimeManagerScript's static fields. Cars, tracks and levels are stepped
 * with the left arrow at 0.42 0.45 and the right arrow at 0.87 0.45.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SelectRaceTypeTests
{
    [Theory]
    [InlineData(0.4f, "SingleRace", "SingleRace")]
    [InlineData(0.52f, "Career", "Career")]
    [InlineData(0.63f, null, "Options")]
    [InlineData(0.75f, null, "Main")]
    public void EachButtonLoadsItsLevel(float y, string raceType, string level)
    {
        var player = Game.At("SelectRaceType");
        var output = player.Run("click 0.35 " + y);
        Assert.Contains("level loaded: " + level, output);
        // Options and Main write no RaceType, so GetString returns its empty default.
        Assert.Equal(raceType ?? "", PlayerPrefs.GetString("RaceType"));
    }

    [Fact]
    public void InterstitialIsDisplayedOnTheFirstVisitOfARunOnly()
    {
        var player = new Player();
        // The path is Main, SelectRaceType, back to Main, then SelectRaceType again, which gives
        // two visits and one ad.
        var output = player.Start() + player.Run("click 0.37 0.42") + player.Run("click 0.35 0.75") + player.Run("click 0.37 0.42");
        Assert.Equal(2, Regex.Matches(output, "level loaded: SelectRaceType").Count);
        Assert.Single(Regex.Matches(output, "AdMob displayInterstital"));
    }

    [Fact]
    public void MenuMusicFadesInToTheJukeboxMaximum()
    {
        var player = new Player();
        player.Start();
        // Pausing first makes the fade start from silence: the load restarts the music at volume 0
        // and raises it to the jukebox maximum by eleven seconds.
        JukeboxScript.instance.Pause();
        player.Load("SelectRaceType");
        var music = JukeboxScript.instance.AudioSourceMenuBackgroundMusic;
        Assert.True(music.isPlaying);
        Assert.Equal(0f, music.volume);
        player.Run("wait 1");
        Assert.InRange(music.volume, 0.01f, 0.05f);
        player.Run("wait 10");
        Assert.Equal(JukeboxScript.instance.MaxBackgroundMusicVolume, music.volume, 3);
    }
}

public class OptionsTests
{
    [Fact]
    public void MusicAndSoundButtonsTurnTheirSettingsAndShowThemOnReturn()
    {
        var player = new Player();
        player.Start();
        player.Load("Options");
        // Music at 0.46 0.33 and sound effects at 0.46 0.47 toggle their prefs, and turning music
        // off also stops the jukebox.
        player.Run("click 0.46 0.33");
        Assert.Equal(0, Game.Int("MusicOn"));
        Assert.False(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying);
        player.Run("click 0.46 0.47");
        Assert.Equal(0, Game.Int("SFX"));

        Assert.Contains("level loaded: SelectRaceType", player.Run("click 0.7 0.7"));
        player.Load("Options");
        var screen = player.Run("screen");
        // The same two rows show up in pixels at y 124.8 and 187.2, and OffImage on both after
        // reloading shows that the prefs are read back.
        Assert.Contains("button OffImage (336, 124.8", screen);
        Assert.Contains("button OffImage (336, 187.2", screen);

        player.Run("click 0.46 0.33");
        Assert.Equal(1, Game.Int("MusicOn"));
        Assert.True(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying);
    }

    [Fact]
    public void SteeringButtonsStoreTheModeShownOnAndShowItOnReturn()
    {
        var player = Game.At("Options");
        // The steering row has Tilt at 0.46 and Wheel at 0.55, and the chosen one is drawn as On
        // while the other is drawn as Off.
        player.Run("click 0.55 0.6");
        Assert.Equal(SteeringModeType.Wheel, Game.Int("Steering"));
        var screen = player.Run("screen");
        Assert.Contains("button TiltOff (336, 249.6", screen);
        Assert.Contains("button WheelOn (408, 249.6", screen);
        player.Run("click 0.46 0.6");
        Assert.Equal(SteeringModeType.Tilt, Game.Int("Steering"));
        Assert.Contains("button WheelOff", player.Run("screen"));

        player.Run("click 0.55 0.6");
        Assert.Contains("level loaded: SelectRaceType", player.Run("click 0.7 0.7"));
        player.Load("Options");
        Assert.Contains("button WheelOn", player.Run("screen"));
    }
}

public class CareerTests
{
    [Fact]
    public void ArrowsStepThroughTheCarsWrappingAndKeepTheChoice()
    {
        var player = Game.At("Career");
        // Left from car 0 wraps to 3. Only the chosen car's model is shown, so Car3 is gone after
        // two steps right (3 to 0 to 1).
        player.Run("click 0.42 0.45");
        Assert.Equal(3, Game.Int("ChosenCar"));
        Assert.True(GameObject.Find("Car3").activeSelf);
        player.Run("click 0.87 0.45");
        player.Run("click 0.87 0.45");
        Assert.Equal(1, Game.Int("ChosenCar"));
        Assert.Null(GameObject.Find("Car3"));
        Assert.Contains("texture CarPrice1", player.Run("screen"));
    }

    [Fact]
    public void CarModelTurnsWithItsRiderIdle()
    {
        var player = Game.At("Career");
        var car = GameObject.Find("Car0").transform;
        player.Run("wait 1");
        // After one second the showroom model has turned to yaw 300.
        Assert.Equal(300f, car.eulerAngles.y, 0);
        Assert.Equal("Idle-b", GameObject.Find("Car0/Rider").animation.Playing);
    }

    [Theory]
    [InlineData(1, 8899, 1, 1, 8899)]
    [InlineData(1, 8900, 4, 0, 0)]
    [InlineData(3, 20000, 4, 0, 8300)]
    public void BuyUnlocksACarForItsPriceWhenTheMoneyIsEnough(int car, int money, int info, int locked, int moneyAfter)
    {
        // Car 1 is reached with the right arrow from car 0, and car 3 through ChosenCar. Car 1
        // costs 8900: with 8899 the answer is Info1 and the car stays locked, while 8900 gives
        // Info4 and leaves 0. Car 3 leaves 8300 of 20000, so it costs 11700. The money row at y
        // 55.2 is drawn digit by digit as Number textures.
        var player = Game.At("Career", ("ChosenCar", car == 1 ? 0 : car), ("Money", money));
        if (car == 1) player.Run("click 0.87 0.45");
        var screen = player.Run("click 0.87 0.75") + player.Run("screen");
        Assert.Contains("texture Info" + info, screen);
        Assert.Equal(locked, PlayerPrefs.GetInt("Car" + car + "Locked", 1));
        Assert.Equal(moneyAfter, Game.Int("Money"));
        Assert.Equal(string.Join(" ", moneyAfter.ToString().Select(d => "Number" + d)), Game.Row(screen, 55.2f));
    }

    [Fact]
    public void OwnedAndLockedCarsAnswerTheirInfo()
    {
        var player = Game.At("Career", ("Money", 99999));
        // Buying car 0, which is owned, answers Info3. On locked car 1, the upgrades button (0.72
        // 0.75) and the career button (0.15 0.6) answer Info2 and the menu stays in Career.
        Assert.Contains("texture Info3", player.Run("click 0.87 0.75") + player.Run("screen"));
        player.Run("click 0.87 0.45");
        Assert.Contains("texture Info2", player.Run("click 0.72 0.75") + player.Run("screen"));
        Assert.Contains("texture Info2", player.Run("click 0.15 0.6") + player.Run("screen"));
        Assert.Equal("Career", player.Level);
    }

    [Theory]
    [InlineData("0.72 0.75", "Upgrades")]
    [InlineData("0.15 0.6", "SelectCareerLevel")]
    [InlineData("0.15 0.75", "SelectRaceType")]
    public void OwnedCarGoesOn(string at, string level)
    {
        Assert.Contains("level loaded: " + level, Game.At("Career").Run("click " + at));
    }
}

public class UpgradesTests
{
    [Theory]
    [InlineData(0.25f, "HighSpeed")]
    [InlineData(0.41f, "Acceleration")]
    [InlineData(0.57f, "Handling")]
    [InlineData(0.73f, "BoostDuration")]
    public void EachUpgradeCostsMoreAtEachLevelUpToFour(float y, string kind)
    {
        // Starting at upgrade level 2 with 12000, level 3 costs 3600 and level 4 costs 4800, which
        // leaves 3600. A third click finds all four levels bought and takes no money.
        var player = Game.At("Upgrades", ("ChosenCar", 2), ("Money", 12000), ("Car2" + kind + "Upgrade", 2));
        player.Run("click 0.4 " + y);
        Assert.Equal(3, Game.Int("Car2" + kind + "Upgrade"));
        Assert.Equal(12000 - 3600, Game.Int("Money"));
        player.Run("click 0.4 " + y);
        Assert.Equal(4, Game.Int("Car2" + kind + "Upgrade"));
        Assert.Equal(12000 - 3600 - 4800, Game.Int("Money"));
        Assert.Contains("texture InfoAllUpgradesAlready", player.Run("click 0.4 " + y) + player.Run("screen"));
        Assert.Equal(3600, Game.Int("Money"));
    }

    [Fact]
    public void TooLittleMoneyBuysNothing()
    {
        // Car 0 with no upgrade bought and 1199 money cannot buy the first HighSpeed level, so the
        // pref stays unset.
        var player = Game.At("Upgrades", ("Money", 1199));
        Assert.Contains("texture InfoNotEnoughMoney", player.Run("click 0.4 0.25") + player.Run("screen"));
        Assert.Equal(-1, Game.Int("Car0HighSpeedUpgrade"));
        Assert.Equal(1199, Game.Int("Money"));
    }

    [Theory]
    [InlineData("SingleRace")]
    [InlineData("Career")]
    public void BackFollowsTheRaceType(string raceType)
    {
        Assert.Contains("level loaded: " + raceType, Game.At("Upgrades", ("RaceType", raceType)).Run("click 0.85 0.75"));
    }
}

public class SelectCareerLevelTests
{
    [Theory]
    [InlineData(0, 0, 1, 67f, -1)]
    [InlineData(3, 1, 1, 82f, -1)]
    [InlineData(4, 2, 0, -1f, 2)]
    [InlineData(6, 1, 2, -1f, 1)]
    public void PlayOnAnOpenLevelStoresItsRaceAndLoadsItsTrack(int level, int track, int mode, float goalTime, int goalPosition)
    {
        // CareerLevelIndex 7 opens the list at level 7, so 7 - level left clicks reach the level.
        // Time trial levels (mode 1) store CareerGoalTime and the others CareerGoalPosition, while
        // the unused one stays unset, which the -1 defaults check. Level 0, for example, is track
        // 0 in mode 1 with a goal of 67 seconds.
        var player = Game.At("SelectCareerLevel", ("CareerLevelIndex", 7));
        for (int i = 0; i < 7 - level; i++) player.Run("click 0.42 0.45");
        var output = player.Run("click 0.8 0.75");
        Assert.Contains("level loaded: " + track, output);
        Assert.Equal(level, Game.Int("ChosenCareerLevelIndex"));
        Assert.Equal(mode, Game.Int("RaceMode"));
        Assert.Equal(goalTime, PlayerPrefs.GetFloat("CareerGoalTime", -1f));
        Assert.Equal(goalPosition, Game.Int("CareerGoalPosition"));
    }

    [Fact]
    public void ALevelPastTheCareerIsLocked()
    {
        var player = Game.At("SelectCareerLevel", ("CareerLevelIndex", 1));
        // From level 1, the right arrow shows level 2, which is past the CareerLevelIndex and so
        // locked: play answers InfoLevelLocked and the menu stays. Three more steps show level 5's
        // info.
        player.Run("click 0.87 0.45");
        var screen = player.Run("click 0.8 0.75") + player.Run("screen");
        Assert.Contains("texture LockOn", screen);
        Assert.Contains("texture InfoLevelLocked", screen);
        Assert.Equal("SelectCareerLevel", player.Level);
        player.Run("click 0.87 0.45");
        player.Run("click 0.87 0.45");
        player.Run("click 0.87 0.45");
        Assert.Contains("texture CareerLevelInfo5", player.Run("screen"));
        Assert.Contains("level loaded: Career", player.Run("click 0.15 0.75"));
    }

    [Fact]
    public void PlayPausesTheMenuMusic()
    {
        var player = new Player();
        player.Start();
        player.Load("SelectCareerLevel");
        // Play on the level shown at first stops the menu music.
        player.Run("click 0.8 0.75");
        Assert.False(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying);
    }
}

public class SelectTrackTests
{
    [Fact]
    public void OpenTracksLoadAndLockedOnesSayNotAvailable()
    {
        // RaceMode 2 draws the elimination board. On a fresh save track 2 is locked and answers
        // InfoTrackNotAvailable, while track 1 is open and loads level 1.
        var player = Game.At("SelectTrack", ("RaceMode", 2));
        Assert.Contains("texture BoardElimination", player.Run("screen"));
        player.Run("click 0.87 0.45");
        player.Run("click 0.87 0.45");
        Assert.Equal(2, Game.Int("ChosenTrack"));
        var screen = player.Run("click 0.8 0.75") + player.Run("screen");
        Assert.Contains("texture LockOn", screen);
        Assert.Contains("texture InfoTrackNotAvailable", screen);
        player.Run("click 0.42 0.45");
        Assert.Contains("level loaded: 1", player.Run("click 0.8 0.75"));
    }

    [Fact]
    public void TrackOpenedByTheCareerLoadsAndBackLoadsSingleRace()
    {
        var player = Game.At("SelectTrack", ("Track3Locked", 0));
        // Left from track 0 wraps to track 3, which Track3Locked 0 opens here.
        player.Run("click 0.42 0.45");
        Assert.Contains("texture Track3Image", player.Run("screen"));
        Assert.Contains("level loaded: 3", player.Run("click 0.8 0.75"));
        Assert.Contains("level loaded: SingleRace", Game.At("SelectTrack").Run("click 0.15 0.75"));
    }
}

public class ResultsTests
{
    static Player Results(int mode, int position, float raceTime, params (string, object)[] prefs)
    {
        // Results reads the position, time and lap times from LapTimeManagerScript's statics, so
        // they are set before the level loads. The two laps add up to the race time, and Money
        // starts at 500.
        var player = Game.Run(prefs.Append(("RaceMode", mode)).Append(("Money", 500)).ToArray());
        LapTimeManagerScript.ResultsPosition = position;
        LapTimeManagerScript.ResultsRaceTime = raceTime;
        LapTimeManagerScript.ListOfLapTimes = new List<float> { raceTime - 35.2f, 35.2f };
        player.Load("Results");
        return player;
    }

    [Theory]
    [InlineData(0, 2, 75.3f, 1190, 206.4f)]
    [InlineData(1, 1, 75.3f, 1390, 168f)]
    [InlineData(2, 2, 75.3f, 1375, 168f)]
    [InlineData(0, 4, 1500f, 100, 0f)]
    public void MoneyEarnedByRaceModeIsAddedAndDrawn(int mode, int position, float raceTime, int earned, float row)
    {
        var player = Results(mode, position, raceTime);
        ResultsScript results = (ResultsScript)GameObject.Find("Main Camera").GetComponent(typeof(ResultsScript));
        LapTimeManagerScript.ListOfLapTimes = new List<float>();
        Assert.Equal(earned, results.MoneyEarned);
        Assert.Equal(500 + earned, Game.Int("Money"));
        // The earned money is drawn as digits in a row at y 206.4 in mode 0 and 168 in modes 1 and
        // 2; a row of 0 is not checked.
        if (row > 0) Assert.Equal(string.Join(" ", earned.ToString().Select(d => "Number" + d)), Game.Row(player.Run("screen"), row));
    }

    [Theory]
    [InlineData(3, 1, 82f, 0, 4, "Track2Locked")]
    [InlineData(7, 1, 0f, 1, 7, "Track3Locked")]
    [InlineData(1, 0, 0f, 1, -1, null)]
    public void CareerLevelIsJudgedAgainstItsGoal(int level, int mode, float goalTime, int goalPosition, int careerIndex, string opened)
    {
        // Level 3 is a time trial with a goal of 82, so 75.3 passes, CareerLevelIndex becomes 4
        // and Track2Locked is cleared. Level 7 also passes, with the index staying at
        // CareerLevelIndexMax 7, and opens track 3. Level 1 asks for first place, so finishing
        // second fails and the index stays unset.
        var player = Results(mode, 2, 75.3f, ("RaceType", "Career"), ("ChosenCareerLevelIndex", level), ("CareerLevelIndexMax", 7),
            ("CareerGoalTime", goalTime), ("CareerGoalPosition", goalPosition));
        var screen = player.Run("screen");
        Assert.Contains(careerIndex >= 0 ? "texture CareerLevelPassed" : "texture CareerLevelNotPassed", screen);
        Assert.Equal(careerIndex, Game.Int("CareerLevelIndex"));
        if (opened != null) Assert.Equal(0, Game.Int(opened));
    }

    [Theory]
    [InlineData("0.25 0.75", "SingleRace", "2")]
    [InlineData("0.7 0.75", "SingleRace", "SingleRace")]
    [InlineData("0.7 0.75", "Career", "Career")]
    public void AgainRacesTheTrackAgainAndBackReturnsToTheRaceType(string at, string raceType, string level)
    {
        // Again at 0.25 0.75 reloads ChosenTrack 2, and back at 0.7 0.75 returns to the RaceType's
        // menu.
        var player = Results(0, 1, 60f, ("RaceType", raceType), ("ChosenTrack", 2));
        Assert.Contains("level loaded: " + level, player.Run("click " + at));
    }
}

public class SingleRaceTests
{
    [Fact]
    public void TimeTrialLeadsToSelectTrackWithItsBoardAndBackReturns()
    {
        var player = Game.At("SelectRaceType");
        // This enters SingleRace first. Its 0.52 button is time trial, which stores RaceMode 1
        // before SelectTrack draws its board.
        player.Run("click 0.35 0.4");
        Assert.Contains("level loaded: SelectTrack", player.Run("click 0.35 0.52"));
        Assert.Equal(1, Game.Int("RaceMode"));
        Assert.Contains("texture BoardTimeTrial", player.Run("screen"));
        Assert.Contains("level loaded: SingleRace", player.Run("click 0.15 0.75"));
        Assert.Contains("level loaded: SelectRaceType", player.Run("click 0.35 0.75"));
    }

    [Theory]
    [InlineData(0.4f, 0)]
    [InlineData(0.63f, 2)]
    public void EachRaceModeButtonSetsItsMode(float y, int mode)
    {
        // 0.4 hits the Normal button (0) and 0.63 the elimination button (2).
        Game.At("SingleRace").Run("click 0.35 " + y);
        Assert.Equal(mode, Game.Int("RaceMode"));
    }
}
