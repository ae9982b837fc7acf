// Stand-in for the Android plug-in's logger (SA.Android.Utilities) and its namespaces that src only imports.
using System;

namespace SA.Android.Utilities
{
    public static class AN_Logger
    {
        // The plug-in's log goes to standard error, apart from the host's command output.
        public static void Log(object message)
        {
            Console.Error.WriteLine("AN: " + message);
        }
    }
}

namespace SA.Android.Templates
{
}

namespace SA.Android.GMS.Snapshots
{
}
