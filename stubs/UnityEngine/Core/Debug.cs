// Stand-in for Unity's Debug and Application (UnityEngine); plain C#, no engine.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message);

        /// <summary>
        /// The context is ignored, unlike Unity, which uses it to point at the object in the
        /// Console.
        /// </summary>
        public static void Log(object message, Object context) => Write(LogType.Log, message);

        public static void LogError(object message) => Write(LogType.Error, message);

        public static void LogError(object message, Object context) => Write(LogType.Error, message);

        // One line on Console.Out (unless Engine.Echo is off), and the logMessageReceived event.
        internal static void Write(LogType type, object message, string stackTrace = "")
        {
            var text = message?.ToString() ?? "Null";
            if (Engine.Echo)
            {
                var prefix = type == LogType.Warning ? "Warning: " : type == LogType.Log ? "" : "Error: ";
                Console.Out.WriteLine(prefix + text);
            }
            Application.Raise(text, stackTrace, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static bool isPlaying => true;

        // PERSISTENT_DATA_PATH if set, else LocalApplicationData/Game; the folder is created.
        public static string persistentDataPath
        {
            get
            {
                // Unity builds this path from the project's company and product names, not from an
                // environment variable.
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        internal static void Raise(string condition, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(condition, stackTrace, type);
    }
}
