/*
 * Builds one printed page as a WPF table. For each day of the month taken from the active chart's
 * date of birth, it shows the date, the weekday and two time values for each of eight fixed Indian
 * cities. Font sizes and margins come from the scale factors, and then the title, city-name and
 * header rows are laid out with their ruling lines. For each city a new SetClass is swapped into
 * GlobalFunction.ActiveSet, astronomy data is recomputed, and Panchang.CallRahuKaalReport supplies
 * per-day tables, which fill that city's two columns in rows created on the first city's pass. The
 * finished grid is wrapped in a Viewbox inside a margin grid, appended to Page, and
 * GlobalFunction.ActiveSet is left holding the last city's set.
 */
namespace Horoscope
{
    #region << Using >>

    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Threading;
    using System.Collections;
    using System.Windows.Media.Effects;
    using System.Windows.Markup;
    using System.Windows.Documents.Serialization;
    using System.Windows.Xps.Serialization;
    using Microsoft.Win32;
    using System.IO.Packaging;
    using System.Windows.Xps.Packaging;
    using System.Resources;
    using DallaRa;

    #endregion << Using >>

    public sealed partial class LeoPrinting : UserControl
    {
        #region << Horoscope.LeoPrinting >>

        /// <summary>
        /// Lays out the Panchang Report 
        /// </summary>
        /// <param name="a1">Centre A11</param>
        /// <param name="a2">Centre A12</param>
        /// <param name="b1">Centre B11</param>
        /// <param name="b2">Centre B12</param>
        /// <param name="a_width">'A' Rectangle Width</param>
        /// <param name="a_height">'A' Rectangle Height</param>
        private void BuildPrintLayout20
        (
            double a1, //Centre A11
            double a2, //Centre A12
            double b1, //Centre B11
            double b2, //Centre B12
            double a_width, //'A' Rectangle Width
            double a_height //'A' Rectangle Height
        )
        {
            double TopMarginA = a1;
            double SideMarginA = a2;
            double BottomMarginA = b2;
            BaseOffset = 0;
            // BaseOffset is reset to zero, and ComputeScale is given the A rectangle size. Both
            // happen before the first ScaleHorizontal, ScaleVertical, ScaleX or ScaleY read below.
            // Every width, row height, margin and font size in this method is derived from those
            // reads.
            ComputeScale(a_width, a_height); //Rectangle a

            double LeftMarginA = ScaleHorizontal(TopMarginA);
            double UpMarginA = ScaleVertical(b1);

            // Fonts scale by the smaller of the two factors: ScaleX sizes the columns and ScaleY the
            // fixed gap rows, so text shrinks with whichever direction is tighter.
            double minValue = ScaleX;
            if (ScaleX > ScaleY) { minValue = ScaleY; }
            //--
            SmallFontSize2 = (int)(((BaseSize - 2) + Padding) * minValue);
            TitleFontSize = (int)(((TitleFontBase - 2) + Padding) * minValue);
            HeaderFontSize = (int)(((HeaderFontBase + 0) + Padding) * minValue);
            TitleFontSize2 = (int)(((TitleBaseSize - 3) + Padding) * minValue);
            CellFontSize = (int)(((ValueBaseSize - 3) + Padding) * minValue);
            // uiMaxCols must equal the eighteen column definitions added below. It is the span
            // used by the title, every horizontal rule and the outer frame. It also bounds the
            // footer loop, which puts a separator after each of columns 0 to 16.
            int uiMaxCols = 18;
            //----------------------------------------------------------
            System.Windows.Controls.Grid tcPinLayoutNoGnarl_Row_1 = new System.Windows.Controls.Grid();
            // The table gets a fixed size, so its star-height rows share whatever height is left
            // after the two fixed 16 x ScaleY rows. For a 31-day month, the two title rows and the
            // 31 data rows split the rest equally.
            tcPinLayoutNoGnarl_Row_1.Width = a_width * WidthScale;
            tcPinLayoutNoGnarl_Row_1.Height = a_height * HeightScale;

            System.Windows.Controls.ColumnDefinition colDef1 = new System.Windows.Controls.ColumnDefinition();
            // Columns 0 and 1 hold the date and weekday. Columns 2 to 17 hold two columns per
            // city, in the order of uarrayotCols. Total width is (2 x 32 + 16 x 36) x ScaleX = 640 x
            // ScaleX.
            colDef1.Width = new System.Windows.GridLength(32d * ScaleX); tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 1
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(32d * ScaleX); tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 2
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 3
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 4
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 5
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 6
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 7
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 8
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 9
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 10
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 11
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 12
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 13
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 14
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 15
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 16
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 17
            colDef1 = new System.Windows.Controls.ColumnDefinition();
            colDef1.Width = new System.Windows.GridLength(36d * ScaleX);
            tcPinLayoutNoGnarl_Row_1.ColumnDefinitions.Add(colDef1);//column 18
            //--
            System.Windows.Controls.TextBlock DrawText_1;
            // uiRow always holds the index of the last row definition added. Starting at -1 means
            // the first increment yields row 0.
            int uiRow = -1;//Initialize
            //----
            System.Windows.Controls.Grid tcPinLayoutNoGnarl_Root = new System.Windows.Controls.Grid();
            tcPinLayoutNoGnarl_Root.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            tcPinLayoutNoGnarl_Root.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // With Stretch.Fill, the Viewbox scales the finished table to the space its cell in
            // the root grid gives it. The Viewbox is attached to the root only at the very end,
            // after every cell has been added.
            System.Windows.Controls.Viewbox tcPinLayoutNoGnarl_Row_1_0_0 = new System.Windows.Controls.Viewbox();

            // Thickness order is left, top, right, bottom. Left comes from a1 through ScaleHorizontal, top
            // from b1 through ScaleVertical, and right and bottom are a2 and b2 unchanged.
            tcPinLayoutNoGnarl_Root.Margin = new Thickness(LeftMarginA, UpMarginA, SideMarginA, BottomMarginA);//--
            // The root grid is given the same size as the table. The Thickness margin above lies
            // outside this Width and Height, so it shifts the table on the page without shrinking
            // it.
            tcPinLayoutNoGnarl_Root.Width = a_width * WidthScale; //Width
            tcPinLayoutNoGnarl_Root.Height = a_height * HeightScale; //Height
            tcPinLayoutNoGnarl_Root.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(tcPinLayoutNoGnarl_Row_1_0_0, 0);
            Grid.SetColumn(tcPinLayoutNoGnarl_Row_1_0_0, 0);
            tcPinLayoutNoGnarl_Row_1_0_0.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tcPinLayoutNoGnarl_Row_1_0_0.Stretch = System.Windows.Media.Stretch.Fill;
            // Latitudes is reused as a two-entry label array, and entry 1 becomes the weekday
            // column header. ExpandTemplateSegments returns an array, and the index picks which
            // element is used.
            Latitudes = new string[2];
            Latitudes[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0];
            Latitudes[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0];
            // One Panchang instance serves all eight cities. aiInpDate stays empty until the
            // header rows are built and is filled just before the city loop.
            Panchang BasePanchangModule = new Panchang();
            DtType aiInpDate = new DtType();
            //Row 1: Title
            //Row 1 Gridsetting
            tcPinLayoutNoGnarl_Row_1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            // Two star rows, 0 and 1, are added for the title. uiRow ends at 1, so the title is
            // placed at uiRow - 1 = 0 and spans both rows.
            uiRow = uiRow + 1;
            tcPinLayoutNoGnarl_Row_1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            uiRow = uiRow + 1;

            //Row 1: Put title here
            DrawText_1 = new System.Windows.Controls.TextBlock();
            DrawText_1.FontWeight = System.Windows.FontWeights.Bold;
            Grid.SetRow(DrawText_1, uiRow - 1);
            Grid.SetRowSpan(DrawText_1, 2); //  2 Rows
            Grid.SetColumn(DrawText_1, 0);
            Grid.SetColumnSpan(DrawText_1, uiMaxCols);
            //Horiz Centered within Grid Row
            DrawText_1.HorizontalAlignment = HorizontalAlignment.Center;
            DrawText_1.VerticalAlignment = VerticalAlignment.Center;
            Run Runpp3 = new Run();
            Runpp3.FontFamily = Fonts.TextFamily11;
            // The title text is element 6 of the expanded resource, trimmed. Its size and colour
            // come from the Run, while the bold weight comes from the TextBlock that holds it.
            Runpp3.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources)[6].Trim();
            Runpp3.FontSize = TitleFontSize;
            Runpp3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            DrawText_1.Inlines.Add(Runpp3);
            tcPinLayoutNoGnarl_Row_1.Children.Add(DrawText_1);
            //Insert Row 1 Gap
            tcPinLayoutNoGnarl_Row_1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            //End of Row 1-------------------------
            //Start Row 1 Gap
            uiRow = uiRow + 1;
            // The row fixed here is row 2, the one the city names are written into next. Setting
            // its height takes it out of the star rows, so it keeps 16 x ScaleY at any month
            // length.
            tcPinLayoutNoGnarl_Row_1.RowDefinitions[uiRow].Height = new System.Windows.GridLength(16d * ScaleY);
            //End Row 1 Gap
            //Row 2
            //City names, each spanning 2 columns starting at column 2

