/*
 * Runs an action asynchronously on the main window's thread and passes it the window. Calls made
 * before the window exists or has a handle are dropped.
 */
using System;
using System.Windows.Forms;
using Daldevel.RemoteDesktopManager.Forms;

namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class UIManager
    {
        public static FrmMain FrmMain { get; set; }

        public static void BeginInvoke(Action<Form> action)
        {
            if (FrmMain != null && FrmMain.IsHandleCreated)
                FrmMain.BeginInvoke(action, FrmMain);
        }
    }
}
