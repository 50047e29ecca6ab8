/*
 * Builds one page that lists periods read from the TransitKrantiSamya table, each with a start and
 * an end moment, as a five-column table titled Kranti Samya. Records from a 101-year window
 * starting at StartYear are first flattened into an in-memory DataTable of year headings, month
 * headings and period lines, numbered by SrNo as they are added. Seven years of that table are
 * then placed, one row per slot, into five nested sub-grids, one per outer column, each filled top
 * to bottom before the next. Scales, colours, fonts and MonthNames come from class members; the
 * result goes onto Page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Takes four margins and the page size and adds one finished page to Page. PgWd and PgHt
        /// are passed to ComputeScale and also fix the size of the outer grid and of inGrid through
        /// WidthScale and HeightScale.
        /// </summary>
        private void BuildKrantiSamyaGrid(double i, double j, double k, double l, double PgWd, double PgHt)
        {
            // i and k pass through ScaleHorizontal and ScaleVertical to become the left and top margins. j
            // and l are used as given for the right and bottom margins.
            double Margin1 = i;
            double Margin2 = j;
            double Margin3 = l;

            // The check comes after the margin copies but before StartPage, so a disabled call
            // returns without calling StartPage, without touching BaseOffset and without adding
            // anything to Page.
            if (IsDisabled)
                return;

            StartPage();

            BaseOffset = 0;

            // ComputeScale is called before any of ScaleHorizontal, ScaleVertical, ScaleX, ScaleY,
            // WidthScale or HeightScale is used below.
            ComputeScale(PgWd, PgHt);

            // create grid according the LayoutTable
            double X = ScaleHorizontal(Margin1);
            double Y = ScaleVertical(k);

            double YCor = Margin3;

            // The smaller of mx and ScaleY is used so text never grows faster than either scale. For
            // example, mx = 1.2 and ScaleY = 1.0 give 1.0.
            double FntFactor = ScaleX;
            if (ScaleX > ScaleY)
                FntFactor = ScaleY;

            // Chart types 0 and 11 take the smaller set of sizes. Each size is cast to int, which
            // truncates. With BaseSize 10, Padding 0 and FntFactor 0.9, SmallFontSize2 is (10 + 1
            // + 0) * 0.9 = 9.9, stored as 9, for other chart types, and (10 - 1 + 0) * 0.9 = 8.1,
            // stored as 8, for types 0 and 11.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * FntFactor);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * FntFactor);
                TitleFontSize2 = (int)((BaseSize + 2 + Padding) * FntFactor);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * FntFactor);
                TitleFontSize = (int)((TitleFontBase - 1 + Padding) * FntFactor);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * FntFactor);
            }
            // Cell text follows the same split. It is one point smaller before scaling on chart
            // types 0 and 11.
            if (ChartType != 0 && ChartType != 11)
                CellFontSize = (int)((ValueBaseSize + Padding) * FntFactor);
            else
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * FntFactor);

            Grid grid = new Grid();
            grid.Width = PgWd * WidthScale;
            grid.Height = PgHt * HeightScale;

            // The five columns are equal at 128 * ScaleX each. Each later holds one sub-grid of
            // four 32 * ScaleX columns, which add up to the same 128 * ScaleX.
            ColumnDefinition cdf = new ColumnDefinition();
            cdf.Width = new GridLength(128 * ScaleX);
            grid.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(128 * ScaleX);
            grid.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(128 * ScaleX);
            grid.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(128 * ScaleX);
            grid.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(128 * ScaleX);
            grid.ColumnDefinitions.Add(cdf);

            System.Windows.Controls.TextBlock Fld;
            // rowm holds the index of the last row added to grid. Each new RowDefinition is
            // followed by rowm++, so the lines after it can address that row as
            // grid.RowDefinitions[rowm]. Row 0 is the top half of the title band.
            int rowm = -1;
            RowDefinition rdf = new RowDefinition();
            grid.RowDefinitions.Add(rdf); rowm++;
            grid.RowDefinitions[0].Height = new GridLength(18 * ScaleY);

            StackPanel spHead = new StackPanel();
            spHead.Orientation = Orientation.Vertical;
            spHead.HorizontalAlignment = HorizontalAlignment.Center;
            // inGrid is the single-cell frame that goes on Page. Its Margin places the content,
            // and its fixed size equals the outer grid's.
            Grid inGrid = new Grid();
            inGrid.RowDefinitions.Add(new RowDefinition());
            inGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // The Viewbox with Uniform stretch scales the bordered grid to fit inGrid's cell
            // without changing its aspect. When BordersEnabled gives bd a thickness of 1 on each
            // side, a grid 800 wide in an inGrid 800 wide is drawn at 800 / 802 of its size. The
            // height ratio is worked out the same way, and the smaller ratio is used.
            Viewbox viewPrint = new Viewbox();
            inGrid.Margin = new Thickness(X, Y, Margin2, YCor);
            inGrid.Width = PgWd * WidthScale;
            inGrid.Height = PgHt * HeightScale;
            inGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewPrint, 0);
            Grid.SetColumn(viewPrint, 0);
            viewPrint.HorizontalAlignment = HorizontalAlignment.Left;
            viewPrint.Stretch = System.Windows.Media.Stretch.Uniform;

            // The table holds three kinds of row. A year heading has MonthNo DBNull and empty date
            // strings. A month heading has a MonthNo and empty date strings. A period line has all
            // four date and time strings filled. SrNo numbers the rows in the order they are added
            // and is the sort key when they are read back.
            System.Data.DataTable KrantiSamyaTable = new System.Data.DataTable();
            System.Data.DataColumnCollection columns;
            columns = KrantiSamyaTable.Columns;
            columns.AddRange(new DataColumn[7] {
			new DataColumn("SrNo", typeof(System.Int32)),
			new DataColumn("Year", typeof(System.Int32)),
			new DataColumn("MonthNo", typeof(System.Int32)),
			new DataColumn("StartDate", typeof(System.String)) ,
			new DataColumn("StartTime", typeof(System.String)) ,
			new DataColumn("EndDate", typeof(System.String)) ,
			new DataColumn("EndTime",typeof(System.String))});

            String aStr = "";
            // Noon is the time of day used when the two ends of the window are turned into
            // numbers.
            TmType PanchangTime = new TmType();
            PanchangTime.Hour = 12;
            PanchangTime.Minute = 00;
            PanchangTime.Second = 00;
            DtType dt = new DtType();
            TmType tmStart, tmEnd;
            DtType dt1;
            int MonthPrev, YearPrev;

            YearPrev = 0; MonthPrev = 0;
            int SrNo = 0;
            System.Data.DataRow UniqueRow;
            tmStart = new TmType(); dt = new DtType(); tmEnd = new TmType(); dt1 = new DtType();
            DateTime dtTo, dtFnl;
            // The window runs from 1 January of StartYear to 1 January of StartYear + 101. Both
            // ends go through Astronomy.Days and Astronomy.SunRise, and the two resulting numbers
            // are compared directly with the numeric StartDate and EndDate columns in the query.
            dtTo = new DateTime((int)StartYear, 1, 1);
            DtType DateFrom = new DtType();
            DtType DateThrough = new DtType();
            DateFrom.Day = dtTo.Day; DateFrom.Month = dtTo.Month; DateFrom.Year = dtTo.Year;
            dtFnl = dtTo.AddYears(101);
            DateThrough.Day = dtFnl.Day; DateThrough.Month = dtFnl.Month; DateThrough.Year = dtFnl.Year;
            double DateStart = Astronomy.SunRise(Astronomy.Days(DateFrom, PanchangTime));
            double DateEnd = Astronomy.SunRise(Astronomy.Days(DateThrough, PanchangTime));

            aStr = "";

            // The bounds are written with InvariantCulture so that the SQL text always uses a
            // decimal point, whatever the locale. A period is kept only if it starts at or after
            // DateStart and ends at or before DateEnd, so a period that straddles either bound is
            // left out. Rows come back in Sno order, and the grouping loop below detects changes
            // of year and month by comparing each record with the one before.
            aStr = "Select * from TransitKrantiSamya " +
                  " where StartDate>=" + DateStart.ToString(CultureInfo.InvariantCulture) + "  and EndDate<=" + DateEnd.ToString(CultureInfo.InvariantCulture) + " Order By Sno";

            // If the query returns no rows, nothing is added to KrantiSamyaTable and CountRows is
            // 0. All slot counts then stay 60, no sub-grid is ever filled or attached, and only
            // the title, the header and the rules are drawn.
            System.Data.DataTable DataTab = DallaRa.DBModule.GetDataTable(aStr, "LeoMaster", true);

            // The same DtType and TmType objects are reused for every record, and each pass
            // overwrites them. Each stored number is read twice, once for the date and once for
            // the time of day.
            for (int i1 = 0; i1 < DataTab.Rows.Count; i1++)
            {
                dt.NumToDateType(Convert.ToDouble(DataTab.Rows[i1]["StartDate"]));
                tmStart.NumToTimeType(Convert.ToDouble(DataTab.Rows[i1]["StartDate"]));
                dt1.NumToDateType(Convert.ToDouble(DataTab.Rows[i1]["EndDate"]));
                tmEnd.NumToTimeType(Convert.ToDouble(DataTab.Rows[i1]["EndDate"]));

                // On the first record YearPrev is 0, so this branch runs and the table opens with
                // a year heading followed by a month heading for the start month.
                if (dt.Year != YearPrev)
                {
                    YearPrev = dt.Year;
                    SrNo++;

                    UniqueRow = KrantiSamyaTable.NewRow();
                    UniqueRow["SrNo"] = SrNo;
                    UniqueRow["Year"] = YearPrev;
                    UniqueRow["MonthNo"] = DBNull.Value;
                    UniqueRow["StartDate"] = "";
                    UniqueRow["StartTime"] = "";
                    UniqueRow["EndDate"] = "";
                    UniqueRow["EndTime"] = "";
                    KrantiSamyaTable.Rows.Add(UniqueRow);

                    MonthPrev = dt.Month;
                    SrNo++;

                    // The month heading uses the start month and sets MonthPrev to it. As a
                    // result, the start-month test below finds no change for this record.
                    UniqueRow = KrantiSamyaTable.NewRow();
                    UniqueRow["SrNo"] = SrNo;
                    UniqueRow["Year"] = YearPrev;
                    UniqueRow["MonthNo"] = dt.Month;
                    UniqueRow["StartDate"] = "";
                    UniqueRow["StartTime"] = "";
                    UniqueRow["EndDate"] = "";
                    UniqueRow["EndTime"] = "";
                    KrantiSamyaTable.Rows.Add(UniqueRow);
                }

                // For a period that ends in a later year than YearPrev, the end year's headings
                // come next. YearPrev and MonthPrev then follow the end date, so the period line
                // is filed under the end year.
                if (dt1.Year != YearPrev)
                {
                    YearPrev = dt1.Year;
                    SrNo++;

                    UniqueRow = KrantiSamyaTable.NewRow();
                    UniqueRow["SrNo"] = SrNo;
                    UniqueRow["Year"] = YearPrev;
                    UniqueRow["MonthNo"] = DBNull.Value;
                    UniqueRow["StartDate"] = "";
                    UniqueRow["StartTime"] = "";
                    UniqueRow["EndDate"] = "";
                    UniqueRow["EndTime"] = "";
                    KrantiSamyaTable.Rows.Add(UniqueRow);

                    MonthPrev = dt1.Month;
                    SrNo++;

                    UniqueRow = KrantiSamyaTable.NewRow();
                    UniqueRow["SrNo"] = SrNo;
                    UniqueRow["Year"] = YearPrev;
                    UniqueRow["MonthNo"] = dt1.Month;
                    UniqueRow["StartDate"] = "";
                    UniqueRow["StartTime"] = "";
                    UniqueRow["EndDate"] = "";
                    UniqueRow["EndTime"] = "";
                    KrantiSamyaTable.Rows.Add(UniqueRow);
                }

                // A start month that differs from MonthPrev adds a heading for the start month.
                // The end month is checked only when the start month matches. With MonthPrev 4, a
                // period from month 4 to month 5 adds a heading for month 5 and is filed under
                // month 5. A period from month 5 to month 6 adds a heading for month 5 through the
                // first test and is filed under month 5.
                if (dt.Month != MonthPrev)
                {
                    MonthPrev = dt.Month;
                    SrNo++;

                    UniqueRow = KrantiSamyaTable.NewRow();
                    UniqueRow["SrNo"] = SrNo;
                    UniqueRow["Year"] = YearPrev;
                    UniqueRow["MonthNo"] = dt.Month;
                    UniqueRow["StartDate"] = "";
                    UniqueRow["StartTime"] = "";
                    UniqueRow["EndDate"] = "";
                    UniqueRow["EndTime"] = "";
                    KrantiSamyaTable.Rows.Add(UniqueRow);
                }
                else if (dt1.Month != MonthPrev)
                {
                    MonthPrev = dt1.Month;
                    SrNo++;

                    UniqueRow = KrantiSamyaTable.NewRow();
                    UniqueRow["SrNo"] = SrNo;
                    UniqueRow["Year"] = YearPrev;
                    UniqueRow["MonthNo"] = dt1.Month;
                    UniqueRow["StartDate"] = "";
                    UniqueRow["StartTime"] = "";
                    UniqueRow["EndDate"] = "";
                    UniqueRow["EndTime"] = "";
                    KrantiSamyaTable.Rows.Add(UniqueRow);
                }

                // Each record ends as one period line. It takes the Year and MonthNo that the
                // branches above left in YearPrev and MonthPrev. Its dates and times are text from
                // DateToStr and TimeToStr, which is what gets printed and what StrToDtType parses
                // back for highlighting.
                SrNo++;
                UniqueRow = KrantiSamyaTable.NewRow();
                UniqueRow["SrNo"] = SrNo;
                UniqueRow["Year"] = YearPrev;
                UniqueRow["MonthNo"] = MonthPrev;
                UniqueRow["StartDate"] = dt.DateToStr();
                UniqueRow["StartTime"] = tmStart.TimeToStr();
                UniqueRow["EndDate"] = dt1.DateToStr();
                UniqueRow["EndTime"] = tmEnd.TimeToStr();
                KrantiSamyaTable.Rows.Add(UniqueRow);
            }

            // SrNo was raised once for every row added, so CountRows equals the number of rows in
            // KrantiSamyaTable across the whole 101-year window, headings included.
            int CountRows = SrNo;
            // Every sub-grid starts with 60 slots. When CountRows is 360 or less, all six counts
            // stay 60.
            int YangaType = 60;
            int No1, No2, No3, No4, No5, No6;
            No1 = 0; No2 = 0; No3 = 0; No4 = 0; No5 = 0; No6 = 0;

            if (CountRows == (YangaType * 6))
            {
                No1 = YangaType;
                No2 = YangaType;
                No3 = YangaType;
                No4 = YangaType;
                No5 = YangaType;
                No6 = YangaType;
            }
            else
            {
                No1 = YangaType;
                No2 = YangaType;
                No3 = YangaType;
                No4 = YangaType;
                No5 = YangaType;
                No6 = YangaType;

                // Each test is CountRows > 360 + k for k = 0 to 5, so the extra rows go one per
                // count, starting at No1. For 363 rows, No1, No2 and No3 become 61 and No4 to No6
                // stay 60.
                if ((CountRows - (YangaType * 6)) > 0)
                    No1 = No1 + 1;
                if (CountRows - (YangaType * 6 + 1) > 0)
                    No2 = No2 + 1;
                if (CountRows - (YangaType * 6 + 2) > 0)
                    No3 = No3 + 1;
                if (CountRows - (YangaType * 6 + 3) > 0)
                    No4 = No4 + 1;
                if (CountRows - (YangaType * 6 + 4) > 0)
                    No5 = No5 + 1;
                if (CountRows - (YangaType * 6 + 5) > 0)
                    No6 = No6 + 1;
            }

            // The title is placed in a second 18 * ScaleY row but spans rows 0 and 1 and all five
            // columns. This centres it in the 36 * ScaleY band at the top.
            aStr = "Kranti Samya";
            rdf = new RowDefinition();
            grid.RowDefinitions.Add(rdf); rowm++;
            grid.RowDefinitions[rowm].Height = new GridLength(18 * ScaleY);
            Fld = new System.Windows.Controls.TextBlock();
            Fld.FontSize = TitleFontSize;
            Fld.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Fld.FontFamily = Fonts.HeadingFont;
            Fld.FontWeight = System.Windows.FontWeights.Bold;
            Grid.SetRow(Fld, rowm - 1); Grid.SetRowSpan(Fld, 2);
            Grid.SetColumn(Fld, 0); Grid.SetColumnSpan(Fld, 5);
            Fld.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Fld.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Fld.Text = aStr; grid.Children.Add(Fld);

            // Row 2 is the column header. Each of the five columns shows Start and End side by
            // side, matching the start cell and end cell that each sub-grid row holds below.
            rdf = new RowDefinition();
            grid.RowDefinitions.Add(rdf); rowm++;
            grid.RowDefinitions[rowm].Height = new GridLength(16 * ScaleY);
            // This assigns the class member Latitudes, not a local, so after this method it holds
            // these two labels.
            Latitudes = new string[2] { "Start", "End" };
            for (int i1 = 0; i1 < 5; i1++)
            {
                StackPanel xsp = new StackPanel();
                xsp.Orientation = System.Windows.Controls.Orientation.Horizontal;
                xsp.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(xsp, rowm); Grid.SetColumn(xsp, i1);
                // With two labels in Latitudes, each column gets two header labels, ten in all.
                // The trailing spaces and the left margin of 2 keep them apart.
                for (byte j1 = 0; j1 < Latitudes.Length; j1++)
                {
                    Fld = new System.Windows.Controls.TextBlock();
                    Fld.FontSize = TitleFontSize2;
                    Fld.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    Fld.FontFamily = Fonts.HeadingFont;
                    Fld.FontWeight = System.Windows.FontWeights.Bold;
                    Fld.Margin = new Thickness(2, 0, 0, 0);
                    Fld.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    Fld.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    Fld.Text = Latitudes[j1] + "  ";
                    xsp.Children.Add(Fld);
                }
                grid.Children.Add(xsp);
            }

            // Row 3 gets no height, so it keeps the default star height and takes whatever the
            // fixed rows leave: grid.Height minus (18 + 18 + 16 + 1) * ScaleY once the closing row
            // is added. The sub-grids' own rows are star rows too, so a sub-grid with 60 rows
            // divides that height into 60 equal slots.
            rdf = new RowDefinition();
            grid.RowDefinitions.Add(rdf); rowm++;
            int ColRow = rowm;
            // Each sub-grid has four 32 * ScaleX columns. A period line puts its start text in
            // columns 0 and 1 and its end text in columns 2 and 3, and headings span all four.
            Grid grd1 = new Grid();
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd1.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd1.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd1.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd1.ColumnDefinitions.Add(cdf);
            for (int i1 = 0; i1 < No1; i1++)
            {
                rdf = new RowDefinition();
                grd1.RowDefinitions.Add(rdf);
            }

            Grid grd2 = new Grid();
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd2.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd2.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd2.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd2.ColumnDefinitions.Add(cdf);
            for (int i1 = 0; i1 < No2; i1++)
            {
                rdf = new RowDefinition();
                grd2.RowDefinitions.Add(rdf);
            }

            Grid grd3 = new Grid();
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd3.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd3.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd3.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd3.ColumnDefinitions.Add(cdf);
            for (int i1 = 0; i1 < No3; i1++)
            {
                rdf = new RowDefinition();
                grd3.RowDefinitions.Add(rdf);
            }

            Grid grd4 = new Grid();
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd4.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd4.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd4.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd4.ColumnDefinitions.Add(cdf);
            for (int i1 = 0; i1 < No4; i1++)
            {
                rdf = new RowDefinition();
                grd4.RowDefinitions.Add(rdf);
            }

            Grid grd5 = new Grid();
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd5.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd5.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd5.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(32 * ScaleX);
            grd5.ColumnDefinitions.Add(cdf);
            for (int i1 = 0; i1 < No5; i1++)
            {
                rdf = new RowDefinition();
                grd5.RowDefinitions.Add(rdf);
            }

            // All five sub-grids sit in the same outer row, each in its own column. A sub-grid is
            // attached to grid only at the moment its last row is filled in the placement code
            // below.
            Grid.SetRow(grd1, rowm); Grid.SetColumn(grd1, 0);
            Grid.SetRow(grd2, rowm); Grid.SetColumn(grd2, 1);
            Grid.SetRow(grd3, rowm); Grid.SetColumn(grd3, 2);
            Grid.SetRow(grd4, rowm); Grid.SetColumn(grd4, 3);
            Grid.SetRow(grd5, rowm); Grid.SetColumn(grd5, 4);

            // Placement cursors: KolmIter picks the sub-grid (0 to 4) and ColRow the row inside
            // it. MonthPrev is reset to 0 so the first month row placed always writes its month
            // heading.
            int LoopBorder = 0;
            byte KolmIter = 0;
            MonthPrev = 0;
            ColRow = 0;

            // The resource text is split into an array of short labels. The year headings below
            // print the year itself and do not read it.
            string[] aMarkMaintMonthShort = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt1"), ref LanguageResources);

            new DallaRa.Panchang();
            DallaRa.DtType SielX = new DallaRa.DtType();
            DateTime SielX1 = new DateTime((int)Year, 1, 1);
            SielX.Day = SielX1.Day;
            SielX.Month = SielX1.Month;
            SielX.Year = SielX1.Year;

            System.DateTime sDate = new System.DateTime();
            System.DateTime eDate = new System.DateTime();
            System.DateTime CurDate = new System.DateTime();

            System.Windows.Controls.Border kolXur;

            for (int mt = 1; mt <= 7; mt++)
            {
                // Each pass takes the rows of one year, StartYear + mt - 1, so the page lists
                // seven years from StartYear.
                System.Data.DataRow[] QueryRows = KrantiSamyaTable.Select("Year=" + (StartYear + mt - 1), "SrNo ASC");
                // LoopBorder, MonthPrev, KolmIter and ColRow are not reset between years, so each
                // year continues in the slot after the previous year's last row.
                for (int j1 = 0; j1 < QueryRows.Length; j1++)
                {
                    // A year heading is written once per change of year, from the year heading
                    // row, and spans all four cells of a sub-grid row.
                    if (LoopBorder != Convert.ToInt32(QueryRows[j1]["Year"]))
                    {
                        // LoopBorder must change here, before the continue below. The heading
                        // row's MonthNo is DBNull, and Convert.ToInt32 throws on DBNull if the row
                        // reaches the month test.
                        LoopBorder = Convert.ToInt32(QueryRows[j1]["Year"]);

                        kolXur = new System.Windows.Controls.Border();
                        kolXur.BorderThickness = new Thickness(0.25, 0.25, 0.25, 0.25);
                        kolXur.Background = new SolidColorBrush(ChartData.ChartColors.SectionBackColor);
                        kolXur.HorizontalAlignment = HorizontalAlignment.Stretch;
                        Fld = new System.Windows.Controls.TextBlock();
                        Fld.FontSize = SmallFontSize2;
                        Fld.Foreground = new SolidColorBrush(ChartData.ChartColors.SectionTextColor);
                        Fld.FontFamily = Fonts.HeadingFont;
                        Fld.FontWeight = System.Windows.FontWeights.Bold;
                        Fld.HorizontalAlignment = HorizontalAlignment.Center;
                        Fld.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        Fld.Text = LoopBorder.ToString();
                        kolXur.Child = Fld;
                        System.Windows.Controls.Grid.SetColumn(kolXur, 0);
                        System.Windows.Controls.Grid.SetRow(kolXur, ColRow);
                        System.Windows.Controls.Grid.SetColumnSpan(kolXur, 4);
                        // The heading goes into the sub-grid that KolmIter names, and ColRow moves
                        // down one. When ColRow reaches that sub-grid's row count, ColRow returns
                        // to 0, KolmIter moves on and the full sub-grid is added to grid. With No1
                        // = 60, a heading placed at ColRow 59 fills grd1, and the next row starts
                        // grd2 at row 0.
                        if (KolmIter == 0)
                        {
                            grd1.Children.Add(kolXur);
                            ColRow++;
                            if (ColRow >= No1)
                            {
                                ColRow = 0;
                                KolmIter++;
                                grid.Children.Add(grd1);
                            }
                        }
                        else if (KolmIter == 1)
                        {
                            grd2.Children.Add(kolXur);
                            ColRow++;
                            if (ColRow >= No2)
                            {
                                ColRow = 0;
                                KolmIter++;
                                grid.Children.Add(grd2);
                            }
                        }
                        else if (KolmIter == 2)
                        {
                            grd3.Children.Add(kolXur);
                            ColRow++;
                            if (ColRow >= No3)
                            {
                                ColRow = 0;
                                KolmIter++;
                                grid.Children.Add(grd3);
                            }
                        }
                        else if (KolmIter == 3)
                        {
                            grd4.Children.Add(kolXur);
                            ColRow++;
                            if (ColRow >= No4)
                            {
                                ColRow = 0;
                                KolmIter++;
                                grid.Children.Add(grd4);
                            }
                        }
                        else if (KolmIter == 4)
                        {
                            grd5.Children.Add(kolXur);
                            ColRow++;
                            if (ColRow >= No5)
                            {
                                ColRow = 0;
                                KolmIter++;
                                grid.Children.Add(grd5);
                            }
                        }
                        // The year heading row has no month and no dates, so it takes only this
                        // slot.
                        continue;
                    }

                    // A month change writes a heading across all four cells of the row.
                    // MonthNames is indexed by MonthNo - 1, so MonthNo must lie in 1 to 12. The
                    // heading is placed by the shared code after the else branch.
                    if (MonthPrev != Convert.ToInt32(QueryRows[j1]["MonthNo"]))
                    {
                        MonthPrev = Convert.ToInt32(QueryRows[j1]["MonthNo"]);

                        kolXur = new System.Windows.Controls.Border();
                        kolXur.HorizontalAlignment = HorizontalAlignment.Stretch;
                        // The heading takes its highlight from the detail row under it. A heading
                        // that ends the year's rows (a period running on into the next year) has none.
                        if (mt == 1 && j1 + 1 < QueryRows.Length)
                        {
                            dt.StrToDtType(QueryRows[j1 + 1]["StartDate"].ToString()); CurDate = new DateTime(dt.Year, dt.Month, dt.Day);
                            if (sDate.CompareTo(CurDate) <= 0 && eDate.CompareTo(CurDate) >= 0)
                                kolXur.Background = new SolidColorBrush(ChartData.ChartColors.HighlightColor);
                        }
                        Fld = new System.Windows.Controls.TextBlock();
                        Fld.FontSize = SmallFontSize2;
                        Fld.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        Fld.FontFamily = Fonts.HeadingFont;
                        Fld.FontWeight = System.Windows.FontWeights.Bold;
                        Fld.HorizontalAlignment = HorizontalAlignment.Center;
                        Fld.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        Fld.Text = MonthNames[MonthPrev - 1];

                        kolXur.Child = Fld;
                        System.Windows.Controls.Grid.SetColumn(kolXur, 0);
                        System.Windows.Controls.Grid.SetRow(kolXur, ColRow);
                        System.Windows.Controls.Grid.SetColumnSpan(kolXur, 4);
                    }
                    else
                    {
                        // Otherwise this is a data line. The start date and time go in columns 0
                        // and 1 and the end date and time in columns 2 and 3 of the same row, so
                        // both cells must be added before ColRow advances, or the end would drop
                        // to the next row. The continue skips the shared placement below, which
                        // would otherwise advance ColRow a second time.
                        kolXur = new System.Windows.Controls.Border();
                        if (mt == 1)
                        {
                            // Highlighting is checked only for the first year, mt == 1. A cell is
                            // highlighted when the line's start date lies from sDate to eDate,
                            // both ends included. The end cell tests the same start date, so both
                            // cells of a line are highlighted together.
                            dt.StrToDtType(QueryRows[j1]["StartDate"].ToString()); CurDate = new DateTime(dt.Year, dt.Month, dt.Day);
                            if (sDate.CompareTo(CurDate) <= 0 && eDate.CompareTo(CurDate) >= 0)
                                kolXur.Background = new SolidColorBrush(ChartData.ChartColors.HighlightColor);
                        }
                        kolXur.HorizontalAlignment = HorizontalAlignment.Stretch;
                        Fld = new System.Windows.Controls.TextBlock();
                        Fld.FontSize = CellFontSize;
                        Fld.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        Fld.FontFamily = Fonts.ValueFont;
                        Fld.HorizontalAlignment = HorizontalAlignment.Center;
                        Fld.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // Each cell shows the stored date string and time string joined by one
                        // space, as built by DateToStr and TimeToStr in the grouping loop.
                        Fld.Text = QueryRows[j1]["StartDate"] + " " + QueryRows[j1]["StartTime"];
                        kolXur.Child = Fld;
                        System.Windows.Controls.Grid.SetColumn(kolXur, 0);
                        System.Windows.Controls.Grid.SetRow(kolXur, ColRow);
                        System.Windows.Controls.Grid.SetColumnSpan(kolXur, 2);
                        if (KolmIter == 0)
                        {
                            grd1.Children.Add(kolXur);
                        }
                        else if (KolmIter == 1)
                        {
                            grd2.Children.Add(kolXur);
                        }
                        else if (KolmIter == 2)
                        {
                            grd3.Children.Add(kolXur);
                        }
                        else if (KolmIter == 3)
                        {
                            grd4.Children.Add(kolXur);
                        }
                        else if (KolmIter == 4)
                        {
                            grd5.Children.Add(kolXur);
                        }

                        kolXur = new System.Windows.Controls.Border();
                        kolXur.HorizontalAlignment = HorizontalAlignment.Stretch;
                        if (mt == 1)
                        {
                            dt.StrToDtType(QueryRows[j1]["StartDate"].ToString()); CurDate = new DateTime(dt.Year, dt.Month, dt.Day);
                            if (sDate.CompareTo(CurDate) <= 0 && eDate.CompareTo(CurDate) >= 0)
                                kolXur.Background = new SolidColorBrush(ChartData.ChartColors.HighlightColor);
                        }
                        Fld = new System.Windows.Controls.TextBlock();
                        Fld.FontSize = CellFontSize;
                        Fld.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        Fld.FontFamily = Fonts.ValueFont;
                        Fld.HorizontalAlignment = HorizontalAlignment.Center;
                        Fld.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        Fld.Text = QueryRows[j1]["EndDate"] + " " + QueryRows[j1]["EndTime"];
                        kolXur.Child = Fld;
                        System.Windows.Controls.Grid.SetColumn(kolXur, 2);
                        System.Windows.Controls.Grid.SetRow(kolXur, ColRow);
                        System.Windows.Controls.Grid.SetColumnSpan(kolXur, 2);
                        if (KolmIter == 0)
                        {
                            grd1.Children.Add(kolXur);
                        }
                        else if (KolmIter == 1)
                        {
                            grd2.Children.Add(kolXur);
                        }
                        else if (KolmIter == 2)
                        {
                            grd3.Children.Add(kolXur);
                        }
                        else if (KolmIter == 3)
                        {
                            grd4.Children.Add(kolXur);
                        }
                        else if (KolmIter == 4)
                        {
                            grd5.Children.Add(kolXur);
                        }
                        // One advance covers both cells of the line. It uses the same rollover to
                        // the next sub-grid as the headings.
                        if (KolmIter == 0)
                        {
                            ColRow++;
                            if (ColRow >= No1)
                            {
                                ColRow = 0;
                                KolmIter++;
                                grid.Children.Add(grd1);
                            }
                        }
                        else if (KolmIter == 1)
                        {
                            ColRow++;
                            if (ColRow >= No2)
                            {
                                ColRow = 0;
                                KolmIter++;
                                grid.Children.Add(grd2);
                            }
                        }
                        else if (KolmIter == 2)
                        {
                            ColRow++;
                            if (ColRow >= No3)
                            {
                                ColRow = 0;
                                KolmIter++;
                                grid.Children.Add(grd3);
                            }
                        }
                        else if (KolmIter == 3)
                        {
                            ColRow++;
                            if (ColRow >= No4)
                            {
                                ColRow = 0;
                                KolmIter++;
                                grid.Children.Add(grd4);
                            }
                        }
                        else if (KolmIter == 4)
                        {
                            ColRow++;
                            if (ColRow >= No5)
                            {
                                ColRow = 0;
                                KolmIter++;
                                grid.Children.Add(grd5);
                            }
                        }
                        else if (KolmIter == 5)
                        {
                            ColRow++;
                            if (ColRow >= No6)
                            {
                                ColRow = 0;
                                KolmIter++;
                            }
                        }
                        continue;
                    }
                    // This is the shared placement for the month heading built above: the heading
                    // takes one slot, then rolls over to the next sub-grid when the current one is
                    // full.
                    if (KolmIter == 0)
                    {
                        grd1.Children.Add(kolXur);
                        ColRow++;
                        if (ColRow >= No1)
                        {
                            ColRow = 0;
                            KolmIter++;
                            grid.Children.Add(grd1);
                        }
                    }
                    else if (KolmIter == 1)
                    {
                        grd2.Children.Add(kolXur);
                        ColRow++;
                        if (ColRow >= No2)
                        {
                            ColRow = 0;
                            KolmIter++;
                            grid.Children.Add(grd2);
                        }
                    }
                    else if (KolmIter == 2)
                    {
                        grd3.Children.Add(kolXur);
                        ColRow++;
                        if (ColRow >= No3)
                        {
                            ColRow = 0;
                            KolmIter++;
                            grid.Children.Add(grd3);
                        }
                    }
                    else if (KolmIter == 3)
                    {
                        grd4.Children.Add(kolXur);
                        ColRow++;
                        if (ColRow >= No4)
                        {
                            ColRow = 0;
                            KolmIter++;
                            grid.Children.Add(grd4);
                        }
                    }
                    else if (KolmIter == 4)
                    {
                        grd5.Children.Add(kolXur);
                        ColRow++;
                        if (ColRow >= No5)
                        {
                            ColRow = 0;
                            KolmIter++;
                            grid.Children.Add(grd5);
                        }
                    }
                }
            }

            // The closing row is only 1 * ScaleY high and exists to carry the bottom rule.
            rdf = new RowDefinition();
            grid.RowDefinitions.Add(rdf); rowm++;
            grid.RowDefinitions[rowm].Height = new GridLength(1 * ScaleY);

            kolXur = new System.Windows.Controls.Border();

            // A Border with no child and VerticalAlignment Top is only as tall as its 1-unit
            // bottom edge, so it draws a rule along the top of row 2, the Start/End header. The
            // next border, aligned Bottom, draws the rule under that row. ColumnSpan 6 is clamped
            // to the five columns that exist.
            kolXur = new System.Windows.Controls.Border();
            kolXur.BorderThickness = new Thickness(0, 0, 0, 1);
            kolXur.CornerRadius = new CornerRadius(BorderRadius);
            kolXur.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            kolXur.HorizontalAlignment = HorizontalAlignment.Stretch;
            kolXur.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(kolXur, 2); Grid.SetColumn(kolXur, 0); Grid.SetColumnSpan(kolXur, 6);
            grid.Children.Add(kolXur);

            kolXur = new System.Windows.Controls.Border();
            kolXur.BorderThickness = new Thickness(0, 0, 0, 1);
            kolXur.CornerRadius = new CornerRadius(BorderRadius);
            kolXur.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            kolXur.HorizontalAlignment = HorizontalAlignment.Stretch;
            kolXur.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(kolXur, 2); Grid.SetColumn(kolXur, 0); Grid.SetColumnSpan(kolXur, 6);
            grid.Children.Add(kolXur);

            // Each rule has only a 1-unit left edge and is aligned Right, so it becomes a line at
            // the right side of its column from row 2 down. With rowm 4, the span of 4 is clamped
            // to rows 2 to 4. Column 4's rule forms the right edge of the table.
            int[] verticalColumns = { 0, 1, 2, 3, 4 };
            for (int vc = 0; vc < (verticalColumns).Length; vc++)
            {
                kolXur = new System.Windows.Controls.Border();
                kolXur.BorderThickness = new Thickness(1, 0, 0, 0);
                kolXur.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                kolXur.HorizontalAlignment = HorizontalAlignment.Right;
                kolXur.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(kolXur, 2); Grid.SetColumn(kolXur, verticalColumns[vc]); Grid.SetRowSpan(kolXur, rowm);
                grid.Children.Add(kolXur);
            }

            // Without a full-page frame, the outer box is made of separate rules. These are a
            // right edge on column 5, which WPF clamps to column 4, a left edge on column 0, and a
            // bottom edge on the last row. With BordersEnabled, the border bd draws the whole frame
            // instead.
            if (!BordersEnabled)
            {
                kolXur = new System.Windows.Controls.Border();
                kolXur.BorderThickness = new Thickness(1, 0, 0, 0);
                kolXur.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                kolXur.HorizontalAlignment = HorizontalAlignment.Right;
                kolXur.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(kolXur, 2); Grid.SetColumn(kolXur, 5); Grid.SetRowSpan(kolXur, rowm + 1);
                grid.Children.Add(kolXur);

                kolXur = new System.Windows.Controls.Border();
                kolXur.BorderThickness = new Thickness(1, 0, 0, 0);
                kolXur.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                kolXur.HorizontalAlignment = HorizontalAlignment.Left;
                kolXur.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(kolXur, 2); Grid.SetColumn(kolXur, 0); Grid.SetRowSpan(kolXur, rowm + 1);
                grid.Children.Add(kolXur);

                kolXur = new System.Windows.Controls.Border();
                kolXur.BorderThickness = new Thickness(0, 0, 0, 1);
                kolXur.CornerRadius = new CornerRadius(BorderRadius);
                kolXur.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                kolXur.HorizontalAlignment = HorizontalAlignment.Stretch;
                kolXur.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(kolXur, rowm); Grid.SetColumn(kolXur, 0); Grid.SetColumnSpan(kolXur, 6);
                grid.Children.Add(kolXur);
            }
            // bd is always placed around grid. It draws a frame only when BordersEnabled gives it
            // a thickness and a brush.
            System.Windows.Controls.Border bd = new System.Windows.Controls.Border();

            if (BordersEnabled)
            {
                bd.BorderThickness = new Thickness(1, 1, 1, 1);
                bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bd.CornerRadius = new CornerRadius(BorderRadius);
            }

            // AddRangeRowRules receives grid by ref with 2, VarType + 1 = 2 and the last row index
            // rowm. AddVerticalRulesAt receives row 1, the array {0, 2, 4} and rowm.
            int VarType = 1;
            AddRangeRowRules(ref grid, 2, VarType + 1, rowm);

            int row1 = 1;
            int[] varRowSpan = { 0, 2, 4 };
            AddVerticalRulesAt(ref grid, row1, varRowSpan, rowm);

            // The nesting is grid inside bd, bd inside the Viewbox, the Viewbox in inGrid's only
            // cell, and inGrid on Page. Page receives the tree only after every cell and rule has
            // been added.
            bd.Child = grid;
            viewPrint.Child = bd;
            inGrid.Children.Add(viewPrint);

            Page.Children.Add(inGrid);
            // GlobalFunction.ActiveSet is set to null after the page has been added to Page.
            GlobalFunction.ActiveSet = null;
        }
    }
}
