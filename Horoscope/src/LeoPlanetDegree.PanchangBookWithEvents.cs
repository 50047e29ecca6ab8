/*
 * Builds a month-style panchang table inside ChartGrid and, in step with it, a tab-separated text
 * copy in ExportText. It first hands localized name lists to panchang and calls PanchangMonthWise,
 * which returns the event tables read later for the last column. It then writes a title row, four
 * header rows and one data row per index from 0 to RowCount-1. Each data cell is read from
 * class-level Hashtables keyed by that row index, so those tables must already be filled when this
 * runs. A full-width heading row is inserted whenever subLordIndices changes value. A date cursor
 * over htGauriTithi is shared by the time-to-ghati columns and the event column.
 */
using System;
using System.Collections;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using Math = System.Math;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>

    public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Rebuilds ChartGrid from scratch on each call. Grid cells and ExportText fields are
        /// appended in the same order, so any column added to or removed from one must also be
        /// added to or removed from the other. Otherwise the tab-separated text stops lining up
        /// with the grid.
        /// </summary>
        private void BuildPanchangGrid6()
        {
            // A new builder on each call keeps text from an earlier build from piling up. Every
            // header and data cell below appends its text here, separated by tabs within a row and
            // by CRLF between rows.
            ExportText = new StringBuilder();

            // Children, rows and columns are all cleared, so every row and column index used below
            // counts from zero in a grid empty of earlier content.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            // Twenty-seven columns with the default star width, so they share the available width
            // equally. Columns 0-2 hold date, weekday and number. Columns 3-17 form five groups of
            // three. Columns 18-25 form four pairs, and column 26 holds the events text.
            ColumnDefinition cd1 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd2 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd3 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd4 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd5 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd6 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd7 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd8 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd9 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd10 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd11 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd12 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd13 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd14 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd15 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd16 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd17 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd18 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd19 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd20 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd21 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd22 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd23 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd24 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd25 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd26 = new System.Windows.Controls.ColumnDefinition();
            ColumnDefinition cd27 = new System.Windows.Controls.ColumnDefinition();

            // The order of these Add calls sets the column index, so cd1 is column 0 and cd27 is
            // column 26.
            ChartGrid.ColumnDefinitions.Add(cd1);
            ChartGrid.ColumnDefinitions.Add(cd2);
            ChartGrid.ColumnDefinitions.Add(cd3);
            ChartGrid.ColumnDefinitions.Add(cd4);
            ChartGrid.ColumnDefinitions.Add(cd5);
            ChartGrid.ColumnDefinitions.Add(cd6);
            ChartGrid.ColumnDefinitions.Add(cd7);
            ChartGrid.ColumnDefinitions.Add(cd8);
            ChartGrid.ColumnDefinitions.Add(cd9);
            ChartGrid.ColumnDefinitions.Add(cd10);
            ChartGrid.ColumnDefinitions.Add(cd11);
            ChartGrid.ColumnDefinitions.Add(cd12);
            ChartGrid.ColumnDefinitions.Add(cd13);
            ChartGrid.ColumnDefinitions.Add(cd14);
            ChartGrid.ColumnDefinitions.Add(cd15);
            ChartGrid.ColumnDefinitions.Add(cd16);
            ChartGrid.ColumnDefinitions.Add(cd17);
            ChartGrid.ColumnDefinitions.Add(cd18);
            ChartGrid.ColumnDefinitions.Add(cd19);
            ChartGrid.ColumnDefinitions.Add(cd20);
            ChartGrid.ColumnDefinitions.Add(cd21);
            ChartGrid.ColumnDefinitions.Add(cd22);
            ChartGrid.ColumnDefinitions.Add(cd23);
            ChartGrid.ColumnDefinitions.Add(cd24);
            ChartGrid.ColumnDefinitions.Add(cd25);
            ChartGrid.ColumnDefinitions.Add(cd26);
            ChartGrid.ColumnDefinitions.Add(cd27);

            // Equals the column count. Full-width titles, lines and headings use it as their
            // column span, and the vertical-line loops use it as their upper bound, so it must
            // change whenever a column definition is added or removed.
            int iCols3Splitters = 27;

            ResourceManager rm;
            string[] sRasiArray, sMonthArray, sSaka, sTevaNm, sPlanetNmList;

            // These five tables receive the outputs of PanchangMonthWise. Later, htGauriTithi and
            // htGauriDateMonth are read with the same integer step, so entry n of one belongs with
            // entry n of the other.
            Hashtable htGauriDateMonth = new Hashtable();
            Hashtable htGauriTithi = new Hashtable();
            Hashtable htGauriStartTime = new Hashtable();
            Hashtable htGauriEndTime = new Hashtable();
            Hashtable htGauriHrNo1 = new Hashtable();

            #region FetchLanguage
            // For any SignIndex other than 1, the name lists are loaded from the resource set for
            // index 0. Each list goes to the setter named after its resource key, whatever the
            // local variable is called. For example, sMonthArray holds the AstroKaranNm list and
            // is passed to SetKaranNm.
            if (SignIndex != 1)
            {
                // rm is passed by ref to every ExpandTemplateSegments call that follows, so all
                // five lists come from the same resource set.
                rm = GlobalState.SetLanguageByIndex(0);
                sMonthArray = GlobalState.ExpandTemplateSegments(rm.GetString("AstroKaranNm"), ref rm);
                sRasiArray = GlobalState.ExpandTemplateSegments(rm.GetString("AstroNakshatraNm3"), ref rm);
                sSaka = GlobalState.ExpandTemplateSegments(rm.GetString("AstroRasiNm3"), ref rm);
                sPlanetNmList = GlobalState.ExpandTemplateSegments(rm.GetString("AstroRasiNm"), ref rm);
                sTevaNm = GlobalState.ExpandTemplateSegments(rm.GetString("AstroYogaNm"), ref rm);

                panchang.SetKaranNm = sMonthArray;
                panchang.SetNakshatraNm = sRasiArray;
                panchang.SetRasiNm = sPlanetNmList;
                panchang.SetRasiNm3 = sSaka;
                panchang.SetYogaNm = sTevaNm;
            }
            else
            {
                // SignIndex 1 takes the name lists already held on the class instead of loading
                // them from resources.
                panchang.SetKaranNm = LangKaranNames;
                panchang.SetNakshatraNm = NakshatraNames2;
                panchang.SetRasiNm = RasiNames;
                panchang.SetRasiNm3 = RasiNames3;
                panchang.SetYogaNm = YogaNames;
            }
            #endregion

            // The flag is set to false before PanchangMonthWise is called, so it already holds
            // that value while the call runs.
            panchang.FillSubEventFlag = false;
            // The five out tables replace the empty ones created above. SignIndex is passed along
            // as well, and the literal arguments select the "PanchangBook" mode with 1.
            panchang.PanchangMonthWise(BirthDate, "PanchangBook", 1, out htGauriDateMonth, out htGauriTithi,
                out htGauriStartTime, out htGauriEndTime, out htGauriHrNo1, SignIndex);

            //Title
            TextBlock tblkTitle = null;
            // iRow starts at -1 and is incremented right after each RowDefinitions.Add. It
            // therefore always holds the index of the newest row, and each Grid.SetRow call places
            // its element in that row.
            int iRow = -1;

            // Row 0 holds the title, a single TextBlock built from several Runs that spans all 27
            // columns.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            iRow++;

            // HeaderLabels is a class field that is reassigned twice further down, first to a
            // 2-element and then to a 5-element array. Each group of header cells reads it right
            // after its assignment, so moving any of these cells across an assignment changes its
            // text.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources);
            string[] sNakshatraNames = GlobalState.ExpandTemplateSegments(resources.GetString("NakshatraNm2"), ref resources);
            string[] sYogaNames = GlobalState.ExpandTemplateSegments(resources.GetString("YogaNm2"), ref resources);
            string[] sKaranNames = GlobalState.ExpandTemplateSegments(resources.GetString("KaranNm2"), ref resources);
            string[] sDayNames = GlobalState.ExpandTemplateSegments(resources.GetString("DayNm2"), ref resources);
            string[] sRasiNames = GlobalState.ExpandTemplateSegments(resources.GetString("RasiNm2"), ref resources);

            // The February update runs with BirthDate.Year before MonthDays is read, so the lookup
            // sees the table as set for that year. MonthDays is indexed by the month number
            // itself, which runs from 1 to 12.
            CalculationHelpers.UpdateFebruaryDays(BirthDate.Year);
            int iDaysInMonth = CalculationHelpers.MonthDays[BirthDate.Month];

            // This counts the days from BirthDate.Day up to the end of the month, both ends
            // included. For example, day 5 of a 31-day month gives 31 - 5 + 1 = 27, and day 1
            // gives the full 31.
            int iEndDay = iDaysInMonth - BirthDate.Day + 1;

            // SignIndex 0 and 11 use the full title size. Other values use a size 3 points
            // smaller, and the (int) cast drops any fraction.
            if (SignIndex == 0 || SignIndex == 11)
                iFontSize = (int)fontSettings.TextSize21;
            else
                iFontSize = (int)(fontSettings.TextSize21 - 3);

            // The title block gets its Runs one at a time below. It is added to ChartGrid only
            // after the last Run is appended.
            tblkTitle = new TextBlock();
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 0);
            Grid.SetColumnSpan(tblkTitle, iCols3Splitters);
            tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

            //Date-1
            Run runBk = new System.Windows.Documents.Run();

            runBk.FontFamily = fontSettings.TextFamily25;

            // The grid shows the range with "-", for example "5-27 ", while the export text joins
            // the two numbers with LabelSeparator instead.
            runBk.Text = BirthDate.Day + "-" + iEndDay + " ";
            runBk.FontSize = iFontSize;
            runBk.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tblkTitle.Inlines.Add(runBk);

            //For Image
            ExportText.Append(BirthDate.Day + LabelSeparator + iEndDay + " ");

            //Date-2
            runBk = new System.Windows.Documents.Run();
            runBk.FontFamily = fontSettings.TextFamily21;
            // DBMonthNm is zero-based and Month runs from 1 to 12, hence Month - 1. For example,
            // month 3 reads entry 2. The same lookup is repeated for the export text.
            runBk.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
            runBk.FontSize = fontSettings.TextSize21;
            runBk.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tblkTitle.Inlines.Add(runBk);

            //For Image
            ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1]);

            runBk = new System.Windows.Documents.Run();
            runBk.FontFamily = fontSettings.TextFamily25;
            // The year Run uses the size-adjusted iFontSize like the date range. In the export
            // text, the comma after the year is replaced by DateSeparator.
            runBk.Text = " " + BirthDate.Year + ", ";
            runBk.FontSize = iFontSize;
            runBk.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tblkTitle.Inlines.Add(runBk);

            //For Image
            ExportText.Append(" " + BirthDate.Year + DateSeparator + " ");

            //Months and era years
            StringBuilder sbMonths = new StringBuilder();
            // iMarker holds the last value appended, so consecutive rows with the same value add
            // one name. For example, the row values 4,4,5,5 give "name4" + separator + "name5" +
            // separator. A value that comes back after a different one, as in 4,5,4, is appended
            // again.
            int iMarker = -1;

            for (int ctr = 0; ctr < RowCount; ctr++)//date wise
            {
                // Each Hashtable here is keyed by row index. Contains checks that the key exists,
                // and Convert.ToInt32 unboxes the stored value before it is used as an index into
                // KaranaNames.
                if (charanTable.Contains(ctr) && iMarker != Convert.ToInt32(charanTable[ctr]))
                {
                    sbMonths.Append(KaranaNames[Convert.ToInt32(charanTable[ctr])] + LabelSeparator);
                    iMarker = Convert.ToInt32(charanTable[ctr]);
                }
            }
            // This drops the final character, which follows the last appended name. At least one
            // row must have produced a value: on an empty builder the length is 0, and Remove(-1,
            // 1) throws ArgumentOutOfRangeException.
            sbMonths.Remove(sbMonths.Length - 1, 1);
            // Entry 0 of the expanded Samvat resource follows the collapsed name list, padded with
            // spaces on both sides.
            sbMonths.Append(" " + GlobalState.ExpandTemplateSegments(resources.GetString("Samvat"), ref resources)[0] + " ");

            runBk = new System.Windows.Documents.Run();
            runBk.FontFamily = fontSettings.TextFamily21;
            runBk.Text = sbMonths.ToString();
            runBk.FontSize = fontSettings.TextSize21;
            runBk.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tblkTitle.Inlines.Add(runBk);

            //For Image
            ExportText.Append(sbMonths.ToString());

            // The same collapse-on-change pass is repeated over panchangExtraTable1. This time the
            // numbers themselves are written rather than names looked up by them, and the builder
            // must again be non-empty before its last character is removed.
            sbMonths = new StringBuilder();
            iMarker = -1;
            for (int ctr = 0; ctr < RowCount; ctr++)//date wise
            {
                if (panchangExtraTable1.Contains(ctr) && iMarker != Convert.ToInt32(panchangExtraTable1[ctr]))
                {
                    sbMonths.Append(Convert.ToInt32(panchangExtraTable1[ctr]) + LabelSeparator);
                    iMarker = Convert.ToInt32(panchangExtraTable1[ctr]);
                }
            }
            sbMonths.Remove(sbMonths.Length - 1, 1);

            runBk = new System.Windows.Documents.Run();
            runBk.FontFamily = fontSettings.TextFamily21;
            runBk.Text = sbMonths.ToString();
            runBk.FontSize = fontSettings.TextSize21;
            runBk.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tblkTitle.Inlines.Add(runBk);

            //For Image
            ExportText.Append(sbMonths.ToString());

            // This fixed label combines entry 0 of the Saka resource and entry 0 of the Samvat
            // resource. It separates the first number list from the second.
            string sSourcesn = " " + GlobalState.ExpandTemplateSegments(resources.GetString("Saka"), ref resources)[0] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("Samvat"), ref resources)[0] + " ";
            runBk = new System.Windows.Documents.Run();
            runBk.FontFamily = fontSettings.TextFamily21;
            runBk.Text = sSourcesn;
            runBk.FontSize = fontSettings.TextSize21;
            runBk.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tblkTitle.Inlines.Add(runBk);

            ExportText.Append(sSourcesn);

            // The third pass, over panchangExtraTable2, closes the title line. Its export text
            // ends with a blank line before the header rows.
            sbMonths = new StringBuilder();
            iMarker = -1;
            for (int ctr = 0; ctr < RowCount; ctr++)//date wise
            {
                if (panchangExtraTable2.Contains(ctr) && iMarker != Convert.ToInt32(panchangExtraTable2[ctr]))
                {
                    sbMonths.Append(Convert.ToInt32(panchangExtraTable2[ctr]) + LabelSeparator);
                    iMarker = Convert.ToInt32(panchangExtraTable2[ctr]);
                }
            }
            sbMonths.Remove(sbMonths.Length - 1, 1);

            runBk = new System.Windows.Documents.Run();
            runBk.FontFamily = fontSettings.TextFamily21;
            runBk.Text = sbMonths.ToString();
            runBk.FontSize = fontSettings.TextSize21;
            runBk.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tblkTitle.Inlines.Add(runBk);

            //For Image
            ExportText.Append(sbMonths.ToString() + "\r\n\r\n");

            // The finished title is added to the grid only now, after all of its Runs have been
            // appended.
            ChartGrid.Children.Add(tblkTitle);

            //sRise
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            // Row 1 carries the upper group headers. Its top edge gets a thin full-width line that
            // separates it from the title.
            iRow++;

            // A GridSplitter with Height 1, stretched across all columns and aligned to the top of
            // row 1, serves as a one-pixel horizontal rule in ThemeColor31.
            GridSplitter gs = new GridSplitter();
            gs.Height = 1;
            gs.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
            gs.HorizontalAlignment = HorizontalAlignment.Stretch;
            gs.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(gs, iRow);
            Grid.SetColumn(gs, 0);
            Grid.SetColumnSpan(gs, iCols3Splitters);
            ChartGrid.Children.Add(gs);

            //Sun-Moon
            tblkTitle = new TextBlock();

            // The four headers for the sun and moon columns sit in row 1. The ones at columns 18
            // and 24 span two rows. The ones at 20 and 22 stay in row 1 because row 2 places
            // HeaderLabels[8] and [9] under them.
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetRowSpan(tblkTitle, 2);
            Grid.SetColumn(tblkTitle, 18);
            Grid.SetColumnSpan(tblkTitle, 2);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[10];
            ChartGrid.Children.Add(tblkTitle);

            // Eighteen leading tabs put this label in field 18 of the export line, matching its
            // grid column. The tab after it accounts for its two-column span.
            ExportText.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + HeaderLabels[10] + "\t");

            tblkTitle = new TextBlock();

            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 20);
            Grid.SetColumnSpan(tblkTitle, 2);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[11];
            ChartGrid.Children.Add(tblkTitle);

            // Two tabs after each two-column label keep the next label in the field that matches
            // its grid column: 20, then 22, then 24.
            ExportText.Append(HeaderLabels[11] + "\t\t");

            tblkTitle = new TextBlock();

            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 22);
            Grid.SetColumnSpan(tblkTitle, 2);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[12];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[12] + "\t\t");

            tblkTitle = new TextBlock();

            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetRowSpan(tblkTitle, 2);
            Grid.SetColumn(tblkTitle, 24);
            Grid.SetColumnSpan(tblkTitle, 2);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[13];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[13] + "\r\n");

            //sRise
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            iRow++;

            StringBuilder sbBuffer = new StringBuilder();
            // Row 2 starts with the three fixed headers for columns 0-2, taken from HeaderLabels
            // entries 0, 1 and 2 in order and collected into one export fragment.
            for (int iCtr = 0; iCtr < 3; iCtr++)
            {
                tblkTitle = new TextBlock();
                tblkTitle.FontSize = fontSettings.TextSize21;
                tblkTitle.FontFamily = fontSettings.TextFamily21;
                tblkTitle.FontWeight = FontWeights.Bold;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, iCtr);
                tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.Text = HeaderLabels[iCtr];

                ChartGrid.Children.Add(tblkTitle);

                sbBuffer.Append(HeaderLabels[iCtr] + "\t");
            }

            ExportText.Append(sbBuffer.ToString());

            //Header for Panchang values
            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            // The five group headers are placed one row up, at iRow - 1, with a RowSpan of 2. Each
            // therefore covers rows 1-2 over three columns: 3, 6, 9, 12 and 15.
            Grid.SetRow(tblkTitle, iRow - 1);
            Grid.SetRowSpan(tblkTitle, 2);
            Grid.SetColumn(tblkTitle, 3);
            Grid.SetColumnSpan(tblkTitle, 3);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // The first group's title comes from entry 1 of the lGhatak resource rather than from
            // HeaderLabels. The same text is reused in row 4, column 3.
            tblkTitle.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1] + "\t\t\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow - 1);
            Grid.SetRowSpan(tblkTitle, 2);
            Grid.SetColumn(tblkTitle, 6);
            Grid.SetColumnSpan(tblkTitle, 3);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[4];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[4] + "\t\t\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow - 1);
            Grid.SetRowSpan(tblkTitle, 2);
            Grid.SetColumn(tblkTitle, 9);
            Grid.SetColumnSpan(tblkTitle, 3);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[5];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[5] + "\t\t\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow - 1);
            Grid.SetRowSpan(tblkTitle, 2);
            Grid.SetColumn(tblkTitle, 12);
            Grid.SetColumnSpan(tblkTitle, 3);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[6];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[6] + "\t\t\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow - 1);
            Grid.SetRowSpan(tblkTitle, 2);
            Grid.SetColumn(tblkTitle, 15);
            Grid.SetColumnSpan(tblkTitle, 3);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // The fifth group reuses HeaderLabels[6] with LabelSeparator and "2" appended, so it
            // reads as a second instance of the fourth group.
            tblkTitle.Text = HeaderLabels[6] + LabelSeparator + "2";
            ChartGrid.Children.Add(tblkTitle);

            // Five tabs after this label skip past columns 16-19, which have no header in this
            // row, so the next export label lands in field 20.
            ExportText.Append(HeaderLabels[6] + LabelSeparator + "2\t\t\t\t\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow - 1);
            Grid.SetRowSpan(tblkTitle, 2);
            Grid.SetColumn(tblkTitle, 20);
            Grid.SetColumnSpan(tblkTitle, 2);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            // These two headers span rows 1-2 but sit at the bottom. That keeps them below
            // HeaderLabels[11] and [12], which are centered in row 1 of the same columns.
            tblkTitle.VerticalAlignment = VerticalAlignment.Bottom;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[8];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[8] + "\t\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow - 1);
            Grid.SetRowSpan(tblkTitle, 2);
            Grid.SetColumn(tblkTitle, 22);
            Grid.SetColumnSpan(tblkTitle, 2);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = VerticalAlignment.Bottom;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[9];

            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[9] + "\t\t");

            gs = new GridSplitter();
            gs.Height = 1;
            gs.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
            gs.HorizontalAlignment = HorizontalAlignment.Stretch;
            gs.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(gs, iRow);
            Grid.SetColumn(gs, 3);
            // This rule runs under row 2 from column 3 across 23 columns, covering columns 3-25.
            // Columns 0-2 and the events column 26 get no line here.
            Grid.SetColumnSpan(gs, iCols3Splitters - 4);
            ChartGrid.Children.Add(gs);

            //Sunrise-Sunset
            HeaderLabels = new string[2];
            HeaderLabels[0] = GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"), ref resources)[2];
            HeaderLabels[1] = GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"), ref resources)[1];

            ExportText.Append("\r\n");

            //sRunSriseSets
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            iRow++;

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            // Row 3 repeats the same pair twice: at columns 18-19 under the sun headers and at
            // 24-25 under the moon headers.
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 18);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[0];
            ChartGrid.Children.Add(tblkTitle);

            // Eighteen tabs move to field 18. After the second label, five tabs move from field 19
            // to field 24, matching the jump in grid columns.
            ExportText.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + HeaderLabels[0] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 19);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[1] + "\t\t\t\t\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 24);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[0];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[0] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 25);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[1] + "\t");

            // The third assignment of HeaderLabels holds the name shown in the first column of
            // each group in row 4. GhatiLabels supplies the texts shown in pairs in the other two
            // columns of each group.
            HeaderLabels = new string[5];
            HeaderLabels[0] = GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1];
            HeaderLabels[1] = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangNakshatra"), ref resources)[3];
            HeaderLabels[2] = GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[0];
            HeaderLabels[3] = GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[10];
            HeaderLabels[4] = GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[7];

            //Nakshatra-Teva
            GhatiLabels = new string[4];
            GhatiLabels[0] = GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[1];
            GhatiLabels[1] = GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[2];
            GhatiLabels[2] = GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[4];
            GhatiLabels[3] = GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[5];

            ExportText.Append("\r\n");

            //sRun4
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            iRow++;

            // Row 4 follows a name, pair, pair pattern in each group: the group's name, then
            // GhatiLabels 0 and 1, then GhatiLabels 2 and 3. Unlike the rows above, these cells
            // are not bold.
            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 3);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[0];
            ChartGrid.Children.Add(tblkTitle);

            // Three leading tabs skip the export fields for columns 0-2, which have no text in row
            // 4.
            ExportText.Append("\t\t\t" + HeaderLabels[0] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 4);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 5);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[2] + " " + GhatiLabels[3];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[2] + " " + GhatiLabels[3] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 6);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[1] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 7);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 8);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[2] + " " + GhatiLabels[3];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[2] + " " + GhatiLabels[3] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 9);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[2];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[2] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 10);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 11);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[2] + " " + GhatiLabels[3];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[2] + " " + GhatiLabels[3] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 12);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[3];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[3] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 13);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 14);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[2] + " " + GhatiLabels[3];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[2] + " " + GhatiLabels[3] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 15);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // The fifth group's name cell repeats HeaderLabels[3] with a "2" suffix, mirroring how
            // the row 1 group header repeats its own label.
            tblkTitle.Text = HeaderLabels[3] + LabelSeparator + "2";
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[3] + LabelSeparator + "2\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 16);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 17);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[2] + " " + GhatiLabels[3];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[2] + " " + GhatiLabels[3] + "\t");

            // Columns 18, 19 and 20 show the pair GhatiLabels 0 and 1, while column 21 shows the
            // pair 2 and 3. The cells at 23-25 also use pair 0 and 1.
            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 18);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 19);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 20);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 21);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[2] + " " + GhatiLabels[3];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[2] + " " + GhatiLabels[3] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 22);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = HeaderLabels[4];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(HeaderLabels[4] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 23);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 24);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(tblkTitle, iRow);
            Grid.SetColumn(tblkTitle, 25);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = GhatiLabels[0] + " " + GhatiLabels[1];
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append(GhatiLabels[0] + " " + GhatiLabels[1] + "\t");

            //Events column
            string sValue = GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRpt4"), ref resources)[4];
            tblkTitle = new TextBlock();
            tblkTitle.FontSize = fontSettings.TextSize21;
            tblkTitle.FontFamily = fontSettings.TextFamily21;
            tblkTitle.FontWeight = FontWeights.Bold;
            tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            // With iRow at 4 here, the events title starts four rows above the current row and
            // spans four rows in column 26.
            Grid.SetRow(tblkTitle, iRow - 4);
            Grid.SetRowSpan(tblkTitle, 4);
            Grid.SetColumn(tblkTitle, 26);
            tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
            tblkTitle.VerticalAlignment = VerticalAlignment.Center;
            tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            tblkTitle.Text = sValue;
            ChartGrid.Children.Add(tblkTitle);

            ExportText.Append("\t\t\t" + sValue + "\t\t");

            // A full-width rule under row 4 closes the header block. Body rows start right below
            // it.
            gs = new GridSplitter();
            gs.Height = 1;
            gs.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
            gs.HorizontalAlignment = HorizontalAlignment.Stretch;
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(gs, iRow);
            Grid.SetColumn(gs, 0);
            Grid.SetColumnSpan(gs, iCols3Splitters);
            ChartGrid.Children.Add(gs);

            // iRowToExtend is the first row that the next set of vertical lines will cover. It is
            // recomputed after the header block and after each section heading in the body.
            int iRowToExtend = 1;

            // Draws the header's vertical lines. Each is a one-pixel GridSplitter aligned to the
            // left edge of column i1, so column 0 gets none.
            for (int i1 = 1; i1 < iCols3Splitters; i1++)
            {
                // Column 23 never gets a left-edge line here or in the later loops, so columns 22
                // and 23 read as a single block.
                if (i1 != 23)
                {
                    gs = new GridSplitter();
                    gs.Width = 1;

                    // Columns 1-3 and the first column of each group (6, 9, 12, 15, 18, 20, 22,
                    // 24, 26) get lines from row 1 down. Columns inside a group start at row 3, so
                    // their lines do not cut through group headers that span rows 1-2.
                    if (i1 < 4 || i1 == 6 || i1 == 9 || i1 == 12 ||
                        i1 == 15 || i1 == 18 || i1 == 20 || i1 == 22 ||
                        i1 == 24 || i1 == 26)
                    {
                        iRowToExtend = 1;
                        gs.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
                    }
                    else
                    {
                        iRowToExtend = 3;
                        gs.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
                    }

                    gs.HorizontalAlignment = HorizontalAlignment.Left;
                    gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetRow(gs, iRowToExtend);
                    Grid.SetColumn(gs, i1);
                    // The span runs from the start row down to the current row. With iRow at 4, a
                    // line starting at row 1 spans 4 rows (1-4), and one starting at row 3 spans 2
                    // rows (3-4).
                    Grid.SetRowSpan(gs, iRow + 1 - iRowToExtend);
                    ChartGrid.Children.Add(gs);
                }
            }

            // Vertical lines for the body start at the first row after the header block.
            iRowToExtend = iRow + 1;

            //Date-1
            sValue = "";
            iMarker = -1;

            // The body uses a text size 3 points smaller for SignIndex values other than 0 and 11,
            // the same rule the title used.
            if (SignIndex == 0 || SignIndex == 11)
                iFontSize = (int)fontSettings.TextSize23;
            else
                iFontSize = (int)(fontSettings.TextSize23 - 3);

            // sEventDate and iEventStep form a cursor into htGauriTithi and htGauriDateMonth.
            // iGauriDate holds the last date number whose weekday was written, and it keeps
            // repeated dates blank in columns 0-1.
            string sEventDate = string.Empty;
            int iEventStep = 0;
            int iGauriDate = 0;
            // dtStDates is the reference date for every TimeToGhati call in the data columns, and
            // its Day is matched against each row for the events column. Only the events code
            // advances it, at the end of a row, so later rows convert times against the new date.
            DtType dtStDates = default(DtType);
            TmType t1 = default(TmType);
            double dGhati = 0;
            CalculationHelpers helper = new CalculationHelpers();
            // The calculator field gets a new Astronomy instance on each build before any ghati
            // conversion is done.
            calculator = new Astronomy();

            // When PanchangMonthWise returned events, the cursor starts at the entry with key 0
            // and dtStDates is parsed from that entry's text. With no events, dtStDates keeps its
            // default value.
            if (htGauriTithi.Count > 0)
            {
                sEventDate = htGauriTithi[iEventStep].ToString();
                dtStDates.StrToDtType(sEventDate);
            }

            #region EachDay
            // One iteration per body entry. A key missing from one of the per-row tables leaves
            // that cell blank, or "--" in the cases noted below.
            for (int iCtr = 0; iCtr < RowCount; iCtr++)//date wise
            {
                // A section starts whenever the value in subLordIndices differs from the previous
                // one. iMarker was reset to -1 above, so the first row that has a value always
                // opens a section.
                if (subLordIndices.Contains(iCtr) && iMarker != Convert.ToInt32(subLordIndices[iCtr]))
                {
                    iMarker = Convert.ToInt32(subLordIndices[iCtr]);

                    // Before each new heading, vertical lines are drawn from iRowToExtend down to
                    // the current row to close the previous block. They are skipped for row 0,
                    // where the header's lines already reach row 4 and the span would be 0.
                    if (iCtr > 0)
                    {
                        for (int i2 = 1; i2 < iCols3Splitters; i2++)
                        {
                            if (i2 != 23)
                            {
                                gs = new GridSplitter();
                                gs.Width = 1;
                                gs.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
                                gs.HorizontalAlignment = HorizontalAlignment.Left;
                                gs.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(gs, iRowToExtend);
                                Grid.SetColumn(gs, i2);
                                Grid.SetRowSpan(gs, iRow + 1 - iRowToExtend);
                                ChartGrid.Children.Add(gs);
                            }
                        }
                    }

                    // The heading row is framed by a full-width rule under the current row and
                    // another under the heading itself.
                    gs = new GridSplitter();
                    gs.Height = 1;
                    gs.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
                    gs.HorizontalAlignment = HorizontalAlignment.Stretch;
                    gs.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(gs, iRow);
                    Grid.SetColumn(gs, 0);
                    Grid.SetColumnSpan(gs, iCols3Splitters);
                    ChartGrid.Children.Add(gs);

                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    iRow++;

                    ExportText.Append("\r\n\r\n");

                    // The heading joins MonthNames at the charanTable value, YogaNames2 at the
                    // subLordIndices value and entry 3 of PanchRpt3OptNm. Here charanTable indexes
                    // MonthNames, while the title indexed KaranaNames with it.
                    sbBuffer = new StringBuilder(MonthNames[Convert.ToInt32(charanTable[iCtr])] + " " + YogaNames2[Convert.ToInt32(subLordIndices[iCtr])] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources)[3]);

                    // && binds tighter than ||, so the suffix is added for (jain value 1 and sub
                    // value 0) or (jain value 2 and sub value 1). For example, 2 and 1 adds it. A
                    // missing key reads as null, and Convert.ToInt32(null) returns 0, so it never
                    // matches.
                    if (Convert.ToInt32(jainReportTable[iCtr]) == 1 && Convert.ToInt32(subLordIndices[iCtr]) == 0
                        || Convert.ToInt32(jainReportTable[iCtr]) == 2 && Convert.ToInt32(subLordIndices[iCtr]) == 1)
                    {
                        sbBuffer.Append(" (" + GlobalState.ExpandTemplateSegments(resources.GetString("AstroAdhikNm"), ref resources)[1] + ")");
                    }

                    tblkTitle = new TextBlock();
                    tblkTitle.FontSize = fontSettings.TextSize22;
                    tblkTitle.FontFamily = fontSettings.TextFamily22;
                    tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
                    Grid.SetRow(tblkTitle, iRow);
                    Grid.SetColumn(tblkTitle, 0);
                    Grid.SetColumnSpan(tblkTitle, iCols3Splitters);
                    tblkTitle.VerticalAlignment = VerticalAlignment.Center;
                    tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    tblkTitle.HorizontalAlignment = HorizontalAlignment.Center;
                    tblkTitle.Text = sbBuffer.ToString();
                    ChartGrid.Children.Add(tblkTitle);

                    ExportText.Append("\t\t\t" + sbBuffer.ToString() + "\r\n");

                    gs = new GridSplitter();
                    gs.Height = 1;
                    gs.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
                    gs.HorizontalAlignment = HorizontalAlignment.Stretch;
                    gs.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(gs, iRow);
                    Grid.SetColumn(gs, 0);
                    Grid.SetColumnSpan(gs, iCols3Splitters);
                    ChartGrid.Children.Add(gs);

                    // The next block's vertical lines start below the heading, so the heading row
                    // itself stays free of column lines.
                    iRowToExtend = iRow + 1;
                }

                // Each entry gets its own grid row and starts a new CRLF-separated line in the
                // export text.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                iRow++;

                // The helper receives the grid by ref along with the new row, one more than the
                // column count, and the next row index.
                AddHorizontalSeparatorsFrom(ref ChartGrid, iRow, iCols3Splitters + 1, iRow + 1);//gs rows

                ExportText.Append("\r\n");

                // The date number is written only when it differs from iGauriDate, so rows with
                // dates 7,7,8 show "7", "", "8". iGauriDate is updated in the weekday step below,
                // so this check must stay before it.
                if (DateStrings.Contains(iCtr))
                {
                    if (iGauriDate != Convert.ToInt32(DateStrings[iCtr]))
                        sValue = DateStrings[iCtr].ToString();
                    else
                        sValue = "";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 0);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue + "\t");

                // Writing the weekday advances iGauriDate to this row's date. DateStrings is read
                // here even when it lacks the key, and in that case Convert.ToInt32 gives 0.
                if (SignIndexes.Contains(iCtr))
                {
                    if (iGauriDate != Convert.ToInt32(DateStrings[iCtr]))
                    {
                        iGauriDate = Convert.ToInt32(DateStrings[iCtr]);
                        sValue = sDayNames[Convert.ToInt32(SignIndexes[iCtr])];
                    }
                    else
                        sValue = "";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = fontSettings.TextSize23;
                tblkTitle.FontFamily = fontSettings.TextFamily23;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 1);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue + "\t");

                // Column 2 shows the EventNotes value as an integer, or stays blank when the row
                // has no entry.
                if (EventNotes.Contains(iCtr))
                    sValue = Convert.ToInt32(EventNotes[iCtr]).ToString();
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 2);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);
                ExportText.Append(sValue + "\t");

                // Column 3 shows the DegreeValues text only when agnivaasaDurations also has an
                // entry for this row.
                if (agnivaasaDurations.Contains(iCtr))
                {
                    if (DegreeValues.Contains(iCtr))
                        sValue = DegreeValues[iCtr].ToString();
                    else
                        sValue = "";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 3);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                // The export text swaps ":" for TimeSeparator, while the grid cell keeps ":".
                // Every formatted time column below does the same.
                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                sValue = "";
                // Column 4 formats a non-zero agnivaasaDurations value with
                // FormatDegreeMinuteSecond. A zero or missing value leaves the cell blank.
                if (agnivaasaDurations.Contains(iCtr))
                {
                    if (Math.Abs(Convert.ToDouble(agnivaasaDurations[iCtr])) > 0)
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(agnivaasaDurations[iCtr]), out sValue);
                    else
                        sValue = "";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 4);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                // Column 5 is derived from column 4's text, which is still in sValue. That text is
                // parsed into t1 and converted by TimeToGhati against dtStDates, then formatted. A
                // blank column 4 leaves column 5 blank too.
                if (sValue != "")
                {
                    t1.StrToTmType(sValue);
                    dGhati = calculator.TimeToGhati(dtStDates, t1);
                    helper.FormatHmsWithWrap(dGhati, out sValue);
                }

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 5);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                // Column 6 shows a nakshatra name only when Degrees2 is non-zero and SignIndexes2
                // has an entry. Its value is the index into sNakshatraNames.
                if (Degrees2.Contains(iCtr))
                {
                    if (Math.Abs(Convert.ToDouble(Degrees2[iCtr])) > 0)
                    {
                        if (SignIndexes2.Contains(iCtr))
                            sValue = sNakshatraNames[Convert.ToInt32(SignIndexes2[iCtr])];
                        else
                            sValue = "";
                    }
                    else
                        sValue = "";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = fontSettings.TextSize23;
                tblkTitle.FontFamily = fontSettings.TextFamily23;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 6);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue + "\t");

                // Columns 7 and 8 repeat the format-then-convert pattern of columns 4-5 for
                // Degrees2. Column 8 is converted from column 7's text.
                sValue = "";
                if (Degrees2.Contains(iCtr))
                {
                    if (Math.Abs(Convert.ToDouble(Degrees2[iCtr])) > 0)
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(Degrees2[iCtr]), out sValue);
                    else
                        sValue = "";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 7);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                if (sValue != "")
                {
                    t1.StrToTmType(sValue);
                    dGhati = calculator.TimeToGhati(dtStDates, t1);
                    helper.FormatHmsWithWrap(dGhati, out sValue);
                }
                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 8);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                // Columns 9-11 repeat the same pattern for EndDegrees, with the name in column 9
                // taken from sYogaNames at the YogaIndexes value.
                if (EndDegrees.Contains(iCtr))
                {
                    if (Math.Abs(Convert.ToDouble(EndDegrees[iCtr])) > 0)
                    {
                        if (YogaIndexes.Contains(iCtr))
                            sValue = sYogaNames[Convert.ToInt32(YogaIndexes[iCtr])];
                        else
                            sValue = "";
                    }
                    else
                        sValue = "";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = fontSettings.TextSize23;
                tblkTitle.FontFamily = fontSettings.TextFamily23;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 9);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue + "\t");

                sValue = "";
                if (EndDegrees.Contains(iCtr))
                {
                    if (Math.Abs(Convert.ToDouble(EndDegrees[iCtr])) > 0)
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(EndDegrees[iCtr]), out sValue);
                    else
                        sValue = "";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 10);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                if (sValue != "")
                {
                    t1.StrToTmType(sValue);
                    dGhati = calculator.TimeToGhati(dtStDates, t1);
                    helper.FormatHmsWithWrap(dGhati, out sValue);
                }
                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 11);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                // Column 12 takes sKaranNames at the NakshatraIndexes value, but only for rows
                // that also have a Longitudes2 entry.
                if (Longitudes2.Contains(iCtr))
                {
                    if (NakshatraIndexes.Contains(iCtr))
                        sValue = sKaranNames[Convert.ToInt32(NakshatraIndexes[iCtr])];
                    else
                        sValue = "";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = fontSettings.TextSize23;
                tblkTitle.FontFamily = fontSettings.TextFamily23;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 12);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue + "\t");

                // Unlike the other time columns, Longitudes2 is formatted without a non-zero test,
                // so a stored 0 is still written.
                if (Longitudes2.Contains(iCtr))
                {
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(Longitudes2[iCtr]), out sValue);
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 13);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                // Column 14 is converted whenever the Longitudes2 key exists. Without the key,
                // sValue stays "" from column 13.
                if (Longitudes2.Contains(iCtr))
                {
                    t1.StrToTmType(sValue);
                    dGhati = calculator.TimeToGhati(dtStDates, t1);
                    helper.FormatHmsWithWrap(dGhati, out sValue);
                }

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 14);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                // Column 15 shows sKaranNames at the jainTithiTable value for rows that have a
                // jainYogaTable entry.
                if (jainYogaTable.Contains(iCtr))
                {
                    if (jainTithiTable.Contains(iCtr))
                        sValue = sKaranNames[Convert.ToInt32(jainTithiTable[iCtr])];
                    else
                        sValue = "";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = fontSettings.TextSize23;
                tblkTitle.FontFamily = fontSettings.TextFamily23;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 15);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue + "\t");

                // This test is > 0 rather than an absolute value, so a zero or negative
                // jainYogaTable value shows "--". A missing key shows blank.
                if (jainYogaTable.Contains(iCtr))
                {
                    if (Convert.ToDouble(jainYogaTable[iCtr]) > 0)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(jainYogaTable[iCtr]), out sValue);
                    }
                    else
                        sValue = "--";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 16);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                // In the export text, "--" becomes LabelSeparator written twice.
                ExportText.Append(sValue.Replace(":", TimeSeparator).Replace("--", LabelSeparator + LabelSeparator) + "\t");

                // The ghati conversion uses the same > 0 test. Otherwise column 17 repeats
                // whatever sValue holds: "--" when the key exists, or "" when it does not.
                if (jainYogaTable.Contains(iCtr) && Convert.ToDouble(jainYogaTable[iCtr]) > 0)
                {
                    t1.StrToTmType(sValue);
                    dGhati = calculator.TimeToGhati(dtStDates, t1);
                    helper.FormatHmsWithWrap(dGhati, out sValue);
                }

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 17);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator).Replace("--", LabelSeparator + LabelSeparator) + "\t");

                // tmRise is used only to format the stored numbers.
                // GlobalFunction.OptCalculationMode selects TimeStrFull over TimeStr for both
                // column 18 and column 19.
                TmType tmRise = default(TmType);
                if (firstTimeTable.Contains(iCtr))
                {
                    if (!GlobalFunction.OptCalculationMode)
                        sValue = tmRise.TimeStr(Convert.ToDouble(firstTimeTable[iCtr]));
                    else
                        sValue = tmRise.TimeStrFull(Convert.ToDouble(firstTimeTable[iCtr]));
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 18);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                if (secondTimeTable.Contains(iCtr))
                {
                    if (!GlobalFunction.OptCalculationMode)
                        sValue = tmRise.TimeStr(Convert.ToDouble(secondTimeTable[iCtr]));
                    else
                        sValue = tmRise.TimeStrFull(Convert.ToDouble(secondTimeTable[iCtr]));
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 19);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                // Column 20 formats the sunriseReportTable value without a non-zero test.
                if (sunriseReportTable.Contains(iCtr))
                {
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(sunriseReportTable[iCtr]), out sValue);
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 20);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                // Column 21 multiplies the same value by 2.5 before formatting, so 2.0 becomes
                // 5.0. Without the key, sValue is still "" from column 20.
                if (sunriseReportTable.Contains(iCtr))
                {
                    dGhati = Convert.ToDouble(sunriseReportTable[iCtr]) * 2.5;
                    helper.FormatHmsWithWrap(dGhati, out sValue);
                }

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 21);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);
                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                // Column 22 shows sRasiNames at the DegreeRows value when RasiDegrees is non-zero.
                // It shows "--" when RasiDegrees is zero or DegreeRows has no entry, and blank
                // when RasiDegrees has no entry.
                if (RasiDegrees.Contains(iCtr))
                {
                    if (Math.Abs(Convert.ToDouble(RasiDegrees[iCtr])) > 0)
                    {
                        if (DegreeRows.Contains(iCtr))
                            sValue = sRasiNames[Convert.ToInt32(DegreeRows[iCtr])];
                        else
                            sValue = "--";
                    }
                    else
                        sValue = "--";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = fontSettings.TextSize23;
                tblkTitle.FontFamily = fontSettings.TextFamily23;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 22);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                sValue = "";
                // Column 23 formats RasiDegrees only when it is non-zero. Zero or a missing key
                // leaves the cell blank.
                if (RasiDegrees.Contains(iCtr))
                {
                    if (Math.Abs(Convert.ToDouble(RasiDegrees[iCtr])) > 0)
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(RasiDegrees[iCtr]), out sValue);
                    else
                        sValue = "";
                }
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 23);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                // Columns 24 and 25 show the stored firstLabelTable and moonDetailTable values as
                // text, with no formatting beyond ToString.
                if (firstLabelTable.Contains(iCtr))
                    sValue = firstLabelTable[iCtr].ToString();
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 24);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                if (moonDetailTable.Contains(iCtr))
                    sValue = moonDetailTable[iCtr].ToString();
                else
                    sValue = "";

                tblkTitle = new TextBlock();
                tblkTitle.FontSize = iFontSize;
                tblkTitle.FontFamily = fontSettings.TextFamily25;
                tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tblkTitle, iRow);
                Grid.SetColumn(tblkTitle, 25);
                tblkTitle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tblkTitle.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tblkTitle.Text = sValue;
                ChartGrid.Children.Add(tblkTitle);

                ExportText.Append(sValue.Replace(":", TimeSeparator) + "\t");

                // The events cell is filled only on a row whose date number equals the Day of the
                // cursor date in dtStDates. This reads DateStrings[iCtr] directly, so a missing
                // key compares as 0.
                if (dtStDates.Day == Convert.ToInt32(DateStrings[iCtr]))
                {
                    sValue = "";
                    // Collects consecutive events whose htGauriTithi text equals sEventDate. The
                    // loop stops at index Count - 1, so the last entry is handled by the branch
                    // that follows.
                    while (sEventDate == htGauriTithi[iEventStep].ToString() && iEventStep < htGauriTithi.Count - 1)
                    {
                        // SignIndex 1 swaps ":" for TimeSeparator and "," for DateSeparator in
                        // each event and ends it with DateSeparator and a space. Other indexes end
                        // each event with ", ".
                        if (SignIndex == 1)
                            sValue += htGauriDateMonth[iEventStep].ToString().Replace(":", TimeSeparator).Replace(",", DateSeparator) + DateSeparator + " ";
                        else
                            sValue += htGauriDateMonth[iEventStep].ToString() + ", ";

                        if (iEventStep < htGauriTithi.Count - 1)
                            iEventStep += 1;
                        else
                            sEventDate = "";
                    }

                    // Once the cursor has reached the last index, that entry is appended as well.
                    // The text is written, sEventDate is cleared and dtStDates is set back to the
                    // date of entry 0.
                    if (iEventStep == htGauriTithi.Count - 1)
                    {
                        if (SignIndex == 1)
                            sValue += htGauriDateMonth[iEventStep].ToString().Replace(":", TimeSeparator).Replace(",", DateSeparator) + DateSeparator + " ";
                        else
                            sValue += htGauriDateMonth[iEventStep].ToString() + ", ";

                        // Removes the two trailing characters left after the last appended event.
                        sValue = sValue.Substring(0, sValue.Length - 2);

                        ExportText.Append(sValue);

                        tblkTitle = new TextBlock();
                        tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                        Grid.SetRow(tblkTitle, iRow);
                        Grid.SetColumn(tblkTitle, 26);
                        tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        // Event text is left-aligned with a 3-pixel left margin, unlike the
                        // centered data cells.
                        tblkTitle.Margin = new System.Windows.Thickness(3, 0, 0, 0);
                        tblkTitle.FontSize = fontSettings.TextSize23;
                        if (SignIndex == 1)
                            tblkTitle.FontFamily = fontSettings.TextFamily23;
                        else
                            tblkTitle.FontFamily = fontSettings.TextFamily25;
                        tblkTitle.Text = sValue;
                        ChartGrid.Children.Add(tblkTitle);

                        sEventDate = "";
                        sValue = "";

                        dtStDates.StrToDtType(htGauriTithi[0].ToString());
                    }
                    else
                    {
                        // When events remain after this group, the text is trimmed, written and
                        // shown in column 26. The cursor then moves on to the next group.
                        sValue = sValue.Substring(0, sValue.Length - 2);

                        ExportText.Append(sValue);

                        tblkTitle = new TextBlock();
                        tblkTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                        Grid.SetRow(tblkTitle, iRow);
                        Grid.SetColumn(tblkTitle, 26);
                        tblkTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        tblkTitle.Margin = new System.Windows.Thickness(3, 0, 0, 0);
                        tblkTitle.FontSize = fontSettings.TextSize23;

                        if (SignIndex == 1)
                            tblkTitle.FontFamily = fontSettings.TextFamily23;
                        else
                            tblkTitle.FontFamily = fontSettings.TextFamily25;

                        tblkTitle.Text = sValue;
                        ChartGrid.Children.Add(tblkTitle);

                        // iEventStep now points at the first entry whose date differed, so that
                        // entry's text becomes the new sEventDate.
                        sEventDate = htGauriTithi[iEventStep].ToString();
                        sValue = "";

                        // Re-parsing dtStDates moves the events match to the next date. It also
                        // changes the reference date used by the ghati columns of the rows that
                        // follow.
                        dtStDates.StrToDtType(sEventDate);
                    }
                }
            }
            #endregion EachDay
            // Draws the vertical lines for the last block, from the row after the last heading (or
            // after the header) down to the final row. Column 23 is skipped here as well.
            for (int i1 = 1; i1 < iCols3Splitters; i1++)
            {
                if (i1 != 23)
                {
                    gs = new GridSplitter();
                    gs.Width = 1;
                    gs.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
                    gs.HorizontalAlignment = HorizontalAlignment.Left;
                    gs.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(gs, iRowToExtend);
                    Grid.SetColumn(gs, i1);
                    Grid.SetRowSpan(gs, iRow + 1 - iRowToExtend);
                    ChartGrid.Children.Add(gs);
                }
            }
        }

    }
}
