using System.Linq;
using UnityEngine;

// Starts a new run of the game at a level, with a saved game's PlayerPrefs.
static class Game
{
    public static Player At(string level, params (string key, object value)[] prefs)
    {
        var player = Run(prefs);
        player.Load(level);
        return player;
    }

    public static Player Run(params (string key, object value)[] prefs)
    {
        var player = new Player();
        foreach (var (key, value) in prefs)
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        return player;
    }

    public static int Int(string key) => PlayerPrefs.GetInt(key, -1);

    // The textures drawn in one row of the screen, left to right.
    public static string Row(string screen, float y) =>
        string.Join(" ", screen.Split('\n').Where(l => l.StartsWith("texture ") && l.Contains(", " + y + ", ")).Select(l => l.Split(' ')[1]));
}