            string[] uarrayotCols = null;
            // ChartType 0 selects plain English names, and any other value selects the second
            // list. Both lists are drawn with Fonts.TextFamily11. Each list must keep exactly
            // eight entries in the same order as the coordinate chain in the city loop. The header
            // loop, the border arrays, uiMaxCols and that if-chain all assume eight cities.
            if (ChartType == 0)
            {
                uarrayotCols = new string[8] { "Delhi", "Mumbai", "Calcutta", "Ahmadabad", "Hyderabad", 
                    "Bangalore", "Indore", "Ludhiana" };

            }
            else
            {
                uarrayotCols = new string[8] { "fnYyh", "eqcaÃ", "d¨ydkrk", "vgenkckn", "gSnjkckn", 
                    "caxyq#",
                    "bUn©j", "yqfÄ;kuk" };
            }

            for (Byte uisalet = 0; uisalet < uarrayotCols.Length; uisalet++)
            {
                DrawText_1 = new System.Windows.Controls.TextBlock();
                DrawText_1.FontSize = SmallFontSize2;
                DrawText_1.FontFamily = Fonts.TextFamily11;
                DrawText_1.FontWeight = System.Windows.FontWeights.Bold;
                DrawText_1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(DrawText_1, uiRow);
                // City i spans columns 2i + 2 and 2i + 3. For example, Delhi at index 0 gets
                // columns 2 and 3, and Ludhiana at index 7 gets columns 16 and 17.
                Grid.SetColumn(DrawText_1, uisalet * 2 + 2);
                Grid.SetColumnSpan(DrawText_1, 2); //  2 Columns
                DrawText_1.HorizontalAlignment = HorizontalAlignment.Center;
                DrawText_1.VerticalAlignment = VerticalAlignment.Center;
                DrawText_1.Text = uarrayotCols[uisalet];
                tcPinLayoutNoGnarl_Row_1.Children.Add(DrawText_1);
            }
            //Row 2 G/S
            tcPinLayoutNoGnarl_Row_1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            // Row 3 holds the column headers and is also fixed at 16 x ScaleY. After this step
            // uiRow is 3, the last header row.
            uiRow = uiRow + 1;
            tcPinLayoutNoGnarl_Row_1.RowDefinitions[uiRow].Height = new System.Windows.GridLength(16d * ScaleY);

