/*
 * Builds one printed page for the year StartYear with three tables side by side: moon-phase dates
 * from CallFullMoonNewMoonReport, a merged sign-entry table for planets 1, 4 and 6, and a
 * sign-entry list for planets 3, 5, 7, 8 (twice, under opposite OptRahu settings), 10, 11 and 12.
 * A noon chart for January 1 is installed as DallaRa.GlobalFunction.ActiveSet first. Then one
 * Panchang call per table or body refills the same hashtables, so each result is read before the
 * next call. Row counts are carried forward so the dividers drawn last reach the tallest table,
 * and the grid is scaled by a Viewbox and appended to Page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Left and top pass through GetLeftMargin and GetTopMargin, while right and bottom become
        /// the raw right and bottom margins of the page grid. Width and height feed SetPageScale
        /// and are then multiplied by WidthScale and HeightScale for the grid size. The method
        /// returns nothing; each call appends one more page grid to Page.
        /// </summary>
        private void BuildPlanetPunchReport(double left, double right, double top, double bottom, double width, double height)
        {
            // The comparison is exact and case-sensitive. Any other City value, including null
            // (string equality with null is simply false), leaves isDelhi false and selects the
            // other coordinate pair below.
            bool isDelhi = false;
            if (DallaRa.GlobalFunction.MaleSet.City == "Delhi") isDelhi = true;

            // These copies carry the caller's bounds unchanged; rightEdge and bottomEdge are used
            // directly as the page grid's right and bottom margins, and only the left edge passes
            // through GetLeftMargin.
            double leftEdge = left, rightEdge = right, bottomEdge = bottom;

            // SetPageScale runs before anything reads ColumnScale, RowScale, WidthScale or
            // HeightScale, so every width, height and font size computed below is taken after it.
            SetPageScale(width, height);
            BaseOffset = 0;
            // Only the left and top margins pass through helper methods; the right and bottom
            // margins are applied as given.
            double marginLeft = GetLeftMargin(leftEdge);
            double marginTop = GetTopMargin(top);
            // The font scale is the smaller of the two axis scales, so text grows no faster than
            // the tighter direction. For example, ColumnScale 1.2 and RowScale 0.8 give scale 0.8.
            double scale = ColumnScale;
            if (ColumnScale > RowScale) scale = RowScale;

            // Each font size is (base + Padding) × scale, truncated toward zero by the int cast.
            // For example, a base of 9 with Padding 1 at scale 0.75 gives 7.5, which becomes 7.
            // All five sizes share the same Padding and scale, so they keep their relative
            // proportions.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);


            // A single Panchang instance serves every report call in this method. Each call writes
            // fresh tables into the shared out variables, so a table's values must be copied or
            // drawn before the next call replaces them.
            DallaRa.Panchang objMapping = new DallaRa.Panchang();
            DallaRa.DtType dt; dt = new DallaRa.DtType();
            // The chart date is always January 1 of StartYear, with StartYear cast to int so any
            // fraction is dropped. Later filters compare only dt.Year, but every report call
            // receives the whole dt.
            DateTime dtNow = new DateTime((int)StartYear, 1, 1);
            dt.Day = dtNow.Day; dt.Month = dtNow.Month; dt.Year = dtNow.Year;

            // Coordinates are strings in degree:minute form with a hemisphere letter, parsed below
            // by StrToLatLongType. The first pair is used for every city except Delhi.
            string la = ""; string lo = "";
            if (isDelhi == false) { la = "23:11N"; lo = "82:30E"; }
            else
            { la = "28:39N"; lo = "77:13E"; }

            // The chart is fixed at 12:00:00 on the January 1 date, regardless of the person's own
            // birth data.
            DallaRa.SetClass SetObj = new DallaRa.SetClass(); SetObj.DOB = dt; SetObj.TOB.StrToTmType("12:00:00");
            // The zone string is the same for both locations and equals the non-Delhi longitude.
            // TCor is set to zero.
            SetObj.Latitude.StrToLatLongType(la); SetObj.Longitude.StrToLatLongType(lo); SetObj.Zone.StrToLatLongType("82:30E"); SetObj.TCor = 0;
            // The global active chart is replaced here and is never restored before the method
            // returns, so after this call the global refers to the report's January 1 chart. The
            // set is installed before any Panchang or Astronomy call that follows.
            DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = SetObj;

            // The flag is cleared on the newly installed set before SetAstroData runs, so the
            // astronomy preparation sees it cleared.
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            // Astronomy is created only on the first call and reused afterwards, but SetAstroData
            // runs on every call, after the new active set is in place.
            if (Astronomy == null) { Astronomy = new DallaRa.Astronomy(); }
            Astronomy.SetAstroData();


            // These four tables are reused as out targets for every report call. After each call
            // they hold only that call's results, keyed as the loops below read them.
            Hashtable hashSp = null, hashEp = null, hashOthersp = null, hashOtherep = null;

            // The moon report fills hashSp and hashEp keyed by day index, with hashOthersp holding
            // the DtType date for a key. This call has no fourth out argument, so hashOtherep
            // stays null until the first sign-entry call.
            objMapping.CallFullMoonNewMoonReport(dt, out hashSp, out hashEp, out hashOthersp);
            //----------------
            //Full Moon

            CalculationHelpers.UpdateFebruaryDays(dt.Year);
            // The day loops probe keys 0 through daysInYear − 1. In a leap year the limit is 365,
            // so keys 0 to 364 are checked; otherwise it is 364, so keys 0 to 363 are checked.
            int daysInYear;
            if (DateTime.IsLeapYear(dt.Year))
                daysInYear = 365;
            else
                daysInYear = 364;

            // dayLimit bounds both moon-table loops, so a key at or past it is never read even if
            // the report contains it.
            int dayLimit = daysInYear;
            // This helper instance is used only to format the moon report's values into
            // degree-minute-second text.
            CalculationHelpers ObjPdf = new CalculationHelpers();

            // MainGrid is sized to the scaled page so that the Viewbox stretch later starts from
            // the same box as pageGrid.
            Grid MainGrid = new Grid();
            MainGrid.Width = width * WidthScale;
            MainGrid.Height = height * HeightScale;
            // The three main columns are 150, 310 and 180 units, 640 in total, each times
            // ColumnScale. Each width equals the sum of the child grid placed in that column.
            ColumnDefinition CoDef = new ColumnDefinition();
            CoDef.Width = new GridLength(150 * ColumnScale); MainGrid.ColumnDefinitions.Add(CoDef);
            CoDef = new ColumnDefinition(); CoDef.Width = new GridLength(310 * ColumnScale); MainGrid.ColumnDefinitions.Add(CoDef);
            CoDef = new ColumnDefinition(); CoDef.Width = new GridLength(180 * ColumnScale); MainGrid.ColumnDefinitions.Add(CoDef);
            //----------------
            Grid Grid1 = new Grid();
            // Grid1 has two 75-unit columns, totalling the 150 units of main column 0; they hold
            // the two moon-report columns.
            CoDef = new ColumnDefinition(); CoDef.Width = new GridLength(75 * ColumnScale); Grid1.ColumnDefinitions.Add(CoDef);
            CoDef = new ColumnDefinition(); CoDef.Width = new GridLength(75 * ColumnScale); Grid1.ColumnDefinitions.Add(CoDef);
            //-----------------
            Grid Grid2 = new Grid();
            // Grid2 has one 52-unit sign column and three 86-unit date columns: 52 + 3 × 86 = 310,
            // the width of main column 1.
            CoDef = new ColumnDefinition(); CoDef.Width = new GridLength(52 * ColumnScale); Grid2.ColumnDefinitions.Add(CoDef);
            CoDef = new ColumnDefinition(); CoDef.Width = new GridLength(86 * ColumnScale); Grid2.ColumnDefinitions.Add(CoDef);
            CoDef = new ColumnDefinition(); CoDef.Width = new GridLength(86 * ColumnScale); Grid2.ColumnDefinitions.Add(CoDef);
            CoDef = new ColumnDefinition(); CoDef.Width = new GridLength(86 * ColumnScale); Grid2.ColumnDefinitions.Add(CoDef);
            //------------------
            Grid Grid3 = new Grid();
            // Grid3 columns are 50 + 50 + 80 = 180 units, matching main column 2: body label, sign
            // and date-time.
            CoDef = new ColumnDefinition(); CoDef.Width = new GridLength(50 * ColumnScale); Grid3.ColumnDefinitions.Add(CoDef);
            CoDef = new ColumnDefinition(); CoDef.Width = new GridLength(50 * ColumnScale); Grid3.ColumnDefinitions.Add(CoDef);
            CoDef = new ColumnDefinition(); CoDef.Width = new GridLength(80 * ColumnScale); Grid3.ColumnDefinitions.Add(CoDef);
            //-------------------

            string text = "";

            // A single variable is reused for every text cell; each cell is a new TextBlock added
            // to its grid before the variable is reassigned.
            TextBlock txttmp;
            // Row always holds the current row index in whichever grid is being filled; it is
            // reset at the start of each table, with row 0 as the header.
            int Row = -1;

            //--------------------




            Grid pageGrid = new Grid();
            // pageGrid has a single cell that holds only the Viewbox.
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // The Viewbox scales the whole bordered table to the page grid's size.
            Viewbox viewBox = new Viewbox();

            // The margins place the page on the printed sheet: the left and top from the helpers,
            // the right and bottom from the caller's values.
            pageGrid.Margin = new Thickness(marginLeft, marginTop, rightEdge, bottomEdge);
            pageGrid.Width = width * WidthScale;
            pageGrid.Height = height * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            // The Viewbox sits in pageGrid's only cell; it is added to pageGrid at the very end,
            // after its child is complete.
            Grid.SetRow(viewBox, 0);
            Grid.SetColumn(viewBox, 0);
            viewBox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales the content independently in width and height to fill the box,
            // so the aspect ratio of the table is not kept.
            viewBox.Stretch = System.Windows.Media.Stretch.Fill;


            // MainGrid has only two rows: row 0 for the title and row 1, left at the default star
            // height, for the three child grids side by side.
            MainGrid.RowDefinitions.Add(new RowDefinition());
            MainGrid.RowDefinitions.Add(new RowDefinition());


            // The title row height of 18 × RowScale is the same height used for each child grid's
            // header row.
            MainGrid.RowDefinitions[0].Height = new GridLength(18 * RowScale);

            // The title cell is bold, uses the header font and size, and is centred across the top
            // row.
            txttmp = new TextBlock();
            txttmp.FontSize = HeaderFontSize;
            txttmp.FontFamily = Fonts.HeaderFont;
            txttmp.FontWeight = FontWeights.Bold;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txttmp, 0);
            Grid.SetColumn(txttmp, 0);
            Grid.SetColumnSpan(txttmp, 4);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // SplitResourceText breaks the localized resource into parts. Part 0 of this resource
            // is the title; parts 1, 2, 6 and 7 supply other labels further down.
            txttmp.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchPlanetEntryRpt"), ref LanguageResources)[0];
            MainGrid.Children.Add(txttmp);

            // found is shared by every per-body block in Grid3. Each block resets it first and
            // sets it once an in-year entry is drawn; it decides whether the fallback cells
            // appear.
            bool found = false;

            #region Border Header & Line
            // A childless Border set to bottom alignment takes only the height of its two 0.5
            // edges, so it draws as a thin rule along the bottom of the title row across all three
            // main columns.
            Border line = new Border();
            line.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, 0);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 3);
            MainGrid.Children.Add(line);
            #endregion


            // lastColumn is the index of the last column of the grid being built: 1 for Grid1, 3
            // for Grid2 and 2 for Grid3. lastColumn + 1 is the column count passed to spans and to
            // AddRangeRowRules.
            var lastColumn = 1;


            // The same thin bottom rule is drawn under Grid1's header row, spanning its two
            // columns.
            line = new Border();
            line.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, 0);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 2);
            Grid1.Children.Add(line);

            // Latitudes holds nine header labels from several resources: entries 0–1 head Grid1,
            // 2–5 head Grid2 and 6–8 head Grid3. The last entry joins two resource parts with a
            // space. The field is rebuilt on every call.
            Latitudes = new string[] { ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchPlanetEntryRpt"), ref LanguageResources)[1], ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchPlanetEntryRpt"), ref LanguageResources)[2], ChartData.SplitResourceText(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[3], ChartData.SplitResourceText(LanguageResources.GetString("AstroPlanetNm"), ref LanguageResources)[1], ChartData.SplitResourceText(LanguageResources.GetString("AstroPlanetNm"), ref LanguageResources)[4], ChartData.SplitResourceText(LanguageResources.GetString("AstroPlanetNm"), ref LanguageResources)[6], ChartData.SplitResourceText(LanguageResources.GetString("tLatDistSpeed"), ref LanguageResources)[0], ChartData.SplitResourceText(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[3], ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0] + " " + ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref LanguageResources)[0] };



            // Grid1's header row is given an explicit 18 × RowScale height, while the data rows
            // added later keep the default height.
            Grid1.RowDefinitions.Add(new RowDefinition());
            Grid1.RowDefinitions[0].Height = new GridLength(18 * RowScale);
            // The two moon-table column headers use the same bold header style as the title.
            txttmp = new TextBlock();
            txttmp.FontSize = HeaderFontSize;
            txttmp.FontFamily = Fonts.HeaderFont;
            txttmp.FontWeight = FontWeights.Bold;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txttmp, 0);
            Grid.SetColumn(txttmp, 0);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txttmp.Text = Latitudes[0];

            Grid1.Children.Add(txttmp);

            //-------------

            txttmp = new TextBlock();
            txttmp.FontSize = HeaderFontSize;
            txttmp.FontFamily = Fonts.HeaderFont;
            txttmp.FontWeight = FontWeights.Bold;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txttmp, 0);
            Grid.SetColumn(txttmp, 1);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txttmp.Text = Latitudes[1];

            Grid1.Children.Add(txttmp);


            //------------------
            DallaRa.DtType moonDate; moonDate = new DallaRa.DtType();
            // Row 0 is the header, so the first moon entry lands in row 1.
            Row = 0;
            // Days are probed in ascending key order, so rows appear in key order. Each key found
            // in hashSp adds exactly one row to Grid1.
            for (var day = 0; day < dayLimit; day++)
            {
                // Hashtable.Contains tests for the key; keys the report did not produce are
                // skipped with no row.
                if (hashSp.Contains(day))
                {
                    // The new RowDefinition is added before Row is incremented, so the row count
                    // always stays one past the current Row.
                    Grid1.RowDefinitions.Add(new RowDefinition());
                    Row++;
                    // The cell's date comes from hashOthersp at the same day key. The cast throws
                    // InvalidCastException if the stored object is not a DtType.
                    moonDate = (DallaRa.DtType)hashOthersp[day];
                    // The hashSp value is converted to double and formatted as
                    // degree-minute-second text into text, which is then appended after the date.
                    ObjPdf.FormatDegreeMinuteSecond(Convert.ToDouble(hashSp[day]), out text);
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 0);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // D2 pads day and month to two digits, so day 5 of month 3 gives "05/03"
                    // followed by a space and the formatted degree text.
                    txttmp.Text = String.Format("{0:D2}/{1:D2}", moonDate.Day, moonDate.Month) + " " + text;
                    Grid1.Children.Add(txttmp);
                }
            }

            // maxRow keeps the number of rows filled in column 0, so the second column's loop
            // knows which rows already exist.
            int maxRow = Row;

            //------------------
            Row = 0;
            // The second column restarts at row 1 and fills downward from the hashEp keys,
            // independently of which keys column 0 used.
            for (var day = 0; day < dayLimit; day++)
            {
                if (hashEp.Contains(day))
                {
                    // Row definitions from the first pass are reused; a new one is added only when
                    // this column runs past column 0's count. For example, with 12 entries in
                    // column 0 and 13 here, only the 13th adds a row.
                    Row++;
                    if (Row > maxRow) Grid1.RowDefinitions.Add(new RowDefinition());

                    moonDate = (DallaRa.DtType)hashOthersp[day];
                    ObjPdf.FormatDegreeMinuteSecond(Convert.ToDouble(hashEp[day]), out text);
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 1);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = String.Format("{0:D2}/{1:D2}", moonDate.Day, moonDate.Month) + " " + text;
                    Grid1.Children.Add(txttmp);
                }
            }
            // Row becomes the taller of the two columns. Using the example above, 12 and 13 give
            // 13, which is the last row passed to AddRangeRowRules.
            if (maxRow > Row) Row = maxRow;
            // The call receives Grid1 by ref, the first data row 1, the column count 2 and the
            // last data row.
            AddRangeRowRules(ref Grid1, 1, lastColumn + 1, Row);
            // Grid1 occupies main row 1, column 0, under the title rule.
            Grid.SetRow(Grid1, 1);
            Grid.SetColumn(Grid1, 0);
            MainGrid.Children.Add(Grid1);

            // maxRow now carries Grid1's last row forward, to be compared with Grid2 and Grid3
            // before the final dividers are sized.
            maxRow = Row;

            // Grid2's header row has the same 18 × RowScale height as Grid1's, so their headers
            // line up across the page.
            Grid2.RowDefinitions.Add(new RowDefinition());
            Grid2.RowDefinitions[0].Height = new GridLength(18 * RowScale);

            // Grid2 has four columns, so the header rule below spans lastColumn + 1 = 4.
            lastColumn = 3;
            line = new Border();
            line.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, 0);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, lastColumn + 1);
            Grid2.Children.Add(line);

            // The four Grid2 headers are Latitudes entries 2 through 5: a sign column followed by
            // one date column each for planets 1, 4 and 6.
            txttmp = new TextBlock();
            txttmp.FontSize = HeaderFontSize;
            txttmp.FontFamily = Fonts.HeaderFont;
            txttmp.FontWeight = FontWeights.Bold;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txttmp, 0);
            Grid.SetColumn(txttmp, 0);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txttmp.Text = Latitudes[2];

            Grid2.Children.Add(txttmp);


            txttmp = new TextBlock();
            txttmp.FontSize = HeaderFontSize;
            txttmp.FontFamily = Fonts.HeaderFont;
            txttmp.FontWeight = FontWeights.Bold;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txttmp, 0);
            Grid.SetColumn(txttmp, 1);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txttmp.Text = Latitudes[3];

            Grid2.Children.Add(txttmp);

            txttmp = new TextBlock();
            txttmp.FontSize = HeaderFontSize;
            txttmp.FontFamily = Fonts.HeaderFont;
            txttmp.FontWeight = FontWeights.Bold;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txttmp, 0);
            Grid.SetColumn(txttmp, 2);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txttmp.Text = Latitudes[4];

            Grid2.Children.Add(txttmp);

            txttmp = new TextBlock();
            txttmp.FontSize = HeaderFontSize;
            txttmp.FontFamily = Fonts.HeaderFont;
            txttmp.FontWeight = FontWeights.Bold;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txttmp, 0);
            Grid.SetColumn(txttmp, 3);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txttmp.Text = Latitudes[5];

            Grid2.Children.Add(txttmp);

            //-----------------------------

            DataTable planetTable = new DataTable();
            DataColumnCollection planetColumns = planetTable.Columns;

            planetColumns.AddRange(new DataColumn[] { new DataColumn("DOB", typeof(string)),
                                        new DataColumn("Planet", typeof(int)),
                                        new DataColumn("Sign", typeof(string))
                  });



            // These arguments are passed unchanged to every sign-entry call; only planet changes
            // between calls.
            bool retro = false;
            byte mode = 0;
            byte planet = 1;
            // Only element 0 of this split resource is used. It is written in the sign font inside
            // parentheses after the sign of any entry whose flag is 0.
            string[] retroNames = ChartData.SplitResourceText(LanguageResources.GetString("RetroDirNm"), ref LanguageResources);
            // entryDate and entryTime are reused converters: NumToDateType and NumToTimeType
            // overwrite them from a numeric time value each time they are called.
            DallaRa.DtType entryDate; entryDate = new DallaRa.DtType();
            DallaRa.TmType entryTime; entryTime = new DallaRa.TmType();

            // The call returns the entry count and fills hashSp with a time value, hashEp with a
            // sign value and hashOthersp with a flag. The loops below read them with keys 0 to
            // count − 1.
            int entryCount = objMapping.CallPlanetRasiEntryReport(dt, planet, retro, mode, out hashSp, out hashEp, out hashOthersp, out hashOtherep);


            Row = 2;
            // The three parallel arrays are sized to every entry returned, but only the first kept
            // slots are filled; the rest stay zero.
            byte[] planet1Flags = new byte[entryCount];
            int[] planet1Signs = new int[entryCount];
            double[] planet1Times = new double[entryCount];
            // kept packs the entries kept for the year at the front, so index n in all three
            // planet 1 arrays refers to the same entry.
            int kept = 0;
            for (int i = 0; i < entryCount; i++)
            {
                // The numeric time is converted to a date so that its year can be tested.
                entryDate.NumToDateType(Convert.ToDouble(hashSp[i]));
                // The two comparisons together keep only entries whose year equals dt.Year. For a
                // 2025 report, an entry dated December 2024 or January 2026 is skipped.
                if (entryDate.Year >= dt.Year && entryDate.Year <= dt.Year)
                {
                    // Convert.ToByte throws OverflowException for a flag outside 0 to 255.
                    planet1Flags[kept] = Convert.ToByte(hashOthersp[i]);
                    planet1Times[kept] = Convert.ToDouble(hashSp[i]);
                    planet1Signs[kept] = Convert.ToInt32(hashEp[i]);
                    kept++;
                }
            }

            // Filtering out zeros drops the unfilled tail, so Length becomes the in-year count
            // that drives the merge below. An entry whose time value is exactly 0 would also be
            // dropped. The sign and flag arrays keep their full length.
            planet1Times = planet1Times.Where(val => val != 0).ToArray();
            //-----

            planet = 4;
            // The call replaces the hashtables filled for planet 1; planet 1's values already live
            // in its own arrays.
            entryCount = objMapping.CallPlanetRasiEntryReport(dt, planet, retro, mode, out hashSp, out hashEp, out hashOthersp, out hashOtherep);

            Row = 2;

            // Planet 4 gets its own parallel arrays, filled with the same year filter and packing
            // as planet 1.
            double[] planet4Times = new double[entryCount];
            byte[] planet4Flags = new byte[entryCount];
            int[] planet4Signs = new int[entryCount];
            // filled packs the kept planet 4 entries at the front; it is reset and reused for
            // planet 6.
            int filled = 0;
            for (int i = 0; i < entryCount; i++)
            {
                entryDate.NumToDateType(Convert.ToDouble(hashSp[i]));
                if (entryDate.Year >= dt.Year && entryDate.Year <= dt.Year)
                {

                    planet4Flags[filled] = Convert.ToByte(hashOthersp[i]);
                    planet4Signs[filled] = Convert.ToInt32(hashEp[i]);
                    planet4Times[filled] = Convert.ToDouble(hashSp[i]);
                    filled++;
                }
            }

            // Planet 4's times are trimmed the same way, so planet4Times.Length is its in-year
            // count.
            planet4Times = planet4Times.Where(val => val != 0).ToArray();

            //-----

            planet = 6;
            // Planet 6 is fetched last; after this the shared hashtables are free to be
            // overwritten by the Grid3 calls.
            entryCount = objMapping.CallPlanetRasiEntryReport(dt, planet, retro, mode, out hashSp, out hashEp, out hashOthersp, out hashOtherep);

            Row = 2;

            // Planet 6's arrays follow the same layout, in which index n of all three arrays
            // describes one entry.
            double[] planet6Times = new double[entryCount];
            byte[] planet6Flags = new byte[entryCount];
            int[] planet6Signs = new int[entryCount];
            filled = 0;
            for (int i = 0; i < entryCount; i++)
            {
                entryDate.NumToDateType(Convert.ToDouble(hashSp[i]));
                if (entryDate.Year >= dt.Year && entryDate.Year <= dt.Year)
                {

                    planet6Times[filled] = Convert.ToDouble(hashSp[i]);
                    planet6Signs[filled] = Convert.ToInt32(hashEp[i]);
                    planet6Flags[filled] = Convert.ToByte(hashOthersp[i]);
                    filled++;
                }
            }

            // After trimming, the three Length values bound the three cursors used in the merge.
            planet6Times = planet6Times.Where(val => val != 0).ToArray();

            planetTable.Select("Planet in (1,3,4,6)", "DOB ASC, Sign ASC");

            Row = 2;
            // totalCount bounds the merge loop. Each step uses the current sign of some remaining
            // entry, so at least one cursor advances per step and all entries are consumed within
            // totalCount steps.
            int totalCount = planet1Times.Length + planet6Times.Length + planet4Times.Length;

            // sign and flag hold the sign chosen for the current row and the flag of the entry it
            // came from; they carry over between steps.
            int sign = 0; byte flag = 0;
            // Each cursor points at the next in-year entry of its planet that has not yet been
            // placed in a row.
            int index1 = 0;
            int index4 = 0;
            int index6 = 0;
            // The shifted markers record which entry index has already had its sign moved back by
            // one. An entry can stay current for several rows, and it must be shifted only once.
            int shifted1 = -1, shifted4 = -1, shifted6 = -1;

            Row = 0;
            // Each step emits one Grid2 row: it chooses a sign, draws it, and advances every
            // planet whose current entry has that sign.
            for (var step = 0; step < totalCount; step++)
            {
                // The loop ends early once every cursor is exhausted, for example when several
                // steps place two or three planets in the same row.
                if (index1 == planet1Times.Length && index4 == planet4Times.Length && index6 == planet6Times.Length) break;

                // Planet 1's current entry is the starting candidate for the row's sign.
                if (index1 < planet1Times.Length)
                {
                    // sign and flag are first taken from planet 1's current entry, before any
                    // shift.
                    sign = planet1Signs[index1];
                    flag = planet1Flags[index1];

                    // For a flag of 0, the sign is moved back one place, wrapped with
                    // FloorRemainderFloat(..., 12), and written back into the array. The column
                    // test below then compares against the same value. For example, 5 becomes 4,
                    // and later steps on the same index keep 4.
                    if (planet1Flags[index1] == 0 && shifted1 != index1)
                    {
                        sign = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(sign - 1, 12));
                        planet1Signs[index1] = sign;
                        shifted1 = index1;
                        flag = planet1Flags[index1];
                    }
                }
                // Planet 4 can replace the candidate only while it still has entries.
                if (index4 < planet4Times.Length)
                {
                    // Planet 4's flag-0 shift is applied before the comparison, and also when
                    // planet 4 does not win this row, so it is in place by the time its entry is
                    // shown.
                    if (planet4Flags[index4] == 0 && shifted4 != index4) { planet4Signs[index4] = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(planet4Signs[index4] - 1, 12)); shifted4 = index4; }
                    // When planet 1 has no entries left, the candidate restarts from planet 4's
                    // current entry rather than keeping the previous row's sign.
                    if (index1 == planet1Times.Length) { sign = planet4Signs[index4]; flag = planet4Flags[index4]; }
                    // The test is read as A && B || (C && D || E). The candidate is replaced when
                    // both values are on the same side of 6 and the current sign is larger, or
                    // when the sign is below 6, the other is above 6 and they differ by more than
                    // 6, or when the sign exceeds the other by 1 to 3. For example, 8 vs 7
                    // replaces it, 2 vs 11 replaces it, and 5 vs 11 keeps 5.
                    if (((sign >= 6 && planet4Signs[index4] >= 6) || (sign <= 6 && planet4Signs[index4] <= 6)) && (sign > planet4Signs[index4]) ||
                        ((sign < 6 && planet4Signs[index4] > 6) && (planet4Signs[index4] - sign) > 6 || (sign - planet4Signs[index4]) >= 1 && (sign - planet4Signs[index4]) < 4))
                    {
                        // When planet 4 wins, its flag is taken as well, so the retro marker shown
                        // matches the chosen entry.
                        sign = planet4Signs[index4];
                        flag = planet4Flags[index4];
                    }
                }

                // Planet 6 gets the last chance to replace the candidate that survived planets 1
                // and 4.
                if (index6 < planet6Times.Length)
                {
                    // Planet 6's flag-0 entries are shifted once, in the same way as planets 1 and
                    // 4.
                    if (planet6Flags[index6] == 0 && shifted6 != index6) { planet6Signs[index6] = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(planet6Signs[index6] - 1, 12)); shifted6 = index6; }
                    // Once planets 1 and 4 have no entries left, the held sign restarts from
                    // planet 6's current entry.
                    if (index1 == planet1Times.Length && index4 == planet4Times.Length) { sign = planet6Signs[index6]; flag = planet6Flags[index6]; }
                    // The same comparison is applied against the surviving candidate. Whatever
                    // sign remains afterwards is the one drawn for this row and matched against
                    // each planet's column.
                    if (((sign >= 6 && planet6Signs[index6] >= 6) || (sign <= 6 && planet6Signs[index6] <= 6)) && (sign > planet6Signs[index6]) ||
                        ((sign < 6 && planet6Signs[index6] > 6) && (planet6Signs[index6] - sign) > 6 || (sign - planet6Signs[index6]) >= 1 && (sign - planet6Signs[index6]) < 4))
                    {
                        // When planet 6 wins, its sign and flag define the row.
                        sign = planet6Signs[index6];
                        flag = planet6Flags[index6];
                    }
                }
                // One row is added per merge step, and row 1 is the first data row under the
                // header.
                Grid2.RowDefinitions.Add(new RowDefinition());
                Row++;
                // The sign cell is a TextBlock made of Runs, so the sign font and the text font
                // can be mixed in one cell.
                txttmp = new TextBlock();
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 0);
                // A left margin of 3 indents the sign from the column edge; the date cells are
                // centred instead.
                txttmp.Margin = new Thickness(3, 0, 0, 0);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Documents.Run run;

                // The sign glyph is drawn in the sign font at SmallFontSize2; the parentheses
                // around the retro marker use the text font at CellFontSize.
                run = new System.Windows.Documents.Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.SignFont;
                run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                // A flag of 0 yields the sign followed by "(", retroNames[0] and ")"; any other
                // flag shows the sign alone.
                if (flag == 0)
                {
                    // SignNames is indexed directly by the chosen sign, so the sign must lie
                    // within the array bounds.
                    run.Text = SignNames[sign];
                    txttmp.Inlines.Add(run);
                    run = new System.Windows.Documents.Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFont;
                    run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    run.Text = "(";
                    txttmp.Inlines.Add(run);
                    run = new System.Windows.Documents.Run();
                    run.FontSize = SmallFontSize2;
                    run.FontFamily = Fonts.SignFont;
                    run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    run.Text = retroNames[0];
                    txttmp.Inlines.Add(run);
                    run = new System.Windows.Documents.Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFont;
                    run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    run.Text = ")";
                    txttmp.Inlines.Add(run);
                }
                else
                {
                    // For a nonzero flag the prepared Run simply carries the sign name.
                    run.Text = SignNames[sign];
                    txttmp.Inlines.Add(run);
                }
                Grid2.Children.Add(txttmp);

                // Each planet column shows a date only when its current entry has the row's sign.
                // That entry is then consumed; otherwise the column shows "--" and the entry waits
                // for a later row.
                if (index1 < planet1Times.Length)
                {
                    // The comparison uses the sign already shifted for flag-0 entries, the same
                    // value that took part in choosing the row.
                    if (sign == planet1Signs[index1])
                    {

                        // The same numeric time value gives both the calendar date and the time of
                        // day for the cell.
                        entryDate.NumToDateType(Convert.ToDouble(planet1Times[index1]));
                        entryTime.NumToTimeType(Convert.ToDouble(planet1Times[index1]));
                        text = String.Format("{0:D2}/{1:D2}", entryDate.Day, entryDate.Month);
                        txttmp = new TextBlock();
                        txttmp.FontSize = CellFontSize;
                        txttmp.FontFamily = Fonts.TextFont;
                        txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        Grid.SetRow(txttmp, Row);
                        Grid.SetColumn(txttmp, 1);
                        txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The cell text is the day/month, four spaces, then TimeToStr. For
                        // example, day 9 of month 11 gives "09/11" followed by the time.
                        txttmp.Text = text + "    " + entryTime.TimeToStr();
                        Grid2.Children.Add(txttmp);
                        index1++;

                    }
                    else
                    {
                        // A non-matching planet 1 entry shows "--" and keeps its cursor, so it
                        // competes again on the next row.
                        txttmp = new TextBlock();
                        txttmp.FontSize = CellFontSize;
                        txttmp.FontFamily = Fonts.TextFont;
                        txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        Grid.SetRow(txttmp, Row);
                        Grid.SetColumn(txttmp, 1);
                        txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txttmp.Text = "--";
                        Grid2.Children.Add(txttmp);
                    }
                }
                else
                {
                    // Once planet 1's entries are used up, every remaining row shows "--" in its
                    // column.
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 1);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = "--";
                    Grid2.Children.Add(txttmp);
                }


                // Planet 4 fills column 2 under the same rule, so two planets entering the same
                // sign in one step share a row.
                if (index4 < planet4Times.Length)
                {
                    // A match consumes planet 4's current entry by advancing index4 after the cell
                    // is drawn.
                    if (sign == planet4Signs[index4])
                    {

                        entryDate.NumToDateType(Convert.ToDouble(planet4Times[index4]));
                        entryTime.NumToTimeType(Convert.ToDouble(planet4Times[index4]));
                        text = String.Format("{0:D2}/{1:D2}", entryDate.Day, entryDate.Month);
                        txttmp = new TextBlock();
                        txttmp.FontSize = CellFontSize;
                        txttmp.FontFamily = Fonts.TextFont;
                        txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        Grid.SetRow(txttmp, Row);
                        Grid.SetColumn(txttmp, 2);
                        txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txttmp.Text = text + "    " + entryTime.TimeToStr();
                        Grid2.Children.Add(txttmp);
                        index4++;

                    }
                    else
                    {
                        // A non-matching planet 4 entry shows "--" and stays current for the next
                        // step.
                        txttmp = new TextBlock();
                        txttmp.FontSize = CellFontSize;
                        txttmp.FontFamily = Fonts.TextFont;
                        txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        Grid.SetRow(txttmp, Row);
                        Grid.SetColumn(txttmp, 2);
                        txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txttmp.Text = "--";
                        Grid2.Children.Add(txttmp);
                    }
                }
                else
                {
                    // An exhausted planet 4 cursor gives "--" in column 2.
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 2);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = "--";
                    Grid2.Children.Add(txttmp);
                }

                // Planet 6 fills column 3 in the same way, closing the row.
                if (index6 < planet6Times.Length)
                {
                    // A match here draws planet 6's date and advances index6.
                    if (sign == planet6Signs[index6])
                    {
                        entryDate.NumToDateType(Convert.ToDouble(planet6Times[index6]));
                        entryTime.NumToTimeType(Convert.ToDouble(planet6Times[index6]));
                        text = String.Format("{0:D2}/{1:D2}", entryDate.Day, entryDate.Month);
                        txttmp = new TextBlock();
                        txttmp.FontSize = CellFontSize;
                        txttmp.FontFamily = Fonts.TextFont;
                        txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        Grid.SetRow(txttmp, Row);
                        Grid.SetColumn(txttmp, 3);
                        txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txttmp.Text = text + "    " + entryTime.TimeToStr();
                        Grid2.Children.Add(txttmp);
                        index6++;

                    }
                    else
                    {
                        // Without a match, planet 6's entry is held for a later row.
                        txttmp = new TextBlock();
                        txttmp.FontSize = CellFontSize;
                        txttmp.FontFamily = Fonts.TextFont;
                        txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        Grid.SetRow(txttmp, Row);
                        Grid.SetColumn(txttmp, 3);
                        txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txttmp.Text = "--";
                        Grid2.Children.Add(txttmp);
                    }
                }
                else
                {
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 3);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = "--";
                    Grid2.Children.Add(txttmp);
                }

            }

            // maxRow becomes the larger of Grid1's and Grid2's last rows.
            if (maxRow < Row) maxRow = Row;
            // Grid2's row rules cover four columns, from row 1 to its last merged row.
            AddRangeRowRules(ref Grid2, 1, lastColumn + 1, Row);
            // Grid2 takes main row 1, column 1, between the moon table and Grid3.
            Grid.SetRow(Grid2, 1);
            Grid.SetColumn(Grid2, 1);
            MainGrid.Children.Add(Grid2);

            //-------------------
            Grid3.RowDefinitions.Add(new RowDefinition());
            // Grid3's header row has the same 18 × RowScale height as the other two headers.
            Grid3.RowDefinitions[0].Height = new GridLength(18 * RowScale);
            // Grid3's Row restarts at the header; each body block below begins by moving to a new
            // row.
            Row = 0;
            // Grid3 has three columns, so spans and row rules use lastColumn + 1 = 3.
            lastColumn = 2;
            // The same thin header rule is drawn under Grid3's header row across its three
            // columns.
            line = new Border();
            line.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, 0);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, lastColumn + 1);
            Grid3.Children.Add(line);

            // The three Grid3 headers are Latitudes entries 6 through 8.
            txttmp = new TextBlock();
            txttmp.FontSize = HeaderFontSize;
            txttmp.FontFamily = Fonts.HeaderFont;
            txttmp.FontWeight = FontWeights.Bold;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txttmp, Row);
            Grid.SetColumn(txttmp, 0);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Grid3 column 0 is headed by part 0 of the "tLatDistSpeed" resource.
            txttmp.Text = Latitudes[6];
            Grid3.Children.Add(txttmp);

            txttmp = new TextBlock();
            txttmp.FontSize = HeaderFontSize;
            txttmp.FontFamily = Fonts.HeaderFont;
            txttmp.FontWeight = FontWeights.Bold;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txttmp, Row);
            Grid.SetColumn(txttmp, 1);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txttmp.Text = Latitudes[7];
            Grid3.Children.Add(txttmp);

            txttmp = new TextBlock();
            txttmp.FontSize = HeaderFontSize;
            txttmp.FontFamily = Fonts.HeaderFont;
            txttmp.FontWeight = FontWeights.Bold;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txttmp, Row);
            Grid.SetColumn(txttmp, 2);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txttmp.Text = Latitudes[8];
            Grid3.Children.Add(txttmp);

            // Each Grid3 block follows one pattern: fetch the body's entries, add a label row,
            // list in-year entries in columns 1 and 2, or draw fallback cells if none fall in the
            // year.
            planet = 3;
            // This call replaces the shared hashtables again; planet 6's data was already copied
            // into arrays.
            entryCount = objMapping.CallPlanetRasiEntryReport(dt, planet, retro, mode, out hashSp, out hashEp, out hashOthersp, out hashOtherep);
            // Planet 3's label lands in row 1, the first row under the header.
            Row++;
            Grid3.RowDefinitions.Add(new RowDefinition());
            txttmp = new TextBlock();
            txttmp.FontSize = SmallFontSize2;
            txttmp.FontFamily = Fonts.SignFont;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txttmp, Row);
            Grid.SetColumn(txttmp, 0);
            txttmp.Margin = new Thickness(3, 0, 0, 0);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The label is PlanetNames2 at the planet number, drawn in the sign font.
            txttmp.Text = PlanetNames2[planet];
            Grid3.Children.Add(txttmp);

            // found is reset per block, so the fallback depends only on this body's results.
            found = false;

            // Entries are read in key order, so listed rows follow the order the report returned.
            for (var i = 0; i < entryCount; i++)
            {
                // Each entry's time value is converted to both date and time before the year test.
                entryDate.NumToDateType(Convert.ToDouble(hashSp[i]));
                entryTime.NumToTimeType(Convert.ToDouble(hashSp[i]));

                // Only entries in the report year are drawn, using the same
                // equality-by-two-comparisons test as Grid2.
                if (entryDate.Year >= dt.Year && entryDate.Year <= dt.Year)
                {
                    // The label row receives the entry only when its index is 0; any other kept
                    // index opens a new row below.
                    if (i > 0)
                    {
                        Grid3.RowDefinitions.Add(new RowDefinition());
                        Row++;
                    }
                    txttmp = new TextBlock();
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 1);
                    txttmp.Margin = new Thickness(3, 0, 0, 0);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    System.Windows.Documents.Run run;

                    run = new System.Windows.Documents.Run();
                    run.FontSize = SmallFontSize2;
                    run.FontFamily = Fonts.SignFont;
                    run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    // A flag of 0 draws the sign moved back by one place with the retro marker,
                    // matching the treatment in Grid2. Other flags use the hashEp value as the
                    // index directly.
                    if (Convert.ToInt32(hashOthersp[i]) == 0)
                    {
                        // The shift wraps with FloorRemainderFloat(..., 12); an entry value of 5
                        // is shown as SignNames[4].
                        run.Text = SignNames[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(hashEp[i]) - 1, 12))];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = "(";
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = retroNames[0];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = ")";
                        txttmp.Inlines.Add(run);
                    }
                    else
                    {
                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        // For a nonzero flag, the raw hashEp value indexes SignNames without any
                        // shift.
                        run.Text = SignNames[Convert.ToInt32(hashEp[i])];
                        txttmp.Inlines.Add(run);
                    }

                    Grid3.Children.Add(txttmp);


                    // found records that at least one in-year entry was drawn, which suppresses
                    // the fallback cells after the loop.
                    found = true;
                    // Grid3 dates use three spaces before the time, while Grid2 uses four.
                    text = String.Format("{0:D2}/{1:D2}", entryDate.Day, entryDate.Month);
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 2);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = text + "   " + entryTime.TimeToStr();
                    Grid3.Children.Add(txttmp);
                }
            }
            // The fallback runs when the report returned nothing or nothing fell in the year. It
            // writes on the current row, which is the label row if no entry row was added.
            if (entryCount == 0 || found == false)
            {
                txttmp = new TextBlock();
                txttmp.FontSize = SmallFontSize2;
                txttmp.FontFamily = Fonts.SignFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 1);
                txttmp.Margin = new Thickness(3, 0, 0, 0);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The fallback sign is taken from hashEp at key 0 without any shift.
                // Convert.ToInt32 turns a null value into 0, so a missing key shows SignNames[0].
                txttmp.Text = SignNames[Convert.ToInt32(hashEp[0])];
                Grid3.Children.Add(txttmp);


                // The date column shows "--" to mark that there is no entry within the year.
                txttmp = new TextBlock();
                txttmp.FontSize = CellFontSize;
                txttmp.FontFamily = Fonts.TextFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 2);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = "--";
                Grid3.Children.Add(txttmp);


            }


            // Planet 5's block starts on the row after planet 3's last row.
            planet = 5;
            // This call overwrites the hashtables that planet 3's block read.
            entryCount = objMapping.CallPlanetRasiEntryReport(dt, planet, retro, mode, out hashSp, out hashEp, out hashOthersp, out hashOtherep);
            // One row is added for the label, and Row moves onto it.
            Grid3.RowDefinitions.Add(new RowDefinition());
            Row++;
            txttmp = new TextBlock();
            txttmp.FontSize = SmallFontSize2;
            txttmp.FontFamily = Fonts.SignFont;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txttmp, Row);
            Grid.SetColumn(txttmp, 0);
            txttmp.Margin = new Thickness(3, 0, 0, 0);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // PlanetNames2 is indexed by the same number passed to the report call.
            txttmp.Text = PlanetNames2[planet];
            Grid3.Children.Add(txttmp);

            found = false;

            // The loop, the year test and the row rule are the same as in planet 3's block.
            for (var i = 0; i < entryCount; i++)
            {
                entryDate.NumToDateType(Convert.ToDouble(hashSp[i]));
                entryTime.NumToTimeType(Convert.ToDouble(hashSp[i]));

                if (entryDate.Year >= dt.Year && entryDate.Year <= dt.Year)
                {
                    // As with planet 3, only an index-0 entry shares the label row.
                    if (i > 0)
                    {
                        Grid3.RowDefinitions.Add(new RowDefinition());
                        Row++;
                    }
                    found = true;
                    txttmp = new TextBlock();
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 1);
                    txttmp.Margin = new Thickness(3, 0, 0, 0);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // The retro display depends only on the flag in hashOthersp for this entry.
                    if (Convert.ToInt32(hashOthersp[i]) == 0)
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(hashEp[i]) - 1, 12))];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = "(";
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = retroNames[0];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = ")";
                        txttmp.Inlines.Add(run);
                    }
                    else
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(hashEp[i])];
                        txttmp.Inlines.Add(run);
                    }


                    Grid3.Children.Add(txttmp);
                    text = String.Format("{0:D2}/{1:D2}", entryDate.Day, entryDate.Month);
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 2);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = text + "   " + entryTime.TimeToStr();
                    Grid3.Children.Add(txttmp);
                }
            }

            // With no in-year entry, planet 5's row shows the sign at hashEp key 0 and "--" for
            // the date.
            if (entryCount == 0 || found == false)
            {

                txttmp = new TextBlock();
                txttmp.FontSize = SmallFontSize2;
                txttmp.FontFamily = Fonts.SignFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 1);
                txttmp.Margin = new Thickness(3, 0, 0, 0);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The fallback sign is unshifted even when that entry's flag is 0.
                txttmp.Text = SignNames[Convert.ToInt32(hashEp[0])];
                Grid3.Children.Add(txttmp);

                txttmp = new TextBlock();
                txttmp.FontSize = CellFontSize;
                txttmp.FontFamily = Fonts.TextFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 2);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = "--";
                Grid3.Children.Add(txttmp);


            }


            //------------------
            //7

            planet = 7;
            // Planet 7 is fetched with the same fixed retro and mode arguments as the other
            // bodies.
            entryCount = objMapping.CallPlanetRasiEntryReport(dt, planet, retro, mode, out hashSp, out hashEp, out hashOthersp, out hashOtherep);

            // The label row for planet 7 directly follows planet 5's last row.
            Grid3.RowDefinitions.Add(new RowDefinition());
            Row++;
            txttmp = new TextBlock();
            txttmp.FontSize = SmallFontSize2;
            txttmp.FontFamily = Fonts.SignFont;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txttmp, Row);
            Grid.SetColumn(txttmp, 0);
            txttmp.Margin = new Thickness(3, 0, 0, 0);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The label comes from PlanetNames2[7].
            txttmp.Text = PlanetNames2[planet];
            Grid3.Children.Add(txttmp);

            found = false;

            for (var i = 0; i < entryCount; i++)
            {
                entryDate.NumToDateType(Convert.ToDouble(hashSp[i]));
                entryTime.NumToTimeType(Convert.ToDouble(hashSp[i]));

                if (entryDate.Year >= dt.Year && entryDate.Year <= dt.Year)
                {
                    if (i > 0)
                    {
                        Grid3.RowDefinitions.Add(new RowDefinition());
                        Row++;
                    }
                    found = true;
                    txttmp = new TextBlock();
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 1);
                    txttmp.Margin = new Thickness(3, 0, 0, 0);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    if (Convert.ToInt32(hashOthersp[i]) == 0)
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(hashEp[i]) - 1, 12))];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = "(";
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = retroNames[0];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = ")";
                        txttmp.Inlines.Add(run);
                    }
                    else
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(hashEp[i])];
                        txttmp.Inlines.Add(run);
                    }


                    Grid3.Children.Add(txttmp);

                    text = String.Format("{0:D2}/{1:D2}", entryDate.Day, entryDate.Month);
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 2);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = text + "   " + entryTime.TimeToStr();
                    Grid3.Children.Add(txttmp);

                }
            }

            if (entryCount == 0 || found == false)
            {
                txttmp = new TextBlock();
                txttmp.FontSize = SmallFontSize2;
                txttmp.FontFamily = Fonts.SignFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 1);
                txttmp.Margin = new Thickness(3, 0, 0, 0);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = SignNames[Convert.ToInt32(hashEp[0])];
                Grid3.Children.Add(txttmp);

                txttmp = new TextBlock();
                txttmp.FontSize = CellFontSize;
                txttmp.FontFamily = Fonts.TextFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 2);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = "--";
                Grid3.Children.Add(txttmp);


            }

            // Planet 8 is requested twice in a row; the two results differ only in the global
            // OptRahu setting in force for each call.
            planet = 8;

            // OptRahu is saved, forced true for this one call, and restored right after, so the
            // global option keeps its prior value for the rest of the program.
            bool savedRahu = DallaRa.GlobalFunction.OptRahu; DallaRa.GlobalFunction.OptRahu = true;
            // The report call is the only step that runs while OptRahu is forced true.
            entryCount = objMapping.CallPlanetRasiEntryReport(dt, planet, retro, mode, out hashSp, out hashEp, out hashOthersp, out hashOtherep);
            // The restore comes before any drawing, so the label and cells below do not depend on
            // the flag.
            DallaRa.GlobalFunction.OptRahu = savedRahu;
            Grid3.RowDefinitions.Add(new RowDefinition());
            Row++;
            txttmp = new TextBlock();
            txttmp.FontSize = SmallFontSize2;
            txttmp.FontFamily = Fonts.SignFont;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txttmp, Row);
            Grid.SetColumn(txttmp, 0);
            txttmp.Margin = new Thickness(3, 0, 0, 0);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // This row's label is part 6 of the title resource rather than a PlanetNames2 entry.
            txttmp.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchPlanetEntryRpt"), ref LanguageResources)[6];
            Grid3.Children.Add(txttmp);

            found = false;


            // Entries for this call are listed with the same year test and row rule as the other
            // bodies.
            for (var i = 0; i < entryCount; i++)
            {
                entryDate.NumToDateType(Convert.ToDouble(hashSp[i]));
                entryTime.NumToTimeType(Convert.ToDouble(hashSp[i]));

                if (entryDate.Year >= dt.Year && entryDate.Year <= dt.Year)
                {
                    if (i > 0)
                    {
                        Grid3.RowDefinitions.Add(new RowDefinition());
                        Row++;
                    }
                    found = true;
                    txttmp = new TextBlock();
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 1);
                    txttmp.Margin = new Thickness(3, 0, 0, 0);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    if (Convert.ToInt32(hashOthersp[i]) == 0)
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(hashEp[i]) - 1, 12))];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = "(";
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = retroNames[0];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = ")";
                        txttmp.Inlines.Add(run);
                    }
                    else
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(hashEp[i])];
                        txttmp.Inlines.Add(run);
                    }


                    Grid3.Children.Add(txttmp);

                    text = String.Format("{0:D2}/{1:D2}", entryDate.Day, entryDate.Month);
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 2);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = text + "   " + entryTime.TimeToStr();
                    Grid3.Children.Add(txttmp);
                }
            }

            if (entryCount == 0 || found == false)
            {
                txttmp = new TextBlock();
                txttmp.FontSize = SmallFontSize2;
                txttmp.FontFamily = Fonts.SignFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 1);
                txttmp.Margin = new Thickness(3, 0, 0, 0);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = SignNames[Convert.ToInt32(hashEp[0])];
                Grid3.Children.Add(txttmp);

                txttmp = new TextBlock();
                txttmp.FontSize = CellFontSize;
                txttmp.FontFamily = Fonts.TextFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 2);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = "--";
                Grid3.Children.Add(txttmp);
            }

            //KETU---------
            planet = 8;

            // For the second planet 8 row, OptRahu is saved, forced false for the call, and
            // restored afterwards.
            savedRahu = DallaRa.GlobalFunction.OptRahu; DallaRa.GlobalFunction.OptRahu = false;
            // Because planet is still 8, the false OptRahu setting alone makes this call's results
            // differ from the previous one.
            entryCount = objMapping.CallPlanetRasiEntryReport(dt, planet, retro, mode, out hashSp, out hashEp, out hashOthersp, out hashOtherep);
            DallaRa.GlobalFunction.OptRahu = savedRahu;
            Grid3.RowDefinitions.Add(new RowDefinition());
            Row++;
            txttmp = new TextBlock();
            txttmp.FontSize = SmallFontSize2;
            txttmp.FontFamily = Fonts.SignFont;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txttmp, Row);
            Grid.SetColumn(txttmp, 0);
            txttmp.Margin = new Thickness(3, 0, 0, 0);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The label is part 7 of the same title resource.
            txttmp.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchPlanetEntryRpt"), ref LanguageResources)[7];
            Grid3.Children.Add(txttmp);

            found = false;

            // The loop matches the other Grid3 blocks; only the data from the OptRahu false call
            // differs.
            for (var i = 0; i < entryCount; i++)
            {
                entryDate.NumToDateType(Convert.ToDouble(hashSp[i]));
                entryTime.NumToTimeType(Convert.ToDouble(hashSp[i]));

                if (entryDate.Year >= dt.Year && entryDate.Year <= dt.Year)
                {
                    if (i > 0)
                    {
                        Grid3.RowDefinitions.Add(new RowDefinition());
                        Row++;
                    }
                    found = true;
                    txttmp = new TextBlock();
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 1);
                    txttmp.Margin = new Thickness(3, 0, 0, 0);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    if (Convert.ToInt32(hashOthersp[i]) == 0)
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(hashEp[i]) - 1, 12))];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = "(";
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = retroNames[0];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = ")";
                        txttmp.Inlines.Add(run);
                    }
                    else
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(hashEp[i])];
                        txttmp.Inlines.Add(run);
                    }


                    Grid3.Children.Add(txttmp);

                    text = String.Format("{0:D2}/{1:D2}", entryDate.Day, entryDate.Month);
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 2);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = text + "   " + entryTime.TimeToStr();
                    Grid3.Children.Add(txttmp);
                }
            }

            if (entryCount == 0 || found == false)
            {
                txttmp = new TextBlock();
                txttmp.FontSize = SmallFontSize2;
                txttmp.FontFamily = Fonts.SignFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 1);
                txttmp.Margin = new Thickness(3, 0, 0, 0);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = SignNames[Convert.ToInt32(hashEp[0])];
                Grid3.Children.Add(txttmp);

                txttmp = new TextBlock();
                txttmp.FontSize = CellFontSize;
                txttmp.FontFamily = Fonts.TextFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 2);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = "--";
                Grid3.Children.Add(txttmp);
            }


            //------------
            planet = 10;

            // Planet 10 uses the shared Panchang call, and its label comes from PlanetNames2.
            entryCount = objMapping.CallPlanetRasiEntryReport(dt, planet, retro, mode, out hashSp, out hashEp, out hashOthersp, out hashOtherep);
            Grid3.RowDefinitions.Add(new RowDefinition());
            Row++;
            txttmp = new TextBlock();
            txttmp.FontSize = SmallFontSize2;
            txttmp.FontFamily = Fonts.SignFont;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txttmp, Row);
            Grid.SetColumn(txttmp, 0);
            txttmp.Margin = new Thickness(3, 0, 0, 0);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // PlanetNames2 must have an entry at index 10, as well as at 11 and 12 below.
            txttmp.Text = PlanetNames2[planet];
            Grid3.Children.Add(txttmp);

            found = false;

            for (var i = 0; i < entryCount; i++)
            {
                entryDate.NumToDateType(Convert.ToDouble(hashSp[i]));
                entryTime.NumToTimeType(Convert.ToDouble(hashSp[i]));

                if (entryDate.Year >= dt.Year && entryDate.Year <= dt.Year)
                {
                    if (i > 0)
                    {
                        Grid3.RowDefinitions.Add(new RowDefinition());
                        Row++;
                    }
                    found = true;
                    txttmp = new TextBlock();
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 1);
                    txttmp.Margin = new Thickness(3, 0, 0, 0);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    if (Convert.ToInt32(hashOthersp[i]) == 0)
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(hashEp[i]) - 1, 12))];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = "(";
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = retroNames[0];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = ")";
                        txttmp.Inlines.Add(run);
                    }
                    else
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(hashEp[i])];
                        txttmp.Inlines.Add(run);
                    }


                    Grid3.Children.Add(txttmp);

                    text = String.Format("{0:D2}/{1:D2}", entryDate.Day, entryDate.Month);
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 2);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = text + "   " + entryTime.TimeToStr();
                    Grid3.Children.Add(txttmp);
                }
            }

            if (entryCount == 0 || found == false)
            {
                txttmp = new TextBlock();
                txttmp.FontSize = SmallFontSize2;
                txttmp.FontFamily = Fonts.SignFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 1);
                txttmp.Margin = new Thickness(3, 0, 0, 0);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = SignNames[Convert.ToInt32(hashEp[0])];
                Grid3.Children.Add(txttmp);

                txttmp = new TextBlock();
                txttmp.FontSize = CellFontSize;
                txttmp.FontFamily = Fonts.TextFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 2);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = "--";
                Grid3.Children.Add(txttmp);


            }

            //-----------
            planet = 11;

            // Planet 11's results replace those of planet 10 in the shared hashtables.
            entryCount = objMapping.CallPlanetRasiEntryReport(dt, planet, retro, mode, out hashSp, out hashEp, out hashOthersp, out hashOtherep);
            // Here Row is incremented before the RowDefinition is added; both happen before any
            // cell uses Row, so the order has no effect.
            Row++;
            Grid3.RowDefinitions.Add(new RowDefinition());
            txttmp = new TextBlock();
            txttmp.FontSize = SmallFontSize2;
            txttmp.FontFamily = Fonts.SignFont;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txttmp, Row);
            Grid.SetColumn(txttmp, 0);
            txttmp.Margin = new Thickness(3, 0, 0, 0);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The label comes from PlanetNames2[11].
            txttmp.Text = PlanetNames2[planet];
            Grid3.Children.Add(txttmp);

            found = false;


            for (var i = 0; i < entryCount; i++)
            {
                entryDate.NumToDateType(Convert.ToDouble(hashSp[i]));
                entryTime.NumToTimeType(Convert.ToDouble(hashSp[i]));

                if (entryDate.Year >= dt.Year && entryDate.Year <= dt.Year)
                {
                    if (i > 0)
                    {
                        Grid3.RowDefinitions.Add(new RowDefinition());
                        Row++;
                    }
                    found = true;
                    txttmp = new TextBlock();
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 1);
                    txttmp.Margin = new Thickness(3, 0, 0, 0);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    if (Convert.ToInt32(hashOthersp[i]) == 0)
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(hashEp[i]) - 1, 12))];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = "(";
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = retroNames[0];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = ")";
                        txttmp.Inlines.Add(run);
                    }
                    else
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(hashEp[i])];
                        txttmp.Inlines.Add(run);
                    }


                    Grid3.Children.Add(txttmp);

                    text = String.Format("{0:D2}/{1:D2}", entryDate.Day, entryDate.Month);
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 2);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = text + "   " + entryTime.TimeToStr();
                    Grid3.Children.Add(txttmp);
                }
            }

            if (entryCount == 0 || found == false)
            {
                txttmp = new TextBlock();
                txttmp.FontSize = SmallFontSize2;
                txttmp.FontFamily = Fonts.SignFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 1);
                txttmp.Margin = new Thickness(3, 0, 0, 0);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = SignNames[Convert.ToInt32(hashEp[0])];
                Grid3.Children.Add(txttmp);

                txttmp = new TextBlock();
                txttmp.FontSize = CellFontSize;
                txttmp.FontFamily = Fonts.TextFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 2);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = "--";
                Grid3.Children.Add(txttmp);


            }

            //----------------
            planet = 12;

            // Planet 12 is the last report call; after its block, Row holds Grid3's last row.
            entryCount = objMapping.CallPlanetRasiEntryReport(dt, planet, retro, mode, out hashSp, out hashEp, out hashOthersp, out hashOtherep);

            // The last label row follows planet 11's rows.
            Row++;
            Grid3.RowDefinitions.Add(new RowDefinition());
            txttmp = new TextBlock();
            txttmp.FontSize = SmallFontSize2;
            txttmp.FontFamily = Fonts.SignFont;
            txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txttmp, Row);
            Grid.SetColumn(txttmp, 0);
            txttmp.Margin = new Thickness(3, 0, 0, 0);
            txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The label comes from PlanetNames2[12].
            txttmp.Text = PlanetNames2[planet];
            Grid3.Children.Add(txttmp);

            found = false;

            for (var i = 0; i < entryCount; i++)
            {
                entryDate.NumToDateType(Convert.ToDouble(hashSp[i]));
                entryTime.NumToTimeType(Convert.ToDouble(hashSp[i]));

                if (entryDate.Year >= dt.Year && entryDate.Year <= dt.Year)
                {
                    if (i > 0)
                    {
                        Grid3.RowDefinitions.Add(new RowDefinition());
                        Row++;
                    }
                    found = true;
                    txttmp = new TextBlock();
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 1);
                    txttmp.Margin = new Thickness(3, 0, 0, 0);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    if (Convert.ToInt32(hashOthersp[i]) == 0)
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(hashEp[i]) - 1, 12))];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = "(";
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = retroNames[0];
                        txttmp.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = ")";
                        txttmp.Inlines.Add(run);
                    }
                    else
                    {
                        System.Windows.Documents.Run run;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.SignFont;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        run.Text = SignNames[Convert.ToInt32(hashEp[i])];
                        txttmp.Inlines.Add(run);
                    }


                    Grid3.Children.Add(txttmp);

                    text = String.Format("{0:D2}/{1:D2}", entryDate.Day, entryDate.Month);
                    txttmp = new TextBlock();
                    txttmp.FontSize = CellFontSize;
                    txttmp.FontFamily = Fonts.TextFont;
                    txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(txttmp, Row);
                    Grid.SetColumn(txttmp, 2);
                    txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txttmp.Text = text + "   " + entryTime.TimeToStr();
                    Grid3.Children.Add(txttmp);
                }
            }

            // The fallback for planet 12 follows the same rule as the other Grid3 blocks.
            if (entryCount == 0 || found == false)
            {
                txttmp = new TextBlock();
                txttmp.FontSize = SmallFontSize2;
                txttmp.FontFamily = Fonts.SignFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 1);
                txttmp.Margin = new Thickness(3, 0, 0, 0);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = SignNames[Convert.ToInt32(hashEp[0])];
                Grid3.Children.Add(txttmp);

                txttmp = new TextBlock();
                txttmp.FontSize = CellFontSize;
                txttmp.FontFamily = Fonts.TextFont;
                txttmp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txttmp, Row);
                Grid.SetColumn(txttmp, 2);
                txttmp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txttmp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txttmp.Text = "--";
                Grid3.Children.Add(txttmp);


            }
            // Grid3 takes main row 1, column 2. It is added before its row rules and dividers,
            // which are still appended to it afterwards, before layout happens.
            Grid.SetRow(Grid3, 1);
            Grid.SetColumn(Grid3, 2);
            MainGrid.Children.Add(Grid3);

            //----------------

            #region border1

            AddRangeRowRules(ref Grid3, 1, lastColumn + 1, Row);

            // Row becomes the largest of Grid3's last row and the earlier maxRow. Every divider
            // then spans Row + 1 rows so it reaches the bottom of the tallest table. WPF limits a
            // span to the rows a grid actually has.
            if (maxRow > Row) Row = maxRow;
            // Main-grid dividers are drawn on the right edges of columns 0 and 1, separating the
            // three tables.
            int[] mainColumns = new int[] { 0, 1 };
            foreach (int column in mainColumns)
            {

                // A childless Border with only a 1-unit left edge, aligned right, draws a vertical
                // line along the right side of its cell.
                Border divider = new Border();
                divider.BorderThickness = new Thickness(1, 0, 0, 0);
                divider.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                divider.HorizontalAlignment = HorizontalAlignment.Right;
                divider.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(divider, 1);
                Grid.SetColumn(divider, column);
                Grid.SetRowSpan(divider, Row + 1);
                MainGrid.Children.Add(divider);
            }

            {
                // This single divider splits Grid1's two moon columns, starting at the header row.
                Border divider = new Border();
                divider.BorderThickness = new Thickness(1, 0, 0, 0);
                divider.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                divider.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                divider.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(divider, 0);
                Grid.SetColumn(divider, 0);
                Grid.SetRowSpan(divider, Row + 1);
                Grid1.Children.Add(divider);
            }


            // Three dividers separate Grid2's four columns.
            int[] entryColumns = new int[] { 0, 1, 2 };
            foreach (int column in entryColumns)
            {

                Border divider = new Border();
                divider.BorderThickness = new Thickness(1, 0, 0, 0);
                divider.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                divider.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                divider.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(divider, 0);
                Grid.SetColumn(divider, column);
                Grid.SetRowSpan(divider, Row + 1);
                Grid2.Children.Add(divider);
            }

            // Two dividers separate Grid3's three columns.
            int[] transitColumns = new int[] { 0, 1 };
            foreach (int column in transitColumns)
            {

                Border divider = new Border();
                divider.BorderThickness = new Thickness(1, 0, 0, 0);
                divider.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                divider.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                divider.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(divider, 0);
                Grid.SetColumn(divider, column);
                Grid.SetRowSpan(divider, Row + 1);
                Grid3.Children.Add(divider);
            }

            // Without an outer frame, the outer edges are drawn as separate lines: the right edge
            // of Grid3, the left edge of main column 0, and a bottom rule.
            if (DrawOuterBorder == false)
            {
                // This line closes the right side of Grid3's last column.
                Border divider = new Border();
                divider.BorderThickness = new Thickness(1, 0, 0, 0);
                divider.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                divider.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                divider.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(divider, 0);
                Grid.SetColumn(divider, 2);
                Grid.SetRowSpan(divider, Row + 1);
                Grid3.Children.Add(divider);

                // Left alignment puts this line on the left edge of main column 0, starting at row
                // 1.
                divider = new Border();
                divider.BorderThickness = new Thickness(1, 0, 0, 0);
                divider.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                divider.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                divider.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(divider, 1);
                Grid.SetColumn(divider, 0);
                Grid.SetRowSpan(divider, Row + 1);
                MainGrid.Children.Add(divider);

                // MainGrid has only two rows, so row index Row is placed in its last row, and the
                // bottom rule runs under all three tables.
                divider = new Border();
                divider.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                divider.CornerRadius = new CornerRadius(BorderRadius);
                divider.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                divider.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                divider.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(divider, Row);
                Grid.SetColumn(divider, 0);
                Grid.SetColumnSpan(divider, 3);
                MainGrid.Children.Add(divider);
            }
            // MainBorder always wraps MainGrid; it draws a 1-unit rounded frame only when
            // DrawOuterBorder is set.
            Border MainBorder = new Border();
            if (DrawOuterBorder)
            {
                MainBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                MainBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                MainBorder.CornerRadius = new CornerRadius(BorderRadius);
            }
            // The nesting is built inside out: MainGrid goes into MainBorder, which goes into the
            // Viewbox, which goes into pageGrid, which goes into Page.
            MainBorder.Child = MainGrid;
            viewBox.Child = MainBorder;
            pageGrid.Children.Add(viewBox);
            // Appending pageGrid to Page is the last step, so the page appears with every table
            // already filled.
            Page.Children.Add(pageGrid);
            #endregion
        }
    }
}
