/*
 * Shows a page whose texts come from Hindi or English resources. On load, LanguageComp picks the
 * resource set, font and size, ConvertLang35 fills the header, the intro text and the labels of
 * the grdPlanets buttons, and AssigningFonts applies the font. Clicking a grid button marks it
 * red, returns the previously marked one to an unmarked look and shows a result text chosen by the
 * button's Tag. Later methods all read rmLeophilos, myeng and FSs, and only LanguageComp sets
 * them, so it must run before any of them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmGarbiniPrashna.xaml
    /// </summary>
    public partial class FrmGarbiniPrashna : UserControl
    {
        public byte LanguageCode = 0;
        /// <summary>
        /// Resource set chosen by LanguageComp. It is null until the Loaded handler has run, and
        /// every text lookup in this class reads it.
        /// </summary>
        System.Resources.ResourceManager rmLeophilos;
        FontFamily myeng;
        /// <summary>
        /// Base font size in points: 18 for Hindi and 12 for English. The header uses 1.5 times
        /// this value.
        /// </summary>
        int FSs;
        /// <summary>
        /// Currently highlighted grid button. It starts as a Button not placed in any panel, so the
        /// first click and the first ConvertLang35 can reset it without a null check.
        /// </summary>
        Button _SelectedPlanet = new Button();
        public FrmGarbiniPrashna()
        {
            InitializeComponent();
            Background = SharedState.ScreenBackground;
        }

        /// <summary>
        /// Every Indian-language code maps to the Hindi texts and font, and anything else maps to
        /// English. LanguageCode is then overwritten, so the help dialog only ever receives Hindi
        /// or English. SharedState.LanguageName is shared, so this also switches the application-wide
        /// font list.
        /// </summary>
        internal void LanguageComp()
        {
            try
            {
                switch (LanguageCode)
                {
                    case (byte)EnumLanguage.Hindi:
                    case (byte)EnumLanguage.Marathi:
                    case (byte)EnumLanguage.Sanskrit:
                    case (byte)EnumLanguage.Konkani:
                    case (byte)EnumLanguage.Gujarati:
                    case (byte)EnumLanguage.Punjabi:
                    case (byte)EnumLanguage.Bhojpuri:
                    case (byte)EnumLanguage.Panjabi:
                    case (byte)EnumLanguage.Bengali:
                        {
                            SharedState.LanguageName = "Hindi";
                            rmLeophilos = Globals.GetResourceManager("Hindi");
                            myeng = new FontFamily("LeoPalmHindi01K010");
                            FSs = 18;
                            LanguageCode = (byte)EnumLanguage.Hindi;
                        }
                        break;

                    default:
                        {
                            SharedState.LanguageName = "English";
                            rmLeophilos = Globals.GetResourceManager("English");
                            myeng = new FontFamily("LeopalmEng01");
                            FSs = 12;
                            LanguageCode = (byte)EnumLanguage.English;
                        }
                        break;
                }

                // Picks the font scheme whose language matches the name just set and whose
                // selection flag is at least 1.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadColours();
                SharedState.LoadColours();
                ConvertLang35();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

		private void ConvertLang35()
        {
            try
            {
                _SelectedPlanet.ClearValue(Control.BackgroundProperty);
                _SelectedPlanet.Foreground = Brushes.Black;
                // Header text is entry 16 of the separator-split Modules resource string.
                lblHeader.Content = rmLeophilos.GetString("Modules").Split(SharedState.ItemSeparator)[16];
                txtbiniSwaladi.Text = rmLeophilos.GetString("headGarbhini");
                string[] planets = rmLeophilos.GetString("planetsGarbhini").Split(SharedState.ItemSeparator);
                // Labels are assigned by position: child i of grdPlanets takes entry i. The
                // resource list therefore needs at least as many entries as the grid has children,
                // or the catch below reports the index error.
                for (int i = 0; i < grdPlanets.Children.Count; i++)
                {
                    Button planet = (Button)grdPlanets.Children[i];
                    planet.FontFamily = myeng;
                    planet.FontSize = FSs;
                    planet.Content = planets[i];
                }
                AssigningFonts();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

		void AssigningFonts()
		{
            try
            {
                lblHeader.FontFamily = myeng;
                // The header becomes 27 points for Hindi and 18 points for English.
                lblHeader.FontSize = FSs * 1.5;
                txtbiniSwaladi.FontFamily = myeng;
                txtbiniSwaladi.FontSize = FSs;
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
		}
        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the parent Grid removes this page along with any siblings. Parent must be a
            // Grid, or the cast throws.
            Grid x = (Grid)Parent;
            x.Children.Clear();
        }

        private void Grid1_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded, so language, texts and fonts are applied again each time the
            // page is shown.
            LanguageComp();
        }

        private void btnInfoGarbini_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox messageBox = new MyMessageBox();
            // By this point LanguageComp has already reduced LanguageCode to Hindi or English.
            messageBox.lang = LanguageCode;
            messageBox.SetTextBoxText(rmLeophilos.GetString("infoGarbhini"));
            messageBox.ShowDialog();
        }

        private void btnAyanamsaCstm_Click(object sender, RoutedEventArgs e)
        {
            txtbiniSwaladi.ScrollToHome();
            Button btn = ((Button)sender);
            // The old selection takes the clicked button's background from before it turns red.
            // Clicking the same button again copies red onto itself, so it stays highlighted.
            _SelectedPlanet.Background = btn.Background;
            _SelectedPlanet.Foreground = Brushes.Black;
            btn.Background = Brushes.Red;
            btn.Foreground = Brushes.White;
            // Tag is converted to int and matched against EnumHorary values, and several tags
            // share one result text. A tag that matches no case leaves the previous text in place.
            switch (Convert.ToInt32(btn.Tag))
            {
                case (byte)EnumHorary.TatvaGarbhini:
	                case (byte)EnumHorary.BalhaGarbhini:
	                case (byte)EnumHorary.CasteGarbhini:
	                    txtbiniSwaladi.Text = rmLeophilos.GetString("garbhiniRes1");
                    break;

	                case (byte)EnumHorary.LabhaGarbiniPrashna:
	                case (byte)EnumHorary.BirthSonGarbiniPrashna:
	                case (byte)EnumHorary.BirthDaughterGarbiniPrashna:
	                    txtbiniSwaladi.Text = rmLeophilos.GetString("garbhiniRes2");
                    break;

	                case (byte)EnumHorary.GrahaGarbiniPrashna:
	                    txtbiniSwaladi.Text = rmLeophilos.GetString("garbhiniRes3");
                    break;

	                case (byte)EnumHorary.MithunGarbiniPrashna:
	                    txtbiniSwaladi.Text = rmLeophilos.GetString("garbhiniRes4");
                    break;

	                case (byte)EnumHorary.MunthaGarbiniPrashna:
	                    txtbiniSwaladi.Text = rmLeophilos.GetString("garbhiniRes5");
                    break;
            }
            _SelectedPlanet = null;
            // Stores btn so the next click or language change can restore it.
            _SelectedPlanet = btn;
        }
    }
}