            // Now put "Date" in Row 3
            string SDate = "";
            // The header word follows the same ChartType choice as the city names, so both rows
            // switch together.
            if (ChartType == 0) SDate = "Date"; else SDate = "rkÛ";
            //English
            DrawText_1 = new System.Windows.Controls.TextBlock();
            DrawText_1.FontSize = SmallFontSize2;
            DrawText_1.FontFamily = Fonts.TextFamily11;
            DrawText_1.FontWeight = System.Windows.FontWeights.Bold;
            DrawText_1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(DrawText_1, uiRow);
            Grid.SetColumn(DrawText_1, 0);
            DrawText_1.HorizontalAlignment = HorizontalAlignment.Center;
            DrawText_1.VerticalAlignment = VerticalAlignment.Center;
            DrawText_1.Text = SDate;
            tcPinLayoutNoGnarl_Row_1.Children.Add(DrawText_1);

            //Day name column header

            DrawText_1 = new System.Windows.Controls.TextBlock();
            DrawText_1.FontSize = SmallFontSize2;
            DrawText_1.FontFamily = Fonts.TextFamily11;
            DrawText_1.FontWeight = System.Windows.FontWeights.Bold;
            DrawText_1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(DrawText_1, uiRow);
            Grid.SetColumn(DrawText_1, 1);
            DrawText_1.HorizontalAlignment = HorizontalAlignment.Center;
            DrawText_1.VerticalAlignment = VerticalAlignment.Center;
            DrawText_1.Text = Latitudes[1];
            tcPinLayoutNoGnarl_Row_1.Children.Add(DrawText_1);

