/*
 * Builds one printed block: a scaled table of dasha remedies for the dasha period containing
 * today's date and the period after it, and adds it to Page. ComputeScale first fixes ScaleX and
 * ScaleY, which size the fonts and the four grid columns. Localized labels and name lists come
 * from resManager through GlobalState.ExpandTemplateSegments, and several are kept in shared
 * fields. Dashas finds today's period, Remedies supplies each period's values, and these are
 * written as rows into a grid. The grid can be framed by a border, and it sits in a Uniform
 * Viewbox inside a single-cell host grid placed at the printing margins.
 */
using System;
using System.Data;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Printing;
using System.Collections.Concurrent;
using System.Text;
using System.Resources;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Security.Cryptography;
using CityDB;
using DallaRa;
using Newtonsoft.Json;
using System.Windows.Markup;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Lays out the two-period remedy table inside the given margins. left and top pass through
        /// GetLeftForPrinting and GetTopForPrinting before use, but right and bottom go into the
        /// host margin unchanged. The rows are written in a fixed order because their indices are
        /// worked out by counting: each period takes ten rows plus one spacer.
        /// </summary>
        private void BuildLayout2(double left, double right, double top, double bottom, double MarginWidth, double MarginHeight)
        {
            double dleft = left, dright = right, dtop = top, dbottom = bottom;

            // BaseOffset is reset to zero on every call, before scaling and placement.
            BaseOffset = 0;

            // This call comes before the font sizes and column widths below, which read ScaleX and
            // ScaleY.
            ComputeScale(MarginWidth, MarginHeight);
            double IDLeft = GetLeftForPrinting(dleft);
            double IDTop = GetTopForPrinting(dtop);

            double tDimMulti = ScaleX;

            // The font scale is the smaller of ScaleX and ScaleY. For example,
            // ScaleX 1.2 with ScaleY 1.0 scales fonts by 1.0.
            if (ScaleX > ScaleY)
                tDimMulti = ScaleY;

            // The cast truncates toward zero. For example, BaseSize plus Padding of 10 with a
            // multiplier of 1.25 gives 12.5, which becomes size 12.
            SmallFontSize2 = (int)((BaseSize + Padding) * tDimMulti);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * tDimMulti);
            LabelFontSize = (int)((LabelFontBase + Padding) * tDimMulti);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * tDimMulti);
            CellFontSize = (int)((ValueBaseSize + Padding) * tDimMulti);

            new CalculationHelpers();
            Latitudes = new string[10];
            Grid gitdl = new Grid();

            // Only the first expanded segment is kept, in the first slot of a fresh ten-slot
            // Latitudes array.
            Latitudes[0] = GlobalState.ExpandTemplateSegments(resManager.GetString("GemsOptNm"), ref resManager)[0];

            HeaderTexts = GlobalState.ExpandTemplateSegments(resManager.GetString("lFavourableGems"), ref resManager);
            StoneNames = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroAstFavStoneNm"), ref resManager);

            // The table grid takes its nominal size from the margin box times WidthScale and
            // HeightScale. The Viewbox later scales the whole table uniformly to fit.
            gitdl.Width = MarginWidth * WidthScale;
            gitdl.Height = MarginHeight * HeightScale;

            string strLine;
            ColumnDefinition cl = new ColumnDefinition();
            // The column widths are 100, 80, 60 and 100 units scaled by ScaleX, 340 *
            // ScaleX in all. Columns 1 to 3 hold the values and together take 240.
            cl.Width = new GridLength(100 * ScaleX);
            gitdl.ColumnDefinitions.Add(cl);
            cl = new ColumnDefinition();
            cl.Width = new GridLength(80 * ScaleX);
            gitdl.ColumnDefinitions.Add(cl);
            cl = new ColumnDefinition();
            cl.Width = new GridLength(60 * ScaleX);
            gitdl.ColumnDefinitions.Add(cl);
            cl = new ColumnDefinition();
            cl.Width = new GridLength(100 * ScaleX);
            gitdl.ColumnDefinitions.Add(cl);

            TextBlock tbl;
            // curRow starts at -1. Every RowDefinitions.Add below is paired with curRow++, so
            // curRow always holds the index of the newest row, and the first row is 0.
            int curRow = -1;

            // A single-row, single-column host grid that holds the Viewbox and carries the page
            // placement.
            Grid gt = new Grid();
            gt.RowDefinitions.Add(new RowDefinition());
            gt.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox vb = new Viewbox();
            vb.Stretch = System.Windows.Media.Stretch.Uniform;

            // Left and top use the converted printing offsets, while right and bottom use the raw
            // arguments.
            gt.Margin = new Thickness(IDLeft, IDTop, dright, dbottom);
            gt.Width = MarginWidth * WidthScale;
            gt.Height = MarginHeight * HeightScale;
            gt.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = System.Windows.Media.Stretch.Uniform;

            DashaData = new Dashas();
            double[] DshMhDts = null;
            int DshMhDtCnt = 0;

            // ttl starts at 21 so that the first boundary read is DshMhDts[22]. Each step adds 2,
            // so idx 9 reads DshMhDts[38], and the array must hold at least 39 entries.
            int ttl = 21;
            // Fills DshMhDts and DshMhDtCnt by reference. Only the entries at even indices 22 to
            // 38 are read below.
            DashaData.CallDashaCalc(0, 0, 1, 0, ref DshMhDts, ref DshMhDtCnt);
            DtType dtype = new DtType();
            // The reference moment is today's local date at 12:00:00, turned into a day count by
            // Astronomy.Days.
            dtype.Day = DateTime.Now.Day;
            dtype.Month = DateTime.Now.Month;
            dtype.Year = DateTime.Now.Year;

            TmType tmType = new TmType();
            tmType.StrToTmType("12:00:00");

            // The Astronomy instance is created lazily on first use and reused on later calls.
            if (Astronomy == null)
                Astronomy = new Astronomy();

            double CrntdD = Astronomy.Days(dtype, tmType);
            byte dsIdx = 0;

            // Picks the first period whose boundary lies after today. For example, if CrntdD is at
            // least DshMhDts[22] but below DshMhDts[24], idx 1 fails, idx 2 matches and dsIdx
            // becomes 2. If no boundary lies after today, dsIdx stays 0.
            for (byte idx = 1; idx <= 9; idx++)
            {
                if (CrntdD < DshMhDts[ttl + 1])
                {
                    dsIdx = idx;
                    break;
                }
                ttl += 2;
            }

            // A ten-slot buffer passed by reference to the remedy calculation. Only slots 0 and 1
            // are shown, in the first row.
            string[] strResult = new string[10];

            Remedies Rem = new Remedies();
            byte[][] gemColrs = null;
            Rem.DashaGems(ref gemColrs);

            string[] RemedyLabels = GlobalState.ExpandTemplateSegments(resManager.GetString("tPrintDashaRemedies"), ref resManager);
            HeaderTexts = GlobalState.ExpandTemplateSegments(resManager.GetString("lRemDashaPlanets"), ref resManager);
            CerealNames = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroAstCerealsNm"), ref resManager);
            LiquidNames = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroAstLiquidsNm"), ref resManager);
            ItemNames = GlobalState.ExpandTemplateSegments(resManager.GetString("AstroAstItemNm"), ref resManager);
            // Row labels are the remedy labels followed by the dasha-planet headers. Rows i = 0 to
            // 6 read PRNames[i], so the two lists together must give at least seven entries. For
            // example, with three RemedyLabels, rows 3 to 6 show HeaderTexts[0] to [3].
            string[] PRNames = new string[RemedyLabels.Length + HeaderTexts.Length];
            Array.Copy(RemedyLabels, PRNames, RemedyLabels.Length);
            Array.Copy(HeaderTexts, 0, PRNames, RemedyLabels.Length, HeaderTexts.Length);

            byte DshGmNoFav = 0; byte[] DshGmDayFav = null; string[] DshGmTthiny = null; byte DshGmPlanetsIdx = 0; string DshGmDyStr = null; byte DshGmResult = 0; byte[] DshGmDshGmDayFav = null; byte[] DshGmDshGmTthiny = null;
            strLine = "";
            Run run = new Run();
            // Writes two periods: dsIdx and dsIdx + 1. When no boundary matched, this means
            // periods 0 and 1.
            for (byte idx = dsIdx; idx <= dsIdx + 1; idx++)
            {
                // Every output is overwritten per period by reference. Each one is then used only
                // as an index or text in the matching row below.
                Rem.CallDashaRemediesCalc(idx, ref DshGmNoFav, ref strResult, ref DshGmDayFav, ref DshGmTthiny, ref DshGmPlanetsIdx, ref DshGmDyStr, ref DshGmResult, ref DshGmDshGmDayFav, ref DshGmDshGmTthiny);

                // NArray holds nine day names for row 4, which shows NArray[DshGmResult], so
                // DshGmResult must be 0 to 8. Slots 0 to 6 copy DayNames in order, slot 7 repeats
                // DayNames[6] and slot 8 repeats DayNames[2].
                string[] NArray = new string[9];
                for (byte idx1 = 0; idx1 < 7; idx1++)
                    NArray[idx1] = DayNames[idx1];

                NArray[7] = DayNames[6];
                NArray[8] = DayNames[2];

                // Each i writes one labelled section. Sections 0, 1, 2 and 4 take one row, and
                // sections 3, 5 and 6 take two, so a period uses ten rows before its spacer.
                for (byte i = 0; i <= 6; i++)
                {
                    // Sections 0 to 2 take a single row: a label in column 0 and values in columns
                    // 1 to 3.
                    if (i <= 2)
                    {
                        gitdl.RowDefinitions.Add(new RowDefinition());
                        curRow++;
                        tbl = new TextBlock();//1  -  1
                        tbl.FontSize = HeaderFontSize;
                        tbl.FontFamily = Fonts.TextFamily08;
                        tbl.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        tbl.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        Grid.SetRow(tbl, curRow);
                        Grid.SetColumn(tbl, 0);
                        tbl.HorizontalAlignment = HorizontalAlignment.Left;
                        tbl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                        tbl.VerticalAlignment = VerticalAlignment.Center;
                        tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        tbl.Text = PRNames[i];
                        gitdl.Children.Add(tbl);
                        // Section 0 has one text block across columns 1 to 3. It holds the planet
                        // name, then strResult[0] and strResult[1], set apart by padding spaces
                        // and drawn in a second font.
                        if (i == 0)
                        {
                            tbl = new TextBlock();
                            tbl.FontWeight = GetFontWeight(Fonts.TextStyle03);
                            tbl.FontStyle = GetFontStyle(Fonts.TextStyle03);
                            Grid.SetRow(tbl, curRow);
                            Grid.SetColumn(tbl, 1);
                            Grid.SetColumnSpan(tbl, 3);
                            tbl.HorizontalAlignment = HorizontalAlignment.Left;
                            tbl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                            tbl.VerticalAlignment = VerticalAlignment.Center;

                            run = new Run();
                            run.FontFamily = Fonts.TextFamily03;
                            // DshGmNoFav must be a valid index into PlanetNames.
                            run.Text = PlanetNames[DshGmNoFav];
                            run.FontSize = LabelFontSize;
                            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            tbl.Inlines.Add(run);
                            //
                            run = new Run();
                            run.FontFamily = Fonts.TextFamily25;
                            run.Text = "   " + strResult[0] + "  " + strResult[1];
                            run.FontSize = CellFontSize;
                            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            tbl.Inlines.Add(run);
                            gitdl.Children.Add(tbl);
                        }
                        // Section 1 puts one stone name in each value column. It reads
                        // DshGmDayFav[0] to [2], which must be valid StoneNames indices.
                        if (i == 1)
                        {
                            tbl = new TextBlock();
                            tbl.FontSize = SmallFontSize2;
                            tbl.FontFamily = Fonts.TextFamily05;
                            tbl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            tbl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(tbl, curRow);
                            Grid.SetColumn(tbl, 1);
                            tbl.HorizontalAlignment = HorizontalAlignment.Left;
                            tbl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                            tbl.VerticalAlignment = VerticalAlignment.Center;
                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Text = StoneNames[DshGmDayFav[0]];
                            gitdl.Children.Add(tbl);
                            //
                            tbl = new TextBlock();
                            tbl.FontSize = SmallFontSize2;
                            tbl.FontFamily = Fonts.TextFamily05;
                            tbl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            tbl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(tbl, curRow);
                            Grid.SetColumn(tbl, 2);
                            tbl.HorizontalAlignment = HorizontalAlignment.Left;
                            tbl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                            tbl.VerticalAlignment = VerticalAlignment.Center;
                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Text = StoneNames[DshGmDayFav[1]];
                            gitdl.Children.Add(tbl);
                            //
                            tbl = new TextBlock();
                            tbl.FontSize = SmallFontSize2;
                            tbl.FontFamily = Fonts.TextFamily05;
                            tbl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            tbl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(tbl, curRow);
                            Grid.SetColumn(tbl, 3);
                            tbl.HorizontalAlignment = HorizontalAlignment.Left;
                            tbl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                            tbl.VerticalAlignment = VerticalAlignment.Center;
                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Text = StoneNames[DshGmDayFav[2]];
                            gitdl.Children.Add(tbl);
                        }
                        // Section 2 shows the first three strings of DshGmTthiny, one per value
                        // column, in the cell font.
                        if (i == 2)
                        {
                            tbl = new TextBlock();
                            tbl.FontSize = CellFontSize;
                            tbl.FontFamily = Fonts.TextFamily25;
                            tbl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            tbl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(tbl, curRow);
                            Grid.SetColumn(tbl, 1);
                            tbl.HorizontalAlignment = HorizontalAlignment.Left;
                            tbl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                            tbl.VerticalAlignment = VerticalAlignment.Center;
                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Text = DshGmTthiny[0];
                            gitdl.Children.Add(tbl);
                            //
                            tbl = new TextBlock();
                            tbl.FontSize = CellFontSize;
                            tbl.FontFamily = Fonts.TextFamily25;
                            tbl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            tbl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(tbl, curRow);
                            Grid.SetColumn(tbl, 2);
                            tbl.HorizontalAlignment = HorizontalAlignment.Left;
                            tbl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                            tbl.VerticalAlignment = VerticalAlignment.Center;
                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Text = DshGmTthiny[1];
                            gitdl.Children.Add(tbl);
                            //
                            tbl = new TextBlock();
                            tbl.FontSize = CellFontSize;
                            tbl.FontFamily = Fonts.TextFamily25;
                            tbl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            tbl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(tbl, curRow);
                            Grid.SetColumn(tbl, 3);
                            tbl.HorizontalAlignment = HorizontalAlignment.Left;
                            tbl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                            tbl.VerticalAlignment = VerticalAlignment.Center;
                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Text = DshGmTthiny[2];
                            gitdl.Children.Add(tbl);
                        }
                    }
                    else
                    {
                        // Sections 3 to 6 first add a label row. Sections 3, 5 and 6 then add a
                        // second row, and their value text spans both.
                        gitdl.RowDefinitions.Add(new RowDefinition());
                        curRow++;
                        tbl = new TextBlock();//1  -  0
                        tbl.FontSize = HeaderFontSize;
                        tbl.FontFamily = Fonts.TextFamily08;
                        tbl.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        tbl.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        Grid.SetRow(tbl, curRow);
                        Grid.SetColumn(tbl, 0);
                        tbl.HorizontalAlignment = HorizontalAlignment.Left;
                        tbl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                        tbl.VerticalAlignment = VerticalAlignment.Center;
                        tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        tbl.Text = PRNames[i];
                        gitdl.Children.Add(tbl);
                        //
                        if (i == 3)
                        {
                            // The extra row is added first. curRow - 1 then points back at the
                            // label row, so the wrapped value spans the label row and the new one.
                            gitdl.RowDefinitions.Add(new RowDefinition());
                            curRow++;
                            tbl = new TextBlock();//1  -  1
                            tbl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            tbl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(tbl, curRow - 1);
                            Grid.SetColumn(tbl, 1);
                            Grid.SetColumnSpan(tbl, 3);
                            Grid.SetRowSpan(tbl, 2);
                            tbl.HorizontalAlignment = HorizontalAlignment.Stretch;
                            tbl.TextWrapping = TextWrapping.Wrap;
                            run = new Run();
                            // The text reads as a colour name, then DshGmDyStr in parentheses. The
                            // parentheses use the cell font, and the other two runs use the small
                            // font.
                            run.Text = ColorNames[DshGmPlanetsIdx];
                            run.FontSize = SmallFontSize2;
                            run.FontFamily = Fonts.TextFamily05;
                            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Inlines.Add(run);

                            //
                            run = new Run();
                            run.FontFamily = Fonts.TextFamily25;
                            run.Text = " (";
                            run.FontSize = CellFontSize;
                            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Inlines.Add(run);
                            //
                            run = new Run();
                            run.FontSize = SmallFontSize2;
                            run.FontFamily = Fonts.TextFamily05;
                            run.Text = DshGmDyStr;
                            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Inlines.Add(run);
                            //
                            run = new Run();
                            run.FontFamily = Fonts.TextFamily25;
                            run.Text = ")";
                            run.FontSize = CellFontSize;
                            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Inlines.Add(run);
                            gitdl.Children.Add(tbl);
                        }
                        // Section 4 adds no extra row. Its day name sits in the label row across
                        // columns 1 to 3.
                        if (i == 4)
                        {

                            tbl = new TextBlock();//1  -  1
                            tbl.FontSize = SmallFontSize2;
                            tbl.FontFamily = Fonts.TextFamily05;
                            tbl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            tbl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(tbl, curRow);
                            Grid.SetColumn(tbl, 1);
                            Grid.SetColumnSpan(tbl, 3);
                            tbl.HorizontalAlignment = HorizontalAlignment.Left;
                            tbl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                            tbl.VerticalAlignment = VerticalAlignment.Center;
                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Text = NArray[DshGmResult];
                            gitdl.Children.Add(tbl);
                        }
                        // Section 5 lists, in order, one cereal, three items and one liquid from
                        // DshGmDshGmDayFav[0] to [4]. Each is followed by separatorText and a
                        // space, except the last. With items at indices 0 and 4, the text reads
                        // cereal, item, item, item, liquid.
                        if (i == 5)
                        {
                            gitdl.RowDefinitions.Add(new RowDefinition());
                            curRow++;
                            strLine = string.Empty;
                            strLine += CerealNames[DshGmDshGmDayFav[0]];
                            strLine += separatorText + " ";
                            // The i1 < 2 check leaves the separator off after the third item. The
                            // separator before the liquid is added after the loop.
                            for (byte i1 = 0; i1 < 3; i1++)
                            {
                                strLine += ItemNames[DshGmDshGmDayFav[i1 + 1]];
                                if (i1 < 2)
                                {
                                    strLine += separatorText + " ";
                                }
                            }
                            strLine += separatorText + " ";
                            strLine += LiquidNames[DshGmDshGmDayFav[4]];
                            tbl = new TextBlock();//1  -  1
                            tbl.FontSize = SmallFontSize2;
                            tbl.FontFamily = Fonts.TextFamily05;
                            tbl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            tbl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(tbl, curRow - 1);
                            Grid.SetColumn(tbl, 1);
                            Grid.SetColumnSpan(tbl, 3);
                            Grid.SetRowSpan(tbl, 2);
                            tbl.HorizontalAlignment = HorizontalAlignment.Stretch;
                            tbl.TextWrapping = TextWrapping.Wrap;
                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Text = strLine;
                            gitdl.Children.Add(tbl);
                        }
                        // Section 6 joins three gem names from DshGmDshGmTthiny[0] to [2], each
                        // joined by separatorText and a space, into one wrapped block across two
                        // rows.
                        if (i == 6)
                        {
                            gitdl.RowDefinitions.Add(new RowDefinition());
                            curRow++;
                            strLine = GemNames[DshGmDshGmTthiny[0]];
                            strLine += separatorText + " ";
                            strLine += GemNames[DshGmDshGmTthiny[1]];
                            strLine += separatorText + " ";
                            strLine += GemNames[DshGmDshGmTthiny[2]];
                            tbl = new TextBlock();//1  -  1
                            tbl.FontSize = SmallFontSize2;
                            tbl.FontFamily = Fonts.TextFamily05;
                            tbl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                            tbl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                            Grid.SetRow(tbl, curRow - 1);
                            Grid.SetColumn(tbl, 1);
                            Grid.SetColumnSpan(tbl, 3);
                            Grid.SetRowSpan(tbl, 2);
                            tbl.HorizontalAlignment = HorizontalAlignment.Stretch;
                            tbl.TextWrapping = TextWrapping.Wrap;
                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            tbl.Text = strLine;
                            gitdl.Children.Add(tbl);
                        }
                    }
                }
                // A blank spacer row ends each period. The first period takes rows 0 to 9 with its
                // spacer at row 10, the second starts at row 11, and curRow ends at 21.
                gitdl.RowDefinitions.Add(new RowDefinition());
                curRow++;
            }

            // Without a border box, the grid goes straight into the Viewbox and no rules are
            // added.
            if (useBorderBox == true)
            {
                Border bdr = new Border();
                bdr.BorderThickness = new Thickness(1, 1, 1, 1);
                bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdr.CornerRadius = new CornerRadius(BorderRadius);

                // TopMostNoOfColumns + 1 gives 4, the number of grid columns.
                int TopMostNoOfColumns = 3;

                // curRow + 1 is the row count, 22 when both periods are written.
                AddVerticalRules(ref gitdl, 0, curRow + 1, 1);
                // Rows 0, 10 and 11 are the first period's first row, its spacer and the second
                // period's first row. They get the separate rule call with argument 3.
                AddRowRules(ref gitdl, new int[] { 0, 10, 11 }, TopMostNoOfColumns + 1, 3);
                // Rows 1 to 10 cover the rest of the first period through its spacer, and rows 12
                // to curRow cover the rest of the second period.
                AddRangeRowRules(ref gitdl, 1, TopMostNoOfColumns + 1, 10);
                AddRangeRowRules(ref gitdl, 12, TopMostNoOfColumns + 1, curRow);

                // Nesting goes Viewbox, then Border, then the table grid, so the Viewbox scales
                // the frame along with the table.
                bdr.Child = gitdl;
                vb.Child = bdr;
            }
            else
                vb.Child = gitdl;

            // The host grid carries the margin placement and is added to Page. Page gains one more
            // child on each call.
            gt.Children.Add(vb);
            Page.Children.Add(gt);
        }
    }
}
