/*
 * Shows an exception's full ToString text in a modal dialog with the caller's title, inside a
 * read-only multiline box that fills the form.
 */
using System;
using System.Windows.Forms;

namespace Daldevel.RemoteDesktopManager.Forms
{
    public class FrmErrorMessage : Form
    {
        public const string DefaultTitle = "Remote Desktop Manager";

        public static void ShowErrorMessage(Exception exception, string title)
        {
            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // disposes it after the dialog returns.
            using (var form = new FrmErrorMessage { Text = title })
            {
                form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Text = exception.ToString() });
                form.ShowDialog();
            }
        }
    }
}