            //Column headers for each city
            for (int uisdeet = 0; uisdeet < 15; uisdeet = uisdeet + 2)
            {
                DrawText_1 = new System.Windows.Controls.TextBlock();
                DrawText_1.FontSize = SmallFontSize2;
                DrawText_1.FontFamily = Fonts.TextFamily11;
                DrawText_1.FontWeight = System.Windows.FontWeights.Bold;
                DrawText_1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(DrawText_1, uiRow);
                Grid.SetColumn(DrawText_1, uisdeet + 2);
                DrawText_1.HorizontalAlignment = HorizontalAlignment.Center;
                DrawText_1.VerticalAlignment = VerticalAlignment.Center;
                // The left header of each pair comes from element 3 of PrnPanchEclipseRpt and sits
                // over the aiObjArrOfRCCalc1 values. The right header, element 1 of
                // PrnPanchRahuRpt, sits over the ajObjArrOfArdhP2Str values.
                DrawText_1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3];
                tcPinLayoutNoGnarl_Row_1.Children.Add(DrawText_1);

                DrawText_1 = new System.Windows.Controls.TextBlock();
                DrawText_1.FontSize = SmallFontSize2;
                DrawText_1.FontFamily = Fonts.TextFamily11;
                DrawText_1.FontWeight = System.Windows.FontWeights.Bold;
                DrawText_1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(DrawText_1, uiRow);
                Grid.SetColumn(DrawText_1, uisdeet + 3);
                DrawText_1.HorizontalAlignment = HorizontalAlignment.Center;
                DrawText_1.VerticalAlignment = VerticalAlignment.Center;
                DrawText_1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[1];
                tcPinLayoutNoGnarl_Row_1.Children.Add(DrawText_1);
            }
            //Line below row 1
            foreach (byte uiCc6 in new int[] { 1 })
            {
                Border gnBorder1 = new Border();
                gnBorder1.BorderThickness = new Thickness(0, 0.5, 0, 0.5); //left,top,right,bottom
                gnBorder1.CornerRadius = new CornerRadius(BorderRadius);
                gnBorder1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                gnBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                gnBorder1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(gnBorder1, uiCc6);
                Grid.SetColumn(gnBorder1, 0);
                Grid.SetColumnSpan(gnBorder1, uiMaxCols);
                tcPinLayoutNoGnarl_Row_1.Children.Add(gnBorder1);
            }
            // Like the title rule, this collapses to a 1-unit line, at the bottom of city-name row
            // 2. g2Border1 below draws the same line under header row 3, which is the top edge of
            // the data rows.
            Border gBorder1 = new Border();
            gBorder1.BorderThickness = new Thickness(0, 1, 0, 0); //left,top,right,bottom
            gBorder1.CornerRadius = new CornerRadius(BorderRadius);
            gBorder1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            gBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gBorder1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(gBorder1, 2);
            Grid.SetColumn(gBorder1, 0);
            Grid.SetColumnSpan(gBorder1, uiMaxCols);
            tcPinLayoutNoGnarl_Row_1.Children.Add(gBorder1);

            Border g2Border1 = new Border();
            g2Border1.BorderThickness = new Thickness(0, 1, 0, 0); //left,top,right,bottom
            g2Border1.CornerRadius = new CornerRadius(BorderRadius);
            g2Border1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            g2Border1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            g2Border1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(g2Border1, 3);
            Grid.SetColumn(g2Border1, 0);
            Grid.SetColumnSpan(g2Border1, uiMaxCols);
            tcPinLayoutNoGnarl_Row_1.Children.Add(g2Border1);
            //Right Side Borders
            foreach (byte uiCc4 in new int[] { 1, 3, 5, 7, 9, 11, 13, 15 })
            {
                Border gBorder4 = new Border();
                gBorder4.BorderThickness = new Thickness(1, 0, 0, 0); //left,top,right,bottom
                gBorder4.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                gBorder4.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                gBorder4.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(gBorder4, 2);
                Grid.SetColumn(gBorder4, uiCc4);
                Grid.SetRowSpan(gBorder4, 2);
                tcPinLayoutNoGnarl_Row_1.Children.Add(gBorder4);
            }
            //Left Side Borders
            foreach (byte uiCc5 in new int[] { 0, 2, 4, 6, 8, 10, 12, 14, 16 })
            {
                Border gBorder5 = new Border();
                gBorder5.BorderThickness = new Thickness(0.5, 0, 0, 0); //left,top,right,bottom
                gBorder5.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                gBorder5.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                gBorder5.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(gBorder5, 3);
                Grid.SetColumn(gBorder5, uiCc5);
                tcPinLayoutNoGnarl_Row_1.Children.Add(gBorder5);
            }

