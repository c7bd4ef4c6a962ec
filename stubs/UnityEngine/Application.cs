// Plain stand-in for the Unity engine (which can't run here): Time (a fixed 1/60 s frame), Application,
// the platform, Screen, SystemInfo, Debug (lines on stdout), Resources (from the host's prefab builders)
// and a seeded Random.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal const double FrameSeconds = 1.0 / 60.0;
        internal static double s_Time;
        static float s_TimeScale = 1f;

        public static int frameCount { get; private set; }
        public static float deltaTime { get; private set; } = (float)FrameSeconds;
        public static float unscaledDeltaTime { get; private set; } = (float)FrameSeconds;
        public static float time { get { return (float)s_Time; } }
        /// <summary>
        /// The setter is accepted but has no effect, because Engine.Step runs FixedUpdate exactly
        /// once per frame. Unity runs FixedUpdate as many times per frame as fixed steps of this
        /// length fit into the elapsed time.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = (float)FrameSeconds;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame()
        {
            frameCount++;
            double scaled = FrameSeconds * s_TimeScale;
            deltaTime = (float)scaled;
            unscaledDeltaTime = (float)FrameSeconds;
            s_Time += scaled;
        }

        internal static void Reset()
        {
            frameCount = 0;
            s_Time = 0;
            s_TimeScale = 1f;
            deltaTime = (float)FrameSeconds;
            unscaledDeltaTime = (float)FrameSeconds;
            fixedDeltaTime = (float)FrameSeconds;
        }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// Has no effect here, since every frame lasts exactly FrameSeconds. In Unity this value
        /// sets the frame rate the player tries to reach.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The folder in GAME_DATA_DIR when set, else ./save (created on every read).</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                dir = string.IsNullOrEmpty(dir) ? Path.GetFullPath("save") : Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        /// <summary>Writes a blank PNG of the screen's size (relative names go under persistentDataPath, as on a phone).</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllBytes(path, Png.Blank(Screen.width, Screen.height));
            Console.WriteLine("Screenshot: " + path);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;

        internal static void Reset()
        {
            width = 720;
            height = 1280;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "standin-device"; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(Format(message)); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + Format(message)); }

        public static void LogError(object message)
        {
            string line = "Error: " + Format(message);
            Console.WriteLine(line);
            Engine.RecordError(line);
        }

        public static void LogException(Exception exception) { Engine.ReportException(exception); }

        /// <summary>
        /// Does nothing here, whereas Unity pauses the Editor at this call.
        /// </summary>
        public static void Break() { }

        internal static string Format(object message)
        {
            if (message == null)
                return "Null";
            IFormattable f = message as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString();
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadResource(path); }

        public static T Load<T>(string path) where T : Object { return Engine.LoadResource(path) as T; }
    }

    public static class Random
    {
        static System.Random s_Rng = new System.Random(0);

        public static void InitState(int seed) { s_Rng = new System.Random(seed); }

        /// <summary>A number in [0, 1], both ends included.</summary>
        public static float value { get { return (float)(s_Rng.Next() / (double)(int.MaxValue - 1)); } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>min included, max excluded (min when they are equal).</summary>
        public static int Range(int min, int max)
        {
            if (min < max)
                return min + s_Rng.Next(max - min);
            if (min > max)
                return min - s_Rng.Next(min - max);
            return min;
        }

        public static Quaternion rotation
        {
            get
            {
                double u1 = s_Rng.NextDouble(), u2 = s_Rng.NextDouble() * 2 * Math.PI, u3 = s_Rng.NextDouble() * 2 * Math.PI;
                double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }
    }
}
