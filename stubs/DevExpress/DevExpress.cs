// Stand-in for the DevExpress components the program calls.
namespace DevExpress.Utils.Taskbar.Core
{
    public static class TaskbarAssistantCore
    {
        public static void Initialize()
        {
        }
    }
}

namespace DevExpress.XtraEditors
{
    public static class WindowsFormsSettings
    {
        /// <summary>
        /// Empty in this stub; DevExpress's version makes the process DPI aware.
        /// </summary>
        public static void SetDPIAware()
        {
        }

        public static void SetPerMonitorDpiAware() => Utils.DPI.DpiAwarenessHelper.Default.PerMonitor = true;
    }
}

namespace DevExpress.Utils.DPI
{
    public class DpiAwarenessHelper
    {
        public static readonly DpiAwarenessHelper Default = new DpiAwarenessHelper();

        internal bool PerMonitor;

        public bool IsPerMonitor() => this.PerMonitor;
    }
}

namespace DevExpress.XtraBars
{
    public class BarAndDockingController
    {
        public static readonly BarAndDockingController Default = new BarAndDockingController();
    }
}