            //
            //Row n and Subsequent
            //

            SetClass TestandeRb1 = new SetClass();
            TmType aiTbArbStr = new TmType();
            DtType aiStartDate = new DtType();
            // Each city's set uses this noon time together with the first day of the month.
            aiTbArbStr.StrToTmType("12:00:00"); //Midday

            //
            //Determine # of days that will be displayed
            //
            int uiTDays = 0;
            int uiDays = 0;

            int uiDatRow = 0;

            CalculationHelpers Mant = new CalculationHelpers();

            // Astronomy is created only if the field is still null. It must exist before
            // SetAstroData is called inside the city loop.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }

            // The month and year are read from the active set's DOB here, before the city loop
            // replaces GlobalFunction.ActiveSet. The day is forced to 1, so the report always
            // starts at the beginning of the month.
            aiInpDate.Day = 1;
            aiInpDate.Month = GlobalFunction.ActiveSet.DOB.Month;
            aiInpDate.Year = GlobalFunction.ActiveSet.DOB.Year;

            // aiStartDate is a copy of aiInpDate made through its string form, and each city's DOB
            // is filled from this copy.
            aiStartDate.StrToDtType(aiInpDate.DateToStr());

            // UpdateFebruaryDays receives the year before MonthDays is read. MonthDays is indexed
            // directly with the month number.
            CalculationHelpers.UpdateFebruaryDays(aiInpDate.Year);

            uiTDays = CalculationHelpers.MonthDays[aiInpDate.Month];

            // With Day fixed at 1, uiDays equals the whole month length. A 30-day month therefore
            // produces 30 data rows.
            uiDays = uiTDays - aiInpDate.Day + 1;

            // uiDatRow is 4, because rows 0 to 3 hold the title, the city names and the headers.
            uiDatRow = uiRow + 1;

            //Expected Return
            Hashtable ivArrayOfDays = null;
            Hashtable ksObjArrOfWeekDayNum = null;
            Hashtable abObjArrOfDayLengthStr = null;
            Hashtable ahObjArrOfWVedStr = null;
            Hashtable aiObjArrOfArdhP1Str = null;
            Hashtable aiObjArrOfRCCalc1 = null;
            Hashtable ajObjArrOfArdhP2Str = null;
            Hashtable akObjArrOfRCCalc2 = null;
            Hashtable alObjArrOfPRCalc1 = null;
            Hashtable amObjArrOfYdayStr = null;
            Hashtable anObjArrOfAbIdxStr = null;

