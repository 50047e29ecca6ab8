/*
 * Builds the printed KP page elements as WPF element trees and adds them to Page: a titled
 * sign-chart cell, a titled house-chart cell, a stretched header line, a planet sub-lord table,
 * and a combined page that draws a sign cell plus a second chart from another saved set. Each
 * render method resets BaseOffset, calls ComputeScale with its target rectangle, and snaps or
 * picks a scale from ScaleX and ScaleY for its fonts. Left and top margins go through
 * ScaleHorizontal and ScaleVertical, while right and bottom are passed through unscaled. Shared
 * fields such as SmallFontSize2, WorkingSet and DallaRa.GlobalFunction.ActiveSet are overwritten
 * by each call, so a method's results depend on state left by whichever method ran before. Methods
 * that switch the ayanamsa with SwitchToPrintingAyanamsa call RestoreAyanamsa as their last step;
 * RenderSignCell does neither and relies on its caller for that.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Draws a sign cell for chartNo, then a second, scaled chart from the saved set named by
        /// MaleSetIndex in the area below and to its right. The active calculation set is copied out first
        /// and restored at the end, so callers see the same ActiveSet after this method as before
        /// it.
        /// </summary>
        private void RenderChartPage(byte chartNo, byte chartStyle, double left, double right, double top, double bottom, double width, double height)
        {
            // The KP number and printing ayanamsa are set before RenderSignCell, which does not
            // set them itself. The matching RestoreAyanamsa is the last call in this method.
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            // The sign cell fills the whole rectangle given to this method. The second chart is
            // then placed inside that same rectangle using offsets derived from width and height.
            RenderSignCell(chartNo, left, right, top, bottom, width, height);
            // The snapshot copies input variables, calculations and astro options out of WorkingSet.
            // Holding only a reference would not survive the switch, because WorkingSet is reassigned
            // below.
            DallaRa.SetClass savedSet = new DallaRa.SetClass();
            savedSet.CopyInputVars(ref WorkingSet);
            savedSet.CopyCalculations(ref WorkingSet);
            savedSet.CopyAstroOptions(ref WorkingSet);
            // When MaleSetIndex names no saved set, nothing is switched and the second chart is drawn from
            // the current set.
            if (GlobalState.SetCharts.ContainsKey(MaleSetIndex))
            {
                // ActiveSet is cleared before SelectSet and set again once WorkingSet points at
                // GlobalState.CurrentSet. Calculation code that reads ActiveSet then never sees a
                // half-switched state.
                DallaRa.GlobalFunction.ActiveSet = null;
                GlobalState.SelectSet(MaleSetIndex);
                WorkingSet = null;
                WorkingSet = new DallaRa.SetClass();
                // After this line WorkingSet is the same object as GlobalState.CurrentSet, not a
                // copy. Any calculation below therefore writes into the selected saved set itself.
                WorkingSet = GlobalState.CurrentSet;
                DallaRa.GlobalFunction.ActiveSet = WorkingSet;
                // The astro data is computed only when the selected set has no planet degrees yet.
                // Astronomy is created lazily on first need and kept in the field for later calls.
                if (!WorkingSet.PlanetDegreeCalcFlag)
                {
                    if (Astronomy == null)
                    {
                        Astronomy = new DallaRa.Astronomy();
                    }

                    Astronomy.SetAstroData();
                    WorkingSet.InitReq = false;
                }
            }

            // ComputeScale recomputes ScaleX and ScaleY from the original width and height. Both
            // are read before the parameters are overwritten further down.
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleY > ScaleX)
            {
                scale = ScaleY;
            }

            // The larger of the two scales is snapped into bands. Below 1 it becomes 1. Strictly
            // between 1 and 1.6 it becomes 1.3. Above 2 it becomes 2. Exactly 1 and anything from
            // 1.6 to 2 stay as they are. For example, ScaleX 0.9 and ScaleY 1.4 give 1.4, which
            // snaps to 1.3.
            if (scale < 1d)
            {
                scale = 1d;
            }
            else if (scale > 1d && scale < 1.6)
            {
                scale = 1.3;
            }
            else if (scale > 2d)
            {
                scale = 2d;
            }

            // The cast truncates toward zero, so a product of 13.9 becomes font size 13.
            SmallFontSize2 = (int)(BaseSize * scale);
            // xOffset is a quarter of the width plus 6.5. yOffset skips a title band of
            // SmallFontSize2 + 5 × scale, plus a quarter of the height left after it, plus 9. For
            // width 400, height 300, SmallFontSize2 13 and scale 1.3, the band is 19.5, so xOffset
            // is 106.5 and yOffset is 70.125 + 19.5 + 9 = 98.625.
            double xOffset = width / 4d + 6.5;
            double yOffset = (height - (SmallFontSize2 + 5d * scale)) / 4d + (SmallFontSize2 + 5d * scale) + 9d;
            double chartLeft = left + xOffset;
            double chartRight = right;
            double chartTop = top + yOffset;
            double chartBottom = bottom;
            // The margins pull back part of each offset, since chartLeft - xOffset / 3.5 equals
            // left + xOffset × 2.5 / 3.5. With the numbers above that is left + 76.07 before
            // scaling, and the top works out to top + 73.97.
            double marginLeft = ScaleHorizontal(chartLeft - xOffset / 3.5);
            double marginTop = ScaleVertical(chartTop - yOffset / 4d);
            // From here width and height no longer describe the passed rectangle. The second
            // chart's size comes from PageWidth2 and alch scaled by ScaleX and ScaleY.
            width = PageWidth2 / 1.62 * ScaleX;
            height = alch / 1.76 * ScaleY;
            Grid innerGrid = new Grid();
            innerGrid.Width = width;
            innerGrid.Height = height;
            innerGrid.RowDefinitions.Add(new RowDefinition());
            innerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            StackPanel chartPanel = new StackPanel();
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox outerBox = new Viewbox();
            // Only the left and top margins are scaled. The right and bottom parameters are used
            // as raw margins.
            outerGrid.Margin = new Thickness(marginLeft, marginTop, chartRight, chartBottom);
            outerGrid.Width = width;
            outerGrid.Height = height;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Left;
            outerGrid.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(outerBox, 0);
            Grid.SetColumn(outerBox, 0);
            // Both viewboxes use Stretch.Fill, so the chart is stretched non-uniformly to the
            // grid's width and height rather than keeping its aspect ratio.
            outerBox.Stretch = Stretch.Fill;
            Viewbox innerBox = new Viewbox();
            Grid.SetRow(innerBox, 0);
            Grid.SetColumn(innerBox, 0);
            innerBox.Stretch = Stretch.Fill;
            LeoChart chart = new LeoChart();
            chart.SetDesignWidth(width);
            chart.SetDesignHeight(height);
            // Only the layout height is multiplied by HeightScale. The design width and height use
            // the recomputed size as it stands.
            chart.SetLayoutHeight(height * HeightScale);
            chart.SetOriginX(0d);
            chart.SetOriginY(0d);
            chart.UseAltTheme = true;
            chart.SetColorScheme(ColorSchemeName);
            chart.SetChartTitle(FontSchemeName);
            chart.SetPackageType(DallaRa.GlobalFunction.gPackageType);
            chart.SetLanguage(ChartType);
            chart.ChartCaption = "Style2";
            // Styles 0, 1 and 2 are all drawn as style 1. Only values of 3 or more are passed
            // through unchanged.
            if (chartStyle > 2)
            {
                chart.SetChartStyle(chartStyle);
            }
            else
            {
                chart.SetChartStyle(1);
            }

            chart.SetTransitFlag(TransitFlag);
            chart.SetChartIndex(Padding);
            chart.SetChartMode(chartNo);
            chartPanel.Children.Add(chart);
            chartPanel.VerticalAlignment = VerticalAlignment.Stretch;
            chartPanel.HorizontalAlignment = HorizontalAlignment.Left;
            innerBox.Child = chartPanel;
            innerGrid.Children.Add(innerBox);
            outerBox.Child = innerGrid;
            outerGrid.Children.Add(outerBox);
            // The finished tree, from inside out, is chart, chartPanel, innerBox, innerGrid,
            // outerBox, outerGrid, Page.
            Page.Children.Add(outerGrid);
            // Restoration mirrors the switch above. ActiveSet is cleared, and a fresh SetClass is
            // filled from the snapshot and then published. WorkingSet no longer refers to
            // GlobalState.CurrentSet. This method does not call SelectSet again, so GlobalState
            // stays on MaleSetIndex when MaleSetIndex was found.
            DallaRa.GlobalFunction.ActiveSet = null;
            WorkingSet = null;
            WorkingSet = new DallaRa.SetClass();
            WorkingSet.CopyInputVars(ref savedSet);
            WorkingSet.CopyCalculations(ref savedSet);
            WorkingSet.CopyAstroOptions(ref savedSet);
            DallaRa.GlobalFunction.ActiveSet = WorkingSet;
            // This pairs with SwitchToPrintingAyanamsa at the start of the method.
            RestoreAyanamsa();
        }

        /// <summary>
        /// Draws one titled cell: a fixed-height title row with the label for chartNo, and below it
        /// a KP chart drawn by DrawKpChart. This method sets neither the KP number nor the
        /// ayanamsa, so it draws with whatever the caller has switched to. It overwrites
        /// SmallFontSize2, ScaleX and ScaleY for later callers.
        /// </summary>
        private void RenderSignCell(byte chartNo, double left, double right, double top, double bottom, double width, double height)
        {
            double leftPos = left;
            double rightPos = right;
            double bottomPos = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(leftPos);
            double marginTop = ScaleVertical(top);
            double scale = ScaleX;
            if (ScaleY > ScaleX)
            {
                scale = ScaleY;
            }

            // The bands differ from RenderChartPage. Below 0.5 the scale is raised to 0.8.
            // Strictly between 0.5 and 1.3 it becomes 1.2. Strictly between 1.3 and 1.6 it becomes
            // 1.6. Above 2.8 it becomes 2.8. Exactly 0.5, exactly 1.3 and anything from 1.6 to 2.8
            // are kept. For example, 0.4 becomes 0.8 and 1.45 becomes 1.6.
            if (scale < 0.5)
            {
                scale = 0.8;
            }
            else if (scale > 0.5 && scale < 1.3)
            {
                scale = 1.2;
            }
            else if (scale > 1.3 && scale < 1.6)
            {
                scale = 1.6;
            }
            else if (scale > 2.8)
            {
                scale = 2.8;
            }

            SmallFontSize2 = (int)(BaseSize * scale);
            string title = GetChartLabel(chartNo);
            Grid cellGrid = new Grid();
            RowDefinition titleRow = new RowDefinition();
            // The title row is a fixed SmallFontSize2 + 5 pixels high. The second row, added with
            // default star sizing, takes the rest of the cell for the chart.
            titleRow.Height = new GridLength(SmallFontSize2 + 5);
            cellGrid.RowDefinitions.Add(titleRow);
            cellGrid.RowDefinitions.Add(new RowDefinition());
            cellGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock titleText;
            StackPanel panel = new StackPanel();
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            // As in RenderChartPage, only left and top are scaled. Right and bottom become raw
            // margins, and the frame size is the rectangle times WidthScale and HeightScale.
            frame.Margin = new Thickness(marginLeft, marginTop, rightPos, bottomPos);
            frame.Width = width * WidthScale;
            frame.Height = height * HeightScale;
            frame.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(cellGrid, 0);
            Grid.SetColumn(cellGrid, 0);
            Viewbox box = new Viewbox();
            panel = new StackPanel();
            titleText = new TextBlock();
            titleText.FontSize = SmallFontSize2;
            titleText.FontFamily = Fonts.TextFamily13;
            titleText.FontWeight = GetFontWeight(Fonts.TextStyle13);
            titleText.FontStyle = GetFontStyle(Fonts.TextStyle13);
            titleText.HorizontalAlignment = HorizontalAlignment.Center;
            titleText.VerticalAlignment = VerticalAlignment.Center;
            titleText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            titleText.Margin = new Thickness(0d, 0d, 0d, 2d);
            titleText.Text = title;
            panel.Children.Add(titleText);
            // Stretch.Uniform keeps the title text's proportions while fitting it into the title
            // row.
            box.Stretch = Stretch.Uniform;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.Child = panel;
            cellGrid.Children.Add(box);
            panel = new StackPanel();
            box = new Viewbox();
            Grid.SetRow(box, 1);
            Grid.SetColumn(box, 0);
            box.Stretch = Stretch.Fill;
            LeoChart chart = new LeoChart();
            chart.SetDesignWidth(width * WidthScale);
            // The chart's design height leaves out the title row. With height 200 and
            // SmallFontSize2 12, it is (200 - 17) × HeightScale.
            chart.SetDesignHeight((height - (SmallFontSize2 + 5)) * HeightScale);
            chart.SetLayoutHeight(height * HeightScale);
            chart.SetOriginX(0d);
            chart.SetOriginY(0d);
            chart.UseAltTheme = true;
            chart.SetColorScheme(ColorSchemeName);
            chart.SetChartTitle(FontSchemeName);
            chart.SetVarshPhal(varshPhal);
            chart.SetChartIndex(Padding);
            chart.SetPackageType(DallaRa.GlobalFunction.gPackageType);
            chart.SetLanguage(ChartType);
            chart.SetTransitFlag(TransitFlag);
            // StartYear is passed as the varsh year here. RenderHouseCell does not pass it.
            chart.SetVarshYear(StartYear);
            chart.DrawKpChart(chartNo);
            panel.Children.Add(chart);
            panel.VerticalAlignment = VerticalAlignment.Stretch;
            // ThemeColor32 fills the panel behind the chart, so the chart area is coloured even
            // where the chart draws nothing.
            panel.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
            box.Child = panel;
            cellGrid.Children.Add(box);
            frame.Children.Add(cellGrid);
            Page.Children.Add(frame);
        }

        /// <summary>
        /// Same cell layout as RenderSignCell, with four differences. It switches the KP number and
        /// ayanamsa itself and restores the ayanamsa at the end. It passes layout to the chart. It
        /// shows planets per GlobalState.ShowChartDegrees. It does not pass a varsh year.
        /// </summary>
        private void RenderHouseCell(byte chartNo, byte layout, double left, double right, double top, double bottom, double width, double height)
        {
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            double leftPos = left;
            double rightPos = right;
            double bottomPos = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(leftPos);
            double marginTop = ScaleVertical(top);
            double scale = ScaleX;
            if (ScaleY > ScaleX)
            {
                scale = ScaleY;
            }

            // The lowest band starts at 0.8 rather than 0.5. Anything below 0.8 becomes 0.8, and
            // strictly between 0.8 and 1.3 becomes 1.2. Exactly 0.8 and exactly 1.3 are left
            // unchanged, as are values from 1.6 to 2.8.
            if (scale < 0.8)
            {
                scale = 0.8;
            }
            else if (scale > 0.8 && scale < 1.3)
            {
                scale = 1.2;
            }
            else if (scale > 1.3 && scale < 1.6)
            {
                scale = 1.6;
            }
            else if (scale > 2.8)
            {
                scale = 2.8;
            }

            SmallFontSize2 = (int)(BaseSize * scale);
            string title = GetChartLabel(chartNo);
            Grid cellGrid = new Grid();
            RowDefinition titleRow = new RowDefinition();
            titleRow.Height = new GridLength(SmallFontSize2 + 5);
            cellGrid.RowDefinitions.Add(titleRow);
            cellGrid.RowDefinitions.Add(new RowDefinition());
            cellGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock titleText;
            StackPanel panel = new StackPanel();
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            frame.Margin = new Thickness(marginLeft, marginTop, rightPos, bottomPos);
            frame.Width = width * WidthScale;
            frame.Height = height * HeightScale;
            frame.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(cellGrid, 0);
            Grid.SetColumn(cellGrid, 0);
            Viewbox box = new Viewbox();
            panel = new StackPanel();
            titleText = new TextBlock();
            titleText.FontSize = SmallFontSize2;
            titleText.FontFamily = Fonts.TextFamily13;
            titleText.FontWeight = GetFontWeight(Fonts.TextStyle13);
            titleText.FontStyle = GetFontStyle(Fonts.TextStyle13);
            titleText.HorizontalAlignment = HorizontalAlignment.Center;
            titleText.VerticalAlignment = VerticalAlignment.Center;
            titleText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            titleText.Margin = new Thickness(0d, 0d, 0d, 2d);
            titleText.Text = title;
            panel.Children.Add(titleText);
            box.Stretch = Stretch.Uniform;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.Child = panel;
            cellGrid.Children.Add(box);
            panel = new StackPanel();
            box = new Viewbox();
            Grid.SetRow(box, 1);
            Grid.SetColumn(box, 0);
            box.Stretch = Stretch.Fill;
            LeoChart chart = new LeoChart();
            chart.SetDesignWidth(width * WidthScale);
            chart.SetDesignHeight((height - (SmallFontSize2 + 5)) * HeightScale);
            chart.SetLayoutHeight(height * HeightScale);
            chart.SetOriginX(0d);
            chart.SetOriginY(0d);
            chart.UseAltTheme = true;
            // Planet display follows the global ShowChartDegrees setting at the moment of drawing,
            // not a parameter.
            chart.ShowPlanets = GlobalState.ShowChartDegrees;
            chart.SetColorScheme(ColorSchemeName);
            chart.SetChartTitle(FontSchemeName);
            chart.SetVarshPhal(varshPhal);
            chart.SetChartIndex(Padding);
            chart.SetPackageType(DallaRa.GlobalFunction.gPackageType);
            chart.SetLanguage(ChartType);
            chart.SetChartLayout(layout);
            chart.SetTransitFlag(TransitFlag);
            chart.DrawKpChart(chartNo);
            panel.Children.Add(chart);
            panel.VerticalAlignment = VerticalAlignment.Stretch;
            panel.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
            box.Child = panel;
            cellGrid.Children.Add(box);
            frame.Children.Add(cellGrid);
            Page.Children.Add(frame);
            // This pairs with SwitchToPrintingAyanamsa at the start, so the ayanamsa is back to
            // its previous setting after the cell is added to Page.
            RestoreAyanamsa();
        }

        private void RenderKpHeader(double left, double right, double top, double bottom, double width, double height)
        {
            // The resource text is expanded into segments, and only the first segment becomes the
            // stretched header.
            string header = LanguageResources.GetString("PrnKPHeader");
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(header, ref LanguageResources)[0], left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Builds an eight-column table with a title row, a header row and one row for each of
        /// planets 1 to 12. It reads degrees, signs and sign lords from a House_KP calculation, and
        /// retrograde and lord indices from DallaRa.GlobalFunction.ActiveSet. ActiveSet must
        /// therefore hold the chart to print before this is called.
        /// </summary>
        private void RenderPlanetTable(double left, double right, double top, double bottom, double width, double height)
        {
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            double leftPos = left;
            double rightPos = right;
            double bottomPos = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(leftPos);
            double marginTop = ScaleVertical(top);
            // Unlike the chart cells, this uses the smaller of ScaleX and ScaleY and applies no
            // snapping bands.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // Each font size is (base + Padding) × scale, truncated. For example, a base of 10,
            // Padding 2 and scale 0.75 give 9.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            CalculationHelpers formatter = new CalculationHelpers();
            Grid table = new Grid();
            string text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKPlanetDegree"), ref LanguageResources))[0];
            // HeaderTexts is overwritten on each call. The header loop reads its first eight
            // segments, so the tPlanetSub expansion must yield at least eight.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetSub"), ref LanguageResources);
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            // Column widths scale only with ScaleX. The degree column is twice as wide as the others
            // because it holds the formatted degree string.
            column.Width = new GridLength(30d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(20d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(30d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(30d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(30d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(30d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(30d * ScaleX);
            table.ColumnDefinitions.Add(column);
            TextBlock cell;
            // row starts at -1 and is incremented after each RowDefinitions.Add, so it always
            // holds the index of the newest row. After the planet loop it is 13.
            int row = -1;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox box = new Viewbox();
            frame.Margin = new Thickness(marginLeft, marginTop, rightPos, bottomPos);
            frame.Width = width * WidthScale;
            frame.Height = height * HeightScale;
            // The frame stretches, but the viewbox inside is left-aligned and Uniform. A table
            // narrower than the frame therefore keeps its proportions and sits at the left.
            frame.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.HorizontalAlignment = HorizontalAlignment.Left;
            box.Stretch = Stretch.Uniform;
            double[] degrees = null;
            byte[] signLords = null, signs = null;
            DallaRa.House_KP kp = new DallaRa.House_KP();
            // The out arrays are indexed by planet number 1 to 12 below, so each must have at
            // least 13 entries. Only degrees, signs and sign lords come from here. The other lord
            // columns come from ActiveSet.
            kp.CallPlanetsSubCalc(out degrees, out signs, out signLords);
            cell = new TextBlock();
            cell.FontSize = TitleFontSize2;
            cell.FontFamily = Fonts.TextFamily06;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(cell, 0);
            Grid.SetColumn(cell, 0);
            // Row 0 holds a single title cell spanning all eight columns.
            Grid.SetColumnSpan(cell, 8);
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cell.Text = text;
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            for (int col = 0; col < 8; col++)
            {
                cell = new TextBlock();
                cell.FontSize = HeaderFontSize;
                cell.FontFamily = Fonts.TextFamily08;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, col);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.Text = HeaderTexts[col];
                table.Children.Add(cell);
            }

            // Planet numbers 1 to 12 give table rows 2 to 13. Each index is used both for the name
            // lookup and for every per-planet array.
            for (int planet = 1; planet <= 12; planet++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                cell = new TextBlock();
                cell.FontSize = LabelFontSize;
                cell.FontFamily = Fonts.TextFamily03;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                // The name column uses the label font and ThemeColor05. The value columns that
                // follow use ThemeColor10.
                cell.Text = PlanetNames2[planet];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The retrograde value for the planet is used directly as an index into
                // RetroNames.
                cell.Text = RetroNames[DallaRa.GlobalFunction.ActiveSet.Retro[planet]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = SignNames[signs[planet]];
                table.Children.Add(cell);
                // text is reused for the formatted degree. The title string it held was already
                // put into its cell, so overwriting it here is harmless.
                formatter.FormatHourMinuteSecondRound(degrees[planet], out text);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The degree cell uses TextFamily25 with the TextStyle05 weight and style, so only
                // its font family differs from the neighbouring value cells.
                cell.Text = text;
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Columns 4 to 7 all show planet names. Each lord index is looked up in
                // PlanetNames2, the same list used for the row labels.
                cell.Text = PlanetNames2[signLords[planet]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 5);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = PlanetNames2[DallaRa.GlobalFunction.ActiveSet.NakshatraLord[planet]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 6);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = PlanetNames2[DallaRa.GlobalFunction.ActiveSet.SubLord[planet]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 7);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0d, 0d, 0d);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = PlanetNames2[DallaRa.GlobalFunction.ActiveSet.SubSubLord[planet]];
                table.Children.Add(cell);
            }

            // With BordersEnabled set, the table is wrapped in a rounded border, and vertical and horizontal
            // rule lines are added over the header and planet rows. Without it, the plain table
            // goes into the viewbox.
            if (BordersEnabled)
            {
                Border border = new Border();
                border.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
                int lastColumn = 7;
                // AddVerticalRules receives the first row 1, row + 1 (14 after the loop) and the
                // last column index 7.
                AddVerticalRules(ref table, 1, row + 1, lastColumn);
                // A new int array starts zeroed, so ruleRows holds {0, 1}. These are the title and
                // header rows, passed with the count 2 to AddRowRules.
                int[] ruleRows = new int[2];
                ruleRows[1] = 1;
                AddRowRules(ref table, ruleRows, lastColumn + 1, 2);
                // AddRangeRowRules receives 2 and row, the first and last planet-row indices.
                AddRangeRowRules(ref table, 2, lastColumn + 1, row);
                border.Child = table;
                box.Child = border;
            }
            else
            {
                box.Child = table;
            }

            // The frame's only child is the viewbox, holding either the bordered or the plain
            // table, and it is added to Page before the ayanamsa is restored.
            frame.Children.Add(box);
            Page.Children.Add(frame);
            RestoreAyanamsa();
        }
    }
}
