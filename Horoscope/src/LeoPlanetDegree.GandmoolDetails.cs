/*
 * Builds a text panel in ChartGrid for one nakshatra quarter. RenderDetails clears the grid and
 * stacks single-column rows: labelled headings, the nakshatra name with its pada, a note chosen by
 * nakshatra and pada, and a list of table lines. It then adds horizontal separators. Heading and
 * note text come from resource strings split into segments by GlobalState.ExpandTemplateSegments,
 * so the order of segments in those resources decides what each row shows. AppendDegreeParts and
 * AppendYearParts split a number into three parts and append each part, followed by a unit label,
 * to a caller's TextBlock as styled runs. All three methods share the TextFontSize field and the
 * SignIndex test, and each sets TextFontSize before it builds runs that read it.
 */
namespace Horoscope
{
    using System;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Resources;

    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {

        /// <summary>
        /// Splits value into three parts and appends each as a two-digit run followed by
        /// UnitLabels[2], [3] and [4]. It divides by 360 and floors, then scales the leftover
        /// fraction by 12 and floors, then scales that leftover by 30 and floors. For 900: 900 /
        /// 360 is 2.5, giving 02; 0.5 times 12 is 6, giving 06; the leftover 0 gives 00. Runs go
        /// after any inlines already in textBlock, and nothing is cleared first.
        /// </summary>
        private void AppendDegreeParts(double value, ref System.Windows.Controls.TextBlock textBlock)
        {
            // TextFontSize is a shared field that sets the size of the digit runs. Signs 0 and 11 use the
            // full TextSize23, and every other sign uses it minus 3. It is reset here because
            // RenderDetails leaves it at a TextSize22-based value.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23; 
            }
            else { TextFontSize = (int)(fontSettings.TextSize23 - 3); }

            // D2 sets a minimum width, not a maximum: 5 shows as 05, and 36000 / 360 = 100 keeps
            // all three digits.
            int part = (int)System.Math.Floor(value / 360d);
            System.Windows.Documents.Run run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = string.Format("{0:D2}", part);
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            // Number runs use TextFamily25 at TextFontSize, while label runs use TextFamily23 at
            // the unchanged TextSize23, so only the digits shrink for signs other than 0 and 11.
            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily23;
            run.Text = UnitLabels[2] + " ";
            run.FontSize = fontSettings.TextSize23;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            // Keeps only the fractional part of value / 360, which is at least 0 and below 1.
            // Multiplying it by 12 gives the middle part.
            value = (value / 360d) - System.Math.Floor(value / 360d);
            part = (int)System.Math.Floor(value * 12d);
            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = string.Format("{0:D2}", part);
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily23;
            run.Text = UnitLabels[3] + " ";
            run.FontSize = fontSettings.TextSize23;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            // Repeats the step on what is left of the twelfth, scaled by 30. Each part is floored,
            // so the parts are truncated rather than rounded.
            value = value * 12d - System.Math.Floor(value * 12d);
            part = (int)System.Math.Floor(value * 30d);
            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = string.Format("{0:D2}", part);
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily23;
            run.Text = UnitLabels[4];
            run.FontSize = fontSettings.TextSize23;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

        }

        /// <summary>
        /// Works like AppendDegreeParts, except that the first divisor is 365.25 instead of 360;
        /// the steps by 12 and 30 and the labels are the same. For 547.875: 547.875 / 365.25 is
        /// 1.5, giving 01; 0.5 times 12 is 6, giving 06; the leftover 0 gives 00.
        /// </summary>
        private void AppendYearParts(double value, ref System.Windows.Controls.TextBlock textBlock)
        {
            // Sets TextFontSize on the TextSize23 basis before the number runs read it, because
            // RenderDetails leaves it on the TextSize22 basis.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else { TextFontSize = (int)(fontSettings.TextSize23 - 3); }

            int part = (int)System.Math.Floor(value / 365.25d);
            System.Windows.Documents.Run run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = string.Format("{0:D2}", part);
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily23;
            run.Text = UnitLabels[2] + " ";
            run.FontSize = fontSettings.TextSize23;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            // The fraction of one 365.25 unit that is left after the whole part is removed; the
            // next two parts are taken from it.
            value = (value / 365.25d) - System.Math.Floor(value / 365.25d);
            part = (int)System.Math.Floor(value * 12d);
            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = string.Format("{0:D2}", part);
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily23;
            run.Text = UnitLabels[3] + " ";
            run.FontSize = fontSettings.TextSize23;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            value = value * 12d - System.Math.Floor(value * 12d);
            part = (int)System.Math.Floor(value * 30d);
            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = string.Format("{0:D2}", part);
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            run = new System.Windows.Documents.Run();
            run.FontFamily = fontSettings.TextFamily23;
            run.Text = UnitLabels[4];
            run.FontSize = fontSettings.TextSize23;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

        }

