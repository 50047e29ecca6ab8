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

        YearlyRashiDetails objRashiDetails;
        FntStyleClass fntKundali;
        ResourceManager rm;
        /// <summary>
        /// Starting values; fFrm and iFontSize are passed by reference to LangFontDetail, which may
        /// replace them.
        /// </summary>
        FontFamily fFrm = new FontFamily("LeoPalmEng01");
        int iBgClr = 20, iFontSize = 20;
        internal byte iRashiID;
        internal byte iViewOpt;
        string[] RashiArr;
        string str;
        internal int iIndex;

        #endregion 

        #region YearlyPrediction Constructor...
        public YearlyPrediction()
        {
            InitializeComponent();
        }
        #endregion 

        #region Function calling from Daily Prediction

        public void GetMoreDetails(int iYear)
        {
            // Created once on first use and reused for every later click.
            if (objRashiDetails == null)
            {
                objRashiDetails = new YearlyRashiDetails();
                
            }
            if (iViewOpt == 0)
            {
                objRashiDetails.bYearlyView = false;
                // The same objRashiDetails instance is re-added each time; clearing first detaches
                // it, because a WPF element can have only one parent and adding it again would
                // throw.
                GRashidet.Children.Clear();
                objRashiDetails.iRashiID = this.iRashiID;
                objRashiDetails.ReLoadProperties();
                objRashiDetails.LoadData(iYear);
                GRashidet.Children.Add(objRashiDetails);
               
            }
            else
            {
                // In the other view mode the panel is left as it is, and data is reloaded only if
                // the details object is not already in yearly view.
                if (objRashiDetails.bYearlyView == false)
                {
                    objRashiDetails.iRashiID = this.iRashiID;
                    objRashiDetails.ReLoadProperties();
                    objRashiDetails.LoadData(iYear);
                }
            }
        }
        #endregion 
		
		#region Load Properties...

       internal void Prop_Load()
        {
            // Fills iRashiID, rm, fFrm and iFontSize by reference; rm must be set here before
            // LoadLabelProp reads strings from it.
            CommClass.LangFontDetail(ref this.iRashiID, ref this.rm, ref this.fFrm, ref this.iFontSize);
            // Single quotes in the language name are doubled so the value stays inside the SQL
            // string literal.
            CommClass.Strsql = CommClass.GetQuery("Select schname from fontmaster where schlang='" + CommClass.scLang.Replace("'", "''") + "' and schselect>=1");
            // The query text is stored in CommClass.Strsql before DBConnection and FontSelection
            // are called; keep that order.
            CommClass.DBConnection();
            fntKundali = CommClass.FontSelection();
            // Needs fntKundali from the line above, or every label access fails with a null
            // reference.
            LoadCaption();
            ExecProp();
            LoadLabelProp();
        }
        #endregion 

        #region Load Label Properties..

        void LoadLabelProp()
        {
            str = rm.GetString("Comma");
            // The resource must split into at least 16 parts on the "Comma" string or index 15
            // throws; StringSplitOptions.None keeps empty parts so positions stay fixed.
            lblDailyPred.Content = rm.GetString("DailyPredictionStr").Split(new string[] { str }, StringSplitOptions.None)[15];
            // AstroRasiNm needs at least 12 entries, one per sign label, in label order.
            RashiArr = rm.GetString("AstroRasiNm").Split(new string[] { str }, StringSplitOptions.None);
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

        void LoadCaption()
        {
            lblDailyPred.FontFamily = fntKundali.fontFamily;
            lblDailyPred.FontSize = fntKundali.fontSize;

            lblRashi1.FontFamily = fntKundali.fontFamily;
            lblRashi1.FontSize = fntKundali.fontSize;

            lblRashi2.FontFamily = fntKundali.fontFamily;
            lblRashi2.FontSize = fntKundali.fontSize;

            lblRashi3.FontFamily = fntKundali.fontFamily;
            lblRashi3.FontSize = fntKundali.fontSize;

            lblRashi4.FontFamily = fntKundali.fontFamily;
            lblRashi4.FontSize = fntKundali.fontSize;

            lblRashi5.FontFamily = fntKundali.fontFamily;
            lblRashi5.FontSize = fntKundali.fontSize;

            lblRashi6.FontFamily = fntKundali.fontFamily;
            lblRashi6.FontSize = fntKundali.fontSize;

            lblRashi7.FontFamily = fntKundali.fontFamily;
            lblRashi7.FontSize = fntKundali.fontSize;

            lblRashi8.FontFamily = fntKundali.fontFamily;
            lblRashi8.FontSize = fntKundali.fontSize;

            lblRashi9.FontFamily = fntKundali.fontFamily;
            lblRashi9.FontSize = fntKundali.fontSize;

            lblRashi10.FontFamily = fntKundali.fontFamily;
            lblRashi10.FontSize = fntKundali.fontSize;

            lblRashi11.FontFamily = fntKundali.fontFamily;
            lblRashi11.FontSize = fntKundali.fontSize;

            lblRashi12.FontFamily = fntKundali.fontFamily;
            lblRashi12.FontSize = fntKundali.fontSize;

        }
        #endregion 

        #region Execute Properties..

        void ExecProp()
        {
            // Refreshes the shared CommClass.DispClr from iClrIndex, so other readers of DispClr
            // see this change too.
            CommClass.DispClr = CommClass.DispColours(CommClass.iClrIndex);

            lblDailyPred.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblDailyPred.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi1.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi1.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi2.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi2.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi3.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi3.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi4.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi4.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi5.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi5.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi6.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi6.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi7.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi7.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi8.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi8.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi9.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi9.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi10.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi10.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi11.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi11.Background = new SolidColorBrush(CommClass.DispClr.bClr);

            lblRashi12.Foreground = new SolidColorBrush(CommClass.DispClr.fClr);
            lblRashi12.Background = new SolidColorBrush(CommClass.DispClr.bClr);
        }

        #endregion 

        #region Mouse Down event..

        void RashiSource(object sender, MouseButtonEventArgs e)
        {
            StackPanel objStkPnl = (StackPanel)sender;
            // Tag is a string in XAML, so Convert.ToInt32 parses it; the panels carry 1 to 12 in
            // the same order as lblRashi1 to lblRashi12.
            iIndex = Convert.ToInt32(objStkPnl.Tag);
            // Zero sends GetMoreDetails down the branch that clears the panel and always reloads.
            iViewOpt = 0;
            GetMoreDetails(iIndex);

        }

        #endregion 
    }
}
