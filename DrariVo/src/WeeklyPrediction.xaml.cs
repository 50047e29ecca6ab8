/*
 * A user control that shows twelve rashi name labels, styled and filled from the current language,
 * and hosts a single WeeklyRashiDetails panel in grdMain. ChangeLanguage drives setup:
 * SharedState.SetLanguage fills the language fields, then the font scheme, fonts and colours are
 * loaded and applied to the labels before their text is set from resources. A click on a rashi
 * StackPanel turns its Tag into an index, forces CurrentPageFlag to 0 and calls DrawPanel, which
 * rebuilds the shared panel for that index. SharedState.Theme, FontScheme and LanguageName are
 * shared state that ChangeLanguage and SetColorChanges replace.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace DrariVo
{
    public sealed partial class WeeklyPrediction : UserControl
    {
        /// <summary>
        /// Filled by SetLanguageChanges from the AstroRasiNm resource, so it stays null until
        /// ChangeLanguage has run.
        /// </summary>
        string[] CheckedRashiNames;

        /// <summary>
        /// The one detail panel, created lazily by DrawPanel and then kept, so its fields such as
        /// isClosed carry over between calls.
        /// </summary>
        WeeklyRashiDetails WPanel;
        System.Windows.Media.FontFamily fontf = new System.Windows.Media.FontFamily("LeoPalmEng01");
        int fontsize = 20;
        System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Passed by ref to SharedState.SetLanguage, so that call can replace it, and DrawPanel
        /// copies it into the panel's languageType.
        /// </summary>
        internal byte LanguageCode;
        int table_font_size = 20;
        /// <summary>
        /// The theme returned by SharedState.LoadColours; SetFontChanges reads it, which is why
        /// ChangeLanguage assigns it before that call.
        /// </summary>
        ScreenTheme fontSet;

        /// <summary>
        /// Index from 0 to 11 taken from the clicked StackPanel's Tag, kept after DrawPanel
        /// returns.
        /// </summary>
        internal int RashiIndex;
        /// <summary>
        /// 0 makes DrawPanel rebuild the panel, and any other value refreshes it in place.
        /// </summary>
        internal byte CurrentPageFlag;

        /// <summary>
        /// Separator text from the Comma resource; list resources are split on this whole string
        /// rather than on single characters.
        /// </summary>
        string strComma;
        public WeeklyPrediction()
        {
            InitializeComponent();
        }

        /// <summary>
        /// WPanel is created once and reused. With CurrentPageFlag 0 the grid is cleared and the
        /// panel re-added; otherwise it is reloaded in place only while isFirstLoad is false.
        /// </summary>
        public void DrawPanel(int Rashiindex)
        {
            if (WPanel == null)
            {
                WPanel = new WeeklyRashiDetails();
            }
            if (CurrentPageFlag == 0)
            {
                // Resetting isClosed after a rebuild lets later calls with a non-zero
                // CurrentPageFlag reach the in-place refresh branch.
                WPanel.isClosed = false;
                // Clearing first matters because adding an element already in grdMain.Children
                // would throw.
                grdMain.Children.Clear();
                WPanel.languageType = LanguageCode;
                // Both branches run the same sequence: languageType, then InitControl, then
                // InitSelected with the chosen index.
                WPanel.InitControl();
                WPanel.InitSelected(Rashiindex);
                grdMain.Children.Add(WPanel);
            }
            else
            {
                // While isClosed is true a non-zero CurrentPageFlag makes DrawPanel do nothing;
                // only a flag of 0 brings the panel back.
                if (WPanel.isClosed == false)
                {
                    WPanel.languageType = LanguageCode;
                    WPanel.InitControl();
                    WPanel.InitSelected(Rashiindex);
                }
            }
        }

        /// <summary>
        /// Order matters. SharedState.SetLanguage fills the language fields by ref, the font query uses SharedState.LanguageName, fontSet
        /// must exist before SetFontChanges, and SetLanguageChanges reads resourceMan.
        /// </summary>
        internal void ChangeLanguage()
        {
            SharedState.SetLanguage(ref LanguageCode, ref resourceMan, ref fontf, ref table_font_size);

            // The language name is placed inside quotes in the SQL text, and the scalar result
            // becomes the active font scheme.
            SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
            SharedState.LoadFonts();
            // Fonts are loaded before colours, and the returned theme is kept in fontSet for
            // SetFontChanges.
            fontSet = SharedState.LoadColours();
            SetFontChanges();
            // Colours are applied after fonts but before text, so labels are styled by the time
            // their content changes.
            SetColorChanges();
            SetLanguageChanges();
        }



        private void SetLanguageChanges()
        {

            // strComma must be read first because every split below uses it.
            strComma = resourceMan.GetString("Comma");

            // The heading is the twelfth entry (index 11) of the DailyPredictionStr list, so the
            // list needs at least twelve entries.
            this.lnbl_DailyPredictionStr.Content = resourceMan.GetString("DailyPredictionStr").Split(new string[] { strComma }, StringSplitOptions.None)[11];
            // StringSplitOptions.None keeps empty entries, so with a separator of "," the text
            // "A,,B" gives three entries and positions stay aligned with the labels.
            string[] AstroRashiNames = resourceMan.GetString("AstroRasiNm").Split(new string[] { strComma }, StringSplitOptions.None);
            // Names 0 to 11 go to lnbl_Rashi1 to lnbl_Rashi12, matching the StackPanel Tag values
            // 0 to 11, so a click passes the index of the name shown. The resource must hold
            // twelve names.
            CheckedRashiNames = AstroRashiNames;
            this.lnbl_Rashi1.Content = CheckedRashiNames[0];
            this.lnbl_Rashi2.Content = CheckedRashiNames[1];
            this.lnbl_Rashi3.Content = CheckedRashiNames[2];
            this.lnbl_Rashi4.Content = CheckedRashiNames[3];
            this.lnbl_Rashi5.Content = CheckedRashiNames[4];
            this.lnbl_Rashi6.Content = CheckedRashiNames[5];
            this.lnbl_Rashi7.Content = CheckedRashiNames[6];
            this.lnbl_Rashi8.Content = CheckedRashiNames[7];
            this.lnbl_Rashi9.Content = CheckedRashiNames[8];
            this.lnbl_Rashi10.Content = CheckedRashiNames[9];
            this.lnbl_Rashi11.Content = CheckedRashiNames[10];
            this.lnbl_Rashi12.Content = CheckedRashiNames[11];


        }

        private void SetFontChanges()
        {
            // The heading and all twelve names share fontSet's LabelFont and LabelFontSize, so one
            // theme change restyles them together.
            this.lnbl_DailyPredictionStr.FontFamily = fontSet.LabelFont;
            this.lnbl_DailyPredictionStr.FontSize = fontSet.LabelFontSize;

            lnbl_Rashi1.FontFamily = fontSet.LabelFont;
            lnbl_Rashi1.FontSize = fontSet.LabelFontSize;
            lnbl_Rashi2.FontFamily = fontSet.LabelFont;
            lnbl_Rashi2.FontSize = fontSet.LabelFontSize;
            lnbl_Rashi3.FontFamily = fontSet.LabelFont;
            lnbl_Rashi3.FontSize = fontSet.LabelFontSize;
            lnbl_Rashi4.FontFamily = fontSet.LabelFont;
            lnbl_Rashi4.FontSize = fontSet.LabelFontSize;
            lnbl_Rashi5.FontFamily = fontSet.LabelFont;
            lnbl_Rashi5.FontSize = fontSet.LabelFontSize;
            lnbl_Rashi6.FontFamily = fontSet.LabelFont;
            lnbl_Rashi6.FontSize = fontSet.LabelFontSize;
            lnbl_Rashi7.FontFamily = fontSet.LabelFont;
            lnbl_Rashi7.FontSize = fontSet.LabelFontSize;
            lnbl_Rashi8.FontFamily = fontSet.LabelFont;
            lnbl_Rashi8.FontSize = fontSet.LabelFontSize;
            lnbl_Rashi9.FontFamily = fontSet.LabelFont;
            lnbl_Rashi9.FontSize = fontSet.LabelFontSize;
            lnbl_Rashi10.FontFamily = fontSet.LabelFont;
            lnbl_Rashi10.FontSize = fontSet.LabelFontSize;
            lnbl_Rashi11.FontFamily = fontSet.LabelFont;
            lnbl_Rashi11.FontSize = fontSet.LabelFontSize;
            lnbl_Rashi12.FontFamily = fontSet.LabelFont;
            lnbl_Rashi12.FontSize = fontSet.LabelFontSize;
        }

        private void SetColorChanges()
        {
            // SharedState.Theme is replaced here from SharedState.ColourScheme, and VersionInfoMessage also reads its font
            // fields.
            SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);
            // Each label gets two new brushes built from the same LabelForeground and
            // LabelBackground colours of the theme set just above.
            lnbl_DailyPredictionStr.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_DailyPredictionStr.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi1.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi1.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi2.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi2.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi3.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi3.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi4.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi4.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi5.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi5.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi6.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi6.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi7.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi7.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi8.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi8.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi9.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi9.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi10.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi10.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi11.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi11.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            lnbl_Rashi12.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lnbl_Rashi12.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
        }

   
        /// <summary>
        /// Tag holds the index as text, "0" to "11". Setting CurrentPageFlag to 0 forces the full
        /// rebuild in DrawPanel.
        /// </summary>
        private void Span_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The cast requires this handler to be attached only to StackPanels; any other sender
            // throws InvalidCastException.
            System.Windows.Controls.StackPanel spn = (System.Windows.Controls.StackPanel)sender;
            // Convert.ToInt32 on a Tag of "7" gives 7, which points at the eighth name, shown in
            // lnbl_Rashi8; a null Tag gives 0.
            RashiIndex = Convert.ToInt32(spn.Tag);
            CurrentPageFlag = 0;
            // The stored RashiIndex is passed on, so the panel opens on the rashi that was
            // clicked.
            DrawPanel(RashiIndex);
        }
    }
}
