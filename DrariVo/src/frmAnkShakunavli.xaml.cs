/*
 * Works like the sixteen-item form but reads the AnkShakunavli and headAnk resources and takes
 * heading item 8. setform resolves the language, resources and font, refreshes shared fonts and
 * colours, then setText and setFont fill the heading and body. Each numbered button goes through
 * btns_Click, which swaps the red highlight from btnSel to the pressed button and shows the item
 * matching its number. setform runs on Loaded, so LanguageCode has to be assigned first.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    public partial class FrmAnkShakunavli : UserControl
    {
        public byte LanguageCode;//English=0,Hindi=1
        private System.Resources.ResourceManager rm;
        private System.Windows.Media.FontFamily ff;
        private int fs;
        /// <summary>
        /// Starts as a detached placeholder so the first click and setText can reset it without a
        /// null check.
        /// </summary>
        private Button btnSel = new Button();

        public FrmAnkShakunavli()
        {
            this.InitializeComponent();
            this.Background = SharedState.ScreenBackground;
        }

        private void UserControl_Loaded(object Sender, RoutedEventArgs e)
        {
            setform();
        }

        private void btnInfo_Click(object Sender, RoutedEventArgs e)
        {
            MyMessageBox ms = new MyMessageBox();
            ms.lang = LanguageCode;
            ms.SetTextBoxText(rm.GetString("infoAnk"));
            ms.ShowDialog();
        }

        private void btnClose_Click(object Sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }

        private void btns_Click(object SM, RoutedEventArgs e)
        {
            txtAnk.ScrollToHome();
            Button s = (Button)SM;
            // Before it turns red, the clicked button's background is copied to the previous
            // selection, which returns it to normal colours.
            btnSel.Background = s.Background;
            btnSel.Foreground = Brushes.Black;

            s.Background = Brushes.Red;
            s.Foreground = Brushes.White;
            // The content is parsed as a 1-based index, so "1" shows element 0 of the split list.
            // Non-numeric content or an index beyond the list throws, and nothing here catches it.
            txtAnk.Text = rm.GetString("AnkShakunavli").Split(SharedState.ItemSeparator)[Convert.ToInt32(s.Content.ToString()) - 1];
            btnSel = null;
            btnSel = s;
        }

        internal void setform()
        {

            try
            {
                // Any code from 1 to 9 selects Hindi and is stored back as 1. Everything else,
                // including 0, selects English and is stored as 0.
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
                        rm = Globals.GetResourceManager("Hindi");
                        ff = new System.Windows.Media.FontFamily("LeoPalmHindi01K010");
                        fs = 18;
                        LanguageCode = 1;
                        break;

                    default:
                        SharedState.LanguageName = "English";
                        rm = Globals.GetResourceManager("English");
                        ff = new System.Windows.Media.FontFamily("LeopalmEng01");
                        fs = 12;
                        LanguageCode = 0;
                        break;
                }
                // Uses SharedState.LanguageName, so it must come after the switch.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                // Font and colour loading follows FontScheme, so it uses the scheme just read for
                // this language.
                SharedState.LoadFonts();
                SharedState.LoadColours();
                setText();

            }
            catch (Exception ex)
            {
                // Any exception stops the sequence; the message is shown with the current method's
                // name added.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void setText()
        {
            try
            {
                // This removes the highlight from the last selected button so it reverts to its
                // style or default background after a language change.
                btnSel.ClearValue(Control.BackgroundProperty);
                btnSel.Foreground = Brushes.Black;
                txtAnk.Text = rm.GetString("headAnk");
                // The heading takes index 8 of the Modules list split on ItemSeparator; fewer than
                // nine items throws into the catch below.
                lblHeading.Content = rm.GetString("Modules").Split(SharedState.ItemSeparator)[8];
                setFont();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }

        }

        private void setFont()
        {
            try
            {
                txtAnk.FontFamily = ff;
                txtAnk.FontSize = fs;
                lblHeading.FontFamily = ff;
                // The heading is 1.5 times the body size: 18 becomes 27 for Hindi and 12 becomes
                // 18 for English.
                lblHeading.FontSize = fs * 1.5;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
    }
}
