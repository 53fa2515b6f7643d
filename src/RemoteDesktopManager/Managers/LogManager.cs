/*
 * Appends a line with the local time and the message to RemoteDesktopManager.log under the
 * per-user application data folder, creating the folders first. It reports success as a bool.
 */
using System;
using System.IO;

namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class LogManager
    {
        public static bool LogError(string message)
        {
            try
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Daldevel", "RemoteDesktopManager");
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "RemoteDesktopManager.log"), DateTime.Now + " " + message + Environment.NewLine);
                return true;
            }
            catch (Exception)
            {
                // Any failure, from the folder lookup to the write, gives false rather than an
                // exception.
                return false;
            }
        }

        /// <summary>
        /// Logs the full ToString, which includes the type, message and stack trace.
        /// </summary>
        public static bool LogError(Exception exception) => LogError(exception.ToString());
    }
}
