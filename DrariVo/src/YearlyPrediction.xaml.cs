/*
 * Shows a header label and twelve rashi labels, and hosts one YearlyRashiDetails control in
 * GRashidet that displays the rashi picked by clicking a StackPanel. Prop_Load must run before the
 * labels are used: it sets the language, resource manager and fonts, then applies fonts, colours
 * and texts in that order. GetMoreDetails reuses one details instance and, depending on
 * languageChangeFlag, either rebuilds the grid around it or refreshes it in place. RashiSource
 * turns a click into a selected rashi number and always takes the rebuild path.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Windows.Input;
using DallaRa;


namespace DrariVo
{
    public sealed partial class YearlyPrediction : System.Windows.Controls.UserControl
    {
        #region Variable Decalaration..

        /// <summary>
        /// Created lazily on the first GetMoreDetails call and then reused, so its cancelled flag
        /// carries over between calls.
        /// </summary>
        YearlyRashiDetails objRashiDetails;
        ScreenTheme fontSet;
        ResourceManager rm;
        /// <summary>
        /// SetLanguage receives fFrm and iFontSize by reference, so these initial values hold only
        /// until Prop_Load runs.
        /// </summary>
        FontFamily fFrm = new FontFamily("LeoPalmEng01");
        int iBgClr = 20, iFontSize = 20;
        internal byte languageCode;
        /// <summary>
        /// Zero makes GetMoreDetails clear and refill the grid; any other value makes it refresh
        /// the existing details in place.
        /// </summary>
        internal byte languageChangeFlag;
        /// <summary>
        /// Filled by LoadLabelProp; it needs at least twelve entries, or indexing the names throws
        /// IndexOutOfRangeException.
        /// </summary>
        string[] RashiArr;
        string comma;
        /// <summary>
        /// Taken from the clicked panel's Tag in RashiSource.
        /// </summary>
        internal int selectedRashi;

        #endregion 

        #region YearlyPrediction Constructor...
        public YearlyPrediction()
        {
            InitializeComponent();
        }
        #endregion 

        #region Function calling from Daily Prediction

        /// <summary>
        /// rashiNo is passed unchanged to SetSelectedRashi; the language code is copied into the
        /// details control before each InitControl, so it renders in the current language.
        /// </summary>
        public void GetMoreDetails(int rashiNo)
        {
            if (objRashiDetails == null)
            {
                objRashiDetails = new YearlyRashiDetails();
                
            }
            // The grid is cleared before the details control is added again, because WPF throws if
            // an element that still has a parent is added to another panel.
            if (languageChangeFlag == 0)
            {
                // Resetting cancelled here lets later in-place refreshes through the else branch
                // run again.
                objRashiDetails.cancelled = false;
                GRashidet.Children.Clear();
                objRashiDetails.languageCode = this.languageCode;
                objRashiDetails.InitControl();
                objRashiDetails.SetSelectedRashi(rashiNo);
                GRashidet.Children.Add(objRashiDetails);
               
            }
            else
            {
                // If the details control was cancelled, a language change leaves it untouched, and
                // nothing is updated.
                if (objRashiDetails.cancelled == false)
                {
                    objRashiDetails.languageCode = this.languageCode;
                    objRashiDetails.InitControl();
                    objRashiDetails.SetSelectedRashi(rashiNo);
                }
            }
        }
        #endregion 
		
		#region Load Properties...

       internal void Prop_Load()
        {
            // Fills languageCode, rm, fFrm and iFontSize by reference; rm must be set here before
            // LoadLabelProp reads strings from it.
            SharedState.SetLanguage(ref this.languageCode, ref this.rm, ref this.fFrm, ref this.iFontSize);
            // Single quotes in the language name are doubled so that a name such as O'Neil stays
            // one SQL string literal; the scalar result becomes the font scheme.
            SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName.Replace("'", "''") + "' and schselect>=1");
            // The query text is stored in SharedState.FontScheme before DBConnection and FontSelection
            // are called; keep that order.
            SharedState.LoadFonts();
            fontSet = SharedState.LoadColours();
            // Needs fontSet from the line above, or every label access fails with a null
            // reference.
            LoadCaption();
            ExecProp();
            LoadLabelProp();
        }
        #endregion 

        #region Load Label Properties..

        void LoadLabelProp()
        {
            // This separator splits every list resource below, so it is read first.
            comma = rm.GetString("Comma");
            // Takes the sixteenth item, index 15, so DailyPredictionStr must hold at least sixteen
            // separated entries.
            lblDailyPred.Content = rm.GetString("DailyPredictionStr").Split(new string[] { comma }, StringSplitOptions.None)[15];
            RashiArr = rm.GetString("AstroRasiNm").Split(new string[] { comma }, StringSplitOptions.None);
            // Name index i goes to lblRashi(i+1), for example RashiArr[0] to lblRashi1.
            lblRashi1.Content = RashiArr[0];
            lblRashi2.Content = RashiArr[1];
            lblRashi3.Content = RashiArr[2];
            lblRashi4.Content = RashiArr[3];
            lblRashi5.Content = RashiArr[4];
            lblRashi6.Content = RashiArr[5];
            lblRashi7.Content = RashiArr[6];
            lblRashi8.Content = RashiArr[7];
            lblRashi9.Content = RashiArr[8];
            lblRashi10.Content = RashiArr[9];
            lblRashi11.Content = RashiArr[10];
            lblRashi12.Content = RashiArr[11];
        }
        #endregion 

        #region 1st font execution Loading..

        /// <summary>
        /// Gives the header and all twelve rashi labels the same font and size from fontSet.
        /// </summary>
        void LoadCaption()
        {
            lblDailyPred.FontFamily = fontSet.LabelFont;
            lblDailyPred.FontSize = fontSet.LabelFontSize;

            lblRashi1.FontFamily = fontSet.LabelFont;
            lblRashi1.FontSize = fontSet.LabelFontSize;

            lblRashi2.FontFamily = fontSet.LabelFont;
            lblRashi2.FontSize = fontSet.LabelFontSize;

            lblRashi3.FontFamily = fontSet.LabelFont;
            lblRashi3.FontSize = fontSet.LabelFontSize;

            lblRashi4.FontFamily = fontSet.LabelFont;
            lblRashi4.FontSize = fontSet.LabelFontSize;

            lblRashi5.FontFamily = fontSet.LabelFont;
            lblRashi5.FontSize = fontSet.LabelFontSize;

            lblRashi6.FontFamily = fontSet.LabelFont;
            lblRashi6.FontSize = fontSet.LabelFontSize;

            lblRashi7.FontFamily = fontSet.LabelFont;
            lblRashi7.FontSize = fontSet.LabelFontSize;

            lblRashi8.FontFamily = fontSet.LabelFont;
            lblRashi8.FontSize = fontSet.LabelFontSize;

            lblRashi9.FontFamily = fontSet.LabelFont;
            lblRashi9.FontSize = fontSet.LabelFontSize;

            lblRashi10.FontFamily = fontSet.LabelFont;
            lblRashi10.FontSize = fontSet.LabelFontSize;

            lblRashi11.FontFamily = fontSet.LabelFont;
            lblRashi11.FontSize = fontSet.LabelFontSize;

            lblRashi12.FontFamily = fontSet.LabelFont;
            lblRashi12.FontSize = fontSet.LabelFontSize;

        }
        #endregion 

        #region Execute Properties..

        /// <summary>
        /// Applies the refreshed shared theme's label colours to the header and the twelve rashi
        /// labels.
        /// </summary>
        void ExecProp()
        {
            // Refreshes the shared SharedState.Theme from SharedState.ColourScheme, so other readers of SharedState.Theme
            // see this change too.
            SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);

            // Each label gets its own brush object; all are built from the same two theme colours.
            lblDailyPred.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblDailyPred.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi1.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi1.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi2.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi2.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi3.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi3.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi4.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi4.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi5.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi5.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi6.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi6.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi7.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi7.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi8.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi8.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi9.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi9.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi10.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi10.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi11.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi11.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            lblRashi12.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            lblRashi12.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
        }

        #endregion 

        #region Mouse Down event..

        void RashiSource(object sender, MouseButtonEventArgs e)
        {
            // The cast throws InvalidCastException if this handler is attached to anything but a
            // StackPanel.
            StackPanel objStkPnl = (StackPanel)sender;
            // Convert.ToInt32 accepts a Tag such as the string "3" or a boxed int and gives 3; a
            // null Tag gives 0.
            selectedRashi = Convert.ToInt32(objStkPnl.Tag);
            // Forcing the rebuild path means every click clears the cancelled state and shows the
            // details again.
            languageChangeFlag = 0;
            GetMoreDetails(selectedRashi);

        }

        #endregion 
    }
}
