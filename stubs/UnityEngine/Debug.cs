// Stands in for Unity's Debug: the console log (Log and LogWarning only with UNITY_LOG=1, errors always), on standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly bool s_verbose = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";

        static void write(string prefix, object message)
        {
            Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message)
        {
            if (s_verbose)
                write("[Log] ", message);
        }

        public static void LogWarning(object message)
        {
            if (s_verbose)
                write("[Warning] ", message);
        }

        public static void LogError(object message)
        {
            write("[Error] ", message);
        }

        public static void LogException(Exception exception)
        {
            write("[Exception] ", exception);
        }

        /// <summary>
        /// Draws nothing in this stub, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }
}
