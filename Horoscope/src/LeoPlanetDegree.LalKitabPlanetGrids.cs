/*
 * Rebuilds the shared ChartGrid as one of three views: a compatibility bar graph, a ten-row table
 * of planet degrees, or a nine-row table of planet position flags. Each builder first clears
 * ChartGrid's children, rows and columns, then adds its own content, so each call replaces
 * whatever the previous one drew. The graph takes its data from Calculator through fields that
 * persist between calls. The two tables read DallaRa.GlobalFunction.ActiveSet and the class's
 * lookup arrays, add a header row, then one row per planet, and draw separators only after the
 * last row exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Shows the compatibility bar graph in ChartGrid. Only an FirstTabNo value of 0 is handled, so
        /// any other value leaves the grid as it was.
        /// </summary>
        void BuildBarGraph()
        {
            // Calculator is created on first use and kept in the field, so later calls reuse the
            // same instance.
            if (Calculator == null)
            {
                Calculator = new Matrimony();
            }
            // The branch is chosen from the current FirstTabNo field, so that field must be set
            // before this method is called.
            switch (FirstTabNo)
            {
                case 0:
                    // The ashtakoot values are recalculated only when both languageChange and
                    // DisplayMode are 0. In any other case the fields filled by an earlier call
                    // are used again, so a first call with either flag nonzero draws whatever
                    // those fields already hold.
                    if (languageChange == 0 && DisplayMode == 0)
                    {
                        Calculator.CallAshtakootChartCalc(out AshtakootValues, out AshtakootWeights, out AshtakootLabels, out AshtakootNames, out MatchingMarksText);
                    }
                    // Horoscope Ashatkoot Graph
                    if (barGraph == null)
                    {
                        // The bar graph control is created once and then reused. Each call resets
                        // all of its settings below, so nothing from a previous render carries
                        // over.
                        barGraph = new LeoBarGraph();
                    }
                    // Every setter is assigned before AshtkootGraph is called at the end of this
                    // block. A setting moved after that call would not affect the render it
                    // starts.
                    barGraph.SetLocalPackage = 2;
                    barGraph.SetLocalLanguage = SignIndex;
                    barGraph.SetLanguageChange = languageChange;
                    barGraph.SetGraphCategory = 2;
                    barGraph.SetAstroGraphType = 6;
                    barGraph.SetLineBarGraphType = 1;
                    // Of the five values returned by CallAshtakootChartCalc, only the names array
                    // and the parsed marks are passed to the graph.
                    barGraph.AshatkootArray = AshtakootNames;
                    barGraph.MatchingMarks = Convert.ToDouble(MatchingMarksText);
                    barGraph.AshtkootGraph();
                    // Rows and columns are cleared as well as children. That way the graph, which
                    // gets no Grid.Row or Grid.Column, fills the single default cell instead of
                    // landing in the first cell of a leftover table.
                    ChartGrid.Children.Clear();
                    ChartGrid.RowDefinitions.Clear();
                    ChartGrid.ColumnDefinitions.Clear();
                    ChartGrid.Children.Add(barGraph);

                    break;

            } // end of switch statement
        }

        /// <summary>
        /// Builds a five-column table with a header row and ten planet rows, indexes 0 through 9.
        /// The columns hold the name, an aizk entry picked by ActiveSet.Retro, an aizh entry picked
        /// by RasiIndexes, a formatted degree and a NakshatraNames entry.
        /// </summary>
        void BuildPlanetDegreeGrid()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox1 = new Viewbox();
            viewbox1.Stretch = Stretch.Uniform;

            // A ColumnDefinition with no width set defaults to one star, so the five columns share
            // the width equally.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock mydgtxt;
            // rowindex starts at -1 and is incremented right after each RowDefinition is added, so
            // it always holds the index of the newest row: 0 for the header, up to 10 after the
            // loop.
            int rowindex = -1;

            // HeaderLabels is reloaded from the "tLKPlanetDegree" resource on every call. It must
            // expand to at least four segments, because indexes 0 through 3 are read below.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tLKPlanetDegree"),ref resources);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowindex++;

            mydgtxt = new TextBlock();
            mydgtxt.FontSize = fontSettings.TextSize22;
            mydgtxt.FontFamily = fontSettings.TextFamily22;
            mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(mydgtxt, rowindex);
            Grid.SetColumn(mydgtxt, 0);
            mydgtxt.HorizontalAlignment = HorizontalAlignment.Left;
            mydgtxt.VerticalAlignment = VerticalAlignment.Center;
            mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // The four header labels go into columns 0, 2, 3 and 4. Column 1 has no header text,
            // so HeaderLabels[1] sits above the third column.
            mydgtxt.Text = HeaderLabels[0];
            ChartGrid.Children.Add(mydgtxt);

            mydgtxt = new TextBlock();
            mydgtxt.FontSize = fontSettings.TextSize22;
            mydgtxt.FontFamily = fontSettings.TextFamily22;
            mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(mydgtxt, rowindex);
            Grid.SetColumn(mydgtxt, 2);
            mydgtxt.HorizontalAlignment = HorizontalAlignment.Left;
            mydgtxt.VerticalAlignment = VerticalAlignment.Center;
            mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            mydgtxt.Text = HeaderLabels[1];
            ChartGrid.Children.Add(mydgtxt);
            
            mydgtxt = new TextBlock();
            mydgtxt.FontSize = fontSettings.TextSize22;
            mydgtxt.FontFamily = fontSettings.TextFamily22;
            mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(mydgtxt, rowindex);
            Grid.SetColumn(mydgtxt, 3);
            mydgtxt.HorizontalAlignment = HorizontalAlignment.Left;
            mydgtxt.VerticalAlignment = VerticalAlignment.Center;
            mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            mydgtxt.Text = HeaderLabels[2];
            ChartGrid.Children.Add(mydgtxt);

            mydgtxt = new TextBlock();
            mydgtxt.FontSize = fontSettings.TextSize22;
            mydgtxt.FontFamily = fontSettings.TextFamily22;
            mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(mydgtxt, rowindex);
            Grid.SetColumn(mydgtxt, 4);
            // Only this header cell is centered. The other header cells in this table are
            // left-aligned.
            mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
            mydgtxt.VerticalAlignment = VerticalAlignment.Center;
            mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            mydgtxt.Text = HeaderLabels[3];
            ChartGrid.Children.Add(mydgtxt);
            // TextFontSize is the full TextSize23 when SignIndex is 0 or 11, and 3 smaller
            // otherwise; for example, 20 becomes 17. The cast truncates any fraction. Only the
            // degree column below uses this size.
            if ((SignIndex == 0) || (SignIndex == 11)) { TextFontSize = (int)fontSettings.TextSize23; }
            else { TextFontSize = (int)(fontSettings.TextSize23-3); }
            // The bound 9 is inclusive, giving ten rows. planetNames, Retro, RasiIndexes,
            // PlanetDegree and ajel must each have at least ten entries.
            for (int i = 0; i <= 9; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowindex++;

                mydgtxt = new TextBlock();
                mydgtxt.FontSize = fontSettings.TextSize23;
                mydgtxt.FontFamily = fontSettings.TextFamily23;
                mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(mydgtxt, rowindex);
                Grid.SetColumn(mydgtxt, 0);
                mydgtxt.HorizontalAlignment = HorizontalAlignment.Left;
                mydgtxt.VerticalAlignment = VerticalAlignment.Center;
                mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                mydgtxt.Text = planetNames[i];
                ChartGrid.Children.Add(mydgtxt);

                mydgtxt = new TextBlock();
                mydgtxt.FontSize = fontSettings.TextSize23;
                mydgtxt.FontFamily = fontSettings.TextFamily23;
                mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(mydgtxt, rowindex);
                Grid.SetColumn(mydgtxt, 1);
                mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
                mydgtxt.VerticalAlignment = VerticalAlignment.Center;
                mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // The value in Retro[i] is used directly as an index into aizk, so it must lie
                // within aizk's bounds.
                mydgtxt.Text = aizk[DallaRa.GlobalFunction.ActiveSet.Retro[i]];
                ChartGrid.Children.Add(mydgtxt);

                mydgtxt = new TextBlock();
                mydgtxt.FontSize = fontSettings.TextSize23;
                mydgtxt.FontFamily = fontSettings.TextFamily23;
                mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(mydgtxt, rowindex);
                Grid.SetColumn(mydgtxt, 2);
                mydgtxt.HorizontalAlignment = HorizontalAlignment.Left;
                mydgtxt.VerticalAlignment = VerticalAlignment.Center;
                mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // RasiIndexes holds 1-based values. A 0 would index -1 and throw
                // IndexOutOfRangeException.
                mydgtxt.Text = aizh[RasiIndexes[i] - 1];
                ChartGrid.Children.Add(mydgtxt);

                // The formatter receives FloorRemainder of PlanetDegree[i] with 30, not the raw
                // stored value.
                var localDouble = CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[i], 30);
                string localDegreeText;
                // The formatted text comes back through the out parameter and is shown as-is in
                // column 3.
                degreeFormatter.FormatHourMinuteSecondRound(localDouble, out localDegreeText);

                mydgtxt = new TextBlock();
                // This cell uses TextFontSize and TextFamily25. It is the only cell in the table
                // that uses them.
                mydgtxt.FontSize = TextFontSize;
                mydgtxt.FontFamily = fontSettings.TextFamily25;
                mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(mydgtxt, rowindex);
                Grid.SetColumn(mydgtxt, 3);
                mydgtxt.HorizontalAlignment = HorizontalAlignment.Left;
                mydgtxt.VerticalAlignment = VerticalAlignment.Center;
                mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                mydgtxt.Text = localDegreeText;
                ChartGrid.Children.Add(mydgtxt);

                mydgtxt = new TextBlock();
                mydgtxt.FontSize = fontSettings.TextSize23;
                mydgtxt.FontFamily = fontSettings.TextFamily23;
                mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(mydgtxt, rowindex);
                Grid.SetColumn(mydgtxt, 4);
                mydgtxt.HorizontalAlignment = HorizontalAlignment.Left;
                mydgtxt.VerticalAlignment = VerticalAlignment.Center;
                mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // ajel[i] is used as a 0-based index, unlike RasiIndexes above.
                mydgtxt.Text = NakshatraNames[ajel[i]];
                ChartGrid.Children.Add(mydgtxt);

            } // end of for loop

            // Separators are added after the loop so that they can be sized from the final
            // rowindex. Here rowindex + 1 is 11, the header plus ten planet rows. The header row
            // gets a separator call of its own, and rows from 1 through rowindex get another. Both
            // use a thickness one greater than the vertical separators (5 against 4).
            int localborderthickness = 4;
            AddVerticalSeparators(ref ChartGrid, 0, rowindex + 1, localborderthickness);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, localborderthickness + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, localborderthickness + 1, rowindex);
        }

        /// <summary>
        /// Builds a five-column table with a header row and nine planet rows, indexes 1 through 9.
        /// Columns 1 to 3 show ajch[0] where FirstFlags, Flags or ThirdFlags hold 1, and "--"
        /// otherwise. Column 4 shows one of two NekMandaNames entries chosen by FourthFlags.
        /// </summary>
        void BuildPlanetPositionGrid()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox1 = new Viewbox();
            viewbox1.Stretch = Stretch.Uniform;

            // making the table
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock mydgtxt;
            int rowindex = -1;
            string cellText;

            // This table reads five header labels, indexes 0 through 4, so "tLKPlanetPosition"
            // must expand to at least five segments.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tLKPlanetPosition"),ref resources);

            // making the table
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowindex++;

            // NekMandaNames is reloaded from its resource on every call and must expand to at
            // least two segments for column 4.
            NekMandaNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroNekMandaNm"),ref resources);

            mydgtxt = new TextBlock();
            mydgtxt.FontSize = fontSettings.TextSize22;
            mydgtxt.FontFamily = fontSettings.TextFamily22;
            mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(mydgtxt, rowindex);
            Grid.SetColumn(mydgtxt, 0);
            mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
            mydgtxt.VerticalAlignment = VerticalAlignment.Center;
            mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            mydgtxt.Text = HeaderLabels[0];
            ChartGrid.Children.Add(mydgtxt);

            mydgtxt = new TextBlock();
            mydgtxt.FontSize = fontSettings.TextSize22;
            mydgtxt.FontFamily = fontSettings.TextFamily22;
            mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(mydgtxt, rowindex);
            Grid.SetColumn(mydgtxt, 1);
            mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
            mydgtxt.VerticalAlignment = VerticalAlignment.Center;
            mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            mydgtxt.Text = HeaderLabels[1];
            ChartGrid.Children.Add(mydgtxt);

            mydgtxt = new TextBlock();
            mydgtxt.FontSize = fontSettings.TextSize22;
            mydgtxt.FontFamily = fontSettings.TextFamily22;
            mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(mydgtxt, rowindex);
            Grid.SetColumn(mydgtxt, 2);
            mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
            mydgtxt.VerticalAlignment = VerticalAlignment.Center;
            mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            mydgtxt.Text = HeaderLabels[2];
            ChartGrid.Children.Add(mydgtxt);

            mydgtxt = new TextBlock();
            mydgtxt.FontSize = fontSettings.TextSize22;
            mydgtxt.FontFamily = fontSettings.TextFamily22;
            mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(mydgtxt, rowindex);
            Grid.SetColumn(mydgtxt, 3);
            mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
            mydgtxt.VerticalAlignment = VerticalAlignment.Center;
            mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            mydgtxt.Text = HeaderLabels[3];
            ChartGrid.Children.Add(mydgtxt);

            mydgtxt = new TextBlock();
            mydgtxt.FontSize = fontSettings.TextSize22;
            mydgtxt.FontFamily = fontSettings.TextFamily22;
            mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(mydgtxt, rowindex);
            Grid.SetColumn(mydgtxt, 4);
            mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
            mydgtxt.VerticalAlignment = VerticalAlignment.Center;
            mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            mydgtxt.Text = HeaderLabels[4];
            ChartGrid.Children.Add(mydgtxt);

            // This is the placeholder text for columns 1 to 3 whenever the matching flag is not 1.
            string nullstr = "--";

            // The loop starts at 1, so index 0 of planetNames and of the four flag arrays is never
            // read. Each array still needs at least ten entries. The table ends with rowindex at
            // 9.
            for (int i = 1; i <= 9; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowindex++;

                mydgtxt = new TextBlock();
                mydgtxt.FontSize = fontSettings.TextSize23;
                mydgtxt.FontFamily = fontSettings.TextFamily23;
                mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(mydgtxt, rowindex);
                Grid.SetColumn(mydgtxt, 0);
                mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
                mydgtxt.VerticalAlignment = VerticalAlignment.Center;
                mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                mydgtxt.Text = planetNames[i];
                ChartGrid.Children.Add(mydgtxt);

                // The test is for exactly 1. A flag of 0, 2 or any other value shows the
                // placeholder.
                if (FirstFlags[i] == 1)
                {
                    cellText = ajch[0];
                }
                else
                {
                    cellText = nullstr;
                }
                mydgtxt = new TextBlock();
                mydgtxt.FontSize = fontSettings.TextSize23;
                mydgtxt.FontFamily = fontSettings.TextFamily23;
                mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(mydgtxt, rowindex);
                Grid.SetColumn(mydgtxt, 1);
                mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
                mydgtxt.VerticalAlignment = VerticalAlignment.Center;
                mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                mydgtxt.Text = cellText;
                ChartGrid.Children.Add(mydgtxt);

                if (Flags[i] == 1)
                {
                    cellText = ajch[0];
                }
                else
                {
                    cellText = nullstr;
                }
                mydgtxt = new TextBlock();
                mydgtxt.FontSize = fontSettings.TextSize23;
                mydgtxt.FontFamily = fontSettings.TextFamily23;
                mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(mydgtxt, rowindex);
                Grid.SetColumn(mydgtxt, 2);
                mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
                mydgtxt.VerticalAlignment = VerticalAlignment.Center;
                mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                mydgtxt.Text = cellText;
                ChartGrid.Children.Add(mydgtxt);

                if (ThirdFlags[i] == 1)
                {
                    cellText = ajch[0];
                }
                else
                {
                    cellText = nullstr;
                }
                mydgtxt = new TextBlock();
                mydgtxt.FontSize = fontSettings.TextSize23;
                mydgtxt.FontFamily = fontSettings.TextFamily23;
                mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(mydgtxt, rowindex);
                Grid.SetColumn(mydgtxt, 3);
                mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
                mydgtxt.VerticalAlignment = VerticalAlignment.Center;
                mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                mydgtxt.Text = cellText;
                ChartGrid.Children.Add(mydgtxt);

                // Unlike the other flag columns, this one never shows the placeholder. A value of
                // 1 picks NekMandaNames[0], and any other value picks NekMandaNames[1].
                if (FourthFlags[i] == 1)
                {
                    cellText = NekMandaNames[0];
                }
                else
                {
                    cellText = NekMandaNames[1];
                }
                mydgtxt = new TextBlock();
                mydgtxt.FontSize = fontSettings.TextSize23;
                mydgtxt.FontFamily = fontSettings.TextFamily23;
                mydgtxt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(mydgtxt, rowindex);
                Grid.SetColumn(mydgtxt, 4);
                mydgtxt.HorizontalAlignment = HorizontalAlignment.Center;
                mydgtxt.VerticalAlignment = VerticalAlignment.Center;
                mydgtxt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                mydgtxt.Text = cellText;
                ChartGrid.Children.Add(mydgtxt);
            } // end of for loop

            // These are the same separator calls as in the degree table. Here rowindex + 1 is 10,
            // the header plus nine planet rows.
            int localborderthickness = 4;
            AddVerticalSeparators(ref ChartGrid, 0, rowindex + 1, localborderthickness);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, localborderthickness + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, localborderthickness + 1, rowindex);

        }

    }
}
