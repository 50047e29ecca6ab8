/*
 * Builds a printable two-half table of date ranges from two Panchang queries and places it on the
 * page. BuildPanchangReport puts the entries from CallGandMoolNakshatra_FP (Type 1) and
 * CallPanchak_FP (Type 2) into a DataTable, adding a placeholder row whenever the month changes.
 * It then splits the row count between a left and a right half and draws each row as either a
 * month title or a start/end pair. When the last cell of the right half is placed,
 * FinishPanchangTable draws the rules, wraps the grid in a frame and a Viewbox, and adds it to
 * Page. The class fields StartDate, EndDate, the scale values, the font sizes and the shared
 * Latitudes array are read or set along the way.
 */
using DallaRa;
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the report for the StartDate to EndDate range, sized to wdh by ht inside the
        /// given margins. It works in three stages: collect the entries into dt3, size the two
        /// halves, then place the cells. The table reaches the page only through
        /// FinishPanchangTable, which runs when the right half fills.
        /// </summary>
        private void BuildPanchangReport(double lft, double rt, double tp, double btm, double wdh, double ht)
        {
            // epRes and epRes1 are the entry counts returned by the two queries. The loops below
            // probe keys 0 to count-1 in the returned hashtables.
            int epRes = 0, epRes1 = 0;

            LoadDtTypes();

            Hashtable animStartDates = null;
            Hashtable animStartTimings = null;
            Hashtable animEndDates = null;
            Hashtable panchakStartDates = null;
            Hashtable panchakStartTimings = null;
            Hashtable panchakEndDates = null;
            Hashtable animType = null;
            Hashtable animPAGS = null;

            // pStart and pClose carry only the day, month and year of the range. dtTmp tracks the
            // month of the last entry handled, and it keeps its value from the first loop into the
            // second.
            DtType pStart = new DtType();
            DtType pClose = new DtType();
            DtType dtTmp = new DtType();

            pStart.Day = StartDate.Day;
            pStart.Month = StartDate.Month;
            pStart.Year = StartDate.Year;

            pClose.Day = EndDate.Day;
            pClose.Month = EndDate.Month;
            pClose.Year = EndDate.Year;

            Panchang panchang = new Panchang();
            // The two queries share animType and animPAGS as out targets, so after the second call
            // those two hold its values.
            epRes = panchang.CallGandMoolNakshatra_FP(pStart, pClose, out animStartDates, out animStartTimings, out animEndDates, out animType, out animPAGS);
            epRes1 = panchang.CallPanchak_FP(pStart, pClose, out panchakStartDates, out panchakStartTimings, out panchakEndDates, out animType, out animPAGS);

            DataTable dt3 = new DataTable();
            DataColumnCollection dc = dt3.Columns;

            // dt3 is the staging table. Type 1 marks rows from the first query and Type 2 rows
            // from the second. StartDate and EndDate hold day numbers, with 0 meaning none, and
            // StartTime and EndTime hold formatted text, with "" meaning none. Month and Year
            // drive the month titles.
            dc.AddRange(new DataColumn[8] { new DataColumn("SNo", typeof(int)),  new DataColumn("Type", typeof(int)), new DataColumn("StartDate", typeof(int)), new DataColumn("StartTime", typeof(string)),
                                            new DataColumn("Month", typeof(int)), new DataColumn("Year", typeof(int)), new DataColumn("EndDate", typeof(int)), new DataColumn("EndTime", typeof(string))  });

            DegreeFormatter img = new DegreeFormatter();
            string tm = "";
            // r is a running serial shared by both loops. SNo is read back only by the null check
            // that decides whether a pending row is flushed.
            int r = 0;
            // row holds the pending row, which the start and end branches fill and the end branch
            // adds. It stays null until the first month change creates one.
            DataRow row = null;

            // Each index needs a start date, while its start timing and end entry are each
            // optional. The start branch only fills the pending row; the end branch completes it,
            // adds it and opens a fresh one.
            for (int i = 0; i < epRes; i++)
            {
                if (animStartDates.Contains(i))
                {
                    if (animStartTimings.Contains(i))
                    {
                        // When an entry's month differs from the last one seen, a placeholder row
                        // with zero days and empty times goes in first. The renderer turns the
                        // first row of each new month into a month title, so the placeholder is
                        // used as the title and the real entry after it is shown as data. For
                        // example, entries on the 28th of one month and the 2nd of the next give:
                        // placeholder, entry, placeholder, entry.
                        if (dtTmp.Month != ((DtType)animStartDates[i]).Month)
                        {
                            dtTmp = ((DtType)animStartDates[i]);

                            r++;

                            row = dt3.NewRow();
                            row["Month"] = dtTmp.Month;
                            row["Year"] = dtTmp.Year;
                            row["SNo"] = r;
                            row["Type"] = 1;
                            row["StartDate"] = 0;
                            row["EndDate"] = 0;
                            row["StartTime"] = "";
                            row["EndTime"] = "";
                            dt3.Rows.Add(row);

                            // A fresh row for the entry itself, since the placeholder is already
                            // in the table.
                            row = dt3.NewRow();
                            r++;
                        }

                        dtTmp = ((DtType)animStartDates[i]);

                        // The start timing is converted to double and formatted into tm; the day
                        // comes from the start-date table.
                        img.FormatDegreeMinuteSecond(Convert.ToDouble(animStartTimings[i]), out tm);

                        row["Month"] = dtTmp.Month;
                        row["Year"] = dtTmp.Year;
                        row["SNo"] = r;
                        row["Type"] = 1;
                        row["StartDate"] = dtTmp.Day;
                        row["StartTime"] = tm;
                        row["EndDate"] = 0;
                        row["EndTime"] = "";
                    }

                    // tm is cleared so the end branch never picks up the start time text.
                    tm = "";

                    if (animEndDates.Contains(i))
                    {
                        // This check compares against the start date again, so it can be true only
                        // when the start branch did not run for this index. In that case a pending
                        // row whose SNo is set is written first. The r > 0 test keeps the
                        // still-null row from being dereferenced before any row exists.
                        if (dtTmp.Month != ((DtType)animStartDates[i]).Month)
                        {
                            if (r > 0 && !row.IsNull("SNo")) dt3.Rows.Add(row);

                            dtTmp = ((DtType)animStartDates[i]);

                            r++;

                            row = dt3.NewRow();
                            row["Month"] = dtTmp.Month;
                            row["Year"] = dtTmp.Year;
                            row["SNo"] = r;
                            row["Type"] = 1;
                            row["StartDate"] = 0;
                            row["EndDate"] = 0;
                            row["StartTime"] = "";
                            row["EndTime"] = "";
                            dt3.Rows.Add(row);

                            row = dt3.NewRow();
                            r++;
                        }

                        // The Month, Year and EndDate day of the finished row all come from the
                        // start-date table at the same index; the end hashtable supplies only the
                        // time value.
                        dtTmp = ((DtType)animStartDates[i]);

                        img.FormatDegreeMinuteSecond(Convert.ToDouble(animEndDates[i]), out tm);

                        // A row that never passed through the start branch has a DBNull StartTime,
                        // whose text is empty. Its StartDate becomes 0, and the renderer then
                        // shows "---" in the start cell.
                        if (row["StartTime"].ToString() == "") row["StartDate"] = 0;

                        row["Month"] = dtTmp.Month;
                        row["Year"] = dtTmp.Year;
                        row["SNo"] = r;
                        row["Type"] = 1;
                        row["EndDate"] = dtTmp.Day;
                        row["EndTime"] = tm;

                        // Only here does an entry reach the table. A fresh row is opened right
                        // after, so the next index never writes into a row that is already added.
                        dt3.Rows.Add(row);

                        row = dt3.NewRow();
                        r++;
                    }
                }
            }

            // The same pass for the second query, tagged Type 2. r, row and dtTmp carry over from
            // the first loop, so if the first Type 2 entry falls in the month of the last Type 1
            // entry, no placeholder goes before it.
            for (int q = 0; q < epRes1; q++)
            {
                if (panchakStartDates.Contains(q))
                {
                    if (panchakStartTimings.Contains(q))
                    {
                        // As in the first loop, a month change adds a Type 2 placeholder that the
                        // renderer turns into a title.
                        if (dtTmp.Month != ((DtType)panchakStartDates[q]).Month)
                        {
                            dtTmp = ((DtType)panchakStartDates[q]);

                            r++;

                            row = dt3.NewRow();
                            row["Month"] = dtTmp.Month;
                            row["Year"] = dtTmp.Year;
                            row["SNo"] = r;
                            row["Type"] = 2;
                            row["StartDate"] = 0;
                            row["EndDate"] = 0;
                            row["StartTime"] = "";
                            row["EndTime"] = "";
                            dt3.Rows.Add(row);

                            row = dt3.NewRow();
                            r++;
                        }

                        dtTmp = ((DtType)panchakStartDates[q]);

                        img.FormatDegreeMinuteSecond(Convert.ToDouble(panchakStartTimings[q]), out tm);

                        row["Month"] = dtTmp.Month;
                        row["Year"] = dtTmp.Year;
                        row["SNo"] = r;
                        row["Type"] = 2;
                        row["StartDate"] = dtTmp.Day;
                        row["StartTime"] = tm;
                        row["EndDate"] = 0;
                        row["EndTime"] = "";
                    }

                    tm = "";
                    if (panchakEndDates.Contains(q))
                    {
                        // True only when the start branch was skipped for this index; a pending
                        // row is flushed first, guarded by r > 0.
                        if (dtTmp.Month != ((DtType)panchakStartDates[q]).Month)
                        {
                            if (r > 0 && !row.IsNull("SNo")) dt3.Rows.Add(row);

                            dtTmp = ((DtType)panchakStartDates[q]);

                            r++;
                            row = dt3.NewRow();
                            row["Month"] = dtTmp.Month;
                            row["Year"] = dtTmp.Year;
                            row["SNo"] = r;
                            row["Type"] = 2;
                            row["StartDate"] = 0;
                            row["EndDate"] = 0;
                            row["StartTime"] = "";
                            row["EndTime"] = "";
                            dt3.Rows.Add(row);

                            row = dt3.NewRow();
                            r++;
                        }

                        dtTmp = ((DtType)panchakStartDates[q]);

                        img.FormatDegreeMinuteSecond(Convert.ToDouble(panchakEndDates[q]), out tm);

                        // A DBNull StartTime reads as empty text here too, so the start day is
                        // zeroed and rendered as "---".
                        if (row["StartTime"].ToString() == "") row["StartDate"] = 0;

                        row["Month"] = dtTmp.Month;
                        row["Year"] = dtTmp.Year;
                        row["SNo"] = r;
                        row["Type"] = 2;
                        row["EndDate"] = dtTmp.Day;
                        row["EndTime"] = tm;

                        dt3.Rows.Add(row);

                        row = dt3.NewRow();
                        r++;
                    }
                }
            }

            // Each dt3 row uses exactly one grid row, either as a month title or as a data line,
            // and each of the two types adds one title. For example, 9 rows give totRw 11.
            r = dt3.Rows.Count + 2;
            int rws = 2;

            int totRw = r, firstC = 0, secC = 0;


            // Splits totRw between the halves, with the left half taking the extra row when the
            // total is odd. With 11, tempR is 5, firstC 6 and secC 5; with 10, both are 5. Because
            // firstC + secC equals the number of cells placed later, the right half fills exactly
            // on the last cell.
            int tempR = (int)Math.Floor((double)(totRw / 2));

            if (totRw == tempR * rws)
            {
                firstC = secC = tempR;
            }
            else
            {
                firstC = secC = tempR;
                if (totRw - tempR * rws > 0) firstC++;
                if (totRw - (tempR * rws + 1) > 0) secC++;
            }

            // ComputeScale runs on the target size before any scaled value is read. Only the left
            // and top margins go through ScaleLeft and ScaleTop; rt and btm go into the margin as
            // passed.
            BaseOffset = 0;
            ComputeScale(wdh, ht);

            lft = ScaleLeft(lft);
            tp = ScaleTop(tp);
            // lwdh is the smaller of ScaleX and ScaleY, so fonts follow the tighter
            // dimension. With ScaleX 1.2 and ScaleY 0.9, lwdh is 0.9.
            double lwdh = ScaleX;

            if (ScaleX > ScaleY)
            {
                lwdh = ScaleY;
            }

            // Chart types 0 and 11 take a different set of base offsets. Each size is truncated to
            // int after scaling, so a base of 12 with lwdh 0.9 gives 10, not 10.8.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * lwdh);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * lwdh);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * lwdh);
                CellFontSize = (int)((BaseSize - 4 + Padding) * lwdh);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * lwdh);
                TitleFontSize = (int)((TitleFontBase - 1 + Padding) * lwdh);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * lwdh);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * lwdh);
            }

            // Outer table with two halves, each 128 * ScaleX wide. The inner grids below use
            // two columns of 64 * ScaleX, which together fill one half.
            Grid lFlxd = new Grid();
            // lFlxd is the outer table: row 0 holds the headings and row 1 holds the two halves.
            // Its size matches prntCGrd.
            lFlxd.Width = (wdh) * WidthScale;
            lFlxd.Height = ht * HeightScale;

            ColumnDefinition col = new ColumnDefinition();
            col.Width = new GridLength(8 * 16 * ScaleX);
            lFlxd.ColumnDefinitions.Add(col);

            col = new ColumnDefinition();
            col.Width = new GridLength(8 * 16 * ScaleX);
            lFlxd.ColumnDefinitions.Add(col);

            // headerIndx is the index of the last row added to lFlxd. It ends at 1, and
            // FinishPanchangTable uses it as the body row and for the row spans of the vertical
            // rules.
            int headerIndx = -1;

            // stg is a Viewbox with uniform stretch that scales the finished table into prntCGrd,
            // which carries the margins.
            Viewbox stg = new Viewbox();
            Grid prntCGrd = new Grid();
            prntCGrd.RowDefinitions.Add(new RowDefinition());
            prntCGrd.ColumnDefinitions.Add(new ColumnDefinition());

            prntCGrd.Margin = new Thickness(lft, tp, rt, btm);
            prntCGrd.Width = (wdh) * WidthScale;
            prntCGrd.Height = ht * HeightScale;
            prntCGrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(stg, 0);
            Grid.SetColumn(stg, 0);
            stg.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            stg.Stretch = System.Windows.Media.Stretch.Uniform;

            Grid SbGrd;
            Border Sbrd;
            // d and f are byte loop counters for the halves and the heading cells.
            byte d = 0;
            byte f = 0;

            TextBlock txt;

            lFlxd.RowDefinitions.Add(new RowDefinition());
            headerIndx++;
            // The heading row has a fixed height of 16 * ScaleY.
            lFlxd.RowDefinitions[headerIndx].Height = new GridLength(16 * ScaleY);

            // Latitudes is a class field reused here as a label list. Entries 3 and 4 of the split
            // "PrnPanchEclipseRpt" resource become the two column headings.
            Latitudes = new string[2]
            {
                ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3],
                ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[4]
            };

            SbGrd = new Grid();

            // Each half gets its own copy of the two headings in a 64 + 64 grid, placed in the
            // heading row at column d, so the headings sit above both halves.
            for (d = 0; d < rws; d++)
            {
                SbGrd = new Grid();
                col = new ColumnDefinition();
                col.Width = new GridLength(4 * 16 * ScaleX);
                SbGrd.ColumnDefinitions.Add(col);

                col = new ColumnDefinition();
                col.Width = new GridLength(4 * 16 * ScaleX);
                SbGrd.ColumnDefinitions.Add(col);

                Grid.SetRow(SbGrd, headerIndx);
                Grid.SetColumn(SbGrd, d);

                for (f = 0; f < Latitudes.Length; f++)
                {
                    Sbrd = new Border();
                    Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    Grid.SetColumn(Sbrd, f);
                    Grid.SetRow(Sbrd, 0);

                    // Only the first heading cell gets a thin right rule, which serves as the
                    // column divider inside a half.
                    if (f == 0)
                    {
                        Sbrd.BorderThickness = new Thickness(0, 0, 0.5, 0);
                        Sbrd.BorderBrush = Brushes.Black;
                    }

                    txt = new TextBlock();
                    txt.FontSize = TitleFontSize2;
                    txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    txt.FontFamily = Fonts.HeadingFont;
                    txt.FontWeight = FontWeights.Bold;
                    txt.Margin = new Thickness(6, 0, 0, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    txt.Text = Latitudes[f];
                    Sbrd.Child = txt;

                    SbGrd.Children.Add(Sbrd);
                }

                lFlxd.Children.Add(SbGrd);
            }

            // The body row gets no explicit height, so it keeps the default star height and fills
            // the rest of lFlxd.
            lFlxd.RowDefinitions.Add(new RowDefinition());
            headerIndx++;

            // Grd is the left half with firstC rows and tGrd is the right half with secC rows.
            // Both use the same two 64 * ScaleX columns as the headings, so the columns line up.
            Grid Grd = new Grid();
            col = new ColumnDefinition();
            col.Width = new GridLength(4 * 16 * ScaleX);
            Grd.ColumnDefinitions.Add(col);

            col = new ColumnDefinition();
            col.Width = new GridLength(4 * 16 * ScaleX);
            Grd.ColumnDefinitions.Add(col);

            for (int i = 0; i < firstC; i++)
            {
                Grd.RowDefinitions.Add(new RowDefinition());
            }

            Grid tGrd = new Grid();
            col = new ColumnDefinition();
            col.Width = new GridLength(4 * 16 * ScaleX);
            tGrd.ColumnDefinitions.Add(col);

            col = new ColumnDefinition();
            col.Width = new GridLength(4 * 16 * ScaleX);
            tGrd.ColumnDefinitions.Add(col);

            for (int q = 0; q < secC; q++)
            {
                tGrd.RowDefinitions.Add(new RowDefinition());
            }

            Grid.SetRow(Grd, headerIndx);
            Grid.SetColumn(Grd, 0);
            Grid.SetRow(tGrd, headerIndx);
            Grid.SetColumn(tGrd, 1);

            // tkr selects the half being filled (0 for left, 1 for right) and irow is the next
            // free row in it. sno is the month of the last month title drawn. All three carry over
            // from Type 1 to Type 2.
            int tkr = 0, sno = 0;
            int irow = 0;

            // Latitudes now holds the two type titles, entries 10 and 12 of the split
            // "ReportsOptNm" resource, indexed by t - 1.
            Latitudes = new string[2]
            {
                ChartData.SplitResourceText(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources)[10],
                ChartData.SplitResourceText(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources)[12]
            };

            // t takes Type 1 and then Type 2; each type places its title cell, then its dt3 rows
            // in the order Select returns them.
            for (int t = 1; t <= 2; t++)
            {
                DataRow[] dr1 = dt3.Select("Type=" + t);

                Sbrd = new Border();
                Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txt.FontFamily = Fonts.HeadingFont;
                txt.FontWeight = FontWeights.Bold;
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Text = Latitudes[t - 1];

                Sbrd.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                Sbrd.BorderBrush = Brushes.Black;
                // The type title is the only cell with the highlight background, and it spans both
                // columns of its half.
                Sbrd.Background = new SolidColorBrush(ChartData.ChartColors.HighlightColor);
                Sbrd.Child = txt;

                Grid.SetColumn(Sbrd, 0);

                Grid.SetRow(Sbrd, irow);
                Grid.SetColumnSpan(Sbrd, 2);

                // A type title takes one row in the current half. Filling the left half attaches
                // Grd and moves on to the right half. Filling the right half here makes the title
                // the last cell, so it attaches tGrd and runs the closing steps.
                if (tkr == 0)
                {
                    // Each used row gets a fixed height of 16 * ScaleY; rows of the inner grid are
                    // never left at star height.
                    Grd.RowDefinitions[irow].Height = new GridLength(16 * ScaleY);

                    Grd.Children.Add(Sbrd);
                    irow++;

                    if (irow >= firstC)
                    {
                        irow = 0;
                        tkr++;

                        // Grd joins lFlxd only once it is full, and the switch to tkr 1 ensures it
                        // is added just once.
                        lFlxd.Children.Add(Grd);
                    }
                }
                else if (tkr == 1)
                {
                    tGrd.RowDefinitions[irow].Height = new GridLength(16 * ScaleY);

                    tGrd.Children.Add(Sbrd);
                    irow++;

                    if (irow >= secC)
                    {
                        irow = 0;
                        tkr = 0;
                        lFlxd.Children.Add(tGrd);
                        FinishPanchangTable(lFlxd, headerIndx, rws, stg, prntCGrd);
                    }
                }

                for (int s = 0; s < dr1.Length; s++)
                {
                    // A row whose month differs from sno becomes a month title and its own date
                    // fields are not drawn; the placeholders added earlier are the rows that land
                    // here. sno is not reset between types, so Type 2 rows in the month last
                    // titled under Type 1 get no new title.
                    if (sno != Convert.ToInt32(dr1[s]["Month"]))
                    {
                        sno = Convert.ToInt32(dr1[s]["Month"]);

                        Sbrd = new Border();
                        Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                        txt = new TextBlock();
                        txt.FontSize = SmallFontSize2;
                        txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        txt.FontFamily = Fonts.HeadingFont;
                        txt.FontWeight = FontWeights.Bold;
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // Months 1 to 12 map to MonthNames indexes 0 to 11. For example, month 4
                        // shows MonthNames[3], then separatorText, a space and the Year value.
                        txt.Text = MonthNames[sno - 1] + separatorText + " " + dr1[s]["Year"].ToString();

                        Sbrd.BorderThickness = new Thickness(0, 0.25, 0, 0.25);
                        Sbrd.BorderBrush = Brushes.Black;
                        Sbrd.Child = txt;

                        Grid.SetColumn(Sbrd, 0);

                        Grid.SetRow(Sbrd, irow);
                        Grid.SetColumnSpan(Sbrd, 2);

                        // The row height is set in whichever half is current, before the title is
                        // added to that half.
                        if (tkr == 0)
                        {
                            Grd.RowDefinitions[irow].Height = new GridLength(16 * ScaleY);
                        }
                        else if (tkr == 1)
                        {
                            tGrd.RowDefinitions[irow].Height = new GridLength(16 * ScaleY);
                        }

                        if (tkr == 0)
                        {
                            Grd.Children.Add(Sbrd);
                            irow++;
                            if (irow >= firstC)
                            {
                                irow = 0;
                                tkr++;

                                lFlxd.Children.Add(Grd);
                            }
                        }
                        else if (tkr == 1)
                        {
                            tGrd.Children.Add(Sbrd);
                            irow++;

                            if (irow >= secC)
                            {
                                irow = 0;
                                tkr = 0;

                                lFlxd.Children.Add(tGrd);

                                FinishPanchangTable(lFlxd, headerIndx, rws, stg, prntCGrd);
                            }
                        }
                    }
                    else
                    {
                        // A data line puts its start cell in column 0 and its end cell in column 1
                        // of the same grid row; irow moves on only after both are placed.
                        Sbrd = new Border();
                        Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                        txt = new TextBlock();
                        txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        txt.Margin = new Thickness(5, 0, 0, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        // The day is padded to two digits and followed by two spaces and the time,
                        // so day 5 with time text T shows "05  T". When no start time was
                        // recorded, the cell shows "     ---" instead, which covers the rows with
                        // StartDate 0.
                        tm = string.Format("{0:D2}", Convert.ToInt32(dr1[s]["StartDate"])) + "  " + dr1[s]["StartTime"].ToString();

                        if (dr1[s]["StartTime"].ToString() == "") tm = "     ---";

                        // The start text goes into a Run that carries the body font and cell size.
                        // The end cell below sets the same font and size on its TextBlock.
                        Run runText = new Run();
                        runText.Text = tm;
                        runText.FontFamily = Fonts.BodyFont;
                        runText.FontSize = CellFontSize;
                        txt.Inlines.Add(runText);

                        // The start cell's right rule separates the two columns of a half.
                        Sbrd.BorderThickness = new Thickness(0, 0, 0.5, 0);
                        Sbrd.BorderBrush = Brushes.Black;
                        Sbrd.Child = txt;

                        Grid.SetColumn(Sbrd, 0);

                        Grid.SetRow(Sbrd, irow);

                        if (tkr == 0)
                        {
                            Grd.Children.Add(Sbrd);
                        }
                        else if (tkr == 1)
                        {
                            tGrd.Children.Add(Sbrd);
                        }

                        Sbrd = new Border();
                        Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                        // The end cell uses the same format: the padded day and the time, or "---"
                        // when EndTime is empty.
                        tm = string.Format("{0:D2}", Convert.ToInt32(dr1[s]["EndDate"])) + "  " + dr1[s]["EndTime"].ToString();

                        if (dr1[s]["EndTime"].ToString() == "") tm = "     ---";

                        txt = new TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        txt.FontFamily = Fonts.BodyFont;
                        txt.Margin = new Thickness(5, 0, 0, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Text = tm;

                        Sbrd.Child = txt;

                        Grid.SetColumn(Sbrd, 1);

                        Grid.SetRow(Sbrd, irow);

                        if (tkr == 0)
                        {
                            Grd.Children.Add(Sbrd);
                        }
                        else if (tkr == 1)
                        {
                            tGrd.Children.Add(Sbrd);
                        }

                        // After the pair, the row counter advances. A full half triggers the same
                        // switch or closing steps as the title cells do.
                        if (tkr == 0)
                        {
                            irow++;
                            if (irow >= firstC)
                            {
                                irow = 0;
                                tkr++;

                                lFlxd.Children.Add(Grd);
                            }
                        }
                        else if (tkr == 1)
                        {
                            irow++;

                            if (irow >= secC)
                            {
                                irow = 0;
                                tkr = 0;
                                lFlxd.Children.Add(tGrd);
                                FinishPanchangTable(lFlxd, headerIndx, rws, stg, prntCGrd);
                            }
                        }
                    }
                }
            }

            // GlobalFunction.ActiveSet is cleared once every cell has been placed.
            GlobalFunction.ActiveSet = null;
        }

        // Closing steps once the right half is full: outer rules, frame, and adding to the page.
        private void FinishPanchangTable(Grid lFlxd, int headerIndx, int rws, Viewbox stg, Grid prntCGrd)
        {
            Border Sbrd;
            Border tgrd;
            int[] arrC = null;
            int[] arrCC = null;

            // Three horizontal rules span both columns: a line at the top of the heading row, one
            // under the heading row and one under the body row. Each is a Border with only a
            // 1-unit bottom edge and no child, so it collapses to a line at the top or bottom of
            // its row.
            Sbrd = new Border();
            Sbrd.BorderThickness = new Thickness(0, 0, 0, 1);
            Sbrd.CornerRadius = new CornerRadius(borderCornerRadius);
            Sbrd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Sbrd.VerticalAlignment = VerticalAlignment.Top;

            Grid.SetRow(Sbrd, 0);
            Grid.SetColumn(Sbrd, 0);
            Grid.SetColumnSpan(Sbrd, rws);
            lFlxd.Children.Add(Sbrd);

            Sbrd = new Border();
            Sbrd.BorderThickness = new Thickness(0, 0, 0, 1);
            Sbrd.CornerRadius = new CornerRadius(borderCornerRadius);
            Sbrd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Sbrd.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(Sbrd, 0);
            Grid.SetColumn(Sbrd, 0);
            Grid.SetColumnSpan(Sbrd, rws);
            lFlxd.Children.Add(Sbrd);

            Sbrd = new Border();
            Sbrd.BorderThickness = new Thickness(0, 0, 0, 1);
            Sbrd.CornerRadius = new CornerRadius(borderCornerRadius);
            Sbrd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Sbrd.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(Sbrd, headerIndx);
            Grid.SetColumn(Sbrd, 0);
            Grid.SetColumnSpan(Sbrd, rws);
            lFlxd.Children.Add(Sbrd);

            // Right-aligned vertical rules in columns 0 and 1 run through the heading and body
            // rows. They draw the divider between the halves and the right edge.
            arrC = new int[2] { 0, 1 };
            arrCC = arrC;

            for (int i = 0; i < arrCC.Length; i++)
            {
                Sbrd = new Border();
                Sbrd.BorderThickness = new Thickness(1, 0, 0, 0);
                Sbrd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                Sbrd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                Grid.SetRow(Sbrd, 0);
                Grid.SetColumn(Sbrd, arrCC[i]);
                Grid.SetRowSpan(Sbrd, headerIndx + 1);
                lFlxd.Children.Add(Sbrd);
            }

            // Without rounded corners, the frame is built from separate rules. Column index 5 is
            // past the two columns, and WPF places such a child in the last column, so this rule
            // lies on the right edge of column 1. A left edge on column 0 and another bottom rule
            // under the body row follow.
            if (!useRoundedBorder)
            {
                Sbrd = new Border();
                Sbrd.BorderThickness = new Thickness(1, 0, 0, 0);
                Sbrd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                Sbrd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                Grid.SetRow(Sbrd, 0);
                Grid.SetColumn(Sbrd, 5);
                Grid.SetRowSpan(Sbrd, headerIndx + 1);
                lFlxd.Children.Add(Sbrd);

                Sbrd = new Border();
                Sbrd.BorderThickness = new Thickness(1, 0, 0, 0);
                Sbrd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                Sbrd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                Grid.SetRow(Sbrd, 0);
                Grid.SetColumn(Sbrd, 0);
                Grid.SetRowSpan(Sbrd, headerIndx + 1);
                lFlxd.Children.Add(Sbrd);

                Sbrd = new Border();
                Sbrd.BorderThickness = new Thickness(0, 0, 0, 1);
                Sbrd.CornerRadius = new CornerRadius(borderCornerRadius);
                Sbrd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                Sbrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Sbrd.VerticalAlignment = VerticalAlignment.Bottom;

                Grid.SetRow(Sbrd, headerIndx);
                Grid.SetColumn(Sbrd, 0);
                Grid.SetColumnSpan(Sbrd, rws);
                lFlxd.Children.Add(Sbrd);
            }

            tgrd = new Border();
            // With rounded corners, the whole frame comes from tgrd's 1-unit border and corner
            // radius. Otherwise tgrd draws no border of its own.
            if (useRoundedBorder)
            {
                tgrd.BorderThickness = new Thickness(1, 1, 1, 1);
                tgrd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                tgrd.CornerRadius = new CornerRadius(borderCornerRadius);
            }

            int dbcMcl = 1;

            // These helpers receive lFlxd by reference and run before it is wrapped. The first
            // gets 2 and dbcMcl + 1 = 2 with the body row index; the second gets 1, the column
            // indexes 0, 2 and 4, and the same row index.
            AddRangeRowRules(ref lFlxd, 2, dbcMcl + 1, headerIndx);

            int sdMcl = 1;
            int[] mTx = new int[3] { 0, 2, 4 };

            AddVerticalRulesAt(ref lFlxd, sdMcl, mTx, headerIndx);

            // The nesting is lFlxd inside tgrd, inside stg, inside prntCGrd, which goes onto Page.
            // Each element takes a single parent here, so this method can run only once per table.
            tgrd.Child = lFlxd;

            stg.Child = tgrd;

            prntCGrd.Children.Add(stg);

            Page.Children.Add(prntCGrd);
        }
    }
}
