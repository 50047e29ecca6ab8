/*
 * Shows a chart of house polygons in gridDrawn and, when one is clicked, paints it red and shows
 * that house's entry from the separator-split Santan resource text. On load, ApplyResource picks
 * Hindi or English from LanguageCode and updates the shared language, font scheme, fonts and
 * colours in SharedState. Load_Data then fills the heading and title, and ApplyControl sets their
 * fonts. Only after that are the houses added and the grid fitted. The poly field carries the last
 * highlighted house between clicks so it can be turned white again.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmSantanPrashna.xaml
    /// </summary>
    public partial class FrmSantanPrashna : UserControl
    {
        public FrmSantanPrashna()
        {
            InitializeComponent();
            this.Background = SharedState.ScreenBackground;
        }

        public byte LanguageCode;
        System.Resources.ResourceManager GetResource;
        FontFamily LanguageFontName;
        int LanguageFontSize;
        /// <summary>
        /// Starts as a detached Polygon, so the first click's reset to white changes nothing on
        /// screen; after that each click whitens the previously chosen house before the new one
        /// turns red.
        /// </summary>
        private Polygon poly = new Polygon();

        /// <summary>
        /// GetResource is only set by ApplyResource, which runs on load, so the help text follows
        /// the language chosen there.
        /// </summary>
        private void btnInfo_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox InformationMessage = new MyMessageBox();
            InformationMessage.lang = LanguageCode;
            InformationMessage.SetTextBoxText(GetResource.GetString("infoSantan"));
            InformationMessage.ShowDialog();
        }

        private void gridDrawn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            txtAns.ScrollToHome();
            Point hitPointScaled = Mouse.GetPosition(gridDrawn);
            poly.Fill = Brushes.White;
            int houseNumber = 0;

            // Each Polygon child of gridDrawn is hit-tested at the click point taken in the grid's
            // own coordinates; other children are skipped, and the break stops at the first hit.
            foreach (var item in gridDrawn.Children)
            {
                if (item.GetType() == typeof(Polygon))
                {
                    HitTestResult result = VisualTreeHelper.HitTest((Polygon)item, hitPointScaled);
                    if (result != null)
                    {
                        Polygon selectedPolygon = (Polygon)result.VisualHit;
                        selectedPolygon.Fill = Brushes.Red;
                        // The Tag must hold the house number as text; a Tag that is not a whole
                        // number makes Convert throw here.
                        houseNumber = Convert.ToInt32(selectedPolygon.Tag.ToString());
                        poly = selectedPolygon;
                        break;
                    }
                }
            }

            // Houses 1 to 12 map to items 0 to 11 of the Santan list, so the polygon tagged 5
            // shows item 4; a click that hits no polygon leaves houseNumber at 0 and the text
            // unchanged.
            if (houseNumber > 0 && houseNumber < 13)
            {
                txtAns.Text = GetResource.GetString("Santan").Split(SharedState.ItemSeparator)[houseNumber - 1];
            }
        }

        /// <summary>
        /// Codes 1 to 9 all select Hindi and are turned into 1; any other code selects English and
        /// becomes 0. This also writes shared SharedState values, not only this control's fields.
        /// </summary>
        internal void ApplyResource()
        {
            try
            {
                switch (LanguageCode)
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
                        GetResource = Globals.GetResourceManager("Hindi");
                        LanguageFontName = new FontFamily("LeoPalmHindi01K010");
                        LanguageFontSize = 18;
                        LanguageCode = 1;
                        break;
                    default:
                        SharedState.LanguageName = "English";
                        GetResource = Globals.GetResourceManager("English");
                        LanguageFontName = new FontFamily("LeopalmEng01");
                        LanguageFontSize = 12;
                        LanguageCode = 0;
                        break;
                }
                // The scheme name for the chosen language, from the fontmaster row whose schselect
                // is at least 1, is stored in SharedState before LoadFonts and LoadColours run.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                Load_Data();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void Load_Data()
        {
            try
            {
                poly.Fill = Brushes.White;
                txtAns.Text = GetResource.GetString("headSantan");
                // The title is the eighth item, index 7, of the separator-split Modules list.
                lblTitle.Content = GetResource.GetString("Modules").Split(SharedState.ItemSeparator)[7];
                ApplyControl();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void ApplyControl()
        {
            try
            {
                txtAns.FontFamily = LanguageFontName;
                txtAns.FontSize = LanguageFontSize;

                lblTitle.FontFamily = LanguageFontName;
                // The title is half again the body size: 27 for Hindi (18) and 18 for English
                // (12).
                lblTitle.FontSize = LanguageFontSize * 1.5;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Texts and fonts are applied first; the houses are then built at gridDrawn's declared
            // Width and Height, the size FitGrid also receives.
            ApplyResource();
            PrashnaCharts.AddHouses(new Size(gridDrawn.Width, gridDrawn.Height), gridDrawn);
            PrashnaCharts.FitGrid(gridDrawn, new Size(gridDrawn.Width, gridDrawn.Height));
        }

        /// <summary>
        /// Removes this control by clearing every child of its parent, which must be a Grid or the
        /// cast throws.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }
    }
}
