// The Unity player's part: loads levels, runs the scripts' messages, frames and coroutines as Unity
// does, and reads the commands a player would give (clicks, touches, tilt, axes, waiting).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Player
{
    /// <summary>
    /// Each Frame advances time by this much times Time.timeScale, which gives 30 frames per second
    /// of game time at scale 1.
    /// </summary>
    public const float FrameSeconds = 1f / 30f;
    public string Level { get; private set; }
    public bool Quit { get; private set; }
    /// <summary>
    /// Each printed line is also passed here; Program sets it to Console.WriteLine.
    /// </summary>
    public Action<string> Echo = delegate { };

    /// <summary>
    /// Holds all output. Load and Run return only the part appended since they were called.
    /// </summary>
    readonly StringBuilder printed = new StringBuilder();
    readonly List<Routine> routines = new List<Routine>();
    /// <summary>
    /// An error is printed only the first time its type, script, message and text occur.
    /// </summary>
    readonly HashSet<string> errors = new HashSet<string>();
    /// <summary>
    /// True while a level builder runs, so objects activated during the build are not woken one by
    /// one. Load wakes them afterwards.
    /// </summary>
    bool building;
    /// <summary>
    /// Counts frames, so a coroutine stepped in this frame is not stepped again in the same frame.
    /// </summary>
    int frame;

    /// <summary>
    /// Frame is the frame of the routine's last step, and Until is the game time at which it may
    /// resume.
    /// </summary>
    class Routine { public MonoBehaviour Owner; public IEnumerator Body; public int Frame; public float Until; }

    // A new run of the game. PlayerPrefs are the saved game: they stay unless newSave is set.
    public Player(RuntimePlatform platform = RuntimePlatform.Android, bool newSave = true)
    {
        // Every object is destroyed, including those kept across loads, so each Player starts from
        // an empty scene.
        foreach (var o in EngineHost.Objects.ToList()) UnityEngine.Object.DestroyNow(o);
        ResetStatics(typeof(MainScript).Assembly);
        if (newSave) PlayerPrefs.DeleteAll();
        Time.timeScale = 1; Time.time = 0; Time.timeSinceLevelLoad = 0; Time.deltaTime = FrameSeconds;
        Input.Axes.Clear(); Input.acceleration = Vector3.zero; Input.touches = new Touch[0];
        Application.platform = platform; Application.LevelRequested = null; Application.QuitRequested = false;
        AdMobAndroid.InterstitialRequested = false;
        AudioListener.pause = false;
        AndroidPhone.SimCountryIso = ""; AndroidPhone.NetworkCountryIso = ""; AndroidPhone.PhoneType = 0; AndroidPhone.TimeZoneId = TimeZoneInfo.Local.Id;
        // A fixed seed makes random values repeat from one run to the next.
        UnityEngine.Random.seed = 1;
        EngineHost.ToDestroy.Clear();
        EngineHost.Log = Print;
        // Activation outside a build wakes the object at once; inside a build, Load wakes it
        // afterwards.
        EngineHost.Activated = go => { if (!building) Wake(go); };
        EngineHost.Deactivated = go => Send(Behaviours(go), "OnDisable");
        // A started coroutine runs to its first yield at once, inside the StartCoroutine call.
        EngineHost.CoroutineStarted = (owner, body) => Step(new Routine { Owner = owner, Body = body });
    }

    // A process starts with the game's static fields as their initializers leave them.
    static Dictionary<FieldInfo, object> initialStatics;
    static void ResetStatics(Assembly game)
    {
        // On the first call this stores every static field that is neither const nor readonly, for
        // each type of the game assembly that is not an open generic. Later calls restore those
        // values.
        initialStatics ??= game.GetTypes().Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (var (f, value) in initialStatics)
            f.SetValue(null, value is IList list ? Activator.CreateInstance(list.GetType(), list) : value);
    }

    public string Start() => Load("Main");

    public string Load(string name)
    {
        int from = printed.Length;
        // Objects marked KeptOnLoad survive the load, as objects kept with DontDestroyOnLoad do in
        // Unity.
        foreach (var o in EngineHost.Objects.Where(o => !o.KeptOnLoad).ToList()) UnityEngine.Object.DestroyNow(o);
        // Drops routines whose owner no longer exists after the destruction above.
        routines.RemoveAll(r => !r.Owner);
        // Cleared so that the Frame that requested this load does not load the level again.
        Application.LevelRequested = null;
        Time.timeSinceLevelLoad = 0;
        Level = name;
        if (!Levels.All.TryGetValue(name, out var build)) Print("level " + name + " is not built");
        else
        {
            Print("level loaded: " + name);
            building = true;
            var before = EngineHost.Objects.ToList();
            build();
            building = false;
            // Only new root objects are woken, and only if active. Wake walks down to their
            // children.
            foreach (var go in EngineHost.Objects.Except(before).Where(g => g.transform.parent == null).ToList())
                if (go.activeInHierarchy) Wake(go);
        }
        return printed.ToString(from, printed.Length - from);
    }

    // Awake and OnEnable of each active behaviour on the object and below it.
    void Wake(GameObject go)
    {
        foreach (var b in Behaviours(go))
        {
            // A behaviour on an inactive child is skipped, and it gets no Awake until it is
            // activated.
            if (!b.gameObject.activeInHierarchy) continue;
            if (!b.Awoken) { b.Awoken = true; Send(b, "Awake"); }
            // Checked again because Awake may deactivate the object, and then OnEnable must not be
            // sent.
            if (b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }
    }

    static IEnumerable<MonoBehaviour> Behaviours(GameObject go) =>
        go.Components.OfType<MonoBehaviour>().ToList().Concat(go.transform.Cast<Transform>().SelectMany(c => Behaviours(c.gameObject)));

    static IEnumerable<MonoBehaviour> Live() =>
        EngineHost.Objects.ToList().SelectMany(o => o.Components.OfType<MonoBehaviour>().ToList());

    void Send(IEnumerable<MonoBehaviour> behaviours, string message, params object[] args)
    {
        foreach (var b in behaviours.ToList()) Send(b, message, args);
    }

    void Send(MonoBehaviour b, string message, params object[] args)
    {
        // Looks up the method by name and by the exact argument types, public or private. A
        // behaviour without it is left alone, as with Unity's messages.
        var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
            args.Select(a => a.GetType()).ToArray(), null);
        if (m == null) return;
        try { m.Invoke(b, args); }
        catch (TargetInvocationException e)
        {
            var error = e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + message + ": " + e.InnerException.Message;
            // A failing message does not stop the frame: the error is printed once, and the other
            // behaviours still get their messages.
            if (errors.Add(error)) Print("error: " + error + "\n" + e.InnerException.StackTrace);
        }
    }

    // Runs a coroutine to its next yield and keeps it while it has more to do.
    void Step(Routine r)
    {
        // The routine is removed first and added again only if it yields once more. A finished
        // routine, or one that throws, simply drops out.
        routines.Remove(r);
        bool more;
        try { more = r.Body.MoveNext(); }
        catch (Exception e) { Print("error: " + e.GetType().Name + " in a coroutine: " + e.Message); return; }
        if (!more) return;
        r.Frame = frame;
        // A WaitForSeconds sets the resume time ahead. A routine yielding WaitForSeconds(1) at
        // time 2.0 resumes in the first frame where Time.time is at least 2.9999. Any other
        // yielded value resumes on the next frame.
        r.Until = r.Body.Current is WaitForSeconds w ? Time.time + w.Seconds : Time.time;
        routines.Add(r);
    }

    bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

    public void Frame()
    {
        frame++;
        // With timeScale 0, deltaTime is 0 and time stands still. Routines waiting on seconds then
        // never resume, but those yielding anything else still step once per frame.
        Time.deltaTime = FrameSeconds * Time.timeScale;
        Time.time += Time.deltaTime;
        Time.timeSinceLevelLoad += Time.deltaTime;
        // Behaviours that are awake and running get Start in the frame after they woke, before
        // their first FixedUpdate and Update.
        foreach (var b in Live().Where(b => Runs(b) && b.Awoken && !b.Started)) { b.Started = true; Send(b, "Start"); }
        // Exactly one FixedUpdate runs per frame, and every behaviour gets it before any behaviour
        // gets Update.
        foreach (var message in new[] { "FixedUpdate", "Update" })
            foreach (var b in Live().Where(b => Runs(b) && b.Started)) Send(b, message);
        foreach (var r in routines.ToList())
            if (!r.Owner || !r.Owner.gameObject.activeInHierarchy) routines.Remove(r);
            else if (r.Frame < frame && r.Until <= Time.time + 1e-4f) Step(r);
        foreach (var b in Live().Where(b => Runs(b) && b.Started)) Send(b, "LateUpdate");
        // Cleared before OnGUI, so Drawn holds only what this frame drew.
        GUI.Drawn.Clear();
        foreach (var b in Live().Where(b => Runs(b) && b.Started)) Send(b, "OnGUI");
        // Objects destroyed during the frame go at its end, so scripts still see them until then.
        foreach (var o in EngineHost.ToDestroy.ToList()) UnityEngine.Object.DestroyNow(o);
        EngineHost.ToDestroy.Clear();
        // A level requested during the frame loads after every message of that frame has run.
        if (Application.LevelRequested != null) Load(Application.LevelRequested);
        Quit |= Application.QuitRequested;
    }

    void Print(string line) { printed.AppendLine(line); Echo(line); }

    /// <summary>
    /// The invariant culture reads "0.5" the same way whatever this machine's locale is.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Joins the names from the root down, as in GUITextures/StartingLightNumbers/0.
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    static GameObject FindAny(string name) =>
        GameObject.Find(name) ?? EngineHost.Objects.FirstOrDefault(o => o.name == name || PathOf(o.transform) == name);

    // One command a line; returns what it printed.
    public string Run(string line)
    {
        int from = printed.Length;
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        switch (w[0])
        {
            case "click":
                // The command gives fractions of the screen. GUI coordinates start at the top
                // left, so "click 0.5 0.1" is near the top of the screen. A button that takes the
                // click sets GUI.Click back to null.
                GUI.Click = new Vector2(F(w[1]) * Screen.width, F(w[2]) * Screen.height);
                Frame();
                if (GUI.Click == null) break;
                GUI.Click = null;
                Print("nothing to click there");
                break;
            case "wait":
                float seconds = F(w[1]), start = Time.time;
                // Loops at most seconds × 600 frames and stops early on Quit. At scale 1, "wait 2"
                // runs 60 frames; at scale 0.5 it runs 120. At scale 0 the loop counts seconds ×
                // 30 frames instead of game time.
                for (int i = 0; i < seconds * 30 * 20 && !Quit; i++)
                {
                    if (Time.timeScale > 0 ? Time.time - start >= seconds - 1e-4f : i >= seconds * 30) break;
                    Frame();
                }
                break;
            case "touch":
                // Touch positions are measured from the bottom, so the y fraction is flipped:
                // "touch 0.5 0.2" puts the finger at 0.8 of Screen.height.
                Input.touches = new[] { new Touch { position = new Vector2(F(w[1]) * Screen.width, (1 - F(w[2])) * Screen.height) } };
                Print("finger on " + Input.touches[0].position);
                break;
            case "release":
                Input.touches = new Touch[0];
                Print("finger lifted");
                break;
            case "axis":
                Input.Axes[w[1]] = F(w[2]);
                Print("axis " + w[1] + " " + w[2]);
                break;
            case "tilt":
                Input.acceleration = new Vector3(F(w[1]), 0, 0);
                Print("tilt " + w[1]);
                break;
            case "trigger":
                GameObject a = FindAny(w[1]), b = FindAny(w[2]);
                if (a == null || b == null) { Print("no object " + (a == null ? w[1] : w[2])); break; }
                if (a.collider == null || b.collider == null) { Print("no collider on " + (a.collider == null ? w[1] : w[2])); break; }
                Print(w[1] + " enters " + w[2]);
                // Each side gets the other's collider, and only behaviours on the two objects
                // themselves are told, not those on their children.
                Send(Behaviours(b).Where(x => x.gameObject == b), "OnTriggerEnter", a.collider);
                Send(Behaviours(a).Where(x => x.gameObject == a), "OnTriggerEnter", b.collider);
                break;
            case "screen":
                // Runs a frame first, so Drawn holds a fresh OnGUI.
                Frame();
                foreach (var d in GUI.Drawn) Print(d);
                foreach (var o in EngineHost.Objects.Where(o => o.activeInHierarchy))
                    foreach (var t in o.Components.OfType<GUITexture>().Where(t => t.enabled && t.texture))
                        Print("guitexture " + PathOf(o.transform) + " " + t.texture.name);
                break;
            case "inspect":
                // The name is the rest of the line, so names with spaces such as "Main Camera"
                // work.
                string name = line.Trim().Substring(w[0].Length).Trim();
                var go = FindAny(name);
                if (go == null) { Print("no object " + name); break; }
                Print(PathOf(go.transform) + " at " + go.transform.position + " rotation " + go.transform.eulerAngles + (go.activeInHierarchy ? "" : " inactive"));
                foreach (var c in go.Components)
                    foreach (var m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name != "name"))
                    {
                        var value = m is FieldInfo f ? f.GetValue(c) : m is PropertyInfo p && p.CanRead && p.GetIndexParameters().Length == 0 ? p.GetValue(c) : null;
                        // Only strings, enums, Vector3 values and primitive values are printed;
                        // other members are skipped.
                        if (value is string || value is Enum || value is Vector3 || value != null && value.GetType().IsPrimitive)
                            Print("  " + c.GetType().Name + "." + m.Name + " = " + Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                break;
            case "prefs":
                // Ordinal order keeps the listing the same on every machine.
                foreach (var kv in PlayerPrefs.Values.OrderBy(kv => kv.Key, StringComparer.Ordinal))
                    Print(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
                break;
            case "quit":
                Quit = true;
                break;
            default:
                Print("unknown command: " + line);
                break;
        }
        return printed.ToString(from, printed.Length - from);
    }
}
