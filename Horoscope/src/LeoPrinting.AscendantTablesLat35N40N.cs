/*
 * Builds one printed page holding two ascendant lookup tables, for latitudes 35:00N and 40:00N, as
 * a WPF grid inside a Viewbox that is added to Page. For each latitude it sets up a fixed birth
 * record with only the latitude changed, makes it the global active set, and asks
 * Panchang.CallAscTableReportForPrint for two arrays: ou supplies one hour label per block and oup
 * one value per minute cell. These fill six hour columns of four hour blocks each, with six
 * 10-minute rows per block. ChartType picks font sizes and switches the title and column headings
 * between an English and an alternate text set. The global ayanamsa index is set to 7 for the run
 * and put back at the end, and GlobalFunction.ActiveSet is left pointing at the last latitude's
 * record.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Data;
using DallaRa;
using System.Resources;
using System.Windows;
using System.Windows.Markup;
namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Lays out the whole page. left, right, top and bottom are the margins, and width and
        /// height are the page size that drives SetPageScale, the grid size and the Viewbox.
        /// StartPage, BaseOffset and SetPageScale run first, so ScaleX, ScaleY and the margin
        /// conversions read below reflect this page.
        /// </summary>
        void BuildTimeTable(double left, double right, double top, double bottom, double width, double height)
        {
            // Only left and top go through ToLeftMargin and ToTopMargin. Right and bottom go into
            // mst.Margin exactly as passed in.
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            StartPage();
            BaseOffset = 0;
            SetPageScale(width, height);
            double scaledLeft = ToLeftMargin(leftMargin);
            double scaledTop = ToTopMargin(top);
            // The font sizes use ScaleX capped at ScaleY, but the column widths further
            // down use the uncapped ScaleX. On large pages the text therefore stops growing
            // while the grid keeps widening.
            double fontScale = ScaleX;
            // Worked example: with ScaleX 1.2 and ScaleY 0.9, fontScale becomes 0.9, while the
            // columns below still use 1.2.
            if (ScaleX > ScaleY)
                fontScale = ScaleY;
            // ChartType 0 and 11 share the second set of sizes, and every other ChartType uses the
            // first. The (int) casts truncate: if BaseSize were 10 and Padding 0 at fontScale 0.9,
            // SmallFontSize2 here would be (int)(11 * 0.9) = 9.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase + Padding) * fontScale);
                TitleFontSize2 = (int)((SubTitleBase - 2 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
                TitleFontSize = (int)((HeaderFontBase + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            }
            // lin is used only for formatting report values into display text: hour strings from
            // ou and cell strings from oup.
            CalculationHelpers lin = new CalculationHelpers();
            // The table grid has seven columns. Column 0 is 40 * ScaleX wide and holds the minute
            // labels, and columns 1 to 6 are 100 * ScaleX each, one per group of four hours,
            // giving 640 * ScaleX in total.
            var grids = new System.Windows.Controls.Grid();
            grids.Width = width * WidthScale;
            grids.Height = height * HeightScale;
            var tgrid = new System.Windows.Controls.ColumnDefinition();
            tgrid.Width = new GridLength(40.0 * ScaleX);
            grids.ColumnDefinitions.Add(tgrid);
            tgrid = new System.Windows.Controls.ColumnDefinition();
            tgrid.Width = new GridLength(100.0 * ScaleX);
            grids.ColumnDefinitions.Add(tgrid);
            tgrid = new System.Windows.Controls.ColumnDefinition();
            tgrid.Width = new GridLength(100.0 * ScaleX);
            grids.ColumnDefinitions.Add(tgrid);
            tgrid = new System.Windows.Controls.ColumnDefinition();
            tgrid.Width = new GridLength(100.0 * ScaleX);
            grids.ColumnDefinitions.Add(tgrid);
            tgrid = new System.Windows.Controls.ColumnDefinition();
            tgrid.Width = new GridLength(100.0 * ScaleX);
            grids.ColumnDefinitions.Add(tgrid);
            tgrid = new System.Windows.Controls.ColumnDefinition();
            tgrid.Width = new GridLength(100.0 * ScaleX);
            grids.ColumnDefinitions.Add(tgrid);
            tgrid = new System.Windows.Controls.ColumnDefinition();
            tgrid.Width = new GridLength(100.0 * ScaleX);
            grids.ColumnDefinitions.Add(tgrid);
            System.Windows.Controls.TextBlock tn;
            System.Windows.Controls.Border anborder;
            int trow = -1;
            // mst is a one-cell outer grid that carries the page margins and hosts the Viewbox.
            var mst = new System.Windows.Controls.Grid();
            mst.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            mst.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // With Stretch.Fill the Viewbox scales the table to fill its cell, independently in
            // each direction, so the layout can distort rather than leave empty space.
            var bg = new System.Windows.Controls.Viewbox();
            mst.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            mst.Width = width * WidthScale;
            mst.Height = height * HeightScale;
            mst.HorizontalAlignment = HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(bg, 0);
            System.Windows.Controls.Grid.SetColumn(bg, 0);
            bg.HorizontalAlignment = HorizontalAlignment.Left;
            bg.Stretch = Stretch.Fill;
            // Latitudes is a member, not a local, so these two values remain on the control after
            // the method. They drive both the section headings and the latitude set before each
            // report call.
            Latitudes = new string[2] { "35:00N", "40:00N" };
            // mr holds the heading text without a direction letter; the direction word is added
            // separately from the DirectionLabelsFullNm resource.
            string[] mr = { "35:00", "40:00" };
            // aktr and aktj give optional extra heading text per latitude, and an empty entry
            // means that run is skipped.
            string[] aktr = { "", "" };
            string[] aktj = { "", "" };
            string s1;
            s1 = "";
            // Only ChartType 0 gets the English title. Every other type, including 11 (which
            // shares the ChartType 0 font sizes), takes the alternate strings.
            if (ChartType == 0)
            {
                s1 = "Ascendent Table- Based on Sidereal Time";
                string[] muri = new string[2] { "(Sri Nagar 34:06, Baramoola 34:12, Leh 34:09)", "" };
                aktr = muri;
                string[] ami = new string[2] { "", "" };
                aktj = ami;
            }
            else
            {
                s1 = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                string[] miri = new string[2] { "¼Jhuxj 34%06] ckjkewyk 34%12] ysg 34%09½", "" };
                aktr = miri;
                string[]  ami = new string[2] { "", "" };
                aktj = ami;
            }
            // This loop runs once. It adds rows 0 and 1 and leaves trow at 1, so the title sits at
            // row 0 and spans both rows.
            for (int i = 0; i < 1; i++)
            {
                grids.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                trow++;
                grids.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                trow++;
            }
            tn = new System.Windows.Controls.TextBlock();
            tn.FontSize = TitleFontSize;
            tn.FontFamily = Fonts.TextFamily08;
            tn.FontWeight = FontWeights.Bold;
            tn.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(tn, trow - 1);
            System.Windows.Controls.Grid.SetRowSpan(tn, 2);
            System.Windows.Controls.Grid.SetColumn(tn, 0);
            System.Windows.Controls.Grid.SetColumnSpan(tn, 7);
            tn.HorizontalAlignment = HorizontalAlignment.Center;
            tn.VerticalAlignment = VerticalAlignment.Center;
            tn.Text =s1;
            grids.Children.Add(tn);
            int trow2 = 0;
            SetClass ln = new SetClass();
            Panchang pg = new Panchang();
            DtType dt = new DtType();
            if (Astronomy == null)
                Astronomy = new DallaRa.Astronomy();
            TmType tm = new TmType();
            // The current ayanamsa index is saved and forced to 7 for the report calls. The
            // restore on the last line runs only if the method gets that far, so an exception on
            // the way leaves 7 in place.
            byte tay = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;
            // ou and oup are overwritten by the report call on each latitude pass.
            double[] ou = null, oup = null;
            // Each pass adds one section: two heading rows, one column-heading row and 28 data
            // rows. Traced: pass 0 uses heading rows 2–3, header row 4 and data rows 5–32; pass 1
            // uses heading rows 33–34, header row 35 and data rows 36–63.
            for (int i = 0; i < 2; i++)
            {
                // The section starts from the current last row index. On pass 0 there are 2 rows,
                // so trow2 goes 1, then 3 after the two adds, and the heading is placed at rows
                // 2–3.
                trow2 = grids.RowDefinitions.Count - 1;
                grids.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                trow2++;
                grids.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                trow2++;
                tn = new System.Windows.Controls.TextBlock();
                tn.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(tn, trow2 - 1);
                System.Windows.Controls.Grid.SetRowSpan(tn, 2);
                System.Windows.Controls.Grid.SetColumn(tn, 0);
                System.Windows.Controls.Grid.SetColumnSpan(tn, 7);
                tn.HorizontalAlignment = HorizontalAlignment.Center;
                tn.VerticalAlignment = VerticalAlignment.Center;
                Run run = new Run();
                // Segment 7 of the expanded lBirthDetails resource opens the heading, followed by
                // the latitude text in a smaller size.
                string[] pstr = GlobalState.ExpandTemplateSegments(resourceManager.GetString("lBirthDetails"), ref resourceManager);
                run.Text = pstr[7];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                tn.Inlines.Add(run);
                run = new Run();
                run.Text = " " + mr[i] + " ";
                run.FontSize = TitleFontSize2 - 4;
                run.FontFamily = Fonts.TextFamily25;
                run.FontWeight = FontWeights.Bold;
                tn.Inlines.Add(run);
                run = new Run();
                pstr = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabelsFullNm"), ref resourceManager);
                // The direction label comes from the latitude this table is computed for.
                ln.@Latitude.StrToLatLongType(Latitudes[i]);
                // The parsed latitude's Direction is mapped through DirectionLbl to an index into
                // the expanded direction labels.
                run.Text = pstr[(int)DallaRa.GlobalFunction.DirectionLbl(ln.@Latitude.Direction)];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                tn.Inlines.Add(run);
                // This run, prefixed with separatorText, is added only for a non-empty entry.
                if (aktj[i] != "")
                {
                    run = new Run();
                    run.Text = separatorText + " " + aktj[i];
                    run.FontSize = TitleFontSize2;
                    run.FontWeight = FontWeights.Bold;
                    run.FontFamily = Fonts.TextFamily11;
                    tn.Inlines.Add(run);
                }
                // Only the first latitude has text here, in both branches, set in a size one above
                // SmallFontSize2.
                if (aktr[i] != "")
                {
                    run = new Run();
                    run.Text = " " + aktr[i];
                    run.FontSize = SmallFontSize2 + 1;
                    run.FontFamily = Fonts.TextFamily11;
                    tn.Inlines.Add(run);
                }
                grids.Children.Add(tn);
                // A hairline along the bottom of the second heading row separates the heading from
                // the column headings.
                anborder = new System.Windows.Controls.Border();
                anborder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                anborder.CornerRadius = new CornerRadius(borderCornerRadius);
                anborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                anborder.HorizontalAlignment = HorizontalAlignment.Stretch;
                anborder.VerticalAlignment = VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(anborder, trow2);
                System.Windows.Controls.Grid.SetColumn(anborder, 0);
                System.Windows.Controls.Grid.SetColumnSpan(anborder, 7);
                grids.Children.Add(anborder);
                // This adds one row for the column headings and moves trow2 onto it.
                grids.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                trow2++;
                String[] mtxt = { "jk", "d", "fo" };
                // j = 0 is skipped, so column 0 has no heading in this row, and columns 1 to 6 all
                // get the same heading.
                for (int j = 0; j < 7; j++)
                {
                    if (j > 0)
                    {
                        // ChartType 0 builds the heading from letter runs with two half-size
                        // superscript marks between the separators.
                        if (ChartType == 0)
                        {
                            tn = new System.Windows.Controls.TextBlock();
                            tn.FontSize = CellFontSize;
                            tn.FontFamily = Fonts.TextFamily25;
                            tn.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            System.Windows.Controls.Grid.SetRow(tn, trow2);
                            System.Windows.Controls.Grid.SetColumn(tn, j);
                            tn.HorizontalAlignment = HorizontalAlignment.Center;
                            tn.VerticalAlignment = VerticalAlignment.Center;
                            run = new Run();
                            run.Text = "s" + " " + ":" + " ";
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tn.Inlines.Add(run);
                            run = new Run();
                            run.Text = "o";
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tn.Inlines.Add(run);
                            run = new Run();
                            run.Text = " " + ":" + " ";
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tn.Inlines.Add(run);
                            run = new Run();
                            run.Text = "'";
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tn.Inlines.Add(run);
                            grids.Children.Add(tn);
                        }
                        else
                        {
                            // The other chart types use the three mtxt strings in TextFamily06 at
                            // SmallFontSize2, joined by colons at CellFontSize.
                            tn = new System.Windows.Controls.TextBlock();
                            tn.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            System.Windows.Controls.Grid.SetRow(tn, trow2);
                            System.Windows.Controls.Grid.SetColumn(tn, j);
                            tn.HorizontalAlignment = HorizontalAlignment.Center;
                            tn.VerticalAlignment = VerticalAlignment.Center;
                            run = new Run();
                            run.Text = mtxt[0];
                            run.FontSize = SmallFontSize2;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            tn.Inlines.Add(run);
                            run = new Run();
                            run.Text = " " + ":" + " ";
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tn.Inlines.Add(run);
                            run = new Run();
                            run.Text = mtxt[1];
                            run.FontSize = SmallFontSize2;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            tn.Inlines.Add(run);
                            run = new Run();
                            run.Text = " " + ":" + " ";
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tn.Inlines.Add(run);
                            run = new Run();
                            run.Text = mtxt[2];
                            run.FontSize = SmallFontSize2;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            tn.Inlines.Add(run);
                            grids.Children.Add(tn);
                        }
                    }
                }
                // 12 * 2 + 4 = 28 rows, which is four hour blocks of seven rows each (one hour row
                // plus six minute rows).
                for (int k = 0; k < (12 * 2 + 4); k++)
                    grids.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                // This moves trow2 to the first data row, which is 5 on pass 0 and 36 on pass 1.
                trow2++;

                // taa is kept because each of the six columns restarts its rows from here.
                int taa = trow2;
                tn = new System.Windows.Controls.TextBlock();
                tn.FontSize = SmallFontSize2;
                tn.FontFamily = Fonts.TextFamily06;
                tn.FontWeight = FontWeights.Bold;
                tn.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(tn, trow2);
                System.Windows.Controls.Grid.SetColumn(tn, 0);
                tn.HorizontalAlignment = HorizontalAlignment.Center;
                tn.VerticalAlignment = VerticalAlignment.Center;
                // Segment 1 of PanchHMS goes in column 0 of the first data row, alongside the
                // first hour values.
                tn.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("PanchHMS"), ref resourceManager)[1];
                grids.Children.Add(tn);
                // A new record is built for each latitude with a fixed date, midnight time,
                // longitude, zone, place and zero TCor. Its latitude is first set to 00:00N and
                // then replaced by Latitudes[i], so only the latitude differs between the two
                // sections.
                ln = new SetClass();
                ln.@DOB.StrToDtType("01/01/2001");
                ln.@TOB.StrToTmType("00:00:00");
                ln.@Latitude.StrToLatLongType("00:00N");
                ln.Longitude.StrToLatLongType("82:30E");
                ln.Zone.StrToLatLongType("82:30E");
                ln.City = "Delhi";
                ln.Country = "India";
                ln.TCor = 0.0;
                ln.@Latitude.StrToLatLongType(Latitudes[i]);
                // The active set is cleared and then assigned ln. SetAstroData and the report call
                // come after this assignment, and ActiveSet still points at the last ln when the
                // method returns.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = ln;
                Astronomy.SetAstroData();
                // dt is parsed from the record's own date string, so it matches the fixed date
                // above.
                dt.StrToDtType(ln.@DOB.DateToStr());
                // The loops below read oup[0] to oup[143] and ou only at multiples of 6, from
                // ou[0] to ou[138].
                pg.CallAscTableReportForPrint(dt, out ou, out oup);
                // m walks both arrays together, six steps per block and 24 per column. Traced:
                // column 1 uses m 0–23, and column 2 starts with ou[24] and oup[24].
                int m = 0;
                // Column n (1 to 6) holds four consecutive hour blocks, all starting from row taa.
                for (int k = 1; k < 7; k++)
                {
                    trow2 = taa;
                    int n = k;
                    for (int ki = 0; ki < 4; ki++)
                    {
                        tn = new System.Windows.Controls.TextBlock();
                        tn.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        System.Windows.Controls.Grid.SetRow(tn, trow2);
                        System.Windows.Controls.Grid.SetColumn(tn, n);
                        tn.HorizontalAlignment = HorizontalAlignment.Center;
                        tn.VerticalAlignment = VerticalAlignment.Center;
                        // ou is read at the start of each block, while m is a multiple of 6. The
                        // value goes through a time string into TmType, and only its Hour is
                        // shown, followed by TimeUnitLabels[0].
                        s1 = lin.FormatMinuteSecondRounded(ou[m]);
                        tm.StrToTmType(s1);
                        run = new Run(tm.Hour.ToString() + " ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        tn.Inlines.Add(run);
                        run = new Run();
                        run.Text = TimeUnitLabels[0];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily05;
                        tn.Inlines.Add(run);
                        grids.Children.Add(tn);
                        // Two hairlines, at the top and bottom of the hour row, span all seven
                        // columns. Every column pass adds them again, so each hour row gets six
                        // overlapping pairs.
                        anborder = new System.Windows.Controls.Border();
                        anborder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        anborder.CornerRadius = new CornerRadius(borderCornerRadius);
                        anborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        anborder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        anborder.VerticalAlignment = VerticalAlignment.Top;
                        System.Windows.Controls.Grid.SetRow(anborder, trow2);
                        System.Windows.Controls.Grid.SetColumn(anborder, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(anborder, 7);
                        grids.Children.Add(anborder);
                        anborder = new System.Windows.Controls.Border();
                        anborder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        anborder.CornerRadius = new CornerRadius(borderCornerRadius);
                        anborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        anborder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        anborder.VerticalAlignment = VerticalAlignment.Bottom;
                        System.Windows.Controls.Grid.SetRow(anborder, trow2);
                        System.Windows.Controls.Grid.SetColumn(anborder, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(anborder, 7);
                        grids.Children.Add(anborder);
                        for (int kp = 0; kp < 6; kp++)
                        {
                            trow2++;
                            // The minute labels 00, 10, 20, 30, 40, 50 are written into column 0
                            // only on the first column pass, so they are not duplicated.
                            if (n == 1)
                            {
                                tn = new System.Windows.Controls.TextBlock();
                                tn.FontSize = CellFontSize;
                                tn.FontFamily = Fonts.TextFamily25;
                                tn.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                System.Windows.Controls.Grid.SetRow(tn, trow2);
                                System.Windows.Controls.Grid.SetColumn(tn, 0);
                                tn.HorizontalAlignment = HorizontalAlignment.Center;
                                tn.VerticalAlignment = VerticalAlignment.Center;
                                tn.Text = String.Format("{0:D2}", (kp * 10));
                                grids.Children.Add(tn);
                            }
                            // Each minute cell shows oup[m] formatted as a zodiac position, and m
                            // then advances so the next cell reads the next entry.
                            s1 = lin.FormatZodiacPosition(oup[m]);
                            m++;
                            tn = new System.Windows.Controls.TextBlock();
                            tn.FontSize = CellFontSize;
                            tn.FontFamily = Fonts.TextFamily25;
                            tn.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            System.Windows.Controls.Grid.SetRow(tn, trow2);
                            System.Windows.Controls.Grid.SetColumn(tn, n);
                            tn.HorizontalAlignment = HorizontalAlignment.Center;
                            tn.VerticalAlignment = VerticalAlignment.Center;
                            tn.Text = s1;
                            grids.Children.Add(tn);
                        }
                        // This steps past the sixth minute row onto the next block's hour row.
                        // After four blocks trow2 is taa + 28.
                        trow2++;
                    }
                    // The divider to the right of column 0 is drawn once, on the first column
                    // pass, spanning trow2 - taa = 28 rows from taa.
                    if (n == 1)
                    {
                        anborder = new System.Windows.Controls.Border();
                        anborder.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        anborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        anborder.HorizontalAlignment = HorizontalAlignment.Right;
                        anborder.VerticalAlignment = VerticalAlignment.Stretch;
                        System.Windows.Controls.Grid.SetRow(anborder, taa);
                        System.Windows.Controls.Grid.SetColumn(anborder, 0);
                        System.Windows.Controls.Grid.SetRowSpan(anborder, trow2 - taa);
                        grids.Children.Add(anborder);
                    }
                    // Each hour column gets its own right-hand divider over the same 28 rows.
                    anborder = new System.Windows.Controls.Border();
                    anborder.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    anborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    anborder.HorizontalAlignment = HorizontalAlignment.Right;
                    anborder.VerticalAlignment = VerticalAlignment.Stretch;
                    System.Windows.Controls.Grid.SetRow(anborder, taa);
                    System.Windows.Controls.Grid.SetColumn(anborder, n);
                    System.Windows.Controls.Grid.SetRowSpan(anborder, trow2 - taa);
                    grids.Children.Add(anborder);
                }
                // After the first section only, a heavier 0.5 line goes at the top of row trow2
                // (33 in the trace). That row becomes the second section's heading once the next
                // pass adds it.
                if (i == 0)
                {
                    anborder = new System.Windows.Controls.Border();
                    anborder.BorderThickness = new Thickness(0, 0.5, 0, 0);
                    anborder.CornerRadius = new CornerRadius(borderCornerRadius);
                    anborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    anborder.HorizontalAlignment = HorizontalAlignment.Stretch;
                    anborder.VerticalAlignment = VerticalAlignment.Top;
                    System.Windows.Controls.Grid.SetRow(anborder, trow2);
                    System.Windows.Controls.Grid.SetColumn(anborder, 0);
                    System.Windows.Controls.Grid.SetColumnSpan(anborder, 7);
                    grids.Children.Add(anborder);
                }
            }
            // A heavier line along the top of row 2 marks the start of the first section's
            // heading.
            anborder = new System.Windows.Controls.Border();
            anborder.BorderThickness = new Thickness(0, 0.5, 0, 0);
            anborder.CornerRadius = new CornerRadius(borderCornerRadius);
            anborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            anborder.HorizontalAlignment = HorizontalAlignment.Stretch;
            anborder.VerticalAlignment = VerticalAlignment.Top;
            System.Windows.Controls.Grid.SetRow(anborder, 2);
            System.Windows.Controls.Grid.SetColumn(anborder, 0);
            System.Windows.Controls.Grid.SetColumnSpan(anborder, 7);
            grids.Children.Add(anborder);
            // This closing line is placed at the final trow2, which is 64 in the two-latitude
            // trace.
            anborder = new System.Windows.Controls.Border();
            anborder.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            anborder.CornerRadius = new CornerRadius(borderCornerRadius);
            anborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            anborder.HorizontalAlignment = HorizontalAlignment.Stretch;
            anborder.VerticalAlignment = VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(anborder, trow2);
            System.Windows.Controls.Grid.SetColumn(anborder, 0);
            System.Windows.Controls.Grid.SetColumnSpan(anborder, 7);
            grids.Children.Add(anborder);
            // Side lines are added as grid children only when there is no outer frame, starting at
            // row 2 with a span of trow2 + 1.
            if (drawOuterFrame == false)
            {
                anborder = new System.Windows.Controls.Border();
                anborder.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                anborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                anborder.HorizontalAlignment = HorizontalAlignment.Left;
                anborder.VerticalAlignment = VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(anborder, 2);
                System.Windows.Controls.Grid.SetColumn(anborder, 0);
                System.Windows.Controls.Grid.SetRowSpan(anborder, trow2 + 1);
                grids.Children.Add(anborder);
                anborder = new System.Windows.Controls.Border();
                anborder.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                anborder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                anborder.HorizontalAlignment = HorizontalAlignment.Right;
                anborder.VerticalAlignment = VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(anborder, 2);
                System.Windows.Controls.Grid.SetColumn(anborder, 14);
                System.Windows.Controls.Grid.SetRowSpan(anborder, trow2 + 1);
                grids.Children.Add(anborder);
            }
            // outside always wraps the grid, but gets a visible one-unit frame and rounded corners
            // only when drawOuterFrame is true.
            var outside = new System.Windows.Controls.Border();
            if (drawOuterFrame == true)
            {
                outside.BorderThickness = new Thickness(1, 1, 1, 1);
                outside.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                outside.CornerRadius = new CornerRadius(borderCornerRadius);
            }
            // These helper calls add further rules to the grid using fixed row and column
            // arguments; trow2 + 1 and trow2 pass on how far the finished table reaches.
            AddVerticalRules(ref grids, 4, trow2 + 1, 9);
            AddRowRules(ref grids, new int[] { 1, 2, 3 }, 9 + 1, 3);
            AddRangeRowRules(ref grids, 5, 9 + 1, trow2);
            AddVerticalRulesAt(ref grids, 3, new int[] { 17, 20, 23 }, 1);
            // The nesting order is table grid, then outside border, then Viewbox, then mst, which
            // is finally added to Page.
            outside.Child = grids;
            bg.Child = outside;
            mst.Children.Add(bg);
            Page.Children.Add(mst);
            // The ayanamsa index saved before the report calls is put back here.
            GlobalFunction.OptAyanamsaIndex = tay;
        }
    }
    
}
