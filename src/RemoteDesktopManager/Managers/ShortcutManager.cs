namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class ShortcutManager
    {
        // Nothing in this build sets a keyboard hook.
        public static void Unhook()
        {
        }
    }
}
