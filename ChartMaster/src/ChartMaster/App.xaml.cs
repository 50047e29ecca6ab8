using ChartMaster;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shell;


namespace ChartMaster {
    public partial class App : System.Windows.Application {
        
        public static string CommandArgument3 = "";
        public static string CommandArgument4 = "";
        public static string LegacyArgument = "";
        public static string ReservedArgument = "";
        public static string CommandArgument2 = "";
        public static string CommandArgument1 = "";
        public static string CommandArgument5 = "";
        private void Application_Startup(object sender, System.Windows.StartupEventArgs e) {
            try {
                if (System.Environment.GetCommandLineArgs().Length > 1) {
                    CommandArgument1 = System.Environment.GetCommandLineArgs()[1];
                    CommandArgument2 = System.Environment.GetCommandLineArgs()[2];
                    CommandArgument3 = System.Environment.GetCommandLineArgs()[3];
                    CommandArgument4 = System.Environment.GetCommandLineArgs()[4];
                    CommandArgument5 = System.Environment.GetCommandLineArgs()[5];
                }
            }
            catch (System.Exception ex) {
                System.Windows.MessageBox.Show(ex.Message);
            }
            MainWindow mainWindow = new MainWindow();
            mainWindow.Show();
        }
    }
}
