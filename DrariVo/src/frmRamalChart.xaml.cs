/*
 * Shows a clickable chart of houses inside a WPF user control, with text from language-specific
 * resources. On load it applies the culture, then asks PrashnaCharts to add houses to grdMain and
 * fit the grid. A click on grdMain hit-tests its Polygon children at the mouse position, paints
 * the hit house red, resets the previous one to white and shows that house's entry from the
 * "ChartRamal" resource.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Resources;
using System.Diagnostics;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for frmRamalChart.xaml
    /// </summary>
    public partial class FrmRamalChart : UserControl
    {
        public byte LanguageCode;
        ResourceManager rm;
        FontFamily fm;
        int fmSize;
        public FrmRamalChart()
        {
            InitializeComponent();
            this.Background=SharedState.ScreenBackground;
        }

        internal void LoadCulture()
        {
            try
            {
                // Codes 1 to 9 map to Hindi and are normalized to 1; every other code, 0 included,
                // maps to English and becomes 0.
                switch (LanguageCode)
                {
                    case 1:
                        SharedState.LanguageName = "Hindi";
                        rm = Globals.GetResourceManager("Hindi");
                        fm = new FontFamily("QualeRixHindi01K010");
                        fmSize = 18;
                        LanguageCode = 1;
                        break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        SharedState.LanguageName = "Hindi";
                        rm = Globals.GetResourceManager("Hindi");
                        fm = new FontFamily("QualeRixHindi01K010");
                        fmSize = 18;
                        LanguageCode = 1;
                        break;
                    default:
                        SharedState.LanguageName= "English";
                        rm = Globals.GetResourceManager("English");
                        fm = new FontFamily("QualerixEng01");
                        fmSize = 12;
                        LanguageCode = 0;
                        break;
                }
                // Stores the scheme name for this language, taken from rows with schselect of at
                // least 1, before fonts and colours reload.
                SharedState.FontScheme=SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                LoadControls();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        void LoadControls()
        {
            try
            {
                // Whitens any house left red from an earlier selection whenever the culture is
                // reloaded.
                Shade.Fill = Brushes.White;
                tb1.Text=rm.GetString("headChart");


                    // Entry 12 of the split "Modules" list is this page's title.
                    lblPageName.Content = rm.GetString("Modules").Split(SharedState.ItemSeparator)[12];
                ChangeFont();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }

        }
        void ChangeFont()
        {
            try
            {
                lblPageName.FontFamily=fm;
                lblPageName.FontSize=fmSize * 1.5;
                tb1.FontFamily=fm;
                tb1.FontSize=fmSize;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Uses the grid's declared Width and Height, not its rendered size; houses are added
        /// before the grid is fitted to that same size.
        /// </summary>
        void SizeChange()
        {
            double d0 = grdMain.Width;
            double d1 = grdMain.Height;
            Size s = new Size(d0, d1);
            PrashnaCharts.AddHouses(s, grdMain);
            PrashnaCharts.FitGrid(grdMain, new Size(grdMain.Width, grdMain.Height));
        }


        /// <summary>
        /// The culture is applied before the houses are built.
        /// </summary>
        private void Loaded_1(object sender, RoutedEventArgs e)
        {
            LoadCulture();
            SizeChange();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox mb = new MyMessageBox();
            mb.lang = LanguageCode;
            mb.SetTextBoxText(rm.GetString("infoChart"));
            mb.ShowDialog();
        }

        private void btnback_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }

        /// <summary>
        /// Begins as a detached Polygon so the first click has something to reset; after each hit
        /// it refers to the house painted red.
        /// </summary>
        Polygon Shade = new Polygon();

        private void Shade_Clicked(object sender, MouseButtonEventArgs e)
        {
            tb1.ScrollToHome();

            Point pt = Mouse.GetPosition(grdMain);
            // The previous house is whitened before testing, so a click that hits nothing leaves
            // no house highlighted.
            Shade.Fill = Brushes.White;


            HitTestResult htr;
            Polygon first = null;
            int num = 0;
            for (int i = 0; i < grdMain.Children.Count; i++)
            {
                // The exact type comparison hit-tests only children whose runtime type is Polygon
                // itself, and the loop stops at the first one under the point.
                if (grdMain.Children[i].GetType() == typeof(Polygon)) 
                {
                    htr = VisualTreeHelper.HitTest(grdMain.Children[i], pt);

                    if (htr != null)
                    {
                        first = (Polygon)htr.VisualHit;
                        first.Fill = Brushes.Red;
                        // Each house's Tag carries its number as text; a non-numeric Tag throws
                        // here.
                        num = Convert.ToInt32(first.Tag.ToString());

                        Shade = first;
                        break;
                    }
                    
                }
            }
            // Only numbers 1 to 12 show text: house 1 reads item 0 of the split "ChartRamal"
            // resource and house 12 reads item 11. With no hit, num stays 0 and tb1 keeps its
            // previous text.
            if (num > 0 && num < 13)
            {

                tb1.Text = rm.GetString("ChartRamal").Split( SharedState.ItemSeparator)[num - 1];

            }
          
        }

      



    }
}
