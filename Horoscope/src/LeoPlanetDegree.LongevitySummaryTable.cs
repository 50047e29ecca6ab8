/*
 * Builds a two-column table in ChartGrid: a header row, then one row per displayed entry of
 * RowLabels, with a label on the left and a value derived from PlanetDegrees on the right. The
 * labels come from three resource strings expanded into arrays. Several values are found by
 * truncating a PlanetDegrees element to int and using it as an index into a fixed table declared
 * in the method or into a resource array. Cells are built from Run inlines so that numbers,
 * brackets and unit words each get their own font, size and theme colour; some value cells are
 * filled instead by AppendDegreeText, AppendYearParts or AppendDegreeParts. After the last row,
 * the separator helpers receive the final row index and count. PlanetDegrees needs at least 25
 * entries, and the label arrays must be long enough to reach RowLabels[24].
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree
    {
        /// <summary>
        /// Rebuilds the whole table on every call. It reads UnitLabels, PlanetDegrees, SignNames2,
        /// RasiNames, SignIndex, fontSettings, marginLeft, marginRight and resources, and it
        /// overwrites HeaderLabels, RowLabels and valueFontSize. Those three members keep the
        /// values from the last build after the method returns. Any index lookup that falls outside
        /// its array throws IndexOutOfRangeException part way through, which leaves ChartGrid
        /// holding only the rows added before the failure.
        /// </summary>
        private void BuildDegreeGrid()
        {
        // Clearing the children and both definition collections first makes a second call replace
        // the table. Without it, new cells would stack over the old ones and each call would add
        // two more columns.
        ChartGrid.Children.Clear();
        ChartGrid.RowDefinitions.Clear(); 
        ChartGrid.ColumnDefinitions.Clear();
        System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
        viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
        // A ColumnDefinition defaults to a width of one star, so the label column (0) and the
        // value column (1) share the available width equally.
        ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
        ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
        System.Windows.Controls.TextBlock textBlock;
        // Starts at -1 because every block adds a RowDefinition and then increments row before
        // using it, so the index passed to Grid.SetRow always equals the row count minus one. The
        // header lands in row 0 and RowLabels[n] in grid row n + 1.
        int row = -1;
        // Only entries 0 and 1 are displayed below, as headings over the label and value columns.
        // They come from UnitLabels[9] and UnitLabels[1], so UnitLabels needs at least ten
        // entries.
        HeaderLabels = new string[]  {
            UnitLabels[9],
            UnitLabels[1],
            null,
        };

        // Header row. Each heading is a single uniformly styled string, so colour and font are set
        // on the TextBlock and plain Text is used instead of runs.
        ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row++;
        textBlock = new System.Windows.Controls.TextBlock();
        // Headings use ThemeColor03 with the size-22 font pair. Row labels use ThemeColor10 with
        // the size-23 pair, and values use ThemeColor05. Every cell creates its own
        // SolidColorBrush instead of sharing one.
        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
        textBlock.FontSize= fontSettings.TextSize22;
        textBlock.FontFamily = fontSettings.TextFamily22;
        System.Windows.Controls.Grid.SetRow(textBlock, row);
        System.Windows.Controls.Grid.SetColumn(textBlock, 0);
        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        // Only horizontal padding is applied, with zero top and bottom, so each row's height
        // follows its content. The same marginLeft and marginRight are used for every cell in the
        // table.
        textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
        textBlock.Text = HeaderLabels[0]; ChartGrid.Children.Add(textBlock);
        // Second heading, for the value column, styled the same as the first heading but placed in
        // column 1.
        textBlock = new System.Windows.Controls.TextBlock();
        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
        textBlock.FontSize= fontSettings.TextSize22;
        textBlock.FontFamily = fontSettings.TextFamily22;
        System.Windows.Controls.Grid.SetRow(textBlock, row);
        System.Windows.Controls.Grid.SetColumn(textBlock, 1);
        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
        textBlock.Text = HeaderLabels[1]; ChartGrid.Children.Add(textBlock);
            // Expanded into an array of labels. From this array only indices 2 to 5 are used, as
            // RowLabels[6] to [9], so the resource must yield at least six entries.
            string[] longevityOptions = GlobalState.ExpandTemplateSegments(resources.GetString("LongevityOptNm"), ref resources); 
            // Supplies RowLabels[0] to [5]. If it yields fewer than six entries, the first copy
            // loop throws.
            string[] otherLongevityOptions = GlobalState.ExpandTemplateSegments(resources.GetString("OthersLongevityOptNm"), ref resources);
            // The length of this array decides how many RowLabels slots follow index 9. Because
            // the rows below read up to RowLabels[24], it must yield at least 15 entries. Any
            // entries beyond 15 are copied into RowLabels but never shown by this method.
            string[] extraLongevityOptions = GlobalState.ExpandTemplateSegments(resources.GetString("OthersLongevityOptNm1"), ref resources);
            // Seven strings, indexed by (int)PlanetDegrees[0] in the first data row. The cast
            // drops any fractional part, so 2.8 reads index 2 ("74"); the value must truncate to
            // 0–6. The chosen string is shown as is, followed by a space and UnitLabels[2].
            string[] signValues = {"50", "84", "74", "64", "84", "60", "100"};
            // Twelve "a#b" strings indexed by (int)PlanetDegrees[1]. The second data row splits
            // the chosen string on '#' and shows each part with its own unit label. For example,
            // index 3 gives "70#5", which displays as 70, UnitLabels[2], " 5", UnitLabels[3].
            string[] rasiValues = {"75#2", "85#6", "85#0", "70#5", "65#0", "84#0", "85#0", "75#2", "85#0", "71#0", "61#0", "61#0"};
            // SignIndex 0 and 11 keep the full size-21 value font, and every other sign uses one
            // that is three units smaller. The int cast drops fractions: a TextSize21 of 18.5
            // gives 18 in the first case and 15.5 → 15 in the second. valueFontSize then sizes the
            // numbers and bracket runs across the table, while unit words stay at TextSize21.
            if (SignIndex == 0 || SignIndex == 11) {
                valueFontSize = (int)fontSettings.TextSize21;
            } else { 
                valueFontSize = (int)(fontSettings.TextSize21 - 3);
            }
             // Ten fixed slots plus one per extra label. The three loops below fill indices 0–5,
             // 6–9 and 10 onward, with no overlap and no gap.
             RowLabels = new string[10 + extraLongevityOptions.Length];
            // Copies positions one to one: RowLabels[0] to [5] are otherLongevityOptions[0] to
            // [5]. Entries past index 5 of that array are not used.
            for (byte i = 0; i<6;i++){
                RowLabels[i] = otherLongevityOptions[i];
            }
            
            // The offset of 4 maps slot j to source j − 4. So j = 6 reads longevityOptions[2] and
            // j = 9 reads longevityOptions[5], and entries 0 and 1 of that array are skipped.
            for (byte j = 6; j<10;j++) { 
                RowLabels[j] =longevityOptions[j-4];    
                    }
            // Shifts the extra labels up by ten places. k = 10 reads extraLongevityOptions[0], so
            // a 15-entry array fills RowLabels[10] to [24].
            for (byte k = 10; k<10+extraLongevityOptions.Length;k++){
                RowLabels[k] =extraLongevityOptions[k-10];
            }
            
			// First data row (grid row 1). It shows RowLabels[0] with a sign name in brackets, and
			// a value from signValues. Both lookups use the same index, (int)PlanetDegrees[0].
			ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			// The label cell sets no font on the TextBlock. All of its text comes from four runs:
			// the label, " (", the name and ")". Each run carries its own family, size and
			// ThemeColor10 brush.
			System.Windows.Documents.Run run = new System.Windows.Documents.Run(); 
            run.FontFamily= fontSettings.TextFamily23;
            // The label run uses the size-23 pair, like the plain-text label cells, so bracketed
            // and plain labels look alike. The bracket runs that follow use TextFamily25 at
            // valueFontSize instead.
            run.Text = RowLabels[0]; run.FontSize= fontSettings.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily25;
			run.Text = " (";
			// SignNames2 is indexed with the same truncated PlanetDegrees[0] as signValues, so it
			// must have an entry at every index that signValues can reach.
			run.FontSize= valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily23; run.Text = SignNames2[(int)PlanetDegrees[0]]; run.FontSize= fontSettings.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run); run= new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily25;
			run.Text = ")"; run.FontSize= valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run);
			ChartGrid.Children.Add(textBlock);
			// Value cell. Nothing is set on the TextBlock itself, so every piece of text takes its
			// font, size and ThemeColor05 from its own run.
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			run = new System.Windows.Documents.Run();
			run.FontFamily= fontSettings.TextFamily25;
			// The trailing space separates the number from the unit run. For example, index 2
			// yields "74 " followed by UnitLabels[2].
			run.Text = signValues[(int)PlanetDegrees[0]] + " ";
			// The unit run keeps TextFamily21 at TextSize21 whatever SignIndex is, so only the
			// number shrinks when valueFontSize is reduced.
			run.FontSize= valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily21; run.Text = UnitLabels[2]; run.FontSize= fontSettings.TextSize21; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run);
			ChartGrid.Children.Add(textBlock);
            // Second data row (grid row 2). It shows RowLabels[1] with
            // RasiNames[(int)PlanetDegrees[1]] in brackets, and the split rasiValues entry on the
            // right.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			// The brackets use valueFontSize, so for a SignIndex other than 0 or 11 they shrink
			// together with the numbers. The label and the name keep TextSize23.
			run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily23; run.Text = RowLabels[1];run.FontSize= fontSettings.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily25; run.Text = " (";run.FontSize= valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run();
			run.FontFamily= fontSettings.TextFamily23;
			// RasiNames and rasiValues share this index, so PlanetDegrees[1] must truncate to
			// 0–11, the range of rasiValues, and RasiNames must cover that range too.
			run.Text = RasiNames[(int)PlanetDegrees[1]];
			run.FontSize= fontSettings.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily25; run.Text = ")"; run.FontSize= valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run); ChartGrid.Children.Add(textBlock);
			// Each rasiValues entry holds exactly one '#', so Split yields two parts and
			// rasiParts[1] exists. An entry without '#' would give a single part, and reading
			// rasiParts[1] would throw IndexOutOfRangeException.
			string[] rasiParts = rasiValues[(int)PlanetDegrees[1]].Split('#');
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			// Four runs build the cell: the first part and UnitLabels[2], then a space with the
			// second part, and UnitLabels[3]. Index 0, "75#2", displays as 75, UnitLabels[2], "
			// 2", UnitLabels[3]. Numbers use valueFontSize and unit words use TextSize21.
			run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily25; run.Text = rasiParts[0]; run.FontSize= valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily21; run.Text = UnitLabels[2]; run.FontSize= fontSettings.TextSize21; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily25; run.Text = " "+rasiParts[1]; run.FontSize = valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily21; run.Text = UnitLabels[3];run.FontSize = fontSettings.TextSize21; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run);
			ChartGrid.Children.Add(textBlock);
            // Third data row (grid row 3). RowLabels[2] is shown as plain text, and
            // PlanetDegrees[2] is printed directly instead of being used as a table index.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			// Label cells without brackets put colour, size and family on the TextBlock and use
			// its Text property. This matches the styling that the bracketed labels apply run by
			// run.
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize = fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[2]; ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			run= new System.Windows.Documents.Run();
			run.FontFamily= fontSettings.TextFamily25;
			// Convert.ToString formats with the current culture, so a fractional value uses that
			// culture's decimal separator and has no fixed number of decimals. No space is added
			// before UnitLabels[2], unlike in the first data row.
			run.Text = System.Convert.ToString(PlanetDegrees[2]);run.FontSize= valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily21; run.Text = UnitLabels[2]; run.FontSize= fontSettings.TextSize21; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run);
			ChartGrid.Children.Add(textBlock);
            // Fourth data row (grid row 4). It shows RowLabels[3] with PlanetDegrees[3] as a
            // zero-padded whole number.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[3];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			// Convert.ToInt32 rounds a fractional value to the nearest integer, with halves going
			// to the even neighbour. D2 then pads the result to at least two digits. So 7 shows
			// "07", 4.5 shows "04", 5.5 shows "06", and 123 stays "123". The (int) casts used for
			// table lookups would instead turn 5.5 into 5.
			run= new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily25; run.Text = string.Format("{0:D2}", System.Convert.ToInt32(PlanetDegrees[3]))+ " ";
			run.FontSize= valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily21; run.Text = UnitLabels[2]; run.FontSize= fontSettings.TextSize21; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run);
			ChartGrid.Children.Add(textBlock);
            // Body-part names for the fifth row. They are indexed by (int)PlanetDegrees[4], the
            // same index as bodyPartValues, so this array needs an entry at every index that table
            // can reach.
            string[] bodyParts = GlobalState.ExpandTemplateSegments(resources.GetString("LongBodyPartsNm"),ref resources);
            // Fifth data row (grid row 5). It shows RowLabels[4] with a body-part name in
            // brackets, and the matching bodyPartValues number on the right.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			run = new System.Windows.Documents.Run();
			run.FontFamily= fontSettings.TextFamily23;
			run.Text = RowLabels[4];
			// The name in brackets comes from bodyParts[(int)PlanetDegrees[4]]. As in the first
			// two rows, the label, both brackets and the name are four separate runs, so their
			// fonts can differ.
			run.FontSize= fontSettings.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily25; run.Text = " ("; run.FontSize= valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily23; run.Text = bodyParts[(int)PlanetDegrees[4]];
			run.FontSize= fontSettings.TextSize23; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily25; run.Text = ")";
			run.FontSize =valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);textBlock.Inlines.Add(run);
			// Ten values, so (int)PlanetDegrees[4] must be 0–9. For example, index 3 shows 77
			// followed by UnitLabels[2]. The array is declared after the label cell is added and
			// is read only by the value cell below.
			ChartGrid.Children.Add(textBlock); int[] bodyPartValues = {100,80,80,77,68,77,68,60,8,6};
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			run = new System.Windows.Documents.Run();
			run.FontFamily= fontSettings.TextFamily25;
			// Convert.ToString on an int gives plain digits with no padding, unlike the D2 format
			// in the previous row, so index 8 shows "8".
			run.Text = System.Convert.ToString(bodyPartValues[(int)PlanetDegrees[4]]);
			run.FontSize= valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily21; run.Text = UnitLabels[2]; run.FontSize= fontSettings.TextSize21; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run);
			ChartGrid.Children.Add(textBlock);
            // Sixth data row (grid row 6). It uses RowLabels[5], the last label copied from
            // otherLongevityOptions.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[5];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d); ;
			// The cell is passed by ref to AppendDegreeText and only then added to ChartGrid. No
			// font or colour is set on this TextBlock, so any styling of its content comes from
			// that helper.
			AppendDegreeText(PlanetDegrees[5],ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Seventh data row (grid row 7). It uses RowLabels[6], which is longevityOptions[2],
            // the first label taken from the first resource array.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[6];
			ChartGrid.Children.Add(textBlock);
			// Unlike the other helper-filled cells, this value cell sets ThemeColor05,
			// valueFontSize and TextFamily25 on the TextBlock itself. Any text that
			// AppendYearParts adds without its own styling inherits those settings.
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.FontSize= valueFontSize;
			textBlock.FontFamily = fontSettings.TextFamily25;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			// This is the only row formatted by AppendYearParts. PlanetDegrees[6] is passed as is.
			AppendYearParts(PlanetDegrees[6], ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Eighth data row (grid row 8). It uses RowLabels[7], which is longevityOptions[3],
            // with the value formatted by AppendDegreeText.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
            textBlock.FontSize= fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[7];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeText(PlanetDegrees[7], ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Ninth data row (grid row 9). It uses RowLabels[8], which is longevityOptions[4],
            // with PlanetDegrees[8] passed to AppendDegreeText.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
            textBlock.FontSize= fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[8];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight,0d);
			AppendDegreeText(PlanetDegrees[8],ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Tenth data row (grid row 10). It uses RowLabels[9], which is longevityOptions[5],
            // the last label from that array.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = RowLabels[9];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
			AppendDegreeText(PlanetDegrees[9],ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Eleventh data row (grid row 11). It uses RowLabels[10], which is
            // extraLongevityOptions[0]. From this row to the end, the labels depend on the third
            // resource array.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = RowLabels[10];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
			AppendDegreeText(PlanetDegrees[10],ref textBlock); ChartGrid.Children.Add(textBlock);
            // Grid row 12. It uses RowLabels[11], which is extraLongevityOptions[1], with the
            // value formatted by AppendDegreeText.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			textBlock.Text = RowLabels[11];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeText(PlanetDegrees[11],ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Grid row 13. It uses RowLabels[12], which is extraLongevityOptions[2], with the
            // value formatted by AppendDegreeText.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[12]; ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeText(PlanetDegrees[12], ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Grid row 14. It uses RowLabels[13], which is extraLongevityOptions[3], with the
            // value formatted by AppendDegreeParts instead of AppendDegreeText.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[13];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			// AppendDegreeParts is called only for PlanetDegrees[13], [14] and [23]. Every other
			// helper-filled value except [6] goes through AppendDegreeText.
			AppendDegreeParts(PlanetDegrees[13], ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Grid row 15. It uses RowLabels[14], which is extraLongevityOptions[4], with the
            // second AppendDegreeParts value.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[14]; ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeParts(PlanetDegrees[14],ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Grid row 16. It uses RowLabels[15], which is extraLongevityOptions[5]. This is the
            // only row after the sixth whose value is built inline instead of by a helper.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			textBlock.Text = RowLabels[15];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			run= new System.Windows.Documents.Run();
			run.FontFamily= fontSettings.TextFamily25;
			// Uses the same unpadded Convert.ToString plus UnitLabels[2] layout as grid row 3. A
			// fractional value therefore keeps its decimals, formatted by the current culture.
			run.Text = System.Convert.ToString(PlanetDegrees[15]);
			run.FontSize= valueFontSize; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run); run = new System.Windows.Documents.Run(); run.FontFamily= fontSettings.TextFamily21; run.Text = UnitLabels[2]; run.FontSize= fontSettings.TextSize21; run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);textBlock.Inlines.Add(run); ChartGrid.Children.Add(textBlock);
            // Grid row 17. It uses RowLabels[16], which is extraLongevityOptions[6], with the
            // value formatted by AppendDegreeText.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			textBlock.Text = RowLabels[16];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeText(PlanetDegrees[16],ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Grid row 18. It uses RowLabels[17], which is extraLongevityOptions[7], with the
            // value formatted by AppendDegreeText.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			textBlock.Text = RowLabels[17];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeText(PlanetDegrees[17],ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Grid row 19. It uses RowLabels[18], which is extraLongevityOptions[8]. The label
            // Text is set on the same line as the margin.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0); textBlock.Text = RowLabels[18];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeText(PlanetDegrees[18], ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Grid row 20. It uses RowLabels[19], which is extraLongevityOptions[9], with the
            // value formatted by AppendDegreeText.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[19];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeText(PlanetDegrees[19], ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Grid row 21. It uses RowLabels[20], which is extraLongevityOptions[10], with the
            // value formatted by AppendDegreeText.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[20]; ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeText(PlanetDegrees[20],ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Grid row 22. It uses RowLabels[21], which is extraLongevityOptions[11], with the
            // value formatted by AppendDegreeText.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row ++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = RowLabels[21];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeText(PlanetDegrees[21],ref textBlock);
			// Three statements share this line: the previous value cell is attached, then grid row
			// 23 is opened for RowLabels[22] (extraLongevityOptions[12]). The usual
			// add-then-increment order still holds, so the next SetRow uses 23.
			ChartGrid.Children.Add(textBlock); ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[22];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeText(PlanetDegrees[22],ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Grid row 24. It uses RowLabels[23], which is extraLongevityOptions[13], the third
            // row formatted by AppendDegreeParts.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
			textBlock.FontSize= fontSettings.TextSize23;
			textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0);
			textBlock.Text = RowLabels[23];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeParts(PlanetDegrees[23], ref textBlock);
			ChartGrid.Children.Add(textBlock);
            // Last data row (grid row 25). It uses RowLabels[24], which is
            // extraLongevityOptions[14]. After this increment, row stays at 25 for the separator
            // calls.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
			textBlock = new System.Windows.Controls.TextBlock();
			textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
            textBlock.FontSize= fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0); textBlock.Text = RowLabels[24];
			ChartGrid.Children.Add(textBlock);
			textBlock = new System.Windows.Controls.TextBlock();
			System.Windows.Controls.Grid.SetRow(textBlock, row);
			System.Windows.Controls.Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			textBlock.Margin = new System.Windows.Thickness(marginLeft, 0d, marginRight, 0d);
			AppendDegreeText(PlanetDegrees[24], ref textBlock);
            ChartGrid.Children.Add(textBlock);
            // The value column's index. It is passed as is to AddVerticalSeparators, and plus one
            // (2, the number of columns created above) to both horizontal helpers.
            int separatorColumn = 1;
            // row + 1 is the number of rows built, 25 + 1 = 26 including the header. The call must
            // come after the last row so that this count is final.
            AddVerticalSeparators(ref ChartGrid, 0, row + 1, separatorColumn);
            // A ref local that aliases ChartGrid. Passing gridRef by ref is the same as passing
            // ref ChartGrid, and anything the callee assigns through it lands in ChartGrid.
            ref System.Windows.Controls.Grid gridRef = ref ChartGrid; 
            // A single-element array whose only element keeps its allocated value of 0, since
            // nothing writes to it before the call.
            int[] excludedRows = new int[1];
            // Receives column value 2 and 1 as its last argument. The next helper receives the
            // same column value, starting argument 1 and the last row index.
            AddHorizontalSeparators(ref gridRef, excludedRows, separatorColumn + 1, 1);
            // Receives row, the last row index (25), not the count given to AddVerticalSeparators.
            // It must stay after the final row++ so that it matches the table.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, separatorColumn + 1, row);
        }
    }
}
