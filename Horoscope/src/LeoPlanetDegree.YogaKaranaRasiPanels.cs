/*
 * Rebuilds the shared ChartGrid as one of four tables: yoga, karana, rasi or sun rasi. Each
 * builder clears the grid, loads header labels from a resource string into HeaderLabels, sets
 * TextFontSize from SignIndex, fills ten data rows from DayTable, PlanetDegrees and name arrays
 * held by the class, and ends by adding separator lines through helper methods. The yoga, karana
 * and rasi builders share one five-column layout and differ only in the resource key and the array
 * that names column 3. The sun rasi builder uses four columns, reorders its headers and shows
 * PlanetNames beside each degree. Whichever builder runs last owns the grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Text;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Method to create the user control for Yoga
        /// </summary>
        private void BuildYogaPanel()
        {
            //Clear the main grid and its content
            ChartGrid.Children.Clear();
            // Row and column definitions are cleared together with the children so every call
            // starts from an empty grid; without this, each rebuild would append eleven more rows
            // after the old ones, and because rowCounter restarts at -1 the new cells would land
            // in the old rows 0 to 10 while the appended rows stayed empty.
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            //Define the columns
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Five definitions in all, indexed 0 to 4 to match the SetColumn calls below; a new
            // ColumnDefinition defaults to a star width of 1, so the columns split the grid width
            // equally.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // Holds the longitude text of the current row; both branches of the zero check assign
            // it before it is read.
            String stringValue;
            TextBlock textBlock;

            // Starts one below the first index because it is incremented straight after each
            // RowDefinitions.Add, so it always equals the index of the row just added: 0 for the
            // header, 1 to 10 for the data rows, and 10 when the loop ends.
            int rowCounter = -1;

            //Get the relevant information from resource file
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangYoga"), ref resources);

            //Add a row
            ChartGrid.RowDefinitions.Add(new RowDefinition());

            rowCounter++;

            //Add the column headers
            for (byte i = 0; i < HeaderLabels.Length; i++)
            {
                // One header cell per label, label i going to column i, so the segments of the
                // resource string fill the columns left to right; headers use TextSize22,
                // TextFamily22 and ThemeColor03, while data cells use ThemeColor10.
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                // A new brush is built for each cell from the current theme colour, so the colour
                // in effect at build time stays on the cell until the next rebuild.
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, i);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                // Only left and right padding is set; vertical placement comes from centring
                // within the row.
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = HeaderLabels[i];
                ChartGrid.Children.Add(textBlock);
            }

            //Set the font size for the content
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize23;
            else
                TextFontSize = (int)(fontSettings.TextSize23 - 3);

            //Iterate for each row
            for (byte i = 0; i < 10; i++)
            {
                //Add a row
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                // The loop always builds exactly ten data rows, so DayTable and PlanetDegrees must
                // each have at least ten entries or indexing throws, whatever the header count.
                rowCounter++;

                //Add the first number
                textBlock = new TextBlock();
                // TextFontSize was set just before the loop: the full TextSize23 when SignIndex is
                // 0 or 11, otherwise three less, with any fraction dropped by the int cast; for
                // example a TextSize23 of 20 gives 20 or 17. Only the numeric columns 0, 2 and 4
                // use it.
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // D2 pads to two digits, so 7 shows as "07". The "D" format only accepts integer
                // types, so DayTable[i][0] must hold an integer.
                textBlock.Text = String.Format("{0:D2}", DayTable[i][0]);
                ChartGrid.Children.Add(textBlock);

                //Add sign name
                textBlock = new TextBlock();
                // Name columns keep the full TextSize23 and TextFamily23 whatever SignIndex is, so
                // only the numbers shrink.
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // DayTable[i][1] is used directly as an index into SignNames2. It must lie within that
                // array's bounds, or building the panel throws.
                textBlock.Text = SignNames2[DayTable[i][1]];
                ChartGrid.Children.Add(textBlock);

                //Add the second number
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // Same two-digit padding as column 0, applied to DayTable[i][2].
                textBlock.Text = String.Format("{0:D2}", DayTable[i][2]);
                ChartGrid.Children.Add(textBlock);

                //Add yoga name
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // DayTable[i][3] must be a valid index into YogaNames.
                textBlock.Text = YogaNames[DayTable[i][3]];
                ChartGrid.Children.Add(textBlock);

                //Convert and add Longitude
                if (PlanetDegrees[i] == 0)
                    stringValue = "--";
                else
                    degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[i], out stringValue);

                // Above, an exact zero in PlanetDegrees[i] is shown as "--" instead of being
                // formatted; any other value is turned into text by
                // degreeFormatter.FormatDegreeMinuteSecond, which hands it back through the out
                // parameter.
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 4);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = stringValue;
                ChartGrid.Children.Add(textBlock);
            }

            //Add the separator lines
            int gridSpan = 4;

            // gridSpan is one less than the five columns; the vertical separators receive start
            // row 0 and a row count of rowCounter + 1, which is 11 after the loop: the header plus
            // ten data rows.
            AddVerticalSeparators(ref ChartGrid, 0, rowCounter + 1, gridSpan);

            // The row array { 0 } targets the header row alone, and gridSpan + 1 passes the full
            // column count of 5.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, gridSpan + 1, 1);
            // The remaining horizontal separators are given the first data row, 1, and the last
            // row index held in rowCounter, 10, after the header line added above.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, gridSpan + 1, rowCounter);
        }

        /// <summary>
        /// Method to createthe user control for Karana
        /// </summary>
        private void BuildKaranaPanel()
        {
            //Clear the main grid and its content
            ChartGrid.Children.Clear();
            // Follows the same clear, header, ten-row and separator sequence as BuildYogaPanel;
            // the visible differences are the resource key tPanchangKaran and the aizx lookup for
            // column 3.
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            //Define the columns
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            String stringValue;
            TextBlock textBlock;

            int rowCounter = -1;

            //Get the relevant information from resource file
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangKaran"), ref resources);

            //Add a row
            ChartGrid.RowDefinitions.Add(new RowDefinition());

            // rowCounter is 0 here, the header row; after the ten-row loop it will be 10.
            rowCounter++;

            //Add the column headers
            for (byte i = 0; i < HeaderLabels.Length; i++)
            {
                // Header cells go to the column matching their label index, so the order of the
                // segments from tPanchangKaran sets the column order.
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, i);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = HeaderLabels[i];
                ChartGrid.Children.Add(textBlock);
            }

            //Set the font size for the content
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize23;
            else
                TextFontSize = (int)(fontSettings.TextSize23 - 3);

            //Iterate for each row
            for (byte i = 0; i < 10; i++)
            {
                //Add a row
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                // Ten rows are built whatever DayTable or PlanetDegrees hold, so both need at
                // least ten entries.
                rowCounter++;

                //Add the first number
                textBlock = new TextBlock();
                // TextFontSize depends on SignIndex exactly as in the yoga panel: three below
                // TextSize23 unless SignIndex is 0 or 11.
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // Same two-digit padding as the yoga panel, so 3 shows as "03".
                textBlock.Text = String.Format("{0:D2}", DayTable[i][0]);
                ChartGrid.Children.Add(textBlock);

                //Add sign name
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                // DayTable[i][1] must be a valid index into SignNames2.
                textBlock.Text = SignNames2[DayTable[i][1]];

                ChartGrid.Children.Add(textBlock);

                //Add the second number
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // Column 2 pads DayTable[i][2] the same way, and likewise needs an integer value.
                textBlock.Text = String.Format("{0:D2}", DayTable[i][2]);
                ChartGrid.Children.Add(textBlock);

                //Add karana name
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // The karana name comes from aizx, indexed by DayTable[i][3], which must be in range.
                textBlock.Text = aizx[DayTable[i][3]];
                ChartGrid.Children.Add(textBlock);

                //Convert and add Longitude
                if (PlanetDegrees[i] == 0)
                    stringValue = "--";
                else
                    degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[i], out stringValue);

                // As in the other panels, an exact zero longitude appears as "--" and any other
                // value is formatted before this cell is built.
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 4);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = stringValue;
                ChartGrid.Children.Add(textBlock);
            }

            //Add the separator lines
            int gridSpan = 4;

            // Same separator values as the yoga panel: start row 0, row count 11, gridSpan 4.
            AddVerticalSeparators(ref ChartGrid, 0, rowCounter + 1, gridSpan);

            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, gridSpan + 1, 1);
            // Header line at row 0 above, then the data-row lines given row 1 and rowCounter, 10,
            // with the full width of 5 columns.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, gridSpan + 1, rowCounter);
        }

        /// <summary>
        /// Method to create the user control for Rasi
        /// </summary>
        private void BuildRasiPanel()
        {
            //Clear the main grid and its content
            ChartGrid.Children.Clear();
            // Same rebuild as the yoga and karana panels, using the tPanchangRasi headers and
            // RasiNames for column 3.
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            //Define the columns
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            String stringValue;
            TextBlock textBlock;

            int rowCounter = -1;

            //Get the relevant information from resource file
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangRasi"), ref resources);

            //Add a row
            ChartGrid.RowDefinitions.Add(new RowDefinition());

            // Header row index 0; each data row below raises it by one.
            rowCounter++;

            //Add the column headers
            for (byte i = 0; i < HeaderLabels.Length; i++)
            {
                // As in the other panels, label i goes to column i, so the tPanchangRasi segments
                // fill columns left to right.
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, i);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = HeaderLabels[i];
                ChartGrid.Children.Add(textBlock);
            }

            //Set the font size for the content
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize23;
            else
                TextFontSize = (int)(fontSettings.TextSize23 - 3);

            //Iterate for each row
            for (byte i = 0; i < 10; i++)
            {
                //Add a row
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                // Exactly ten rows, 1 to 10, so DayTable and PlanetDegrees need ten entries each.
                rowCounter++;

                //Add the first number
                textBlock = new TextBlock();
                // TextFontSize, chosen from SignIndex just before the loop, applies only to the
                // numeric columns.
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // Two-digit padding, so a value of 5 shows as "05"; the value must be an integer
                // for the D format.
                textBlock.Text = String.Format("{0:D2}", DayTable[i][0]);
                ChartGrid.Children.Add(textBlock);

                //Add sign name
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // DayTable[i][1] indexes SignNames2 and must be in range.
                textBlock.Text = SignNames2[DayTable[i][1]];
                ChartGrid.Children.Add(textBlock);

                //Add the second number
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = String.Format("{0:D2}", DayTable[i][2]);
                ChartGrid.Children.Add(textBlock);

                //Add rasi name
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // The rasi name is looked up from RasiNames by DayTable[i][3], which must be in range.
                textBlock.Text = RasiNames[DayTable[i][3]];
                ChartGrid.Children.Add(textBlock);

                //Convert and add Longitude
                if (PlanetDegrees[i] == 0)
                    stringValue = "--";
                else
                    degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[i], out stringValue);

                // Above, a zero longitude is shown as "--" and any other value goes through the
                // degree formatter.
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 4);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = stringValue;
                ChartGrid.Children.Add(textBlock);
            }

            //Add the separator lines
            int gridSpan = 4;

            // rowCounter + 1 is 11, the header plus ten data rows, and gridSpan is 4, one less
            // than the column count.
            AddVerticalSeparators(ref ChartGrid, 0, rowCounter + 1, gridSpan);

            // The header line alone at row 0, across gridSpan + 1 = 5 columns.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, gridSpan + 1, 1);
            // Data-row lines are given row 1 and rowCounter, 10.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, gridSpan + 1, rowCounter);
        }

        /// <summary>
        /// Method to create the user control for Sun Rasi
        /// </summary>
        private void BuildSunRasiPanel()
        {
            //Clear the main grid and its content
            ChartGrid.Children.Clear();
            // Unlike the other three panels this one builds four columns, places its headers in a
            // fixed non-sequential order and formats every longitude, zero included.
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            //Define the columns
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Four columns only, indexed 0 to 3 and each of equal star width; the data cells below
            // use exactly these indices.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // Set by the formatter in every row, since no zero check comes before it here.
            String stringValue;
            TextBlock textBlock;

            // Starts at -1 and is incremented after each added row, so it is 0 for the header and
            // 1 to 10 for the planet rows.
            int rowCounter = -1;

            //Get the relevant information from resource file
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRasi"), ref resources);

            //Add a row
            ChartGrid.RowDefinitions.Add(new RowDefinition());

            // Headers are written one by one rather than in a loop because their column order
            // differs from the order of the resource segments.
            rowCounter++;

            //Add Sun Rasi and Sun's longitude in Rasi
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowCounter);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // Column 0 takes HeaderLabels[2], column 1 HeaderLabels[3], column 2 HeaderLabels[0]
            // and column 3 HeaderLabels[1]; reading index 3 means tPanchangSunRasi must expand to
            // at least four segments, or this throws.
            textBlock.Text = HeaderLabels[2];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowCounter);
            Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = HeaderLabels[3];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowCounter);
            Grid.SetColumn(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // The first resource segment lands in the third column, over the DayTable[i][0]
            // values.
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowCounter);
            Grid.SetColumn(textBlock, 3);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            // The second segment heads column 3, over the aizh names.
            textBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textBlock);

            //Set the font size for the content

            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize23;
            else
                TextFontSize = (int)(fontSettings.TextSize23 - 3);

            //Iterate for each planet
            for (byte i = 0; i < 10; i++)
            {
                //Add a row
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                // rowCounter runs 1 to 10 across the ten planet rows, so PlanetNames, DayTable and
                // PlanetDegrees each need ten entries.
                rowCounter++;

                #region Add Sun's longitude in Rasi
                // Cells are added in column order 2, 3, 0, 1; Grid positions children by their
                // attached row and column, not by their place in Children, so the table still
                // reads left to right.
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // Plain ToString adds no padding, so 7 shows as "7" here rather than the "07" of
                // the other panels, and it works for any element type.
                textBlock.Text = DayTable[i][0].ToString();
                ChartGrid.Children.Add(textBlock);

                #region Add Sun Rasi name
                // The name cell uses the full TextSize23, unaffected by SignIndex.
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // DayTable[i][1] indexes aizh here, not SignNames2, and must be in range.
                textBlock.Text = aizh[DayTable[i][1]];
                ChartGrid.Children.Add(textBlock);
                #endregion

                #region Add planet longitude

                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                // The planet name goes in column 0 and uses the reduced numeric font size, TextFontSize,
                // rather than TextSize23.
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // PlanetNames is indexed by the loop counter, so row i pairs PlanetNames[i] with
                // DayTable[i] and PlanetDegrees[i].
                textBlock.Text = PlanetNames[i];
                ChartGrid.Children.Add(textBlock);

                // Every value, zero included, is formatted here; there is no "--" substitution as
                // in the other three panels.
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[i], out stringValue);

                // The formatted degree goes in column 1, beside the planet name in column 0.
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowCounter);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = stringValue;
                ChartGrid.Children.Add(textBlock);
                #endregion
                #endregion
            }

            //Add the separator lines
            int gridSpan = 3;

            // gridSpan is 3, again one less than the column count; the vertical separators receive
            // start row 0 and 11 rows.
            AddVerticalSeparators(ref ChartGrid, 0, rowCounter + 1, gridSpan);

            // gridSpan + 1 passes 4, the full column count here, for the header line at row 0.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, gridSpan + 1, 1);
            // Data-row lines are given row 1 and rowCounter, 10, as in the other panels.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, gridSpan + 1, rowCounter);
        }
    }
}
