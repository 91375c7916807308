// Stand-in for Unity's immediate-mode GUI (IMGUI): nothing is rendered; what each frame draws is kept
// for the host to print, and a button answers a click that the host gave by its label.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle();
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    public static class GUI
    {
        public class Drawn
        {
            public string kind, text;
            public bool enabled;
            public float alpha;
        }

        public static Color color = new Color(1, 1, 1, 1);
        public static bool enabled = true;
        internal static string click;
        internal static List<Drawn> drawing = new List<Drawn>();
        public static List<Drawn> lastFrame { get; internal set; } = new List<Drawn>();

        static void Draw(string kind, string text) => drawing.Add(new Drawn { kind = kind, text = text, enabled = enabled, alpha = color.a });

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Draw("button", text);
            if (!enabled || click != text) return false;
            click = null;
            return true;
        }

        public static void Box(Rect position, string text, GUIStyle style) => Draw("box", text);
        public static void Label(Rect position, string text, GUIStyle style) => Draw("label", text);
        public static void DrawTexture(Rect position, Texture image) => Draw("texture", image?.name);
    }

    public static class GUIUtility
    {
        // Only turns what is rendered, and nothing is.
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }
}
