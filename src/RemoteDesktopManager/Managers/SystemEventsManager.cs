/*
 * While hooked, closes the main window on the UI thread when Windows reports that the user is
 * logging off or shutting down.
 */
using Microsoft.Win32;

namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class SystemEventsManager
    {
        public static void Hook() => SystemEvents.SessionEnding += SessionEnding;

        public static void Unhook() => SystemEvents.SessionEnding -= SessionEnding;

        private static void SessionEnding(object sender, SessionEndingEventArgs e) => UIManager.BeginInvoke(form => form.Close());
    }
}
