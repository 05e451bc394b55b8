// Stand-in for the Unity engine's Time, Debug, Application and coroutine yield types (UnityEngine), for running the game's scripts without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, fixedTimeD, unscaledTimeD;
        internal static float delta, unscaledDelta;
        internal static bool inFixed;

        // Scaled game time; inside FixedUpdate it is the fixed step's time, as in Unity.
        public static float time => (float)(inFixed ? fixedTimeD : timeD);
        public static float deltaTime => inFixed ? fixedDeltaTime : delta;
        public static float unscaledDeltaTime => unscaledDelta;
        public static float unscaledTime => (float)unscaledTimeD;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            timeD = fixedTimeD = unscaledTimeD = 0;
            delta = unscaledDelta = 0f;
            inFixed = false;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }

    // One line each on standard output, prefixed with the frame's game time.
    public static class Debug
    {
        public static void Log(object message) => Write(message);

        public static void LogWarning(object message) => Write(message);

        public static void LogError(object message) => Write(message);

        // "Type: message" then the game's stack lines (the engine's own reflection frames left out).
        public static void LogException(Exception exception)
        {
            var lines = new List<string> { exception.GetType().Name + ": " + exception.Message };
            foreach (string line in (exception.StackTrace ?? "").Split('\n'))
            {
                if (line.Trim().Length > 0 && !line.Contains("System.Reflection.") && !line.Contains("InvokeStub_") && !line.Contains("UnityEngine.Engine."))
                {
                    lines.Add(line.TrimEnd());
                }
            }
            Write(string.Join("\n", lines));
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true)
        {
        }

        static void Write(object message)
        {
            Console.WriteLine("[" + ((float)Time.timeD).ToString("0.00", CultureInfo.InvariantCulture) + "] " + (message ?? "Null"));
        }
    }

    public static class Application
    {
        public static bool isPlaying => !EngineHost.editMode;

        public static void Quit() => EngineHost.quitRequested = true;
    }

    public class YieldInstruction
    {
    }

    // Resumes once this many seconds of scaled time have passed.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
        internal Coroutine parent;

        internal Coroutine()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
