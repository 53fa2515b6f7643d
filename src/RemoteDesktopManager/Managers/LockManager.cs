/*
 * While hooked, hides the main window when the session locks and shows it again on unlock, both on
 * the UI thread. Other session switch reasons are ignored.
 */
using Microsoft.Win32;

namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class LockManager
    {
        public static void Hook() => SystemEvents.SessionSwitch += SessionSwitch;

        public static void Unhook() => SystemEvents.SessionSwitch -= SessionSwitch;

        private static void SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            if (e.Reason == SessionSwitchReason.SessionLock || e.Reason == SessionSwitchReason.SessionUnlock)
                UIManager.BeginInvoke(form => form.Visible = e.Reason == SessionSwitchReason.SessionUnlock);
        }
    }
}
