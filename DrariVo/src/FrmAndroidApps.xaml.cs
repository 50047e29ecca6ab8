/*
 * Shows a web page inside a user control. When the control loads, its browser navigates to url, so
 * url must be set before the control is loaded into the visual tree. lngcod only sets the language
 * of the info box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    public sealed partial class FrmAndroidApps : UserControl
    {
        public FrmAndroidApps()
        {
            InitializeComponent();
        }

        public byte lngcod;// English=0,Hindi=1
        public string url;
        private System.Resources.ResourceManager rm;
        private System.Windows.Media.FontFamily ff;
        private int fs;
        private bool flag;

        private void btnInfo_Click(System.Object Sender, System.Windows.RoutedEventArgs e)
        {
            MyMessageBox ms = new MyMessageBox();
            ms.lang = lngcod;
            ms.SetTextBoxText(rm.GetString("infoBio"));
            ms.ShowDialog();
        }

        /// <summary>
        /// Clears every child of the parent, which removes this control and any siblings with it;
        /// the cast fails unless the parent is a Grid.
        /// </summary>
        private void button1_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {

            ((Grid)this.Parent).Children.Clear();
        }

        private void UserControl_Loaded(System.Object Sender, System.Windows.RoutedEventArgs e)
        {

            webBrowser1.Navigate(this.url);

        }
    }
}
