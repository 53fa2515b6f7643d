/*
 * Reads the DpiAwarness app setting from the executable's config file and parses it into a
 * DpiAwareness value on every access.
 */
using System;
using System.Configuration;

namespace Daldevel.RemoteDesktopManager.Managers
{
    public enum DpiAwareness
    {
        Default,
        DevExpress,
        Disabled,
        DevExpressPerMonitorV2
    }

    public static class OptionManager
    {
        public const bool DpiAwareDefaultValue = true;

        /// <summary>
        /// A missing key throws NullReferenceException, and a name outside the enum throws
        /// ArgumentException. The parse is case-sensitive.
        /// </summary>
        public static DpiAwareness DpiAwarness => (DpiAwareness)Enum.Parse(
            typeof(DpiAwareness),
            ConfigurationManager.OpenExeConfiguration(typeof(OptionManager).Assembly.Location).AppSettings.Settings["DpiAwarness"].Value);
    }
}
