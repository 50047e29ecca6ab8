/*
 * A menu screen that, when loaded, chooses a language from LanguageCode, loads strings, fonts and
 * colours into shared state, and then labels twenty menu entries and sets their tooltips. Clicking
 * an entry adds a new child screen, carrying the same LanguageCode, to Grid1. The last entry and a
 * close button clear the parent's children, which removes this screen and anything else in that
 * parent. The steps in SetButtonStyle must run in order: the switch sets ResText, LeoFont and fs
 * before SetFontToAll reads them.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DrariVo {
    public partial class FrmHorary : UserControl {
        public FrmHorary()
        {
            // Builds the controls declared in the markup. Language setup waits for the Loaded
            // event, so a LanguageCode assigned after construction but before loading is still
            // used.
            InitializeComponent();
        }

        /// <summary>
        /// Only 0 gives the English tooltip wording. Codes 1 to 9 all select Hindi, and any other
        /// code loads English resources. The value is copied unchanged to every child screen opened
        /// from here.
        /// </summary>
        public byte LanguageCode;

        // resource manager object for all strings   
        System.Resources.ResourceManager ResText;

        // font family and size for graphical strings
        FontFamily LeoFont;
        int fs;

        /// <summary>
        /// WPF can raise Loaded more than once, for example when the control is re-added to the
        /// tree, and each time the language, fonts and labels are applied again.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            // set button style
            SetButtonStyle();
            this.Background = SharedState.ScreenBackground;
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
            MyMessageBox win2 = new MyMessageBox {
                                                     lang = this.LanguageCode
                                                 };
            // ResText is assigned only in SetButtonStyle, so this needs Loaded to have run first.
            win2.SetTextBoxText(ResText.GetString("infoLeoQuery"));
            // ShowDialog is modal and blocks until the box is closed.
            win2.ShowDialog();
        }

        /// <summary>
        /// Casts the parent to Panel and clears all of its children, this control included.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e) {
            ((Panel)this.Parent).Children.Clear();
        }

        internal void SetButtonStyle() {
            // If any step fails, such as a missing resource, the query or a font load, a message
            // box shows the error and this method's name, and the remaining steps are skipped.
            try
            // set font, language and button style
            {
                // Cases 1 through 9 produce the same settings. For example, LanguageCode 4 gives
                // Hindi resources with fs 18, while 0 or 10 gives English with fs 12.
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
                        // This is shared state in SharedState, so the choice made here also applies
                        // to any other screen that reads it. It must be set before the query
                        // below, which embeds it.
                        SharedState.LanguageName = "Hindi";
                        ResText = Globals.GetResourceManager("Hindi");
                        LeoFont = new FontFamily("LeoPalmHindi01K010");
                        this.fs = 18;
                        break;
                    default:
                        SharedState.LanguageName = "English";
                        ResText = Globals.GetResourceManager("English");
                        LeoFont = new FontFamily("LeopalmEng01");
                        this.fs = 12;
                        break;
                }

                // load fonts & unicodes into memory
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                // Runs after FontScheme is read for the chosen language. SetFontToAll comes last
                // because it uses ResText and LeoFont from the switch.
                SharedState.LoadFonts();
                SharedState.LoadColours();
                SetFontToAll();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        private void SetFontToAll() {
            try {
                // The resource's own comma string, used further down to split TitlesNm.
                string strComma = ResText.GetString("Comma");
                // Modules needs at least 19 items, and item i labels entry i+1. If there are
                // fewer, an index exception is caught below, and the remaining labels and their
                // tooltips are left unset.
                string[] resulta = ResText.GetString("Modules").Split(new char[] { SharedState.ItemSeparator });

                // menu labels and their tooltips are from 1 to 19
                Label[] menuLabels = {
                    LVMenu1, LVMenu2, LVMenu3, LVMenu4, LVMenu5, LVMenu6, LVMenu7, LVMenu8, LVMenu9, LVMenu10,
                    LVMenu11, LVMenu12, LVMenu13, LVMenu14, LVMenu15, LVMenu16, LVMenu17, LVMenu18, LVMenu19
                };
                // Each Viewbox takes the tooltip for the label at the same index. menuLabels,
                // menuBoxes and paddings must stay the same length, because the loop indexes all
                // three by menuLabels.Length.
                Viewbox[] menuBoxes = {
                    LVOpenMenu1, LVOpenMenu2, LVOpenMenu3, LVOpenMenu4, LVOpenMenu5, LVOpenMenu6, LVOpenMenu7, LVOpenMenu8, LVOpenMenu9, LVOpenMenu10,
                    LVOpenMenu11, LVOpenMenu12, LVOpenMenu13, LVOpenMenu14, LVOpenMenu15, LVOpenMenu16, LVOpenMenu17, LVOpenMenu18, LVOpenMenu19
                };
                // Trailing spaces added to each label, matched by index. For example, entry 1 gets
                // eight spaces and entry 2 gets none.
                string[] paddings = {
                    "        ", "", "        ", "        ", "       ", "", "   ", "      ", "   ", "        ",
                    "", "       ", "        ", "     ", "     ", "     ", "     ", "       ", "        "
                };

                for (int i = 0; i < menuLabels.Length; i++) {
                    menuLabels[i].Content = resulta[i] + paddings[i];
                    // The tooltip uses LeoFont at size fs, while the label fonts are set later by
                    // SetFontStyle.
                    ToolTip tooltip = new ToolTip { FontFamily = this.LeoFont, FontSize = this.fs,
                        Content = LanguageCode == 0
                        ? "Open " + resulta[i] : resulta[i] + " [k¨ysa"
                    };
                    menuBoxes[i].ToolTip = tooltip;
                }

                // TitlesNm is split on the Comma string, not on ItemSeparator. It needs at least
                // 12 entries, since index 11 names entry 20 and index 3 leads its non-English
                // tooltip.
                string[] resultb = ResText.GetString("TitlesNm").Split(new string[] { strComma }, StringSplitOptions.None);
                LVMenu20.Content = resultb[11] + "            ";
                ToolTip tooltip20 = new ToolTip { FontFamily = this.LeoFont, FontSize = this.fs,
                    Content = LanguageCode == 0
                    ? "Close LeoQuery" : resultb[3] + " " + resultb[11].ToString()
                };
                LVOpenMenu20.ToolTip = tooltip20;

                // Runs after all the text is set, and overrides label fonts with the theme font.
                // Tooltips keep LeoFont.
                this.SetFontStyle();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Gives all twenty labels SharedState.Theme.LabelFont at size fs, which is 18 for Hindi
        /// and 12 for English. An exception stops the remaining assignments and is shown in a
        /// message box.
        /// </summary>
        private void SetFontStyle() {
            try {
                // set content font
                LVMenu1.FontFamily = SharedState.Theme.LabelFont;
                LVMenu1.FontSize = this.fs;
                LVMenu2.FontFamily = SharedState.Theme.LabelFont;
                LVMenu2.FontSize = this.fs;
                LVMenu3.FontFamily = SharedState.Theme.LabelFont;
                LVMenu3.FontSize = this.fs;
                LVMenu4.FontFamily = SharedState.Theme.LabelFont;
                LVMenu4.FontSize = this.fs;
                LVMenu5.FontFamily = SharedState.Theme.LabelFont;
                LVMenu5.FontSize = this.fs;
                LVMenu6.FontFamily = SharedState.Theme.LabelFont;
                LVMenu6.FontSize = this.fs;
                LVMenu7.FontFamily = SharedState.Theme.LabelFont;
                LVMenu7.FontSize = this.fs;
                LVMenu8.FontFamily = SharedState.Theme.LabelFont;
                LVMenu8.FontSize = this.fs;
                LVMenu9.FontFamily = SharedState.Theme.LabelFont;
                LVMenu9.FontSize = this.fs;
                LVMenu10.FontFamily = SharedState.Theme.LabelFont;
                LVMenu10.FontSize = this.fs;
                LVMenu11.FontFamily = SharedState.Theme.LabelFont;
                LVMenu11.FontSize = this.fs;
                LVMenu12.FontFamily = SharedState.Theme.LabelFont;
                LVMenu12.FontSize = this.fs;
                LVMenu13.FontFamily = SharedState.Theme.LabelFont;
                LVMenu13.FontSize = this.fs;
                LVMenu14.FontFamily = SharedState.Theme.LabelFont;
                LVMenu14.FontSize = this.fs;
                LVMenu15.FontFamily = SharedState.Theme.LabelFont;
                LVMenu15.FontSize = this.fs;
                LVMenu16.FontFamily = SharedState.Theme.LabelFont;
                LVMenu16.FontSize = this.fs;
                LVMenu17.FontFamily = SharedState.Theme.LabelFont;
                LVMenu17.FontSize = this.fs;
                LVMenu18.FontFamily = SharedState.Theme.LabelFont;
                LVMenu18.FontSize = this.fs;
                LVMenu19.FontFamily = SharedState.Theme.LabelFont;
                LVMenu19.FontSize = this.fs;
                LVMenu20.FontFamily = SharedState.Theme.LabelFont;
                LVMenu20.FontSize = this.fs;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }


        /// <summary>
        /// This handler and those below share one pattern: create a new screen, copy LanguageCode,
        /// and add it to Grid1 on top of the menu. Earlier screens are not removed, so repeated
        /// clicks add more instances.
        /// </summary>
        private void LVOpenMenu5_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmRamShalaka win2 = new FrmRamShalaka {
                LanguageCode = this.LanguageCode
            };
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu14_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmRamalPrashna win2 = new FrmRamalPrashna();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu16_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            Frm16AnkShakunavli win2 = new Frm16AnkShakunavli();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu10_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmAnkShakunavli win2 = new FrmAnkShakunavli();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu13_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmVinodManjari win2 = new FrmVinodManjari();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu15_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmRamalShakunavli win2 = new FrmRamalShakunavli();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu17_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmGarbiniPrashna win2 = new FrmGarbiniPrashna();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu18_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmTeesaYantra win2 = new FrmTeesaYantra();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu8_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmBoxof15 win2 = new FrmBoxof15();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu9_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmJinKevliShakunavli win2 = new FrmJinKevliShakunavli();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmGautamKevliMahaVidya win2 = new FrmGautamKevliMahaVidya();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmPasavli win2 = new FrmPasavli();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu7_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmSantanPrashna win2 = new FrmSantanPrashna();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu11_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmKaryaPrichha win2 = new FrmKaryaPrichha();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu12_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmYugadiDevi win2 = new FrmYugadiDevi();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu6_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmSagarChakra win2 = new FrmSagarChakra();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmRamalChart win2 = new FrmRamalChart();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        private void LVOpenMenu1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            FrmRamalNakshatra win2 = new FrmRamalNakshatra();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        /// <summary>
        /// A second handler for LVOpenMenu13 that opens a different screen from the one above.
        /// Which of the two runs depends on the markup's wiring.
        /// </summary>
        private void LVOpenMenu13_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e) {
            FrmRamalNumber win2 = new FrmRamalNumber();
            win2.LanguageCode = this.LanguageCode;
            this.Grid1.Children.Add(win2);
        }

        /// <summary>
        /// Casts the parent to Grid, whereas Button_Click_1 casts it to Panel. The cast throws if
        /// the parent is not a Grid.
        /// </summary>
        private void LVOpenMenu20_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            ((Grid)this.Parent).Children.Clear();
        }

    }
}
