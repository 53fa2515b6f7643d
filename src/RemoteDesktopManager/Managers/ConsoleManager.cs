/*
 * Handles command-line switches. ApplyRestartTask starts a new copy of the entry assembly with
 * /restart when this process got /restarttask. ProcessArguments accepts only /restart.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class ConsoleManager
    {
        public static bool RestartSwitchFound { get; private set; }

        public static bool ApplyRestartTask()
        {
            // GetCommandLineArgs also holds the program path, and the match ignores case.
            if (!Environment.GetCommandLineArgs().Contains("/restarttask", StringComparer.OrdinalIgnoreCase))
                return false;

            Process.Start(Assembly.GetEntryAssembly().Location, "/restart");
            return true;
        }

        public static int? ProcessArguments(string[] args)
        {
            // Case is ignored, so for {"/Restart", "/bogus"} the first mismatch is /bogus, which
            // is printed to standard error with result 1.
            var unknown = args.FirstOrDefault(arg => !string.Equals(arg, "/restart", StringComparison.OrdinalIgnoreCase));
            if (unknown != null)
            {
                Console.Error.WriteLine("Unknown argument: " + unknown);
                return 1;
            }

            // Every argument left is /restart, so any argument at all means the switch was given.
            RestartSwitchFound = args.Length > 0;
            return null;
        }
    }
}
