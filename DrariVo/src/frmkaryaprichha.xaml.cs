/*
 * A three-roll dice reading whose result comes from a localized resource list. FetchLanguageEntry
 * selects language, font and size, then fills button texts and applies fonts. btn1 rolls all three
 * faces at once but reveals only the first; btn2 and btn3 reveal the rest in turn. btn3 then maps
 * the three shown faces to an entry of the "KaryaPrichha" list. Only one button is enabled at a
 * time, which keeps the rolls in order, and btnAgain_Click returns to the first roll.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrariVo
{
    public partial class FrmKaryaPrichha
    {
        public FrmKaryaPrichha()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by the host before load; FetchLanguageEntry rewrites it to 1 for Hindi or 0 for
        /// English before it reaches the info dialog.
        /// </summary>
        public byte LanguageCode;
        private ResourceManager _rm;
        private FontFamily _font;
        private int _fontSize;
        /// <summary>
        /// Holds the three faces of the current roll, written together by btn1_Click and read one
        /// at a time by the reveal steps.
        /// </summary>
        private string[] _arg;
        /// <summary>
        /// The faces to roll from; only indices 0 to 3 are ever read.
        /// </summary>
        private string[] _arg1;

        /// <summary>
        /// Only btn1 starts enabled, so the first roll always comes first.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            FetchLanguageEntry();
            btn1.IsEnabled = true;
            btn2.IsEnabled = false;
            btn3.IsEnabled = false;
        }

        private void btnSubModule_Click(object sender, RoutedEventArgs e)
        {
            var op = new MyMessageBox { lang = LanguageCode };
            op.SetTextBoxText(_rm.GetString("infoKarya"));
            op.ShowDialog();
        }

        private void btnDismiss_Click(object sender, RoutedEventArgs e)
        {
            ((Grid)Parent).Children.Clear();
        }

        private void btn1_Click(object sender, RoutedEventArgs e)
        {
            txtRes.ScrollToHome();
            btn1.Foreground = Brushes.Red;
            var tt = new Random();
            // Random.Next(0, 4) excludes the upper bound, so each face is one of four entries,
            // giving 4 × 4 × 4 = 64 outcomes.
            _arg[0] = _arg1[tt.Next(0, 4)];
            _arg[1] = _arg1[tt.Next(0, 4)];
            _arg[2] = _arg1[tt.Next(0, 4)];
            lbl11.Content = _arg[0];
            // The later labels are blanked so a reroll never shows faces from the previous one.
            lbl21.Content = "";
            lbl31.Content = "";

            btn1.IsEnabled = false;
            btn2.IsEnabled = true;
            btn3.IsEnabled = false;
        }

        private void btn2_Click(object sender, RoutedEventArgs e)
        {
            txtRes.ScrollToHome();
            btn2.Foreground = Brushes.Red;
            lbl21.Content = _arg[1];
            btn1.IsEnabled = false;
            btn2.IsEnabled = false;
            btn3.IsEnabled = true;
        }

        private void btn3_Click(object sender, RoutedEventArgs e)
        {
            txtRes.ScrollToHome();
            btn3.Foreground = Brushes.Red;
            lbl31.Content = _arg[2];
            btn1.IsEnabled = false;
            btn2.IsEnabled = false;
            btn3.IsEnabled = false;

            // The 64 keys list every three-letter string over A, B, D, J in order. A key's index
            // is therefore 16 × first + 4 × second + third, with A=0, B=1, D=2, J=3; for example,
            // "BDA" gives 16 + 8 + 0 = 24.
            var JAR = new[] { "AAA", "AAB", "AAD", "AAJ", "ABA", "ABB", "ABD", "ABJ", "ADA", "ADB", "ADD", "ADJ", "AJA", "AJB", "AJD", "AJJ", "BAA", "BAB", "BAD", "BAJ", "BBA", "BBB", "BBD", "BBJ", "BDA", "BDB", "BDD", "BDJ", "BJA", "BJB", "BJD", "BJJ", "DAA", "DAB", "DAD", "DAJ", "DBA", "DBB", "DBD", "DBJ", "DDA", "DDB", "DDD", "DDJ", "DJA", "DJB", "DJD", "DJJ", "JAA", "JAB", "JAD", "JAJ", "JBA", "JBB", "JBD", "JBJ", "JDA", "JDB", "JDD", "JDJ", "JJA", "JJB", "JJD", "JJJ" };

            // The key is read back from the labels, so the faces must be single letters from that
            // set. Any other key makes IndexOf return -1 and the indexer throw, and this handler
            // does not catch it.
            txtRes.Text =
                _rm.GetString("KaryaPrichha")
                    .Split(SharedState.ItemSeparator)[Array.IndexOf(JAR, lbl11.Content.ToString() + lbl21.Content.ToString() + lbl31.Content.ToString())];
        }

        /// <summary>
        /// _arg is left as it is because the next btn1_Click overwrites all three faces before any
        /// is shown.
        /// </summary>
        private void btnAgain_Click(object sender, RoutedEventArgs e)
        {
            btn1.ClearValue(ForegroundProperty);
            btn2.ClearValue(ForegroundProperty);
            btn3.ClearValue(ForegroundProperty);
            btn1.IsEnabled = true;
            btn2.IsEnabled = false;
            btn3.IsEnabled = false;

            lbl11.Content = "";
            lbl21.Content = "";
            lbl31.Content = "";
            txtRes.Text = _rm.GetString("headKarya");
        }

        internal void FetchLanguageEntry()
        {
            try {
                // Codes 1 to 9 select Hindi and rewrite the code to 1; anything else selects
                // English and rewrites it to 0.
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

                // Runs after the switch because the query is built from the LanguageName just set.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName
                    + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                // UserInterfaceSetup comes last because it needs _rm, _font and _fontSize from the
                // switch.
                UserInterfaceSetup();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void UserInterfaceSetup()
        {
            try {
                // The title is entry 9 (zero-based) of the "Modules" list.
                lblModuleName.Content = _rm.GetString("Modules").Split(SharedState.ItemSeparator)[9];
                btn1.Content = _rm.GetString("karyaDice1");
                btn2.Content = _rm.GetString("karyaDice2");
                btn3.Content = _rm.GetString("karyaDice3");
                btnAgain.Content = _rm.GetString("tarotAgain");
                txtRes.Text = _rm.GetString("headKarya");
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
                // The title is 1.5 times the body size: 27 for Hindi, 18 for English.
                lblModuleName.FontSize = _fontSize * 1.5;
                btn1.FontFamily = _font;
                btn1.FontSize = _fontSize;
                btn2.FontFamily = _font;
                btn2.FontSize = _fontSize;
                btn3.FontFamily = _font;
                btn3.FontSize = _fontSize;
                btnAgain.FontFamily = _font;
                btnAgain.FontSize = _fontSize;
                txtRes.FontFamily = _font;
                txtRes.FontSize = _fontSize;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void txtQue_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
    }
}
