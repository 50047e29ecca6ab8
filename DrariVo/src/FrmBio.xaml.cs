/*
 * Draws a one-month chart of three sine curves with periods of 23, 28 and 33 days, counted from a
 * chosen birth date, and lets the user page the chart by a month, a year or ten years. The chart's
 * start date is kept as "dd/MM/yyyy" text in lblCurrDt. Each navigation handler parses that label,
 * shifts the date, writes it back and calls FrmBioStrip(DateTime), which clears the canvas, draws
 * the grid and, when a birth date is selected, the curves and their extreme dates. frreset must
 * run before anything reads resManager or the fonts: it picks the language, loads shared fonts and
 * colours, then applies captions, fonts and theme colours.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Shapes;
using System.Resources;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;


namespace DrariVo
{
    public partial class FrmBio : UserControl
    {
        public FrmBio()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read by frreset to pick the language: 1 through 9 select Hindi, and 0 or any other value
        /// selects English. frreset then overwrites it with 1 or 0, and btnInfo_Click and frlang
        /// rely on that normalised value.
        /// </summary>
        public Byte LanguageCode;
        /// <summary>
        /// Set only in frreset. btnInfo_Click and frlang dereference it, so they depend on frreset
        /// having run first, which Bio_Loaded ensures.
        /// </summary>
        private ResourceManager resManager;
        /// <summary>
        /// Font family and size chosen in frreset (size 18 for Hindi, 12 for English) and applied
        /// to every caption by FrmBioFont.
        /// </summary>
        private FontFamily eFontFamily;
        private Int32 eFontSize;

        /// <summary>
        /// Raised while code sets the date picker itself, so dtpDateOfBirth_SelectedDateChanged
        /// skips its redraw for that change.
        /// </summary>
        private Boolean blnDateChanged;

        private void Bio_Loaded(Object sender, RoutedEventArgs e)
        {
            // All three date labels start at today. lblCurrDt must hold a valid "dd/MM/yyyy"
            // string before any drawing, because DrawLines and the navigation handlers parse it by
            // character position.
            lblToday.Content = DateTime.Now.ToString("dd/MM/yyyy");
            lblCurrDt.Content = DateTime.Now.ToString("dd/MM/yyyy");
            lblTopDt.Content = DateTime.Now.ToString("dd/MM/yyyy");
            // frreset ends in frlang, whose parameterless FrmBioStrip call only recolours
            // controls; the chart itself is drawn on the last line below.
            frreset();

            // Raising the flag makes the SelectedDateChanged handler return early, so setting the
            // birth date to today does not draw the chart twice.
            blnDateChanged = true;
            this.dtpDateOfBirth.SelectedDate = DateTime.Now;
            blnDateChanged = false;
            FrmBioStrip(DateTime.Now);
        }

        private void btnInfo_Click(Object sender, RoutedEventArgs e)
        {
            // Shows the localised help text from resManager in a modal box, which is also handed
            // the current LanguageCode.
            MyMessageBox MsgBox = new MyMessageBox();
            MsgBox.lang = LanguageCode;
            MsgBox.SetTextBoxText(resManager.GetString("infoBio"));
            MsgBox.ShowDialog();
        }

        /// <summary>
        /// Removes this control, along with any siblings, by clearing the parent's children; the
        /// cast throws if the parent is not a Grid.
        /// </summary>
        private void btnBioBack_Click(Object sender, RoutedEventArgs e)
        {
            ((Grid)this.Parent).Children.Clear();
        }

        private void LBtn_Click(Object sender, RoutedEventArgs e)
        {
            // Rebuilds the current start date from lblCurrDt by position: characters 6 to 9 are
            // the year, 3 to 4 the month and 0 to 1 the day. The label must keep the exact
            // "dd/MM/yyyy" layout; "05/03/2024" gives 5 March 2024.
            DateTime TempDate = new DateTime(Convert.ToInt32(lblCurrDt.Content.ToString().Substring(6, 4)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(3, 2)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(0, 2)));

            TempDate = TempDate.AddMonths(-1);
            // Moving back never passes the birth date: if 5 March 2024 minus a month lands before
            // a birth date of 20 February 2024, the chart starts on 20 February instead. With no
            // birth date selected, the comparison with null is false and the shifted date is kept.
            TempDate = TempDate < this.dtpDateOfBirth.SelectedDate ? (DateTime)this.dtpDateOfBirth.SelectedDate : TempDate;

            // These labels are rewritten by FrmBioStrip1 when a birth date is set. lblCurrDt must
            // be written before the call, because DrawLines reads it to count the month's days.
            this.lblCurrDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblTopDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblLow.Content = TempDate.AddMonths(1).ToString("dd/MM/yyyy");
            FrmBioStrip(TempDate);
        }

        private void RBtn_Click(Object sender, RoutedEventArgs e)
        {
            DateTime TempDate = new DateTime(Convert.ToInt32(lblCurrDt.Content.ToString().Substring(6, 4)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(3, 2)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(0, 2)));

            TempDate = TempDate.AddMonths(1);
            // A forward step that would land past the birth date plus 100 years is ignored, and
            // the chart stays where it is.
            if ((Convert.ToDateTime(TempDate).Date > Convert.ToDateTime(dtpDateOfBirth.SelectedDate).AddYears(100).Date))
            { return; }

            this.lblCurrDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblTopDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblLow.Content = TempDate.AddMonths(1).ToString("dd/MM/yyyy");
            FrmBioStrip(TempDate);
        }

        private void btnNOW_Click(Object sender, RoutedEventArgs e)
        {
            // Draws the month starting today. FrmBioStrip1 writes today into lblCurrDt, lblTopDt
            // and lblLow when a birth date is selected.
            FrmBioStrip(DateTime.Now);
        }

        private void lbtn_l(Object sender, RoutedEventArgs e)
        {
            DateTime TempDate = new DateTime(Convert.ToInt32(lblCurrDt.Content.ToString().Substring(6, 4)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(3, 2)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(0, 2)));

            TempDate = TempDate.AddYears(-1);

            // Same floor as the monthly step, applied after a one-year step: from 10 June 2030
            // with a birth date of 1 March 2030, the result is 1 March 2030.
            TempDate = TempDate < this.dtpDateOfBirth.SelectedDate ? (DateTime)this.dtpDateOfBirth.SelectedDate : TempDate;

            this.lblCurrDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblTopDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblLow.Content = TempDate.AddYears(1).ToString("dd/MM/yyyy");
            FrmBioStrip(TempDate);
        }

        private void rbtn_l(Object sender, RoutedEventArgs e)
        {
            DateTime TempDate = new DateTime(Convert.ToInt32(lblCurrDt.Content.ToString().Substring(6, 4)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(3, 2)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(0, 2)));
            TempDate = TempDate.AddYears(1);

            // Same 100-year limit as the monthly step; a year forward past it leaves the chart
            // unchanged.
            if ((Convert.ToDateTime(TempDate).Date > Convert.ToDateTime(dtpDateOfBirth.SelectedDate).AddYears(100).Date))
            { return; }

            TempDate = TempDate > Convert.ToDateTime(dtpDateOfBirth.SelectedDate).AddYears(100) ? Convert.ToDateTime(dtpDateOfBirth.SelectedDate).AddYears(100) : TempDate;

            this.lblCurrDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblTopDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblLow.Content = TempDate.AddYears(1).ToString("dd/MM/yyyy");
            FrmBioStrip(TempDate);
            return;
        }

        private void lbtn_10(object sender, RoutedEventArgs e)
        {
            DateTime TempDate = new DateTime(Convert.ToInt32(lblCurrDt.Content.ToString().Substring(6, 4)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(3, 2)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(0, 2)));
            TempDate = TempDate.AddYears(-10);

            // Ten-year back step with the same birth-date floor: from 1 January 2040 with a birth
            // date of 15 May 2031, ten years back would be 1 January 2030, so the chart starts on
            // 15 May 2031.
            TempDate = TempDate < this.dtpDateOfBirth.SelectedDate ? (DateTime)this.dtpDateOfBirth.SelectedDate : TempDate;

            this.lblCurrDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblTopDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblLow.Content = TempDate.AddYears(10).ToString("dd/MM/yyyy");
            FrmBioStrip(TempDate);
        }
        private void rbtn_10(object sender, RoutedEventArgs e)
        {
            DateTime TempDate = new DateTime(Convert.ToInt32(lblCurrDt.Content.ToString().Substring(6, 4)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(3, 2)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(0, 2)));
            TempDate = TempDate.AddYears(10);
            // A ten-year forward step is ignored when it would pass the hundredth birthday, as
            // with the yearly and monthly steps.
            if ((Convert.ToDateTime(TempDate).Date > Convert.ToDateTime(dtpDateOfBirth.SelectedDate).AddYears(100).Date))
            { return; }

            TempDate = TempDate > Convert.ToDateTime(dtpDateOfBirth.SelectedDate).AddYears(100) ? Convert.ToDateTime(dtpDateOfBirth.SelectedDate).AddYears(100) : TempDate;

            this.lblCurrDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblTopDt.Content = TempDate.ToString("dd/MM/yyyy");
            this.lblLow.Content = TempDate.AddYears(10).ToString("dd/MM/yyyy");

            FrmBioStrip(TempDate);
        }

        internal void frreset()
        {
            try
            {
                // Codes 1 through 9 all fall into the Hindi case and are rewritten to 1; any other
                // value, including 0, selects English and becomes 0. Each case sets the resource
                // manager, font family and font size that frlang and FrmBioFont use.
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
                        String lang = "Hindi";
                        SharedState.LanguageName = lang;
                        this.resManager = Globals.GetResourceManager(lang);
                        this.eFontFamily = new FontFamily("QualeRixHindi01K010");
                        this.eFontSize = 18;
                        LanguageCode = 1;
                        break;
                    default:
                        SharedState.LanguageName = "English";
                        resManager = Globals.GetResourceManager("English");
                        this.eFontFamily = new FontFamily("QualerixEng01");
                        this.eFontSize = 12;
                        LanguageCode = 0;
                        break;
                }
                // The font scheme name is read from the fontmaster table for the chosen language.
                // Fonts and colours are then loaded into SharedState before frlang, whose
                // FrmBioStrip call reads SharedState.ColourScheme.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                frlang();
            }
            catch (Exception ex)
            {
                // Errors are reported, not rethrown. The box shows the message and the name of the
                // method that caught it, and settings made before the failure stay in place.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
                return;
            }
        }

        private void frlang()
        {
            try
            {
                // The three curve titles come from the resource file; the remaining captions are
                // fixed in code for each language.
                this.lblH.Content = this.resManager.GetString("bioH");
                this.lblF.Content = this.resManager.GetString("bioF");
                this.lblE.Content = this.resManager.GetString("bioE");
                // Only codes 0 and 1 are handled here, which frreset guarantees by normalising
                // LanguageCode.
                if (LanguageCode == 0)
                {
                    this.lblTxtTopDt.Content = "<< DATE >>";
                    this.lblDOB.Content = "Date of Birth";
                    this.grpNow.Header = "Now";
                    this.btnNow.Content = "Today";
                    this.grpM.Header = "Monthly";
                    this.btnLM.Content = "Last Month";
                    this.btnRM.Content = "Next Month";
                    this.grpY.Header = "Yearly";
                    this.btnLY.Content = "Last Year";
                    this.btnRY.Content = "Next Year";
                    this.grp10Y.Header = "10 Yearly";
                    this.btnL10Y.Content = "Last 10 Years";
                    this.btnR10Y.Content = "Next 10 Years";
                    this.lblHH.Content = "Health High";
                    this.lblHL.Content = "Health Low";
                    this.lblEH.Content = "Emotion High";
                    this.lblEL.Content = "Emotion Low";
                    this.lblFH.Content = "Finance High";
                    this.lblFL.Content = "Finance Low";
                }
                else if (LanguageCode == 1)
                {
                    // These captions are shown with the Hindi font family set in frreset, which
                    // FrmBioFont applies to the same controls.
                    this.lblTxtTopDt.Content = " fRkfFk ";
                    this.lblDOB.Content = "tUe fRkfFk";
                    this.grpNow.Header = "vÒh";
                    this.btnNow.Content = "vkt";
                    this.grpM.Header = "ekfld";
                    this.btnLM.Content = "fiNyk ekl";
                    this.btnRM.Content = "vxyk ekl";
                    this.grpY.Header = "okf\"kZd";
                    this.btnLY.Content = "fiNyk o\"kZZ";
                    this.btnRY.Content = "vxyk o\"kZZ";
                    this.grp10Y.Header = "10 of\"kZ;";
                    this.btnL10Y.Content = "fiNys 10 o\"kZZ";
                    this.btnR10Y.Content = "vxys 10 o\"kZZ";
                    this.lblHH.Content = "LokLF; mPp";
                    this.lblHL.Content = "LokLF; fuEu";
                    this.lblEH.Content = "laosx mPp";
                    this.lblEL.Content = "laosx fuEu";
                    this.lblFH.Content = "vkÆFkd mPp";
                    this.lblFL.Content = "vkÆFkd fuEu";
                }
                // Fonts and theme colours are applied after the captions; the parameterless
                // FrmBioStrip does not touch the chart.
                FrmBioFont();
                FrmBioStrip();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
                return;
            }
        }
        void FrmBioStrip()
        {
            // Looks up the colour set for the current scheme and stores it in SharedState.Theme.
            // Each group box gets the background colour as its border brush, so its frame takes
            // the panel colour.
            SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);
            this.lblDOB.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            this.bdr.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            this.brdrBigBdrMain.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            this.brdrBigBdrMiddle.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            this.brdrTop2.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            grpNow.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            grpNow.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            grpNow.BorderBrush = new SolidColorBrush(SharedState.Theme.LabelBackground);
            btnNow.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            btnNow.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            grpM.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            grpM.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            grpM.BorderBrush = new SolidColorBrush(SharedState.Theme.LabelBackground);
            btnLM.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            btnLM.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            btnRM.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            btnLM.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            btnLM.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            btnRM.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            grpY.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            grpY.BorderBrush = new SolidColorBrush(SharedState.Theme.LabelBackground);
            btnLY.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            btnRY.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            grpY.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            btnLY.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            btnRY.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            grp10Y.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            grp10Y.BorderBrush = new SolidColorBrush(SharedState.Theme.LabelBackground);
            btnL10Y.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            btnR10Y.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            grp10Y.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            btnL10Y.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            btnR10Y.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            grdInfograph.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
        }
        void FrmBioFont()
        {
            try
            {
                // Gives every caption set in frlang the same family and size. An exception stops
                // the remaining assignments and is reported in a message box.
                this.lblH.FontFamily = eFontFamily;
                this.lblH.FontSize = eFontSize;
                this.lblF.FontFamily = eFontFamily;
                this.lblF.FontSize = eFontSize;
                this.lblE.FontFamily = eFontFamily;
                this.lblE.FontSize = eFontSize;
                this.lblTxtTopDt.FontFamily = eFontFamily;
                this.lblTxtTopDt.FontSize = eFontSize;
                this.lblDOB.FontFamily = eFontFamily;
                this.lblDOB.FontSize = eFontSize;
                this.grpNow.FontFamily = eFontFamily;
                this.grpNow.FontSize = eFontSize;
                this.btnNow.FontFamily = eFontFamily;
                this.btnNow.FontSize = eFontSize;
                this.grpM.FontFamily = eFontFamily;
                this.grpM.FontSize = eFontSize;
                this.btnLM.FontFamily = eFontFamily;
                this.btnLM.FontSize = eFontSize;
                this.btnRM.FontFamily = eFontFamily;
                this.btnRM.FontSize = eFontSize;
                this.grpY.FontFamily = eFontFamily;
                this.grpY.FontSize = eFontSize;
                this.btnLY.FontFamily = eFontFamily;
                this.btnLY.FontSize = eFontSize;
                this.btnRY.FontFamily = eFontFamily;
                this.btnRY.FontSize = eFontSize;
                this.grp10Y.FontFamily = eFontFamily;
                this.grp10Y.FontSize = eFontSize;
                this.btnL10Y.FontFamily = eFontFamily;
                this.btnL10Y.FontSize = eFontSize;
                this.btnR10Y.FontFamily = eFontFamily;
                this.btnR10Y.FontSize = eFontSize;
                this.lblHH.FontFamily = eFontFamily;
                this.lblHH.FontSize = eFontSize;
                this.lblHL.FontFamily = eFontFamily;
                this.lblHL.FontSize = eFontSize;
                this.lblEH.FontFamily = eFontFamily;
                this.lblEH.FontSize = eFontSize;
                this.lblEL.FontFamily = eFontFamily;
                this.lblEL.FontSize = eFontSize;
                this.lblFH.FontFamily = eFontFamily;
                this.lblFH.FontSize = eFontSize;
                this.lblFL.FontFamily = eFontFamily;
                this.lblFL.FontSize = eFontSize;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
                return;
            }
        }

        void FrmBioStrip(DateTime SDate)
        {
            // Clearing the canvas first removes the previous grid, curves and day labels. The grid
            // is always drawn, but curves and extreme dates need a selected birth date.
            grdInfograph.Children.Clear();
            DrawLines();
            if (dtpDateOfBirth.SelectedDate != null)
                FrmBioStrip1(SDate);
        }

        void DrawLines()
        {
            int x = 1;
            int y = 1;
            // Reads the canvas's Width and Height properties, not its rendered size. The frame is
            // inset by one pixel and stops 20 pixels above the bottom, leaving a strip for the day
            // numbers that FrmBioStrip1 writes below it.
            int X = (int)(grdInfograph.Width - 2);
            int Y = (int)(grdInfograph.Height - 20);

            //Boundaries
            grdInfograph.Children.Add(new Line() { X1 = x, Y1 = y, X2 = x + X, Y2 = y, Stroke = Brushes.Black, StrokeThickness = 0.5 });
            grdInfograph.Children.Add(new Line() { X1 = x, Y1 = y, X2 = x, Y2 = y + Y, Stroke = Brushes.Black, StrokeThickness = 0.5 });
            grdInfograph.Children.Add(new Line() { X1 = x + X, Y1 = y + Y, X2 = x, Y2 = y + Y, Stroke = Brushes.Black, StrokeThickness = 0.5 });
            grdInfograph.Children.Add(new Line() { X1 = x + X, Y1 = y + Y, X2 = x + X, Y2 = y, Stroke = Brushes.Black, StrokeThickness = 0.5 });
            //Middle Line
            grdInfograph.Children.Add(new Line() { X1 = x, Y1 = y + Y / 2, X2 = x + X, Y2 = y + Y / 2, Stroke = Brushes.Black, StrokeThickness = 0.5 });

            //Day Lines
            int NDate = DateTime.DaysInMonth(Convert.ToInt32(lblCurrDt.Content.ToString().Substring(6)), Convert.ToInt32(lblCurrDt.Content.ToString().Substring(3, 2)));
            // The day count comes from the month and year in lblCurrDt (Substring(6) is the year),
            // so callers must update that label before drawing. The dash pattern alternates 3
            // units drawn and 5 blank.
            DoubleCollection dashes = new DoubleCollection() { 3, 5 };
            int nd = 11;
            int xx = x + nd - 4;
            int yy = y + 1;
            int xxx = x + nd - 4;
            int yyy = y + Y - 1;
            grdInfograph.Children.Add(new Line() { X1 = xx, Y1 = yy, X2 = xxx, Y2 = yyy, Stroke = Brushes.Black, StrokeDashArray = dashes, StrokeThickness = 0.3 });
            for (int i = 1; i < NDate; i++)
            {
                nd = 11 + X * i / NDate;
                xx = x + nd;
                yy = y + 1;
                xxx = x + nd;
                yyy = y + Y - 1;
                grdInfograph.Children.Add(new Line() { X1 = xx, Y1 = yy, X2 = xxx, Y2 = yyy, Stroke = Brushes.Black, StrokeDashArray = dashes, StrokeThickness = 0.3 });
            }

            //Drawing Info Line

            int U = 10;
            // Eight horizontal dashed lines mark tenths of the height, skipping the fifth, where
            // the solid middle line lies. With Height 220, Y = 200, so r = 201 / 10 = 20 and the
            // lines fall at 20, 40, 60, 80, 120, 140, 160 and 180.
            int yTemp = (y + Y) / U;
            int r = yTemp;
            for (int i = 1; i < U; i++)
            {
                if (i != U / 2)
                {
                    grdInfograph.Children.Add(new Line() { X1 = x, Y1 = yTemp, X2 = x + X, Y2 = yTemp, Stroke = Brushes.Black, StrokeDashArray = dashes, StrokeThickness = 0.5 });
                }
                yTemp = yTemp + r;
            }
        }
        void FrmBioStrip1(DateTime STemp)
        {
            // One point list per curve, in the order H, E and F, matching the red, green and blue
            // strokes added below.
            List<PointCollection> pts = new List<PointCollection>() { new PointCollection(), new PointCollection(), new PointCollection() };
            // Six pairs, one per extreme: the maximum and minimum of the H, E and F values. In
            // each pair the odd index holds the latest day that set a new record and the even
            // index the record day before it.
            DateTime[] Dates = new DateTime[12];

            int x = 1;
            int y = 1;
            float X = (float)grdInfograph.Width;
            float Y = (float)grdInfograph.Height - 20;

            DateTime CDate = STemp;
            DateTime EDate = CDate.AddMonths(1);

            float SD = (float)Days1(dtpDateOfBirth.SelectedDate.Value);
            float CD = (float)Days1(CDate);
            // Days1 gives day numbers on a common scale, so only differences matter; l1 is the age
            // in days at the chart's first day.
            float l1 = CD - SD;
            float ED = (float)Days1(EDate);
            // NDays is the length of the span from CDate to the same day next month: 28 from 5
            // February 2023 to 5 March 2023, and 29 in 2024.
            int NDays = (int)(ED - CD);
            float Step = X / NDays;
            // Step is the width per day, and l2 reduces to Step / 2, so the first point is half a
            // step in from the left. With a width of 600 and 30 days, Step = 20 and the points sit
            // at 10, 30, ..., 590.
            float l2 = (X - Step * (NDays - 1)) / 2;
            float lPrev = x;

            // Each curve is a sine of the age in days, with periods of 23, 28 and 33 days, an
            // amplitude of 100 pixels and Y / 2 as its centre. The sine is negated because screen
            // y grows downward, so a sine peak gives the smallest y.
            float eTempH = (float)(-Math.Sin(l1 / 23f * 2f * Math.PI) * 100) + Y / 2;
            float eTempE = (float)(-Math.Sin(l1 / 28f * 2f * Math.PI) * 100) + Y / 2;
            float eTempF = (float)(-Math.Sin(l1 / 33f * 2f * Math.PI) * 100) + Y / 2;

            float PrevH, MinH, MaxH;
            PrevH = MinH = MaxH = eTempH;
            float PrevE, MinE, MaxE;
            PrevE = MinE = MaxE = eTempE;
            float PrevF, MinF, MaxF;
            PrevF = MinF = MaxF = eTempF;

            int NDate = DateTime.DaysInMonth(CDate.Year, CDate.Month);
            int Day = CDate.Day;
            int Month = CDate.Month;
            int Year = CDate.Year;

            // Every entry starts as the first day, which is what a label shows if its extreme
            // never improves on the starting value.
            for (int i = 0; i <= 11; i++)
            {
                Dates[i] = CDate;
            }

            // Runs NDays + 1 times, from CDate through EDate. Values computed for day i are
            // plotted one pass later, from the Prev fields at lPrev, so the points cover days 0 to
            // NDays - 1 and the last pass only feeds the extreme search.
            for (int i = 0; i <= NDays; i++)
            {
                eTempH = (float)(-Math.Sin(l1 / 23f * 2f * Math.PI) * 100) + Y / 2;
                eTempE = (float)(-Math.Sin(l1 / 28f * 2f * Math.PI) * 100) + Y / 2;
                eTempF = (float)(-Math.Sin(l1 / 33f * 2f * Math.PI) * 100) + Y / 2;
                // Comparisons are strict, so on ties the earliest day is kept, and a record on day
                // 0 leaves the pair at CDate. Day, Month and Year still name day i here, because
                // they advance only at the end of the pass.
                if (MaxH < eTempH)
                {
                    MaxH = eTempH;
                    Dates[0] = Dates[1];
                    Dates[1] = new DateTime(Year, Month, Day);
                }
                if (MinH > eTempH)
                {
                    MinH = eTempH;
                    Dates[2] = Dates[3];
                    Dates[3] = new DateTime(Year, Month, Day);
                }
                if (MaxE < eTempE)
                {
                    MaxE = eTempE;
                    Dates[4] = Dates[5];
                    Dates[5] = new DateTime(Year, Month, Day);
                }
                if (MinE > eTempE)
                {
                    MinE = eTempE;
                    Dates[6] = Dates[7];
                    Dates[7] = new DateTime(Year, Month, Day);
                }
                if (MaxF < eTempF)
                {
                    MaxF = eTempF;
                    Dates[8] = Dates[9];
                    Dates[9] = new DateTime(Year, Month, Day);
                }
                if (MinF > eTempF)
                {
                    MinF = eTempF;
                    Dates[10] = Dates[11];
                    Dates[11] = new DateTime(Year, Month, Day);
                }
                if (i > 0)
                {
                    pts[0].Add(new Point((int)lPrev, (int)(PrevH + y)));
                    pts[1].Add(new Point((int)lPrev, (int)(PrevE + y)));
                    pts[2].Add(new Point((int)lPrev, (int)(PrevF + y)));
                }
                // Every third day gets its number below the frame at the current x. It is shifted
                // left by 4 pixels for two-digit days or 2 for one-digit ones, plus a further i /
                // 3 pixels.
                if (i % 3 == 0)
                {

                    char[] cDate = Day.ToString().ToCharArray();
                    int d = Day > 9 ? 4 : 2;
                    StringBuilder bui = new StringBuilder();
                    bui.Append(cDate);
                    string SER = bui.ToString();

                    Point pt = new Point((int)(x + l2 - d), (int)(y + Y + 1));
                    grdInfograph.Children.Add(new Label() { Content = SER, Margin = new System.Windows.Thickness(pt.X - (i / 3), pt.Y - 5, 0, 0) });
                }

                // Advances the calendar day by hand, rolling over to the next month and year.
                // Within the loop's span the date crosses at most one month end, so the length of
                // CDate's month is the only one needed.
                Day = Day + 1;
                if (Day > NDate)
                {
                    Month = Month + 1; Day = 1;
                    if (Month > 12) { Month = Month - 12; Year = Year + 1; }
                }
                l1 = l1 + 1;
                PrevH = eTempH;
                PrevE = eTempE;
                PrevF = eTempF;
                // lPrev keeps this pass's x, so the next pass plots the values just computed at
                // that position.
                lPrev = l2;
                l2 = Step + l2;
            }
            // The lambda's second argument indexes both pts and the colour: 0 is red, 1 green and
            // 2 blue. Hovering a curve widens it by 2 and raises it above the others; leaving it
            // undoes both.
            Utility.ForEach<PointCollection>(pts, (c, i) =>
            {
                Polyline pp = new Polyline() { StrokeThickness = 2, StrokeStartLineCap = PenLineCap.Round, StrokeEndLineCap = PenLineCap.Round };
                pp.MouseEnter += (sender, ee) => { var p = (Polyline)sender; p.StrokeThickness += 2; Panel.SetZIndex(p, 5); };
                pp.MouseLeave += (sender, ee) => { var p = (Polyline)sender; p.StrokeThickness -= 2; Panel.SetZIndex(p, 0); };
                switch (i)
                {
                    case 0: pp.Stroke = Brushes.Red; break;
                    case 1: pp.Stroke = Brushes.Green; break;
                    case 2: pp.Stroke = Brushes.Blue; break;
                }
                pp.Points = pts[i];
                grdInfograph.Children.Add(pp);
            });

            // Rewrites the date labels from the drawn range, so lblCurrDt ends up equal to the
            // chart's first day for the next navigation step.
            String DateTemp = CDate.ToString("dd/MM/yyyy");
            lblCurrDt.Content = DateTemp;

            DateTemp = CDate.ToString("dd/MM/yyyy");
            lblTopDt.Content = DateTemp;

            DateTemp = EDate.ToString("dd/MM/yyyy");
            lblLow.Content = DateTemp;

            // Because y is inverted, the smallest H value (index 3) is the top of the curve and is
            // shown as the high date, and the largest (index 1) as the low. The same crossing
            // applies to E and F.
            lblHHDt.Content = Dates[3].ToString("dd/MM/yyyy");
            lblHLDt.Content = Dates[1].ToString("dd/MM/yyyy");
            lblEHDt.Content = Dates[7].ToString("dd/MM/yyyy");
            lblELDt.Content = Dates[5].ToString("dd/MM/yyyy");
            lblFHDt.Content = Dates[11].ToString("dd/MM/yyyy");
            lblFLDt.Content = Dates[9].ToString("dd/MM/yyyy");

        }

        protected double Days1(DateTime MyDate)
        {
            double l = 0;
            double mTotalDays;
            int mDay = MyDate.Day;
            int mMonth = MyDate.Month;
            int mYear = MyDate.Year;

            // Day of the year counted from 0, assuming a 28-day February. 1 January gives
            // floor(-0.5) = -1, then +1 = 0; 1 March gives floor(60.64) = 60, then -1 = 59. From
            // March on, the Gregorian leap rules add a day in leap years, so 1 March 2024 gives
            // 60.
            mTotalDays = Math.Floor(30.57 * mMonth + mDay - 32.07);
            if (mMonth <= 2)
            {
                mTotalDays = mTotalDays + 1;
            }
            else
            {
                mTotalDays = mTotalDays - 1;
                if (mYear % 4 == 0)
                {
                    mTotalDays = mTotalDays + 1;
                }
                if (mYear % 100 == 0)
                {
                    mTotalDays = mTotalDays - 1;
                }
                if (mYear % 400 == 0)
                {
                    mTotalDays = mTotalDays + 1;
                }
            }
            // Adds the days in all earlier years: floor((year - 1) * 365.25), minus the century
            // years, plus the 400-year ones. It then subtracts a fixed offset; callers only take
            // differences, so the offset cancels.
            l = mTotalDays + Math.Floor((mYear - 1) * 365.25) - Math.Floor(((mYear - 1) / 100d)) + Math.Floor(((mYear - 1) / 400d)) - 730119;

            return l;
        }
        private void dtpDateOfBirth_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips a cleared picker and changes made by code under the blnDateChanged guard. A
            // user's pick redraws the chart starting today, with the curves measured from the new
            // birth date.
            if (blnDateChanged || dtpDateOfBirth.SelectedDate == null)
            { return; }

            FrmBioStrip(DateTime.Now);
        }
    }
}
