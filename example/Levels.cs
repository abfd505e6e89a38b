// The game's levels, built in code as the scenes would hold them: the objects the scripts look up,
// their inspector values, and blank textures where the scenes assign art. Scene files are not written.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Maps each level name to the code that builds it; Player.Load looks a name up here and prints
    /// that it is not built when the name is missing. The tracks "0" to "3" differ only in their
    /// waypoint count: 62, 72, 88 or 98.
    /// </summary>
    public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
    {
        ["Main"] = MainMenu,
        ["SelectRaceType"] = () => Menu<SelectRaceTypeScript>(),
        ["SingleRace"] = () => Menu<SingleRaceScript>(),
        ["Options"] = () => Menu<OptionsScript>(),
        ["Career"] = Career,
        ["Upgrades"] = Upgrades,
        ["SelectCareerLevel"] = SelectCareerLevel,
        ["SelectTrack"] = () => { Background(); Menu<SelectTrackScript>(); },
        ["Results"] = Results,
        ["0"] = () => Track(62),
        ["1"] = () => Track(72),
        ["2"] = () => Track(88),
        ["3"] = () => Track(98),
    };

    /// <summary>
    /// A 1 by 1 texture whose name stands in for the art, so the names printed for GUI.Drawn
    /// entries and GUITextures show which slot is being drawn.
    /// </summary>
    public static Texture2D Blank(string name) => new Texture2D(1, 1) { name = name };
    /// <summary>
    /// Numbers the names from zero: Blanks("Number", 3) gives Number0, Number1 and Number2.
    /// </summary>
    static List<Texture2D> Blanks(string name, int count) => Enumerable.Range(0, count).Select(i => Blank(name + i)).ToList();

    // A component as a scene gives it: arrays empty, strings "", styles and skins new; here also
    // a blank texture for each texture slot and an AudioSource on the object for each sound slot.
    public static T Add<T>(GameObject go) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        // Built-in components such as Collider or Rigidbody come back as added, with no fields
        // filled in.
        if (!(c is MonoBehaviour)) return c;
        // Only public instance fields that are still null are filled. Values set by field
        // initializers stay as they are, and value-type fields are never null, so they are
        // skipped.
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
        {
            var t = f.FieldType;
            // The texture and the skin are named after the field, with "Texture" and "Style"
            // dropped: ButtonStyle gives Button, and BackgroundTexture gives Background.
            string name = f.Name.Replace("Texture", "").Replace("Style", "");
            // A missing array becomes an empty array of its element type. Fields of other
            // reference types, lists among them, stay null, so the builders below assign the lists
            // their scripts need.
            if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
            else if (t == typeof(string)) f.SetValue(c, "");
            else if (t == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { normal = { background = Blank(name) } });
            else if (t == typeof(GUISkin)) f.SetValue(c, new GUISkin { name = name, button = { normal = { background = Blank(name.Replace("Skin", "")) } } });
            else if (t == typeof(Texture) || t == typeof(Texture2D)) f.SetValue(c, Blank(name));
            else if (t == typeof(AudioSource)) f.SetValue(c, go.AddComponent<AudioSource>());
        }
        return c;
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        // Every object starts at the given world position, which is the origin unless set. For a
        // GUITexture made by Hud, x and y are its viewport position as fractions of the screen.
        var go = new GameObject(name, parent);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static T Menu<T>() where T : MonoBehaviour, new()
    {
        // Every menu script sits on an object named "Main Camera", one for each menu level.
        return Add<T>(Obj("Main Camera"));
    }

    static GUITexture Background()
    {
        // Returned so that Career and SelectCareerLevel can hand the same GUITexture to their
        // script.
        var background = Add<GUITexture>(Obj("GUITextureBackgroundImage"));
        background.texture = Blank("BackgroundImage");
        return background;
    }

    static void MainMenu()
    {
        // The volume is set on the AudioSource that Add created for the music field, so the field
        // must be null before Add for the source to exist.
        Add<JukeboxScript>(Obj("Jukebox")).AudioSourceMenuBackgroundMusic.volume = 0.2f;
        Menu<MainScript>().ListOfMyGameAdImages = Blanks("MyGameAd", 3).Cast<Texture>().ToList();
    }

    // Four car models, shown one at a time, each turning with its rider.
    static GameObject[] ShowroomCars()
    {
        return Enumerable.Range(0, 4).Select(i =>
        {
            var car = Obj("Car" + i);
            Add<RotatingScript>(car).BikeGameObject = Rider(car);
            // Deactivated so that Load, which wakes only the active root objects, leaves these
            // cars unwoken along with the level.
            car.SetActive(false);
            return car;
        }).ToArray();
    }

    static void Career()
    {
        var background = Background();
        var career = Menu<CareerScript>();
        career.GUITextureBackgroundImage = background;
        // The order sets the index: LockOff is at 0 and LockOn at 1.
        career.ListOfLockTextures = new List<Texture2D> { Blank("LockOff"), Blank("LockOn") };
        // Ten textures, Number0 to Number9, one for each digit.
        career.ListOfNumberTextures = Blanks("Number", 10);
        career.ListOfCarPriceTextures = Blanks("CarPrice", 4);
        career.ListOfInfoTextures = Blanks("Info", 5);
        career.ArrayOfCars = ShowroomCars();
    }

    static void Upgrades()
    {
        Background();
        var upgrades = Menu<UpgradesScript>();
        upgrades.ArrayOfCars = ShowroomCars();
    }

    static void SelectCareerLevel()
    {
        var background = Background();
        var levels = Menu<SelectCareerLevelScript>();
        levels.GUITextureBackgroundImage = background;
        levels.ListOfLockTextures = new List<Texture2D> { Blank("LockOff"), Blank("LockOn") };
        levels.ListOfCareerLevelInfoTextures = Blanks("CareerLevelInfo", 8);
        levels.ListOfLevelImageTextures = Blanks("CareerLevelImage", 8);
        // Index 0 is the empty info and index 1 is the locked-level info.
        levels.ListOfInfoTextures = new List<Texture2D> { Blank("InfoEmpty"), Blank("InfoLevelLocked") };
    }

    static void Results()
    {
        var results = Menu<ResultsScript>();
        results.ListOfNumberTextures = Blanks("Number", 10);
        // Eleven textures: the digits 0 to 9 at indices 0 to 9, and the colon at index 10.
        results.ListOfNumberTextures.Add(Blank("Colon"));
    }

    static GUITexture Hud(string name, GameObject parent, float x, float y, float width, float height)
    {
        // The inset starts at (0, 0), so in GUITexture.HitTest the rect's lower left corner is x
        // times Screen.width and y times Screen.height, and it extends width by height pixels from
        // there. ButtonGas, for example, starts at 0.85 of the screen width and 0.01 of its height
        // and covers 100 by 100 pixels.
        var t = Add<GUITexture>(Obj(name, parent, x, y));
        t.pixelInset = new Rect(0, 0, width, height);
        return t;
    }

    static void Digits(string name, GameObject parent)
    {
        var group = Obj(name, parent);
        // Each holder gets one child per value its digit can take. TensOfSeconds has six children,
        // named 0 to 5, and the other digits have ten.
        foreach (var (part, count) in new[] { ("Minutes", 10), ("TensOfSeconds", 6), ("OnesOfSeconds", 10), ("OneTenthOfSeconds", 10) })
        {
            var holder = Hud(part, group, 0, 0.9f, 24, 32);
            for (int i = 0; i < count; i++) Hud(i.ToString(), holder.gameObject, 0, 0.9f, 24, 32);
        }
        // The two separators of the time display are half as wide as a digit.
        Hud("DoublePointFirst", group, 0, 0.9f, 12, 32);
        Hud("DoublePointSecond", group, 0, 0.9f, 12, 32);
    }

    static T Wheels<T>(GameObject car, T script) where T : MonoBehaviour
    {
        foreach (var wheel in new[] { "FL", "FR", "RL", "RR" })
            typeof(T).GetField("WheelCollider" + wheel).SetValue(script, Add<WheelCollider>(Obj("Wheel" + wheel, car)));
        return script;
    }

    static GameObject Rider(GameObject car)
    {
        // The rider is a child of the car and carries an Animation, which the bike and rotating
        // scripts are given.
        var rider = Obj("Rider", car);
        Add<Animation>(rider);
        return rider;
    }

    // A track: the finish line with the race manager, camera, touch controls, coin, waypoints,
    // intermediate lines, the HUD's GUITextures, and the player's and the computer's cars.
    static void Track(int waypoints)
    {
        var manager = Obj("LapTimeManager");
        // The finish line is a trigger collider on the same object as LapTimeManagerScript.
        Add<Collider>(manager).isTrigger = true;
        var lapTimes = Add<LapTimeManagerScript>(manager);

        Add<CameraScript>(Obj("Main Camera"));
        Add<TouchInputScript>(Obj("TouchInput"));
        var coin = Obj("CoinBoost");
        Add<CoinBoostScript>(coin);
        Add<Renderer>(coin);
        Add<Collider>(coin).isTrigger = true;

        var path = Obj("Waypoints");
        Add<WaypointsScript>(path);
        // The waypoints are children of "Waypoints" in index order. Because Load wakes objects
        // only after the builder returns, WaypointsScript.Awake finds every child when it fills
        // ListOfWaypoints.
        for (int i = 0; i < waypoints; i++)
        {
            // The points lie on a circle of radius 100 around (300, 1, 100), at angle a = 2πi/n.
            // Waypoint 0 is at (300, 1, 0), and on track "0" (n = 62) waypoint 31 is at a = π,
            // which is (300, 1, 200).
            double a = 2 * Math.PI * i / waypoints;
            Add<Collider>(Obj(i.ToString(), path, 300 + 100 * (float)Math.Sin(a), 1, 100 - 100 * (float)Math.Cos(a))).isTrigger = true;
        }
        Add<LineIntermediate1Script>(Obj("Intermediate1"));
        Add<Collider>(GameObject.Find("Intermediate1")).isTrigger = true;
        Add<LineIntermediate2Script>(Obj("Intermediate2"));
        Add<Collider>(GameObject.Find("Intermediate2")).isTrigger = true;

        var hud = Obj("GUITextures");
        Digits("RaceTimeDigits", hud);
        Digits("FastestLapTimeDigits", hud);
        Digits("EliminationTimerDigits", hud);
        var lights = Obj("StartingLightNumbers", hud);
        // Four starting-light GUITextures, named 0 to 3, all at the same place.
        for (int i = 0; i < 4; i++) Hud(i.ToString(), lights, 0.4f, 0.5f, 128, 128);
        foreach (var label in new[] { "CornerWarningSignLabel", "LapNumberLabel", "PositionLabel", "RaceOverLabel", "RaceTimeLabel", "FastestLapTimeLabel" })
            Hud(label, hud, 0, 0.8f, 128, 48);
        // Only these five HUD textures get a texture here. The others stay null, and the "screen"
        // command lists only GUITextures that have one.
        Hud("EliminationTimerLabel", hud, 0, 0.8f, 128, 48).texture = Blank("EliminationTimerLabel");
        Hud("ButtonBoost", hud, 0.85f, 0.25f, 100, 100).texture = Blank("ButtonBoost");
        Hud("ButtonBrake", hud, 0.03f, 0.01f, 100, 100).texture = Blank("ButtonBrake");
        Hud("ButtonGas", hud, 0.85f, 0.01f, 100, 100).texture = Blank("ButtonGas");
        Hud("ButtonWheel", hud, 0.05f, 0.3f, 200, 200).texture = Blank("ButtonWheel");
        Hud("ButtonWheelApuSquare", hud, 0.05f, 0.3f, 260, 200);

        // Four player cars, tagged Player and left inactive. Each BikeScript is linked to its
        // rider, to the car object and to the CarScript that drives it.
        lapTimes.ArrayOfPlayerCarGameObjects = Enumerable.Range(0, 4).Select(i =>
        {
            var car = Obj("Car" + i);
            car.tag = "Player";
            Add<Rigidbody>(car);
            Add<Collider>(car);
            var driving = Wheels(car, Add<CarScript>(car));
            var bike = Add<BikeScript>(car);
            bike.BikeGameObject = Rider(car);
            bike.CarForBikeGameObject = car;
            bike.CarForBike = driving;
            car.SetActive(false);
            return car;
        }).ToArray();

        lapTimes.ListOfCarAIGameObjects = Enumerable.Range(0, 4).Select(i =>
        {
            var car = Obj("CarAI" + i);
            car.tag = "CarAI";
            Add<Rigidbody>(car);
            Add<Collider>(car);
            var driving = Wheels(car, Add<CarAIScript>(car));
            driving.ThisCarAIObject = car;
            // The NavMeshAgent child carries both the agent and its script. The script and the
            // CarAIScript reference each other, and the script is also given the lap manager.
            var agent = Obj("NavMeshAgent", car);
            Add<Collider>(agent);
            driving.NavMeshAgentGameObject = agent;
            driving.NavMeshAgentForCarAI = Add<NavMeshAgent>(agent);
            driving.NavMeshAgentScript = Add<NavMeshAgentForCarAIScript>(agent);
            driving.NavMeshAgentScript.NavMesh = driving.NavMeshAgentForCarAI;
            driving.NavMeshAgentScript.CarAIScript = driving;
            driving.NavMeshAgentScript.LapTimeManager = lapTimes;
            // The agent object is deactivated on its own as well as through its car, so activating
            // the car alone leaves the agent inactive.
            agent.SetActive(false);
            var bike = Add<BikeAIScript>(car);
            bike.BikeGameObject = Rider(car);
            bike.CarForBikeGameObject = car;
            bike.CarForBike = driving;
            car.SetActive(false);
            return car;
        }).ToList();
    }
}
