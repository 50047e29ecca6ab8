/*
 * Fills an owned About window from several sources. The edition label comes from the compact-mode
 * flag, and the version and build-date labels come from static fields with fallbacks. Install
 * details come from a '#'-separated install.txt in the install folder. The install date is queried
 * from Windows Installer through msi.dll. InitializeComponent must run first, since it creates
 * every label the constructor sets.
 */
namespace Horoscope
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;

    public sealed partial class AboutBox : Window
    {
        public AboutBox(Window owner)
        {
InitializeComponent();
// An owned window stays in front of its owner and minimizes with it.
Owner = owner;
EditionLabel.Content = (GlobalState.CompactMode ? "Home" : "Professional");
string text1 = Form1.aeol;
// A null or empty field falls back to the executing assembly's version.
this.VersionLabel.Content = (string.IsNullOrEmpty(text1) ? this.GetAppVersion() : text1);
string text2 = Form1.aeok;
this.DateLabel.Content = (string.IsNullOrEmpty(text2) ? "14/12/2023" : text2);
this.CopyrightLabel.Content = this.CopyrightLabel.Content + DateTime.Now.Year.ToString();
string[] textArray1 = GlobalState.ReadInstallFileFields(Path.Combine(GlobalState.InstallFolder, "install.txt"), '#');
// Only fields 0 and 3 are shown; a file yielding fewer than four fields throws out of the
// constructor.
this.InstallInfoLabel.Content = textArray1[0];
this.ProductDetailLabel.Content = textArray1[3];
this.InstallDateLabel.Content = this.GetInstallDate();
        }

        [DllImport("msi.dll", EntryPoint="MsiGetProductInfo", CharSet=CharSet.Unicode)]
        private static extern int MsiGetProductInfo(string product, string property, [Out] StringBuilder valueBuf, ref int len);
        private void Window_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Hands the link to its default handler; marking it handled stops the window from
            // navigating itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

       
        public string GetAppVersion()
        {
Version version1 = Assembly.GetExecutingAssembly().GetName().Version;
if (version1 == null)
{
    return "";
}
return version1.ToString();
        }

        public string GetInstallDate()
        {
try
{
    // 0x200 is both the buffer capacity and the length passed by reference.
    int pcchValueBuf = 0x200;
    StringBuilder builder2 = new StringBuilder(pcchValueBuf);
    StringBuilder builder = builder2;
    if (GlobalState.CompactMode)
    {
        MsiGetProductInfo("{978AA12C-086E-4F06-9279-2580BC9A40F9}", "InstallDate", builder, ref pcchValueBuf);
    }
    else
    {
        MsiGetProductInfo("{61C5A3BD-7023-48F0-BC2C-4CFD5AD7624E}", "InstallDate", builder, ref pcchValueBuf);
    }
    // The call's return code is ignored, so a failed lookup leaves the buffer unparseable and the
    // catch returns an empty string.
    DateTime time1 = DateTime.ParseExact(builder.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
    return time1.ToString("dd/MM/yyyy");
}
catch (Exception)
{
    return "";
}
        }
    }
}
