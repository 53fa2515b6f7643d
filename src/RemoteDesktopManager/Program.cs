/*
 * Starts the Windows Forms application. It names the UI thread, applies licensing and DPI
 * settings, then runs two initialization phases around command-line handling and a single-instance
 * check before showing the main form. Phase one, the command-line handling or another running
 * instance can each end startup early with their own exit code. Returns from the try, including
 * errors, pass through the finally block that unhooks the managers.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils.Taskbar.Core;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Daldevel.RemoteDesktopManager.Forms;
using Daldevel.RemoteDesktopManager.Managers;
using DevExpress.Utils.DPI;
using Daldevel.Utils;

namespace Daldevel.RemoteDesktopManager
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // Done first so the thread carries ThreadManager.UIThreadName before any other startup
            // step runs.
            Thread.CurrentThread.Name = ThreadManager.UIThreadName;
            
            try
            {
                RegistrationManager.IsFreeEdition = true;
                
                ApplicationManager.ApplyThirdPartyLicenses();

                // If a restart task is applied, the process exits at once with code 0; nothing has
                // been hooked yet at this point.
                if(ConsoleManager.ApplyRestartTask())
                    Environment.Exit(0);
                
                // DPI mode is chosen before any form or DevExpress component is created.
                ApplyDpiAwarness();
                PreLoadDevExpressComponents();

                TaskbarAssistantCore.Initialize();

                var result = ApplicationManager.InitializePhaseOne(args);

                // A value from phase one ends startup with that code before command-line handling.
                if (result.HasValue)
                    return result.Value;

                var cliResult = ConsoleManager.ProcessArguments(args);

                // Hooked before the command-line return, so the finally block's Unhook calls pair
                // with them on that path too.
                LockManager.Hook();
                SystemEventsManager.Hook();

                if (cliResult.HasValue)
                {
                    return cliResult.Value ;
                }

                // CheckInstance returning false means another instance was found; unless a restart
                // was requested, control passes to it and its result is returned.
                var clientConnectionFound = !InstanceManager.CheckInstance(true);

                if (!ConsoleManager.RestartSwitchFound && clientConnectionFound)
                    return ApplicationManager.OpenOtherInstance();

                ApplicationManager.InitializePhaseTwo(args);
                
                if (UIManager.FrmMain != null)
                {
                    // Blocks until the main form closes, after which 0 is returned.
                    Application.Run(UIManager.FrmMain.ToForm());
                }
                else
                {
                    LogManager.LogError("Unable to create the main form");
                }

            }
            catch (Exception ex)
            {
                // The dialog appears only when LogError returns false.
                if (!LogManager.LogError(ex))
                    FrmErrorMessage.ShowErrorMessage(ex, FrmErrorMessage.DefaultTitle);
                return -1;
            }
            finally
            {
                ShortcutManager.Unhook();
                LockManager.Unhook();
                SystemEventsManager.Unhook();
            }

            return 0;
        }

        private static void ApplyDpiAwarness()
        {
            switch (OptionManager.DpiAwarness)
            {
                case DpiAwareness.Default:
                    
                    SystemUtils.SetDPIAware(OptionManager.DpiAwareDefaultValue);
                    break;
                case DpiAwareness.DevExpress:
                    WindowsFormsSettings.SetDPIAware();
                    break;
                case DpiAwareness.Disabled:
                    
                    SystemUtils.SetDPIAware(false);
                    break;
                case DpiAwareness.DevExpressPerMonitorV2:
                    WindowsFormsSettings.SetPerMonitorDpiAware();
                    break;
            }
          
            // An enum value matching no case leaves the DPI mode unchanged.
            DpiManager.IsPerMonitorV2 = DpiAwarenessHelper.Default.IsPerMonitor();
        }
        
        private static void PreLoadDevExpressComponents()
        {
            // Reading Default touches the DevExpress controller during startup; the value is
            // discarded.
            var _ = BarAndDockingController.Default;
        }
    }
}
