/*
 * Stand-in for WPF's WindowsFormsIntegration, for Mono only (WPF does not run under Mono). It has
 * just the member that the start of the program calls, ElementHost.EnableModelessKeyboardInterop,
 * which here has no keyboard to pass on, because the PresentationFramework stand-in's window shows
 * nothing.
 */
namespace System.Windows.Forms.Integration
{
    public class ElementHost
    {
        public static void EnableModelessKeyboardInterop(System.Windows.Window window)
        {
        }
    }
}
