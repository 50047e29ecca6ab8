/*
 * Builds one printed page: a two-column WPF table with one row for each of the twelve entries in
 * RasiNames. Each cell lists the dates in a range that pass a sign-distance filter, and days on
 * which a sign changes carry the change time. BuildMuhurtaGrid2 first sizes fonts from the page
 * scale. It then turns the location, the date range and a time window read from MuhurthaAccess
 * into a comma-separated input string for ParseInputSet. A first pass walks dateTable through
 * muhurtaProcess and reduces each date to the start sign, end sign and first change time of
 * Rasi[1] and Rasi[2]; a second pass reuses that table twelve times to fill the cells. Transit
 * records between the start and end dates give a set of groups used only in the second column's
 * headings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using DallaRa;


namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Only left and top are converted with ToHorizontalOffset and ToVerticalOffset; right and
        /// bottom go into the margin Thickness unchanged. pageWidth and pageHeight size both the
        /// outer container and the table through WidthScale and HeightScale. When IsDisabled is set
        /// the method returns before StartPage and leaves the page untouched. Otherwise, if it runs
        /// to the end, it appends exactly one element to Page.Children. It also overwrites several
        /// class fields (Latitudes, dateIndex, bestTimeIndex, timeTable, timeBuffer, timeIndexes,
        /// recordResult) as it runs.
        /// </summary>
        private void BuildMuhurtaGrid2(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            double leftValue = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            if (IsDisabled)
                return;
            // The order matters here: the offsets and font sizes below are derived only after
            // ComputeScale has been given the page size.
            StartPage();
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            double leftMargin = ToHorizontalOffset(leftValue);

            double topMargin = ToVerticalOffset(top);

            // The smaller of the two axis scales sizes all text, so fonts shrink with the tighter
            // direction; e.g. ColumnScale 1.2 and RowScale 0.9 give 0.9.
            double scale = ColumnScale;
            if (ColumnScale > RowScale)
                scale = RowScale;
            // ChartType 0 and 11 take the else branch, where TitleFontSize2 is based on
            // HeaderBaseSize rather than BaseSize. The (int) cast truncates: with BaseSize 10,
            // Padding 1 and scale 0.9, (10 + 2 + 1) * 0.9 = 11.7 becomes 11.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 2 + Padding) * scale);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 2 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)((TitleBaseSize - 1 + Padding) * scale);
                TitleFontSize2 = (int)((HeaderBaseSize - 1 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            }
            // Rows are added one at a time, and idx always holds the index of the row just added.
            // A new row is therefore placed at idx after the increment. After the two title rows
            // idx is 1, after the heading row it is 2, and the twelve sign rows take 3 to 14.
            Grid blt = new Grid();
            blt.Width = pageWidth * WidthScale;
            blt.Height = pageHeight * HeightScale;

            ColumnDefinition rc = new ColumnDefinition();
            // Column widths use only ColumnScale and row heights only RowScale, so the two
            // directions scale independently before the Viewbox fits the whole table.
            rc.Width = new GridLength(285 * ColumnScale);
            blt.ColumnDefinitions.Add(rc);
            rc = new ColumnDefinition();
            rc.Width = new GridLength(355 * ColumnScale);
            blt.ColumnDefinitions.Add(rc);

            // Starts at -1 so that the first increment makes idx point at row 0.
            int idx = -1;
            blt.RowDefinitions.Add(new RowDefinition());
            idx++;
            // Rows 0 and 1 are the two 18-unit title rows; the non-0/11 title spans both of them.
            blt.RowDefinitions[0].Height = new GridLength(18 * RowScale);
            blt.RowDefinitions.Add(new RowDefinition());
            idx++;
            blt.RowDefinitions[1].Height = new GridLength(18 * RowScale);

            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Vertical;
            sp.HorizontalAlignment = HorizontalAlignment.Center;

            Grid img1row = new Grid();
            img1row.RowDefinitions.Add(new RowDefinition());
            img1row.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb;
            TextBlock tx;
            Run runtitle1;
           
            // img1row is the page-level container: its margins position the table, and the Viewbox
            // inside it scales the whole table uniformly into the remaining space, anchored to the
            // left.
            img1row.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            img1row.Width = pageWidth * WidthScale;
            img1row.Height = pageHeight * HeightScale;
            img1row.HorizontalAlignment = HorizontalAlignment.Stretch;

            vb = new Viewbox();
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = Stretch.Uniform;

            System.Windows.Media.FontFamily tmpfm = new System.Windows.Media.FontFamily();
            tmpfm = Fonts.EnglishFont;

            // The input string for ParseInputSet is assembled field by field, and the comma
            // positions carry meaning, so any new field must keep this order. Latitude, longitude
            // and zone come from MaleSet, followed by StartDate and EndDate as date strings.
            string patta = GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," +
                                        GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," +
                                        GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();
            patta = "0,20,1," + patta + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
            // s1 holds the start labels and s0 the end labels in different orders, and a label's
            // position in its own table is the number written into the string. E.g. FromTime
            // "SR+2" gives 2 from s1, while ToTime "SS" gives 8 from s0 (and 17 would be its
            // position in s1).
            string[] s0 = { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8", "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR" };
            string[] s1 = { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8", "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8" };
            DataTable ldtTimeSettings = new DataTable();
            // Reads the configured time window for CategoryIndex 20, SubIndex 1. Rows[0] is read
            // with no row check, so an empty result throws IndexOutOfRangeException before
            // anything is drawn.
            ldtTimeSettings = DBModule.GetDataTable("Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=20 and SubIndex=1", "LeoMaster", true);
            byte sidx1 = 0, sidx2 = 0;
            // The comparison is exact and case-sensitive. A label found in neither place leaves
            // its index at 0, i.e. "SR" for the start and "SS-8" for the end. Both tables have 26
            // entries, so the byte cast always fits.
            for (int i = 0; i < s1.Length; i++)
            {
                if (ldtTimeSettings.Rows[0]["FromTime"].ToString() == s1[i])
                {
                    sidx1 = (byte)i;
                    break;
                }
            }
            for (int j = 0; j < s0.Length; j++)
            {
                if (ldtTimeSettings.Rows[0]["ToTime"].ToString() == s0[j])
                {
                    sidx2 = (byte)j;
                    break;
                }
            }
            // The two indexes follow the date range as plain decimal numbers, each followed by a
            // comma.
            patta = patta + sidx1.ToString() + "," + sidx2.ToString() + ",";

            // The fixed tail closes the string, and the city name sits between the two ## markers.
            patta += "-1,-1,0,-1,-1,1,0,0,Ind.##" + GlobalFunction.MaleSet.City + "##S";
            

            // ParseInputSet is called here, before pass 1 reads dateTable and muhurtaProcess.
            ParseInputSet(patta);
            DataTable ldt1 = new DataTable();
            GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref ldt1, (byte)CategoryIndex);
            ldt1.Select("SubIndex=" + subIndex);
            string bg = "";
            

            // Charts other than 0 and 11 get a HindiFont title made of a fixed run plus a city
            // run. Delhi and Ujjain each get their own fixed HindiFont text. Any other city is
            // printed as stored in MaleSet.City, in tmpfm and four points smaller. The city test
            // is an exact, case-sensitive string comparison.
            if (ChartType != 0 && ChartType != 11)
            {
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                // idx is 1 at this point, so the title starts at row 0 and, with RowSpan 2, covers
                // both title rows.
                Grid.SetRow(tx, idx - 1);
                Grid.SetRowSpan(tx, 2);
                Grid.SetColumn(tx, 0);
                // WPF clamps a span to the columns that exist, so ColumnSpan 3 makes the title
                // cover both columns.
                Grid.SetColumnSpan(tx, 3);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                runtitle1 = new Run();
                runtitle1.FontSize = TitleFontSize;
                runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                runtitle1.FontFamily = Fonts.HindiFont;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                runtitle1.Text = "f=cy 'kqf) d¨\"Bd & ";
                tx.Inlines.Add(runtitle1);
                
                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    runtitle1 = new Run();
                    runtitle1.FontSize = TitleFontSize;
                    runtitle1.FontFamily = Fonts.HindiFont;
                    runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                    runtitle1.Text = "fnYyh";
                    tx.Inlines.Add(runtitle1);
                }
                else if (GlobalFunction.MaleSet.City == "Ujjain")
                {
                    runtitle1 = new Run();
                    runtitle1.FontSize = TitleFontSize;
                    runtitle1.FontFamily = Fonts.HindiFont;
                    runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                    runtitle1.Text = "mTtSu";
                    tx.Inlines.Add(runtitle1);
                }
                else
                {
                    runtitle1 = new Run();
                    runtitle1.FontSize = TitleFontSize - 4;
                    runtitle1.FontFamily = tmpfm;
                    runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    runtitle1.Text = GlobalFunction.MaleSet.City;
                    runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                    tx.Inlines.Add(runtitle1);
                }
                blt.Children.Add(tx);
            }
            else
            {

                // ChartType 0 and 11 get a single English title line in row 1 only. It contains
                // the year of StartDate and the city name.
                tx = new TextBlock();
                tx.FontSize = TitleFontSize;
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                tx.FontFamily = tmpfm;
                tx.FontWeight = System.Windows.FontWeights.Bold;
                Grid.SetRow(tx, idx);
                Grid.SetColumn(tx, 0);
                Grid.SetColumnSpan(tx, 3);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = "Marriage Muhurat - " + StartDate.Year + " (Tribal Shuddhi Table)- " + GlobalFunction.MaleSet.City;
                blt.Children.Add(tx);

            }

            // Row 2 (16 units high) holds the column headings, and the border code below refers to
            // it by the literal 2.
            blt.RowDefinitions.Add(new RowDefinition());
            idx++;
            blt.RowDefinitions[2].Height = new GridLength(16 * RowScale);
            // Both headings come from one resource template split by ExpandTemplateSegments:
            // element 0 heads column 0 and element 1 heads column 1. The template is expanded once
            // for each element, and the result replaces the Latitudes field.
            this.Latitudes = new string[]
            {
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaNative"), ref LanguageResources)[0],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaNative"), ref LanguageResources)[1]
            };

            // The byte loop counter is used directly as the column index, so the array must not
            // have more entries than the grid has columns.
            for (byte i = 0; i < Latitudes.Length; i++)
            {
                tx = new TextBlock();
                tx.FontSize = TitleFontSize2;
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                tx.FontFamily = Fonts.HindiFont;
                tx.FontWeight = System.Windows.FontWeights.Bold;
                Grid.SetRow(tx, idx);
                Grid.SetColumn(tx, i);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = Latitudes[i];
                blt.Children.Add(tx);
            }
            bg = "";
            DtType dt1 = new DtType();
            int firstCellMonth = 0, secondCellMonth = 0;
            DataTable dateSigns = new DataTable();
            // Each row describes one date: RasiS1/RasiS2 come from Rasi[1] and RasiM1/RasiM2 from
            // Rasi[2]. Suffix 1 is the sign at the first usable slot and suffix 2 the sign at the
            // last one. TimeS and TimeM hold the first change time, or "" when the sign did not
            // change.
            dateSigns.Columns.AddRange(
                            new DataColumn[] 
                    { 
                        new DataColumn("Date", typeof(string)),

                        new DataColumn("RasiS1", typeof(int)),
                        new DataColumn("RasiS2", typeof(int)),
                        new DataColumn("TimeS", typeof(string)),
                        new DataColumn("RasiM1", typeof(int)),
                        new DataColumn("RasiM2", typeof(int)),
                        new DataColumn("TimeM", typeof(string))
                    });
            bool chk1 = false;
            int r1 = -1, rr1 = -1;int r2 = -1,rr2 = -1;
            string changeTimeS = "", changeTimeM = "";
            TmType tmt1 = new TmType();

            // Pass 1 reduces every date to one row of dateSigns. Each row holds the sign at the start and
            // end of the usable slots, plus the time of the first sign change. All twelve sign
            // rows later reuse this table.
            for (int i = 0; i < dateTable.Rows.Count; i++)
            {
                // Every date starts with fresh state; r1 and r2 below -1 mean that no usable slot
                // has been seen yet.
                chk1 = false;
                 r1 = -1;
                 rr1 = -1; r2 = -1; rr2 = -1;
                 changeTimeS = ""; changeTimeM = "";

                // dateIndex and the fields filled by CallFillTime are class members, so each date
                // overwrites what the previous date left in them.
                bestTimeIndex = 0;
                dateIndex = i; 
                timeTable = muhurtaProcess.CallFillTime(dateIndex, out timeBuffer, out timeIndexes);
                for (int j = 0; j < timeIndexes.Length; j++)
                {
                    // Only slots whose timeBuffer entry is 0 count. A date with no such slot adds
                    // no row to dateSigns.
                    if (timeBuffer[j] == 0)
                    {
                        
                         // SetRecForMuArr turns the date and slot into an index into
                         // muhurtaProcess.Alf; the first argument is passed as the literal 7.
                         recordResult = muhurtaProcess.SetRecForMuArr(7, dateIndex, j);
                        
                        // Only the first and the latest sign are kept. E.g. slot signs 4, 4, 5, 5
                        // give r1 = 4 and rr1 = 5, while 4, 5, 4 end with rr1 = 4 and the day is
                        // stored as unchanged even though TimeS was set.
                        if (r1 < 0)
                        {
                            r1 = muhurtaProcess.Alf[recordResult].MuArr.Rasi[1];
                            rr1 = muhurtaProcess.Alf[recordResult].MuArr.Rasi[1];
                        }
                        else
                        {
                            rr1 = muhurtaProcess.Alf[recordResult].MuArr.Rasi[1];
                            // Only the first change in a day is timed. Once changeTimeS is set, later
                            // changes still update rr1 but not the time.
                            if (r1 != rr1 && changeTimeS == "")
                            {
                                // Steps back from the current record while Rasi[1] still equals
                                // the new sign. The walk stops on the last record that holds the
                                // earlier sign, and that record's ToTime is taken as the change
                                // moment. This relies on such a record existing below recordResult
                                // in Alf.
                                bestTimeIndex = recordResult;
                                while (muhurtaProcess.Alf[bestTimeIndex].MuArr.Rasi[1] == rr1)
                                {
                                    bestTimeIndex--;
                                }
                                // The numeric ToTime is turned into a TmType and then formatted as
                                // the text stored in TimeS.
                                tmt1.NumToTmType(muhurtaProcess.Alf[bestTimeIndex].ToTime);
                                changeTimeS = tmt1.TimeToStr();
                            }
                        }



                        // Same tracking for Rasi[2], kept separately with its own first and last
                        // values and its own change time for the M columns.
                        if (r2 < 0)
                        {
                            r2 = muhurtaProcess.Alf[recordResult].MuArr.Rasi[2];
                            rr2 = muhurtaProcess.Alf[recordResult].MuArr.Rasi[2];
                        }
                        else
                        {
                            rr2 = muhurtaProcess.Alf[recordResult].MuArr.Rasi[2];
                            if (r2 != rr2 && changeTimeM == "")
                            {
                                bestTimeIndex = recordResult;
                                while (muhurtaProcess.Alf[bestTimeIndex].MuArr.Rasi[2] == rr2)
                                {
                                    bestTimeIndex--;
                                }
                                tmt1.NumToTmType(muhurtaProcess.Alf[bestTimeIndex].ToTime);
                                changeTimeM = tmt1.TimeToStr();
                            }
                        }

                        // chk1 records that at least one usable slot was seen, which is the only
                        // way a row is written for this date.
                        chk1 = true;
                    }
                }

                if (chk1 == true)
                {
                    DataRow dr;
                    dr = dateSigns.NewRow();
                    // The date goes in as the string from column 0 of dateTable; pass 2 parses it
                    // back with StrToDtType.
                    dr["Date"] = dateTable.Rows[i][0].ToString();
                    dr["RasiS1"] = r1;
                    dr["RasiS2"] = rr1;
                    dr["TimeS"] = changeTimeS;

                    dr["RasiM1"] = r2;
                    dr["RasiM2"] = rr2;
                    dr["TimeM"] = changeTimeM;

                    dateSigns.Rows.Add(dr);
                }


            }

           
           
            new CalculationHelpers();
            // One entry per sign row rcycl: a comma-separated list of 1-based sign numbers printed
            // inside the first column's bracket. E.g. entry 1, "3,4,7,11", prints SignNames3[2],
            // [3], [6] and [10].
            string[] Rasi = { "3,8", "3,4,7,11", "4,8,12", "11", "7,12", "3,7,8,11", "4,8,12", "3", "4,11", "3,7,11,12", "4,8,12", "7" };
            string sql = "";
            double rd1 = 0.0d,rd2=0.0d;
            dt1 = new DtType();
            dt1.Day = StartDate.Day;
            dt1.Month = StartDate.Month;
            dt1.Year = StartDate.Year;
            // The time is fixed at 12:00:00 and reused for both the start and the end date. The
            // SunRise results serve as the numeric bounds on the Date column in the queries below.
            TmType t1 = new TmType();
            t1.Hour = 12;
            t1.Minute = 0;
            t1.Second = 0;
            rd1 = Astronomy.SunRise(Astronomy.Days(dt1, t1));

            dt1 = new DtType();
            dt1.Day = EndDate.Day;
            dt1.Month = EndDate.Month;
            dt1.Year = EndDate.Year;            
            rd2 = Astronomy.SunRise(Astronomy.Days(dt1, t1));

            // Finds the first transit record after the end bound. Its Date, raised by 1e-9,
            // becomes the upper bound, so the next query's <= still includes that record despite
            // decimal text round-tripping. Rows[0] throws if no later record exists.
            // InvariantCulture keeps a dot as decimal separator in the SQL text on every machine
            // locale.
            sql = "Select * from TransitMasterRec3_2000  where Date>" + rd2.ToString(CultureInfo.InvariantCulture) + " Order By Sno limit (1)";
            DataTable ldtt4 = DBModule.GetDataTable(sql, "LeoMaster", true);
            rd2 = Convert.ToDouble(ldtt4.Rows[0]["Date"]) + 0.000000001;

            // Selects every record from the start bound through that boundary record, in Sno
            // order; the order decides the order of groups in al2.
            sql = "Select * from TransitMasterRec3_2000  where Date>=" + rd1.ToString(CultureInfo.InvariantCulture) + "  and Date<=" + rd2.ToString(CultureInfo.InvariantCulture) + " Order By Sno";
            DataTable ldt3 = DBModule.GetDataTable(sql, "LeoMaster", true);

            
            
            string[] stemp = null;
            byte position;

            ArrayList al2 = new ArrayList();
            // Field 2 of each record's Value, taken modulo 36 and then divided by 3, gives a group
            // from 0 to 11. E.g. 40 → 4 → 1, and 35 → 35 → 11. Only distinct groups go into al2,
            // in the order first seen. Convert.ToByte throws on a field that is not an integer
            // from 0 to 255.
            if (ldt3.Rows.Count > 0)
            {
                for (int i = 0; i < ldt3.Rows.Count; i++)
                {
                    stemp = ldt3.Rows[i]["Value"].ToString().Split(',');
                    // dt1 and t1 are overwritten for each record and are not read in this loop;
                    // dt1 is refilled later by StrToDtType.
                    dt1.NumToDateType(Convert.ToDouble(ldt3.Rows[i]["date"]));
                    t1.NumToTimeType(Convert.ToDouble(ldt3.Rows[i]["date"]));                   

                    position = (byte)(Convert.ToByte(stemp[2]) % 36);

                    int kcycl1 = (byte)(position / 3);
                    if (!(al2.Contains(kcycl1)))
                    {
                        al2.Add(kcycl1);
                    }
                }
            }

            TextBlock bga, bga1;
            bga = new TextBlock();
            bga.TextWrapping = TextWrapping.Wrap;
            bga.TextAlignment = TextAlignment.Justify;
            bga1 = new TextBlock();
            bga1.TextWrapping = TextWrapping.Wrap;
            bga1.TextAlignment = TextAlignment.Justify;
            string mextra = "", mextra1 = "";
            string mtemp = "", mteml = "";
            string[] mextra2= null;
            string mtext1 = "";
            
            // mextra labels a time that starts a span and mextra1 a time that ends one. ChartType
            // 0 uses "From" and "Upto"; every other ChartType, 11 included, uses HindiFont text.
            // This split differs from the font-size branch, which treats 0 and 11 alike.
            if (ChartType == 0)
            {
                mextra = "From";
                mextra1 = "Upto";
            }
            else
            {
                mextra = "ckn";
                mextra1 = "rd";
            }
            // Pass 2 builds one row per moon sign. firstCellMonth and secondCellMonth track the last month printed in each
            // cell, so a month name appears once before its days.
            for (int rcycl = 0; rcycl < 12; rcycl++)
            {
                // The month trackers reset for each row, so every sign row starts its date list
                // with a month name.
                firstCellMonth = 0; secondCellMonth = 0; 

                // This row's index is idx after the increment: rows 3 to 14 for rcycl 0 to 11.
                blt.RowDefinitions.Add(new RowDefinition());
                idx++;
                bga = new TextBlock();
                bga.TextWrapping = TextWrapping.Wrap;
                bga.TextAlignment = TextAlignment.Justify;
                bga1 = new TextBlock();
                bga1.TextWrapping = TextWrapping.Wrap;
                bga1.TextAlignment = TextAlignment.Justify;

                
                // Cell 0 reads: sign name, ":- ", an opening bracket in SymbolFont, PlanetNames[1]
                // with PlanetSuffix, the signs listed in Rasi[rcycl], and a closing bracket. The
                // qualifying days follow after it.
                runtitle1 = new Run();
                runtitle1.FontSize = SmallFontSize2;
                runtitle1.FontFamily = Fonts.HindiFont;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                runtitle1.Text = this.RasiNames[rcycl];
                bga.Inlines.Add(runtitle1);

                runtitle1 = new Run();
                runtitle1.FontSize = CellFontSize;
                runtitle1.FontFamily = tmpfm;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                runtitle1.Text = ":- ";
                bga.Inlines.Add(runtitle1);

                runtitle1 = new Run();
                runtitle1.FontSize = CellFontSize; 
                runtitle1.FontFamily = Fonts.SymbolFont;
                runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                runtitle1.Text = "(";
                bga.Inlines.Add(runtitle1);

                runtitle1 = new Run();
                runtitle1.FontSize = SmallFontSize2;
                runtitle1.FontFamily = Fonts.HindiFont;
                runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                runtitle1.Text = PlanetNames[1] + PlanetSuffix + " ";
                bga.Inlines.Add(runtitle1);

                // The numbers are 1-based, hence the -1 into SignNames3. A ", " run goes between
                // entries but not after the last. A non-numeric entry would make Convert.ToInt32
                // throw.
                mextra2 = Rasi[rcycl].Split(new char[] { ',' });
                for (int i = 0; i < mextra2.Length; i++)
                {
                    runtitle1 = new Run();
                    runtitle1.FontFamily = Fonts.HindiFont;
                    runtitle1.FontSize = SmallFontSize2;
                    runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                    runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                    runtitle1.Text = SignNames3[Convert.ToInt32(mextra2[i]) - 1];
                    bga.Inlines.Add(runtitle1);
                    if (i < mextra2.Length - 1)
                    {
                        runtitle1 = new Run();
                        runtitle1.FontSize = CellFontSize;
                        runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                        runtitle1.FontFamily = tmpfm;
                        runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                        runtitle1.Text = ", ";
                        bga.Inlines.Add(runtitle1);
                    }
                }
                runtitle1 = new Run();
                runtitle1.FontSize = CellFontSize;
                runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                runtitle1.FontFamily = Fonts.SymbolFont;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                runtitle1.Text = ") ";
                bga.Inlines.Add(runtitle1);
                // Cell 1 has the same shape as cell 0, but uses PlanetNames[5] and a single text
                // chosen from the transit groups.
                runtitle1 = new Run();
                runtitle1.FontSize = SmallFontSize2;
                runtitle1.FontFamily = Fonts.HindiFont;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                runtitle1.Text = this.RasiNames[rcycl];
                bga1.Inlines.Add(runtitle1);

                runtitle1 = new Run();
                runtitle1.FontSize = CellFontSize;
                runtitle1.FontFamily = tmpfm;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                runtitle1.Text = ":- ";
                bga1.Inlines.Add(runtitle1);

                runtitle1 = new Run();
                runtitle1.FontSize = CellFontSize;
                runtitle1.FontFamily = Fonts.SymbolFont;
                runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                runtitle1.Text = "(";
                bga1.Inlines.Add(runtitle1);

                runtitle1 = new Run();
                runtitle1.FontSize = SmallFontSize2;
                runtitle1.FontFamily = Fonts.HindiFont;
                runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                runtitle1.Text = PlanetNames[5] + PlanetSuffix + " ";
                bga1.Inlines.Add(runtitle1);
               

                // The bracket shows Separator twice unless a group in al2 matches. For rcycl 2, 6
                // or 10 a group of 1, 5 or 9 matches, and for rcycl 3, 7 or 11 a group of 2, 6 or
                // 10 matches. A match shows RasiNames of that group, and with several matches the
                // last one in al2 wins. E.g. rcycl 6 with al2 {0, 9} shows RasiNames[9]; every
                // other rcycl keeps the Separator pair.
                mtext1 = Separator + Separator;
                for (int i = 0; i < al2.Count; i++)
                {
                    if (rcycl == 2 || rcycl == 6 || rcycl == 10)
                    {
                        if (Convert.ToInt32(al2[i]) == 1 || Convert.ToInt32(al2[i]) == 5 || Convert.ToInt32(al2[i]) == 9)
                        {
                            mtext1 = RasiNames[Convert.ToInt32(al2[i])];
                        }
                    }
                    if ((rcycl == 3) || (rcycl == 7) || (rcycl == 11))
                    {
                        if (Convert.ToInt32(al2[i]) == 2 || Convert.ToInt32(al2[i]) == 6 || Convert.ToInt32(al2[i]) == 10)
                        {
                            mtext1 = RasiNames[Convert.ToInt32(al2[i])];
                        }

                    }
                }
                runtitle1 = new Run();
                runtitle1.FontSize = SmallFontSize2;
                runtitle1.FontFamily = Fonts.HindiFont;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                runtitle1.Text = mtext1;
                bga1.Inlines.Add(runtitle1);

                runtitle1 = new Run();
                runtitle1.FontSize = CellFontSize;
                runtitle1.FontFamily = Fonts.SymbolFont;
                runtitle1.FontWeight = System.Windows.FontWeights.Bold;
                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                runtitle1.Text = ") ";
                bga1.Inlines.Add(runtitle1);
                


                for (int ti = 0; ti < dateSigns.Rows.Count; ti++)
                {
                    // mteml is cleared for each day and each cell. mtemp is read only when mteml
                    // is non-empty, and every branch that sets mteml also sets mtemp, so a stale
                    // time from an earlier day is never printed.
                    mteml = "";
                    // Cell 0, M filter: a day drops out only when Rasi[2] stays the same all day
                    // and its distance, (RasiM1 − rcycl) reduced modulo 12 by FloorRemainderFloat,
                    // is 3 or 7. E.g. RasiM1 = RasiM2 = 5 gives 3 at rcycl 2, so the day is
                    // skipped; at rcycl 1 the distance is 4 and the day stays.
                    if (Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) != Convert.ToInt32(dateSigns.Rows[ti]["RasiM2"]) ||
                        (CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) - rcycl), 12) != 3 &&
                        CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) - rcycl), 12) != 7))
                    {
                        // Cell 0, S filter: the same test on Rasi[1], but distances 3, 7 and 11
                        // exclude. A day that changes sign in either Rasi always passes its filter
                        // and is then labelled below.
                        if (Convert.ToInt32(dateSigns.Rows[ti]["RasiS1"]) != Convert.ToInt32(dateSigns.Rows[ti]["RasiS2"]) ||
                            (CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiS1"]) - rcycl), 12) != 3 &&
                            CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiS1"]) - rcycl), 12) != 7 &&
                            CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiS1"]) - rcycl), 12) != 11))
                        {
                            // When Rasi[2] changes during the day, the first check puts mextra and
                            // TimeM on the label if the start sign sits at distance 3 or 7.
                            // Otherwise the second check puts mextra1 and TimeM on it if the end
                            // sign sits there. The mteml test means the start check wins when both
                            // ends qualify. A change with neither end at those distances leaves
                            // the day unlabelled.
                            if (Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) != Convert.ToInt32(dateSigns.Rows[ti]["RasiM2"]))
                            {

                                if (CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) - rcycl), 12) == 3 ||
                                CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) - rcycl), 12) == 7)
                                {
                                    mteml = mextra;
                                    mtemp = dateSigns.Rows[ti]["TimeM"].ToString();
                                }

                                if (CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM2"]) - rcycl), 12) == 3 ||
                                    CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM2"]) - rcycl), 12) == 7)
                                {
                                    if (mteml == "")
                                    {
                                        mteml = mextra1;
                                        mtemp = dateSigns.Rows[ti]["TimeM"].ToString();
                                    }
                                }
                            }
                            // The S checks run after the M checks, and their first assignment is
                            // not guarded. So an S start sign at distance 3, 7 or 11 replaces any
                            // label and time already set from M, while the S end sign fills the
                            // label only if it is still empty.
                            if (Convert.ToInt32(dateSigns.Rows[ti]["RasiS1"]) != Convert.ToInt32(dateSigns.Rows[ti]["RasiS2"]))
                            {

                                if ((CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiS1"]) - rcycl), 12) == 3 ||
                                CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiS1"]) - rcycl), 12) == 7) ||
                                (CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiS1"]) - rcycl), 12) == 11))
                                {
                                    mteml = mextra;
                                    mtemp = dateSigns.Rows[ti]["TimeS"].ToString();
                                }

                                if ((CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiS2"]) - rcycl), 12) == 3 ||
                                    (CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiS2"]) - rcycl), 12) == 7) ||
                                    (CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiS2"]) - rcycl), 12) == 11)))
                                {
                                    if (mteml == "")
                                    {
                                        mteml = mextra1;
                                        mtemp = dateSigns.Rows[ti]["TimeS"].ToString();
                                    }
                                }
                            }
                            // Column 0 of dateSigns is the date string. Days are grouped by month on the
                            // assumption that dateSigns rows are in date order; an out-of-order month
                            // would get a second heading.
                            bg = dateSigns.Rows[ti][0].ToString();
                            dt1.StrToDtType(bg);

                            if (dt1.Month != firstCellMonth)
                            {
                                firstCellMonth = dt1.Month;

                                runtitle1 = new Run();
                                runtitle1.FontSize = SmallFontSize2;
                                runtitle1.FontFamily = Fonts.HindiFont;
                                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                                runtitle1.Text = this.MonthNames[firstCellMonth - 1];
                                bga.Inlines.Add(runtitle1);

                                runtitle1 = new Run();
                                runtitle1.FontSize = CellFontSize;
                                runtitle1.FontFamily = tmpfm;
                                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                                runtitle1.Text = "-";
                                bga.Inlines.Add(runtitle1);
                            }
                            // A plain day prints as "12, ". A labelled day prints as "12(", the
                            // time, a space, the label in HindiFont, then "), ".
                            if (mteml == "")
                            {
                                runtitle1 = new Run();
                                runtitle1.FontSize = CellFontSize;
                                runtitle1.FontFamily = tmpfm;
                                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                                runtitle1.Text = dt1.Day + ", ";
                                bga.Inlines.Add(runtitle1);
                            }
                            else
                            {
                                runtitle1 = new Run();
                                runtitle1.FontSize = CellFontSize;
                                runtitle1.FontFamily = tmpfm;
                                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                                runtitle1.Text = dt1.Day + "(" + mtemp + " ";
                                bga.Inlines.Add(runtitle1);

                                runtitle1 = new Run();
                                runtitle1.FontSize = SmallFontSize2;
                                runtitle1.FontFamily = Fonts.HindiFont;
                                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                                runtitle1.Text = mteml;
                                bga.Inlines.Add(runtitle1);

                                runtitle1 = new Run();
                                runtitle1.FontSize = CellFontSize;
                                runtitle1.FontFamily = tmpfm;
                                runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                                runtitle1.Text = "), ";
                                bga.Inlines.Add(runtitle1);
                            }
                        }
                    }
                    // Cell 1 applies only the Rasi[2] filter and label, so a day excluded from
                    // cell 0 by its Rasi[1] sign can still be listed here.
                    mteml = "";
                    if (Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) != Convert.ToInt32(dateSigns.Rows[ti]["RasiM2"]) ||
                    (CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) - rcycl), 12) != 3 &&
                    CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) - rcycl), 12) != 7))
                    {
                        if (Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) != Convert.ToInt32(dateSigns.Rows[ti]["RasiM2"]))
                        {

                            if (CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) - rcycl), 12) == 3 ||
                            CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM1"]) - rcycl), 12) == 7)
                            {
                                mteml = mextra;
                                mtemp = dateSigns.Rows[ti]["TimeM"].ToString();
                            }

                            if (CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM2"]) - rcycl), 12) == 3 ||
                                CalculationHelpers.FloorRemainderFloat((Convert.ToInt32(dateSigns.Rows[ti]["RasiM2"]) - rcycl), 12) == 7)
                            {
                                if (mteml == "")
                                {
                                    mteml = mextra1;
                                    mtemp = dateSigns.Rows[ti]["TimeM"].ToString();
                                }
                            }
                        }
                        bg = dateSigns.Rows[ti][0].ToString();
                        dt1.StrToDtType(bg);

                        // secondCellMonth is tracked separately from firstCellMonth, because the
                        // two cells can skip different days and so reach a new month at different
                        // points.
                        if (dt1.Month != secondCellMonth)
                        {
                            secondCellMonth = dt1.Month;

                            runtitle1 = new Run();
                            runtitle1.FontSize = SmallFontSize2;
                            runtitle1.FontFamily = Fonts.HindiFont;
                            runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                            runtitle1.Text = this.MonthNames[secondCellMonth - 1];
                            bga1.Inlines.Add(runtitle1);

                            runtitle1 = new Run();
                            runtitle1.FontSize = CellFontSize;
                            runtitle1.FontFamily = tmpfm;
                            runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                            runtitle1.Text = "-";
                            bga1.Inlines.Add(runtitle1);
                        }

                        if (mteml == "")
                        {
                            runtitle1 = new Run();
                            runtitle1.FontSize = CellFontSize;
                            runtitle1.FontFamily = tmpfm;
                            runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                            runtitle1.Text = dt1.Day + ", ";
                            bga1.Inlines.Add(runtitle1);
                        }
                        else
                        {
                            runtitle1 = new Run();
                            runtitle1.FontSize = CellFontSize;
                            runtitle1.FontFamily = tmpfm;
                            runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                            runtitle1.Text = dt1.Day + "(" + mtemp + " ";
                            bga1.Inlines.Add(runtitle1);

                            runtitle1 = new Run();
                            runtitle1.FontSize = SmallFontSize2;
                            runtitle1.FontFamily = Fonts.HindiFont;
                            runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                            runtitle1.Text = mteml;
                            bga1.Inlines.Add(runtitle1);

                            runtitle1 = new Run();
                            runtitle1.FontSize = CellFontSize;
                            runtitle1.FontFamily = tmpfm;
                            runtitle1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                            runtitle1.Text = "), ";
                            bga1.Inlines.Add(runtitle1);
                        }
                    }
                }
                // Rows 0 to 10 are attached inside the loop. Row 11's cells are attached once
                // after the loop, from the bga and bga1 left by the last iteration and at the same
                // idx, so all twelve rows end up filled. Each cell wraps the built TextBlock as an
                // inline element.
                if (rcycl < 11)
                {
                    tx = new TextBlock();
                    tx.TextWrapping = TextWrapping.Wrap;
                    tx.TextAlignment = TextAlignment.Justify;
                    
                    Grid.SetRow(tx, idx);
                    Grid.SetColumn(tx, 0);
                    tx.Margin = new Thickness(2, 0, 2, 0);
                    tx.HorizontalAlignment = HorizontalAlignment.Left;
                    tx.VerticalAlignment = VerticalAlignment.Stretch;
                    tx.Inlines.Add(bga);
                    blt.Children.Add(tx);

                    tx = new TextBlock();
                    tx.TextWrapping = TextWrapping.Wrap;
                    tx.TextAlignment = TextAlignment.Justify;                   

                    Grid.SetRow(tx, idx);
                    Grid.SetColumn(tx, 1);
                    tx.Margin = new Thickness(2, 0, 2, 0);
                    tx.HorizontalAlignment = HorizontalAlignment.Left;
                    tx.VerticalAlignment = VerticalAlignment.Stretch;
                    tx.Inlines.Add(bga1);
                    blt.Children.Add(tx);
                }
            }
            // Attaches cell 0 of the last sign row (rcycl 11); idx still points at that row.
            tx = new TextBlock();
            tx.TextWrapping = TextWrapping.Wrap;
            tx.TextAlignment = TextAlignment.Justify;                   
                    
            Grid.SetRow(tx, idx);
            Grid.SetColumn(tx, 0);
            tx.Margin = new Thickness(2, 0, 2, 0);
            tx.HorizontalAlignment = HorizontalAlignment.Left;
            tx.VerticalAlignment = VerticalAlignment.Stretch;
            tx.Inlines.Add(bga);
            blt.Children.Add(tx);

            tx = new TextBlock();
            tx.TextWrapping = TextWrapping.Wrap;
            tx.TextAlignment = TextAlignment.Justify;                   

            Grid.SetRow(tx, idx);
            Grid.SetColumn(tx, 1);
            tx.Margin = new Thickness(2, 0, 2, 0);
            tx.HorizontalAlignment = HorizontalAlignment.Left;
            tx.VerticalAlignment = VerticalAlignment.Stretch;
            tx.Inlines.Add(bga1);
            blt.Children.Add(tx);

            // Two full-width lines frame the heading row 2: this one on its top edge, the next one
            // on its bottom edge.
            Border br = new Border();
            br = new Border();
            br.BorderThickness = new Thickness(0, 0, 0, 1);
            br.CornerRadius = new CornerRadius(this.BorderCornerRadius);
            br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
            br.HorizontalAlignment = HorizontalAlignment.Stretch;
            br.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(br, 2);
            Grid.SetColumn(br, 0);
            Grid.SetColumnSpan(br, 2);
            blt.Children.Add(br);

            br = new Border();
            br.BorderThickness = new Thickness(0, 0, 0, 1);
            br.CornerRadius = new CornerRadius(this.BorderCornerRadius);
            br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
            br.HorizontalAlignment = HorizontalAlignment.Stretch;
            br.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(br, 2);
            Grid.SetColumn(br, 0);
            Grid.SetColumnSpan(br, 2);
            blt.Children.Add(br);

            // Thin separators go on the top edge of rows 4 through idx, in LineBrushColor; row 3's
            // top edge already has the heading's bottom line. ColumnSpan 14 is clamped to the two
            // columns.
            for (int a1 = 4; a1 <= idx; a1++)
            {
                br = new Border();
                br.BorderThickness = new Thickness(0, 0, 0, 0.25);
                br.CornerRadius = new CornerRadius(this.BorderCornerRadius);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                br.HorizontalAlignment = HorizontalAlignment.Stretch;
                br.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(br, a1);
                Grid.SetColumn(br, 0);
                Grid.SetColumnSpan(br, 14);
                blt.Children.Add(br);
            }

            // chk2 lists the columns that get a divider on their right edge. With { 0 } this is
            // the single line between the two columns, running from row 2 down; RowSpan idx + 1
            // reaches past the last row and is clamped.
            int[] chk2 = { 0 };
            foreach (int the1 in chk2)
            {
                br = new Border();

                br.BorderThickness = new Thickness(1, 0, 0, 0);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
                br.HorizontalAlignment = HorizontalAlignment.Right;
                br.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(br, 2);
                Grid.SetColumn(br, the1);
                Grid.SetRowSpan(br, idx + 1);
                blt.Children.Add(br);
            }
            // Without the outer border, the frame is drawn from pieces: the right edge of column
            // 1, the left edge of column 0 and the bottom of the last row. They all start at row
            // 2, so the title rows stay unframed.
            if (DrawOuterBorder == false)
            {
                br = new Border();
                br.BorderThickness = new Thickness(1, 0, 0, 0);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
                br.HorizontalAlignment = HorizontalAlignment.Right;
                br.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(br, 2);
                Grid.SetColumn(br, 1);
                Grid.SetRowSpan(br, idx + 1);
                blt.Children.Add(br);

               
                br = new Border();
                br.BorderThickness = new Thickness(1, 0, 0, 0);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
                br.HorizontalAlignment = HorizontalAlignment.Left;
                br.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(br, 2);
                Grid.SetColumn(br, 0);
                Grid.SetRowSpan(br, idx + 1);
                blt.Children.Add(br);

                br = new Border();
                br.BorderThickness = new Thickness(0, 0, 0, 1);
                br.CornerRadius = new CornerRadius(this.BorderCornerRadius);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
                br.HorizontalAlignment = HorizontalAlignment.Stretch;
                br.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(br, idx);
                Grid.SetColumn(br, 0);
                Grid.SetColumnSpan(br, 2);
                blt.Children.Add(br);
            }
            // br1 always wraps the table, but it gets a visible 1-unit rounded outline around the
            // whole grid, title rows included, only when DrawOuterBorder is true.
            Border br1;
            br1 = new Border();
            if (DrawOuterBorder == true)
            {
                br1.BorderThickness = new Thickness(1, 1, 1, 1);
                br1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
                br1.CornerRadius = new CornerRadius(this.BorderCornerRadius);
            }
            // More rules are added by AddRangeRowRules, starting at row 2 with i1 + 1 (2), and by
            // AddVerticalRulesAt with columns 0, 2 and 4. Both receive blt by ref and run before
            // the grid is placed inside br1.
            int i1 = 1;
            AddRangeRowRules(ref blt, 2, i1 + 1, idx);
            int[] ruleColumns = { 0, 2, 4 };
            AddVerticalRulesAt(ref blt, 1, ruleColumns, idx);
            br1.Child = blt;

            // The final nesting is Page → img1row → Viewbox → br1 → blt; the Viewbox scales
            // everything inside it together.
            vb.Child = br1;
            img1row.Children.Add(vb);
            this.Page.Children.Add(img1row);

           
            // ActiveSet is cleared only when the method reaches this point; the IsDisabled return
            // and any exception on the way leave it unchanged.
            GlobalFunction.ActiveSet = null;
        }
    }
}
