/*
 * A WPF user control whose buttons open help documents: local XPS manuals through
 * SharedState.OpenXps, or web pages in a browser. The manuals folder is set when the control
 * loads, so the About buttons depend on that having happened first. Web buttons first check that a
 * network is available. They then read the registered browsers from the registry and prefer
 * Chrome, Firefox and Opera in that order. If none of these is listed, or any step throws, the URL
 * goes to the system's default handler. Closing empties the parent panel.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmHelp.xaml
    /// </summary>
    public sealed partial class FrmHelp : UserControl
    {
        public FrmHelp()
        {
            InitializeComponent();
        }

        string manualsPath;
        public byte mode;
        string RED_ICON;

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The About handlers combine file names onto this folder, so they rely on this Loaded
            // handler having run before any click.
            manualsPath = Path.Combine(SharedState.MainPath, "Help", "Manuals");
        }

        void btnAboutEnglish_Click(object sender, RoutedEventArgs e)
        {
            SharedState.OpenXps(Path.Combine(manualsPath, "AboutJalvaNoEng.xps"), true, false);
        }

        void btnAboutHindi_Click(object sender, RoutedEventArgs e)
        {
            SharedState.OpenXps(Path.Combine(manualsPath, "AboutJalvaNoHindi.xps"), true, false);
        }

        void button1_Click(object sender, RoutedEventArgs e)
        {
            openURL("http://www.federation.example/");
        }

        void button2_Click(object sender, RoutedEventArgs e)
        {
            openURL("http://www.federation.example/");
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            openURL("http://www.manuals.example/manual");
        }

        void button4_Click(object sender, RoutedEventArgs e)
        {
            openURL("http://www.manuals.example/manual");
        }

        void button5_Click(object sender, RoutedEventArgs e)
        {
            openURL("http://www.manuals.example/manual");
        }

        void button6_Click(object sender, RoutedEventArgs e)
        {
            openURL("http://www.manuals.example/manual");
        }

        void button8_Click(object sender, RoutedEventArgs e)
        {
            openURL("http://www.manuals.example/manual");
        }

        void button9_Click(object sender, RoutedEventArgs e)
        {
            openURL("http://www.manuals.example/manual");
        }

        /// <summary>
        /// This removes this control and every other child of the same panel. If the parent is not
        /// a Panel, the cast throws; if there is no parent, the Children access throws.
        /// </summary>
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ((Panel)this.Parent).Children.Clear();
        }


        /// <summary>
        /// True when any network interface is up, which does not prove the internet is reachable.
        /// </summary>
        private bool CheckNet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Opens the url in Google Chrome, Firefox or Opera when installed, otherwise with the default handler.
        /// </summary>
        /// <param name="url"></param>
        private void openURL(string url)
        {
            if (CheckNet())
            {
                try
                {
                    RegistryKey registryKey;
                    // The WOW6432Node path is tried first and the native path is the fallback. If
                    // both are missing, registryKey is null, GetSubKeyNames throws, and the catch
                    // opens the URL with the default handler.
                    var registryKey2 = Registry.LocalMachine.OpenSubKey(
                        @"SOFTWARE\WOW6432Node\Clients\StartMenuInternet");
                    if (registryKey2 != null)
                    {
                        registryKey = registryKey2;
                    }
                    else
                    {
                        var registryKey3 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\StartMenuInternet");
                        registryKey = registryKey3;
                    }
                    // Each subkey name here is a registered browser. Contains compares exactly and
                    // is case-sensitive, so a name registered with different casing is not
                    // matched.
                    var subKeyNames = registryKey.GetSubKeyNames();
                    if (subKeyNames.Length > 0)
                    {
                        // The order of these checks sets the preference. For example, with subkeys
                        // {"FIREFOX.EXE", "Opera"}, Firefox is started.
                        if (subKeyNames.Contains("Google Chrome"))
                        {
                            // If this name cannot be started, the exception falls to the catch,
                            // which retries with the default handler.
                            System.Diagnostics.Process.Start("chrome", url);
                        }
                        else if (subKeyNames.Contains("FIREFOX.EXE"))
                        {
                            System.Diagnostics.Process.Start("FIREFOX.EXE", url);
                        }
                        else if (subKeyNames.Contains("Opera"))
                        {
                            System.Diagnostics.Process.Start("Opera", url);
                        }
                        else
                        {
                            // Passing only the URL lets the shell choose the handler registered
                            // for its scheme.
                            System.Diagnostics.Process.Start(url);
                        }
                    }
                    else
                    {
                        System.Diagnostics.Process.Start(url);
                    }
                }
                catch (Exception)
                {
                    // An exception thrown by this retry is not caught here and propagates out of
                    // the click handler.
                    System.Diagnostics.Process.Start(url);
                }
            }
            else
            {
                MessageBox.Show("No Internet Connection !");
            }
        }
    }
}
