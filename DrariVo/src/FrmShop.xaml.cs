/*
 * Hosts a browser that, on load, opens a shop page whose query carries SharedState.aer. It also
 * offers a help dialog showing the infoBio resource text in LanguageCode's language, and a close
 * button that clears the parent Grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmShop.xaml
    /// </summary>
    public sealed partial class FrmShop : UserControl
    {
        public FrmShop()
        {
            InitializeComponent();
        }
        public byte LanguageCode;
        System.Resources.ResourceManager GetResource;
        FontFamily LanguageFontName;
        int LanguageFontSize;
        bool NetCheck;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            webSite.Navigate("http://shop.example?Software=LeoStarFree&Sno=" + SharedState.aer);
        }

        private void btnHelpHindi_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox obj = new MyMessageBox();
            obj.lang = LanguageCode;
            obj.SetTextBoxText(GetResource.GetString("infoBio"));
            obj.ShowDialog();
        }

        /// <summary>
        /// Clears every child of the parent, so the parent must be a Grid.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)(this.Parent)).Children.Clear();
        }
    }
}
