using System.Linq;
using UnityEngine;

// Starts a new run of the game at a level, with a saved game's PlayerPrefs.
static class Game
{
    public static Player At(string level, params (string key, object value)[] prefs)
    {
        // Prefs are written before the level loads, so its scripts find them already set.
        var player = Run(prefs);
        player.Load(level);
        return player;
    }

    public static Player Run(params (string key, object value)[] prefs)
    {
        var player = new Player();
        // Only int and float keep their type; any other value must be a string, or the cast
        // throws.
        foreach (var (key, value) in prefs)
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        return player;
    }

    // A race on a track, entered as the menus leave the PlayerPrefs.
    public static Player Race(int track, int mode, int car = 0, params (string key, object value)[] prefs) =>
        At(track.ToString(), prefs.Append(("ChosenTrack", track)).Append(("RaceMode", mode)).Append(("ChosenCar", car)).ToArray());

    /// <summary>
    /// GameObject.Find sees only active objects, so a missing or inactive one gives a
    /// NullReferenceException here.
    /// </summary>
    public static T Script<T>(string name) where T : Component => (T)GameObject.Find(name).GetComponent(typeof(T));
    public static LapTimeManagerScript Manager => Script<LapTimeManagerScript>("LapTimeManager");

    // One lap of a car: both intermediate lines, then the finish line.
    public static string Lap(Player player, string car, float seconds) =>
        player.Run("trigger " + car + " Intermediate1") + player.Run("trigger " + car + " Intermediate2")
        + player.Run("wait " + seconds) + player.Run("trigger " + car + " LapTimeManager");

    /// <summary>
    /// -1 marks a key that was never written, so it can be told apart from a stored 0.
    /// </summary>
    public static int Int(string key) => PlayerPrefs.GetInt(key, -1);

    // The textures drawn in one row of the screen, left to right.
    public static string Row(string screen, float y) =>
        string.Join(" ", screen.Split('\n').Where(l => l.StartsWith("texture ") && l.Contains(", " + y + ", ")).Select(l => l.Split(' ')[1]));
}
