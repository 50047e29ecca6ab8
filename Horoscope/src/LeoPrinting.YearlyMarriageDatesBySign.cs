/*
 * Builds a two-page print layout that lists, for each of twelve signs, the days of year StartYear
 * that pass a set of Rasi tests. Signs 0 to 5 go into gridML on the first page and signs 6 to 11
 * into gridFemale on the second. BuildMuhurtaGrid first builds a comma-separated setting from
 * MaleSet's coordinates, the year's date range and the FromTime/ToTime limits stored in
 * MuhurthaAccess, and passes it to ParseInputSet. It then scans each date in dateTable through
 * muhurtaProcess and keeps, per day, the first and last Rasi[1] and Rasi[2] values and the time
 * each first changed; it also collects the distinct transit indexes for the year from
 * TransitMasterRec3_2000. Each sign row joins these results into two wrapped text cells of month
 * headings and days, some tagged with a change time and a from/upto label. The first page is
 * printed and counted before the second is started, and in preview mode reaching MaxPages ends the
 * method before the second page.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// lm, to, insp and bm feed only the outer margins: lm goes through GetTableLeft, insp
        /// through GetTableTop, and to and bm become the right and bottom margins of both outer
        /// grids. w and h are passed to ComputeScale and also size every grid as w*WidthScale by
        /// h*HeightScale. Nothing is returned; the result is the elements added to Page and the
        /// page counters advanced.
        /// </summary>
        private void BuildMuhurtaGrid(double lm, double to, double insp, double bm, double w, double h)
        {
            // These copies are kept so the second page's outer grid can be given the same margins
            // after the first page has been printed.
            double left = lm;
            double top = to;
            double fromspace = bm;
            // When IsDisabled is set, nothing is drawn, no page is started and the page counters
            // stay as they were.
            if (IsDisabled)
            {
                return;
            }
            // A fresh page is started and BaseOffset cleared before any element is built.
            // ComputeScale receives w and h before ScaleX and ScaleY are read for every width,
            // height and font size below.
            StartPage();
            BaseOffset = 0;
            ComputeScale(w, h);
            double tableleft = GetTableLeft(left);
            double tabletop = GetTableTop(insp);
            // ps is the smaller of ScaleX and ScaleY, so text shrinks with the tighter axis and
            // keeps its proportions; with ScaleX 1.2 and ScaleY 0.9, ps is 0.9.
            double ps = ScaleX;
            if (ScaleX > ScaleY)
                ps = ScaleY;

            // ChartType 0 and 11 share the English title layout, and every other chart type gets
            // the Hindi-font title and larger small and title-2 text. With BaseSize 10, Padding 0
            // and ps 0.9, SmallFontSize2 is (int)(12*0.9) = 10 here against (int)(10*0.9) = 9 in
            // the other branch; the int cast truncates rather than rounds.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 2 + Padding) * ps);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * ps);
                TitleFontSize2 = (int)((BaseSize + 2 + Padding) * ps);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * ps);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * ps);
                TitleFontSize = (int)((TitleBaseSize - 1 + Padding) * ps);
                TitleFontSize2 = (int)((LargeBaseSize - 1 + Padding) * ps);
                CellFontSize = (int)((ValueBaseSize + Padding) * ps);
            }
            // gridML holds the first page: two title rows, one header row and one row per sign 0
            // to 5. Its column widths of 285 and 355 units are scaled by ScaleX, while the grid
            // itself takes its width from w and WidthScale, so the columns and the grid are sized
            // separately.
            Grid gridML = new Grid();
            gridML.Width = w * WidthScale;
            gridML.Height = h * HeightScale;
            ColumnDefinition ColumnsML = new ColumnDefinition();
            ColumnsML.Width = new GridLength(285 * ScaleX);
            gridML.ColumnDefinitions.Add(ColumnsML);

            ColumnsML = new ColumnDefinition();
            ColumnsML.Width = new GridLength(355 * ScaleX);
            gridML.ColumnDefinitions.Add(ColumnsML);


            // gridFemale copies gridML column for column and carries signs 6 to 11 on the second
            // page; the two pages line up only while both grids keep the same widths.
            Grid gridFemale = new Grid();
            gridFemale.Width = w * WidthScale;
            gridFemale.Height = h * HeightScale;
            ColumnsML = new ColumnDefinition();
            ColumnsML.Width = new GridLength(285 * ScaleX);
            gridFemale.ColumnDefinitions.Add(ColumnsML);

            ColumnsML = new ColumnDefinition();
            ColumnsML.Width = new GridLength(355 * ScaleX);
            gridFemale.ColumnDefinitions.Add(ColumnsML);

            TextBlock text;

            // rowCtML and rowCtFlm hold the index of the last row added to each grid, so they
            // start at -1 and rise with every RowDefinition. After the two title rows both are 1,
            // and later placements use them as the current row.
            int rowCtML = -1;
            int rowCtFlm = -1;
            gridML.RowDefinitions.Add(new RowDefinition());
            rowCtML++;

            // The two title rows are 18 units high each and the header row added later is 16, all
            // scaled by ScaleY. The sign rows get no height, so as star rows they share whatever
            // space is left.
            gridML.RowDefinitions[0].Height = new GridLength(18 * ScaleY);

            gridML.RowDefinitions.Add(new RowDefinition());
            rowCtML++;

            gridML.RowDefinitions[1].Height = new GridLength(18 * ScaleY);


            gridFemale.RowDefinitions.Add(new RowDefinition());
            rowCtFlm++;

            gridFemale.RowDefinitions[0].Height = new GridLength(18 * ScaleY);

            gridFemale.RowDefinitions.Add(new RowDefinition());
            rowCtFlm++;

            gridFemale.RowDefinitions[1].Height = new GridLength(18 * ScaleY);

            // outergrid is the one-cell container placed on Page. It holds a Viewbox that scales
            // the bordered grid as a whole to fit its cell.
            Grid outergrid = new Grid();
            outergrid.RowDefinitions.Add(new RowDefinition());
            outergrid.ColumnDefinitions.Add(new ColumnDefinition());


            Viewbox viewbox = new Viewbox();

            // Thickness takes left, top, right, bottom, so tableleft and tabletop set the
            // position, while to (held in top) and bm (held in fromspace) become the right and
            // bottom margins.
            outergrid.Margin = new System.Windows.Thickness(tableleft, tabletop, top, fromspace);
            outergrid.Width = w * WidthScale;
            outergrid.Height = h * HeightScale;
            outergrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Uniform keeps the table's aspect ratio inside the Viewbox on the first page; the
            // second page uses Fill instead.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            var txtFont = Fonts.EnglishFont;
            // The search covers the whole calendar year StartYear, from 1 January to 31 December.
            // Convert.ToInt16 throws when StartYear cannot be turned into a 16-bit number.
            DateTime from = new DateTime(Convert.ToInt16(StartYear), 1, 1);

            DateTime to1 = new DateTime(Convert.ToInt16(StartYear), 12, 31);

            string strDateRange, strDate1;

            // The two dates are copied field by field into DallaRa.DtType so DateToStr can write
            // them, and they are joined as "from,to" for the setting string.
            DallaRa.DtType fromDay = new DallaRa.DtType();
            DallaRa.DtType toDay = new DallaRa.DtType();
            strDateRange = "";
            fromDay.Day = from.Day;
            fromDay.Month = from.Month;
            fromDay.Year = from.Year;
            toDay.Day = to1.Day;
            toDay.Month = to1.Month;
            toDay.Year = to1.Year;
            strDateRange = fromDay.DateToStr() + "," + toDay.DateToStr();

            string strvaluesetting;
            // strDate1 is the leading part of the setting: fixed fields, MaleSet's latitude,
            // longitude and zone in the muhurta text form, another fixed 0, then the date range.
            // It ends with a comma so the time limits can be appended directly.
            strDate1 = "0,20,1," + DallaRa.GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + DallaRa.GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + DallaRa.GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat() + ",0," + strDateRange + ",";

            // toTimes holds the allowed ToTime labels and fromTimes the allowed
            // FromTime labels. The position of a label in its list is the number written into the
            // setting string, so the order of the entries must not change.
            string[] toTimes = new string[26] { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8", "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR" };
            string[] fromTimes = new string[26] { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8"
                            , "SS-8","SS-7","SS-6","SS-5","SS-4","SS-3","SS-2","SS-1","SS","SS+1","SS+2","SS+3","SS+4","SS+5"
                            ,"SS+6","SS+7","SS+8"};

            // Only the first row of the MuhurthaAccess result is read. An empty result makes
            // dt.Rows[0] throw, and a FromTime or ToTime label that is not in its list leaves f or
            // t at 0.
            DataTable dt=DallaRa.DBModule.GetDataTable("Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=20 and SubIndex=1", "LeoMaster", true);
            byte f = 0, t = 0;

            // Each label becomes its list position through a linear search that stops at the first
            // match. FromTime "SR+2" gives f = 2 and ToTime "SS" gives t = 8; positions run from 0
            // to 25, so they fit in a byte.
            for (int k = 0; k < fromTimes.Length; k++)
                if (dt.Rows[0]["FromTime"].ToString() == fromTimes[k]) { f = (byte)k; break; }
            for(int k=0;k<toTimes.Length;k++)
                if (dt.Rows[0]["ToTime"].ToString() == toTimes[k]) { t =(byte) k; break; }

            // The full setting is strDate1 followed by f, t, a run of fixed fields and
            // MaleSet.City between "##" markers. With f 2 and t 8 the tail reads
            // "2,8,-1,-1,0,-1,-1,1,0,0,Ind.##" + City + "##S".
            strvaluesetting = strDate1 + f + "," + t + ",-1,-1,0,-1,-1,1,0,0,Ind.##" + DallaRa.GlobalFunction.MaleSet.City + "##S";

            // ParseInputSet receives the finished setting before dateTable and muhurtaProcess are
            // read in the date loop further down.
            ParseInputSet(strvaluesetting);

            // dt is reused here: it receives the sub-categories for ChartType and CategoryIndex,
            // and the rows whose SubIndex equals the field subIndex are picked into dr.
            dt = new DataTable();
            DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref dt, (byte) CategoryIndex);
            DataRow[] dr= dt.Select("SubIndex="  + subIndex);
            string f0 = "";
            // The title is built here for gridML and again below for gridFemale, so each printed
            // page has its own heading. In this Hindi-font branch the TextBlock starts at row
            // rowCtML - 1, which is row 0, and spans both title rows. It asks for three columns,
            // and WPF limits the span to the two columns the grid has.
            if (ChartType != 0 && ChartType != 11)
            {
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(text, rowCtML - 1);
                Grid.SetRowSpan(text, 2);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 3);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.FontWeight = FontWeights.Bold;
                // The heading is made of separate Runs because its parts need different fonts:
                // Hindi-font pieces at TitleFontSize in bold, and the year in txtFont at 4 units
                // smaller.
                run.Text = "fookg eqgwrZ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize - 4;
                run.FontFamily = txtFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = " - " + StartDate.Year + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = "¼f=cy 'kqf) d¨\"Bd½&";
                text.Inlines.Add(run);

                // Delhi and Ujjain are matched by exact, case-sensitive comparison and shown as
                // fixed Hindi-font text. Any other city, including one spelled with different
                // case, is printed as stored in txtFont at the smaller size.
                if (DallaRa.GlobalFunction.MaleSet.City == "Delhi")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "fnYyh";
                    text.Inlines.Add(run);
                }
                else if (DallaRa.GlobalFunction.MaleSet.City == "Ujjain")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "mTtSu";
                    text.Inlines.Add(run);
                }
                else
                {
                    run = new Run();
                    run.FontSize = TitleFontSize - 4;
                    run.FontFamily = txtFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.Text = DallaRa.GlobalFunction.MaleSet.City;
                    run.FontWeight = FontWeights.Bold;
                    text.Inlines.Add(run);
                }
                gridML.Children.Add(text);
            }
            else
            {
                // In the English branch (ChartType 0 or 11), the whole title is one plain string
                // placed only in row rowCtML, which is row 1. Row 0 stays empty above it instead
                // of being spanned.
                text = new TextBlock();
                text.FontSize = TitleFontSize;
                text.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                text.FontFamily = txtFont;
                text.FontWeight = FontWeights.Bold;
                Grid.SetRow(text, rowCtML);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 3);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = "Marriage Muhurat - " + StartDate.Year + " (Tribal Shuddhi Table)- " + DallaRa.GlobalFunction.MaleSet.City;
                gridML.Children.Add(text);
            }

            // The same heading is built for gridFemale and placed with rowCtFlm, which equals
            // rowCtML at this point, so both pages put their title in the same rows.
            if (ChartType != 0 && ChartType != 11)
            {
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(text, rowCtFlm - 1);
                Grid.SetRowSpan(text, 2);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 3);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.FontWeight = FontWeights.Bold;
                run.Text = "fookg eqgwrZ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize - 4;
                run.FontFamily = txtFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = " - " + StartDate.Year + " ";
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = "¼f=cy 'kqf) d¨\"Bd½&";
                text.Inlines.Add(run);
                if (DallaRa.GlobalFunction.MaleSet.City == "Delhi")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "fnYyh";
                    text.Inlines.Add(run);
                }
                else if (DallaRa.GlobalFunction.MaleSet.City == "Ujjain")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "mTtSu";
                    text.Inlines.Add(run);
                }
                else
                {
                    run = new Run();
                    run.FontSize = TitleFontSize - 4;
                    run.FontFamily = txtFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.Text = DallaRa.GlobalFunction.MaleSet.City;
                    run.FontWeight = FontWeights.Bold;
                    text.Inlines.Add(run);
                }
                gridFemale.Children.Add(text);
            }
            else
            {
                text = new TextBlock();
                text.FontSize = TitleFontSize;
                text.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                text.FontFamily = txtFont;
                text.FontWeight = FontWeights.Bold;
                Grid.SetRow(text, rowCtFlm);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 3);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = "Marriage Muhurat - " + StartDate.Year + " (Tribal Shuddhi Table)- " + DallaRa.GlobalFunction.MaleSet.City;
                gridFemale.Children.Add(text);

            }


            // Row 2 holds the two column headers. Its index is written as a literal, and it
            // matches rowCtML and rowCtFlm only because exactly two rows were added before it.
            gridML.RowDefinitions.Add(new RowDefinition());
            rowCtML++;
            gridML.RowDefinitions[2].Height = new GridLength(16 * ScaleY);

            gridFemale.RowDefinitions.Add(new RowDefinition());
            rowCtFlm++;
            gridFemale.RowDefinitions[2].Height = new GridLength(16 * ScaleY);
            // Latitudes takes the first two segments that ExpandTemplateSegments produces from the
            // PrnMuhurtaNative resource, with one call per segment. A result with fewer than two
            // segments throws here.
            Latitudes = new string[2]
            {
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaNative"), ref LanguageResources)[0],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaNative"), ref LanguageResources)[1]
            };

            string stext = "";
            // Header i goes into column i of row 2 in each grid, so both pages show the same two
            // headings over their columns.
            for (byte i = 0; i < Latitudes.Length; i++)
            {
                text = new TextBlock();
                text.FontSize = TitleFontSize2;
                text.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                text.FontFamily = Fonts.HindiFont;
                text.FontWeight = System.Windows.FontWeights.Bold;
                Grid.SetRow(text, rowCtML);
                Grid.SetColumn(text, i);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = Latitudes[i];
                gridML.Children.Add(text);

            }

            for (byte i = 0; i < Latitudes.Length; i++)
            {
                text = new TextBlock();
                text.FontSize = TitleFontSize2;
                text.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                text.FontFamily = Fonts.HindiFont;
                text.FontWeight = System.Windows.FontWeights.Bold;
                Grid.SetRow(text, rowCtFlm);
                Grid.SetColumn(text, i);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = Latitudes[i];
                gridFemale.Children.Add(text);
            }
            f0 = "";
            // dt2 is reused to parse each result date. mpre and fmpre serve as loop counters,
            // first for the sign rows and transit matches and later for the border loops.
            DallaRa.DtType dt2 = new DallaRa.DtType();
            int mpre = 0, fmpre = 0;
            #region NMT Result
            // dt is replaced again, now with one row per date that had at least one slot with a
            // timeBuffer value of 0. RasiS1/RasiS2 hold the day's first and last Rasi[1] with
            // TimeS, and RasiM1/RasiM2 hold the first and last Rasi[2] with TimeM. Both sign loops
            // take their dates from this table.
            dt = new DataTable();
            DataColumnCollection cols = dt.Columns;
            cols.AddRange(new[]{
                new DataColumn("Date", typeof(string)),
                new DataColumn("RasiS1", typeof(int)),
                 new DataColumn("RasiS2", typeof(int)),
                     new DataColumn("TimeS", typeof(string)),
                    new DataColumn("RasiM1", typeof(int)),
                     new DataColumn("RasiM2", typeof(int)),
                     new DataColumn("TimeM", typeof(string))
                });
            bool yes;
            int msms = -1, msme = -1, mppms = -1, mppme = -1;
            string customStr="", customStre= "";
            // culpritTime is one TmType shared by every conversion of a record's ToTime into text.
            DallaRa.TmType culpritTime = new DallaRa.TmType();
            // Every per-day value is reset at the top of the loop, so nothing carries over from
            // one date to the next. CallFillTime is called for each date in turn with
            // currentDateIndex; it returns timeTable and fills timeBuffer and timeIndexes through
            // its out parameters.
            for (int i = 0; i < dateTable.Rows.Count; i++)
            {
                yes = false;
                msms = -1;
                msme = -1;
                mppms = -1;
                mppme = -1;
                customStr = "";
                customStre = "";
                bestTimeIndex = 0;
                currentDateIndex = i;
                timeTable = muhurtaProcess.CallFillTime(currentDateIndex, out timeBuffer, out timeIndexes);
                // The loop runs to timeIndexes.Length but tests timeBuffer[j]. Only slots whose
                // value is 0 are used; for each, SetRecForMuArr with 7, the date and j gives
                // recordResult, an index into muhurtaProcess.Alf.
                for (int j = 0; j < timeIndexes.Length; j++)
                {
                    if (timeBuffer[j] == 0)
                    {
                        recordResult = muhurtaProcess.SetRecForMuArr((byte)7, currentDateIndex, j);
                        // msms keeps Rasi[1] of the first slot that qualifies, and msme follows
                        // the latest one, so after the loop the pair holds the day's first and
                        // last values. The starting -1 means that no slot has been seen yet.
                        if (msms < 0)
                        {
                            msms = muhurtaProcess.Alf[recordResult].MuArr.Rasi[1];
                            msme = muhurtaProcess.Alf[recordResult].MuArr.Rasi[1];

                        }
                        else
                        {
                            msme = muhurtaProcess.Alf[recordResult].MuArr.Rasi[1];
                            // Only the first change is timed, because customStr is filled once.
                            // The walk goes back from the current record while Rasi[1] still
                            // equals the new value and stops on the last record with another
                            // value, whose ToTime is taken. Example: records 40 to 42 hold 3 and
                            // record 43 holds 4; at 43 the walk steps to 42, and record 42's
                            // ToTime becomes customStr.
                            if (msms != msme)
                            {
                                // If the value later returns to the first one, msme ends equal to
                                // msms, so RasiS1 and RasiS2 come out equal while TimeS still
                                // holds the first change time.
                                if (customStr == "")
                                {
                                    bestTimeIndex = recordResult;
                                    while (muhurtaProcess.Alf[bestTimeIndex].MuArr.Rasi[1] == msme)
                                        bestTimeIndex = bestTimeIndex - 1;
                                    culpritTime.NumToTmType(muhurtaProcess.Alf[bestTimeIndex].ToTime);
                                    customStr = culpritTime.TimeToStr();

                                }
                            }
                        }
                        // The same first/last tracking and walk-back are applied to Rasi[2],
                        // giving mppms, mppme and customStre for the RasiM columns.
                        if (mppms < 0)
                        {
                            mppms = muhurtaProcess.Alf[recordResult].MuArr.Rasi[2];

                            mppme = muhurtaProcess.Alf[recordResult].MuArr.Rasi[2];

                        }
                        else
                        {
                            mppme = muhurtaProcess.Alf[recordResult].MuArr.Rasi[2];

                            if (mppms != mppme)
                            {
                                if (customStre == "")
                                {
                                    bestTimeIndex = recordResult;
                                    while (muhurtaProcess.Alf[bestTimeIndex].MuArr.Rasi[2] == mppme)
                                        bestTimeIndex = bestTimeIndex - 1;
                                    culpritTime.NumToTmType(muhurtaProcess.Alf[bestTimeIndex].ToTime);
                                    customStre = culpritTime.TimeToStr();

                                }
                            }
                        }
                        // yes records that at least one slot passed the timeBuffer test; dates
                        // with none produce no row.
                        yes = true;
                    }

                }

                if (yes)
                {

                    // The date text comes from column 0 of dateTable and is parsed back later with
                    // StrToDtType to find the month and day.
                    DataRow srec = dt.NewRow();

                    srec["Date"] = dateTable.Rows[i][0].ToString();
                    srec["RasiS1"] = msms;
                    srec["RasiS2"] = msme;
                    srec["TimeS"] = customStr;
                    srec["RasiM1"] = mppms;
                    srec["RasiM2"] = mppme;
                    srec["TimeM"] = customStre;

                    dt.Rows.Add(srec);
                }
            }
            #endregion
            new CalculationHelpers();
            #region Transit
            DallaRa.DtType dtsmt1 = new DallaRa.DtType();
            // Each of the twelve entries of tpox is a comma-separated list of 1-based positions
            // into SignNames3. The list is printed inside the first bracket of the row for the
            // sign with the same index.
            string[] tpox = new string[12] { "3,8", "3,4,7,11", "4,8,12", "11", "7,12", "3,7,8,11", "4,8,12", "3", "4,11", "3,7,11,12", "4,8,12", "7" };
            string querysmt = "";
            double jdate11fsmt = 0, jdate11tsmt = 0;
            dtsmt1 = new DallaRa.DtType();
            dtsmt1.Day = from.Day;
            dtsmt1.Month = from.Month;
            dtsmt1.Year = from.Year;
            // Both year boundaries come from passing noon of the first and last day to
            // Astronomy.Days and that result to Astronomy.SunRise. The results are compared
            // directly with the Date column of the transit table.
            DallaRa.TmType t1314t = new DallaRa.TmType();
            t1314t.Hour = 12;
            t1314t.Minute = 00;
            t1314t.Second = 00;
            jdate11fsmt = Astronomy.SunRise(Astronomy.Days(dtsmt1, t1314t));
            dtsmt1 = new DallaRa.DtType();
            dtsmt1.Day = to1.Day;
            dtsmt1.Month = to1.Month;
            dtsmt1.Year = to1.Year;
            jdate11tsmt = Astronomy.SunRise(Astronomy.Days(dtsmt1, t1314t));
            // The end bound is pushed out to the first transit record after the last sunrise, plus
            // 1e-9, so the inclusive "<=" below still takes that record. Numbers are written with
            // InvariantCulture so the query always uses a "." decimal point, whatever the locale.
            // If no later record exists, dtsmt2 is empty and Rows[0] throws.
            querysmt = "Select * from TransitMasterRec3_2000  where Date>" + jdate11tsmt.ToString(CultureInfo.InvariantCulture) + " Order By Sno limit (1)";
            DataTable dtsmt2 = DallaRa.DBModule.GetDataTable(querysmt, "LeoMaster", true);
            jdate11tsmt = Convert.ToDouble(dtsmt2.Rows[0]["Date"]) + 0.000000001;
            querysmt = "Select * from TransitMasterRec3_2000  where Date>=" + jdate11fsmt.ToString(CultureInfo.InvariantCulture) + "  and Date<=" + jdate11tsmt.ToString(CultureInfo.InvariantCulture) + " Order By Sno";

            // Rows come back in Sno order, and only the third comma-separated field of each Value
            // is used.
            DataTable tableresultsmt = DallaRa.DBModule.GetDataTable(querysmt, "LeoMaster", true);
            string[] val1smt = null;
            ArrayList abc = new ArrayList();
            if (tableresultsmt.Rows.Count > 0)
                for (int i = 0; i < tableresultsmt.Rows.Count; i++)
                {
                    val1smt = tableresultsmt.Rows[i]["Value"].ToString().Split(',');
                    dtsmt1.NumToDateType(Convert.ToDouble(tableresultsmt.Rows[i]["date"]));
                    t1314t.NumToTimeType(Convert.ToDouble(tableresultsmt.Rows[i]["date"]));

                    // The field is reduced modulo 36 and divided by 3, which gives 0 to 11: 40 %
                    // 36 = 4 and 4 / 3 = 1 in integer division. Convert.ToByte throws on text that
                    // is not a number from 0 to 255, and a Value with fewer than three fields
                    // throws on the index.
                    byte tra1 = (byte)(Convert.ToByte(val1smt[2]) % 36);
                    int tran1 = (byte)(tra1 / 3);

                    // abc keeps each index once, in the order first met. The ints are boxed, and
                    // Contains compares boxed ints by value, so a repeat is found.
                    if (abc.Contains(tran1) == false)
                        abc.Add(tran1);

                }
            #endregion
            // These two blocks are replaced at the top of each sign pass; only the ones built
            // inside the loops are shown.
            TextBlock text1 = new TextBlock();
            text1.TextWrapping = TextWrapping.Wrap;
            text1.TextAlignment = TextAlignment.Justify;
            TextBlock text2 = new TextBlock();
            text2.TextWrapping = TextWrapping.Wrap;
            text2.TextAlignment = TextAlignment.Justify;
            // fromText and uptoText label the change time printed after a day. Only ChartType 0
            // gets the English words here, while the title treats ChartType 11 like 0, so type 11
            // pairs the English title with the Hindi-font labels.
            string fromText = "ckn";
            string uptoText = "rd";
            if (ChartType == 0)
            {
                fromText = "From";
                uptoText = "Upto";
            }
            else
            {
                fromText = "ckn";
                uptoText = "rd";
            }
            // Signs 0 to 5 fill gridML with one new row each, rows 3 to 8. msms and msme are
            // reused as the last month written in column 0 and column 1. They are reset to 0,
            // which no month number equals, so each cell opens with a month heading.
            for (mpre = 0; mpre < 6; mpre++)
            {
                msms = 0;
                msme = 0;

                gridML.RowDefinitions.Add(new RowDefinition());
                rowCtML++;
                // text1 is the column 0 cell and text2 the column 1 cell. Both are new for each
                // sign and are placed in the grid only after all their days have been appended.
                text1 = new TextBlock();
                text2 = new TextBlock();
                text1.TextWrapping = TextWrapping.Wrap;
                text1.TextAlignment = TextAlignment.Justify;
                text2.TextWrapping = TextWrapping.Wrap;
                text2.TextAlignment = TextAlignment.Justify;

                Run run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.FontWeight = FontWeights.Bold;
                run.Text = SignNames[mpre];
                text1.Inlines.Add(run);



                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = txtFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = ":- ";
                text1.Inlines.Add(run);


                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.BracketFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = "(";
                text1.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.HindiFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                // Column 0's bracket shows PlanetNames[1] with HouseLabel, followed by the
                // SignNames3 entries chosen by tpox. With mpre 1, "3,4,7,11" prints SignNames3[2],
                // [3], [6] and [10], with commas between them and none after the last.
                run.Text = PlanetNames[1] + HouseLabel + " ";
                text1.Inlines.Add(run);
                string[] strar1 = tpox[mpre].Split(',');

                for (int mpr = 0; mpr < strar1.Length; mpr++)
                {
                    run = new Run();
                    run.FontSize = SmallFontSize2;
                    run.FontFamily = Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                    run.FontWeight = FontWeights.Bold;

                    run.Text = SignNames3[Convert.ToInt32(strar1[mpr]) - 1];
                    text1.Inlines.Add(run);
                    if (mpr < strar1.Length - 1)
                    {
                        run = new Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = txtFont;
                        run.FontWeight = FontWeights.Bold;
                        run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                        run.Text = ", ";
                        text1.Inlines.Add(run);
                    }
                }


                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.BracketFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = ") ";
                text1.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.FontWeight = FontWeights.Bold;
                run.Text = SignNames[mpre];
                text2.Inlines.Add(run);



                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = txtFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = ":- ";
                text2.Inlines.Add(run);


                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.BracketFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = "(";
                text2.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.HindiFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                // Column 1's bracket shows PlanetNames[5] with HouseLabel, then stext. stext is
                // two Separators unless an index in abc matches the rule for this sign.
                run.Text = PlanetNames[5] + HouseLabel + " ";
                text2.Inlines.Add(run);

                stext = Separator + Separator;

                // The switches match signs 2, 6 and 10 against indexes 1, 5 and 9, and signs 3, 7
                // and 11 against 2, 6 and 10; in this loop only signs 2 and 3 can match. When
                // several indexes match, the latest in abc's order wins: mpre 2 with abc {4, 9, 1}
                // ends with SignNames[1].
                for (fmpre = 0; fmpre < abc.Count; fmpre++)
                {
                    switch (mpre)
                    {
                        case 2:
                            if (Convert.ToInt32(abc[fmpre]) == 1 || Convert.ToInt32(abc[fmpre]) == 5 || Convert.ToInt32(abc[fmpre]) == 9)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;
                        case 6:
                            if (Convert.ToInt32(abc[fmpre]) == 1 || Convert.ToInt32(abc[fmpre]) == 5 || Convert.ToInt32(abc[fmpre]) == 9)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;
                        case 10:
                            if (Convert.ToInt32(abc[fmpre]) == 1 || Convert.ToInt32(abc[fmpre]) == 5 || Convert.ToInt32(abc[fmpre]) == 9)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;

                    }


                    switch (mpre)
                    {
                        case 3:
                            if (Convert.ToInt32(abc[fmpre]) == 2 || Convert.ToInt32(abc[fmpre]) == 6 || Convert.ToInt32(abc[fmpre]) == 10)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;
                        case 7:
                            if (Convert.ToInt32(abc[fmpre]) == 2 || Convert.ToInt32(abc[fmpre]) == 6 || Convert.ToInt32(abc[fmpre]) == 10)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;
                        case 11:
                            if (Convert.ToInt32(abc[fmpre]) == 2 || Convert.ToInt32(abc[fmpre]) == 6 || Convert.ToInt32(abc[fmpre]) == 10)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;
                    }
                }
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.FontWeight = FontWeights.Bold;
                run.Text = stext;
                text2.Inlines.Add(run);
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.BracketFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = ") ";
                text2.Inlines.Add(run);
                // Every result row is tested separately for each column, so a day can appear in
                // one column, both or neither.
                for (int rowIdx = 0; rowIdx < dt.Rows.Count; rowIdx++)
                {
                    customStr = "";
                    // Column 0 takes a day unless RasiM is steady (RasiM1 equals RasiM2) at place
                    // 3 or 7 from the sign. The place is the remainder of RasiM1 - mpre by 12 from
                    // FloorRemainderFloat. With mpre 2 and RasiM1 = RasiM2 = 5 the place is 3, so
                    // the day is left out. A RasiM that changes during the day always passes this
                    // test.
                    if (((Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"])) || (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) != 3f &&
                       CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) != 7f)))
                    {
                        // The day also needs RasiS not to be steady at place 3, 7 or 11 from the
                        // sign; this is one more place than the RasiM test excludes.
                        if (((Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"])) || (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) != 3f &&
                       CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) != 7f &&
                        CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) != 11f)))
                        {
                            // When a value changes during the day, a first value on an excluded
                            // place labels the day "from", and a last value on one labels it
                            // "upto", each with that value's change time. A RasiS "from"
                            // overwrites any RasiM label, while either "upto" is used only if
                            // nothing is set yet. With mpre 0, RasiM 3 changing to 4 and RasiS
                            // steady at 1, the day gets fromText with TimeM.
                            if ((Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"])))
                                if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) == 7f)
                                {
                                    customStr = fromText;
                                    customStre = dt.Rows[rowIdx]["TimeM"].ToString();
                                }
                            if ((Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"])))
                                if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"]) - mpre, 12f) == 7f)
                                {
                                    if (customStr == "")
                                    {
                                        customStr = uptoText;
                                        customStre = dt.Rows[rowIdx]["TimeM"].ToString();

                                    }
                                }
                            if ((Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"])))
                                if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) == 7f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) == 11f)
                                {
                                    customStr = fromText;
                                    customStre = dt.Rows[rowIdx]["TimeS"].ToString();
                                }
                            if ((Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"])))
                                if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"]) - mpre, 12f) == 7f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"]) - mpre, 12f) == 11f)
                                {
                                    if (customStr == "")
                                    {
                                        customStr = uptoText;
                                        customStre = dt.Rows[rowIdx]["TimeS"].ToString();

                                    }
                                }


                            // The date string is parsed into dt2. When its month differs from
                            // msms, MonthNames[month - 1] and a dash are written before the day,
                            // so days group under their month as long as the rows are in date
                            // order.
                            f0 = dt.Rows[rowIdx][0].ToString();


                            dt2.StrToDtType(f0);
                            if (dt2.Month != msms)
                            {
                                msms = dt2.Month;
                                run = new Run();
                                run.FontSize = SmallFontSize2;
                                run.FontFamily = Fonts.HindiFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = MonthNames[msms-1];
                                text1.Inlines.Add(run);
                                run = new Run();
                                run.FontSize = CellFontSize;
                                run.FontFamily = txtFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = "-";
                                text1.Inlines.Add(run);
                            }
                            // A day without a label prints as "day, ". A labelled one prints as
                            // "day(" + customStre + " " followed by the label in the Hindi font
                            // and "), ".
                            if (customStr == "")
                            {
                                run = new Run();
                                run.FontSize = CellFontSize;
                                run.FontFamily = txtFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = dt2.Day + ", ";
                                text1.Inlines.Add(run);
                            }
                            else
                            {


                                run = new Run();
                                run.FontSize = CellFontSize;
                                run.FontFamily = txtFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = dt2.Day.ToString() + "(" + customStre + " ";
                                text1.Inlines.Add(run);
                                run = new Run();
                                run.FontSize = SmallFontSize2;
                                run.FontFamily = Fonts.HindiFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = customStr;
                                text1.Inlines.Add(run);
                                run = new Run();
                                run.FontSize = CellFontSize;
                                run.FontFamily = txtFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = "), ";
                                text1.Inlines.Add(run);
                            }
                        }
                    }
                    // Column 1 repeats only the RasiM test and the RasiM labels with places 3 and
                    // 7, so RasiS has no effect here. customStr is cleared first so a label from
                    // column 0 is not carried into this column.
                    customStr = "";
                    if (((Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"])) || (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) != 3f &&
                     CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) != 7f)))
                    {
                        if ((Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"])))
                            if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) == 7f)
                            {
                                customStr = fromText;
                                customStre = dt.Rows[rowIdx]["TimeM"].ToString();
                            }
                        if ((Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"])))
                            if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"]) - mpre, 12f) == 7f)
                            {
                                if (customStr == "")
                                {
                                    customStr = uptoText;
                                    customStre = dt.Rows[rowIdx]["TimeM"].ToString();

                                }
                            }

                        f0 = dt.Rows[rowIdx][0].ToString();
                        dt2.StrToDtType(f0);
                        // msme tracks the last month written into text2, separately from text1's
                        // msms, because the two cells can list different days.
                        if (dt2.Month != msme)
                        {
                            msme = dt2.Month;
                            run = new Run();
                            run.FontSize = SmallFontSize2;
                            run.FontFamily = Fonts.HindiFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = MonthNames[msme-1];
                            text2.Inlines.Add(run);
                            run = new Run();
                            run.FontSize = CellFontSize;
                            run.FontFamily = txtFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = "-";
                            text2.Inlines.Add(run);
                        }
                        if (customStr == "")
                        {
                            run = new Run();
                            run.FontSize = CellFontSize;
                            run.FontFamily = txtFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = dt2.Day + ", ";
                            text2.Inlines.Add(run);
                        }
                        else
                        {
                            run = new Run();
                            run.FontSize = CellFontSize;
                            run.FontFamily = txtFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = dt2.Day.ToString() + "(" + customStre + " ";
                            text2.Inlines.Add(run);
                            run = new Run();
                            run.FontSize = SmallFontSize2;
                            run.FontFamily = Fonts.HindiFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = customStr;
                            text2.Inlines.Add(run);
                            run = new Run();
                            run.FontSize = CellFontSize;
                            run.FontFamily = txtFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = "), ";
                            text2.Inlines.Add(run);
                        }


                    }

                }




                // Signs 0 to 4 are placed inside the loop, and the last sign's cells are placed
                // after it in the same way, so each of the six rows ends up filled. Each cell goes
                // into an outer TextBlock as an inline element, with a 2-unit margin on each side.
                if (mpre < 5)
                {


                    text = new TextBlock();
                    text.TextWrapping = TextWrapping.Wrap;
                    text.TextAlignment = TextAlignment.Justify;
                    Grid.SetRow(text, rowCtML);
                    Grid.SetColumn(text, 0);
                    text.Margin = new Thickness(2, 0, 2, 0);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    text.Inlines.Add(text1);
                    gridML.Children.Add(text);
                    text = new TextBlock();
                    text.TextWrapping = TextWrapping.Wrap;
                    text.TextAlignment = TextAlignment.Justify;
                    Grid.SetRow(text, rowCtML);
                    Grid.SetColumn(text, 1);
                    text.Margin = new Thickness(2, 0, 2, 0);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    text.Inlines.Add(text2);
                    gridML.Children.Add(text);

                }



            }
            // These lines place sign 5's cells, left in text1 and text2 by the last pass, into row
            // rowCtML, which is row 8 at this point.
            text = new TextBlock();
            text.TextWrapping = TextWrapping.Wrap;
            text.TextAlignment = TextAlignment.Justify;
            Grid.SetRow(text, rowCtML);
            Grid.SetColumn(text, 0);
            text.Margin = new Thickness(2, 0, 2, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            text.Inlines.Add(text1);
            gridML.Children.Add(text);
            text = new TextBlock();
            text.TextWrapping = TextWrapping.Wrap;
            text.TextAlignment = TextAlignment.Justify;
            Grid.SetRow(text, rowCtML);
            Grid.SetColumn(text, 1);
            text.Margin = new Thickness(2, 0, 2, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            text.Inlines.Add(text2);
            gridML.Children.Add(text);

            // Signs 6 to 11 fill gridFemale the same way, in rows 3 to 8. Here the transit
            // switches can match only signs 6, 7, 10 and 11.
            for (mpre = 6; mpre < 12; mpre++)
            {
                msms = 0;
                msme = 0;
                gridFemale.RowDefinitions.Add(new RowDefinition());
                rowCtFlm++;
                text1 = new TextBlock();
                text2 = new TextBlock();
                text1.TextWrapping = TextWrapping.Wrap;
                text1.TextAlignment = TextAlignment.Justify;
                text2.TextWrapping = TextWrapping.Wrap;
                text2.TextAlignment = TextAlignment.Justify;

                Run run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.FontWeight = FontWeights.Bold;
                run.Text = SignNames[mpre];
                text1.Inlines.Add(run);



                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = txtFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = ":- ";
                text1.Inlines.Add(run);


                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.BracketFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = "(";
                text1.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.HindiFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = PlanetNames[1] + HouseLabel + " ";
                text1.Inlines.Add(run);
                // tpox now supplies entries 6 to 11: with mpre 9, "3,7,11,12" prints
                // SignNames3[2], [6], [10] and [11].
                string[] strar1 = tpox[mpre].Split(',');

                for (int mpr = 0; mpr < strar1.Length; mpr++)
                {
                    run = new Run();
                    run.FontSize = SmallFontSize2;
                    run.FontFamily = Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                    run.FontWeight = FontWeights.Bold;

                    run.Text = SignNames3[Convert.ToInt32(strar1[mpr]) - 1];
                    text1.Inlines.Add(run);
                    if (mpr < strar1.Length - 1)
                    {
                        run = new Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = txtFont;
                        run.FontWeight = FontWeights.Bold;
                        run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                        run.Text = ", ";
                        text1.Inlines.Add(run);
                    }
                }

                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.BracketFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = ") ";
                text1.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.FontWeight = FontWeights.Bold;
                run.Text = SignNames[mpre];
                text2.Inlines.Add(run);

                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = txtFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = ":- ";
                text2.Inlines.Add(run);


                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.BracketFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = "(";
                text2.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.HindiFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = PlanetNames[5] + HouseLabel + " ";
                text2.Inlines.Add(run);

                stext = Separator + Separator;
                // With mpre 10 and abc {5, 2}, stext ends as SignNames[5], since 2 is not among 1,
                // 5 and 9.
                for (fmpre = 0; fmpre < abc.Count; fmpre++)
                {
                    switch (mpre)
                    {
                        case 2:
                            if (Convert.ToInt32(abc[fmpre]) == 1 || Convert.ToInt32(abc[fmpre]) == 5 || Convert.ToInt32(abc[fmpre]) == 9)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;
                        case 6:
                            if (Convert.ToInt32(abc[fmpre]) == 1 || Convert.ToInt32(abc[fmpre]) == 5 || Convert.ToInt32(abc[fmpre]) == 9)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;
                        case 10:
                            if (Convert.ToInt32(abc[fmpre]) == 1 || Convert.ToInt32(abc[fmpre]) == 5 || Convert.ToInt32(abc[fmpre]) == 9)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;

                    }


                    switch (mpre)
                    {
                        case 3:
                            if (Convert.ToInt32(abc[fmpre]) == 2 || Convert.ToInt32(abc[fmpre]) == 6 || Convert.ToInt32(abc[fmpre]) == 10)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;
                        case 7:
                            if (Convert.ToInt32(abc[fmpre]) == 2 || Convert.ToInt32(abc[fmpre]) == 6 || Convert.ToInt32(abc[fmpre]) == 10)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;
                        case 11:
                            if (Convert.ToInt32(abc[fmpre]) == 2 || Convert.ToInt32(abc[fmpre]) == 6 || Convert.ToInt32(abc[fmpre]) == 10)
                                stext = SignNames[Convert.ToInt32(abc[fmpre])];
                            break;
                    }
                }
                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.FontWeight = FontWeights.Bold;
                run.Text = stext;
                text2.Inlines.Add(run);
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.BracketFont;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                run.Text = ") ";
                text2.Inlines.Add(run);
                // The per-day tests and labels are the same as for gridML, now measured from signs
                // 6 to 11. With mpre 8 and RasiM steady at 11, the place is 3 and the day is left
                // out of both columns.
                for (int rowIdx = 0; rowIdx < dt.Rows.Count; rowIdx++)
                {
                    customStr = "";
                    if (((Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"])) || (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) != 3f &&
                       CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) != 7f)))
                    {
                        if (((Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"])) || (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) != 3f &&
                       CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) != 7f && CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) != 11f)))
                        {
                            if ((Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"])))
                                if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) == 7f)
                                {
                                    customStr = fromText;
                                    customStre = dt.Rows[rowIdx]["TimeM"].ToString();
                                }
                            if ((Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"])))
                                if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"]) - mpre, 12f) == 7f)
                                {
                                    if (customStr == "")
                                    {
                                        customStr = uptoText;
                                        customStre = dt.Rows[rowIdx]["TimeM"].ToString();
                                    }
                                }
                            if ((Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"])))
                                if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) == 7f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) - mpre, 12f) == 11f)
                                {
                                    customStr = fromText;
                                    customStre = dt.Rows[rowIdx]["TimeS"].ToString();
                                }
                            if ((Convert.ToInt32(dt.Rows[rowIdx]["RasiS1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"])))
                                if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"]) - mpre, 12f) == 7f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiS2"]) - mpre, 12f) == 11f)
                                {
                                    if (customStr == "")
                                    {
                                        customStr = uptoText;
                                        customStre = dt.Rows[rowIdx]["TimeS"].ToString();

                                    }
                                }


                            f0 = dt.Rows[rowIdx][0].ToString();


                            dt2.StrToDtType(f0);
                            if (dt2.Month != msms)
                            {
                                msms = dt2.Month;
                                run = new Run();
                                run.FontSize = SmallFontSize2;
                                run.FontFamily = Fonts.HindiFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = MonthNames[msms-1];
                                text1.Inlines.Add(run);
                                run = new Run();
                                run.FontSize = CellFontSize;
                                run.FontFamily = txtFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = "-";
                                text1.Inlines.Add(run);
                            }
                            if (customStr == "")
                            {
                                run = new Run();
                                run.FontSize = CellFontSize;
                                run.FontFamily = txtFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = dt2.Day + ", ";
                                text1.Inlines.Add(run);
                            }
                            else
                            {


                                run = new Run();
                                run.FontSize = CellFontSize;
                                run.FontFamily = txtFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = dt2.Day.ToString() + "(" + customStre + " ";
                                text1.Inlines.Add(run);
                                run = new Run();
                                run.FontSize = SmallFontSize2;
                                run.FontFamily = Fonts.HindiFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = customStr;
                                text1.Inlines.Add(run);
                                run = new Run();
                                run.FontSize = CellFontSize;
                                run.FontFamily = txtFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                                run.Text = "), ";
                                text1.Inlines.Add(run);
                            }
                        }
                    }
                    // Column 1 of the second page again tests only RasiM.
                    customStr="";
                    if (((Convert.ToInt32 (dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"]) )|| (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) != 3f &&
                     CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) != 7f)))
                    {

                        if (( Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"])))
                            if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) - mpre, 12f) == 7f)
                            {
                                customStr = fromText;
                                customStre = dt.Rows[rowIdx]["TimeM"].ToString();
                            }
                        if ((Convert.ToInt32(dt.Rows[rowIdx]["RasiM1"]) != Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"])))
                            if (CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"]) - mpre, 12f) == 3f || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt.Rows[rowIdx]["RasiM2"]) - mpre, 12f) == 7f)
                            {
                                if (customStr == "")
                                {
                                    customStr = uptoText;
                                    customStre = dt.Rows[rowIdx]["TimeM"].ToString();
                                }
                            }


                        f0 = dt.Rows[rowIdx][0].ToString();
                        dt2.StrToDtType(f0);
                        if (dt2.Month != msme)
                        {
                            msme = dt2.Month;
                            run = new Run();
                            run.FontSize = SmallFontSize2;
                            run.FontFamily = Fonts.HindiFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = MonthNames[msme-1];
                            text2.Inlines.Add(run);
                            run = new Run();
                            run.FontSize = CellFontSize;
                            run.FontFamily = txtFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = "-";
                            text2.Inlines.Add(run);
                        }
                        if (customStr == "")
                        {
                            run = new Run();
                            run.FontSize = CellFontSize;
                            run.FontFamily = txtFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = dt2.Day + ", ";
                            text2.Inlines.Add(run);
                        }
                        else
                        {
                            run = new Run();
                            run.FontSize = CellFontSize;
                            run.FontFamily = txtFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = dt2.Day.ToString() + "(" + customStre + " ";
                            text2.Inlines.Add(run);
                            run = new Run();
                            run.FontSize = SmallFontSize2;
                            run.FontFamily = Fonts.HindiFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = customStr;
                            text2.Inlines.Add(run);
                            run = new Run();
                            run.FontSize = CellFontSize;
                            run.FontFamily = txtFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.LeftGridOn);
                            run.Text = "), ";
                            text2.Inlines.Add(run);
                        }
                    }
                }
                // Only signs 6 to 10 are placed here; sign 11 is placed after the loop.
                if (mpre < 11)
                {

                    text = new TextBlock();
                    text.TextWrapping = TextWrapping.Wrap;
                    text.TextAlignment = TextAlignment.Justify;
                    Grid.SetRow(text, rowCtFlm);
                    Grid.SetColumn(text, 0);
                    text.Margin = new Thickness(2, 0, 2, 0);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    text.Inlines.Add(text1);
                    gridFemale.Children.Add(text);
                    text = new TextBlock();
                    text.TextWrapping = TextWrapping.Wrap;
                    text.TextAlignment = TextAlignment.Justify;
                    Grid.SetRow(text, rowCtFlm);
                    Grid.SetColumn(text, 1);
                    text.Margin = new Thickness(2, 0, 2, 0);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    text.Inlines.Add(text2);
                    gridFemale.Children.Add(text);

                }




            }

            // These lines place the cells of sign 11 in the last row of gridFemale.
            text = new TextBlock();
            text.TextWrapping = TextWrapping.Wrap;
            text.TextAlignment = TextAlignment.Justify;
            Grid.SetRow(text, rowCtFlm);
            Grid.SetColumn(text, 0);
            text.Margin = new Thickness(2, 0, 2, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            text.Inlines.Add(text1);
            gridFemale.Children.Add(text);
            text = new TextBlock();
            text.TextWrapping = TextWrapping.Wrap;
            text.TextAlignment = TextAlignment.Justify;
            Grid.SetRow(text, rowCtFlm);
            Grid.SetColumn(text, 1);
            text.Margin = new Thickness(2, 0, 2, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            text.Inlines.Add(text2);
            gridFemale.Children.Add(text);

            // Row 2 gets a full-weight line along its top and its bottom, framing the header row
            // across both columns.
            Border border = new Border();
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 2);
            gridML.Children.Add(border);

            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 2);
            gridML.Children.Add(border);


            // Thin LeftGridOff lines mark the top of every sign row from 4 to rowCtML. Row 3 gets
            // none, since the header's bottom line already lies on its top edge. The 14-column
            // span is cut by WPF to the grid's two columns.
            for (mpre = 4; mpre <= rowCtML; mpre++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 0.25);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.LeftGridOff);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(border, mpre);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                gridML.Children.Add(border);
            }

            // gpr lists the columns that get a line on their right edge from row 2 downward. With
            // only column 0 listed, this draws the one line between the two columns. The span
            // rowCtML + 1 reaches past the last row and is cut to the rows that exist.
            int[] gpr = new int[] { 0 };

            for (mpre = 0; mpre < gpr.Length; mpre++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, gpr[mpre]);
                Grid.SetRowSpan(border, rowCtML + 1);
                gridML.Children.Add(border);
            }

            // Without the outer border, the frame is drawn from separate lines: the right edge of
            // column 1, the left edge of column 0 and the bottom of the last row.
            if (!ShowOuterBorder)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 1);
                Grid.SetRowSpan(border, rowCtML + 1);
                gridML.Children.Add(border);



                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, rowCtML + 1);
                gridML.Children.Add(border);


                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 1);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, rowCtML);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 2);
                gridML.Children.Add(border);


            }
            border = new Border();
            if (ShowOuterBorder)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
                border.CornerRadius = new CornerRadius(BorderRadius);

            }
            // AddRangeRowRules and AddVerticalRulesAt receive gridML by ref, with rows from 2 to
            // rowCtML, clrcy + 1 equal to 2, and the column list ksm {0, 2, 4}.
            int clrcy = 1;
            AddRangeRowRules(ref gridML, 2, clrcy + 1, rowCtML);
            int[] ksm = new int[] { 0, 2, 4 };
            AddVerticalRulesAt(ref gridML, 1, ksm, rowCtML);
            // The same header lines, row separators and column line are now drawn on gridFemale,
            // sized by rowCtFlm.
            border = new Border();
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 2);
            gridFemale.Children.Add(border);

            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 2);
            gridFemale.Children.Add(border);


            // Row separators for gridFemale run from row 4 to rowCtFlm, the same rows 4 to 8 as on
            // the first page.
            for (fmpre = 4; fmpre <= rowCtFlm; fmpre++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 0.25);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.LeftGridOff);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(border, fmpre);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                gridFemale.Children.Add(border);
            }

            for (fmpre = 0; fmpre < gpr.Length; fmpre++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, gpr[fmpre]);
                Grid.SetRowSpan(border, rowCtFlm + 1);
                gridFemale.Children.Add(border);
            }

            // When the outer border is off, the same frame of separate lines is drawn for
            // gridFemale.
            if (!ShowOuterBorder)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 1);
                Grid.SetRowSpan(border, rowCtFlm + 1);
                gridFemale.Children.Add(border);



                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, rowCtFlm + 1);
                gridFemale.Children.Add(border);


                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 1);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, rowCtFlm);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 2);
                gridFemale.Children.Add(border);


            }
            // This Border holds gridML on the first page and gets a one-unit outline with rounded
            // corners only when ShowOuterBorder is set.
            border = new Border();
            if (ShowOuterBorder)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
                border.CornerRadius = new CornerRadius(BorderRadius);

            }
            clrcy = 1;
            AddRangeRowRules(ref gridML, 2, clrcy + 1, rowCtML);
            AddVerticalRulesAt(ref gridML, 1, ksm, rowCtML);

            // The nesting is Page, outergrid, viewbox, border, gridML; the Viewbox scales the
            // whole table as one unit.
            border.Child = gridML;

            viewbox.Child = border;
            outergrid.Children.Add(viewbox);
            Page.Children.Add(outergrid);
            // The first page is printed with fixed layout arguments before the page counters move
            // on.
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");

            // In preview, when PageNumber2 has reached MaxPages, the method ends here: gridFemale
            // is never placed, and the reset of ActiveSet at the end is skipped. Otherwise only
            // the preview counter advances.
            if (IsPreviewMode)
            {

                if (MaxPages == PageNumber2)
                    {
                        return;
                    }
                    PageNumber2++;

            }
            else
            {

                // Outside preview, the finished page is added, both counters rise, and the page is
                // labelled with PageLabelPrefix and its number; with prefix "M" and PageNumber2
                // becoming 3, the label is "M-[3]".
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }


            // The second page starts like the first: a new page, BaseOffset cleared, the scale
            // recomputed, and a new outergrid with the same margins and size.
            StartPage();
            BaseOffset = 0;
            ComputeScale(w, h);
            outergrid = new Grid();
            outergrid.RowDefinitions.Add(new RowDefinition());
            outergrid.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();

            outergrid.Margin = new System.Windows.Thickness(tableleft, tabletop, top, fromspace);
            outergrid.Width = w * WidthScale;
            outergrid.Height = h * HeightScale;
            outergrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches gridFemale to the Viewbox in both directions, unlike Uniform on the
            // first page, so its aspect ratio can change.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            // The second page's Border follows ShowOuterBorder in the same way as the first
            // page's.
            border = new Border();
            if (ShowOuterBorder)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColorOn);
                border.CornerRadius = new CornerRadius(BorderRadius);

            }
            // Rules are added to gridFemale before it is placed in its Border.
            clrcy = 1;
            AddRangeRowRules(ref gridFemale, 2, clrcy + 1, rowCtFlm);
            AddVerticalRulesAt(ref gridFemale, 1, ksm, rowCtFlm);
            border.Child = gridFemale;

            viewbox.Child = border;
            outergrid.Children.Add(viewbox);
            Page.Children.Add(outergrid);
            // ActiveSet is set to null only at the end of the full path; the early returns above
            // leave it as it was.
            DallaRa.GlobalFunction.ActiveSet = null;
        }
    }
}
