/*
 * A settable, process-wide free-edition flag, read when FrmMain is constructed.
 */
namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class RegistrationManager
    {
        public static bool IsFreeEdition { get; set; }
    }
}
