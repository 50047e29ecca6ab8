using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmContactUs.xaml
    /// </summary>
    public sealed partial class FrmContactUs : UserControl
    {
        public byte LanguageCode = 0;
        public FrmContactUs()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start("IExplore.exe", e.Uri.ToString());
        }

        private void Hyperlink_RequestNavigate_1(object sender, RequestNavigateEventArgs e)
        {
            // Opens a composer only while MainWindow's stackUserControl holds none, so repeated clicks
            // don't stack them. The new one is added to the nearest Grid ancestor of this page.
            if (SearchVisualTree.FindElement<MainWindow>(this).stackUserControl.Children.OfType<Email_Composer>().Count() < 1)
            {
                UIElementCollection children = SearchVisualTree.FindElement<Grid>(this).Children;
                Email_Composer composer = new Email_Composer();
                // The composer takes over this page's language code.
                composer.LanguageCode = LanguageCode;
                children.Add(composer);
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)Parent).Children.Clear();
        }
    }
}
