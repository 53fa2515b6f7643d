/*
 * RunMain runs the application's Main on a long-running task. Once the main window has a handle,
 * it acts on the window, closes it through Invoke and returns Main's exit code. Other tests start
 * the executable as separate processes with mono, rewrite the executable's config file to pick the
 * DPI option, and read the error log. The mono and pkill commands and the XDG_CONFIG_HOME variable
 * tie these tests to a Unix system.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Daldevel.RemoteDesktopManager;
using Daldevel.RemoteDesktopManager.Managers;
using Xunit;

namespace Daldevel.Tests
{
    public class ProgramTests
    {
        private static readonly string Exe = typeof(Program).Assembly.Location;

        private static int RunMain(Action<Form> whileOpen, params string[] args)
        {
            // Cleared so the wait below cannot pick up a window left by an earlier run.
            UIManager.FrmMain = null;
            var main = Task.Factory.StartNew(() => Program.Main(args), TaskCreationOptions.LongRunning);
            // Stops spinning when Main ends with no window, as for a rejected argument, or when
            // the window has a handle, so Invoke can reach its thread.
            SpinWait.SpinUntil(() => main.IsCompleted || (UIManager.FrmMain != null && UIManager.FrmMain.IsHandleCreated));
            if (!main.IsCompleted)
            {
                whileOpen(UIManager.FrmMain);
                // Close runs on the window's own thread. Result then blocks until Main returns.
                UIManager.FrmMain.Invoke(new MethodInvoker(UIManager.FrmMain.Close));
            }

            return main.Result;
        }

        private static int Run(string fileName, string arguments)
        {
            var process = Process.Start(fileName, arguments);
            Assert.True(process.WaitForExit(10000));
            return process.ExitCode;
        }

        private static void SetDpiAwarness(string value) =>
            File.WriteAllText(Exe + ".config", "<configuration><appSettings><add key='DpiAwarness' value='" + value + "'/></appSettings></configuration>");

        [Fact]
        public void StartsWithEachDpiOptionAndEndsWithZeroWhenTheWindowCloses()
        {
            // Each enum name is written to the config and followed by a full start and stop. Only
            // DevExpressPerMonitorV2 should leave IsPerMonitorV2 true.
            foreach (var option in Enum.GetNames(typeof(DpiAwareness)))
            {
                SetDpiAwarness(option);
                string title = null;
                Assert.Equal(0, RunMain(form => title = form.Text));
                Assert.Equal("Remote Desktop Manager Free", title);
                Assert.Equal(option == "DevExpressPerMonitorV2", DpiManager.IsPerMonitorV2);
            }

            // Restores a valid option so later runs can start.
            SetDpiAwarness("Default");
        }

        [Fact]
        public void RejectsAnUnknownArgumentWithoutWindow()
        {
            var error = new StringWriter();
            Console.SetError(error);
            // /Restart matches in any case, so /bogus is the argument reported. whileOpen is null
            // because Main should end before any window appears.
            Assert.Equal(1, RunMain(null, "/Restart", "/bogus"));
            Assert.Contains("/bogus", error.ToString());
        }

        [Fact]
        public void ASecondCopyShowsTheRunningWindowAndARestartedCopyOpensItsOwn()
        {
            RunMain(form =>
                {
                    // X maps the window late and would show it again.
                    Thread.Sleep(1000);
                    form.Invoke(new MethodInvoker(form.Hide));
                    // A second copy must exit 0, and the hidden window must become visible again
                    // within five seconds.
                    Assert.Equal(0, Run("mono", Exe));
                    Assert.True(SpinWait.SpinUntil(() => form.Visible, 5000));
                    // This copy starts another with /restart. pkill exits 0 only if some process
                    // matched, so that /restart copy must still be running three seconds later.
                    // The $ requires /restart to end the command line.
                    Assert.Equal(0, Run("mono", Exe + " /restarttask"));
                    Thread.Sleep(3000);
                    Assert.Equal(0, Run("pkill", "-f \"RemoteDesktopManager.exe /restart$\""));
                });
        }

        [Fact]
        public void LogsAStartupError()
        {
            // GetTempFileName creates a file, so adding ".d" gives an unused folder path. On Mono,
            // the application data folder follows XDG_CONFIG_HOME, so the log lands under it.
            var appData = Path.GetTempFileName() + ".d";
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            SetDpiAwarness("Unknown");
            // The invalid option should make Main return -1 before any window opens. The logged
            // exception text holds the rejected name.
            Assert.Equal(-1, RunMain(null));
            SetDpiAwarness("Default");
            Assert.Contains("Unknown", File.ReadAllText(appData + "/Daldevel/RemoteDesktopManager/RemoteDesktopManager.log"));
        }
    }
}
