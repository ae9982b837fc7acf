// Stand-in for the Unity engine (UnityEngine): Debug, the console log (stderr; Log only when TAXI_DEBUG is set).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly bool verbose = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TAXI_DEBUG"));

        public static void Log(object message)
        {
            if (verbose)
            {
                Console.Error.WriteLine(message);
            }
        }

        public static void LogWarning(object message)
        {
            if (verbose)
            {
                Console.Error.WriteLine("Warning: " + message);
            }
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        /// <summary>Writes "Type: message" and the game's stack frames (the stand-in's reflection frames left out).</summary>
        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception.GetType().Name + ": " + exception.Message);
            foreach (string line in (exception.StackTrace ?? string.Empty).Split('\n'))
            {
                if (line.Trim().Length > 0 && !line.Contains("System.Reflection.") && !line.Contains("System.RuntimeMethodHandle"))
                {
                    Console.Error.WriteLine(line.TrimEnd());
                }
            }
        }
    }
}