            //Now Process for each city
            for (int uiEss10 = 0; uiEss10 < uarrayotCols.Length; uiEss10++)
            {

                if (uiEss10 == 0)
                {
                    //--
                    //Delhi R1C1,1
                    TestandeRb1 = new SetClass();
                    // All eight cities share the same start date, the noon time, a zone of 82:30E
                    // and a TCor of 0.0. Only latitude, longitude and the city name differ between
                    // the branches.
                    TestandeRb1.DOB.StrToDtType(aiStartDate.DateToStr());
                    TestandeRb1.TOB.StrToTmType(aiTbArbStr.TimeToStrFull());
                    TestandeRb1.Latitude.StrToLatLongType("28:39N");
                    TestandeRb1.Longitude.StrToLatLongType("77:13E");
                    TestandeRb1.Zone.StrToLatLongType("82:30E");
                    TestandeRb1.City = "Delhi";
                    TestandeRb1.Country = "India";
                    TestandeRb1.TCor = 0.0;//TCor
                }
                else if (uiEss10 == 1)
                {
                    //--
                    //Mumbai R2C2,3
                    TestandeRb1 = new SetClass();
                    TestandeRb1.DOB.StrToDtType(aiStartDate.DateToStr());
                    TestandeRb1.TOB.StrToTmType(aiTbArbStr.TimeToStrFull());
                    TestandeRb1.Latitude.StrToLatLongType("18:58N");
                    TestandeRb1.Longitude.StrToLatLongType("72:50E");
                    TestandeRb1.Zone.StrToLatLongType("82:30E");
                    TestandeRb1.City = "Mumbai";
                    TestandeRb1.Country = "India";
                    TestandeRb1.TCor = 0.0;//TCor
                }
                else if (uiEss10 == 2)
                {
                    //--
                    //Calcutta R3C2,3
                    TestandeRb1 = new SetClass();
                    TestandeRb1.DOB.StrToDtType(aiStartDate.DateToStr());
                    TestandeRb1.TOB.StrToTmType(aiTbArbStr.TimeToStrFull());
                    TestandeRb1.Latitude.StrToLatLongType("22:30N");
                    TestandeRb1.Longitude.StrToLatLongType("88:20E");
                    TestandeRb1.Zone.StrToLatLongType("82:30E");
                    TestandeRb1.City = "Calcutta";
                    TestandeRb1.Country = "India";
                    TestandeRb1.TCor = 0.0;//TCor
                }
                else if (uiEss10 == 3)
                {
                    //--
                    //Ahmadabad R4C2,3
                    TestandeRb1 = new SetClass();
                    TestandeRb1.DOB.StrToDtType(aiStartDate.DateToStr());
                    TestandeRb1.TOB.StrToTmType(aiTbArbStr.TimeToStrFull());
                    TestandeRb1.Latitude.StrToLatLongType("23:03N");
                    TestandeRb1.Longitude.StrToLatLongType("72:40E");
                    TestandeRb1.Zone.StrToLatLongType("82:30E");
                    TestandeRb1.City = "Ahmadabad";
                    TestandeRb1.Country = "India";
                    TestandeRb1.TCor = 0.0;//TCor
                }
                else if (uiEss10 == 4)
                {
                    //--
                    //Hyderabad R5C2,3
                    TestandeRb1 = new SetClass();
                    TestandeRb1.DOB.StrToDtType(aiStartDate.DateToStr());
                    TestandeRb1.TOB.StrToTmType(aiTbArbStr.TimeToStrFull());
                    TestandeRb1.Latitude.StrToLatLongType("17:22N");
                    TestandeRb1.Longitude.StrToLatLongType("78:26E");
                    TestandeRb1.Zone.StrToLatLongType("82:30E");
                    TestandeRb1.City = "Hyderabad";
                    TestandeRb1.Country = "India";
                    TestandeRb1.TCor = 0.0;//TCor
                }
                else if (uiEss10 == 5)
                {
                    //--
                    //Bangalore R6C2,3
                    TestandeRb1 = new SetClass();
                    TestandeRb1.DOB.StrToDtType(aiStartDate.DateToStr());
                    TestandeRb1.TOB.StrToTmType(aiTbArbStr.TimeToStrFull());
                    TestandeRb1.Latitude.StrToLatLongType("13:00N");
                    TestandeRb1.Longitude.StrToLatLongType("77:35E");
                    TestandeRb1.Zone.StrToLatLongType("82:30E");
                    TestandeRb1.City = "Bangalore";
                    TestandeRb1.Country = "India";
                    TestandeRb1.TCor = 0.0;//TCor
                }
                else if (uiEss10 == 6)
                {
                    //--
                    //Indore R7C2,3
                    TestandeRb1 = new SetClass();
                    TestandeRb1.DOB.StrToDtType(aiStartDate.DateToStr());
                    TestandeRb1.TOB.StrToTmType(aiTbArbStr.TimeToStrFull());
                    TestandeRb1.Latitude.StrToLatLongType("22:42N");
                    TestandeRb1.Longitude.StrToLatLongType("75:54E");
                    TestandeRb1.Zone.StrToLatLongType("82:30E");
                    TestandeRb1.City = "Indore";
                    TestandeRb1.Country = "India";
                    TestandeRb1.TCor = 0.0;//TCor
                }
                else if (uiEss10 == 7)
                {
                    //--
                    //Ludhiana R8C2,3
                    TestandeRb1 = new SetClass();
                    TestandeRb1.DOB.StrToDtType(aiStartDate.DateToStr());
                    TestandeRb1.TOB.StrToTmType(aiTbArbStr.TimeToStrFull());
                    TestandeRb1.Latitude.StrToLatLongType("30:56N");
                    TestandeRb1.Longitude.StrToLatLongType("75:52E");
                    TestandeRb1.Zone.StrToLatLongType("82:30E");
                    TestandeRb1.City = "Ludhiana";
                    TestandeRb1.Country = "India";
                    TestandeRb1.TCor = 0.0;//TCor
                }

                // CallRahuKaalReport receives only aiInpDate, so each city is prepared first
                // through GlobalFunction.ActiveSet and SetAstroData, in that order.
                // PlanetDegreeCalcFlag is cleared before SetAstroData runs. After the last pass,
                // the Ludhiana set remains the active set once this method returns.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = TestandeRb1;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy.SetAstroData();

                BasePanchangModule.CallRahuKaalReport(aiInpDate,
                    out ivArrayOfDays,
                    out ksObjArrOfWeekDayNum,
                    out abObjArrOfDayLengthStr,
                    out ahObjArrOfWVedStr,
                    out aiObjArrOfArdhP1Str,
                    out aiObjArrOfRCCalc1,
                    out ajObjArrOfArdhP2Str,
                    out akObjArrOfRCCalc2,
                    out alObjArrOfPRCalc1,
                    out amObjArrOfYdayStr,
                    out anObjArrOfAbIdxStr);

                //Retreived Data of One Location

                //--
                //Process Each day
                string SPDate = "";
                // uiRow restarts one above the first data row for every city, so each city walks
                // the same rows, 4 to 3 + uiDays.
                uiRow = uiDatRow - 1;
                for (int uiutz1 = 0; uiutz1 < uiDays; uiutz1++)
                {
                    // Only the first city adds row definitions and the date and weekday cells.
                    // Later cities just advance uiRow onto rows that already exist, so Delhi must
                    // stay at index 0 for the rows to be created.
                    if (uiEss10 == 0)
                    {
                        //Add New Row
                        tcPinLayoutNoGnarl_Row_1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        uiRow = uiRow + 1;
                        //1: Add Date
                        DrawText_1 = new System.Windows.Controls.TextBlock();
                        DrawText_1.FontSize = CellFontSize;
                        DrawText_1.FontFamily = Fonts.TextFamily25;
                        DrawText_1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        Grid.SetRow(DrawText_1, uiRow);
                        Grid.SetColumn(DrawText_1, 0);
                        DrawText_1.HorizontalAlignment = HorizontalAlignment.Center;
                        DrawText_1.VerticalAlignment = VerticalAlignment.Center;
                        // A Hashtable returns null for a missing key, and Convert.ToInt32(null)
                        // gives 0, so a missing day prints as 00. The D2 format pads single
                        // digits, so day 7 prints as 07.
                        DrawText_1.Text = String.Format("{0:D2}", Convert.ToInt32(ivArrayOfDays[uiutz1]));
                        tcPinLayoutNoGnarl_Row_1.Children.Add(DrawText_1);
                        //2: Add Day (Monday)
                        DrawText_1 = new System.Windows.Controls.TextBlock();
                        DrawText_1.FontSize = SmallFontSize2;
                        DrawText_1.FontFamily = Fonts.TextFamily11;
                        DrawText_1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        Grid.SetRow(DrawText_1, uiRow);
                        Grid.SetColumn(DrawText_1, 1);
                        DrawText_1.HorizontalAlignment = HorizontalAlignment.Center;
                        DrawText_1.VerticalAlignment = VerticalAlignment.Center;
                        // The weekday number indexes WeekdayNames directly. A value outside that
                        // array throws IndexOutOfRangeException.
                        DrawText_1.Text = WeekdayNames[Convert.ToInt32(ksObjArrOfWeekDayNum[uiutz1])];
                        tcPinLayoutNoGnarl_Row_1.Children.Add(DrawText_1);
                    }
                    else
                    {
                        uiRow = uiRow + 1;
                    }
                    // Print Panchang 
                    //3: Add Eclipse 
                    Mant.FormatDegreeMinuteSecond((Convert.ToDouble(aiObjArrOfRCCalc1[uiutz1])), out SPDate);
                    DrawText_1 = new System.Windows.Controls.TextBlock();
                    DrawText_1.FontSize = CellFontSize;
                    DrawText_1.FontFamily = Fonts.TextFamily25;
                    DrawText_1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(DrawText_1, uiRow);
                    Grid.SetColumn(DrawText_1, uiEss10 * 2 + 2);
                    DrawText_1.HorizontalAlignment = HorizontalAlignment.Center;
                    DrawText_1.VerticalAlignment = VerticalAlignment.Center;
                    DrawText_1.Text = SPDate;
                    tcPinLayoutNoGnarl_Row_1.Children.Add(DrawText_1);
                    //4: Add RahuKaal
                    Mant.FormatDegreeMinuteSecond((Convert.ToDouble(ajObjArrOfArdhP2Str[uiutz1])), out SPDate);
                    DrawText_1 = new System.Windows.Controls.TextBlock();
                    DrawText_1.FontSize = CellFontSize;
                    DrawText_1.FontFamily = Fonts.TextFamily25;
                    DrawText_1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(DrawText_1, uiRow);
                    Grid.SetColumn(DrawText_1, uiEss10 * 2 + 3);
                    DrawText_1.HorizontalAlignment = HorizontalAlignment.Center;
                    DrawText_1.VerticalAlignment = VerticalAlignment.Center;
                    DrawText_1.Text = SPDate;
                    tcPinLayoutNoGnarl_Row_1.Children.Add(DrawText_1);
                    // Day indexes 5, 10, 15 and so on get a thin top rule, grouping the rows in
                    // fives. Index 0 is skipped because the header rule already lies above it. As
                    // this runs inside the city loop, each such row receives one identical border
                    // per city.
                    if (uiutz1 % 5 == 0 && uiutz1 > 0)
                    {
                        Border gBorder2 = new Border();
                        gBorder2.BorderThickness = new Thickness(0, 0.25, 0, 0); //left,top,right,bottom
                        gBorder2.CornerRadius = new CornerRadius(BorderRadius);
                        gBorder2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        gBorder2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        gBorder2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        Grid.SetRow(gBorder2, uiRow);
                        Grid.SetColumn(gBorder2, 0);
                        Grid.SetColumnSpan(gBorder2, uiMaxCols);
                        tcPinLayoutNoGnarl_Row_1.Children.Add(gBorder2);
                    }
                }//End Process Each day
            }//Next City

