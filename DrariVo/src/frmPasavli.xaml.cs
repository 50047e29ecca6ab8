/*
 * Shows a language-dependent text page in a WPF user control. On load it picks a resource manager,
 * font and size from LanguageCode, refreshes the shared font scheme and colours, and fills the
 * heading and title. Each numbered button then loads one separator-delimited item of the
 * "Pasavali" resource into tb1 and turns red, while the button highlighted before it is restored.
 * rm is set only by LoadCulture, so the click handlers rely on Loaded having run first.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Diagnostics;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for frmPasavli.xaml
    /// </summary>
    public partial class FrmPasavli : UserControl
    {
        /// <summary>
        /// LoadCulture normalizes this to 1 or 0, and the value is passed to the info dialog.
        /// </summary>
        public byte LanguageCode;
        ResourceManager rm;
        FontFamily fm;
        int fmSize;
        public FrmPasavli()
        {
            InitializeComponent();
            this.Background = SharedState.ScreenBackground;
        }

        private void FrmPasavli_Loaded(object sender, RoutedEventArgs e)
        {
            LoadCulture();
        }

        void button1_Click(object sender, RoutedEventArgs e)
        {
            MyMessageBox mb = new MyMessageBox();
            mb.lang = LanguageCode;
            mb.SetTextBoxText(rm.GetString("infoPasavali"));
            mb.ShowDialog();
        }

        /// <summary>
        /// Removes every child of the parent Grid, this control included; the cast requires the
        /// parent to be a Grid.
        /// </summary>
        void btnback_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }

        /// <summary>
        /// Starts as a detached Button outside the visual tree so the first click has something to
        /// restore; afterwards it holds the last highlighted button.
        /// </summary>
        Button PreclickedButton = new Button();

        void button_Click(object sender, RoutedEventArgs e)
        {
            tb1.ScrollToHome();
            Button bt = (Button)sender;
            // The clicked button's background is read before it turns red, so the previous button
            // gets the colour the clicked one had before highlighting.
            PreclickedButton.Background = bt.Background;
            PreclickedButton.Foreground = Brushes.Black;

            bt.Background = Brushes.Red;
            bt.Foreground = Brushes.White;

            // Tag holds a zero-based index into the split "Pasavali" resource, so a Tag of "3"
            // shows the fourth item; a non-numeric Tag throws, and this handler has no catch.
            tb1.Text = rm.GetString("Pasavali").Split(SharedState.ItemSeparator)[Convert.ToInt32(bt.Tag.ToString())];
            PreclickedButton = null;
            PreclickedButton = bt;

        }

        internal void LoadCulture()
        {
            try
            {
                // Codes 1 through 9 all resolve to Hindi at size 18; anything else, 0 included,
                // falls to English at size 12.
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
                        SharedState.LanguageName = "English";
                        rm = Globals.GetResourceManager("English");
                        fm = new FontFamily("QualerixEng01");
                        fmSize = 12;
                        LanguageCode = 0;
                        break;
                }

                // Stores the scheme name for the current language, taken from rows with schselect
                // of at least 1, before fonts and colours reload.
                SharedState.FontScheme=SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                LoadControls();
            }
            catch (Exception ex)
            {
                // A StackFrame built with no arguments is the current frame, so the message ends
                // with this method's name.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        void LoadControls()
        {
            try
            {
                tb1.Text = rm.GetString("headPasavali");

                // Item 2 of the split "Modules" list is this page's title.
                lblPageName.Content = rm.GetString("Modules").Split(SharedState.ItemSeparator)[2];
                // Clears the previous button's local background so a reload leaves no red
                // highlight.
                PreclickedButton.ClearValue(Button.BackgroundProperty);
                PreclickedButton.Foreground = Brushes.Black;
                
              ChangeFont();


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #region Change Font

        void ChangeFont()
        {
            try
            {
                tb1.FontFamily = fm;
                tb1.FontSize = fmSize;
                lblPageName.FontFamily = fm;
                // The title is one and a half times the body size: 27 for Hindi, 18 for English.
                lblPageName.FontSize = fmSize * 1.5;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

    }
}
