/*
 * A two-step digit picker that leads to a reading from a localized resource list. On load,
 * FetchLanguageEntry picks the resource set, font and size, then chains into UserInterfaceSetup
 * and InitialControlStatusSetup. The first click, in gridSub1, writes a digit to lblAns and
 * unlocks gridSubSub1. The second click turns both digits into an index into the "JinKevli" list
 * and locks both grids. The two clicked buttons are kept so btnAgain_Click can undo their
 * highlight.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    public partial class FrmJinKevliShakunavli
    {
        /// <summary>
        /// Set by the host before load; FetchLanguageEntry rewrites it to 1 for Hindi or 0 for
        /// English, and that value is passed to the info dialog.
        /// </summary>
        public byte LanguageCode;
        /// <summary>
        /// Both start as unattached buttons, so btnAgain_Click has something to clear even before
        /// any choice is made.
        /// </summary>
        private Button _btn1 = new Button();
        private Button _btnSubModuleSelected1 = new Button();
        private FontFamily _font;
        private int _fontSize;
        private ResourceManager _rm;

        public FrmJinKevliShakunavli()
        {
            InitializeComponent();
            Background = SharedState.ScreenBackground;
        }

        /// <summary>
        /// Only the first grid is enabled, so the first choice must come before the second.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            FetchLanguageEntry();
            gridSub1.IsEnabled = true;
            gridSubSub1.IsEnabled = false;
        }

        private void btnSubModule_Click(object sender, RoutedEventArgs e)
        {
            var op = new MyMessageBox { lang = LanguageCode };
            op.SetTextBoxText(_rm.GetString("infoJin"));
            op.ShowDialog();
        }

        private void btnDismiss_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)Parent).Children.Clear();
        }

        /// <summary>
        /// Handles the first choice. The button's content becomes the whole of lblAns, which
        /// btnSelect_Click1 reads as the first digit.
        /// </summary>
        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            txtRes.ScrollToHome();
            var arg0 = (Button)sender;
            arg0.Foreground = Brushes.Red;
            lblAns.Content = arg0.Content;
            _btn1 = null;
            _btn1 = arg0;

            gridSub1.IsEnabled = false;
            gridSubSub1.IsEnabled = true;
        }

        /// <summary>
        /// Handles the second choice. It turns the two digits into a zero-based index, (first − 1)
        /// × 5 + (second − 1). For example, "3" then "4" gives 10 + 3 = 13, and "5" then "5" gives
        /// 24.
        /// </summary>
        private void btnSelect_Click1(object sender, RoutedEventArgs e)
        {
            txtRes.ScrollToHome();
            var arg0 = (Button)sender;
            arg0.Foreground = Brushes.Red;
            _btnSubModuleSelected1 = null;
            _btnSubModuleSelected1 = arg0;
            var length = 0;
            // If lblAns is not exactly one character, the index stays 0 and nothing is appended. A
            // digit outside "1" to "5" adds 0 for its part.
            if (lblAns.Content.ToString().Length == 1) {
                switch (lblAns.Content.ToString()) {
                    case "1":
                        length = 0;

                        break;

                    case "2":
                        length = 5;

                        break;

                    case "3":
                        length = 10;

                        break;

                    case "4":
                        length = 15;

                        break;

                    case "5":
                        length = 20;

                        break;
                }

                // The appended digit is only for display; the index comes from the switch below.
                lblAns.Content += arg0.Content.ToString();

                switch (arg0.Content.ToString()) {
                    case "1":
                        length += 0;

                        break;

                    case "2":
                        length += 1;

                        break;

                    case "3":
                        length += 2;

                        break;

                    case "4":
                        length += 3;

                        break;

                    case "5":
                        length += 4;

                        break;
                }
            }

            // Both grids stay locked after the answer until btnAgain_Click re-enables the first.
            gridSub1.IsEnabled = false;
            gridSubSub1.IsEnabled = false;

            // The JinKevli resource must split on SharedState.ItemSeparator into at least 25 entries.
            txtRes.Text = _rm.GetString("JinKevli").Split(SharedState.ItemSeparator)[length];
        }

        /// <summary>
        /// Removes both red highlights and re-enables only the first grid. It empties lblAns so the
        /// next first choice gives a one-character label again.
        /// </summary>
        private void btnAgain_Click(object sender, RoutedEventArgs e)
        {
            _btn1.ClearValue(ForegroundProperty);
            _btnSubModuleSelected1.ClearValue(ForegroundProperty);

            gridSub1.IsEnabled = true;
            gridSubSub1.IsEnabled = false;

            lblAns.Content = "";
            txtRes.Text = _rm.GetString("headJin");
        }

        internal void FetchLanguageEntry()
        {
            try {
                // Codes 1 to 9 all select Hindi. Every other value, including 0, selects English.
                switch (LanguageCode) {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:

                        // Hindi
                        SharedState.LanguageName = "Hindi";
                        _rm = Globals.GetResourceManager("Hindi");
                        _font = new FontFamily("LeoPalmHindi01K010");
                        _fontSize = 18;
                        LanguageCode = 1;
                        break;

                    default:

                        // English
                        SharedState.LanguageName = "English";
                        _rm = Globals.GetResourceManager("English");
                        _font = new FontFamily("LeopalmEng01");
                        _fontSize = 12;
                        LanguageCode = 0;
                        break;
                }

                // SharedState.LanguageName must be assigned above before this query is built from it.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName
                    + "' and schselect>=1");
                // UserInterfaceSetup comes last because it needs _rm, _font and _fontSize from the
                // switch.
                SharedState.LoadFonts();
                SharedState.LoadColours();
                UserInterfaceSetup();
            }
            catch (Exception ex) {
                // Errors are shown, not rethrown, with the current method's name taken from a new
                // StackFrame. Whatever was set before the failure stays in place.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void UserInterfaceSetup()
        {
            try {
                // The title is entry 5 (zero-based) of the separator-delimited "Modules" list.
                lblModuleName.Content = _rm.GetString("Modules").Split(SharedState.ItemSeparator)[5];
                btnAgain.Content = _rm.GetString("tarotAgain");
                txtRes.Text = _rm.GetString("headJin");
                InitialControlStatusSetup();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void InitialControlStatusSetup()
        {
            try {
                lblModuleName.FontFamily = _font;
                // The title is 1.5 times the body size: 27 for Hindi's 18, and 18 for English's
                // 12.
                lblModuleName.FontSize = _fontSize * 1.5;

                // Main Grid
                var eResult = from c in gridSub1.Children.OfType<Button>()
                              select c;
                // OfType skips non-Button children, so only buttons directly in each grid get the
                // language font.
                Array.ForEach(eResult.ToArray(), SubSubButtonSetup);

                // Sub Grid
                var ieQuery = from c in gridSubSub1.Children.OfType<Button>()
                              select c;
                Array.ForEach(ieQuery.ToArray(), SubSubButtonSetup);

                btnAgain.FontFamily = _font;
                btnAgain.FontSize = _fontSize;

                txtRes.FontFamily = _font;
                txtRes.FontSize = _fontSize;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void SubSubButtonSetup(Button bb)
        {
            bb.FontFamily = _font;
            bb.FontSize = _fontSize;
        }
    }
}
