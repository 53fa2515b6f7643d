/*
 * Keeps one running copy per user through a named pipe whose name contains the user name.
 * CheckInstance first connects as a client. If a copy answers, it returns false so the caller can
 * stop. Otherwise, when listening is requested, this process creates the pipe server and starts a
 * background thread that accepts one connection at a time. Each client writes a single byte, and a
 * 1 makes the running copy show, restore and activate its main window on the UI thread through
 * UIManager.
 */
using System;
using System.IO.Pipes;
using System.Threading;
using System.Windows.Forms;

namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class InstanceManager
    {
        private static readonly string PipeName = "Daldevel.RemoteDesktopManager." + Environment.UserName;
        private static NamedPipeServerStream server;

        public static bool CheckInstance(bool listen)
        {
            // This copy is the running one.
            if (server != null)
                return true;

            // Ask(false) sends 0, which the listener ignores, so probing for another copy does not
            // bring its window forward.
            if (Ask(false))
                return false;

            if (listen)
            {
                server = new NamedPipeServerStream(PipeName, PipeDirection.In);
                new Thread(Listen) { IsBackground = true }.Start();
            }

            return true;
        }

        public static bool Ask(bool showWindow)
        {
            using (var client = new NamedPipeClientStream(".", PipeName, PipeDirection.Out))
            {
                try
                {
                    // Waits at most 500 ms. A timeout or an I/O failure is caught below and gives
                    // false.
                    client.Connect(500);
                    client.WriteByte(Convert.ToByte(showWindow));
                    return true;
                }
                catch (SystemException)
                {
                    return false;
                }
            }
        }

        private static void Listen()
        {
            while (true)
            {
                server.WaitForConnection();
                try
                {
                    if (server.ReadByte() == 1)
                        UIManager.BeginInvoke(ShowWindow);
                }
                catch (SystemException)
                {
                }

                // Disconnecting frees the single server instance for the next client.
                server.Disconnect();
            }
        }

        private static void ShowWindow(Form form)
        {
            form.Show();
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;

            form.Activate();
        }
    }
}
