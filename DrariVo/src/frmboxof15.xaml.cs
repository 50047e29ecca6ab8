/*
 * Shows numbered text entries from the BoxOf15 resource, one per numbered button, with captions
 * and fonts in English or Hindi. Loading runs LanguageChange, which picks a resource manager, font
 * family and size from LanguageCode and reloads SharedState fonts and colours. It then sets the
 * texts through FontAndCaptionForControl and the fonts through FontAndCaption. A numbered button
 * shows its entry and turns red, while the button clicked before it, held in _savedButton, gets
 * back the clicked button's former background and a black foreground.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Resources;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    public partial class FrmBoxof15 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Starts as a detached Button, so the first click and FontAndCaptionForControl can restyle
        /// it without a null check.
        /// </summary>
        private System.Windows.Controls.Button _savedButton = new System.Windows.Controls.Button();

        /// <summary>
        /// Values 1 through 9 select Hindi and are stored back as 1; any other value selects
        /// English and is stored as 0.
        /// </summary>
        public byte LanguageCode;

        private ResourceManager resourceManager;
        private FontFamily fontFamily;
        private int fontSize;
        public FrmBoxof15()
        {
            this.InitializeComponent();
            this.Background = SharedState.ScreenBackground;
        }

        private void UserControl_Loaded(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            LanguageChange();
        }

        private void Button_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            MyMessageBox mb = new MyMessageBox();
            mb.lang = LanguageCode;
            // The dialog receives LanguageCode, so it should be set before this runs.
            mb.SetTextBoxText(resourceManager.GetString("infoBox"));
            mb.ShowDialog();

        }

        private void Button_Click_1(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            ((System.Windows.Controls.Grid)this.Parent).Children.Clear();
        }

        private void Button_Click_2(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            txtBox.ScrollToHome();
            System.Windows.Controls.Button bt = (System.Windows.Controls.Button)(sender);
            _savedButton.Background = bt.Background;
            _savedButton.Foreground = System.Windows.Media.Brushes.Black;
            bt.Background = System.Windows.Media.Brushes.Red;
            bt.Foreground = System.Windows.Media.Brushes.White;
            // The button's Content must parse as a number n, which selects item n-1 of the
            // separated list; Content "3" shows item index 2.
            txtBox.Text = (((string[])(resourceManager.GetString("BoxOf15").Split(new[] { SharedState.ItemSeparator }))))[System.Convert.ToInt32(bt.Content.ToString()) - 1];
            // The clicked button is kept so that the next click can restore its colours.
            _savedButton = null;
            _savedButton = bt;
        }

        internal void LanguageChange()
        {
            try
            {
                switch (LanguageCode)
                {
                    default:
                        SharedState.LanguageName = "English";
                        resourceManager = Globals.GetResourceManager("English");
                        fontFamily = new FontFamily("LeopalmEng01");
                        fontSize = 12;
                        LanguageCode = 0;
                        break;
                    case ((byte)(1)):
                    case ((byte)(2)):
                    case ((byte)(3)):
                    case ((byte)(4)):
                    case ((byte)(5)):
                    case ((byte)(6)):
                    case ((byte)(7)):
                    case ((byte)(8)):
                    case ((byte)(9)):
                        SharedState.LanguageName = "Hindi";
                        resourceManager = Globals.GetResourceManager("Hindi");
                        fontFamily = new FontFamily("LeoPalmHindi01K010");
                        fontSize = 18;
                        LanguageCode = 1;
                        break;

                }
                // This must follow the switch so that SharedState.LanguageName holds the chosen language.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");

                // Fonts and colours are reloaded after FontScheme changes, and the controls are
                // restyled after both.
                SharedState.LoadFonts();
                SharedState.LoadColours();

                FontAndCaptionForControl();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void FontAndCaptionForControl()
        {
            try
            {
                //clear saved control object
                _savedButton.ClearValue(System.Windows.Controls.Control.BackgroundProperty);
                _savedButton.Foreground = System.Windows.Media.Brushes.Black;

                txtBox.Text = resourceManager.GetString("headBox");
                // The heading is item index 3 of the separated Modules resource string.
                lblGrid.Content = (((string[])(resourceManager.GetString("Modules").Split(new[] { SharedState.ItemSeparator }))))[3];

                FontAndCaption();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void FontAndCaption()
        {
            try
            {

                txtBox.FontFamily = this.fontFamily;
                txtBox.FontSize = this.fontSize;
                lblGrid.FontFamily = this.fontFamily;
                // The label uses 1.5 times the text size, which gives 18 for English (12) and 27
                // for Hindi (18).
                lblGrid.FontSize = this.fontSize * 1.5;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message + " " + new StackTrace().GetFrame(0).GetMethod().Name);
            }
        }
    }
}
