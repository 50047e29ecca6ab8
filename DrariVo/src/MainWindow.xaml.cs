using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DrariVo
{
    /// <summary>
    /// The main window that App opens after the splash: the header on top, a menu of the screens
    /// on the left, and the chosen screen in stackUserControl.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>Language code of the screens (0 English, 1 Hindi, 2 Gujarati).</summary>
        internal byte mLCode;

        private readonly List<KeyValuePair<string, Func<byte, UIElement>>> screens = new List<KeyValuePair<string, Func<byte, UIElement>>>();
        private Func<byte, UIElement> shownScreen;

        public MainWindow()
        {
            InitializeComponent();
            AddScreens();
            foreach (KeyValuePair<string, Func<byte, UIElement>> screen in screens)
            {
                Button button = new Button { Content = screen.Key, Tag = screen.Value, Margin = new Thickness(2) };
                button.Click += (sender, e) => OpenScreen((Func<byte, UIElement>)((Button)sender).Tag);
                menuPanel.Children.Add(button);
            }
        }

        /// <summary>The screens that the menu opens, each given the current language code.</summary>
        private void AddScreens()
        {
            Add("Prashna", code => new FrmHorary { LanguageCode = code });
            Add("Predictions", code => new FrmApps { LanguageCode = code });
            Add("Calendar", code => new FrmCalendar { LanguageCode = code });
            Add("Tarot", code => new FrmTarot { LanguageCode = code });
            Add("Mantra", code => new FrmMantra { LanguageCode = code });
            Add("Mantra (list)", code => new FrmMantra_old { Language = code });
            Add("Books", code => new FrmBooks());
            Add("Horoscope", code => new FrmLeoHoro { LanguageCode = code });
            Add("Android Apps", code => new FrmAndroidApps { lngcod = code });
            Add("Shop", code => new FrmShop { LanguageCode = code });
            Add("Contact", code => new FrmContactUs { LanguageCode = code });
            Add("Help", code => new FrmHelp { mode = code });
            Add("Version", code => new VersionInfoMessage { LanguageCode = code });
            Add("Registration", code => new UserRegistration { LanguageCode = code });
            Add("Registration (I-mode)", code => new UserRegistrationImode { LanguageCode = code });
            Add("Activation", code => new ActvationImodePaid { languageCode = code });
        }

        private void Add(string caption, Func<byte, UIElement> create)
        {
            screens.Add(new KeyValuePair<string, Func<byte, UIElement>>(caption, create));
        }

        private void OpenScreen(Func<byte, UIElement> create)
        {
            shownScreen = create;
            stackUserControl.Children.Clear();
            stackUserControl.Children.Add(create(mLCode));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow = this;
            foreach (Window window in Application.Current.Windows)
            {
                if (window is Splash)
                    window.Close();
            }
        }

        /// <summary>Re-applies the background after a theme change.</summary>
        internal void RefreshBg()
        {
            Background = SharedState.ScreenBackground;
        }

        /// <summary>Reopens the shown screen in the language mLCode.</summary>
        internal void RefreshLanguageControl()
        {
            if (shownScreen != null)
                OpenScreen(shownScreen);
        }

        internal void SetTitleBarBrush(string path)
        {
            if (File.Exists(path))
                titleBar.Background = new ImageBrush(new BitmapImage(new Uri(path)));
        }

        internal void SetBgImage(string path)
        {
            if (File.Exists(path))
                Background = new ImageBrush(new BitmapImage(new Uri(path)));
        }

        internal void SetIconImage(string path)
        {
            if (File.Exists(path))
                imgIcon.Source = new BitmapImage(new Uri(path));
        }

        internal void SetTitleBarBrushFromResource(string name)
        {
            ImageSource image = GetResourceImage(name);
            if (image != null)
                titleBar.Background = new ImageBrush(image);
        }

        internal void SetBgImageFromResource(string name)
        {
            ImageSource image = GetResourceImage(name);
            if (image != null)
                Background = new ImageBrush(image);
        }

        internal void SetIconImageFromResource(string name)
        {
            imgIcon.Source = GetResourceImage(name);
        }

        private static ImageSource GetResourceImage(string name)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            return GetImageStream(assembly.GetManifestResourceStream(assembly.GetName().Name + "." + name));
        }

        /// <summary>The image in stream, or null when there is none.</summary>
        internal static ImageSource GetImageStream(Stream stream)
        {
            if (stream == null)
                return null;
            return DallaRa.ArrayHelpers.StreamToBitmapImage(stream);
        }
    }
}