        /// <summary>
        /// Rebuilds ChartGrid from nothing. It clears children, rows and columns, adds one column,
        /// and then adds one row for each line. The counter row starts at -1, so the first
        /// increment gives row 0. Rows 0, 2 and 4 are headings from HeaderLabels[0] to [2]. Row 1
        /// is the nakshatra name and pada, row 3 is the note, and rows from 5 on are the table
        /// lines. It reads nakshatraIndex, pada, SignIndex and the margin fields as they stand, and
        /// it replaces HeaderLabels and TableLabels.
        /// </summary>
        private void RenderDetails()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock textBlock;
            int row = -1;
            // Indexes 0 to 4 of HeaderLabels are read below, so the GandmoolLongNote resource must
            // expand to at least five segments or those lookups fail.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongNote"), ref resources);
            // Each heading's " :" run uses TextFontSize on the TextSize22 basis, while the heading
            // text itself always uses the full TextSize22.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize22;
            }
            else { TextFontSize = (int)(fontSettings.TextSize22 - 3); }

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row = row + 1;
            textBlock = new TextBlock();
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            // Heading runs are drawn in ThemeColor03 and body text in ThemeColor10, which keeps
            // headings apart from their content.
            Run run = new Run();
            run.FontFamily = fontSettings.TextFamily22;
            run.Text = HeaderLabels[0];
            run.FontSize = fontSettings.TextSize22;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " :";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row = row + 1;
            // TextFontSize is switched to the TextSize23 basis for the quarter number. Later rows depend
            // on it being switched back before they are built.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else { TextFontSize = (int)(fontSettings.TextSize23 - 3); }

            textBlock = new TextBlock();
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily23;
            // NakshatraNames3 is indexed directly by nakshatraIndex, and the pada follows " - " as
            // a plain number. With nakshatraIndex 8 and pada 2, the row shows the ninth name and
            // then " - 2".
            run.Text = NakshatraNames3[nakshatraIndex];
            run.FontSize = fontSettings.TextSize23;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " - " + Convert.ToString(pada);
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.Inlines.Add(run);

            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new RowDefinition());

            row = row + 1;

            // Returns TextFontSize to the TextSize22 basis so that the " :" runs of the two
            // remaining headings match the size used in row 0.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize22;
            }
            else { TextFontSize = (int)(fontSettings.TextSize22 - 3); }
            textBlock = new TextBlock();
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily22;
            run.Text = HeaderLabels[1];
            run.FontSize = fontSettings.TextSize22;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " :";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            ChartGrid.Children.Add(textBlock);

            // Only nakshatra indexes 0, 8, 9, 17, 18 and 26 have their own note resources. Each
            // one is expanded into segments, and the segment at pada - 1 is taken, so pada counts
            // from 1 and may not exceed that resource's segment count. For example, nakshatraIndex
            // 17 with pada 4 takes the fourth segment of GandmoolLongJyeshtha. Any other index
            // shows HeaderLabels[3], whatever the pada.
            string noteText = "";
            switch (nakshatraIndex)
            {
                case 0:
                    noteText = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongAshwani"), ref resources)[(pada - 1)];
                    break;
                case 8:
                    noteText = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongAshlesha"), ref resources)[(pada - 1)];
                    break;
                case 9:
                    noteText = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongMgha"), ref resources)[(pada - 1)];
                    break;
                case 17:
                    noteText = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongJyeshtha"), ref resources)[(pada - 1)];
                    break;
                case 18:
                    noteText = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongMool"), ref resources)[(pada - 1)];
                    break;
                case 26:
                    noteText = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongRavti"), ref resources)[(pada - 1)];
                    break;
                default:
                    noteText = HeaderLabels[3];
                    break;
            }

            // The note row sets its font and color on the TextBlock itself and assigns Text
            // instead of adding runs, so the whole note is in TextFamily23 at the full TextSize23
            // for every sign.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row = row + 1;
            textBlock = new TextBlock();
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textBlock.FontSize = fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            textBlock.Text = noteText;
            ChartGrid.Children.Add(textBlock);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row = row + 1;
            textBlock = new TextBlock();
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily22;
            run.Text = HeaderLabels[2];
            run.FontSize = fontSettings.TextSize22;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " :";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            ChartGrid.Children.Add(textBlock);

            // HeaderLabels[4] holds the table lines joined by '#'. Split always returns at least
            // one element, so at least one table row is added even when that segment is empty.
            // With "a#b#c", rows 5, 6 and 7 are added and row ends at 7.
            TableLabels = HeaderLabels[4].Split('#');

            for (int i = 0; i < TableLabels.Length; i++)
            {
                // Each pass adds its own row definition before placing the text, so the grid's row
                // count always matches the final value of row plus one.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                row = row + 1;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = TableLabels[i];
                ChartGrid.Children.Add(textBlock);
            }

            // After the loop, row holds the last row index, which is 4 plus the number of table
            // lines. It is passed to AddHorizontalSeparatorsFrom together with 1 and column + 1,
            // which equals 1.
            int column = 0;
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, column + 1, row);
            // Rows 0, 2 and 4 are the three heading rows built above.
            int[] separatorRows = new int[] { 0, 2, 4 };
            AddHorizontalSeparators(ref ChartGrid, separatorRows, column + 1, 3);


        }

        
       
    }
}
