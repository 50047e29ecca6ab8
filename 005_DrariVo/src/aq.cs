using System.Windows;

namespace DrariVo
{
    /// <summary>
    /// Holds the window shown while the program loads: aiw keeps it, aix shows it, aiv returns it.
    /// </summary>
    internal static class aq
    {
        private static Window splashWindow;

        internal static void aiw(Window window)
        {
            splashWindow = window;
        }

        internal static void aix()
        {
            if (splashWindow != null)
                splashWindow.Show();
        }

        internal static Window aiv()
        {
            return splashWindow;
        }
    }
}