            //Row Last
            Border gBorder3 = new Border();
            gBorder3.BorderThickness = new Thickness(0, 1, 0, 0); //left,top,right,bottom
            gBorder3.CornerRadius = new CornerRadius(BorderRadius);
            gBorder3.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            gBorder3.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gBorder3.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            // After the loops, uiRow is the last data row, 3 + uiDays, which is 34 for a 31-day
            // month. This rule closes the table along that row's bottom.
            Grid.SetRow(gBorder3, uiRow);
            Grid.SetColumn(gBorder3, 0);
            Grid.SetColumnSpan(gBorder3, uiMaxCols);
            tcPinLayoutNoGnarl_Row_1.Children.Add(gBorder3);

            //Footer Columns
            for (int uiCols = 0; uiCols < uiMaxCols - 1; uiCols++)
            {
                Border gBorder4 = new Border();
                gBorder4.BorderThickness = new Thickness(0.5, 0, 0, 0); //left,top,right,bottom
                gBorder4.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                gBorder4.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                gBorder4.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(gBorder4, uiDatRow);
                Grid.SetColumn(gBorder4, uiCols);
                Grid.SetRowSpan(gBorder4, uiRow + 1);
                tcPinLayoutNoGnarl_Row_1.Children.Add(gBorder4);
            }

