/*
 * Shows a page whose header and text come from Hindi or English resources and whose buttons each
 * select one entry of a separator-split resource list. Loading the control calls LanguageComp,
 * which sets the resource set, font and size. ConvertLang35 then fills the header and intro text,
 * and AppyFont applies the font. A button click highlights that button, restores the previous one
 * and shows the list entry indexed by its Tag. LanguageComp must run before the click or info
 * handlers, because they read the resource set it assigns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for FrmGautamKevliMahaVidya.xaml
    /// </summary>
    public partial class FrmGautamKevliMahaVidya : UserControl
    {
        public byte LanguageCode = 0;
        /// <summary>
        /// Set by LanguageComp on load. Text lookups in the click handlers fail while it is still
        /// null.
        /// </summary>
        System.Resources.ResourceManager rmLeophilos;
        FontFamily myeng;
        int FSs;
        /// <summary>
        /// Highlighted button. It starts as a Button placed in no panel, so resetting it needs no
        /// null check before the first click.
        /// </summary>
        Button _SelectedPlanet = new Button();
        public FrmGautamKevliMahaVidya()
        {
            InitializeComponent();
            Background = SharedState.ScreenBackground;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Applies language, texts and fonts again every time the control is loaded.
            LanguageComp();
        }

        private void btnInfoGautam_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox messageBox = new MyMessageBox()
            {
                lang = LanguageCode
            };
            messageBox.SetTextBoxText(rmLeophilos.GetString("infoGautam"));
            messageBox.ShowDialog();
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            // Removing all children of the parent Grid closes this page. Parent must be a Grid, or
            // the cast throws.
            Grid x = (Grid)Parent;
            x.Children.Clear();
        }

        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            txtbiniSwaladi.ScrollToHome();
            Button btn = ((Button)sender);
            // The previous selection gets the clicked button's pre-click background. If the same
            // button is clicked twice, it receives red and stays marked.
            _SelectedPlanet.Background = btn.Background;
            _SelectedPlanet.Foreground = Brushes.Black;
            btn.Background = Brushes.Red;
            btn.Foreground = Brushes.White;
            // The Tag text is parsed as a zero-based index into GautamKevli, so a Tag of 3 shows
            // the fourth entry. A Tag past the list's last entry throws here, and this handler has
            // no catch.
            txtbiniSwaladi.Text = rmLeophilos.GetString("GautamKevli").Split(SharedState.ItemSeparator)[Convert.ToInt32(btn.Tag.ToString())];
            _SelectedPlanet = null;
            _SelectedPlanet = btn;
        }

        /// <summary>
        /// Indian-language codes use the Hindi texts and font, and all others use English.
        /// LanguageCode is overwritten with the result, and the shared SharedState.LanguageName and
        /// font list change with it.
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

                // Reads the font scheme for the language name just chosen, limited to rows whose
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
                // Clearing the local Background lets the previously highlighted button fall back
                // to its style or default background.
                _SelectedPlanet.ClearValue(Control.BackgroundProperty);
                _SelectedPlanet.Foreground = Brushes.Black;
                txtbiniSwaladi.Text = rmLeophilos.GetString("headGautam");
				// The header is entry 1 of the Modules list.
				lblHeader.Content = rmLeophilos.GetString("Modules").Split(SharedState.ItemSeparator)[1];
                AppyFont();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        private void AppyFont()
        {
            try
            {
                txtbiniSwaladi.FontFamily = myeng;
                txtbiniSwaladi.FontSize = FSs;
                lblHeader.FontFamily = myeng;
                // The header size is 27 for Hindi (18 × 1.5) and 18 for English.
                lblHeader.FontSize = FSs * 1.5;
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
    }
}
