/*
 * Startup steps for the Windows Forms application. Phase one sets visual styles and text rendering
 * and returns null. Phase two builds the main window and stores it in UIManager. OpenOtherInstance
 * asks a running copy to show its window.
 */
using System.Windows.Forms;
using Daldevel.RemoteDesktopManager.Forms;

namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class ApplicationManager
    {
        // No component here takes a licence at run time.
        public static void ApplyThirdPartyLicenses()
        {
        }

        public static int? InitializePhaseOne(string[] args)
        {
            Application.EnableVisualStyles();
            // SetCompatibleTextRenderingDefault throws once any window exists, so phase one must
            // run before phase two.
            Application.SetCompatibleTextRenderingDefault(false);
            return null;
        }

        public static void InitializePhaseTwo(string[] args) => UIManager.FrmMain = new FrmMain();

        public static int OpenOtherInstance()
        {
            InstanceManager.Ask(true);
            return 0;
        }
    }
}
