using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    public sealed partial class FrmLeoHoro
    {
        public FrmLeoHoro()
        {
            InitializeComponent();
        }

        public byte LanguageCode;
        private ResourceManager _rm;
        private FontFamily _font;
        private int _fontSize;
        private bool _isWBLoaded;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires each time the control enters the visual tree, so the page is requested
            // again on every reinsertion, always with SharedState.aer in the query.
            wbLeoHoro.Navigate("http://horoscope.example?Software=LeoStarFree&Sno=" + SharedState.aer);
        }

        private void btnSubModule_Click(object sender, RoutedEventArgs e)
        {
            var op = new MyMessageBox { lang = LanguageCode };
            op.SetTextBoxText(_rm.GetString("infoBio"));
            op.ShowDialog();
        }

        private void btnDismiss_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)Parent).Children.Clear();
        }
    }
}
