/*
 * Builds two printed planet tables on Page, each inside a Viewbox that is placed by margin. Both
 * methods follow the same path: run ComputeScale, derive font sizes from ScaleX and ScaleY, get
 * degree data from Teva.CallPlanetDegreeCalc, then fill a WPF Grid with one TextBlock per cell.
 * When BordersEnabled is set, the grid is wrapped in a Border with rules before it goes into the
 * Viewbox. BuildDegreeTable first replaces GlobalFunction.ActiveSet with a copy of WorkingSet
 * stamped with the current date and time, and leaves it in place. BuildStrengthTable2 does not
 * touch ActiveSet, so it draws from whatever set is active when it is called. Both methods
 * overwrite shared fields such as the font sizes, Latitudes and BaseOffset, so the last panel
 * built decides their values.
 */
#pragma warning disable IDE1006

using DallaRa;
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Resources;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Data.SQLite;

using CityDB;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

namespace Horoscope
{
    public partial class LeoPrinting
    {
        /// <summary>
        /// Draws the current-moment degree table: a date line, a header row, ten planet rows and
        /// two rows from CallRahuKaalCalc. l and t pass through ScaleHorizontal and ScaleVertical,
        /// but r and b go into the margin unscaled. width and height are multiplied by WidthScale
        /// and HeightScale.
        /// </summary>
        void BuildDegreeTable(double l, double r, double t, double b, double width, double height)
        {
            double LPos = l;
            double BPos = b;
            double RPos = r;
            double TPos = t;
            // BaseOffset is cleared before ComputeScale runs, and the scaled positions and font
            // sizes below are read only after that call.
            BaseOffset = 0;
            ComputeScale(width, height);
            // Only the left and top values are scaled here. RPos and BPos stay as passed.
            double LaganPos = ScaleHorizontal(LPos);
            double TaganPos = ScaleVertical(TPos);
            // Fonts scale by the smaller of ScaleX and ScaleY so text fits both ways. For example,
            // ScaleX 1.2 and ScaleY 0.9 give atq 0.9; a base of 12 then gives 10.8, and the int cast
            // truncates it to 10.
            double atq = ScaleX;
            if (ScaleX > ScaleY)
                atq = ScaleY;
            // Both sizes are shared fields, so they stay at this panel's values until another
            // builder overwrites them.
            SmallFontSize2 = (int)((BaseSize + Padding) * atq);
            CellFontSize = (int)((ValueBaseSize + Padding) * atq);
            // The copy keeps WorkingSet's other inputs, and the next lines replace only its birth
            // date and time with the current clock reading.
            SetClass TempSet = new SetClass();
            TempSet.CopyInputVars(ref WorkingSet);
            DtType TP;
            TmType Ti;
            TP = new DtType();
            Ti = new TmType();
            // Day, month, year, hour, minute and second are each read from a separate DateTime.Now
            // call.
            TP.Day = DateTime.Now.Day;
            TP.Month = DateTime.Now.Month;
            TP.Year = DateTime.Now.Year;
            Ti.Hour = DateTime.Now.Hour;
            Ti.Minute = DateTime.Now.Minute;
            Ti.Second = DateTime.Now.Second;
            TempSet.DOB = TP;
            TempSet.TOB = Ti;
            // The active set is swapped for TempSet and is not restored before the method returns,
            // so any later reader of GlobalFunction.ActiveSet, including BuildStrengthTable2, sees
            // this current-moment set instead of WorkingSet.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = TempSet;
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            Astronomy.SetAstroData();     //Run this before calcuations unlike Active Kundli calculations
            GlobalFunction.gPackageType = 12;
            double[] pldegs;
            byte[] pldeg_Ja;
            byte[] pldeg_Pada;
            byte[] planet_no;
            int[] PdegFlags;
            int ImgNo;
            double scrollOffset;
            Teva Je = new Teva();
            // Of the outputs, only pldegs and pldeg_Ja feed the table: pldeg_Ja indexes SignNames
            // and pldegs is formatted into the degree column.
            Je.CallPlanetDegreeCalc(out pldegs, out pldeg_Ja, out pldeg_Pada, out planet_no,
                                                       out PdegFlags, out ImgNo, out scrollOffset);
            Grid graphGrid = new Grid();
            int row = -1;
            CalculationHelpers Mncall = new CalculationHelpers();
            string degs;
            // Segments 0, 1 and 2 of tPlanetDegree, then "  " plus segment 4, then segment 0 of
            // PrnPlanetDegStr are joined with SegmentSeparator and expanded again to give the
            // column headers. The header loop places entry j in column j, so this order must match
            // the columns: segment 4 lands over column 3 (degrees) and the PrnPlanetDegStr text
            // over column 4 (signs).
            Latitudes = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                                        GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1] + GlobalState.SegmentSeparator +
                                        GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2] + GlobalState.SegmentSeparator + "  " +
                                        GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4] + GlobalState.SegmentSeparator +
                                        GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0], ref LanguageResources);
            // Segments 7 and 8 of lRahuKaal become HeaderTexts[0] and [1], the labels of the two
            // rows added after the planet rows.
            HeaderTexts = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[7] + GlobalState.SegmentSeparator +
                                        GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[8], ref LanguageResources);

            StackPanel SPgraph = new StackPanel();
            SPgraph.Orientation = Orientation.Vertical;
            Grid TPgrid = new Grid();
            TPgrid.RowDefinitions.Add(new RowDefinition() { });
            TPgrid.ColumnDefinitions.Add(new ColumnDefinition() { });
            // Stretch.Fill makes the Viewbox scale the table to TPgrid's width and height
            // independently, so it can distort the aspect ratio. BuildStrengthTable2 leaves
            // Stretch at its Uniform default.
            Viewbox vb = new Viewbox();
            // TPgrid's margin is the only thing that positions the panel, and its size is the
            // scaled width and height.
            TPgrid.Margin = new Thickness(LaganPos, TaganPos, RPos, BPos);
            TPgrid.Width = width * WidthScale;
            TPgrid.Height = height * HeightScale;
            TPgrid.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.Stretch = Stretch.Fill;
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.VerticalAlignment = VerticalAlignment.Center;
            graphGrid.VerticalAlignment = VerticalAlignment.Top;
            graphGrid.Width = width * WidthScale;
            graphGrid.Height = height * HeightScale;
            degs = "";
            ColumnDefinition CD = new ColumnDefinition();
            // These widths are absolute units, but the Viewbox rescales the whole grid, so they
            // act as proportions: 35:17:18:60:40, totalling 170 × ScaleX.
            CD.Width = new GridLength(35 * ScaleX);
            graphGrid.ColumnDefinitions.Add(CD);
            CD = new ColumnDefinition();
            CD.Width = new GridLength(17 * ScaleX);
            graphGrid.ColumnDefinitions.Add(CD);
            CD = new ColumnDefinition();
            CD.Width = new GridLength(18 * ScaleX);
            graphGrid.ColumnDefinitions.Add(CD);
            CD = new ColumnDefinition();
            CD.Width = new GridLength(60 * ScaleX); 
            graphGrid.ColumnDefinitions.Add(CD);
            CD = new ColumnDefinition();
            CD.Width = new GridLength(40 * ScaleX);
            graphGrid.ColumnDefinitions.Add(CD);
            // Row 0 is a single line spanning all five columns: label, then date and time, then a
            // unit label.
            graphGrid.RowDefinitions.Add(new RowDefinition() { });
            row++;
            TextBlock txBl = new TextBlock();
            Grid.SetRow(txBl, row);
            Grid.SetColumn(txBl, 0);
            Grid.SetColumnSpan(txBl, 5);
            txBl.HorizontalAlignment = HorizontalAlignment.Left;
            txBl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            txBl.VerticalAlignment = VerticalAlignment.Center;
            Run rn = new Run();
            // The label and value runs here are one point smaller than the matching sizes used in
            // the table cells.
            rn.FontSize = SmallFontSize2 - 1;
            rn.FontFamily = Fonts.TextFamily11;
            rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0];
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txBl.Inlines.Add(rn);

            rn = new Run();
            rn.FontSize = CellFontSize - 1;
            rn.FontFamily = Fonts.TextFamily25;
            // ActiveSet now holds TempSet, so this prints the same moment the degrees were
            // computed for.
            rn.Text = " : " + GlobalFunction.ActiveSet.DOB.DateToStr() + " " +
                                  GlobalFunction.ActiveSet.TOB.TimeToStrFull() ;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            txBl.Inlines.Add(rn);

            rn = new Run();
            rn.FontFamily = Fonts.TextFamily11;
            // TimeUnitLabels must have at least three entries.
            rn.Text = " " + TimeUnitLabels[2];
            rn.FontSize = SmallFontSize2 - 1;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            txBl.Inlines.Add(rn);
            graphGrid.Children.Add(txBl);

            // Row 1 holds the column headers, one TextBlock per Latitudes entry.
            graphGrid.RowDefinitions.Add(new RowDefinition() { });
            row++;
            for (int j = 0; j < Latitudes.Length; j++)  // PlanetDeg display
            {
                txBl = new TextBlock();
                txBl.FontSize = SmallFontSize2;
                txBl.FontFamily = Fonts.TextFamily11;
                txBl.FontWeight = FontWeights.Bold;
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, j);
                txBl.HorizontalAlignment = HorizontalAlignment.Center;
                txBl.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txBl.VerticalAlignment = VerticalAlignment.Center;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // Trim removes leading and trailing spaces, including the "  " added before one
                // segment when Latitudes was built.
                txBl.Text = (Latitudes[j]).Trim();
                graphGrid.Children.Add(txBl);
            }

            // Ten planet rows, indexes 0 to 9. Retro, Combust, pldeg_Ja, pldegs and PlanetNames2
            // must each hold at least ten entries. The Retro and Combust values are used as
            // indexes into RetroNames and CombustNames, so they must stay inside those arrays.
            for (int p = 0; p <= 9; p++)
            {
                // Each pass adds one grid row, so after the loop row is 11: row 0 is the date, row
                // 1 the headers, and rows 2 to 11 the planets.
                graphGrid.RowDefinitions.Add(new RowDefinition() { });
                row++;
                txBl = new TextBlock();
                txBl.FontSize = SmallFontSize2;
                txBl.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, 0);
                txBl.HorizontalAlignment = HorizontalAlignment.Left;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txBl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txBl.VerticalAlignment = VerticalAlignment.Center;
                // Column 0 is the planet name, then retro status, combust status, degree in column
                // 3 and sign in column 4. The cells are added in a different order from the
                // columns, which is harmless because each one sets its column explicitly.
                txBl.Text = PlanetNames2[p];
                graphGrid.Children.Add(txBl);

                txBl = new TextBlock();
                txBl.FontSize = SmallFontSize2;
                txBl.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, 1);
                txBl.HorizontalAlignment = HorizontalAlignment.Center;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txBl.VerticalAlignment = VerticalAlignment.Center;
                txBl.Text = RetroNames[GlobalFunction.ActiveSet.Retro[p]];
                graphGrid.Children.Add(txBl);

                txBl = new TextBlock();
                txBl.FontSize = SmallFontSize2;
                txBl.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, 2);
                txBl.HorizontalAlignment = HorizontalAlignment.Center;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txBl.VerticalAlignment = VerticalAlignment.Center;
                txBl.Text = CombustNames[GlobalFunction.ActiveSet.Combust[p]];
                graphGrid.Children.Add(txBl);

                txBl = new TextBlock();
                txBl.FontSize = SmallFontSize2;
                txBl.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, 4);
                txBl.HorizontalAlignment = HorizontalAlignment.Center;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txBl.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txBl.VerticalAlignment = VerticalAlignment.Center;
                // pldeg_Ja values are used directly as SignNames indexes, so each must be inside
                // that array.
                txBl.Text = SignNames[pldeg_Ja[p]];
                graphGrid.Children.Add(txBl);

                // degs is overwritten on every pass, so each row shows its own planet's formatted
                // value.
                Mncall.FormatHourMinuteSecondRound(pldegs[p], out degs);

                txBl = new TextBlock();
                txBl.FontSize = CellFontSize;
                txBl.FontFamily = Fonts.TextFamily25;
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, 3);
                txBl.HorizontalAlignment = HorizontalAlignment.Center;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txBl.VerticalAlignment = VerticalAlignment.Center;
                txBl.Text = degs;
                graphGrid.Children.Add(txBl);
            }

            // Only RkPlNum and RkCnt are shown: RkPlNum indexes PlanetNames2 and RkCnt indexes
            // ChaughariaNames. Each must be within its array.
            double RkStart = 0, RkDur = 0, ret_weekNum = 0, ret_order = 0, Rstart = 0, Rdur = 0,
                Qstart = 0, Qdur = 0, Gstart = 0;
            byte RkPlNum = 0, RkCnt = 0, RkExtra = 0;
            Je.CallRahuKaalCalc(out RkStart, out RkDur,
                out ret_weekNum, out ret_order, out Rstart, out Rdur,
                out Qstart, out Qdur, out Gstart, out RkPlNum,
                out RkCnt, out RkExtra);
            // Two spanning rows follow the planets, rows 12 and 13, each built as label, " : ",
            // then value. row ends at 13.
            graphGrid.RowDefinitions.Add(new RowDefinition() { });
            row++;
            txBl = new TextBlock();
            txBl.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(txBl, row);
            Grid.SetColumn(txBl, 0);
            Grid.SetColumnSpan(txBl, 5);
            txBl.VerticalAlignment = VerticalAlignment.Center;
            rn = new Run();
            rn.FontSize = SmallFontSize2;
            rn.FontFamily = Fonts.TextFamily11;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            rn.Text = HeaderTexts[0];
            txBl.Inlines.Add(rn);

            rn = new Run();
            rn.FontSize = CellFontSize;
            rn.FontFamily = Fonts.TextFamily25;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            rn.Text = " : ";
            txBl.Inlines.Add(rn);

            rn = new Run();
            rn.FontSize = SmallFontSize2;
            rn.FontFamily = Fonts.TextFamily11;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            // The byte is cast to int before indexing.
            rn.Text = PlanetNames2[(int)RkPlNum];
            txBl.Inlines.Add(rn);
            graphGrid.Children.Add(txBl);
            graphGrid.RowDefinitions.Add(new RowDefinition() { });
            row++;
            txBl = new TextBlock();
            txBl.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(txBl, row);
            Grid.SetColumn(txBl, 0);
            Grid.SetColumnSpan(txBl, 5);
            txBl.VerticalAlignment = VerticalAlignment.Center;
            rn = new Run();
            rn.FontSize = SmallFontSize2;
            rn.FontFamily = Fonts.TextFamily11;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            rn.Text = HeaderTexts[1];
            txBl.Inlines.Add(rn);

            rn = new Run();
            rn.FontSize = CellFontSize;
            rn.FontFamily = Fonts.TextFamily25;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            rn.Text = " : ";
            txBl.Inlines.Add(rn);

            rn = new Run();
            rn.FontSize = SmallFontSize2;
            rn.FontFamily = Fonts.TextFamily11;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            rn.Text = ChaughariaNames[(int)RkCnt];
            txBl.Inlines.Add(rn);
            graphGrid.Children.Add(txBl);
            Border TpBOrder = new Border();
            // With row at 13, AddVerticalRules gets 14 as its row-count argument. The other
            // literals (11, 13, 12) are fixed to this layout and need rechecking whenever rows are
            // added or removed.
            if (BordersEnabled)
            {
                TpBOrder.BorderThickness = new Thickness(1, 1, 1, 1);
                TpBOrder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                TpBOrder.CornerRadius = new CornerRadius(BorderRadius);
                int RepeatCnt = 11;
                AddVerticalRules(ref graphGrid, 0, row + 1, RepeatCnt);
                int[] Cld_Col = new int[1];
                Cld_Col[0] = 0;
                AddRowRules(ref graphGrid, Cld_Col, 13, 1);
                AddRangeRowRules(ref graphGrid, 1, 12, row);
                // The Border wraps the grid and the Viewbox wraps the Border, so the frame scales
                // together with the table.
                TpBOrder.Child = graphGrid;
                TPgrid.Children.Add(vb);
                vb.Child = TpBOrder;
            }
            else
            { 
            // Without borders, the Viewbox holds the bare grid.
            TPgrid.Children.Add(vb);
            vb.Child = graphGrid;
            }
            // The panel is positioned on Page only through TPgrid's margin, computed from ScaleHorizontal
            // and ScaleVertical of the given left and top values.
            Page.Children.Add(TPgrid);
        }

        //======================================================================================

        void BuildStrengthTable2(double l, double r, double t, double b, double width, double height)
        {
            // Draws a degree table with thirteen planet rows and no date line. It does not rebuild
            // ActiveSet or call SetAstroData, so its data comes from whatever
            // GlobalFunction.ActiveSet holds, for example the current-moment set left by
            // BuildDegreeTable if that ran first.
            double LPos = l;
            double BPos = b;
            double RPos = r;
            double TPos = t;
            BaseOffset = 0;
            ComputeScale(width, height);
            // As in BuildDegreeTable, only the left and top values are scaled, and r and b go into
            // the margin unchanged.
            double LaganPos = ScaleHorizontal(LPos);
            double TaganPos = ScaleVertical(TPos);
            // Fonts scale by the smaller of ScaleX and ScaleY, as in BuildDegreeTable; the int casts
            // truncate.
            double atq = ScaleX;
            if (ScaleX > ScaleY)
                atq = ScaleY;
            // These five shared font-size fields are all set from the same atq factor.
            SmallFontSize2 = (int)((BaseSize + Padding) * atq);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * atq);
            LabelFontSize = (int)((LabelBaseSize + Padding) * atq);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * atq);
            CellFontSize = (int)((ValueBaseSize + Padding) * atq);
            GlobalFunction.gPackageType = 12;
            double[] pldegs;
            byte[] pldeg_Ja;
            byte[] pldeg_Pada;
            byte[] planet_no;
            int[] PdegFlags;
            int ImgNo;
            double scrollOffset;
            Teva Je = new Teva();
            // As in the other table, pldeg_Ja picks the sign and pldegs gives the degree text.
            Je.CallPlanetDegreeCalc(out pldegs, out pldeg_Ja, out pldeg_Pada, out planet_no,
                                                       out PdegFlags, out ImgNo, out scrollOffset);
            Grid gridTp0 = new Grid();
            TextBlock txBl;
            int row = -1;
            CalculationHelpers Mncall = new CalculationHelpers();
            string degs;
            // The last two headers swap places compared with BuildDegreeTable because the columns
            // swap here: PrnPlanetDegStr labels column 3 (signs) and tPlanetDegree segment 4
            // labels column 4 (degrees).
            Latitudes = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                                        GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1] + GlobalState.SegmentSeparator +
                                        GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2] + GlobalState.SegmentSeparator +
                                        GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                                        "  " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4], ref LanguageResources);
            StackPanel SPgraph = new StackPanel();
            SPgraph.Orientation = Orientation.Vertical;
            Grid TPgrid = new Grid();
            TPgrid.RowDefinitions.Add(new RowDefinition() { });
            TPgrid.ColumnDefinitions.Add(new ColumnDefinition() { });
            Viewbox vb = new Viewbox();
            TPgrid.Margin = new Thickness(LaganPos, TaganPos, RPos, BPos);
            TPgrid.Width = width * WidthScale;
            TPgrid.Height = height * HeightScale;
            TPgrid.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            // The Viewbox keeps the default Uniform stretch and is top-aligned, so the table keeps
            // its proportions and is drawn from the top.
            vb.VerticalAlignment = VerticalAlignment.Top;
            gridTp0.VerticalAlignment = VerticalAlignment.Top;
            gridTp0.Width = width * WidthScale;
            gridTp0.Height = height * HeightScale;
            degs = "";
            ColumnDefinition CD = new ColumnDefinition();
            // The widths are proportions under the Viewbox: 60:15:20:40:70, totalling 205 × ScaleX.
            CD.Width = new GridLength(60 * ScaleX);
            gridTp0.ColumnDefinitions.Add(CD);
            CD = new ColumnDefinition();
            CD.Width = new GridLength(15 * ScaleX);
            gridTp0.ColumnDefinitions.Add(CD);
            CD = new ColumnDefinition();
            CD.Width = new GridLength(20 * ScaleX);
            gridTp0.ColumnDefinitions.Add(CD);
            CD = new ColumnDefinition();
            CD.Width = new GridLength(40 * ScaleX);
            gridTp0.ColumnDefinitions.Add(CD);
            CD = new ColumnDefinition();
            CD.Width = new GridLength(70 * ScaleX);
            gridTp0.ColumnDefinitions.Add(CD);
            Je.CallGrahTaraCalc(out byte[] GrahTara);
            // Astronomy is created on demand if it is still null, before CallShadBalCalc is
            // invoked on it.
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }
            Astronomy.CallShadBalCalc(out double[][] ShadbalX);
            Jamini Jmn = new Jamini();
            Jmn.CallKarakCalc(out short[] Karak);

            // Row 0 holds the headers, because this table has no date line.
            gridTp0.RowDefinitions.Add(new RowDefinition() { });
            row++;
            for (int j = 0; j < Latitudes.Length; j++)
            {
                txBl = new TextBlock();
                txBl.FontSize = HeaderFontSize;
                txBl.FontFamily = Fonts.TextFamily08;
                txBl.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txBl.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, j);
                // Column 4 holds the degree values, which are centred, so its header is centred to
                // line up with them. The other headers are left-aligned with the same BorderPadLeft margin
                // as their cells.
                if (j == 4)
                {
                    txBl.HorizontalAlignment = HorizontalAlignment.Center;
                }
                else
                {
                    txBl.HorizontalAlignment = HorizontalAlignment.Left;
                    txBl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                }
                
                txBl.VerticalAlignment = VerticalAlignment.Center;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txBl.Text = (Latitudes[j]).Trim();
                gridTp0.Children.Add(txBl);
            }

            // Thirteen rows, p from 0 to 12, take rows 1 to 13. PlanetNames2, Retro, Combust,
            // pldeg_Ja and pldegs must each hold at least thirteen entries, and the Retro, Combust
            // and pldeg_Ja values must be valid indexes into RetroNames, CombustNames and
            // SignNames.
            for (int p = 0; p <= 12; p++)
            {
                    gridTp0.RowDefinitions.Add(new RowDefinition() { });
                row++;
                txBl = new TextBlock();
                txBl.FontSize = LabelFontSize;
                txBl.FontFamily = Fonts.TextFamily03;
                txBl.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txBl.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, 0);
                txBl.HorizontalAlignment = HorizontalAlignment.Left;
                txBl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txBl.VerticalAlignment = VerticalAlignment.Center;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                // Planet names use LabelFontSize with TextFamily03, which sets them apart from the
                // SmallFontSize2 status cells.
                txBl.Text = PlanetNames2[p];
                gridTp0.Children.Add(txBl);

                txBl = new TextBlock();
                txBl.FontSize = SmallFontSize2;
                txBl.FontFamily = Fonts.TextFamily05;
                txBl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txBl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, 1);
                txBl.HorizontalAlignment = HorizontalAlignment.Left;
                txBl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txBl.VerticalAlignment = VerticalAlignment.Center;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txBl.Text = RetroNames[GlobalFunction.ActiveSet.Retro[p]];
                gridTp0.Children.Add(txBl);

                txBl = new TextBlock();
                txBl.FontSize = SmallFontSize2;
                txBl.FontFamily = Fonts.TextFamily05;
                txBl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txBl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, 2);
                txBl.HorizontalAlignment = HorizontalAlignment.Left;
                txBl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txBl.VerticalAlignment = VerticalAlignment.Center;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txBl.Text = CombustNames[(int)GlobalFunction.ActiveSet.Combust[p]];
                gridTp0.Children.Add(txBl);

                txBl = new TextBlock();
                txBl.FontSize = SmallFontSize2;
                txBl.FontFamily = Fonts.TextFamily05;
                txBl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txBl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, 3);
                txBl.HorizontalAlignment = HorizontalAlignment.Left;
                txBl.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txBl.VerticalAlignment = VerticalAlignment.Center;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txBl.Text = SignNames[(int)pldeg_Ja[p]];
                gridTp0.Children.Add(txBl);

                // The formatted degree goes into column 4, centred under its centred header.
                Mncall.FormatHourMinuteSecondRound(pldegs[p], out degs);

                txBl = new TextBlock();
                txBl.FontSize = CellFontSize;
                txBl.FontFamily = Fonts.TextFamily25;
                  txBl.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txBl.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txBl, row);
                Grid.SetColumn(txBl, 4);
                txBl.HorizontalAlignment = HorizontalAlignment.Center;
                txBl.VerticalAlignment = VerticalAlignment.Center;
                txBl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txBl.Text = degs;
                gridTp0.Children.Add(txBl);
            }

            Border TpBOrder = new Border();
            // With row at 13, the calls receive 14 as the row count, 4 as beforeBrdr, and 5 as
            // beforeBrdr + 1, which adjusts whenever beforeBrdr changes.
            if (BordersEnabled)
            {
                TpBOrder.BorderThickness = new Thickness(1, 1, 1, 1);
                TpBOrder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                TpBOrder.CornerRadius = new CornerRadius(BorderRadius);
                int beforeBrdr = 4;
                AddVerticalRules(ref gridTp0, 0, row + 1, beforeBrdr);
                int[] Cld_Col = new int[1];
                Cld_Col[0] = 0;
                AddRowRules(ref gridTp0, Cld_Col, beforeBrdr + 1, 1);
                AddRangeRowRules(ref gridTp0, 1, beforeBrdr + 1, row);
                // The Border sits between the Viewbox and the grid, so the rules and frame scale
                // with the table.
                TpBOrder.Child = gridTp0;
                TPgrid.Children.Add(vb);
                vb.Child = TpBOrder;
            }
            else
            {
                TPgrid.Children.Add(vb);
                vb.Child = gridTp0;
            }
            // The panel is placed on Page only through TPgrid's margin, the same way as the degree
            // table.
            Page.Children.Add(TPgrid);
        }

    }

}
