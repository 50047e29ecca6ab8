/*
 * Computes and renders the control's astrological reports into its shared fields and its
 * ChartGrid. The four dispatch methods each switch on a selector field (flgTable or flgArea). They
 * may first ask the panchang or mundane engine object to refill shared output fields such as
 * RowCount, Dates, SignIndexes, DateStrings or mundaneTable. Each then calls a builder method that
 * reads those fields and draws the result. Whether the engine is called depends on the
 * languageChange, DisplayMode and ForceRun flags, so a builder can redraw from data left by an
 * earlier run. BuildPlanetGrid rebuilds ChartGrid as a nine-column planet table, with one extra
 * footer row for some package types.
 */
#region Using Directives

using DallaRa;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

#endregion //Using Directives

#region NameSpace
namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPlanetDegree.xaml
	/// </summary>
	public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl
    {
		#region PanchangAngaTable Fill
		/// <summary>
		/// Picks the yoga report named by flgTable and draws it with one of three layouts.
		/// BuildGrid handles cases 0, 5, 6, 7, 9, 11, 15, 16 and 17. BuildLayout9 handles 1, 2, 8,
		/// 10, 12, 13 and 14, and BuildReport handles 3 and 4. Every report call takes BirthDate
		/// and the same constant 16. Each fills RowCount and the five shared arrays Dates,
		/// StartDegrees, EndDegrees, SignIndexes and EndSignIndexes, which the chosen builder then
		/// reads. Any other flgTable value falls through the switch, so nothing is computed or
		/// drawn.
		/// </summary>
		private void RunYogaReports()
        {
            switch (flgTable)
            {
                case 0:
                    {
                        // The engine is called only when languageChange and DisplayMode are both
                        // 0. In any other state the arrays from the previous computation are kept
                        // and only redrawn.
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            // The out parameters replace all five shared arrays, so any earlier
                            // report's rows are gone once this returns.
                            RowCount = panchang.CallSarvarthSiddhiYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        // Runs even when the gate above skipped the computation, so the builder
                        // must cope with whatever the shared arrays currently hold.
                        BuildGrid();
                        break;
                    }
                case 17:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallRaviYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildGrid();
                        break;
                    }
                case 5:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallAmritSiddhiYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildGrid();
                        break;
                    }
                case 16:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallSiddhiNakshatraYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildGrid();
                        break;
                    }
                case 6:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallRaviPushyaYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildGrid();
                        break;
                    }
                case 7:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallGuruPushyaYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildGrid();
                        break;
                    }
                case 9:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallPrashastYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildGrid();
                        break;
                    }
                case 11:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallKaalYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildGrid();
                        break;
                    }
                case 15:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallYamghantYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildGrid();
                        break;
                    }
                // This and the next six cases draw through BuildLayout9 instead of BuildGrid,
                // though they fill the same arrays.
                case 1:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallSiddhiYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildLayout9();
                        break;
                    }
                case 2:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallAmritYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildLayout9();
                        break;
                    }
                case 8:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallRajPradYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildLayout9();
                        break;
                    }
                case 10:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallMrityuYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildLayout9();
                        break;
                    }
                case 12:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallDagdhaYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildLayout9();
                        break;
                    }
                case 13:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallVishYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildLayout9();
                        break;
                    }
                case 14:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallHutashanYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildLayout9();
                        break;
                    }
                // Cases 3 and 4 are the only ones drawn through BuildReport.
                case 3:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallTripushkarYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildReport();
                        break;
                    }
                case 4:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            RowCount = panchang.CallDwipushkarYogaReport(BirthDate, 16, out Dates, out StartDegrees, out EndDegrees, out SignIndexes, out EndSignIndexes);
                        }
                        BuildReport();
                        break;
                    }
            }
        }
        #endregion // PanchangAngaTable


        #region Load Panchang
        /// <summary>
        /// Loads panchang data for the area chosen by flgArea and draws it. The name tables and the
        /// sub-event flag are handed to the panchang object before any call, so the engine works
        /// with the control's current names. The mouse shows a wait cursor from before the switch
        /// until the override is cleared after it. flgArea values outside 0 to 5 only set and clear
        /// the cursor.
        /// </summary>
        private void ComputePanchang()
        {
            panchang.SetKaranNm = karanName;
            panchang.SetNakshatraNm = NakshatraNames2;
            panchang.SetRasiNm = RasiNames;
            panchang.SetRasiNm3 = pdRashi;
            panchang.SetYogaNm = YogaNames;
            panchang.FillSubEventFlag = fillSubEvents;

            System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;

            switch (flgArea)
            {
                case 0:
                case 1:
                case 2:
                    // The gate here recomputes when ForceRun is set or languageChange is 1.
                    // RunYogaReports instead recomputes only when languageChange is 0, so the two
                    // methods react to a language change in opposite ways.
                    if (ForceRun || (languageChange == 1))
                    {
                        // flgArea (0, 1 or 2) is passed on as a byte, so these three areas share
                        // one month-wise routine and differ only by that argument. mahTable and
                        // the date, note and duration arrays are replaced as a group.
                        RowCount = panchang.PanchangMonthWise(BirthDate, location, (byte)flgArea, out SignIndexes, out DateStrings, out EventNotes, out EventDurations, out mahTable, SignIndex);
                    }
                    BuildPanchangView();
                    break;
                case 4:
                    // With no festivals loaded nothing is computed or drawn, and whatever
                    // ChartGrid held before stays on screen.
                    if (festivalCount > 0)
                    {
                        if (ForceRun || (languageChange == 1))
                        {
                            RowCount = panchang.PanchangFestivalWise(BirthDate, festivalDay, festivalMonth, festivalYear, festivalName, out SignIndexes);
                        }
                        BuildSimpleReport();
                    }
                    break;
                case 3:
                    // Unlike cases 0 to 2, the mah-wise and samvat-wise areas recompute on every
                    // call, whatever ForceRun or languageChange hold. This call also returns
                    // mahDate and samvatDate for later use.
                    RowCount = panchang.PanchangMahWise(BirthDate, location, out SignIndexes, out DateStrings, out EventNotes, out EventDurations, out mahTable, out mahDate, out samvatDate, mahIndex, SignIndex);
                    BuildPanchangView();
                    break;

                case 5:
                    // This is the only call here that does not take BirthDate. The period comes
                    // from samvatIndex and the location instead.
                    RowCount = panchang.PanchangSamvatWise(location, out SignIndexes, out DateStrings, out EventNotes, out EventDurations, out mahTable, out mahDate, samvatIndex, SignIndex);
                    BuildPanchangView();
                    // BirthDate is overwritten with the mahDate the samvat computation produced,
                    // and only after the view is built. Later reports that read BirthDate then
                    // start from that date, not from the one the user entered.
                    BirthDate = mahDate;
                    break;
            }

            System.Windows.Input.Mouse.OverrideCursor = null;
        }
        #endregion // Load Panchang

        #region Load Muhurat & Varsh Vichar
        /// <summary>
        /// Fills mundaneTable for the annual-reading screens and draws it. The mundane object is
        /// created on first use and then kept in the field, so RunMundaneCharts reuses the same
        /// instance. flgTable 0 uses the Sun degree table and 5 uses the Stambh table. Other values
        /// do nothing beyond creating the object.
        /// </summary>
        private void ComputeMundane()
        {
            if (mundane == null)
            {
            	mundane = new DallaRa.Mundane();                               
            }
            switch (flgTable)
            {
                case 0:
                    {
                        // The same gate as the yoga reports applies: the table is recomputed only
                        // when languageChange and DisplayMode are both 0. Otherwise
                        // Disp_SamvatCouncil redraws the stored mundaneTable.
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            mundane.CallGetSunDeg(out mundaneTable, SignIndex);
                        }
                        Disp_SamvatCouncil();
                        break;
                    }
                case 5:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            // This call overwrites the same mundaneTable field that case 0 fills,
                            // so only the most recent table is kept.
                            mundane.CalcStambh(out mundaneTable, SignIndex);
                        }
                        Disp_Stambh();
                        break;
                    }
            }
        }
        #endregion // Load Muhurat & Varsh Vichar

        #region Load Mundane Charts
        /// <summary>
        /// Runs the mundane chart chosen by flgTable and draws it. The mundane instance is created
        /// here if ComputeMundane has not already made one. Only case 0 is gated by languageChange
        /// and DisplayMode. Cases 1 to 4 call the engine on every run. Values above 4 do nothing.
        /// </summary>
        private void RunMundaneCharts()
        {
            if (mundane == null)
            {
            	mundane = new DallaRa.Mundane();                               
            }

            switch (flgTable)
            {
                case 0:
                    {
                        if (languageChange == 0 && DisplayMode == 0)
                        {
                            mundane.CallArdraEntry(out mundaneTable, SignIndex);
                        }
                        DisplayArdraEntry();
                        break;
                    }
                case 1:
                    // Fills both mundaneTable and rohiniText before DisplayRohini runs.
                    mundane.CallRohiniChakra(out mundaneTable, SignIndex, out rohiniText);
                    DisplayRohini();
                    break;
                case 2:
                    // These prediction calls take only SignIndex and return no out values here.
                    // The table builders after them receive nothing from this method.
                    mundane.CallTrinadiPrediction(SignIndex);
                    AstroChaturashityamTable();              
                    break;
                case 3:
                    mundane.CallSaptanadiPrediction(SignIndex);
                    AstroSandhisahaTable();
                    break;
                case 4:
                    // chartSigns and chartHouses are filled as a pair and then read by
                    // BuildNakshatraGrid.
                    mundane.CallNakshatraChart(out chartSigns, out chartHouses, SignIndex);
                    BuildNakshatraGrid();
                    break;
            }
        }
        #endregion // Load Mundane Charts

        #region PanchangTable

        /// <summary>
        /// Clears ChartGrid and rebuilds it as a nine-column table. A header row comes first, then
        /// one row per planet index 0 to npl inclusive. Each row shows the name, retro marker,
        /// combust marker, sign, formatted degree, nakshatra, pada, nakshatra lord and an entry
        /// from pdAMK. The per-planet arrays must hold at least npl + 1 entries. After separators
        /// are drawn, package types 2 and 12 add an ayanamsa footer row, and type 3 adds a row
        /// built from index 10 entries.
        /// </summary>
        private void BuildPlanetGrid()
        {
            TextBlock textBlock;
            Run run;
            int[] cbls;
            string str;
            string tl;
            string gw;
            // il holds the index of the last row added. It starts at -1 so that the first row
            // added, the header, becomes row 0.
            int il = -1;

            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();

            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // npl is the last planet index and is included in the loop. 9 yields 10 planet rows (0
            // to 9), and with OptUNP set, 12 yields 13 rows (0 to 12).
            int npl = 9;
            if (GlobalFunction.OptUNP == true)
            {
                npl = 12;
            }
            // The expanded header resource must produce at least nine segments, because the loop
            // below reads HeaderLabels[0] to HeaderLabels[8].
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPlanetDegree"), ref resources);

            // Panchong Heading
            this.ChartGrid.RowDefinitions.Add(new RowDefinition()); il++;
            // cb is the last column index, 8. The separator helpers receive cb for vertical rules
            // and cb + 1, the column count of 9, for horizontal ones.
            int cb = 8;
            for (int h = 0; h <= 8; h++) 
            {
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, h);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = HeaderLabels[h];
                this.ChartGrid.Children.Add(textBlock);

            }
            // Get FontSize
            if ((SignIndex == 0) || (SignIndex == 11))
            {
                // For SignIndex 0 or 11 the degree and pada columns use the full TextSize23. Any
                // other SignIndex gets a size 3 points smaller, for example 18 when TextSize23 is
                // 21.
                fontsize = (int)(fontSettings.TextSize23);
            }
            else
            {
                fontsize = (int)(fontSettings.TextSize23 - 3);
            }
            // Content
            for (int t = 0; t <= npl; t++)
            {
                // Each planet adds one row, so after the loop il equals npl + 1, for example 10
                // when npl is 9.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition()); il++;

                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = planetNames[t];
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();

                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // The retro value is cast to int and used as an index into pdRetro, so it must
                // fall inside that table.
                textBlock.Text = pdRetro[(int)GlobalFunction.ActiveSet.Retro[t]];
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // The combust flag likewise selects an entry of pdExBad by index.
                textBlock.Text = pdExBad[(int)GlobalFunction.ActiveSet.Combust[t]];
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = pdRashi[(int)plrashi[t]];
                this.ChartGrid.Children.Add(textBlock);

                // The degree is turned into text before the cell is built and used in column 4. It
                // goes through the same formatter as the index 10 row further down.
                degreeFormatter.FormatHourMinuteSecondRound(PlanetDegrees[t], out str);

                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = (int)fontsize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 4);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = str;
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 5);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = NakshatraNames2[(int)nkl[t]];
                this.ChartGrid.Children.Add(textBlock);
                
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontsize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 6);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                // The pada cell is the only one in the planet rows that gets no margin.
                textBlock.Text = plpada[t].ToString();
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 7);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = pdPlanet[(int)GlobalFunction.ActiveSet.NakshatraLord[t]];
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 8);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // lptype is read only for indexes below 10. With OptUNP the rows for 10, 11 and 12
                // show pdAMK[0] instead, so lptype needs just 10 entries.
                if (t < 10)
                {
                    textBlock.Text = pdAMK[(int)lptype[t]];
                }
                else
                {
                    textBlock.Text = pdAMK[0];
                }
                this.ChartGrid.Children.Add(textBlock);

            }
            // Vertical rules are drawn over rows 0 to il + 1, covering the header and every planet
            // row.
            AddVerticalSeparators(ref ChartGrid, 0, il + 1, cb);
            // A one-element row list holding 0 draws a rule under the header row only.
            cbls = new int[1];
            cbls[0] = 0;
            AddHorizontalSeparators(ref ChartGrid, cbls, cb + 1, 1);
            // Then rules are drawn for each row from 1 to il, which separates the planet rows.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, cb + 1, il);
            // Package types 2 and 12 add an ayanamsa row and type 3 adds the index 10 row. Any
            // other package type ends the table after the planet rows.
            if ((GlobalFunction.gPackageType == 12) || (GlobalFunction.gPackageType == 2))
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition()); il++;
                // Below 10, gIndex selects its name directly. From 10 upward the name is
                // AyanamsaNames[10] followed by the offset: gIndex 13 gives AyanamsaNames[10] +
                // "3", then a space and AyanamsaSuffixes[1].
                if (gIndex < 10)
                {
                    tl = AyanamsaNames[gIndex] + " " + AyanamsaSuffixes[1];
                }
                else
                {
                    tl = AyanamsaNames[10] + (gIndex - 10) + " " + AyanamsaSuffixes[1];
                }
                // The value shown after the colon is pldeg10Asc, formatted by the signed
                // formatter, unlike the unsigned one used for planet degrees.
                degreeFormatter.FormatSignedHms(pldeg10Asc, out gw);
                textBlock = new TextBlock();
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 0);
                // This single cell spans all nine columns, so it is the only cell in the row.
                Grid.SetColumnSpan(textBlock, 9);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Two runs let the label use TextFamily24 and TextSize24 while the value uses
                // TextFamily25 at the SignIndex-dependent fontsize.
                run = new Run();                
                run.FontFamily = fontSettings.TextFamily24;
                run.Text = tl;
                run.FontSize = fontSettings.TextSize24;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily25;
                run.Text = " : " + gw;
                run.FontSize = fontsize;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);               
                this.ChartGrid.Children.Add(textBlock);

                // The rules here are scoped to the new row and the one before it, because the
                // full-table rules above were drawn before this row existed.
                AddVerticalSeparators(ref ChartGrid, il - 1, il, cb);
                cbls = new int[1];
                cbls[0] = il - 1;
                AddHorizontalSeparators(ref ChartGrid, cbls, cb + 1, 1);
            }

            else if (GlobalFunction.gPackageType == 3)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition()); il++;
                // Only the first segment of the expanded resource is used as the row label.
                munthaName = GlobalState.ExpandTemplateSegments(resources.GetString("AstroMunthaNm"), ref resources)[0];

                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.FontSize = fontSettings.TextSize21;
                textBlock.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = munthaName;
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;

                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                // This row has no retro value, so pdRetro[0] is shown directly.
                textBlock.Text = pdRetro[0];
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                // Combust, nakshatra lord and sub-lord come from VarshPhalSet at index 10. Sign,
                // degree and nakshatra come from plrashi, PlanetDegrees and nkl at index 10, so
                // those arrays need at least 11 entries even when npl is 9.
                textBlock.Text = pdExBad[(int)GlobalFunction.VarshPhalSet.Combust[10]];
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = pdRashi[(int)plrashi[10]];
                this.ChartGrid.Children.Add(textBlock);

                degreeFormatter.FormatHourMinuteSecondRound(PlanetDegrees[10], out str);

                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontsize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 4);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = str;
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 5);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = NakshatraNames2[(int)nkl[10]];
                this.ChartGrid.Children.Add(textBlock);
 
                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, il);
                // In this row column 6 shows the nakshatra lord and column 7 the SubLord entry. In
                // the planet rows, column 6 shows the pada and column 7 the nakshatra lord.
                Grid.SetColumn(textBlock, 6);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = pdPlanet[(int)GlobalFunction.VarshPhalSet.NakshatraLord[10]];
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();

                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 7);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = pdPlanet[(int)GlobalFunction.VarshPhalSet.SubLord[10]];
                this.ChartGrid.Children.Add(textBlock);

                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, il);
                Grid.SetColumn(textBlock, 8);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // The last column always shows pdAMK[0] for this row.
                textBlock.Text = pdAMK[0];
                this.ChartGrid.Children.Add(textBlock);

                // Rules for this row are drawn separately, because the loop's separators stop at
                // the previous value of il.
                AddVerticalSeparators(ref ChartGrid, il, il + 1, cb);
                AddHorizontalSeparatorsFrom(ref ChartGrid, il - 1, cb + 1, il);

            }

        }
        #endregion // PanchangTable
    }
}
#endregion // NameSpace
