/*
 * Builds three printable KP tables as WPF element trees and appends each to Page: a planet-by-sign
 * significator grid, a seven-row ruling-planets list and a five-row compact version of it. Each
 * builder runs the same sequence. It sets the KP number and switches to the printing ayanamsa,
 * clears BaseOffset and computes the page scale, then derives font sizes from the smaller scale
 * axis. It reads localized title and label segments, fetches figures from a House_KP calculation,
 * lays them out in a Grid inside a Viewbox and margin grid, and finally restores the ayanamsa. The
 * builders share class fields such as HeaderTexts and the font sizes, and each sets the ones it
 * reads before reading them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Xps;
using System.Resources;
using System.IO.IsolatedStorage;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Kp Header-1
        /// </summary>
        private void BuildSignificatorGrid(double Left, double Right, double Top, double Bottom, double PageW, double PageH)
        {
            // SetKpNo and SwitchToPrintingAyanamsa come first so the House_KP calculation further
            // down runs while the printing ayanamsa is active. RestoreAyanamsa at the end of the
            // method undoes the switch, so the two calls must stay paired around all the work in
            // between.
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            // Left becomes a scaled position through ScaleHorizontal below, while Right and Bottom
            // go into the outer margin exactly as passed in.
            double kpheaderLeftPos = Left;
            double kpheaderRight = Right;
            double kpheaderBottom = Bottom;
            // BaseOffset is cleared before ComputeScale so the position conversions by ScaleHorizontal and ScaleVertical start
            // from no offset.
            BaseOffset = 0;
            ComputeScale(PageW, PageH);
            double kpheaderLeft = ScaleHorizontal(kpheaderLeftPos);
            double kpheaderLeftB = ScaleVertical(Top);
            // Font sizes scale with the smaller of ScaleX and ScaleY, so text grows no faster than the
            // narrower axis allows; for example ScaleX 1.2 and ScaleY 0.9 give factor 0.9, and a base
            // of 10 with Padding 2 becomes (int)(12 * 0.9) = 10.
            double maxsize = ScaleX;
            if (ScaleX > ScaleY)
                maxsize = ScaleY;
            // Each size is truncated toward zero by the int cast, so on a small page a size can
            // fall below its base: a base of 8 with Padding 2 at factor 0.75 gives (int)7.5 = 7.
            SmallFontSize2 = (int)((BaseSize + Padding) * maxsize);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * maxsize);
            LabelFontSize = (int)((LabelBaseSize + Padding) * maxsize);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * maxsize);
            CellFontSize = (int)((ValueBaseSize + Padding) * maxsize);
            new CalculationHelpers();
            // Top Header Page Drawing start

            Grid PrintRetMain = new Grid();
            String[] strbirth;
            // ExpandTemplateSegments splits the PrnKPHeader resource into segments. Index 2 is
            // printed as this table's title, so the resource must yield at least three segments.
            strbirth = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"), ref LanguageResources);
            String strtext = strbirth[2];
            // HeaderTexts is a shared field. Here it holds the column headings, of which only the
            // first two are read, and the ruling-planet builders overwrite it with their own
            // labels.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetSignificators"), ref LanguageResources);

            // The grid's own size is the page size times WidthScale and HeightScale, while the
            // thirteen fixed columns total 390 * ScaleX. The Viewbox later scales the whole grid
            // into the margin box.
            PrintRetMain.Width = PageW * WidthScale;
            PrintRetMain.Height = PageH * HeightScale;

            // Thirteen equal columns: column 0 holds the planet name and columns 1..12 the signs,
            // one for each of the up to twelve entries a planet's list can hold.
            ColumnDefinition listColumn = new ColumnDefinition();
            // Every column gets the same width, scaled by ScaleX, so the thirteen columns stay
            // equal at any page size.
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(30 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);

            // Header
            TextBlock txtServerity;
            // rowBasic holds the index of the last row added, starting at -1 so the first Add
            // makes it 0. Rows end up as 0 and 1 for the title, 2 for the headings and 3..11 for
            // the nine planets, leaving rowBasic at 11.
            int rowBasic = -1;
            PrintRetMain.RowDefinitions.Add(new RowDefinition());
            rowBasic++;

            //Start
            StackPanel spMain2 = new StackPanel();
            spMain2.Orientation = Orientation.Vertical;
            spMain2.HorizontalAlignment = HorizontalAlignment.Center;

            // The outer one-cell grid places the table on the page through its margin, and the
            // Viewbox in its only cell scales the table to fit.
            Grid PrintRetMainForImag = new Grid();
            PrintRetMainForImag.RowDefinitions.Add(new RowDefinition());
            PrintRetMainForImag.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox vbImg = new Viewbox();

            // Left and top are scaled positions, while right and bottom are the raw arguments.
            PrintRetMainForImag.Margin = new Thickness(kpheaderLeft, kpheaderLeftB, kpheaderRight, kpheaderBottom);
            PrintRetMainForImag.Width = PageW * WidthScale;
            PrintRetMainForImag.Height = PageH * HeightScale;
            PrintRetMainForImag.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vbImg, 0);
            Grid.SetColumn(vbImg, 0);
            vbImg.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            vbImg.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // Uniform keeps the table's aspect ratio when scaling. The ruling-planet builders use
            // Fill instead, which stretches each axis on its own.
            vbImg.Stretch = Stretch.Uniform;

            // CallPlanetSignCalc fills this jagged array with one row per planet index. Each row
            // lists signed sign codes, which the loop below decodes until it meets the first zero
            // or negative value.
            sbyte[][] KPLevelsSignLordForCalc = null;

            DallaRa.House_KP KPLevelsSignLordForPDF = new DallaRa.House_KP();
            KPLevelsSignLordForPDF.CallPlanetSignCalc(
                out KPLevelsSignLordForCalc);

            // A second title row, so the title can span rows 0 and 1 and get double height.
            PrintRetMain.RowDefinitions.Add(new RowDefinition());
            rowBasic++;

            // Basic info block
            txtServerity = new TextBlock();

            txtServerity.FontSize = TitleFontSize2;
            txtServerity.FontFamily = Fonts.TextFamily06;
            txtServerity.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txtServerity.FontStyle = GetFontStyle(Fonts.TextStyle06);

            Grid.SetRow(txtServerity, 0);
            Grid.SetColumn(txtServerity, 0);
            // A span of 13 covers every column, so the title centres over the whole table.
            Grid.SetColumnSpan(txtServerity, 13);
            Grid.SetRowSpan(txtServerity, 2);
            txtServerity.VerticalAlignment = VerticalAlignment.Center;
            txtServerity.HorizontalAlignment = HorizontalAlignment.Center;
            txtServerity.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txtServerity.Text = strtext;
            PrintRetMain.Children.Add(txtServerity);

            // Row 2 is the heading row, and both border rules below are pinned to it.
            PrintRetMain.RowDefinitions.Add(new RowDefinition());
            rowBasic++;

            // There are two headings. k = 0 goes in column 0 above the planet names. k = 1 is
            // moved to column 2 and spans columns 2..6, which leaves column 1 empty in this row.
            for (int k = 0; k < 2; k++)
            {
                txtServerity = new TextBlock();

                txtServerity.FontSize = HeaderFontSize;
                txtServerity.FontFamily = Fonts.TextFamily08;
                txtServerity.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txtServerity.FontStyle = GetFontStyle(Fonts.TextStyle08);

                Grid.SetRow(txtServerity, (int)rowBasic);
                Grid.SetColumn(txtServerity, k);
                if (k == 1)
                {
                    Grid.SetColumn(txtServerity, 2);
                    Grid.SetColumnSpan(txtServerity, 5);
                }
                txtServerity.HorizontalAlignment = HorizontalAlignment.Left;
                txtServerity.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txtServerity.VerticalAlignment = VerticalAlignment.Center;
                txtServerity.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txtServerity.Text = HeaderTexts[k];
                PrintRetMain.Children.Add(txtServerity);
            }
            // Rows start at index 1, so KPLevelsSignLordForCalc and PlanetNames are read at 1..9 and both
            // need at least ten entries; index 0 is never printed.
            for (int j = 1; j <= 9; j++)
            {
                // Each planet adds its own row, so j = 1..9 fills rows 3..11.
                PrintRetMain.RowDefinitions.Add(new RowDefinition());
                rowBasic++;
                #region Planet show Point cp
                txtServerity = new TextBlock();

                txtServerity.FontSize = LabelFontSize;
                txtServerity.FontFamily = Fonts.TextFamily03;
                txtServerity.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txtServerity.FontStyle = GetFontStyle(Fonts.TextStyle03);

                Grid.SetRow(txtServerity, (int)rowBasic);
                Grid.SetColumn(txtServerity, 0);
                txtServerity.HorizontalAlignment = HorizontalAlignment.Left;
                txtServerity.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txtServerity.VerticalAlignment = VerticalAlignment.Center;
                txtServerity.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txtServerity.Text = PlanetNames[j];
                PrintRetMain.Children.Add(txtServerity);
                #endregion Planet show Point cp

                // Up to twelve sign entries fill columns 1..12. A row with fewer entries stops at
                // its first value of zero or below, and the remaining cells stay empty.
                for (int k = 0; k < 12; k++)
                {
                    if (KPLevelsSignLordForCalc[j][k] <= 0) break;
                    // Codes fall into three bands of twelve, and each band maps back to the same
                    // 0-based sign index with a different suffix: 1..12 get "+ ", 13..24 get two
                    // spaces and 25 and up get "- ". For example 3, 15 and 27 all read
                    // SignAbbreviations[2] and print with "+ ", "  " and "- ". All three suffixes
                    // are two characters long.
                    if (KPLevelsSignLordForCalc[j][k] <= 12)
                        strtext = SignAbbreviations[KPLevelsSignLordForCalc[j][k] - 1] + "+ ";
                    else if (KPLevelsSignLordForCalc[j][k] <= 24)
                        strtext = SignAbbreviations[KPLevelsSignLordForCalc[j][k] - 12 - 1] + "  ";
                    else
                        strtext = SignAbbreviations[KPLevelsSignLordForCalc[j][k] - 24 - 1] + "- ";

                    #region Planet with Sign Point Col
                    txtServerity = new TextBlock();

                    txtServerity.FontSize = CellFontSize;
                    txtServerity.FontFamily = Fonts.TextFamily25;
                    txtServerity.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txtServerity.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    Grid.SetRow(txtServerity, (int)rowBasic);
                    // Column k + 1, because column 0 holds the planet name.
                    Grid.SetColumn(txtServerity, k + 1);
                    txtServerity.HorizontalAlignment = HorizontalAlignment.Left;
                    txtServerity.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    txtServerity.VerticalAlignment = VerticalAlignment.Center;
                    txtServerity.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    txtServerity.Text = strtext;
                    PrintRetMain.Children.Add(txtServerity);
                    #endregion Planet with Sign Point Col
                }
            }

            Border brdmain = new Border();

            #region Border margin rule
            // Only the left edge is drawn and the border has no child while aligned right. It
            // therefore renders as a one-unit vertical line at the right side of column 0, held
            // CellGap in from the column edge.
            brdmain.BorderThickness = new Thickness(1, 0, 0, 0);
            brdmain.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            brdmain.HorizontalAlignment = HorizontalAlignment.Right;
            brdmain.VerticalAlignment = VerticalAlignment.Stretch;
            brdmain.Margin = new Thickness(0, 0, CellGap, 0);
            Grid.SetRow(brdmain, 2);
            Grid.SetColumn(brdmain, 0);
            // Starting at row 2, a span of rowBasic + 1 = 12 reaches past the last row. The Grid
            // limits a span to the rows that exist, so the line runs from the heading row down to
            // the bottom of the table.
            Grid.SetRowSpan(brdmain, (int)(rowBasic + 1));
            PrintRetMain.Children.Add(brdmain);
            #endregion Border margin rule

            #region Border footer rule
            brdmain = new Border();

            // Only the top edge is drawn and the element is bottom-aligned with no child, so it
            // collapses to a one-unit horizontal line along the bottom of its row.
            brdmain.BorderThickness = new Thickness(0, 1, 0, 0);
            brdmain.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            brdmain.HorizontalAlignment = HorizontalAlignment.Stretch;
            brdmain.VerticalAlignment = VerticalAlignment.Bottom;
            // The horizontal rule sits at the bottom of the header row, separating headers from
            // the planet rows; a span of 13 covers all thirteen columns.
            Grid.SetRow(brdmain, 2);
            Grid.SetColumn(brdmain, 0);
            Grid.SetColumnSpan(brdmain, 13);
            PrintRetMain.Children.Add(brdmain);
            #endregion Border footer rule

            // With BordersEnabled off the table is placed without an outer border or the extra rules.
            if (BordersEnabled)
            {
                Border brd = new Border();
                brd.BorderThickness = new Thickness(1, 1, 1, 1);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.CornerRadius = new CornerRadius(BorderRadius);

                // pdfMax + 1 = 13 is passed as the column count to the rule helpers, matching the
                // thirteen columns defined here.
                int pdfMax = 12;

                int[] tagColor = { 1 };
                // The rule helpers take the grid by ref and the column count 13, and tagColor
                // holds the single value 1. AddRangeRowRules gets 3, the first planet row, and
                // rowBasic = 11, the last one.
                AddRowRules(ref PrintRetMain, tagColor, pdfMax + 1, 1);

                AddRangeRowRules(ref PrintRetMain, 3, pdfMax + 1, rowBasic);

                // The outline wraps the table, so its rounded corners are scaled by the Viewbox
                // together with the grid.
                brd.Child = PrintRetMain;

                vbImg.Child = brd;
            }
            else vbImg.Child = PrintRetMain;

            PrintRetMainForImag.Children.Add(vbImg);
            // Each call appends one more positioned block to Page, and nothing here removes
            // earlier ones.
            Page.Children.Add(PrintRetMainForImag);
            // Undoes SwitchToPrintingAyanamsa from the start of the method.
            RestoreAyanamsa();
        }

        /// <summary>
        /// Kp Header-2
        /// </summary>
        private void BuildRulingPlanetsGrid(double Left, double Right, double Top, double Bottom, double PageW, double PageH)
        {
            // Same setup as the significator grid: printing ayanamsa on, BaseOffset cleared, scale
            // computed and font sizes taken from the smaller scale axis. CellFontSize is not
            // updated because this table doesn't read it.
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            double kpheaderLeftPos = Left;
            double kpheaderRight = Right;
            double kpheaderBottom = Bottom;
            BaseOffset = 0;
            ComputeScale(PageW, PageH);
            double kpheaderLeft = ScaleHorizontal(kpheaderLeftPos);
            double kpheaderLeftB = ScaleVertical(Top);
            double maxsize = ScaleX;
            if (ScaleX > ScaleY)
                maxsize = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * maxsize);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * maxsize);
            LabelFontSize = (int)((LabelBaseSize + Padding) * maxsize);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * maxsize);
            new CalculationHelpers();

            // Top Header Page Drawing start

            Grid PrintRetMain = new Grid();
            String[] strbirth;
            strbirth = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"), ref LanguageResources);
            // Segment 3 of PrnKPHeader is printed as the ruling-planets title, so that resource
            // needs at least four segments.
            String strtext = strbirth[3];
            // HeaderTexts now holds the row labels. The loop reads the first seven, so
            // lRulingPlanets must expand to at least seven segments.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRulingPlanets"), ref LanguageResources);

            PrintRetMain.Width = PageW * WidthScale;
            PrintRetMain.Height = PageH * HeightScale;

            ColumnDefinition listColumn = new ColumnDefinition();
            // There are two columns: a wide label column of 150 * ScaleX and a value column of 50
            // * ScaleX.
            listColumn.Width = new GridLength(150 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(50 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);

            // Header
            TextBlock txtServerity;
            int rowBasic = -1;
            PrintRetMain.RowDefinitions.Add(new RowDefinition());
            rowBasic++;

            //Start
            StackPanel spMain2 = new StackPanel();
            spMain2.Orientation = Orientation.Vertical;
            spMain2.HorizontalAlignment = HorizontalAlignment.Center;

            Grid PrintRetMainForImag = new Grid();
            PrintRetMainForImag.RowDefinitions.Add(new RowDefinition());
            PrintRetMainForImag.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox vbImg = new Viewbox();

            PrintRetMainForImag.Margin = new Thickness(kpheaderLeft, kpheaderLeftB, kpheaderRight, kpheaderBottom);
            PrintRetMainForImag.Width = PageW * WidthScale;
            PrintRetMainForImag.Height = PageH * HeightScale;
            PrintRetMainForImag.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vbImg, 0);
            Grid.SetColumn(vbImg, 0);
            vbImg.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            vbImg.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // Fill stretches the table to the whole box on both axes, so text is distorted when
            // the box's proportions differ from the grid's.
            vbImg.Stretch = Stretch.Fill;

            // CallRulingPlanetsCalc fills a flat byte array. Each entry is used directly as an
            // index into PlanetNames, so every value read must fall inside PlanetNames.
            byte[] KPLevelsSignLordForCalc = null;

            DallaRa.House_KP KPLevelsSignLordForPDF = new DallaRa.House_KP();
            KPLevelsSignLordForPDF.CallRulingPlanetsCalc(
                out KPLevelsSignLordForCalc);

            // As in the significator grid, row 1 exists only so the title can span two rows.
            PrintRetMain.RowDefinitions.Add(new RowDefinition());
            rowBasic++;

            // Basic info block
            txtServerity = new TextBlock();

            txtServerity.FontSize = TitleFontSize2;
            txtServerity.FontFamily = Fonts.TextFamily06;
            txtServerity.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txtServerity.FontStyle = GetFontStyle(Fonts.TextStyle06);

            Grid.SetRow(txtServerity, 0);
            Grid.SetColumn(txtServerity, 0);
            Grid.SetColumnSpan(txtServerity, 2);
            Grid.SetRowSpan(txtServerity, 2);
            txtServerity.VerticalAlignment = VerticalAlignment.Center;
            txtServerity.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txtServerity.HorizontalAlignment = HorizontalAlignment.Center;
            txtServerity.Text = strtext;
            PrintRetMain.Children.Add(txtServerity);
            // Seven data rows, 2..8, each show the label HeaderTexts[j] beside the planet named by
            // entry j of the calculation. The array needs at least seven entries, and rowBasic
            // ends at 8.
            for (int j = 0; j < 7; j++)
            {
                PrintRetMain.RowDefinitions.Add(new RowDefinition());
                rowBasic++;

                #region Planet show Point cp
                txtServerity = new TextBlock();

                txtServerity.FontSize = LabelFontSize;
                txtServerity.FontFamily = Fonts.TextFamily03;
                txtServerity.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txtServerity.FontStyle = GetFontStyle(Fonts.TextStyle03);

                Grid.SetRow(txtServerity, (int)rowBasic);
                Grid.SetColumn(txtServerity, 0);
                txtServerity.HorizontalAlignment = HorizontalAlignment.Left;
                txtServerity.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txtServerity.VerticalAlignment = VerticalAlignment.Center;
                txtServerity.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txtServerity.Text = HeaderTexts[j];
                PrintRetMain.Children.Add(txtServerity);

                txtServerity = new TextBlock();

                // The value cell uses SmallFontSize2 and a different family and colour from the
                // label cell.
                txtServerity.FontSize = SmallFontSize2;
                txtServerity.FontFamily = Fonts.TextFamily05;
                txtServerity.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtServerity.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txtServerity, (int)rowBasic);
                Grid.SetColumn(txtServerity, 1);
                txtServerity.HorizontalAlignment = HorizontalAlignment.Left;
                txtServerity.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txtServerity.VerticalAlignment = VerticalAlignment.Center;
                txtServerity.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtServerity.Text = PlanetNames[KPLevelsSignLordForCalc[j]];
                PrintRetMain.Children.Add(txtServerity);
                #endregion Planet show Point cp

            }

            if (BordersEnabled)
            {
                Border brd = new Border();
                brd.BorderThickness = new Thickness(1, 1, 1, 1);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.CornerRadius = new CornerRadius(BorderRadius);

                // pdfMax + 1 = 2 matches the two columns. AddVerticalRules gets 2, the first data
                // row, and rowBasic + 1 = 9, the total number of rows.
                int pdfMax = 1;

                AddVerticalRules(ref PrintRetMain, 2, rowBasic + 1, pdfMax);

                int[] tagColor = { 1 };
                AddRowRules(ref PrintRetMain, tagColor, pdfMax + 1, 1);

                // AddRangeRowRules gets 2, the first data row, and rowBasic = 8, the last one.
                // This layout has no heading row between title and data.
                AddRangeRowRules(ref PrintRetMain, 2, pdfMax + 1, rowBasic);

                brd.Child = PrintRetMain;
                vbImg.Child = brd;
            }
            else vbImg.Child = PrintRetMain;

            PrintRetMainForImag.Children.Add(vbImg);
            Page.Children.Add(PrintRetMainForImag);
            RestoreAyanamsa();
        }

        /// <summary>
        /// Kp Header-3
        /// </summary>
        /// <param name="Left">Left Margin</param>
        /// <param name="Right">Right Margin</param>
        /// <param name="Top">Top Margin</param>
        /// <param name="Bottom">Bottom Margin</param>
        private void BuildRulingPlanetsGridCompact(double Left, double Right, double Top, double Bottom, double PageW, double PageH)
        {
            // Same setup again, except that HeaderFontSize and CellFontSize keep whatever values
            // they already held, because the compact table reads neither.
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            double kpheaderLeftPos = Left;
            double kpheaderRight = Right;
            double kpheaderBottom = Bottom;
            BaseOffset = 0;
            ComputeScale(PageW, PageH);
            double kpheaderLeft = ScaleHorizontal(kpheaderLeftPos);
            double kpheaderLeftB = ScaleVertical(Top);
            double maxsize = ScaleX;
            if (ScaleX > ScaleY)
                maxsize = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * maxsize);
            LabelFontSize = (int)((LabelBaseSize + Padding) * maxsize);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * maxsize);
            new CalculationHelpers();

            // Top Header Page Drawing start

            Grid PrintRetMain = new Grid();
            String[] strbirth;
            strbirth = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"), ref LanguageResources);
            // Uses the same title segment and label resource as BuildRulingPlanetsGrid, but reads
            // only five labels and five calculation entries.
            String strtext = strbirth[3];
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRulingPlanets"), ref LanguageResources);

            PrintRetMain.Width = PageW * WidthScale;
            PrintRetMain.Height = PageH * HeightScale;

            ColumnDefinition listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(150 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);
            listColumn = new ColumnDefinition();
            listColumn.Width = new GridLength(50 * ScaleX);
            PrintRetMain.ColumnDefinitions.Add(listColumn);

            // Header
            TextBlock txtServerity;
            int rowBasic = -1;
            PrintRetMain.RowDefinitions.Add(new RowDefinition());
            rowBasic++;

            //Start
            StackPanel spMain2 = new StackPanel();
            spMain2.Orientation = Orientation.Vertical;
            spMain2.HorizontalAlignment = HorizontalAlignment.Center;

            Grid PrintRetMainForImag = new Grid();
            PrintRetMainForImag.RowDefinitions.Add(new RowDefinition());
            PrintRetMainForImag.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox vbImg = new Viewbox();

            PrintRetMainForImag.Margin = new Thickness(kpheaderLeft, kpheaderLeftB, kpheaderRight, kpheaderBottom);
            PrintRetMainForImag.Width = PageW * WidthScale;
            PrintRetMainForImag.Height = PageH * HeightScale;
            PrintRetMainForImag.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vbImg, 0);
            Grid.SetColumn(vbImg, 0);
            vbImg.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            vbImg.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            vbImg.Stretch = Stretch.Fill;

            byte[] KPLevelsSignLordForCalc = null;

            DallaRa.House_KP KPLevelsSignLordForPDF = new DallaRa.House_KP();
            KPLevelsSignLordForPDF.CallRulingPlanetsCalc(
                out KPLevelsSignLordForCalc);

            // Basic info block
            txtServerity = new TextBlock();

            txtServerity.FontSize = TitleFontSize2;
            txtServerity.FontFamily = Fonts.TextFamily06;
            txtServerity.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txtServerity.FontStyle = GetFontStyle(Fonts.TextStyle06);

            // No second title row is added in this layout, so the title takes row 0 alone and the
            // data rows start at 1.
            Grid.SetRow(txtServerity, 0);
            Grid.SetColumn(txtServerity, 0);
            Grid.SetColumnSpan(txtServerity, 2);
            txtServerity.VerticalAlignment = VerticalAlignment.Center;
            txtServerity.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txtServerity.HorizontalAlignment = HorizontalAlignment.Center;
            txtServerity.Text = strtext;
            PrintRetMain.Children.Add(txtServerity);
            // Five data rows, 1..5, with rowBasic ending at 5. Each entry j of the calculation
            // must be a valid PlanetNames index.
            for (int j = 0; j < 5; j++)
            {
                PrintRetMain.RowDefinitions.Add(new RowDefinition());
                rowBasic++;

                #region Planet show Point cp
                txtServerity = new TextBlock();

                txtServerity.FontSize = LabelFontSize;
                txtServerity.FontFamily = Fonts.TextFamily03;
                txtServerity.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txtServerity.FontStyle = GetFontStyle(Fonts.TextStyle03);

                Grid.SetRow(txtServerity, (int)rowBasic);
                Grid.SetColumn(txtServerity, 0);
                txtServerity.HorizontalAlignment = HorizontalAlignment.Left;
                txtServerity.VerticalAlignment = VerticalAlignment.Center;
                txtServerity.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txtServerity.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txtServerity.Text = HeaderTexts[j];
                PrintRetMain.Children.Add(txtServerity);

                txtServerity = new TextBlock();

                txtServerity.FontSize = SmallFontSize2;
                txtServerity.FontFamily = Fonts.TextFamily05;
                txtServerity.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtServerity.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txtServerity, (int)rowBasic);
                Grid.SetColumn(txtServerity, 1);
                txtServerity.HorizontalAlignment = HorizontalAlignment.Left;
                txtServerity.VerticalAlignment = VerticalAlignment.Center;
                txtServerity.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txtServerity.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtServerity.Text = PlanetNames[KPLevelsSignLordForCalc[j]];
                PrintRetMain.Children.Add(txtServerity);
                #endregion Planet show Point cp
            }

            // In this layout the border is always created and the rules always drawn; BordersEnabled only
            // decides whether the border has a visible outline and rounded corners.
            Border brd = new Border();
            if (BordersEnabled)
            {
                brd.BorderThickness = new Thickness(1, 1, 1, 1);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.CornerRadius = new CornerRadius(BorderRadius);
            }
            int pdfMax = 1;

            // The rule helpers get 0 as the first row here, so the title row is included, with
            // rowBasic + 1 = 6 as the row count. tagColor holds 0, and AddRangeRowRules runs from
            // 1, the first data row, to 5, the last.
            AddVerticalRules(ref PrintRetMain, 0, rowBasic + 1, pdfMax);

            int[] tagColor = { 0 };
            AddRowRules(ref PrintRetMain, tagColor, pdfMax + 1, 1);

            AddRangeRowRules(ref PrintRetMain, 1, pdfMax + 1, rowBasic);

            // The grid goes inside the border in both cases, so the Viewbox always holds a Border
            // here, even when BordersEnabled is off.
            brd.Child = PrintRetMain;
            vbImg.Child = brd;

            PrintRetMainForImag.Children.Add(vbImg);
            Page.Children.Add(PrintRetMainForImag);
            // Undoes SwitchToPrintingAyanamsa from the start of this method.
            RestoreAyanamsa();
        }
    }
}