            // gBorder6 and gBorder7 frame the left edge of column 0 and the right edge of column
            // 17. Both start at city-name row 2 and use the same clamped span.
            Border gBorder6 = new Border();
            gBorder6.BorderThickness = new Thickness(1, 0, 0, 0); //left,top,right,bottom
            gBorder6.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            gBorder6.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            gBorder6.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(gBorder6, 2);
            Grid.SetColumn(gBorder6, 0);
            Grid.SetRowSpan(gBorder6, uiRow + 1);
            tcPinLayoutNoGnarl_Row_1.Children.Add(gBorder6);

            Border gBorder7 = new Border();
            gBorder7.BorderThickness = new Thickness(1, 0, 0, 0); //left,top,right,bottom
            gBorder7.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            gBorder7.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            gBorder7.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(gBorder7, 2);
            Grid.SetColumn(gBorder7, uiMaxCols - 1);
            Grid.SetRowSpan(gBorder7, uiRow + 1);
            tcPinLayoutNoGnarl_Row_1.Children.Add(gBorder7);
            //--
            tcPinLayoutNoGnarl_Row_1_0_0.Child = tcPinLayoutNoGnarl_Row_1;
            tcPinLayoutNoGnarl_Root.Children.Add(tcPinLayoutNoGnarl_Row_1_0_0);
            Page.Children.Add(tcPinLayoutNoGnarl_Root);
        }

        #endregion << Horoscope.LeoPrinting >>
    }
}
