/*
 * The start splash of the desktop program, a WPF window built in code (no XAML): borderless, not
 * resizable, centred on the screen, above other windows and kept out of the taskbar, showing the
 * product name. MainApp.InitMain creates it and shows it unless the program runs silent, and Main
 * closes it through its dispatcher before the main form runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace TachoPlus
{
    /// <summary>
    /// Splash window of the start. It has the size of the Windows Forms splash (376 x 259) and no
    /// members of its own beyond the constructor; MainApp calls only Show and Close on it and
    /// reaches its Dispatcher.
    /// </summary>
    public class SplashScreenWPF : Window
    {
        public SplashScreenWPF()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ShowInTaskbar = false;
            Topmost = true;
            Width = 376;
            Height = 259;
            Content = new TextBlock {
                Text = "TachoPlus",
                FontSize = 32,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
        }
    }
}
