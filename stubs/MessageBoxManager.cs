// Stand-in for MessageBoxManager, which localises the MessageBox buttons through a Windows
// message hook (user32 SetWindowsHookEx / kernel32). That hook cannot exist under Mono, so this
// class installs nothing and has only the member the program calls.
namespace System.Windows.Forms
{
    public static class MessageBoxManager
    {
        /// <summary>
        /// Removes the hook; none is installed by this stand-in, so there is nothing to remove.
        /// </summary>
        public static void Unregister() { }
    }
}
