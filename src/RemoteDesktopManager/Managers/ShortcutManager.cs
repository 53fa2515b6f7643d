/*
 * Unhook has an empty body, so calling it has no effect.
 */
namespace Daldevel.RemoteDesktopManager.Managers
{
    public static class ShortcutManager
    {
        public static void Unhook()
        {
        }
    }
}
