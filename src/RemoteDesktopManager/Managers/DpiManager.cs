/*
 * A settable, process-wide flag recording per-monitor V2 DPI mode.
 */
namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class DpiManager
    {
        public static bool IsPerMonitorV2 { get; set; }
    }
}
