// Stands in for Unity's Time: frame time on the real clock.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        const float MaximumDeltaTime = 1f / 3f;
        static Stopwatch s_clock = Stopwatch.StartNew();
        static float s_lastReal;
        static float s_time;
        static float s_deltaTime;
        static int s_frameCount;

        public static float time { get { return s_time; } }

        public static float deltaTime { get { return s_deltaTime; } }

        public static int frameCount { get { return s_frameCount; } }

        public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }

        internal static void advance()
        {
            float now = realtimeSinceStartup;
            s_deltaTime = Math.Min(now - s_lastReal, MaximumDeltaTime);
            s_lastReal = now;
            s_time += s_deltaTime;
            s_frameCount++;
        }

        internal static void reset()
        {
            // Restarting the clock sends realtimeSinceStartup back to zero, which Unity's never
            // does while the player runs.
            s_clock = Stopwatch.StartNew();
            s_lastReal = 0f;
            s_time = 0f;
            s_deltaTime = 0f;
            s_frameCount = 0;
        }
    }
}
