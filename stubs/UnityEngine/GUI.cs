// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUIStyle), with the
// members the game calls. Nothing is drawn: each frame keeps the labels and buttons drawn, and a
// button answers true once when the player was told to click it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Bold }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle window = new GUIStyle();
    }

    public static class GUI
    {
        static List<string> drawing = new List<string>();
        static string click;

        public static GUISkin skin { get; } = new GUISkin();

        /// <summary>The labels, and the buttons in brackets, drawn in the last frame.</summary>
        public static List<string> Drawn { get; private set; } = new List<string>();

        /// <summary>The player clicks the button of this label, or of this first line, in the next frame.</summary>
        public static void Click(string label) { click = label; }

        internal static void BeginFrame() { drawing = new List<string>(); }

        internal static void EndFrame()
        {
            Drawn = drawing;
            click = null;
        }

        internal static void Reset()
        {
            drawing.Clear();
            Drawn.Clear();
            click = null;
        }

        public static bool Button(Rect position, string text)
        {
            drawing.Add("[" + text.Replace("\n", " ") + "]");
            if (click == null || (text != click && text.Split('\n')[0] != click))
                return false;
            click = null;
            return true;
        }

        public static void Label(Rect position, string text, GUIStyle style) { drawing.Add(text); }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void EndArea() { }
        public static void Label(string text) { GUI.Label(new Rect(), text, null); }
        public static bool Button(string text) { return GUI.Button(new Rect(), text); }
    }
}
