/*
 * Builds a printable two-sided planet table and adds it to Page: birth-chart positions go on the
 * left, yearly-chart positions on the right, and the planet names sit in a shared middle column.
 * DrawDegreeTable first scales fonts and a 13-column Grid from the page scale. It then writes two
 * title rows and a reordered header row. Next it runs the degree calculation twice, first with
 * GlobalFunction.ActiveSet set to MaleSet and gPackageType 12, then with VarshPhalSet and
 * gPackageType 3. Ten loop rows and one trailing row are filled from those outputs and from each
 * set's Retro and Combust arrays. The Grid is then wrapped in a Border and a filling Viewbox
 * inside an outer Grid placed by margins.
 */
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows;
using DallaRa;
using System.Windows.Media;
using System.Windows.Controls;
using System.Drawing.Printing;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;

namespace Horoscope
{
    //--------------------------------------------------------------------------------------------
    public sealed partial class LeoPrinting : UserControl
    {
        //--------------------------------------------------------------------------------------------
        private void DrawDegreeTable(double xNL, double xNR, double yCT, double yCB, double xMP, double yMP)
        {
            // The four parameters are copied into short names; only NL and CT go through the scale
            // helpers below, the other two reach the margin directly through the parameters.
            double NL = xNL, NR = xNR, CB = yCB, CT = yCT;

            // BaseOffset is reset and ComputeScale is called before ScaleX, ScaleY or HeightScale
            // is read anywhere below, so both steps must stay at the top.
            BaseOffset = 0;
            ComputeScale(xMP, yMP);

            // The scaled left and top offsets are used only in mLp's margin, which positions the
            // whole table on the page.
            double mNL = ScaleHorizontal(NL);
            double mCT = ScaleVertical(CT);

            // The font factor is capped at ScaleY, but the column widths above use the uncapped
            // ScaleX. Past the cap the columns keep growing while the text does not.
            double mPageFontSize = ScaleX;
            if (ScaleX > ScaleY)
                mPageFontSize = ScaleY;
            // Each size is (base + Padding) times the capped factor, cut down by the int cast:
            // with ScaleX 1.5 and ScaleY 1.25 the factor is 1.25, so a base plus padding of 10
            // gives 12.5, stored as 12.
            SmallFontSize2 = (int)((BaseSize + Padding) * mPageFontSize);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * mPageFontSize);
            LabelFontSize = (int)((LabelBaseSize + Padding) * mPageFontSize);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * mPageFontSize);
            CellFontSize = (int)((ValueBaseSize + Padding) * mPageFontSize);

            // strDisp receives each formatted degree from FormatHourMinuteSecondRound and is
            // overwritten before every use, so its starting value never reaches a cell.
            string strDisp = "";
            // supMp is the table itself; its width follows ScaleX while its height follows
            // HeightScale, so the horizontal and vertical stretch can differ.
            var supMp = new Grid();
            supMp.Width = xMP * ScaleX;
            supMp.Height = yMP * HeightScale;


