/*
 * Lays out a two-page table of dates grouped under twelve sign rows: signs 0 to 5 go on one grid
 * and signs 6 to 11 on a second. It first builds a comma-separated input string for ParseInputSet
 * from GlobalFunction.MaleSet's location and city, the StartDate to EndDate range, and the
 * FromTime and ToTime codes stored in MuhurthaAccess. It then walks every row of dateTable through
 * muhurtaProcess, keeping, for each date with an open slot, the first and last Rasi[1] and Rasi[2]
 * values and the time each first changed. A transit-table lookup between two sunrise values yields
 * a set of sign indexes for the right-hand cells. For each sign row, kept dates are filtered by
 * the remainder of their sign minus the row's sign by 12, printed month by month and tagged with a
 * From or Upto time when the sign changes that day. Both grids get borders and Viewbox wrappers
 * and go onto Page around StartPage and the page counters, and GlobalFunction.ActiveSet is cleared
 * once the second page is placed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
        /// One call draws two pages: rows for signs 0 to 5 go into grd and rows 6 to 11 into grd1,
        /// and each grid is sized width*WidthScale by height*HeightScale. marginLeft and marginTop
        /// are scaled before use, while marginRight and marginBottom are applied exactly as passed.
        /// The method reads and writes many class members (font sizes, Latitudes,
        /// SelectedDateIndex, bestTimeIndex, timeTable and the page counters), so its output
        /// depends on the state those members hold when it is called.
        /// </summary>
        void BuildMuhurthaSheet(double marginLeft, double marginRight, double marginTop, double marginBottom, double width, double height, byte PageType)
        {
            double ml = marginLeft;
            double mr = marginRight;
            double mbot = marginBottom;
            // Returning here leaves Page untouched: StartPage is not called, no page counter moves
            // and GlobalFunction.ActiveSet keeps its value.
            if (IsDisabled == true)
                return;
            double lMargin = 0, tMargin = 0;

            int clr = -1, fnt = -1;
            // StartPage and ComputeScale run before any scaled value is read, because
            // ScaleHorizontal, ScaleVertical, ScaleX, ScaleY, WidthScale and HeightScale all feed
            // the sizes and margins below.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            lMargin = ScaleHorizontal(ml);
            tMargin = ScaleVertical(marginTop);

            // Font sizes use the smaller of the two scale factors so text shrinks with the tighter
            // direction; for example ScaleX 1.2 and ScaleY 0.9 give calRatio 0.9.
            double calRatio = ScaleX;
            if (ScaleX > ScaleY)
                calRatio = ScaleY;

            // Chart types other than 0 and 11 get a larger title and a smaller cell font. With
            // BaseSize 10, FontSize 12, ValueBaseSize 11, Padding 0 and calRatio 0.9,
            // TitleFontSize is (int)(14*0.9) = 12 and CellFontSize is (int)(8*0.9) = 7; the int
            // cast truncates rather than rounds.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * calRatio);
                TitleFontSize = (int)((FontSize + 2 + Padding) * calRatio);
                TitleFontSize2 = (int)((BaseSize + 2 + Padding) * calRatio);
                CellFontSize = (int)((ValueBaseSize - 3 + Padding) * calRatio);
            }
            else
            {
                // Chart types 0 and 11 shrink the title and enlarge the cells instead: with the
                // same inputs TitleFontSize is (int)(11*0.9) = 9 and CellFontSize is (int)(11*0.9)
                // = 9. SmallFontSize2 comes out the same in both branches.
                SmallFontSize2 = (int)((BaseSize + Padding) * calRatio);
                TitleFontSize = (int)((FontSize - 1 + Padding) * calRatio);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * calRatio);
                CellFontSize = (int)((ValueBaseSize + Padding) * calRatio);
            }

            // grd holds the first page. Both grids share a left column of 285 and a right column
            // of 355 horizontal units, so the right cell gets about 55 percent of the 640-unit
            // width.
            Grid grd = new Grid();
            grd.Width = width * WidthScale;
            grd.Height = height * HeightScale;
            ColumnDefinition cl = new ColumnDefinition();
            cl.Width = new GridLength(285 * ScaleX);
            grd.ColumnDefinitions.Add(cl);
            cl = new ColumnDefinition();
            cl.Width = new GridLength(355 * ScaleX);
            grd.ColumnDefinitions.Add(cl);

            // grd1 repeats the same column layout for the second page; a WPF element can have only
            // one parent, so each page needs its own grid and its own copies of every header
            // element.
            Grid grd1 = new Grid();
            grd1.Width = width * WidthScale;
            grd1.Height = height * HeightScale;
            cl = new ColumnDefinition();
            cl.Width = new GridLength(285 * ScaleX);
            grd1.ColumnDefinitions.Add(cl);
            cl = new ColumnDefinition();
            cl.Width = new GridLength(355 * ScaleX);
            grd1.ColumnDefinitions.Add(cl);

            #region Stars

            // clr and fnt start at -1 and are raised after each RowDefinition is added, so they
            // always hold the index of the newest row of grd and grd1; these two 18-unit rows
            // become rows 0 and 1 and leave clr at 1.
            RowDefinition rwd = new RowDefinition();
            grd.RowDefinitions.Add(rwd);
            clr = clr + 1;
            grd.RowDefinitions[clr].Height = new GridLength(18 * ScaleY);

            rwd = new RowDefinition();
            grd.RowDefinitions.Add(rwd);
            clr = clr + 1;
            grd.RowDefinitions[clr].Height = new GridLength(18 * ScaleY);

            // fnt tracks grd1 the same way and also ends at 1 after its two title rows, which
            // keeps row numbers identical on both pages.
            rwd = new RowDefinition();
            grd1.RowDefinitions.Add(rwd);
            fnt = fnt + 1;
            grd1.RowDefinitions[fnt].Height = new GridLength(18 * ScaleY);

            rwd = new RowDefinition();
            grd1.RowDefinitions.Add(rwd);
            fnt = fnt + 1;
            grd1.RowDefinitions[fnt].Height = new GridLength(18 * ScaleY);
            #endregion


            StackPanel mainStk = new StackPanel();
            mainStk.Orientation = Orientation.Vertical;
            mainStk.HorizontalAlignment = HorizontalAlignment.Center;

            #region Page Margin
            // imgPG is a one-cell outer grid that holds a Viewbox; the Viewbox scales the page
            // grid into the page area, and Uniform stretch keeps its aspect ratio.
            Grid imgPG = new Grid();
            imgPG.RowDefinitions.Add(new RowDefinition());
            imgPG.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox img = new Viewbox();
            // The left and top margins use the scaled values; the right and bottom margins are
            // passed through unscaled.
            imgPG.Margin = new System.Windows.Thickness(lMargin, tMargin, marginRight, marginBottom);
            imgPG.Width = width * WidthScale;
            imgPG.Height = height * HeightScale;
            imgPG.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(img, 0);
            Grid.SetColumn(img, 0);
            img.HorizontalAlignment = HorizontalAlignment.Left;
            img.Stretch = Stretch.Uniform;
            #endregion

            FontFamily fontFamilyR = Fonts.fontFamilyRoman;
            string RAPstring, LatitudeLabel, stp = "0,20,";
            string[] toTimes, fromTimes;
            DataTable dt = new DataTable();

            // The male set's latitude, longitude and zone are each formatted by
            // LatLongToStrMuhurat and joined with commas into one group of fields.
            LatitudeLabel = GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();
            // Pieces are appended in a fixed order, each ending with a comma: the prefix "0,20,",
            // then "1,", the location group, "0,", and the StartDate and EndDate strings.
            // Reordering them changes which value lands in which position of the string given to
            // ParseInputSet.
            RAPstring = stp + "1,"+LatitudeLabel+",0," + StartDate.DateToStr()+"," + EndDate.DateToStr()+",";
            // toTimes lists 26 labels whose position becomes the numeric ToTime code. Its order
            // differs from fromTimes, so the same label has different codes in the two lists: "SS"
            // is 8 here but 17 there.
            toTimes = new string[] { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8", "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR" };

            // fromTimes maps a FromTime label to its position in the same way; for example "SR+2"
            // gives 2.
            fromTimes = new string[] { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8", "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8" };
            // Reads the stored FromTime and ToTime for category 20, sub-index 1. Only the first
            // row is used, and the Rows[0] lookups below throw if the query returns no rows.
            dt = DBModule.GetDataTable("Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=20 and SubIndex=1","LeoMaster",true);
            byte temp = 0,temp1=0;
            // Linear search for the FromTime label. A label missing from the list leaves temp at
            // 0, the same code as "SR", so an unknown label cannot be told apart from the first
            // entry.
            for (int j = 0; j < fromTimes.Length; j++)
            {
                if (dt.Rows[0]["FromTime"].ToString() == fromTimes[j])
                {
                    temp = (byte)j;
                    break;
                }
            }
            // Same search for ToTime: "SR" yields 25, "SS-8" yields 0, and an unmatched label also
            // yields 0.
            for (int j = 0; j < toTimes.Length; j++)
            {
                if (dt.Rows[0]["ToTime"].ToString() == toTimes[j])
                {
                    temp1 = (byte)j;
                    break;
                }
            }

            // Both indexes are appended as decimal text; FromTime "SR+2" with ToTime "SS" adds
            // "2,8,".
            RAPstring = RAPstring + temp.ToString() + ","+temp1.ToString()+",";

            // The remaining fields are fixed values, followed by the city between "##" markers and
            // a trailing "S"; a city name containing a comma would add an extra comma-separated
            // piece.
            RAPstring = RAPstring + "-1,-1,0,-1,-1,1,0,0,Ind.##"+GlobalFunction.MaleSet.City+"##S";

            // The per-date work below reads members such as dateTable and muhurtaProcess, and this
            // parse happens before any of them is read.
            ParseInputSet(RAPstring);

            dt = new DataTable();
            // Fetches the sub-category rows for ChartType and CategoryIndex into dt, replacing the
            // MuhurthaAccess result used above.
            GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref dt, (byte)CategoryIndex);
            dt.Select("SubIndex=" + subIndex);
            string Yearay = "";
            // The title shows a single year when StartDate and EndDate fall in the same year, and
            // "start year - end year" otherwise.
            Yearay = StartDate.Year.ToString();
            if(StartDate.Year!=EndDate.Year)
                Yearay = StartDate.Year + " - " + EndDate.Year;
            // First-page title. Chart types other than 0 and 11 build it from several runs, mixing
            // Ran-font text with the year range and the city; types 0 and 11 use a single English
            // line.
            if (ChartType != 0 && ChartType != 11)
            {
                #region Dates Language (Telegu,RANSN,English)
                TextBlock tblRef3 = new TextBlock();
                tblRef3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // With clr at 1, the title sits at row 0 and spans rows 0 and 1. ColumnSpan 3
                // exceeds the two defined columns, and WPF clamps a span to the columns that
                // exist, so the title covers both.
                Grid.SetRow(tblRef3, clr - 1);

                Grid.SetRowSpan(tblRef3, 2);
                Grid.SetColumn(tblRef3, 0);
                Grid.SetColumnSpan(tblRef3, 3);
                tblRef3.HorizontalAlignment = HorizontalAlignment.Center;
                tblRef3.VerticalAlignment = VerticalAlignment.Center;

                // Title runs use the Ran font and TitleFontSize in bold, so they can be wider than
                // the plain-text runs that follow.
                Run runR3 = new Run();
                runR3.FontSize = TitleFontSize;
                runR3.FontFamily = Fonts.fontFamilyRan;
                runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                runR3.FontWeight = FontWeights.Bold;
                runR3.Text = "fookg eqgwrZ";
                tblRef3.Inlines.Add(runR3);

                // The year range is printed in the roman font, 4 points smaller than the Ran runs,
                // and is not bold.
                runR3 = new Run();
                runR3.FontSize = TitleFontSize - 4;
                runR3.FontFamily = fontFamilyR;
                runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                runR3.Text = " - " + Yearay;
                tblRef3.Inlines.Add(runR3);

                runR3 = new Run();
                runR3.FontSize = TitleFontSize;
                runR3.FontWeight = FontWeights.Bold;
                runR3.FontFamily = Fonts.fontFamilyRan;
                runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                runR3.Text = "¼f=cy 'kqf) d¨\"Bd½&";
                tblRef3.Inlines.Add(runR3);
                // Delhi and Ujjain each get a fixed string in the Ran font at full title size;
                // city names are matched exactly, case included.
                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    runR3 = new Run();
                    runR3.FontSize = TitleFontSize;
                    runR3.FontFamily = Fonts.fontFamilyRan;
                    runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    runR3.FontWeight = FontWeights.Bold;
                    runR3.Text = "fnYyh";
                    tblRef3.Inlines.Add(runR3);
                }
                else if (GlobalFunction.MaleSet.City == "Ujjain")
                {
                    runR3 = new Run();
                    runR3.FontSize = TitleFontSize;
                    runR3.FontFamily = Fonts.fontFamilyRan;
                    runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    runR3.FontWeight = FontWeights.Bold;
                    runR3.Text = "mTtSu";
                    tblRef3.Inlines.Add(runR3);
                }
                else
                {
                    // Any other city prints its name as stored, in the roman font at the smaller
                    // size.
                    runR3 = new Run();
                    runR3.FontSize = TitleFontSize - 4;
                    runR3.FontFamily = fontFamilyR;
                    runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    runR3.Text = GlobalFunction.MaleSet.City;
                    runR3.FontWeight = FontWeights.Bold;
                    tblRef3.Inlines.Add(runR3);
                }
                // This title is attached to grd only; the matching block under Display builds a
                // separate TextBlock for grd1.
                grd.Children.Add(tblRef3);

                #endregion
            }
            else
            {

                #region Dates Language (Telegu,RANSN,English)
                TextBlock tblRef4 = new TextBlock();
                tblRef4.FontSize = TitleFontSize;
                tblRef4.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tblRef4.FontFamily = fontFamilyR;
                tblRef4.FontWeight = FontWeights.Bold;
                // In this branch the title occupies only row 1 (clr) and row 0 stays empty,
                // instead of spanning both rows as in the other branch.
                Grid.SetRow(tblRef4, clr);

                Grid.SetColumn(tblRef4, 0);
                Grid.SetColumnSpan(tblRef4, 3);
                tblRef4.HorizontalAlignment = HorizontalAlignment.Center;
                tblRef4.VerticalAlignment = VerticalAlignment.Center;
                // Only StartDate.Year appears here, so unlike the other branch no range is shown
                // when the two years differ.
                tblRef4.Text = "Marriage Muhurat - " + StartDate.Year + " (Tribal Shuddhi Table)- " + GlobalFunction.MaleSet.City; ;

                grd.Children.Add(tblRef4);

                #endregion
            }

            #region Display
            // Second copy of the title for grd1. It takes its row from clr rather than fnt; both
            // counters are 1 at this point, so the row is the same as on the first page.
            if (ChartType != 0 && ChartType != 11)
            {
                #region Dates Language (Telegu,RANSN,English)
                TextBlock tblRef3 = new TextBlock();
                tblRef3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(tblRef3, clr - 1);
                Grid.SetRowSpan(tblRef3, 2);
                Grid.SetColumn(tblRef3, 0);
                Grid.SetColumnSpan(tblRef3, 3);
                tblRef3.HorizontalAlignment = HorizontalAlignment.Center;
                tblRef3.VerticalAlignment = VerticalAlignment.Center;

                Run runR3 = new Run();
                runR3.FontSize = TitleFontSize;
                runR3.FontFamily = Fonts.fontFamilyRan;
                runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                runR3.FontWeight = FontWeights.Bold;
                runR3.Text = "fookg eqgwrZ";
                tblRef3.Inlines.Add(runR3);

                runR3 = new Run();
                runR3.FontSize = TitleFontSize - 4;
                runR3.FontFamily = fontFamilyR;
                runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                runR3.Text = " - " + Yearay;
                tblRef3.Inlines.Add(runR3);

                runR3 = new Run();
                runR3.FontSize = TitleFontSize;
                runR3.FontWeight = FontWeights.Bold;
                runR3.FontFamily = Fonts.fontFamilyRan;
                runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                runR3.Text = "¼f=cy 'kqf) d¨\"Bd½&";
                tblRef3.Inlines.Add(runR3);
               
                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    runR3 = new Run();
                    runR3.FontSize = TitleFontSize;
                    runR3.FontFamily = Fonts.fontFamilyRan;
                    runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    runR3.FontWeight = FontWeights.Bold;
                    runR3.Text = "fnYyh";
                    tblRef3.Inlines.Add(runR3);
                }
                else if (GlobalFunction.MaleSet.City == "Ujjain")
                {
                    runR3 = new Run();
                    runR3.FontSize = TitleFontSize;
                    runR3.FontFamily = Fonts.fontFamilyRan;
                    runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    runR3.FontWeight = FontWeights.Bold;
                    runR3.Text = "mTtSu";
                    tblRef3.Inlines.Add(runR3);
                }
                else
                {
                    runR3 = new Run();
                    runR3.FontSize = TitleFontSize - 4;
                    runR3.FontFamily = fontFamilyR;
                    runR3.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    runR3.Text = GlobalFunction.MaleSet.City;
                    runR3.FontWeight = FontWeights.Bold;
                    tblRef3.Inlines.Add(runR3);
                }
                // The text is rebuilt instead of reused because the first TextBlock already
                // belongs to grd.
                grd1.Children.Add(tblRef3);
                #endregion
            }
            else
            {

                #region Dates Language (Telegu,RANSN,English)
                TextBlock tblRef4 = new TextBlock();
                tblRef4.FontSize = TitleFontSize;
                tblRef4.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tblRef4.FontFamily = fontFamilyR;
                tblRef4.FontWeight = FontWeights.Bold;
                // As on the first page, this English title sits in row 1 only.
                Grid.SetRow(tblRef4, clr);

                Grid.SetColumn(tblRef4, 0);
                Grid.SetColumnSpan(tblRef4, 3);
                tblRef4.HorizontalAlignment = HorizontalAlignment.Center;
                tblRef4.VerticalAlignment = VerticalAlignment.Center;
                
                tblRef4.Text = "Marriage Muhurat - " + StartDate.Year + " (Tribal Shuddhi Table)- " + GlobalFunction.MaleSet.City; ;

                grd1.Children.Add(tblRef4);

                #endregion
            }   
            #endregion

            // Row 2, 16 units high, holds the column headings on each page; the border code later
            // frames exactly this row.
            RowDefinition rwd13 = new RowDefinition();
            grd.RowDefinitions.Add(rwd13);
            clr = clr + 1;
            grd.RowDefinitions[clr].Height = new GridLength(16 * ScaleY);

            RowDefinition rwd13b = new RowDefinition();
            grd1.RowDefinitions.Add(rwd13b);
            fnt = fnt + 1;
            grd1.RowDefinitions[fnt].Height = new GridLength(16 * ScaleY);

            #region First Language Name
            // Overwrites the Latitudes member with the first two segments of the expanded
            // "PrnMuhurtaNative" resource, one heading per column. The template is expanded twice,
            // and it must produce at least two segments or the indexing throws.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaNative"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaNative"), ref LanguageResources)[1] };
            byte sp, sp1;
            sp = 0;
            // sp doubles as the column index, so heading 0 goes to the left column and heading 1
            // to the right.
            for (sp = 0; sp < Latitudes.Length; sp++)
            {
                TextBlock tblRefR = new TextBlock();
                tblRefR.FontSize = TitleFontSize2;
                tblRefR.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tblRefR.FontFamily = Fonts.fontFamilyRan;
                tblRefR.FontWeight = FontWeights.Bold;
                // clr is 2 here, so the headings land in the 16-unit heading row.
                Grid.SetRow(tblRefR, clr);
                Grid.SetColumn(tblRefR,sp);

                tblRefR.HorizontalAlignment = HorizontalAlignment.Center;
                tblRefR.VerticalAlignment = VerticalAlignment.Center;
                tblRefR.Text = Latitudes[sp];
                grd.Children.Add(tblRefR);

            }

            // The same two headings go into grd1 at row fnt, which is also 2.
            for (sp1 = 0; sp1 < Latitudes.Length; sp1++)
            {
                TextBlock tblRefR = new TextBlock();
                tblRefR.FontSize = TitleFontSize2;
                tblRefR.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tblRefR.FontFamily = Fonts.fontFamilyRan;
                tblRefR.FontWeight = FontWeights.Bold;
                Grid.SetRow(tblRefR, fnt);
                Grid.SetColumn(tblRefR, sp1);

                tblRefR.HorizontalAlignment = HorizontalAlignment.Center;
                tblRefR.VerticalAlignment = VerticalAlignment.Center;
                tblRefR.Text = Latitudes[sp1];
                grd1.Children.Add(tblRefR);

            }
            #endregion

            string tp, tmp;
            Run RunTmp;
            // da parses each kept date string back into day and month for the listings.
            DtType da = new DtType();
            int mon = 0;
            int mon1 = 0;
            DataTable dt1 = new DataTable();

            // dt1 keeps one row per date that had at least one open slot. RasiS1, RasiS2 and TimeS
            // come from Rasi[1] of the slot records, and RasiM1, RasiM2 and TimeM come from
            // Rasi[2]. The first value of each pair is taken at the first open slot, the second at
            // the last, and the time marks the first change.
            dt1.Columns.AddRange(new DataColumn[] { new DataColumn("Date", typeof(string)), new DataColumn("RasiS1", typeof(int)), new DataColumn("RasiS2", typeof(int)), new DataColumn("TimeS", typeof(string)), new DataColumn("RasiM1", typeof(int)), new DataColumn("RasiM2", typeof(int)), new DataColumn("TimeM", typeof(string)) });
            
            bool flg = false;
            // Min holds the first value seen and Max the most recent one, not numeric extremes. -1
            // means nothing has been seen yet, and "" means no change time has been found yet.
            int RasiMin1 = -1, RasiMin2 = -1, RasiMax1 = -1, RasiMax2 = -1;
            string TimeMax = "", TimeMin = "";
            // tmTmp is reused for every conversion of a record's ToTime number into display text.
            TmType tmTmp = new TmType();
            // i is an int, so dateTable may hold any number of rows.
            for (int i = 0; i < dateTable.Rows.Count; i++)
            {
                // Reset for each date so values never carry over from the previous date.
                flg = false;
                RasiMin1 = -1; RasiMin2 = -1; RasiMax1 = -1; RasiMax2 = -1; TimeMax = ""; TimeMin = "";

                // bestTimeIndex and SelectedDateIndex are class members. SelectedDateIndex is set
                // to the loop index before it is passed to CallFillTime.
                bestTimeIndex = 0;
                SelectedDateIndex = i;
                // CallFillTime returns the time table and, through out parameters, a buffer of
                // per-slot flags and the slot indexes. The inner loop runs over timeIndexes.Length
                // but reads timeBuffer[j], so timeBuffer must be at least that long.
                timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
                for (int j = 0; j < timeIndexes.Length; j++)
                {
                    // Only slots whose buffer entry is 0 are used; every other value is skipped.
                    if (timeBuffer[j] == 0)
                    {
                        // Maps the date and slot j to a record index in muhurtaProcess.Alf, whose
                        // MuArr.Rasi array supplies the two sign values tracked below.
                        recordResult = muhurtaProcess.SetRecForMuArr((byte)7, SelectedDateIndex, j);
                        
                        // At the first open slot of the date, both the first and the latest value
                        // take this record's Rasi[1].
                        if (RasiMin1 < 0)
                        {
                            RasiMin1 = muhurtaProcess.Alf[(int)(recordResult)].MuArr.Rasi[1];
                            RasiMax1 = muhurtaProcess.Alf[(int)(recordResult)].MuArr.Rasi[1];
                        }
                        else
                        {
                            RasiMax1 = muhurtaProcess.Alf[(int)(recordResult)].MuArr.Rasi[1];
                            // At the first slot whose Rasi[1] differs from the first value, the
                            // change time is found once; later changes update RasiMax1 but keep
                            // that earlier time. Example: slot signs 4, 4, 5, 6 give RasiS1 4,
                            // RasiS2 6 and TimeS from the 4-to-5 change.
                            if (RasiMin1 != RasiMax1 && TimeMin == "")
                            {
                                bestTimeIndex = recordResult;
                                // Steps back through Alf from the current record while Rasi[1]
                                // still equals the new value. The record it stops on is the
                                // nearest earlier one with a different sign, and its ToTime
                                // becomes the change time. The walk moves over records, not slots,
                                // so it can pass records whose buffer entry was not 0.
                                while (muhurtaProcess.Alf[(int)(bestTimeIndex)].MuArr.Rasi[1] == RasiMax1)
                                {
                                    bestTimeIndex--;
                                }
                                // NumToTmType turns the numeric ToTime into hours, minutes and
                                // seconds, and TimeToStr formats them for printing.
                                tmTmp.NumToTmType(muhurtaProcess.Alf[(int)(bestTimeIndex)].ToTime);
                                TimeMin = tmTmp.TimeToStr();
                            }
                        }
                        // Rasi[2] gets the same first-and-latest tracking, and its results feed
                        // the M columns.
                        if (RasiMin2 < 0)
                        {
                            RasiMin2 = muhurtaProcess.Alf[(int)(recordResult)].MuArr.Rasi[2];
                            RasiMax2 = muhurtaProcess.Alf[(int)(recordResult)].MuArr.Rasi[2];
                        }
                        else
                        {
                            RasiMax2 = muhurtaProcess.Alf[(int)(recordResult)].MuArr.Rasi[2];
                            // The first change in Rasi[2] gets its time from the same backward
                            // walk, stored in TimeMax.
                            if (RasiMin2 != RasiMax2 && TimeMax == "")
                            {
                                bestTimeIndex = recordResult;
                                while (muhurtaProcess.Alf[(int)(bestTimeIndex)].MuArr.Rasi[2] == RasiMax2)
                                {
                                    bestTimeIndex--;
                                }
                                tmTmp.NumToTmType(muhurtaProcess.Alf[(int)(bestTimeIndex)].ToTime);
                                TimeMax = tmTmp.TimeToStr();
                            }
                        }
                        // flg records that this date had at least one open slot.
                        flg = true;
                    }
                }
                // A date with no open slot produces no dt1 row, so it never appears in any
                // listing.
                if (flg == true)
                {
                    DataRow r = dt1.NewRow();
                    // The first column of dateTable is stored as text; da.StrToDtType parses it
                    // later, so it must be in the form that method reads.
                    r["Date"] = dateTable.Rows[i][0].ToString();
                    r["RasiS1"] = RasiMin1;
                    r["RasiS2"] = RasiMax1;
                    r["TimeS"] = TimeMin;
                    r["RasiM1"] = RasiMin2;
                    r["RasiM2"] = RasiMax2;
                    r["TimeM"] = TimeMax;
                    dt1.Rows.Add(r);
                }
            }


            new CalculationHelpers();
            string[] strAribharini2R;
            {
                // Twelve comma-separated lists of 1-based sign numbers, one per sign row. Each
                // list is printed inside the left cell's parentheses after PlanetNames[1], by
                // indexing SignNames3 with each number minus 1.
                strAribharini2R = new string[] { "3,8", "3,4,7,11", "4,8,12", "11", "7,12", "3,7,8,11", "4,8,12", "3", "4,11", "3,7,11,12", "4,8,12", "7" };
                string rasiss;
                rasiss = "";
                double calMdlDayS, calMdlDayE;
                calMdlDayS = 0; calMdlDayE = 0;
                // Each end of the range is taken at 12:00 on its day and converted with
                // Astronomy.Days and then Astronomy.SunRise; the results are compared with the
                // Date column of the transit table.
                DtType dt12 = new DtType();
                dt12.Day = StartDate.Day;
                dt12.Month = StartDate.Month;
                dt12.Year = StartDate.Year;
                TmType tmVal = new TmType();
                tmVal.Hour = 12;
                tmVal.Minute = 0;
                tmVal.Second = 0;
                calMdlDayS = Astronomy.SunRise(Astronomy.Days(dt12, tmVal));
                dt12 = new DtType();
                
                dt12.Day = EndDate.Day;
                dt12.Month = EndDate.Month;
                dt12.Year = EndDate.Year;
           
                // tmVal still holds 12:00:00, so the end value uses the same time of day as the
                // start value.
                calMdlDayE = Astronomy.SunRise(Astronomy.Days(dt12, tmVal));

                // InvariantCulture keeps '.' as the decimal separator in the SQL text on every
                // machine; a culture that writes ',' would turn the number into two tokens. This
                // query finds the first transit record dated after the end value.
                rasiss = "Select * from TransitMasterRec3_2000 "+
                            " where Date>" + calMdlDayE.ToString(System.Globalization.CultureInfo.InvariantCulture) + " Order By Sno limit (1)";


                DataTable dtr1R = DBModule.GetDataTable(rasiss, "LeoMaster",true);
                // Rows[0] requires that such a record exists. Adding 1e-9 lets the "<=" bound
                // below include that record even if its value loses a little precision when
                // printed.
                calMdlDayE = Convert.ToDouble(dtr1R.Rows[0]["Date"]) + 0.000000001;
                // Selects every transit record from the start value through the first record past
                // the end, in Sno order, so the sign in force at the end is included.
                rasiss = "Select * from TransitMasterRec3_2000 " +
                            " where Date>=" + calMdlDayS.ToString(System.Globalization.CultureInfo.InvariantCulture) + 
                            "  and Date<=" + calMdlDayE.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                            " Order By Sno";
                DataTable dtr2R = DBModule.GetDataTable(rasiss, "LeoMaster",true);
                String[] strVal1;
                ArrayList arr = new ArrayList();
                // With no rows, arr stays empty and every right cell shows its default of two
                // Separators.
                if (dtr2R.Rows.Count > 0)
                {
                    for (int ii = 0; ii < dtr2R.Rows.Count; ii++)
                    {
                        // Field 2 of the comma-separated Value column is used. Convert.ToByte
                        // throws if that text is not an integer from 0 to 255, and a Value with
                        // fewer than three fields throws on the index.
                        strVal1 = dtr2R.Rows[ii]["Value"].ToString().Split(',');
                        dt12.NumToDateType(Convert.ToDouble(dtr2R.Rows[ii]["date"]));
                        tmVal.NumToTimeType(Convert.ToDouble(dtr2R.Rows[ii]["date"]));
                        // The byte is reduced modulo 36, divided by 3 through TruncateDivide and
                        // cast to byte, giving 0 to 11: 29 maps to 9, and 40 becomes 4 after the
                        // modulo and then 1.
                        byte velRasi = (byte)(GlobalFunction.TruncateDivide(Convert.ToDouble(Convert.ToByte(strVal1[2]) % 36), 3));
                        // Each distinct sign index is kept once, in first-seen order;
                        // ArrayList.Contains compares the boxed bytes by value.
                        if (!arr.Contains(velRasi))
                            arr.Add(velRasi);
                    }
                }
                TextBlock tblRef4s3 = new TextBlock();
                tblRef4s3.TextWrapping = TextWrapping.Wrap;
                tblRef4s3.TextAlignment = TextAlignment.Justify;
                TextBlock tblRef4e3 = new TextBlock();
                tblRef4e3.TextWrapping = TextWrapping.Wrap;
                tblRef4e3.TextAlignment = TextAlignment.Justify;
                string fromRN, uptoRN;
                string dt1RN, tm1RN;
                dt1RN = "";
                tm1RN = "";
                string[] btRasi;
                string arstr = "";
                // Chart type 0 uses the English From and Upto tags; every other chart type uses
                // strings meant for the Ran font.
                if (ChartType == 0)
                {
                    fromRN = "From";
                    uptoRN = "Upto";
                }
                else
                {
                    fromRN = "ckn";
                    uptoRN = "rd";
                }

                // First page: one grid row per sign from 0 to 5. mon and mon1 reset for each sign
                // so every cell starts its own month headings.
                for (int i12 = 0; i12 < 6; i12++)
                {
                    mon = 0;
                    mon1 = 0;
                    // These rows get no explicit height, so WPF makes them star rows that share
                    // whatever height remains after the fixed title and heading rows.
                    RowDefinition rwd14 = new RowDefinition();
                    grd.RowDefinitions.Add(rwd14);
                    clr = clr + 1;

                    // Fresh TextBlocks are created for each sign: tblRef4s3 becomes the left cell
                    // and tblRef4e3 the right.
                    tblRef4s3 = new TextBlock();
                    tblRef4s3.TextWrapping = TextWrapping.Wrap;
                    tblRef4s3.TextAlignment = TextAlignment.Justify;
                    tblRef4e3 = new TextBlock();
                    tblRef4e3.TextWrapping = TextWrapping.Wrap;
                    tblRef4e3.TextAlignment = TextAlignment.Justify;

                    #region Language
                    // Left-cell header: the sign name, ":- ", "(", then PlanetNames[1] joined to
                    // rhuRN, then the listed signs and ")".
                    Run runR4 = new Run();
                    runR4.FontSize = SmallFontSize2;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Text = RasiNames[i12];
                    tblRef4s3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = fontFamilyR;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = ":- ";
                    tblRef4s3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = "(";
                    tblRef4s3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = SmallFontSize2;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = PlanetNames[1] + rhuRN + " ";
                    tblRef4s3.Inlines.Add(runR4);


                    // The list is chosen by sign row, so row i12 always prints entry i12 of
                    // strAribharini2R.
                    btRasi = strAribharini2R[i12].Split(',');
                    for (int k12 = 0; k12 < btRasi.Length; k12++)
                    {
                        runR4 = new Run();
                        runR4.FontSize = SmallFontSize2;
                        runR4.FontFamily = Fonts.fontFamilyRan;
                        runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                        runR4.FontWeight = FontWeights.Bold;
                        // Numbers in the list are 1-based, hence the minus 1; the entry "3,8" for
                        // sign 0 prints SignNames3[2] and SignNames3[7].
                        runR4.Text = SignNames3[Convert.ToInt32(btRasi[k12]) - 1];
                        tblRef4s3.Inlines.Add(runR4);

                        // A comma is added only between entries, never after the last one.
                        if (k12 < btRasi.Length - 1)
                        {
                            runR4 = new Run();
                            runR4.FontSize = CellFontSize;
                            runR4.FontFamily = fontFamilyR;
                            runR4.FontWeight = FontWeights.Bold;
                            runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                            runR4.Text = ", ";
                            tblRef4s3.Inlines.Add(runR4);
                        }
                    }

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = ") ";
                    tblRef4s3.Inlines.Add(runR4);

                    // Right-cell header: the sign name, ":- ", "(", PlanetNames[5] joined to
                    // rhuRN, then arstr and ")".
                    runR4 = new Run();
                    runR4.FontSize = SmallFontSize2;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Text = RasiNames[i12];
                    tblRef4e3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = fontFamilyR;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = ":- ";
                    tblRef4e3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = "(";
                    tblRef4e3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = SmallFontSize2;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = PlanetNames[5] + rhuRN + " ";
                    tblRef4e3.Inlines.Add(runR4);
                    // arstr defaults to two Separators and is replaced only when a transit sign
                    // index matches this row's group.
                    arstr = Separator + Separator;
                    // Sign rows 2, 6 and 10 show a transit index of 1, 5 or 9; rows 3, 7 and 11
                    // show an index of 2, 6 or 10. When several indexes match, the last one in arr
                    // wins. Example: arr {4, 9} on row 2 shows RasiNames[9].
                    for (int k11 = 0; k11 < arr.Count; k11++)
                    {
                        if ((i12 == 2 || i12 == 6 || i12 == 10))
                        {
                            if (Convert.ToInt32(arr[k11]) == 1 || Convert.ToInt32(arr[k11]) == 5 || Convert.ToInt32(arr[k11]) == 9)
                            {
                                arstr = RasiNames[Convert.ToInt32(arr[k11])];
                            }
                        }
                        if ((i12 == 3 || i12 == 7 || i12 == 11))
                        {
                            if (Convert.ToInt32(arr[k11]) == 2 || Convert.ToInt32(arr[k11]) == 6 || Convert.ToInt32(arr[k11]) == 10)
                            {
                                arstr = RasiNames[Convert.ToInt32(arr[k11])];
                            }
                        }

                    }
                    runR4 = new Run();
                    runR4.FontSize = SmallFontSize2;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Text = arstr;
                    tblRef4e3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = ") ";
                    tblRef4e3.Inlines.Add(runR4);
                    #endregion
                    // Every kept date is tested twice for each sign row: once for the left cell,
                    // which applies both the M and the S rule, and once for the right cell, which
                    // applies only the M rule.
                    for (int kk = 0; kk < dt1.Rows.Count; kk++)
                    {
                        tmp = "";
                        // Left-cell filter, with r the remainder of (sign minus i12) by 12. A date
                        // is dropped when RasiM1 equals RasiM2 and r of RasiM1 is 3 or 7, or when
                        // RasiS1 equals RasiS2 and r of RasiS1 is 3, 7 or 11. Example on row 2: an
                        // unchanged M sign of 5 gives r 3 and drops the date, while a sign that
                        // changes during the day keeps it.
                        if ((Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiM2"])) || ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) != 3 && CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) != 7)))
                            if ((Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiS2"])) || ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) != 3 && CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) != 7 && CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) != 11)))
                            {
                                // A changed M sign is tagged From, with TimeM, when its first sign
                                // falls in the 3/7 set; otherwise it is tagged Upto, with TimeM,
                                // when its second sign does; if neither falls in the set, there is
                                // no tag.
                                if (Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiM2"]))
                                {
                                    if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) == 7))
                                    {
                                        tmp = fromRN;
                                        tm1RN = dt1.Rows[kk]["TimeM"].ToString();
                                    }
                                    if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM2"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM2"]) - i12, 12) == 7))
                                    {
                                        if (tmp == "")
                                        {
                                            tmp = uptoRN;
                                            tm1RN = dt1.Rows[kk]["TimeM"].ToString();
                                        }
                                    }
                                }

                                // The S check runs after the M check. Its From overwrites any M
                                // tag, while its Upto applies only when no tag is set yet; S uses
                                // the 3/7/11 set and TimeS.
                                if (Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiS2"]))
                                {
                                    if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) == 7 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) == 11))
                                    {
                                        tmp = fromRN;
                                        tm1RN = dt1.Rows[kk]["TimeS"].ToString();
                                    }
                                    if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS2"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS2"]) - i12, 12) == 7 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS2"]) - i12, 12) == 11))
                                    {
                                        if (tmp == "")
                                        {
                                            tmp = uptoRN;
                                            tm1RN = dt1.Rows[kk]["TimeS"].ToString();
                                        }
                                    }
                                }

                                // The date is parsed from the first column of the dt1 row.
                                tp = dt1.Rows[kk][0].ToString();
                                da.StrToDtType(tp);
                                // A month heading (the RANSN name and "-") is printed whenever the
                                // month differs from the previous date listed in this cell. RANSN
                                // is indexed by Month minus 1, so Month must be 1 to 12.
                                if (da.Month != mon)
                                {
                                    dt1RN = "";
                                    RunTmp = ContentCreate.CreateRun(Fonts.fontFamilyRan, RANSN[da.Month - 1], GlobalState.Palette.blu, SmallFontSize2);
                                    tblRef4s3.Inlines.Add(RunTmp);
                                    runR4 = new Run();
                                    runR4.FontSize = CellFontSize;
                                    runR4.FontFamily = fontFamilyR;
                                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                    runR4.Text = "-";
                                    tblRef4s3.Inlines.Add(runR4);
                                    mon = da.Month;
                                }
                                // Untagged dates print as "day, ". Tagged dates print "day(time ",
                                // then the tag in the Ran font, then "), ".
                                if (tmp == "")
                                {
                                    dt1RN = "";
                                    runR4 = new Run();
                                    runR4.FontSize = CellFontSize;
                                    runR4.FontFamily = fontFamilyR;
                                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                    runR4.Text = da.Day + ", ";
                                    tblRef4s3.Inlines.Add(runR4);
                                }
                                else
                                {
                                    dt1RN = da.Day + "(" + tm1RN + " " ;
                                    runR4 = new Run();
                                    runR4.FontSize = CellFontSize;
                                    runR4.FontFamily = fontFamilyR;
                                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                    runR4.Text = dt1RN;
                                    tblRef4s3.Inlines.Add(runR4);
                                    RunTmp = ContentCreate.CreateRun(Fonts.fontFamilyRan, tmp, GlobalState.Palette.blu, SmallFontSize2);
                                    tblRef4s3.Inlines.Add(RunTmp);
                                    runR4 = new Run();
                                    runR4.FontSize = CellFontSize;
                                    runR4.FontFamily = fontFamilyR;
                                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                    runR4.Text = "), ";
                                    tblRef4s3.Inlines.Add(runR4);
                                }
                            }
                        // tmp is reset so the right cell does not inherit the left cell's tag;
                        // tm1RN is overwritten only when a new tag applies.
                        tmp = "";
                        // Right-cell filter, using only the M rule: a date is dropped when RasiM1
                        // equals RasiM2 and r of RasiM1 is 3 or 7.
                        if ((Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiM2"])) || ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) != 3 && CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) != 7)))
                        {
                            // The tag logic is the same M logic as in the left cell, and the S
                            // columns never affect the right cell.
                            if (Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiM2"]))
                            {
                                if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) == 7))
                                {
                                    tmp = fromRN;
                                    tm1RN = dt1.Rows[kk]["TimeM"].ToString();
                                }
                                if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM2"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM2"]) - i12, 12) == 7))
                                {
                                    if (tmp == "")
                                    {
                                        tmp = uptoRN;
                                        tm1RN = dt1.Rows[kk]["TimeM"].ToString();
                                    }
                                }
                            }


                            tp = dt1.Rows[kk][0].ToString();
                            da.StrToDtType(tp);
                            // mon1 tracks months for the right cell on its own, because the two
                            // cells can list different dates.
                            if (da.Month != mon1)
                            {
                                dt1RN = "";
                                RunTmp = ContentCreate.CreateRun(Fonts.fontFamilyRan, RANSN[da.Month - 1], GlobalState.Palette.blu, SmallFontSize2);
                                tblRef4e3.Inlines.Add(RunTmp);
                                runR4 = new Run();
                                runR4.FontSize = CellFontSize;
                                runR4.FontFamily = fontFamilyR;
                                runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                runR4.Text = "-";
                                tblRef4e3.Inlines.Add(runR4);
                                mon1 = da.Month;
                            }
                            // The output format matches the left cell: "day, " when untagged, or
                            // "day(time tag), " when tagged.
                            if (tmp == "")
                            {
                                dt1RN = "";
                                runR4 = new Run();
                                runR4.FontSize = CellFontSize;
                                runR4.FontFamily = fontFamilyR;
                                runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                runR4.Text = da.Day + ", ";
                                tblRef4e3.Inlines.Add(runR4);
                            }
                            else
                            {
                                dt1RN = da.Day + "(" + tm1RN + " ";
                                runR4 = new Run();
                                runR4.FontSize = CellFontSize;
                                runR4.FontFamily = fontFamilyR;
                                runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                runR4.Text = dt1RN;
                                tblRef4e3.Inlines.Add(runR4);
                                RunTmp = ContentCreate.CreateRun(Fonts.fontFamilyRan, tmp, GlobalState.Palette.blu, SmallFontSize2);
                                tblRef4e3.Inlines.Add(RunTmp);
                                runR4 = new Run();
                                runR4.FontSize = CellFontSize;
                                runR4.FontFamily = fontFamilyR;
                                runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                runR4.Text = "), ";
                                tblRef4e3.Inlines.Add(runR4);
                            }
                        }
                    }
                    // Rows for signs 0 to 4 are placed inside the loop. The pair for sign 5 is
                    // placed after the loop from the TextBlocks still held in tblRef4s3 and
                    // tblRef4e3, which gives the same layout.
                    if (i12 < 5)
                    {
                        TextBlock blkItem = new TextBlock();
                        blkItem.TextWrapping = TextWrapping.Wrap;
                        blkItem.TextAlignment = TextAlignment.Justify;

                        Grid.SetRow(blkItem, clr);
                        Grid.SetColumn(blkItem, 0);
                        blkItem.Margin = new System.Windows.Thickness(2, 0, 2, 0);
                        blkItem.HorizontalAlignment = HorizontalAlignment.Left;
                        blkItem.VerticalAlignment = VerticalAlignment.Stretch;
                        // Adding a TextBlock to Inlines wraps it in an InlineUIContainer, so each
                        // cell is an outer wrapping TextBlock with the built one inside, with a
                        // margin of 2 units on each side.
                        blkItem.Inlines.Add(tblRef4s3);
                        grd.Children.Add(blkItem);

                        blkItem = new TextBlock();
                        blkItem.TextWrapping = TextWrapping.Wrap;
                        blkItem.TextAlignment = TextAlignment.Justify;

                        Grid.SetRow(blkItem, clr);
                        Grid.SetColumn(blkItem, 1);
                        blkItem.Margin = new System.Windows.Thickness(2, 0, 2, 0);
                        blkItem.HorizontalAlignment = HorizontalAlignment.Left;
                        blkItem.VerticalAlignment = VerticalAlignment.Stretch;
                        blkItem.Inlines.Add(tblRef4e3);
                        grd.Children.Add(blkItem);
                    }
                }

                // Places the sign 5 cells in row clr, which is 8 after the six sign rows 3 to 8.
                TextBlock blkItem1 = new TextBlock();
                blkItem1.TextWrapping = TextWrapping.Wrap;
                blkItem1.TextAlignment = TextAlignment.Justify;

                Grid.SetRow(blkItem1, clr);
                Grid.SetColumn(blkItem1, 0);
                blkItem1.Margin = new System.Windows.Thickness(2, 0, 2, 0);
                blkItem1.HorizontalAlignment = HorizontalAlignment.Left;
                blkItem1.VerticalAlignment = VerticalAlignment.Stretch;
                blkItem1.Inlines.Add(tblRef4s3);
                grd.Children.Add(blkItem1);

                blkItem1 = new TextBlock();
                blkItem1.TextWrapping = TextWrapping.Wrap;
                blkItem1.TextAlignment = TextAlignment.Justify;

                Grid.SetRow(blkItem1, clr);
                Grid.SetColumn(blkItem1, 1);
                blkItem1.Margin = new System.Windows.Thickness(2, 0, 2, 0);
                blkItem1.HorizontalAlignment = HorizontalAlignment.Left;
                blkItem1.VerticalAlignment = VerticalAlignment.Stretch;
                blkItem1.Inlines.Add(tblRef4e3);
                grd.Children.Add(blkItem1);

                // The second page repeats the same build for signs 6 to 11 on grd1, counting rows
                // with fnt, which also ends at 8.
                for (int i12 = 6; i12 < 12; i12++)
                {
                    mon = 0;
                    mon1 = 0;
                    RowDefinition rwd14 = new RowDefinition();
                    grd1.RowDefinitions.Add(rwd14);
                    fnt = fnt + 1;

                    tblRef4s3 = new TextBlock();
                    tblRef4s3.TextWrapping = TextWrapping.Wrap;
                    tblRef4s3.TextAlignment = TextAlignment.Justify;
                    tblRef4e3 = new TextBlock();
                    tblRef4e3.TextWrapping = TextWrapping.Wrap;
                    tblRef4e3.TextAlignment = TextAlignment.Justify;

                    #region Language
                    // Same left-cell header as on the first page, for sign i12.
                    Run runR4 = new Run();
                    runR4.FontSize = SmallFontSize2;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Text = RasiNames[i12];
                    tblRef4s3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = fontFamilyR;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = ":- ";
                    tblRef4s3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = "(";
                    tblRef4s3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = SmallFontSize2;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = PlanetNames[1] + rhuRN + " ";
                    tblRef4s3.Inlines.Add(runR4);


                    // The list comes from entries 6 to 11 of strAribharini2R, again 1-based.
                    btRasi = strAribharini2R[i12].Split(',');
                    for (int k12 = 0; k12 < btRasi.Length; k12++)
                    {
                        runR4 = new Run();
                        runR4.FontSize = SmallFontSize2;
                        runR4.FontFamily = Fonts.fontFamilyRan;
                        runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                        runR4.FontWeight = FontWeights.Bold;
                        runR4.Text = SignNames3[Convert.ToInt32(btRasi[k12]) - 1];
                        tblRef4s3.Inlines.Add(runR4);

                        if (k12 < btRasi.Length - 1)
                        {
                            runR4 = new Run();
                            runR4.FontSize = CellFontSize;
                            runR4.FontFamily = fontFamilyR;
                            runR4.FontWeight = FontWeights.Bold;
                            runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                            runR4.Text = ", ";
                            tblRef4s3.Inlines.Add(runR4);
                        }
                    }

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = ") ";
                    tblRef4s3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = SmallFontSize2;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Text = RasiNames[i12];
                    tblRef4e3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = fontFamilyR;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = ":- ";
                    tblRef4e3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = "(";
                    tblRef4e3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = SmallFontSize2;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = PlanetNames[5] + rhuRN + " ";
                    tblRef4e3.Inlines.Add(runR4);
                    // The right-cell rule matches the first page; on this page rows 6 and 10 can
                    // show an index of 1, 5 or 9, and rows 7 and 11 an index of 2, 6 or 10.
                    arstr = Separator + Separator;
                    for (int k11 = 0; k11 < arr.Count; k11++)
                    {
                        if ((i12 == 2 || i12 == 6 || i12 == 10))
                        {
                            if (Convert.ToInt32(arr[k11]) == 1 || Convert.ToInt32(arr[k11]) == 5 || Convert.ToInt32(arr[k11]) == 9)
                            {
                                arstr = RasiNames[Convert.ToInt32(arr[k11])];
                            }
                        }
                        if ((i12 == 3 || i12 == 7 || i12 == 11))
                        {
                            if (Convert.ToInt32(arr[k11]) == 2 || Convert.ToInt32(arr[k11]) == 6 || Convert.ToInt32(arr[k11]) == 10)
                            {
                                arstr = RasiNames[Convert.ToInt32(arr[k11])];
                            }
                        }

                    }
                    runR4 = new Run();
                    runR4.FontSize = SmallFontSize2;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Text = arstr;
                    tblRef4e3.Inlines.Add(runR4);

                    runR4 = new Run();
                    runR4.FontSize = CellFontSize;
                    runR4.FontFamily = Fonts.fontFamilyRan;
                    runR4.FontWeight = FontWeights.Bold;
                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                    runR4.Text = ") ";
                    tblRef4e3.Inlines.Add(runR4);
                    #endregion
                    // Each kept date again gets the left-cell test with both rules and then the
                    // right-cell test with the M rule alone.
                    for (int kk = 0; kk < dt1.Rows.Count; kk++)
                    {
                        tmp = "";
                        // Same left-cell filter as on the first page, with r the remainder of
                        // (sign minus i12) by 12. For i12 = 9, an unchanged S sign of 4 gives r of
                        // -5 by 12, so how FloorRemainderFloat treats negative values decides
                        // whether it counts as 7.
                        if ((Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiM2"])) || ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) != 3 && CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) != 7)))
                            if ((Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiS2"])) || ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) != 3 && CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) != 7 && CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) != 11)))
                            {

                                if (Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiM2"]))
                                {
                                    if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) == 7))
                                    {
                                        tmp = fromRN;
                                        tm1RN = dt1.Rows[kk]["TimeM"].ToString();
                                    }
                                    if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM2"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM2"]) - i12, 12) == 7))
                                    {
                                        if (tmp == "")
                                        {
                                            tmp = uptoRN;
                                            tm1RN = dt1.Rows[kk]["TimeM"].ToString();
                                        }
                                    }
                                }

                                // The S tag overrides an M From tag here too, and S Upto only
                                // fills an empty tag.
                                if (Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiS2"]))
                                {
                                    if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) == 7 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS1"]) - i12, 12) == 11))
                                    {
                                        tmp = fromRN;
                                        tm1RN = dt1.Rows[kk]["TimeS"].ToString();
                                    }
                                    if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS2"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS2"]) - i12, 12) == 7 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiS2"]) - i12, 12) == 11))
                                    {
                                        if (tmp == "")
                                        {
                                            tmp = uptoRN;
                                            tm1RN = dt1.Rows[kk]["TimeS"].ToString();
                                        }
                                    }
                                }

                                tp = dt1.Rows[kk][0].ToString();
                                da.StrToDtType(tp);
                                // mon restarts at 0 for each sign, so the first date listed in
                                // every cell gets a month heading.
                                if (da.Month != mon)
                                {
                                    dt1RN = "";
                                    RunTmp = ContentCreate.CreateRun(Fonts.fontFamilyRan, RANSN[da.Month - 1], GlobalState.Palette.blu, SmallFontSize2);
                                    tblRef4s3.Inlines.Add(RunTmp);
                                    runR4 = new Run();
                                    runR4.FontSize = CellFontSize;
                                    runR4.FontFamily = fontFamilyR;
                                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                    runR4.Text = "-";
                                    tblRef4s3.Inlines.Add(runR4);
                                    mon = da.Month;
                                }
                                if (tmp == "")
                                {
                                    dt1RN = "";
                                    runR4 = new Run();
                                    runR4.FontSize = CellFontSize;
                                    runR4.FontFamily = fontFamilyR;
                                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                    runR4.Text = da.Day + ", ";
                                    tblRef4s3.Inlines.Add(runR4);
                                }
                                else
                                {
                                    dt1RN = da.Day + "(" +tm1RN + " " ;
                                    runR4 = new Run();
                                    runR4.FontSize = CellFontSize;
                                    runR4.FontFamily = fontFamilyR;
                                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                    runR4.Text = dt1RN;
                                    tblRef4s3.Inlines.Add(runR4);
                                    RunTmp = ContentCreate.CreateRun(Fonts.fontFamilyRan, tmp, GlobalState.Palette.blu, SmallFontSize2);
                                    tblRef4s3.Inlines.Add(RunTmp);
                                    runR4 = new Run();
                                    runR4.FontSize = CellFontSize;
                                    runR4.FontFamily = fontFamilyR;
                                    runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                    runR4.Text = "), ";
                                    tblRef4s3.Inlines.Add(runR4);
                                }
                            }
                        // tmp is reset before the right-cell test, as on the first page.
                        tmp = "";
                        // The right-cell filter again uses only the M rule.
                        if ((Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiM2"])) || ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) != 3 && CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) != 7)))
                        {
                            if (Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) != Convert.ToInt32(dt1.Rows[kk]["RasiM2"]))
                            {
                                if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM1"]) - i12, 12) == 7))
                                {
                                    tmp = fromRN;
                                    tm1RN = dt1.Rows[kk]["TimeM"].ToString();
                                }
                                if ((CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM2"]) - i12, 12) == 3 || CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(dt1.Rows[kk]["RasiM2"]) - i12, 12) == 7))
                                {
                                    if (tmp == "")
                                    {
                                        tmp = uptoRN;
                                        tm1RN = dt1.Rows[kk]["TimeM"].ToString();
                                    }
                                }
                            }

                            tp = dt1.Rows[kk][0].ToString();
                            da.StrToDtType(tp);
                            // mon1 gives the right cell its own month headings.
                            if (da.Month != mon1)
                            {
                                dt1RN = "";
                                RunTmp = ContentCreate.CreateRun(Fonts.fontFamilyRan, RANSN[da.Month - 1], GlobalState.Palette.blu, SmallFontSize2);
                                tblRef4e3.Inlines.Add(RunTmp);
                                runR4 = new Run();
                                runR4.FontSize = CellFontSize;
                                runR4.FontFamily = fontFamilyR;
                                runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                runR4.Text = "-";
                                tblRef4e3.Inlines.Add(runR4);
                                mon1 = da.Month;
                            }
                            if (tmp == "")
                            {
                                dt1RN = "";
                                runR4 = new Run();
                                runR4.FontSize = CellFontSize;
                                runR4.FontFamily = fontFamilyR;
                                runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                runR4.Text = da.Day + ", ";
                                tblRef4e3.Inlines.Add(runR4);
                            }
                            else
                            {
                                dt1RN = da.Day + "(" +tm1RN + " " ;
                                runR4 = new Run();
                                runR4.FontSize = CellFontSize;
                                runR4.FontFamily = fontFamilyR;
                                runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                runR4.Text = dt1RN;
                                tblRef4e3.Inlines.Add(runR4);
                                RunTmp = ContentCreate.CreateRun(Fonts.fontFamilyRan, tmp, GlobalState.Palette.blu, SmallFontSize2);
                                tblRef4e3.Inlines.Add(RunTmp);
                                runR4 = new Run();
                                runR4.FontSize = CellFontSize;
                                runR4.FontFamily = fontFamilyR;
                                runR4.Foreground = new SolidColorBrush(GlobalState.Palette.blu);
                                runR4.Text = "), ";
                                tblRef4e3.Inlines.Add(runR4);
                            }
                        }
                    }
                    // Rows for signs 6 to 10 are placed here; sign 11 is placed after the loop in
                    // row fnt.
                    if (i12 < 11)
                    {
                        blkItem1 = new TextBlock();
                        blkItem1.TextWrapping = TextWrapping.Wrap;
                        blkItem1.TextAlignment = TextAlignment.Justify;

                        Grid.SetRow(blkItem1, fnt);
                        Grid.SetColumn(blkItem1, 0);
                        blkItem1.Margin = new System.Windows.Thickness(2, 0, 2, 0);
                        blkItem1.HorizontalAlignment = HorizontalAlignment.Left;
                        blkItem1.VerticalAlignment = VerticalAlignment.Stretch;
                        blkItem1.Inlines.Add(tblRef4s3);
                        grd1.Children.Add(blkItem1);

                        blkItem1 = new TextBlock();
                        blkItem1.TextWrapping = TextWrapping.Wrap;
                        blkItem1.TextAlignment = TextAlignment.Justify;

                        Grid.SetRow(blkItem1, fnt);
                        Grid.SetColumn(blkItem1, 1);
                        blkItem1.Margin = new System.Windows.Thickness(2, 0, 2, 0);
                        blkItem1.HorizontalAlignment = HorizontalAlignment.Left;
                        blkItem1.VerticalAlignment = VerticalAlignment.Stretch;
                        blkItem1.Inlines.Add(tblRef4e3);
                        grd1.Children.Add(blkItem1);
                    }
                }

                // Places the sign 11 cells in the last grd1 row, fnt = 8.
                TextBlock blkItem2 = new TextBlock();
                blkItem2.TextWrapping = TextWrapping.Wrap;
                blkItem2.TextAlignment = TextAlignment.Justify;

                Grid.SetRow(blkItem2, fnt);
                Grid.SetColumn(blkItem2, 0);
                blkItem2.Margin = new System.Windows.Thickness(2, 0, 2, 0);
                blkItem2.HorizontalAlignment = HorizontalAlignment.Left;
                blkItem2.VerticalAlignment = VerticalAlignment.Stretch;
                blkItem2.Inlines.Add(tblRef4s3);
                grd1.Children.Add(blkItem2);

                blkItem2 = new TextBlock();
                blkItem2.TextWrapping = TextWrapping.Wrap;
                blkItem2.TextAlignment = TextAlignment.Justify;

                Grid.SetRow(blkItem2, fnt);
                Grid.SetColumn(blkItem2, 1);
                blkItem2.Margin = new System.Windows.Thickness(2, 0, 2, 0);
                blkItem2.HorizontalAlignment = HorizontalAlignment.Left;
                blkItem2.VerticalAlignment = VerticalAlignment.Stretch;
                blkItem2.Inlines.Add(tblRef4e3);
                grd1.Children.Add(blkItem2);
            }
            // Borders are extra children placed over the grid cells; children added later draw
            // above earlier ones.
            Border brdHoz;

            #region Page Border
            #region Page Border Bottom
            brdHoz = new Border();

            // The heading row, row 2, gets a 1-unit line at its top and another at its bottom,
            // spanning both columns.
            brdHoz = new Border();
            brdHoz.BorderThickness = new Thickness(0, 0, 0, 1);
            brdHoz.CornerRadius = new CornerRadius(BorderRadius);
            brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
            brdHoz.HorizontalAlignment = HorizontalAlignment.Stretch;
            brdHoz.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(brdHoz, 2);
            Grid.SetColumn(brdHoz, 0);
            Grid.SetColumnSpan(brdHoz, 2);
            grd.Children.Add(brdHoz);

            brdHoz = new Border();
            brdHoz.BorderThickness = new Thickness(0, 0, 0, 1);
            brdHoz.CornerRadius = new CornerRadius(BorderRadius);
            brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
            brdHoz.HorizontalAlignment = HorizontalAlignment.Stretch;
            brdHoz.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(brdHoz, 2);
            Grid.SetColumn(brdHoz, 0);
            Grid.SetColumnSpan(brdHoz, 2);
            grd.Children.Add(brdHoz);
            // Rows 4 through clr get a thin 0.25 line in lgr1 at their top. The loop starts at 4
            // because the top edge of row 3 already carries the heading's bottom line. ColumnSpan
            // 14 is clamped to the two columns.
            for (int k = 4; k <= clr; k++)
            {
                brdHoz = new Border();
                brdHoz.BorderThickness = new Thickness(0, 0, 0, 0.25);
                brdHoz.CornerRadius = new CornerRadius(BorderRadius);
                brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.lgr1);
                brdHoz.HorizontalAlignment = HorizontalAlignment.Stretch;
                brdHoz.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(brdHoz, k);
                Grid.SetColumn(brdHoz, 0);
                Grid.SetColumnSpan(brdHoz, 14);
                grd.Children.Add(brdHoz);
            }
            #endregion

            // This one-entry list draws a single vertical line on the right edge of column 0,
            // splitting the two cells.
            int[] puH = new int[] { 0 };
            foreach (int brdVar in puH)
            {
                brdHoz = new Border();
                brdHoz.BorderThickness = new Thickness(1, 0, 0, 0);
                brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
                brdHoz.HorizontalAlignment = HorizontalAlignment.Right;
                brdHoz.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(brdHoz, 2);
                Grid.SetColumn(brdHoz, brdVar);
                // RowSpan clr+1 starting at row 2 asks for 9 rows where only 7 remain; WPF clamps
                // the span, so the line runs from the heading to the last row.
                Grid.SetRowSpan(brdHoz, clr + 1);
                grd.Children.Add(brdHoz);
            }
            // When rowWise_Print is false, the outer frame is completed with the right edge of
            // column 1, the left edge of column 0 and a bottom line under row clr.
            if (!rowWise_Print)
            {
                brdHoz = new Border();
                brdHoz.BorderThickness = new Thickness(1, 0, 0, 0);
                brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
                brdHoz.HorizontalAlignment = HorizontalAlignment.Right;
                brdHoz.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(brdHoz, 2);
                Grid.SetColumn(brdHoz, 1);
                Grid.SetRowSpan(brdHoz, clr + 1);
                grd.Children.Add(brdHoz);

                brdHoz = new Border();
                brdHoz.BorderThickness = new Thickness(1, 0, 0, 0);
                brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
                brdHoz.HorizontalAlignment = HorizontalAlignment.Left;
                brdHoz.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(brdHoz, 2);
                Grid.SetColumn(brdHoz, 0);
                Grid.SetRowSpan(brdHoz, clr + 1);
                grd.Children.Add(brdHoz);

                #region Page Border Bottom

                // Bottom line of the last sign row, so the frame closes under sign 5.
                brdHoz = new Border();

                brdHoz.BorderThickness = new Thickness(0, 0, 0, 1);
                brdHoz.CornerRadius = new CornerRadius(BorderRadius);
                brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
                brdHoz.HorizontalAlignment = HorizontalAlignment.Stretch;
                brdHoz.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(brdHoz, clr);
                Grid.SetColumn(brdHoz, 0);
                Grid.SetColumnSpan(brdHoz, 2);
                grd.Children.Add(brdHoz);
                #endregion
            }

            #region Page Border
            #region Page Border Bottom
            brdHoz = new Border();

            // The same set of lines is drawn on grd1, using fnt in place of clr.
            brdHoz = new Border();

            brdHoz.BorderThickness = new Thickness(0, 0, 0, 1);
            brdHoz.CornerRadius = new CornerRadius(BorderRadius);
            brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
            brdHoz.HorizontalAlignment = HorizontalAlignment.Stretch;
            brdHoz.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(brdHoz, 2);
            Grid.SetColumn(brdHoz, 0);
            Grid.SetColumnSpan(brdHoz, 2);
            grd1.Children.Add(brdHoz);

            brdHoz = new Border();
            brdHoz.BorderThickness = new Thickness(0, 0, 0, 1);
            brdHoz.CornerRadius = new CornerRadius(BorderRadius);
            brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
            brdHoz.HorizontalAlignment = HorizontalAlignment.Stretch;
            brdHoz.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(brdHoz, 2);
            Grid.SetColumn(brdHoz, 0);
            Grid.SetColumnSpan(brdHoz, 2);
            grd1.Children.Add(brdHoz);
            // The thin lines run from row 4 to fnt, matching the first page.
            for (int k = 4; k <= fnt; k++)
            {
                brdHoz = new Border();
                brdHoz.BorderThickness = new Thickness(0, 0, 0, 0.25);
                brdHoz.CornerRadius = new CornerRadius(BorderRadius);
                brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.lgr1);
                brdHoz.HorizontalAlignment = HorizontalAlignment.Stretch;
                brdHoz.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(brdHoz, k);
                Grid.SetColumn(brdHoz, 0);
                Grid.SetColumnSpan(brdHoz, 14);
                grd1.Children.Add(brdHoz);
            }
            #endregion

            // The vertical divider between the two cells of grd1.
            puH = new int[] { 0 };
            foreach (int brdVar in puH)
            {
                brdHoz = new Border();
                brdHoz.BorderThickness = new Thickness(1, 0, 0, 0);
                brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
                brdHoz.HorizontalAlignment = HorizontalAlignment.Right;
                brdHoz.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(brdHoz, 2);
                Grid.SetColumn(brdHoz, brdVar);
                Grid.SetRowSpan(brdHoz, fnt + 1);
                grd1.Children.Add(brdHoz);
            }
            // The outer frame for grd1 follows the same rowWise_Print switch as on the first page.
            if (!rowWise_Print)
            {

                brdHoz = new Border();
                brdHoz.BorderThickness = new Thickness(1, 0, 0, 0);
                brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
                brdHoz.HorizontalAlignment = HorizontalAlignment.Right;
                brdHoz.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(brdHoz, 2);
                Grid.SetColumn(brdHoz, 1);
                Grid.SetRowSpan(brdHoz, fnt + 1);
                grd1.Children.Add(brdHoz);

                brdHoz = new Border();
                brdHoz.BorderThickness = new Thickness(1, 0, 0, 0);
                brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
                brdHoz.HorizontalAlignment = HorizontalAlignment.Left;
                brdHoz.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(brdHoz, 2);
                Grid.SetColumn(brdHoz, 0);
                Grid.SetRowSpan(brdHoz, fnt + 1);
                grd1.Children.Add(brdHoz);

                #region Page Border Bottom

                // Bottom line under row fnt, which closes the frame under sign 11.
                brdHoz = new Border();

                brdHoz.BorderThickness = new Thickness(0, 0, 0, 1);
                brdHoz.CornerRadius = new CornerRadius(BorderRadius);
                brdHoz.BorderBrush = new SolidColorBrush(GlobalState.Palette.blk1);
                brdHoz.HorizontalAlignment = HorizontalAlignment.Stretch;
                brdHoz.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(brdHoz, fnt);
                Grid.SetColumn(brdHoz, 0);
                Grid.SetColumnSpan(brdHoz, 2);
                grd1.Children.Add(brdHoz);
                #endregion
            }
            #endregion



            #endregion

            // Only grd goes onto the first page; grd1 waits for the second.
            img.Child = grd;
            imgPG.Children.Add(img);
            Page.Children.Add(imgPG);
            // With LimitPages, reaching MaxPages returns before the second page is built, so grd1
            // is never placed and ActiveSet keeps its value; otherwise only PageNumber2 advances.
            // Without LimitPages, AddCurrentPage commits the first page and a label is recorded.
            if (LimitPages)
            {
                if (MaxPages == PageNumber2)
                    return;
                PageNumber2++;
            }
            else
            {
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;
                // The label is PageLabelPrefix followed by "-[n]"; for example, prefix "P" with
                // PageNumber2 at 3 gives "P-[3]".
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // Starts the second page and recomputes scale for the same size. lMargin and tMargin
            // from the first page are reused without rescaling.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);

            imgPG = new Grid();
            imgPG.RowDefinitions.Add(new RowDefinition());
            imgPG.ColumnDefinitions.Add(new ColumnDefinition());
            img = new Viewbox();
            // The same margins are applied as on the first page: scaled left and top, unscaled
            // right and bottom.
            imgPG.Margin = new System.Windows.Thickness(lMargin, tMargin, marginRight, marginBottom);
            imgPG.Width = width * WidthScale;
            imgPG.Height = height * HeightScale;
            imgPG.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(img, 0);
            Grid.SetColumn(img, 0);
            img.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill stretches grd1 to the box without keeping its aspect ratio, unlike the Uniform
            // stretch used for the first page.
            img.Stretch = Stretch.Fill;
            img.Child = grd1;
            imgPG.Children.Add(img);
            Page.Children.Add(imgPG);
            // GlobalFunction.ActiveSet is cleared after the second page is placed; no
            // AddCurrentPage call follows here for that page.
            GlobalFunction.ActiveSet=null;
            
        }
    }
}
