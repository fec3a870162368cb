// Stand-in for the Unity engine's static services: Application, Time (60 frames a second), Screen
// and SystemInfo (start settings), Input (taps and keys that the player feeds in) and Debug.
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int targetFrameRate;

        /// <summary>Loads the level at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }

        public static void Quit() { Engine.Quit(); }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get { return frameCount / 60f; } }
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 1136;
    }

    public static class SystemInfo
    {
        public static string operatingSystem = System.Runtime.InteropServices.RuntimeInformation.OSDescription;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static bool s_Down;
        internal static bool s_Up;
        internal static KeyCode s_Key;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
        public static bool GetKey(KeyCode key) { return key != KeyCode.None && s_Key == key; }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }
}
