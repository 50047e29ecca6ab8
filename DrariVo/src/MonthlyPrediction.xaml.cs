/*
 * Shows a heading and twelve clickable sign labels, plus one reused detail control that shows the
 * monthly prediction for the chosen sign. UpdateLanguage reads language, font and colour settings
 * from SharedState, then restyles the labels and relabels them from resource strings. Clicking a
 * sign panel reads its number from the panel's Tag and sets languageChangeFlag to 0. It then calls
 * SetDetailValues, which reloads the detail control and attaches it to gridPred. A nonzero
 * languageChangeFlag makes SetDetailValues refresh the attached control in place instead.
 */
using System;
using System.Media;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for MonthlyPrediction.xaml
    /// </summary>
    public sealed partial class MonthlyPrediction : UserControl
    {
        /// <summary>
        /// Filled by SetLanguageContent; entries 0 to 11 become the text of rashi1 to rashi12 in
        /// that order.
        /// </summary>
        string[] rashiNames;
        /// <summary>
        /// Passed by ref to SharedState.SetLanguage together with languageFontSize, so that call
        /// can replace both.
        /// </summary>
        FontFamily languageFont = new FontFamily("LeoPalmEng01");
        int TAMILFONTSIZE = 20;
        int languageFontSize = 20;
        /// <summary>
        /// Comes from SharedState.LoadColours in UpdateLanguage; UpdateFont reads its label font
        /// and size.
        /// </summary>
        ScreenTheme fontSet;
        ResourceManager rm;
        internal byte languageCode;
        /// <summary>
        /// Zero means the next SetDetailValues clears gridPred and reattaches the detail control;
        /// any other value means it only refreshes it in place.
        /// </summary>
        internal byte languageChangeFlag;
        /// <summary>
        /// Sign number from the Tag of the last clicked panel.
        /// </summary>
        internal int m_rashi;

        /// <summary>
        /// Created on first use in SetDetailValues and reused for every later sign and language.
        /// </summary>
        MonthlyRashiDetails monthlyDetails;
        public MonthlyPrediction()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Shows the prediction for sign i (1–12, from the sign tags). With languageChangeFlag 0 the single
        /// detail control is reloaded and reattached; otherwise it is reloaded in place, and only
        /// while done is false.
        /// </summary>
        public void SetDetailValues(int i)
        {
            if (monthlyDetails == null)
                monthlyDetails = new MonthlyRashiDetails();
            if (languageChangeFlag == 0)
            {
                monthlyDetails.isClosed = false;
                // Clear must come before Add because monthlyDetails is the same instance every time, and
                // adding an element already in Children throws.
                this.gridPred.Children.Clear();
                monthlyDetails.languageCode = languageCode;
                monthlyDetails.InitControl();
                monthlyDetails.SetSelectedRashi(i);
                this.gridPred.Children.Add(monthlyDetails);
            }
            else
            {
                // A control marked closed is left alone here; only a click, which resets the flag
                // to 0, brings it back.
                if (!monthlyDetails.isClosed)
                {
                    monthlyDetails.languageCode = languageCode;
                    monthlyDetails.InitControl();
                    monthlyDetails.SetSelectedRashi(i);
                }
            }
        }
        /// <summary>
        /// GetConstant must run first because it fills rm, which SetLanguageContent splits, and
        /// languageCode, which SetDetailValues passes on as Rid.
        /// </summary>
        internal void UpdateLanguage()
        {
            SharedState.SetLanguage(ref languageCode, ref rm, ref languageFont, ref languageFontSize);
            // Single quotes in the language name are doubled so they stay inside the SQL string
            // literal, and a null name becomes an empty string.
            SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + (SharedState.LanguageName ?? "").Replace("'", "''") + "' and schselect>=1");
            SharedState.LoadFonts();
            // UpdateFont depends on fontSet being assigned here, so this must stay before it.
            fontSet = SharedState.LoadColours();
            UpdateFont();
            UpdateColor();
            SetLanguageContent();
        }
        void SetLanguageContent()
        {
            // The list separator is itself a resource string, so each language's resources can
            // choose how their lists are split.
            string[] sep = new string[] { rm.GetString("Comma") };
            // The heading uses the fourteenth entry, index 13; a resource with fewer than fourteen
            // entries throws IndexOutOfRangeException.
            heading.Content = rm.GetString("DailyPredictionStr").Split(sep, StringSplitOptions.None)[13];
            // At least twelve entries are needed, or the assignments below throw.
            rashiNames = rm.GetString("AstroRasiNm").Split(sep, StringSplitOptions.None);
            rashi1.Content = rashiNames[0];
            rashi2.Content = rashiNames[1];
            rashi3.Content = rashiNames[2];
            rashi4.Content = rashiNames[3];
            rashi5.Content = rashiNames[4];
            rashi6.Content = rashiNames[5];
            rashi7.Content = rashiNames[6];
            rashi8.Content = rashiNames[7];
            rashi9.Content = rashiNames[8];
            rashi10.Content = rashiNames[9];
            rashi11.Content = rashiNames[10];
            rashi12.Content = rashiNames[11];
           

        }
        void UpdateFont()
        {
            heading.FontFamily = fontSet.LabelFont;
            heading.FontSize = fontSet.LabelFontSize;
            rashi1.FontFamily = fontSet.LabelFont;
            rashi1.FontSize = fontSet.LabelFontSize;
            rashi2.FontFamily = fontSet.LabelFont;
            rashi2.FontSize = fontSet.LabelFontSize;
            rashi3.FontFamily = fontSet.LabelFont;
            rashi3.FontSize = fontSet.LabelFontSize;
            rashi4.FontFamily = fontSet.LabelFont;
            rashi4.FontSize = fontSet.LabelFontSize;
            rashi5.FontFamily = fontSet.LabelFont;
            rashi5.FontSize = fontSet.LabelFontSize;
            rashi6.FontFamily = fontSet.LabelFont;
            rashi6.FontSize = fontSet.LabelFontSize;
            rashi7.FontFamily = fontSet.LabelFont;
            rashi7.FontSize = fontSet.LabelFontSize;
            rashi8.FontFamily = fontSet.LabelFont;
            rashi8.FontSize = fontSet.LabelFontSize;
            rashi9.FontFamily = fontSet.LabelFont;
            rashi9.FontSize = fontSet.LabelFontSize;
            rashi10.FontFamily = fontSet.LabelFont;
            rashi10.FontSize = fontSet.LabelFontSize;
            rashi11.FontFamily = fontSet.LabelFont;
            rashi11.FontSize = fontSet.LabelFontSize;
            rashi12.FontFamily = fontSet.LabelFont;
            rashi12.FontSize = fontSet.LabelFontSize;
        }
        void UpdateColor()
        {
            // Colours come from SharedState.Theme, rebuilt here from ColourScheme, rather than
            // from fontSet; each label gets its own new brushes.
            SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);
            Label[] labels = new Label[] { heading, rashi1, rashi2, rashi3, rashi4, rashi5, rashi6, rashi7, rashi8, rashi9, rashi10, rashi11, rashi12 };
            foreach (Label lbl in labels)
            {
                lbl.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
                lbl.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            }
        }
        private void rasi_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            StackPanel sp = (StackPanel)sender;
            // Convert.ToInt32 turns a string Tag such as "7" into 7, and a null Tag into 0.
            m_rashi = Convert.ToInt32(sp.Tag);
            // Clicks always force the full reload path, which also clears isClosed on the detail
            // control.
            languageChangeFlag = 0;
            SetDetailValues(m_rashi);
        }
    
    }
}
