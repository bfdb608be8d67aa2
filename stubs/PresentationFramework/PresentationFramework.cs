/*
 * Stand-in for WPF's PresentationFramework, for Mono only (WPF does not run under Mono). It has just
 * the types and members that the start of the program (MainApp and SplashScreenWPF) calls, with the
 * signatures of the real assembly, so that the program compiled against the real reference
 * assemblies can start: the window shows nothing. Window derives from DependencyObject of Mono's own
 * WindowsBase, so its Dispatcher is the real one of the creating thread.
 */
using System.Windows.Controls;
using System.Windows.Threading;

namespace System.Windows
{
    public enum WindowStyle
    {
        None = 0
    }

    public enum ResizeMode
    {
        NoResize = 0
    }

    public enum WindowStartupLocation
    {
        CenterScreen = 1
    }

    public enum HorizontalAlignment
    {
        Center = 1
    }

    public enum VerticalAlignment
    {
        Center = 1
    }

    public class FrameworkElement : DependencyObject
    {
        /// <summary>
        /// Makes the creating thread's Dispatcher, as WPF's DispatcherObject does; Mono's
        /// DispatcherObject only looks up one that exists, and Dispatcher would be null.
        /// </summary>
        public FrameworkElement()
        {
            _ = Dispatcher.CurrentDispatcher;
        }

        public double Width { get; set; }

        public double Height { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }
    }

    /// <summary>
    /// A window that keeps its settings and shows nothing.
    /// </summary>
    public class Window : ContentControl
    {
        public WindowStyle WindowStyle { get; set; }

        public ResizeMode ResizeMode { get; set; }

        public WindowStartupLocation WindowStartupLocation { get; set; }

        public bool ShowInTaskbar { get; set; }

        public bool Topmost { get; set; }

        public void Show()
        {
        }

        public void Close()
        {
        }
    }
}

namespace System.Windows.Controls
{
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }

        public double FontSize { get; set; }
    }
}
