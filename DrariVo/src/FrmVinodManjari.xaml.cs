/*
 * Shows a zodiac wheel drawn into a grid. Clicking one of its polygons turns it red and shows the
 * matching entry from a separator-split resource string. On load, LanguageCode selects Hindi or
 * English resources and fonts, and the font scheme is read for that language. The heading, fonts
 * and wheel are then set up in that order, because the wheel is drawn with the chosen font.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmVinodManjari.xaml
    /// </summary>
    public partial class FrmVinodManjari : UserControl
    {
        /// <summary>
        /// Any value from 1 to 9 selects Hindi and is reset to 1 by LoadVinodManjari; every other
        /// value selects English and becomes 0.
        /// </summary>
        public byte LanguageCode = 0;
        System.Resources.ResourceManager rm_1;
        FontFamily FTF;
        int fSize1;
        /// <summary>
        /// Holds the polygon highlighted by the last click; it starts detached, so the first reset
        /// to white changes nothing visible.
        /// </summary>
        Polygon pOld = new Polygon();
        public FrmVinodManjari()
        {
            InitializeComponent();
            Background = SharedState.ScreenBackground;
        }

        void vinod_manjari_Loaded(object sender, RoutedEventArgs e)
        {
            LoadVinodManjari();
        }
        void btnVinodInfo_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox frmInfo = new MyMessageBox();
            frmInfo.lang = LanguageCode;
            frmInfo.SetTextBoxText(rm_1.GetString("infoVinod"));
            frmInfo.ShowDialog();
        }

        /// <summary>
        /// Empties the parent Grid, which removes this panel and anything else that Grid holds; the
        /// parent must be a Grid.
        /// </summary>
        void btnClosePanel_Click(object sender, RoutedEventArgs e)
        {
            (Parent as Grid).Children.Clear();
            return;
        }

        internal void LoadVinodManjari()
        {
            try
            {
                byte IX = LanguageCode;
                switch (IX)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        SharedState.LanguageName = "Hindi";
                        rm_1 = Globals.GetResourceManager(SharedState.LanguageName);
                        FTF = new FontFamily("LeoPalmHindi01K010");
                        fSize1 = 18;
                        LanguageCode = 1;
                        break;
                    default:
                        SharedState.LanguageName = "English";
                        rm_1 = Globals.GetResourceManager(SharedState.LanguageName);
                        FTF = new FontFamily("LeopalmEng01");
                        fSize1 = 12;
                        LanguageCode = 0;
                        break;
                }
                // This query reads SharedState.LanguageName, so it must run after the switch has set the language.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                vinodManjari();
            }
            catch (System.Exception ex)
            {
                // Appends the name of the method that caught the error to the message.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        private void vinodManjari()
        {
            try
            {
                // Clears any highlight left over from a previous load.
                pOld.Fill = Brushes.White;
                lblVinodModule.Content = rm_1.GetString("Modules").Split(SharedState.ItemSeparator)[14];
                txtRamalText.Text = rm_1.GetString("headVinod");
                changeFont();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        private void changeFont()
        {
            try
            {
                lblVinodModule.FontFamily = FTF;
                lblVinodModule.FontSize = fSize1 * 1.5;
                txtRamalText.FontFamily = FTF;
                txtRamalText.FontSize = fSize1;
                // Drawing comes after the font assignment because DrawSignWheel is passed FTF and
                // fSize1.
                vinodManjariDrawCircles();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        private void vinodManjariDrawCircles()
        {
            // Both calls size the chart from answerGrid's set Width and Height, not from its
            // rendered size.
            PrashnaCharts.AddHouses(new Size(answerGrid.Width, answerGrid.Height), answerGrid);
            PrashnaCharts.DrawSignWheel(answerGrid, new Size(answerGrid.Width, answerGrid.Height), rm_1.GetString("zodiacs").Split(SharedState.ItemSeparator), FTF, fSize1);
        }

        void answerGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            txtRamalText.ScrollToHome();
            // The position is taken relative to answerGrid, the same space in which the polygons
            // are hit-tested.
            var pos = Mouse.GetPosition(answerGrid);
            // The old highlight is cleared before testing, so a click outside every polygon leaves
            // none highlighted and the text unchanged.
            pOld.Fill = Brushes.White;
            HitTestResult hit;
            Polygon p = null;
            int no = 0;
            for (int i = 0; i < answerGrid.Children.Count; i++)
            {
                // Only Polygon children are tested, and the first one hit is used; its Tag must
                // hold an integer string or the conversion throws.
                if (answerGrid.Children[i].GetType() == typeof(Polygon))
                {
                    hit = VisualTreeHelper.HitTest(answerGrid.Children[i], pos);
                    if (hit != null)
                    {
                        p = (Polygon)hit.VisualHit;
                        p.Fill = Brushes.Red;
                        no = Convert.ToInt32(p.Tag.ToString());
                        pOld = p;
                        break;
                    }
                }
            }
            // Tags 1 to 12 select entries 0 to 11, so tag 5 shows entry 4; any other tag, or a
            // click that hits nothing, leaves the text as it was.
            if (no > 0 && no < 13)
                txtRamalText.Text = rm_1.GetString("VinodManjari").Split(SharedState.ItemSeparator)[no - 1];
        }
    }
}
