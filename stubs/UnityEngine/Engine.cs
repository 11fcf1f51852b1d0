// Stands in for the Unity engine: time, input, screen, application and immediate-mode GUI.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 s here, while Unity measures the real length of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get { return Host.frame * deltaTime; } }
        public static float timeSinceLevelLoad { get { return (Host.frame - Host.loadFrame) * deltaTime; } }
    }

    public enum KeyCode
    {
        W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Space,
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Host.Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Host.Held.Contains(key) && !Host.heldBefore.Contains(key);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 × 600, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 600; } }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Host.levelToLoad = name;
        }

        public static void Quit()
        {
            Host.Quit = true;
        }
    }

    /// <summary>
    /// Editor-only drawing: nothing to do here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
            Host.Drawn.Add("label " + text + " " + position);
        }

        public static bool Button(Rect position, string text)
        {
            Host.Drawn.Add("button " + text + " " + position);
            // True when Host.click equals this text, not on a mouse press as in Unity.
            return Host.click == text;
        }
    }

    /// <summary>
    /// Areas and groups only lay out; labels and buttons are recorded without a Rect.
    /// </summary>
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void FlexibleSpace() { }

        public static void Label(string text)
        {
            Host.Drawn.Add("label " + text);
        }

        public static bool Button(string text)
        {
            Host.Drawn.Add("button " + text);
            return Host.click == text;
        }
    }
}
