/*
 * Sets process DPI awareness through shcore.dll, only on Windows NT platforms: 1 asks for system
 * awareness and 0 for none. On Unix, Mono reports another platform, so nothing is called.
 */
using System;
using System.Runtime.InteropServices;

namespace Daldevel.Utils
{
    public static class SystemUtils
    {
        public static void SetDPIAware(bool aware)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SetProcessDpiAwareness(aware ? 1 : 0);
        }

        [DllImport("shcore.dll")]
        private static extern int SetProcessDpiAwareness(int value);
    }
}
