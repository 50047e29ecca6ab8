using System.Windows;

namespace DrariVo
{
    /// <summary>
    /// Holds the window shown while the program loads: SetSplash keeps it, ShowSplash shows it, GetSplash returns it.
    /// </summary>
    internal static class SplashHolder
    {
        private static Window splashWindow;

        internal static void SetSplash(Window window)
        {
            splashWindow = window;
        }

        internal static void ShowSplash()
        {
            if (splashWindow != null)
                splashWindow.Show();
        }

        internal static Window GetSplash()
        {
            return splashWindow;
        }
    }
}