            // Thirteen columns mirrored around column 6 (widths 70,40,60,42,20,20 | 42 |
            // 20,20,42,60,40,70, times ScaleX). Birth chart: 0 mansion, 1 number, 2 degree, 3
            // sign, 4 retro, 5 combust. Column 6 holds the planet name. The yearly chart runs in
            // reverse: 7 retro, 8 combust, 9 sign, 10 degree, 11 number, 12 mansion. A change on
            // one side needs the matching change on the other.
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(70 * ScaleX) });
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(40 * ScaleX) });
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60 * ScaleX) });
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(42 * ScaleX) });
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20 * ScaleX) });
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20 * ScaleX) });
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(42 * ScaleX) });
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20 * ScaleX) });
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20 * ScaleX) });
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(42 * ScaleX) });
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60 * ScaleX) });
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(40 * ScaleX) });
            // The widths add up to 546 units, so at ScaleX 1 the columns ask for 546 while supMp
            // is xMP wide; the Viewbox below stretches whatever the grid measures to its own size.
            supMp.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(70 * ScaleX) });

            TextBlock txt;
            // rDataCnt holds the index of the last row added; it starts at -1 so the first
            // increment yields row 0, and each RowDefinition added below is followed by one
            // increment to keep the two in step.
            int rDataCnt = -1;
            var supSp = new StackPanel();
            supSp.Orientation = Orientation.Vertical;
            supSp.HorizontalAlignment = HorizontalAlignment.Center;
            // mLp is the outer holder that goes onto Page; it has a single cell for the Viewbox
            // and carries the table's position as its margin.
            var mLp = new Grid();
            mLp.RowDefinitions.Add(new RowDefinition());
            mLp.ColumnDefinitions.Add(new ColumnDefinition());
            var imgMp = new Viewbox();
            // Right and bottom margins take xNR and yCB as passed, while left and top use the
            // values scaled above.
            mLp.Margin = new Thickness(mNL, mCT, xNR, yCB);
            mLp.Width = xMP * ScaleX;
            mLp.Height = yMP * HeightScale;
            mLp.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(imgMp, 0);
            Grid.SetColumn(imgMp, 0);

            // The Viewbox gets the same size as supMp and mLp, so all three layers share one box.
            imgMp.Width = xMP * ScaleX;
            imgMp.Height = yMP * HeightScale;
            
            
            imgMp.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill makes the Viewbox scale its content to its Width and Height without
            // keeping the aspect ratio.
            imgMp.Stretch = Stretch.Fill;

            // Rows 0 and 1 are reserved for the two titles, which each span both; after these two
            // increments rDataCnt is 1.
            supMp.RowDefinitions.Add(new RowDefinition());
            rDataCnt++;
            supMp.RowDefinitions.Add(new RowDefinition());
            rDataCnt++;


            // Left title spans columns 0 to 6 and takes segment 10 of the expanded PrnPlanetDegStr
            // resource.
            txt = new TextBlock();
            txt.FontSize = TitleFontSize2;
            txt.FontFamily = Fonts.TitleFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TitleFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TitleFontFormat);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(txt, 0);
            Grid.SetRowSpan(txt, 2);
            Grid.SetColumn(txt, 0);
            Grid.SetColumnSpan(txt, 7);
            // Indexing [10] needs at least 11 segments from ExpandTemplateSegments, or this line
            // throws.
            txt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[10]; 
            supMp.Children.Add(txt);

            // Right title spans columns 6 to 12 with segment 9, so both titles cover column 6
            // above the planet names.
            txt = new TextBlock();
            txt.FontSize = TitleFontSize2;
            txt.FontFamily = Fonts.TitleFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TitleFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TitleFontFormat);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(txt, 0);
            Grid.SetRowSpan(txt, 2);
            Grid.SetColumn(txt, 6);
            Grid.SetColumnSpan(txt, 7);
            txt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[9]; 
            supMp.Children.Add(txt);



            //--------------------------------------


            MonthTitle = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroMunthaNm"), ref LanguageResources)[0];

            // Latitudes is a class member reused here to hold the header texts; since indices up
            // to 12 are read below, the resource must expand to at least 13 segments.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVPlanetDegreeStr"), ref LanguageResources);
            // Header row; after this increment rDataCnt is 2.
            supMp.RowDefinitions.Add(new RowDefinition());
            rDataCnt++;
            string[] strTemp;
            // Reorders resource segments into column order: columns 0 to 4 take segments 1 to 5,
            // column 5 takes segment 0, columns 6 and 7 take 6 and 7, column 8 takes 12, and
            // columns 9 to 12 take 8 to 11. For example, the yearly combust header in column 8 is
            // segment 12.
            strTemp = new string[13] { Latitudes[1], Latitudes[2], Latitudes[3], 
                                       Latitudes[4], Latitudes[5], Latitudes[0], Latitudes[6], Latitudes[7], 
                                       Latitudes[12], Latitudes[8], Latitudes[9], Latitudes[10], Latitudes[11] };
            Latitudes = null;
            // The reordered array replaces the member, so from here on Latitudes holds column
            // order, not resource order.
            Latitudes = strTemp;

            // One header cell per column, all in row 2.
            for (int i = 0; i < Latitudes.Length; i++)
            {
                txt = new TextBlock();
                txt.FontSize = HeaderFontSize;
                txt.FontFamily = Fonts.HeaderFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.HeaderFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.HeaderFontFormat);
                // Headers 0 and 2 are pushed right by BorderPadRight. Headers 9 and 12 get a left margin
                // and left alignment to line up with the left-aligned yearly sign and mansion
                // cells.
                if (i == 0 || i == 2)
                {
                    txt.HorizontalAlignment = HorizontalAlignment.Right;
                    txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
                }
                else if (i == 9 || i == 12)
                {
                    txt.HorizontalAlignment = HorizontalAlignment.Left;
                    txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                }
                else
                {
                    txt.HorizontalAlignment = HorizontalAlignment.Center;
                }
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, i);
                txt.Text = Latitudes[i];
                supMp.Children.Add(txt);
            }

            // gPackageType and ActiveSet are the only things changed between the two calls on the
            // same Teva instance, which takes no inputs, so the two sets of outputs differ only
            // through them. When the method returns, gPackageType is left at 3 and ActiveSet at
            // VarshPhalSet.
            GlobalFunction.gPackageType = 12;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            Teva tM = new Teva();
            // Birth-chart outputs used below: lS degrees for column 2, sS sign indices for column
            // 3, rS mansion indices for column 0 and RK numbers for column 1. Each must hold at
            // least 11 entries because index 10 is read after the loop.
            tM.CallPlanetDegreeCalc(out var lS, out var sS,out var rS, out var RS, out var RK, out var aL, out var aD);
            GlobalFunction.gPackageType = 3;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
            // Yearly-chart outputs used below: LS, SS, RE and RR feed columns 10, 9, 12 and 11,
            // also read up to index 10.
            tM.CallPlanetDegreeCalc(out var LS, out var SS,out var RE, out var R, out var RR, out var AL, out var AD);
            // Mn is only used to turn degree values into the display strings stored in strDisp.
            CalculationHelpers Mn = new CalculationHelpers();
            // Ten planet rows, rows 3 to 12; i picks the same planet in both charts' outputs, both
            // sets' Retro and Combust arrays, and PlanetNames2.
            for (var i = 0; i < 10; i++)
            {
                supMp.RowDefinitions.Add(new RowDefinition());
                rDataCnt++;
                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 5);
                // Retro and combust marks come straight from MaleSet's arrays, not from the
                // calculation outputs. Each value is cast to int and used as an index, so it must
                // fall within CombustMarks and RetroMarks.
                txt.Text = CombustMarks[(int)GlobalFunction.MaleSet.Combust[i]];
                supMp.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 0);
                // The mansion index from rS, cast to int, selects the name from NakshatraNames3.
                txt.Text = NakshatraNames3[(int)rS[i]];
                supMp.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.NumberFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 1);
                txt.Text = RK[i].ToString();
                supMp.Children.Add(txt);
                // Formats the birth degree into strDisp before the cell is built; the yearly
                // degree reuses the same variable, so each format call must stay just before its
                // own cell.
                Mn.FormatHourMinuteSecondRound(lS[i], out strDisp);
                txt = new TextBlock();

                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.NumberFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 2);
                txt.Text = strDisp;
                supMp.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 3);
                // The sign index from sS selects the name from SignNames, right-aligned with
                // BorderPadRight like the mansion column.
                txt.Text = SignNames[(int)sS[i]];
                supMp.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 4);
                txt.Text = RetroMarks[(int)GlobalFunction.MaleSet.Retro[i]];
                supMp.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 6);
                // Planet names are read by loop position, so PlanetNames2 must list planets in the
                // same order as the calculation outputs.
                txt.Text = PlanetNames2[i];
                supMp.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 7);
                // The yearly side switches to VarshPhalSet for retro and combust, mirroring
                // columns 4 and 5.
                txt.Text = RetroMarks[(int)GlobalFunction.VarshPhalSet.Retro[i]];
                supMp.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                // Yearly sign and mansion cells are left-aligned with BorderPadLeft, the mirror
                // image of the right-aligned birth cells.
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 9);
                txt.Text = SignNames[(int)SS[i]];
                supMp.Children.Add(txt);


                // strDisp is refilled here with the yearly degree from LS, replacing the birth
                // value written earlier in this pass.
                Mn.FormatHourMinuteSecondRound(LS[i], out strDisp);
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.NumberFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 10);
                txt.Text = strDisp;
                supMp.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.NumberFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 11);
                txt.Text = RR[i].ToString();
                supMp.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 12);
                // The yearly mansion index from RE selects the name from NakshatraNames3 for the
                // outer right column.
                txt.Text = NakshatraNames3[(int)RE[i]];
                supMp.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFontFamily;
                txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
                txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(txt, rDataCnt);
                Grid.SetColumn(txt, 8);
                // Column 8 is added last but still lands between the retro and sign columns, since
                // a Grid places children by their attached Row and Column, not by the order they
                // are added.
                txt.Text = CombustMarks[(int)GlobalFunction.VarshPhalSet.Combust[i]];
                supMp.Children.Add(txt);
            }
            // One more row, row 13, for output index 10, the entry after the ten planets; it
            // repeats the loop body except in columns 6 and 7.
            supMp.RowDefinitions.Add(new RowDefinition());
            rDataCnt++;
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.TextFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 5);
            // Index 10 of MaleSet.Combust must exist, just as in the output arrays.
            txt.Text = CombustMarks[(int)GlobalFunction.MaleSet.Combust[10]];
            supMp.Children.Add(txt);

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.TextFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 0);
            txt.Text = NakshatraNames3[(int)rS[10]];
            supMp.Children.Add(txt);

            txt = new TextBlock();
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumberFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 1);
            txt.Text = RK[10].ToString();
            supMp.Children.Add(txt);

            Mn.FormatHourMinuteSecondRound(lS[10], out strDisp);
            txt = new TextBlock();
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumberFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 2);
            txt.Text = strDisp;
            supMp.Children.Add(txt);

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.TextFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 3);
            txt.Text = SignNames[(int)sS[10]];
            supMp.Children.Add(txt);

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.TextFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 4);
            txt.Text = RetroMarks[(int)GlobalFunction.MaleSet.Retro[10]];
            supMp.Children.Add(txt);

            txt = new TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.TextFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 6);
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(0, 0, BorderPadRight, 0);
            // Column 6 shows MonthTitle here instead of a PlanetNames2 entry.
            txt.Text = MonthTitle;

            supMp.Children.Add(txt);
            txt = new TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.TextFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 7);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            // For this row the yearly retro column always shows RetroMarks[0] instead of a value
            // from VarshPhalSet.Retro, while the birth side above reads MaleSet.Retro[10].
            txt.Text = RetroMarks[0];
            supMp.Children.Add(txt);

            txt = new TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.TextFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 9);
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            // The remaining yearly cells read index 10 of SS, LS, RR, RE and VarshPhalSet.Combust,
            // with the same alignment as the loop rows.
            txt.Text = SignNames[(int)SS[10]];
            supMp.Children.Add(txt);

            Mn.FormatHourMinuteSecondRound(LS[10], out strDisp);
            txt = new TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumberFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 10);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Text = strDisp;
            supMp.Children.Add(txt);

            txt = new TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumberFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 11);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Text = RR[10].ToString();
            supMp.Children.Add(txt);

            txt = new TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.TextFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 12);
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            txt.Text = NakshatraNames3[(int)RE[10]];
            supMp.Children.Add(txt);

            txt = new TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.TextFontFamily;
            txt.FontWeight = GetFontWeight(Fonts.TextFontFormat);
            txt.FontStyle = GetFontStyle(Fonts.TextFontFormat);
            Grid.SetRow(txt, rDataCnt);
            Grid.SetColumn(txt, 8);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Text = CombustMarks[(int)GlobalFunction.VarshPhalSet.Combust[10]];
            supMp.Children.Add(txt);





            // The Border wraps the table but draws a visible outline only when isParyant is set;
            // otherwise it is created with default settings.
            Border mapBorder = new Border();

            if (isParyant)
            {
                mapBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                mapBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                mapBorder.CornerRadius = new CornerRadius(borderCornerRadius);
            }
            // colSpn is 12, the index of the last column; colSpn + 1 below gives the column count
            // of 13.
            int colSpn = 12;
            // Arguments are start row 2, the header row, and rDataCnt + 1 = 14, the row count
            // after the trailing row; supMp is passed by ref.
            AddVerticalRules(ref supMp, 2, rDataCnt + 1, colSpn);   
            // Rows 1 and 2 are listed explicitly, with 13 columns.
            int[] cmnLnNo = new int[2] { 1, 2 };
            AddRowRules(ref supMp, cmnLnNo, colSpn + 1, 2);
            // Covers rows 3 through rDataCnt (13), the ten planet rows plus the trailing row.
            AddRangeRowRules(ref supMp, 3, colSpn + 1, rDataCnt);
            // The rules are added before wrapping, and the nesting is Grid inside Border inside
            // Viewbox inside mLp.
            mapBorder.Child = supMp;
            imgMp.Child = mapBorder;

            mLp.Children.Add(imgMp);
            // Each call adds a new mLp to Page; this method removes no earlier children.
            Page.Children.Add(mLp);
        }
    }
}
