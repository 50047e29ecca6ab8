/*
 * Builds a page listing, for five muhurta categories, the days of the report year with a
 * qualifying time window, in a six-column WPF grid inside a Viewbox. For each category a fixed
 * input string is parsed and muhurtaProcess supplies candidate dates and their time slots;
 * qualifying days go into a DataTable with month banner rows between them. The row total is split
 * over six inner grids, and a second walk places category banners, month banners and date-time
 * cells, shading first-category entries inside a festival-report range. Title, headings, footer
 * note and rules finish the page, which is added to Page.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Collections;
using System.Windows.Markup;
using System.Windows.Media.Media3D;
using System.Windows.Documents;
using DallaRa;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Lays out one page of the yearly muhurta report. It computes each category's good dates
        /// for Year and lists them under month and category banners across six column grids. It
        /// shades the first category's dates that fall inside a festival-derived range and adds a
        /// footer note. pmt and pms give the left and top offsets after conversion by ScaleHorizontal and
        /// ScaleVertical, pps and p3 become the right and bottom margins, and p2 and p4 the width and
        /// height.
        /// </summary>
        private void BuildMuhurtaGrid3(double pmt, double pps, double pms, 
            double p3, double p2, double p4)
        {            
            // lft, tp, bm, wdh and hgt alias pmt, pps, p3, p2 and p4. pms has no alias and is read
            // directly when the top offset is scaled.
            double lft = pmt, tp = pps, bm = p3,
                wdh = p2, hgt = p4;

            // When IsDisabled is set, the method returns before StartPage, so no page is started
            // and nothing is added to Page.
            if (this.IsDisabled)
            {
                return;
            }

            StartPage();
            this.BaseOffset = 0;
            // ComputeScale is called with the page width and height before any scale factor is
            // read. Every font size, column width and row height below is multiplied by ScaleX,
            // ScaleY, WidthScale or HeightScale.
            ComputeScale(wdh, hgt);
            
            double lftTu = ScaleHorizontal(lft);
            double tpTu = ScaleVertical(pms);
            // The font scale is ScaleX capped at ScaleY; e.g. ScaleX 1.4 with ScaleY 1.2
            // gives 1.2.
            double fsz_cng = this.ScaleX;
            if (this.ScaleX > ScaleY)
            { fsz_cng = ScaleY; }

            #region Change Font Size
            // Chart types 0 and 11 take sizes one point below their base values, and every other
            // type takes one or two points above. Each result is truncated to int after scaling.
            // For example, BaseSize 10, Padding 0 and fsz_cng 1.2 give (10+1)*1.2 = 13.2, stored
            // as 13, for SmallFontSize2 on other types, and (10-1)*1.2 = 10.8, stored as 10, for
            // types 0 and 11.
            if (this.ChartType != 0 && this.ChartType != 11)
            {
                this.SmallFontSize2 = (int)((this.BaseSize + 1 + this.Padding) * fsz_cng);
                this.TitleFontSize = (int)((this.TitleFontBase + 2 + this.Padding) * fsz_cng);
                this.TitleFontSize2 = (int)((this.BaseSize + 2 + this.Padding) * fsz_cng);
                this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * fsz_cng);
            }
            else
            {
                this.SmallFontSize2 = (int)((this.BaseSize - 1 + this.Padding) * fsz_cng);
                this.TitleFontSize = (int)((this.TitleFontBase - 1 + this.Padding) * fsz_cng);
                this.TitleFontSize2 = (int)((this.BaseSize - 1 + this.Padding) * fsz_cng);
                this.CellFontSize = (int)((this.ValueBaseSize - 1 + this.Padding) * fsz_cng);
            }
            #endregion            

            #region 1. Create Table, Define Columns and Rows
            // tbl is the outer grid. It has six columns, a title pair of rows (0 and 1), a heading
            // row (2), one body row (3) that holds the six inner grids, and a footer row (4).
            Grid tbl = new Grid();            

            tbl.Width = wdh * this.WidthScale;
            tbl.Height = hgt * this.HeightScale;

            ColumnDefinition cd1;

            cd1 = new ColumnDefinition();
            // The six column widths total 4×107 + 2×106 = 640 units before ScaleX. The inner grids
            // built later split each width as 30 + 77 or 30 + 76, so they match these columns
            // exactly.
            cd1.Width = new System.Windows.GridLength(107 * this.ScaleX);
            tbl.ColumnDefinitions.Add(cd1);

            cd1 = new ColumnDefinition();
            cd1.Width = new System.Windows.GridLength(107 * this.ScaleX);
            tbl.ColumnDefinitions.Add(cd1);

            cd1 = new ColumnDefinition();
            cd1.Width = new System.Windows.GridLength(107 * this.ScaleX);
            tbl.ColumnDefinitions.Add(cd1);

            cd1 = new ColumnDefinition();
            cd1.Width = new System.Windows.GridLength(107 * this.ScaleX);
            tbl.ColumnDefinitions.Add(cd1);

            cd1 = new ColumnDefinition();
            cd1.Width = new System.Windows.GridLength(106 * this.ScaleX);
            tbl.ColumnDefinitions.Add(cd1);

            cd1 = new ColumnDefinition();
            cd1.Width = new System.Windows.GridLength(106 * this.ScaleX);
            tbl.ColumnDefinitions.Add(cd1);

            TextBlock tx;

            // rw tracks the index of the last row added. It starts at -1, so the first
            // RowDefinition makes it 0, and later cells are placed at rw, rw - 1 or rw + 1
            // relative to it.
            int rw = -1;
                        
            RowDefinition rd;

            #region 1st and 2nd Rows - Firm Name Caption, Festival Caption
            rd = new RowDefinition();
            tbl.RowDefinitions.Add(rd);
            rw++;
            // Rows 0 and 1 each get a fixed height of 18 units; the title TextBlock later spans
            // both.
            tbl.RowDefinitions[0].Height = new System.Windows.GridLength(18 * this.ScaleY);            
            #endregion            

            StackPanel H1 = new StackPanel();
            H1.Orientation = System.Windows.Controls.Orientation.Vertical;
            H1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            // V1 is the single-cell container that is finally added to Page. It carries the page
            // offsets as its Margin and the scaled page size, and it hosts the Viewbox.
            Grid V1 = new Grid();
            V1.RowDefinitions.Add(new RowDefinition());
            V1.ColumnDefinitions.Add(new ColumnDefinition());
            
            Viewbox box = new Viewbox();
            // The right margin takes tp (pps) as given, while left and top go through ScaleHorizontal and
            // ScaleVertical.
            V1.Margin = new System.Windows.Thickness(lftTu, tpTu, tp, bm);
            V1.Width = wdh * this.WidthScale;
            V1.Height = hgt * this.HeightScale;
            V1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // With Uniform stretch, the Viewbox scales the whole table by one factor to fit V1 and
            // keeps its proportions. Left alignment holds it against the left offset.
            box.Stretch = System.Windows.Media.Stretch.Uniform;
            #region Populate Dates from AllDates 
            // dt is the intermediate list of report entries. SrNo fixes the order across all
            // categories, and MuhurtaType is the category number 1–5. MonthNo is the month of the
            // entry. Date and Time are empty on month banner rows and filled on date rows.
            DataTable dt = new DataTable();
            // Declare DataColumn and DataRow variables.
            DataColumn clm;
            DataRow row;

            // Create new DataColumn, set DataType, ColumnName and add to DataTable.
            clm = new DataColumn("SrNo", System.Type.GetType("System.Int32"));
            dt.Columns.Add(clm);

            clm = new DataColumn("MuhurtaType", System.Type.GetType("System.Int32"));
            dt.Columns.Add(clm);

            clm = new DataColumn("MonthNo", System.Type.GetType("System.Int32"));
            dt.Columns.Add(clm);

            clm = new DataColumn("Date", System.Type.GetType("System.String"));
            dt.Columns.Add(clm);

            clm = new DataColumn("Time", System.Type.GetType("System.String"));
            dt.Columns.Add(clm);


            string str = "";
            bool recExists = false;
            string Start, End;
            Start = "";
            End = "";
            DallaRa.DtType dtDs = new DallaRa.DtType();
            // mn holds the month of the last qualifying date added, and cntr is the running SrNo
            // shared by all five categories. mn is not reset between categories. So a category
            // whose first qualifying date falls in the same month as the previous category's last
            // one gets no banner for that month. The layout loop carries mn across categories the
            // same way, so both passes see the same sequence.
            int mn = 0; int cntr = 0;
            string Csv = "";

            // The query range is the whole report year, 1 January to 31 December. Year goes
            // through Convert.ToInt32 here and again below, so it must hold an integer year.
            DateTime notBfr = new DateTime(Convert.ToInt32(this.Year), 1, 1);
            DateTime notAft = new DateTime(Convert.ToInt32(this.Year), 12, 31);

            DallaRa.DtType dtT;
            dtT = new DtType(); 
            DallaRa.DtType dtT2;
            dtT2 = new DtType();
            string dates = "";

            dtT.Day = notBfr.Day;
            dtT.Month = notBfr.Month;
            dtT.Year = notBfr.Year;

            dtT2.Day = notAft.Day;
            dtT2.Month = notAft.Month;
            dtT2.Year = notAft.Year;

            // The two DtType values are rendered with DateToStr and joined by a comma into dates.
            // dates is spliced unchanged into every category's input string.
            dates = dtT.DateToStr() + "," + dtT2.DateToStr();
            // Each pass sets Csv to a fixed input string for one category. The five strings differ
            // only in their second and third fields and in the two fields right after the dates.
            // They share the leading field, the place fields, the year range and the trailing
            // fields.
            for (int mut = 1; mut <= 5; mut++)
            {
                if (mut == 1)
                {
                    Csv = "0,1,4,28:39:00N,77:13:00E,82:30:00E,0," +
                                dates + ",4,23,-1,-1,0,-1,-1,1,0,0," +
                                "Ind.##Delhi##S";
                }
                
                else if (mut == 2)
                {
                    Csv = "0,3,2,28:39:00N,77:13:00E,82:30:00E,0," +
                                dates + ",2,8,-1,-1,0,-1,-1,1,0,0," +
                                "Ind.##Delhi##S";
                }
                else if (mut == 3)
                {
                    Csv = "0,3,1,28:39:00N,77:13:00E,82:30:00E,0," +
                                dates + ",2,8,-1,-1,0,-1,-1,1,0,0," +
                                "Ind.##Delhi##S";
                }
                else if (mut == 4)
                {
                    Csv = "0,13,1,28:39:00N,77:13:00E,82:30:00E,0," +
                                dates + ",3,8,-1,-1,0,-1,-1,1,0,0," +
                                "Ind.##Delhi##S";
                }
                else if (mut == 5)
                {
                    Csv = "0,8,1,28:39:00N,77:13:00E,82:30:00E,0," +
                                dates + ",3,8,-1,-1,0,-1,-1,1,0,0," +
                                "Ind.##Delhi##S";
                }
                // ParseInputSet reads this category's Csv. After that, the static
                // GlobalFunction.ActiveSet is cleared and set to activeSet. That shared slot
                // therefore holds activeSet for the date and time calls that follow, and it is
                // cleared again at the end of the method.
                ParseInputSet(Csv);                

                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = this.activeSet;

                this.dateMode = 1;
                // dateMode 1 is stored on the instance and passed to CallFillDates. Each row of
                // the returned dateTable is a candidate date whose first column is a date string.
                this.dateTable = this.muhurtaProcess.CallFillDates(this.dateMode);

                for (int i = 0; i < this.dateTable.Rows.Count; i++)
                {
                    str = this.dateTable.Rows[i][0].ToString();
                    // dtDs is one DtType reused for every candidate date. StrToDtType overwrites
                    // it, so dtDs.Month below always reflects the current row.
                    dtDs.StrToDtType(str);

                    this.bestTimeIndex = 0;
                    // SelectedDateIndex selects the candidate date that CallFillTime and SetRecForMuArr work
                    // on, so it must be set before both calls.
                    this.SelectedDateIndex = i;

                    // CallFillTime returns the selected date's time slots in timeTable and fills
                    // timeBuffer and timeIndexes through out parameters. timeBuffer is indexed in
                    // step with the timeTable rows in the loop below.
                    this.timeTable = this.muhurtaProcess.CallFillTime(this.SelectedDateIndex, out this.timeBuffer, 
                        out this.timeIndexes);

                    this.recordResult = this.muhurtaProcess.SetRecForMuArr((Byte)2, this.SelectedDateIndex, 0);

                    // Start, End and recExists are reset for each date. Start takes column 0 of
                    // the first slot whose timeBuffer value is 0, and End is overwritten with
                    // column 1 of every such slot. The range therefore runs from the first
                    // zero-flag slot to the last and includes any slots in between. For example,
                    // flags 0, 1, 0 over 06:00-07:00, 07:00-08:00 and 08:00-09:00 give
                    // 06:00-09:00.
                    recExists = false; Start = ""; End = "";
                    for (int j = 0; j < this.timeTable.Rows.Count; j++)
                    {
                        str = this.timeTable.Rows[j][0].ToString();
                        if (this.timeBuffer[j] == 0)
                        {
                            if (!recExists)
                            {
                                Start = str;
                                recExists = true;
                                str = this.timeTable.Rows[j][1].ToString();
                                End = str;
                            }
                            else
                            {
                                str = this.timeTable.Rows[j][1].ToString();
                                End = str;
                            }
                        }
                    }
                    // A date is listed only when at least one of its slots had timeBuffer 0.
                    // Otherwise Start stays empty and the date adds no row.
                    if (Start != "" && End != "")
                    {
                        // On the first qualifying date of a new month, a banner row with empty
                        // Date and Time is added first and takes its own SrNo. The layout loop
                        // therefore finds each banner immediately before that month's first date
                        // row.
                        if (dtDs.Month != mn)
                        {
                            mn = dtDs.Month;
                            cntr++;
                            row = dt.NewRow();
                            row["SrNo"] = cntr;
                            row["MuhurtaType"] = mut;
                            row["MonthNo"] = dtDs.Month;
                            row["Date"] = "";
                            row["Time"] = "";
                            dt.Rows.Add(row);
                        }
                        cntr++;
                        row = dt.NewRow();
                        row["SrNo"] = cntr;
                        row["MuhurtaType"] = mut;
                        row["MonthNo"] = dtDs.Month;
                        // Date keeps only the text before the first '/' of the candidate date
                        // string. The layout loop converts it with Convert.ToInt32 and uses it as
                        // the day of month.
                        row["Date"] = this.dateTable.Rows[i][0].ToString().Split('/')[0];
                        row["Time"] = Start + "-" + End;
                        dt.Rows.Add(row);
                    }
                }
            }
            // ttlRec counts month banners and date rows, plus one category banner for each
            // category with entries, as placed in the layout loop.
            int ttlRec = cntr;
            for (int mut = 1; mut <= 5; mut++)
            {
                if (dt.Select("MuhurtaType=" + mut).Length > 0)
                { ttlRec++; }
            }
            // div1 is the whole number of entries per column. For example, ttlRec 20 gives div1 =
            // 3 with 2 left over.
            int div1 = Convert.ToInt32(Math.Floor(ttlRec
                            / (double)6));

            int cItem1 = 0, cItem2 = 0, cItem3 = 0, cItem4 = 0,
                cItem5 = 0, cItem6 = 0;

            // Leftover entries go one each to the leftmost columns. With ttlRec 20: 20 - 18 = 2 >
            // 0 adds one to cItem1, and 20 - 19 = 1 > 0 adds one to cItem2. Then 20 - 20 = 0 stops
            // there, giving 4, 4, 3, 3, 3, 3, which sums to 20.
            if (ttlRec == div1 * 6)
            {
                cItem4 = cItem3 = cItem2 =
                    cItem1 = cItem5 = cItem6 = div1;
            }
            else
            {
                cItem4 = cItem3 = cItem2 =
                    cItem1 = cItem5 = cItem6 = div1;

                if ((ttlRec - (div1 * 6)) >
                            0)
                { cItem1++; }
                if ((ttlRec - ((div1 * 6) +
                            1)) >
                            0)
                { cItem2++; }
                if ((ttlRec - ((div1 * 6) +
                            2)) >
                            0)
                { cItem3++; }
                if ((ttlRec - ((div1 * 6) +
                            3)) >
                            0)
                { cItem4++; }
                if ((ttlRec - ((div1 * 6) +
                            4)) >
                            0)
                { cItem5++; }
                if ((ttlRec - ((div1 * 6) +
                            5)) >
                            0)
                { cItem6++; }
            }

            // The PrnMuhurtaRpt resource is split by SplitResourceText. Element 0 goes into the
            // title here, and the elements after it become the category banner labels further
            // down.
            str = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources)[0];
            rd = new RowDefinition();
            tbl.RowDefinitions.Add(rd);
            rw++;
            tbl.RowDefinitions[1].Height = new System.Windows.GridLength(18 * this.ScaleY);
            // Chart types other than 0 and 11 build the title from three Runs. The first is the
            // bold title text in the zch font, then a smaller run (TitleFontSize - 4) in zdx with
            // the year, then a bold fixed run in zch. Types 0 and 11 instead get one bold zdx
            // TextBlock holding title, year and place. The year shown comes from StartDate, not
            // from the Year used for the queries.
            if (this.ChartType != 0 && this.ChartType != 11)
            {
                tx = new TextBlock();

                tx.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);

                // Placed at rw - 1 = 0 with a row span of two, the title covers rows 0 and 1
                // across all six columns.
                Grid.SetRow(tx, rw - 1);
                Grid.SetRowSpan(tx, 2);
                Grid.SetColumn(tx, 0);
                Grid.SetColumnSpan(tx, 6);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                Run run0 = new Run();
                run0.FontSize = this.TitleFontSize;
                run0.FontFamily = this.Fonts.zch;
                run0.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                run0.FontWeight = FontWeights.Bold;
                run0.Text = str;

                tx.Inlines.Add(run0);

                run0 = new Run();
                run0.FontSize = this.TitleFontSize - 4;
                run0.FontFamily = this.Fonts.zdx;
                run0.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                run0.Text = " - " + StartDate.Year + ", ";
                tx.Inlines.Add(run0);

                run0 = new Run();
                run0.FontSize = this.TitleFontSize;
                run0.FontFamily = this.Fonts.zch;
                run0.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                run0.FontWeight = FontWeights.Bold;
                run0.Text = "fnYYkh";
                tx.Inlines.Add(run0);
                tbl.Children.Add(tx);
            }
            else
            {
                tx = new TextBlock();

                tx.FontSize = this.TitleFontSize;
                tx.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                tx.FontFamily = this.Fonts.zdx;
                tx.FontWeight = FontWeights.Bold;

                Grid.SetRow(tx, rw - 1);
                Grid.SetRowSpan(tx, 2);
                Grid.SetColumn(tx, 0);                
                Grid.SetColumnSpan(tx, 6);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                tx.Text = str + " - " + StartDate.Year + ", Delhi";
                tbl.Children.Add(tx);
            }
            rd = new RowDefinition();
            tbl.RowDefinitions.Add(rd);
            rw++;
            // Row 2 is the heading row, 16 units high. Each of the six columns gets a horizontal
            // StackPanel with the Date and Time labels, which come from element 0 of their
            // resources and are held in Latitudes.
            tbl.RowDefinitions[2].Height = new System.Windows.GridLength(16 * this.ScaleY);
            this.Latitudes = new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Date"), ref 
                                LanguageResources)[0],
                                ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref 
                                LanguageResources)[0] };
            for (Byte k = 0; k < 6; k++)
            {
                StackPanel sp1 = new StackPanel();
                sp1.Orientation = System.Windows.Controls.Orientation.Horizontal;
                sp1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                Grid.SetRow(sp1, rw);
                Grid.SetColumn(sp1, k);

                for (Byte j = 0; j < this.Latitudes.Length; j++)
                {
                    tx = new TextBlock();
                    tx.FontSize = this.TitleFontSize2;
                    tx.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    tx.FontFamily = this.Fonts.zch;
                    tx.FontWeight = FontWeights.Bold;
                    // Each label gets a 2-unit left margin and two trailing spaces, which keeps
                    // the Date and Time words apart inside the column.
                    tx.Margin = new Thickness(2,0,0,0);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Text = this.Latitudes[j] + "  ";
                    sp1.Children.Add(tx);
                }
                tbl.Children.Add(sp1);
            }
            // Row 3 gets no explicit height, so it takes the default star height and receives
            // whatever the fixed-height rows leave. All six inner grids sit in this row.
            rd = new RowDefinition();
            tbl.RowDefinitions.Add(rd);
            rw++;

            #endregion 

            #region 1. Column 0, 1. Row - 
            //                                  Start of Big Fill
            Grid tbl1 = new Grid();
            // Each inner grid has a 30-unit date column and a 77- or 76-unit time column. It also
            // has exactly its planned number of rows (cItem1 … cItem6), so its row count matches
            // the entries assigned to that column.
            ColumnDefinition cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(30 * this.ScaleX);
            tbl1.ColumnDefinitions.Add(cd2);
            cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(77 * this.ScaleX);
            tbl1.ColumnDefinitions.Add(cd2);

            // The rows get no explicit heights, so each takes an equal star share of the body
            // row's height. A column with fewer entries therefore shows taller rows.
            for (int j = 0; j < cItem1; j++)
            {
                RowDefinition rd2 = new RowDefinition();

                tbl1.RowDefinitions.Add(rd2);
            }

            Grid tbl2 = new Grid();
            cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(30 * this.ScaleX);
            tbl2.ColumnDefinitions.Add(cd2);
            cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(77 * this.ScaleX);
            tbl2.ColumnDefinitions.Add(cd2);
            for (int j = 0; j < cItem2; j++)
            {
                RowDefinition rd2 = new RowDefinition();
                tbl2.RowDefinitions.Add(rd2);
            }
            Grid tbl3 = new Grid();
            cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(30 * this.ScaleX);
            tbl3.ColumnDefinitions.Add(cd2);
            cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(77 * this.ScaleX);
            tbl3.ColumnDefinitions.Add(cd2);
            for (int j = 0; j < cItem3; j++)
            {
                RowDefinition rd2 = new RowDefinition();
                tbl3.RowDefinitions.Add(rd2);
            }
            Grid tbl4 = new Grid();
            cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(30 * this.ScaleX);
            tbl4.ColumnDefinitions.Add(cd2);
            cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(77 * this.ScaleX);
            tbl4.ColumnDefinitions.Add(cd2);
            for (int j = 0; j < cItem4; j++)
            {
                RowDefinition rd2 = new RowDefinition();
                tbl4.RowDefinitions.Add(rd2);
            }
            Grid tbl5 = new Grid();
            cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(30 * this.ScaleX);
            tbl5.ColumnDefinitions.Add(cd2);
            cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(76 * this.ScaleX);
            tbl5.ColumnDefinitions.Add(cd2);
            for (int j = 0; j < cItem5; j++)
            {
                RowDefinition rd2 = new RowDefinition();
                tbl5.RowDefinitions.Add(rd2);
            }
            Grid tbl6 = new Grid();
            cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(30 * this.ScaleX);
            tbl6.ColumnDefinitions.Add(cd2);
            cd2 = new ColumnDefinition();
            cd2.Width = new System.Windows.GridLength(76 * this.ScaleX);
            tbl6.ColumnDefinitions.Add(cd2);
            for (int j = 0; j < cItem6; j++)
            {
                RowDefinition rd2 = new RowDefinition();
                tbl6.RowDefinitions.Add(rd2);
            }

            Grid.SetRow(tbl1, rw);
            Grid.SetColumn(tbl1, 0);
            Grid.SetRow(tbl2, rw);
            Grid.SetColumn(tbl2, 1);
            Grid.SetRow(tbl3, rw);
            Grid.SetColumn(tbl3, 2);
            Grid.SetRow(tbl4, rw);
            Grid.SetColumn(tbl4, 3);
            Grid.SetRow(tbl5, rw);
            Grid.SetColumn(tbl5, 4);
            Grid.SetRow(tbl6, rw);
            Grid.SetColumn(tbl6, 5);

            // col_cnt is the inner grid currently being filled (0–5), and cItem is its next free
            // row. mn3 and mn track the last category and month placed, so a banner is emitted
            // whenever either changes. mn is reset here because it still holds the last month from
            // the query loop.
            int col_cnt = 0;
            int mn3 = 0;
            mn = 0;
            int cItem = 0;

            Border brdr;

            // mut1 holds the PrnMuhurtaRpt elements after the title. It is indexed with mut - 1,
            // so the resource needs at least five elements after the title.
            string[] mut1 = 
                                ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRpt"), ref LanguageResources).Skip(1).ToArray();

            // The yearly festival report is requested for 1 January of Year with fName and the
            // arguments 2 and 0, and it returns five hashtables. Only hr2 is read below; its keys
            // 0 and 1 give the start and end of the shading range.
            DallaRa.Panchang pnc = new DallaRa.Panchang();
            DallaRa.DtType dtX = new DallaRa.DtType();
            DateTime dt1 = new DateTime(Convert.ToInt32(this.Year), 1, 1);
            dtX.Day = dt1.Day;
            dtX.Month = dt1.Month;
            dtX.Year = dt1.Year;

            string fName = "For Important Muhurta";

            DateTime md1 = new DateTime();
            DateTime md2 = new DateTime();
            DallaRa.DtType dtztCmp;
            dtztCmp = new DtType();

            Hashtable htr1;
            Hashtable hr2;
            Hashtable hr3;
            Hashtable hr4;
            Hashtable hr5;

            pnc.PanchangYearlyFestivalReport(dtX, fName, 2, out htr1, 
                    out hr2, out hr3, out hr4, out hr5, 0);

            // md1 and md2 are set only on the first pass, and only the first category's banners
            // and cells are compared with them.
            for (int mut = 1; mut <= 5; mut++)
            {
                if (mut == 1)
                {
                    // hr2[0] and hr2[1] must both be present and parse through StrToDtType into a
                    // valid date, since they go straight into the DateTime constructor.
                    dtztCmp.StrToDtType(hr2[0].ToString());
                    md1 = new DateTime(Convert.ToInt32(dtztCmp.Year), 
                        Convert.ToInt32(dtztCmp.Month), 
                        Convert.ToInt32(dtztCmp.Day));

                    dtztCmp.StrToDtType(hr2[1].ToString());
                    md2 = new DateTime(Convert.ToInt32(dtztCmp.Year),
                        Convert.ToInt32(dtztCmp.Month),
                        Convert.ToInt32(dtztCmp.Day));
                }

                // Rows are read per category in SrNo order, which reproduces the query loop's
                // insertion order: each month banner row is followed by that month's date rows.
                DataRow[] rs = dt.Select("MuhurtaType=" + mut, "SrNo ASC");
                for (int i = 0; i < rs.Length; i++)
                {
                    // mn3 starts at 0 and categories are 1–5, so the first row of each category
                    // adds a banner first. The banner spans both columns and shows the category
                    // label in the command-button colours.
                    if (mn3 != Convert.ToInt32(rs[i]["MuhurtaType"]))
                    {
                        mn3 = Convert.ToInt32(rs[i]["MuhurtaType"]);

                        #region Row 0
                        brdr = new Border();
                        brdr.BorderThickness = new Thickness(0.25, 0.25, 0.25, 0.25);
                        brdr.Background = new SolidColorBrush(ChartData.ChartColors.CommandButtonBackground);
                        brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                        tx = new TextBlock();
                        tx.FontSize = (this.SmallFontSize2);
                        tx.Foreground = new SolidColorBrush(ChartData.ChartColors.CommandButtonForeground);
                        tx.FontFamily = this.Fonts.zch;
                        tx.FontWeight = FontWeights.Bold;
                        tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        tx.Text = mut1[mut-1];
                        brdr.Child = tx;

                        Grid.SetColumn(brdr, 0);
                        Grid.SetRow(brdr, cItem);
                        Grid.SetColumnSpan(brdr, 2);
                        #endregion

                        // Each placed item takes row cItem of the current inner grid. When cItem
                        // reaches that grid's planned count, the grid is added to tbl, cItem
                        // returns to 0 and filling moves to the next grid. The sixth grid is not
                        // added here.
                        if (col_cnt == 0)
                        {
                            tbl1.Children.Add(brdr);

                            cItem++;
                            if (cItem >= cItem1)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl1);
                            }
                        }
                        else if (col_cnt == 1)
                        {
                            tbl2.Children.Add(brdr);

                            cItem++;
                            if (cItem >= cItem2)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl2);
                            }
                        }
                        else if (col_cnt == 2)
                        {
                            tbl3.Children.Add(brdr);

                            cItem++;
                            if (cItem >= cItem3)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl3);
                            }
                        }
                        else if (col_cnt == 3)
                        {
                            tbl4.Children.Add(brdr);

                            cItem++;
                            if (cItem >= cItem4)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl4);
                            }
                        }
                        else if (col_cnt == 4)
                        {
                            tbl5.Children.Add(brdr);

                            cItem++;
                            if (cItem >= cItem5)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl5);
                            }
                        }
                        else if (col_cnt == 5)
                        {
                            tbl6.Children.Add(brdr);

                            cItem++;
                            if (cItem >= cItem6)
                            {
                                cItem = 0;
                                col_cnt++;
                            }
                        }
                    }
                    #region Month No.
                    // A change in MonthNo marks a banner row from dt. rs[i + 1] is then the first
                    // date row of that month, because the query loop always adds a date row right
                    // after each banner.
                    if (mn != Convert.ToInt32(rs[i]["MonthNo"]))
                    {
                        mn = Convert.ToInt32(rs[i]["MonthNo"]);

                        brdr = new Border();
                        brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                        // For the first category, the month banner is shaded when that month's
                        // first listed date lies within md1..md2 inclusive. For example, with a
                        // range of 10–20 March, a March banner whose first date is the 15th gets
                        // the zaa background, while one whose first date is the 5th does not.
                        if (mut == 1)
                        {
                            DateTime cpr=new DateTime(Convert.ToInt32(this.Year), mn, Convert.ToInt32(rs[i+1]["Date"]));
                            if (md1.CompareTo(cpr) <= 0)
                            {
                                if(md2.CompareTo(cpr) >= 0)
                                    brdr.Background = new SolidColorBrush(ChartData.ChartColors.zaa);
                            }
                        }

                        tx = new TextBlock();
                        tx.FontSize = (this.SmallFontSize2);
                        tx.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        tx.FontFamily = this.Fonts.zch;
                        tx.FontWeight = FontWeights.Bold;
                        tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // MonthNames is indexed by month number minus one, so it needs at least twelve
                        // entries for months 1–12.
                        tx.Text = this.MonthNames[mn-1];
                        brdr.Child = tx;

                        Grid.SetColumn(brdr, 0);
                        Grid.SetRow(brdr, cItem);
                        Grid.SetColumnSpan(brdr, 2);

                        if (col_cnt == 0)
                        {
                            tbl1.Children.Add(brdr);
                            cItem++;
                            if (cItem >= cItem1)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl1);
                            }
                        }
                        else if (col_cnt == 1)
                        {
                            tbl2.Children.Add(brdr);
                            cItem++;
                            if (cItem >= cItem2)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl2);
                            }
                        }
                        else if (col_cnt == 2)
                        {
                            tbl3.Children.Add(brdr);
                            cItem++;
                            if (cItem >= cItem3)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl3);
                            }
                        }
                        else if (col_cnt == 3)
                        {
                            tbl4.Children.Add(brdr);
                            cItem++;
                            if (cItem >= cItem4)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl4);
                            }
                        }
                        else if (col_cnt == 4)
                        {
                            tbl5.Children.Add(brdr);
                            cItem++;
                            if (cItem >= cItem5)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl5);
                            }
                        }
                        else if (col_cnt == 5)
                        {
                            tbl6.Children.Add(brdr);
                            cItem++;
                            if (cItem >= cItem6)
                            {
                                cItem = 0;
                                col_cnt++;
                            }
                        }
                    }
                    else
                    {
                        // A date row adds two cells to the same inner row: the day in column 0 and
                        // the Start-End time in column 1. For the first category, each cell is
                        // shaded on the same md1..md2 test.
                        brdr = new Border();
                        if (mut == 1)
                        {
                            // cpr combines Year, the current month and the stored day. The day
                            // must be valid for that month, or the DateTime constructor throws.
                            DateTime cpr = new DateTime(Convert.ToInt32(this.Year), mn, Convert.ToInt32(rs[i]["Date"]));
                            if (md1.CompareTo(cpr) <= 0)
                            {
                                if (md2.CompareTo(cpr) >= 0)
                                    brdr.Background = new SolidColorBrush(ChartData.ChartColors.zaa);
                            }
                        }

                        brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        tx = new TextBlock();
                        // Date and time cells use CellFontSize in the zdx font and the text
                        // colour, unlike the bold zch banners.
                        tx.FontSize = (this.CellFontSize);
                        tx.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tx.FontFamily = this.Fonts.zdx;
                        tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        tx.Text = rs[i]["Date"].ToString();
                        brdr.Child = tx;

                        Grid.SetColumn(brdr, 0);
                        Grid.SetRow(brdr, cItem);

                        if(col_cnt == 0)
                            tbl1.Children.Add(brdr);
                        else if(col_cnt == 1)
                            tbl2.Children.Add(brdr);
                        else if(col_cnt == 2)
                            tbl3.Children.Add(brdr);
                        else if(col_cnt == 3)
                            tbl4.Children.Add(brdr);
                        else if(col_cnt == 4)
                            tbl5.Children.Add(brdr);
                        else if(col_cnt == 5)
                            tbl6.Children.Add(brdr);

                        brdr = new Border();
                        brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        if (mut == 1)
                        {
                            DateTime cpr = new DateTime(Convert.ToInt32(this.Year), mn, Convert.ToInt32(rs[i]["Date"]));
                            if (md1.CompareTo(cpr) <= 0)
                            {
                                if (md2.CompareTo(cpr) >= 0)
                                    brdr.Background = new SolidColorBrush(ChartData.ChartColors.zaa);
                            }
                        }

                        tx = new TextBlock();
                        tx.FontSize = (this.CellFontSize);
                        tx.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tx.FontFamily = this.Fonts.zdx;
                        tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        tx.Text = rs[i]["Time"].ToString();
                        brdr.Child = tx;

                        Grid.SetColumn(brdr, 1);
                        Grid.SetRow(brdr, cItem);

                        if (col_cnt == 0)
                            tbl1.Children.Add(brdr);
                        else if (col_cnt == 1)
                            tbl2.Children.Add(brdr);
                        else if (col_cnt == 2)
                            tbl3.Children.Add(brdr);
                        else if (col_cnt == 3)
                            tbl4.Children.Add(brdr);
                        else if (col_cnt == 4)
                            tbl5.Children.Add(brdr);
                        else if (col_cnt == 5)
                            tbl6.Children.Add(brdr);
                    
                        // The row cursor advances only after both cells are placed, so a date and
                        // its time always share one row and the pair counts as one entry toward
                        // the column's planned count.
                        if(col_cnt == 0)
                        {
                            cItem++;
                            if (cItem >= cItem1)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl1);
                            }
                        }
                        else if(col_cnt == 1)
                        {
                            cItem++;
                            if (cItem >= cItem2)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl2);
                            }
                        }
                        else if(col_cnt == 2)
                        {
                            cItem++;
                            if (cItem >= cItem3)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl3);
                            }
                        }
                        else if(col_cnt == 3)
                        {
                            cItem++;
                            if (cItem >= cItem4)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl4);
                            }
                        }
                        else if(col_cnt == 4)
                        {
                            cItem++;
                            if (cItem >= cItem5)
                            {
                                cItem = 0;
                                col_cnt++;
                                tbl.Children.Add(tbl5);
                            }
                        }
                        else if(col_cnt == 5)
                        {
                            cItem++;
                            if (cItem >= cItem6)
                            {
                                cItem = 0;
                                col_cnt++;
                            }
                        }
                    }
                    #endregion
                }
            }
            // tbl6 is added once after all entries are placed, since filling the sixth column
            // never adds it in the loop above.
            tbl.Children.Add(tbl6);
            #endregion
            #endregion
            
            #region Last Row - Power By 
            // The footer becomes row 4, 16 units high. It holds the first element of
            // PrnMuhurtaRptNote across all six columns with a 10-unit left margin.
            rd = new RowDefinition();
            tbl.RowDefinitions.Add(rd);
            rw++;
            tbl.RowDefinitions[rw].Height = new System.Windows.GridLength(16 * this.ScaleY);
            tx = new TextBlock();
            tx.FontSize = this.SmallFontSize2;
            tx.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            tx.FontFamily = this.Fonts.zch;
            tx.FontWeight = FontWeights.Bold;
            tx.Margin = new System.Windows.Thickness(10, 0, 0, 0);
            Grid.SetRow(tx, rw);
            Grid.SetColumn(tx, 0);
            Grid.SetColumnSpan(tx, 6);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            tx.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnMuhurtaRptNote"), ref LanguageResources)[0];
            tbl.Children.Add(tx);
            #endregion

            #region 1. Outer (Rectangle Border) Line
            //  Border - 0.Left, 1.Upper, 2.Right and 3.Lower
            brdr = new Border();
            // Three horizontal rules follow: the top and bottom edges of heading row 2, and the
            // bottom edge of body row rw - 1 = 3. Each is a childless Border with only a 1-unit
            // bottom thickness, aligned to the top or bottom of its row.
            brdr = new Border();
            brdr.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            brdr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(brdr, 2);
            Grid.SetColumn(brdr, 0);
            Grid.SetColumnSpan(brdr, 6);
            tbl.Children.Add(brdr);

            brdr = new Border();
            brdr.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            brdr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(brdr, 2);
            Grid.SetColumn(brdr, 0);
            Grid.SetColumnSpan(brdr, 6);
            tbl.Children.Add(brdr);

            brdr = new Border();
            brdr.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            brdr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(brdr, rw-1);
            Grid.SetColumn(brdr, 0);
            Grid.SetColumnSpan(brdr, 6);
            tbl.Children.Add(brdr);

            //  Border - 0.Left, 1.Upper, 2.Right and 3.Lower
            int[] cols1 = new int[] { 0, 1, 2, 3, 4 };
            // Columns 0–4 each get a 1-unit rule at their right edge, starting at row 2 and
            // spanning rw - 2 = 2 rows. These rules divide the heading and body rows into six
            // columns, while the footer row stays undivided.
            for (int kt = 0; kt < cols1.Length; kt++)
            {
                brdr = new Border();
                brdr.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 2);
                Grid.SetColumn(brdr, cols1[kt]);
                Grid.SetRowSpan(brdr, rw - 2);
                tbl.Children.Add(brdr);
            }

            // Without BordersEnabled the outer frame is drawn piece by piece: right and left edges from row
            // 2 down, plus a rule under the footer. With BordersEnabled the outer Border draws the whole
            // frame with rounded corners instead.
            if (!BordersEnabled)
            {
                brdr = new Border();
                brdr.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 2);
                Grid.SetColumn(brdr, 5);
                // A span of rw + 1 = 5 from row 2 is more rows than remain, and Grid limits a span
                // to the rows present. These edges therefore run down through the footer row.
                Grid.SetRowSpan(brdr, rw+1);
                tbl.Children.Add(brdr);

                brdr = new Border();
                brdr.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 2);
                Grid.SetColumn(brdr, 0);
                Grid.SetRowSpan(brdr, rw + 1);
                tbl.Children.Add(brdr);

                brdr = new Border();
                brdr.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
                brdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                brdr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(brdr, rw);
                Grid.SetColumn(brdr, 0);
                Grid.SetColumnSpan(brdr, 6);
                tbl.Children.Add(brdr);
            }

            // outer always wraps tbl. Only when BordersEnabled is set does it get a 1-unit border
            // and BorderRadius corners; otherwise it draws nothing of its own.
            Border outer = new Border();
            if (BordersEnabled)
            {
                outer.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                outer.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                outer.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }
            #endregion

            #region Row and Column Rules
            int j1 = 1;
            // Both rule helpers receive tbl by ref with rw as the last row index. AddRangeRowRules
            // gets 2 and j1 + 1 = 2, and AddVerticalRulesAt gets 1 and columns 0, 2 and 4. Both
            // run before tbl is placed in outer.
            AddRangeRowRules(ref tbl, 2, j1 + 1, rw);

            int[] cols2 = new int[] { 0, 2, 4 };
            AddVerticalRulesAt(ref tbl, 1, cols2, rw);

            #endregion
            // The final nesting is Page > V1 > Viewbox > outer > tbl > inner grids. V1 supplies
            // the page offsets, and the Viewbox scales everything to V1's size.
            outer.Child = tbl;

            box.Child = outer;
            V1.Children.Add(box);
            this.Page.Children.Add(V1);
            // The shared GlobalFunction.ActiveSet is set back to null once the page is built, so
            // the last category's set is not left in the static slot.
            DallaRa.GlobalFunction.ActiveSet = null;
        }
    }
}
