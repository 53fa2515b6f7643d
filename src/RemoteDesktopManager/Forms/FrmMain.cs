/*
 * Main window. Its title names the free edition when RegistrationManager says so, and the flag is
 * read once, at construction.
 */
using System.Windows.Forms;
using Daldevel.RemoteDesktopManager.Managers;

namespace Daldevel.RemoteDesktopManager.Forms
{
    public class FrmMain : Form
    {
        public FrmMain() => this.Text = RegistrationManager.IsFreeEdition ? "Remote Desktop Manager Free" : "Remote Desktop Manager";

        public Form ToForm() => this;
    }
}
