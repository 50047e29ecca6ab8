/*
 * Lays out one printed page as a WPF table of planet positions: a title, a header row, one row for
 * each of ten planets and a final Muntha row, each split into seven columns. BuildHoroscopePage4
 * first derives font sizes and column widths from the page size through ComputeScale, ScaleX and
 * ScaleY. It then runs the DallaRa planet calculation twice, switching the global package type and
 * active set before each run. Cells are filled from the first run's arrays, MaleSet's Retro and
 * Combust tables, the shared name arrays and language resources. The finished grid is wrapped in a
 * Border, a filling Viewbox and an outer Grid, and that outer Grid is appended to Page.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Data.SQLite;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Management;
using DallaRa;
using System.Windows.Shell;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {

        /// <summary>
        /// FromX and FromY become the scaled left and top margin of the outer grid, ToX and ToY are
        /// used as given, and inPageWidth and inPageHeight drive both the scale factors and every
        /// grid size. The method returns nothing; its output is the new child added to Page. It
        /// also leaves DallaRa.GlobalFunction with package type 3 and VarshPhalSet active, and any
        /// code run afterwards sees those values.
        /// </summary>
        private void BuildHoroscopePage4(double FromX, double ToX, double FromY, double ToY, double inPageWidth, double inPageHeight)
        {
            Double TempLeft = FromX;
            Double TempRight = ToX;
            Double TempToY = ToY;
            // BaseOffset is a shared field, and it is reset to 0 before the scale is computed, so
            // a value left by an earlier page build does not carry into this one.
            BaseOffset = 0;

            // Every scaling step below comes after this call: the margin conversions, the font
            // factor and the column widths.
            ComputeScale(inPageWidth, inPageHeight);
            Double dLeft = ScaleHorizontal(TempLeft);
            Double dTop = ScaleVertical(FromY);

            // Fonts scale by the smaller of ScaleX and ScaleY so text fits in both directions. Column
            // widths below use ScaleX alone.
            double iSizeFactor = ScaleX;
            // For example, with ScaleX 1.2 and ScaleY 0.9 the factor is 0.9. When the two are
            // equal, ScaleX is kept.
            if (ScaleX > ScaleY) iSizeFactor = ScaleY;

            //Font Size 
            SmallFontSize2 = (Int32)((BaseSize + Padding) * iSizeFactor);
            // Each size, like SmallFontSize2 above, is its base plus Padding times the factor,
            // cast to Int32, which truncates toward zero. A base plus Padding of 12 at factor 0.9
            // gives 10.8 and so size 10.
            HeaderFontSize = (Int32)((HeaderFontBase + Padding) * iSizeFactor);
            LabelFontSize = (Int32)((LabelBaseSize + Padding) * iSizeFactor);
            TitleFontSize2 = (Int32)((TitleBaseSize + Padding) * iSizeFactor);
            CellFontSize = (Int32)((ValueBaseSize + Padding) * iSizeFactor);

            // strMartha receives the formatted degree text from FormatHourMinuteSecondRound and is
            // reused for every row, so each format call must come before its cell takes the text.
            string strMartha = "";

            // PageGrid holds the whole table. It gets the same size as BoxGrid and BoxPlanetData:
            // the page size times WidthScale and HeightScale.
            Grid PageGrid = new Grid();
            PageGrid.Width = inPageWidth * WidthScale;
            PageGrid.Height = inPageHeight * HeightScale;


            // The columns are planet name, retro, sign, degree, navamsa, nakshatra and combust.
            // Together the widths are 330 units times ScaleX.
            ColumnDefinition column0 = new ColumnDefinition();
            column0.Width = new GridLength(45 * ScaleX);
            PageGrid.ColumnDefinitions.Add(column0);

            ColumnDefinition column1 = new ColumnDefinition();
            column1.Width = new GridLength(20 * ScaleX);
            PageGrid.ColumnDefinitions.Add(column1);

            ColumnDefinition column2 = new ColumnDefinition();
            column2.Width = new GridLength(70 * ScaleX);
            PageGrid.ColumnDefinitions.Add(column2);

            ColumnDefinition column3 = new ColumnDefinition();
            column3.Width = new GridLength(60 * ScaleX);
            PageGrid.ColumnDefinitions.Add(column3);

            ColumnDefinition column4 = new ColumnDefinition();
            column4.Width = new GridLength(40 * ScaleX);
            PageGrid.ColumnDefinitions.Add(column4);

            ColumnDefinition column5 = new ColumnDefinition();
            column5.Width = new GridLength(75 * ScaleX);
            PageGrid.ColumnDefinitions.Add(column5);

            ColumnDefinition column6 = new ColumnDefinition();
            column6.Width = new GridLength(20 * ScaleX);
            PageGrid.ColumnDefinitions.Add(column6);

            //Planet Header
            Int32 iRow = -1;
            TextBlock PHBlock;
            //Define outer grid and inner view box
            Grid BoxGrid = new Grid();
            // BoxGrid is a one-cell grid, and its only child is the Viewbox BoxPlanetData.
            BoxGrid.RowDefinitions.Add(new RowDefinition());
            BoxGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox BoxPlanetData = new Viewbox();
            // Only the left and top go through ScaleHorizontal and ScaleVertical. ToX and ToY are used
            // unchanged as the right and bottom margins.
            BoxGrid.Margin = new Thickness(dLeft, dTop, TempRight, TempToY);
            BoxGrid.Width = inPageWidth * WidthScale;
            BoxGrid.Height = inPageHeight * HeightScale;
            BoxGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(BoxPlanetData, 0);
            Grid.SetColumn(BoxPlanetData, 0);
            // The Viewbox has the same size as BoxGrid and sits left-aligned in BoxGrid's single
            // cell.
            BoxPlanetData.Width = inPageWidth * WidthScale;
            BoxPlanetData.Height = inPageHeight * HeightScale;
            BoxPlanetData.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill makes the Viewbox scale the bordered table to its full width and
            // height, each direction separately, so the table's own aspect ratio is not kept.
            BoxPlanetData.Stretch = Stretch.Fill;
            //End of define outer grid and box grid

            PageGrid.RowDefinitions.Add(new RowDefinition());
            // iRow is raised once for each added RowDefinition, so it always holds the newest
            // row's index. Rows 0 and 1 hold the title, row 2 the headers, rows 3 to 12 the ten
            // planets and row 13 Muntha.
            iRow += 1;
            PageGrid.RowDefinitions.Add(new RowDefinition());
            iRow += 1;

            PHBlock = new TextBlock();
            PHBlock.FontSize = TitleFontSize2;
            PHBlock.FontFamily = Fonts.TextFamily06;
            PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(PHBlock, 0);
            // The title spans both title rows and all seven columns and is centered in that block.
            Grid.SetRowSpan(PHBlock, 2);
            Grid.SetColumn(PHBlock, 0);
            Grid.SetColumnSpan(PHBlock, 7);
            // The title is segment 10 of the expanded PrnPlanetDegStr template, so the expansion
            // must yield at least eleven segments.
            PHBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[10];

            PageGrid.Children.Add(PHBlock);
            //Planet Header
            MonthTitle = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroMunthaNm"), ref LanguageResources)[0];
            // MonthTitle and Latitudes are fields, so this overwrites what an earlier page left in
            // them. MonthTitle labels the last row, and the first seven Latitudes entries become
            // the column headers.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVPlanetDegreeStr"), ref LanguageResources);
            string[] arrPDHeader = new string[7];
            Array.Copy(Latitudes, arrPDHeader, 7);
            // The copy is reversed before use, so header i comes from Latitudes[6 - i].
            // Latitudes[6] heads the planet name column 0, and Latitudes[0] heads the combust
            // column 6. Array.Copy throws if Latitudes has fewer than seven entries.
            Array.Reverse(arrPDHeader);

            //VPlanet Headers
            PageGrid.RowDefinitions.Add(new RowDefinition());
            iRow += 1;

            // One header cell is made for each of the seven columns, all on the same row, which is
            // row 2.
            for (Int32 i = 0; i < arrPDHeader.Length; i++)
            {
                PHBlock = new TextBlock();
                PHBlock.FontSize = HeaderFontSize;
                PHBlock.FontFamily = Fonts.TextFamily08;
                PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Every cell is indented by BorderPadLeft from the left of its column.
                PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(PHBlock, iRow);
                Grid.SetColumn(PHBlock, i);
                PHBlock.Text = arrPDHeader[i];
                PageGrid.Children.Add(PHBlock);
            }

            // The calculation runs twice on one Teva instance. Before each run, gPackageType and
            // ActiveSet are set on the static DallaRa.GlobalFunction, and the last values set stay
            // in place after this method returns.
            DallaRa.GlobalFunction.gPackageType = 12;//For Male 

            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
            double[] adMariadMale;
            byte[] abyZodiacsMale, abyTatwaMale, abyGunasMale;
            int[] aiNwansMale;
            int iRetroIndexMale;
            Double dSbMale;

            DallaRa.Teva cTevaHumanMale = new DallaRa.Teva();

            // The outputs read below are indexed 0 to 10: ten planets, then Muntha at index 10.
            // Each array therefore needs at least eleven entries.
            cTevaHumanMale.CallPlanetDegreeCalc(out adMariadMale, out abyZodiacsMale, out abyTatwaMale, out abyGunasMale,
                                                    out aiNwansMale, out iRetroIndexMale, out dSbMale);
            DallaRa.GlobalFunction.gPackageType = 3;//For VarshPhal 

            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.VarshPhalSet;
            double[] adMariadMaleVnn;
            byte[] abyZodiacsMaleVnn, abyTatwaMaleVnn, abyGunasMaleVnn;
            int[] aiNwansMaleVnn;
            int iCombustIndexMaleVnn;
            Double dDummyMaleVnn;

            cTevaHumanMale.CallPlanetDegreeCalc(out adMariadMaleVnn, out abyZodiacsMaleVnn, out abyTatwaMaleVnn, out abyGunasMaleVnn,
                                                     out aiNwansMaleVnn, out iCombustIndexMaleVnn, out dDummyMaleVnn);

            // degreeHelper turns each degree value into the text shown in column 3.
            CalculationHelpers degreeHelper = new CalculationHelpers();
            // Rows for indexes 0 to 9 follow PlanetNames2 order. Index 10 is built after the loop
            // as the Muntha row, using the same cell layout.
            for (Int32 p = 0; p < 10; p++)
            {
                //Base Planet Row
                PageGrid.RowDefinitions.Add(new RowDefinition());
                // Planet p lands on row p + 3: p = 0 on row 3 and p = 9 on row 12.
                iRow += 1;

                //Combust
                PHBlock = new TextBlock();
                PHBlock.FontSize = SmallFontSize2;
                PHBlock.FontFamily = Fonts.TextFamily05;
                PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The cells of a row are added from column 6 down to column 0. Each sits in its
                // own cell, so this order only sets their position in Children.
                Grid.SetRow(PHBlock, iRow);
                Grid.SetColumn(PHBlock, 6);
                // The combust value for this planet is used as an index into CombustNames, so it must be
                // within that array. It is read from MaleSet directly, although ActiveSet is
                // VarshPhalSet at this point.
                PHBlock.Text = CombustNames[DallaRa.GlobalFunction.MaleSet.Combust[p]];
                PageGrid.Children.Add(PHBlock);

                PHBlock = new TextBlock();
                PHBlock.FontSize = SmallFontSize2;
                PHBlock.FontFamily = Fonts.TextFamily05;
                PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                // Data cells use ThemeColor10, header cells ThemeColor03, and the planet name
                // column ThemeColor05.
                PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(PHBlock, iRow);
                Grid.SetColumn(PHBlock, 5);
                // The nakshatra label is NakshatraNames3 indexed by abyTatwaMale[p], so that byte
                // must be a valid index into the array.
                PHBlock.Text = NakshatraNames3[abyTatwaMale[p]];
                PageGrid.Children.Add(PHBlock);

                PHBlock = new TextBlock();
                // The navamsa and degree cells use CellFontSize and TextFamily25 while keeping the
                // TextStyle05 weight and style. The text columns use SmallFontSize2 and
                // TextFamily05.
                PHBlock.FontSize = CellFontSize;
                PHBlock.FontFamily = Fonts.TextFamily25;
                PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(PHBlock, iRow);
                Grid.SetColumn(PHBlock, 4);
                // The navamsa value is shown as a plain integer string.
                PHBlock.Text = aiNwansMale[p].ToString();
                PageGrid.Children.Add(PHBlock);
                // The degree text is formatted here, before its TextBlock is built, and strMartha
                // then fills column 3.
                degreeHelper.FormatHourMinuteSecondRound(adMariadMale[p], out strMartha);

                PHBlock = new TextBlock();
                PHBlock.FontSize = CellFontSize;
                PHBlock.FontFamily = Fonts.TextFamily25;
                PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(PHBlock, iRow);
                Grid.SetColumn(PHBlock, 3);
                PHBlock.Text = strMartha;
                PageGrid.Children.Add(PHBlock);

                PHBlock = new TextBlock();
                PHBlock.FontSize = SmallFontSize2;
                PHBlock.FontFamily = Fonts.TextFamily05;
                PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(PHBlock, iRow);
                Grid.SetColumn(PHBlock, 2);
                // The sign label is looked up in RasiNames by the zodiac byte, so it must be a valid
                // RasiNames index.
                PHBlock.Text = RasiNames[abyZodiacsMale[p]];
                PageGrid.Children.Add(PHBlock);
                //Retro
                PHBlock = new TextBlock();
                PHBlock.FontSize = SmallFontSize2;
                PHBlock.FontFamily = Fonts.TextFamily05;
                PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(PHBlock, iRow);
                Grid.SetColumn(PHBlock, 1);
                // The retro mark comes from MaleSet.Retro used as an index into RetroNames.
                PHBlock.Text = RetroNames[DallaRa.GlobalFunction.MaleSet.Retro[p]];
                PageGrid.Children.Add(PHBlock);

                //Planet Name
                PHBlock = new TextBlock();
                PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                PHBlock.FontSize = LabelFontSize;
                PHBlock.FontFamily = Fonts.TextFamily03;
                PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(PHBlock, iRow);
                Grid.SetColumn(PHBlock, 0);
                PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                // PlanetNames2 needs at least ten entries, one for each loop index.
                PHBlock.Text = PlanetNames2[p];
                PageGrid.Children.Add(PHBlock);
            }
            //Muntha Row
            PageGrid.RowDefinitions.Add(new RowDefinition());
            // Row 13 repeats the planet row layout for index 10, with MonthTitle in place of a
            // planet name.
            iRow += 1;
            //Combust

            PHBlock = new TextBlock();
            PHBlock.FontSize = SmallFontSize2;
            PHBlock.FontFamily = Fonts.TextFamily05;
            PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(PHBlock, iRow);
            Grid.SetColumn(PHBlock, 6);
            // Index 10 must exist in MaleSet.Combust, MaleSet.Retro and every calculation array
            // used for this row.
            PHBlock.Text = CombustNames[DallaRa.GlobalFunction.MaleSet.Combust[10]];
            PageGrid.Children.Add(PHBlock);

            PHBlock = new TextBlock();
            PHBlock.FontSize = SmallFontSize2;
            PHBlock.FontFamily = Fonts.TextFamily05;
            PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(PHBlock, iRow);
            Grid.SetColumn(PHBlock, 5);
            PHBlock.Text = NakshatraNames3[abyTatwaMale[10]];
            PageGrid.Children.Add(PHBlock);

            PHBlock = new TextBlock();
            PHBlock.FontSize = CellFontSize;
            PHBlock.FontFamily = Fonts.TextFamily25;
            PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(PHBlock, iRow);
            Grid.SetColumn(PHBlock, 4);
            // This is the same integer display as the planet rows, here for index 10.
            PHBlock.Text = aiNwansMale[10].ToString();
            PageGrid.Children.Add(PHBlock);
            // Index 10's degree text is formatted into strMartha before the column 3 cell below
            // reads it.
            degreeHelper.FormatHourMinuteSecondRound(adMariadMale[10], out strMartha);

            PHBlock = new TextBlock();
            PHBlock.FontSize = CellFontSize;
            PHBlock.FontFamily = Fonts.TextFamily25;
            PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(PHBlock, iRow);
            Grid.SetColumn(PHBlock, 3);
            PHBlock.Text = strMartha;
            PageGrid.Children.Add(PHBlock);

            PHBlock = new TextBlock();
            PHBlock.FontSize = SmallFontSize2;
            PHBlock.FontFamily = Fonts.TextFamily05;
            PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(PHBlock, iRow);
            Grid.SetColumn(PHBlock, 2);
            // RasiNames is indexed by abyZodiacsMale[10], so that byte must be a valid RasiNames
            // index, as in the loop.
            PHBlock.Text = RasiNames[abyZodiacsMale[10]];
            PageGrid.Children.Add(PHBlock);
            //Retro

            PHBlock = new TextBlock();
            PHBlock.FontSize = SmallFontSize2;
            PHBlock.FontFamily = Fonts.TextFamily05;
            PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            Grid.SetRow(PHBlock, iRow);
            Grid.SetColumn(PHBlock, 1);
            PHBlock.Text = RetroNames[DallaRa.GlobalFunction.MaleSet.Retro[10]];
            PageGrid.Children.Add(PHBlock);

            //Planet Name
            PHBlock = new TextBlock();
            PHBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            PHBlock.FontSize = LabelFontSize;
            PHBlock.FontFamily = Fonts.TextFamily03;
            PHBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
            PHBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(PHBlock, iRow);
            Grid.SetColumn(PHBlock, 0);
            PHBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            PHBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            PHBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            // MonthTitle was set from segment 0 of the expanded AstroMunthaNm template earlier in
            // this method.
            PHBlock.Text = MonthTitle;
            PageGrid.Children.Add(PHBlock);

            Border gridBorder = new Border();
            // Without BordersEnabled the Border stays unframed but still wraps the grid, so the visual tree
            // has the same shape either way.
            if (BordersEnabled == true)
            {
                gridBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                gridBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                // BorderRadius rounds all four corners equally.
                gridBorder.CornerRadius = new CornerRadius(BorderRadius);
            }

            // iParallelCol1 is 6, the last column index, so iParallelCol1 + 1 below is 7, the
            // column count.
            int iParallelCol1 = 6;

            // The call receives 2, the header row, and iRow + 1, which is 14 after the Muntha row
            // and equals the number of rows, with 6 as the column value.
            AddVerticalRules(ref PageGrid, 2, iRow + 1, iParallelCol1);

            int[] arrColumns = { 1, 2 };
            // AddRowRules receives the array {1, 2}, the column count 7 and 2. AddRangeRowRules
            // receives 3, the first planet row, then 7 and iRow, the Muntha row 13.
            AddRowRules(ref PageGrid, arrColumns, iParallelCol1 + 1, 2);
            AddRangeRowRules(ref PageGrid, 3, iParallelCol1 + 1, iRow);

            // The nesting is built from the inside out: PageGrid goes into the Border, the Border
            // into the Viewbox, and the Viewbox into BoxGrid.
            gridBorder.Child = PageGrid;
            //Create Viewbox 
            BoxPlanetData.Child = gridBorder;
            BoxGrid.Children.Add(BoxPlanetData);
            // Each call adds a new BoxGrid to Page without removing any earlier children.
            Page.Children.Add(BoxGrid);
        }
    }
}
