/*
 * Starts the game at its main menu on a fresh save and checks each button's result in the Player's
 * output: level loads, PlayerPrefs writes, opened URLs and quit. It also checks the cookie window,
 * which follows the country given by the SIM or, without one, by the time zone. PlayerPrefs and
 * static script state are shared by every test in the assembly, which is why parallel runs are
 * switched off.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainMenuTests
{
    static Player Start(string timeZone = "UTC")
    {
        var player = new Player();
        // The time zone is set before Start, since the cookie window is decided when the menu
        // starts.
        AndroidPhone.TimeZoneId = timeZone;
        player.Start();
        return player;
    }

    [Fact]
    public void PlayAsksForSelectRaceType()
    {
        var output = Start().Run("click 0.37 0.42");
        Assert.Contains("level loaded: SelectRaceType", output);
    }

    [Fact]
    public void CreditsShowTheTextAndOkClosesThem()
    {
        var player = Start();
        player.Run("click 0.37 0.55");
        Assert.Contains("label \"Programming and design:\\nTelnevo", player.Run("screen"));
        player.Run("click 0.49 0.7");
        Assert.DoesNotContain("Programming and design", player.Run("screen"));
    }

    [Fact]
    public void CookieWindowShowsUntilOkIsPressed()
    {
        var player = Start();
        Assert.Contains("window 1", player.Run("screen"));
        Assert.Contains("PlayerPrefs CookiesAccepted = 1", player.Run("click 0.96 0.02"));
        Assert.DoesNotContain("window 1", player.Run("screen"));

        // newSave: false keeps the stored CookiesAccepted, so a later run starts without the
        // window.
        var next = new Player(newSave: false);
        next.Start();
        Assert.DoesNotContain("window 1", next.Run("screen"));
    }

    [Theory]
    [InlineData("Europe/Helsinki", "", true)]
    [InlineData("America/New_York", "", false)]
    [InlineData("America/New_York", "fi", true)]
    public void CookieWindowFollowsTheCountryTheSimOrTimeZoneGives(string timeZone, string sim, bool shown)
    {
        // Helsinki time shows the window, and New York hides it unless the SIM says fi.
        var player = new Player();
        AndroidPhone.TimeZoneId = timeZone;
        AndroidPhone.SimCountryIso = sim;
        player.Start();
        Assert.Equal(shown, player.Run("screen").Contains("window 1"));
    }

    [Fact]
    public void QuitAsksTheApplicationToQuit()
    {
        var player = Start();
        Assert.Contains("Application.Quit", player.Run("click 0.37 0.7"));
        Assert.True(player.Quit);
    }

    [Fact]
    public void GameAdOpensOneOfTheMarketAddresses()
    {
        var output = Start().Run("click 0.16 0.58");
        Assert.Matches("URL opened: market://details\\?id=com\\.telnevo\\.(wheeliechallenge|rallycross|racingrc)", output);
    }

    [Fact]
    public void MenuMusicStarts()
    {
        Start();
        Assert.True(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying);
    }
}
