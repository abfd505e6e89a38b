// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI. Nothing is rendered: what OnGUI
// draws is recorded for the host, and GUI.Button answers the click the host gave for this frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public RectOffset padding = new RectOffset();
        public TextAnchor alignment;
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle window = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle();
    }

    public static class GUIUtility
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, where it rotates the GUI matrix, so later
        /// drawing is recorded unrotated.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static int depth;
        // Set by the host: the click of this frame, in GUI pixels from the top left; taken by the first button under it.
        public static Vector2? Click;
        public static readonly List<string> Drawn = new List<string>();
        static Vector2 offset;

        static Rect OnScreen(Rect r) => new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
        static string Name(Object o) => o == null ? "(none)" : o.name;

        public static void DrawTexture(Rect position, Texture image) => Drawn.Add("texture " + Name(image) + " " + OnScreen(position));
        /// <summary>
        /// scaleMode, alphaBlend and imageAspect are ignored, and the entry records the full rect
        /// as the simpler overload does.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => DrawTexture(position, image);
        public static void Box(Rect position, Texture image) => Drawn.Add("box " + Name(image) + " " + OnScreen(position));
        public static void Label(Rect position, string text, GUIStyle style) => Drawn.Add("label \"" + text.Replace("\n", "\\n") + "\" " + OnScreen(position));

        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text, style?.normal.background);
        public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, "", image ?? style?.normal.background);
        static bool Button(Rect position, string text, Texture look)
        {
            var r = OnScreen(position);
            Drawn.Add("button " + (text != "" ? "\"" + text + "\"" : Name(look)) + " " + r);
            if (Click == null || !r.Contains(Click.Value)) return false;
            Click = null;
            return true;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Drawn.Add("window " + id + " " + clientRect);
            offset = new Vector2(clientRect.x, clientRect.y);
            try { func(id); }
            finally { offset = new Vector2(0, 0); }
            return clientRect;
        }
    }
}
