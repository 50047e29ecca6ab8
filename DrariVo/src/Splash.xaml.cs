using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace DrariVo
{
    /// <summary>
    /// The window shown while the program loads: it shows App's loading messages, and the one that
    /// App starts with runs App's progress animation, which then opens MainWindow.
    /// </summary>
    public partial class Splash : Window
    {
        /// <summary>Shows the latest loading message while the splash is up.</summary>
        internal DispatcherTimer messageTimer;

        public Splash()
        {
            InitializeComponent();
            messageTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
            messageTimer.Tick += (sender, e) => lblMessage.Content = MessageListener.Instance.Message;
            messageTimer.Start();
        }

        internal void ShowMessage(string message)
        {
            lblMessage.Content = message;
        }

        /// <summary>Sets the progress (0 to 1); callable from any thread.</summary>
        internal void SetProgress(double value)
        {
            Dispatcher.Invoke((Action)(() => progress.Value = value));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!App.showSplash || App.Current == null || App.Current.splashProgress == null)
                return;
            App.showSplash = false;
            new Thread(() => App.Current.splashProgress(this)) { IsBackground = true }.Start();
        }
    }
}
