using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    public sealed partial class FrmLeoHoro
    {
        public byte LanguageCode;
        private ResourceManager _rm;
        private FontFamily _font;
        private int _fontSize;
        private bool _isWBLoaded;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires each time the control enters the visual tree, so the page is requested
            // again on every reinsertion, always with Global.Sno in the query.
            wbLeoHoro.Navigate("http://horoscope.example?Software=LeoStarFree&Sno=" + Global.Sno);
        }

        private void btnSubModule_Click(object sender, RoutedEventArgs e)
        {
            var op = new MyMessageBox { UserLCode = LanguageCode };
            op.ShowMessage(_rm.GetString("infoBio"));
            op.ShowDialog();
        }

        private void btnDismiss_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)Parent).Children.Clear();
        }
    }
}
