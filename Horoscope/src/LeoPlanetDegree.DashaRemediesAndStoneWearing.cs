/*
 * Builds two table views inside the shared ChartGrid of this control: a dasha remedy sheet and a
 * nine-row guide for wearing stones. Each method clears the grid's children, rows and columns,
 * defines a fixed grid, and reloads its label arrays from resources through
 * GlobalState.ExpandTemplateSegments. It then adds one TextBlock per cell, with fonts and colours
 * taken from fontSettings and GlobalState.FontScheme. Cell text is picked from class-level arrays
 * through index arrays such as karakaOrder, remedyIndexes, markerIndexes, fingerIndexes and
 * metalIndexes, which must already be filled when either method runs. Both methods write the
 * shared fields HeaderLabels, StoneNames and RemFontSize, so the last one called leaves its values
 * there, and both add grid lines last through the separator helpers.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl
    {
        #region "Print Remedies"

        #region "PrintDashaRemedies"
        /// <summary>
        /// Lays out an eleven-row, three-column remedy sheet. Row 0 is a header row. Rows 1 to 3
        /// pair chart values in column 0 with stone and planet names in columns 1 and 2. Seven more
        /// rows span columns 0 and 1 for the stone, the day, the offerings and the gem symbols. By
        /// the end r has reached 10, one row per RowDefinition added below.
        /// </summary>
        private void PrintDashaRemedies2()
        {
            // Every lookup below indexes arrays directly, so a short array or an out-of-range
            // index throws and lands in the catch. By then the grid has already been cleared and
            // holds only the cells added up to that point.
            try
            {
                byte i = 0;

                // Clearing children, rows and columns first lets this method rebuild the grid from
                // nothing on each call, whatever view was shown before.
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();

                System.Windows.Controls.Viewbox GlobalVb = new System.Windows.Controls.Viewbox();
                GlobalVb.Stretch = Stretch.Uniform;

                // Three columns: column 0 holds the left-hand values and columns 1 and 2 the stone
                // and planet pairs. The lower rows span columns 0 and 1.
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                // r starts at -1 because each row is claimed by incrementing before use, so the
                // first increment yields row 0.
                int r = -1;
                // Eleven rows, matching rows 0 to 10 that r reaches by the end; WPF places a cell
                // whose row is beyond the defined rows in the last row, so each new cell row needs
                // a definition here.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());

                // Each resource string is expanded into an array of labels. The code later reads
                // HeaderLabels[0..2] and AstroAstRemedyItem[0..3], and reads StoneNames,
                // CerealNames, Items and Liquids through index arrays, so each expanded array must
                // be long enough for those indexes.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPrintDashaRemedies"), ref resources);
                AstroAstRemedyItem = GlobalState.ExpandTemplateSegments(resources.GetString("lRemDashaPlanets"), ref resources);
                StoneNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavStoneNm"), ref resources);
                // Nine day slots, one for each value that dayIndex may hold.
                String[] RemedyValue = new String[9];
                CerealNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstCerealsNm"), ref resources);
                Items = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstItemNm"), ref resources);
                Liquids = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstLiquidsNm"), ref resources);
                // Slots 0 to 6 copy LeoDayNm one to one, and slots 7 and 8 reuse entries 6 and 2.
                // So dayIndex 7 shows the same day name as 6, and dayIndex 8 the same as 2.
                for (i = 0; i < 7; i++)
                    RemedyValue[i] = LeoDayNm[i];
                RemedyValue[7] = LeoDayNm[6];
                RemedyValue[8] = LeoDayNm[2];

                // Row 0 is the header row, with one label per column taken from
                // HeaderLabels[0..2].
                r++;
                for (i = 0; i < 3; i++)
                {
                    TextBlock txtRemValue = new TextBlock();
                    txtRemValue.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    txtRemValue.FontSize = fontSettings.TextSize22;
                    txtRemValue.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(txtRemValue, r); Grid.SetColumn(txtRemValue, i);
                    txtRemValue.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtRemValue.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txtRemValue.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    txtRemValue.Text = HeaderLabels[i];
                    ChartGrid.Children.Add(txtRemValue);
                }
                // RemFontSize is set here, after the header row and before rows 2 and 3 use it.
                // Signs 0 and 11 keep the full TextSize23, and any other sign gets it minus 3,
                // truncated to int. For example, a TextSize23 of 18.5 gives 15.
                if (SignIndex == 0 || SignIndex == 11)
                    RemFontSize = (int)fontSettings.TextSize23;
                else RemFontSize = (int)(fontSettings.TextSize23 - 3);


                r++;
                // Row 1, column 0 shows the NakNm entry for rowSignIndex in the larger TextSize23
                // font.
                TextBlock txtHdrLine1 = new TextBlock();
                txtHdrLine1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                txtHdrLine1.FontSize = fontSettings.TextSize23;
                txtHdrLine1.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(txtHdrLine1, r); Grid.SetColumn(txtHdrLine1, 0);
                txtHdrLine1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtHdrLine1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtHdrLine1.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                txtHdrLine1.Text = NakNm[rowSignIndex];
                ChartGrid.Children.Add(txtHdrLine1);

                r++;
                // Rows 2 and 3 of column 0 show ChartValues[0] and ChartValues[1] in the smaller
                // RemFontSize with TextFamily25.
                TextBlock txtHdrLine2 = new TextBlock();
                txtHdrLine2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                txtHdrLine2.FontSize = RemFontSize;
                txtHdrLine2.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(txtHdrLine2, r); Grid.SetColumn(txtHdrLine2, 0);
                txtHdrLine2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtHdrLine2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtHdrLine2.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                txtHdrLine2.Text = ChartValues[0];
                ChartGrid.Children.Add(txtHdrLine2);

                r++;
                TextBlock txtHdrLine3 = new TextBlock();
                txtHdrLine3.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                txtHdrLine3.FontSize = RemFontSize;
                txtHdrLine3.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(txtHdrLine3, r); Grid.SetColumn(txtHdrLine3, 0);
                txtHdrLine3.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtHdrLine3.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtHdrLine3.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                txtHdrLine3.Text = ChartValues[1];
                ChartGrid.Children.Add(txtHdrLine3);
                // r goes back to 0 so that the loop below fills rows 1 to 3 again, this time in
                // columns 1 and 2 beside the column 0 cells just placed.
                r = 0;

                // For i = 0, 1 and 2, column 1 shows StoneNames at position karakaOrder[i]; if
                // karakaOrder[0] is 4, row 1 shows StoneNames[4]. Column 2 shows PlanetNames[i] in
                // plain order.
                for (i = 0; i < 3; i++)
                {
                    r++;
                    TextBlock txtRem = new TextBlock();
                    txtRem.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    txtRem.FontSize = fontSettings.TextSize23;
                    txtRem.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(txtRem, r); Grid.SetColumn(txtRem, 1);
                    txtRem.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtRem.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txtRem.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    txtRem.Text = StoneNames[karakaOrder[i]];
                    ChartGrid.Children.Add(txtRem);

                    txtRem = new TextBlock();
                    txtRem.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    txtRem.FontSize = RemFontSize;
                    txtRem.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(txtRem, r); Grid.SetColumn(txtRem, 2);
                    txtRem.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtRem.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txtRem.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    txtRem.Text = PlanetNames[i];
                    ChartGrid.Children.Add(txtRem);
                }
                // After the loop r is 3, so this label lands in row 4. From here on each cell
                // spans columns 0 and 1, and column 2 stays empty.
                r++;
                TextBlock txtFinger = new TextBlock();
                txtFinger.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                txtFinger.FontSize = fontSettings.TextSize21;
                txtFinger.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(txtFinger, r);
                Grid.SetColumn(txtFinger, 0);
                Grid.SetColumnSpan(txtFinger, 2);
                txtFinger.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txtFinger.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtFinger.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                txtFinger.Text = AstroAstRemedyItem[0];
                ChartGrid.Children.Add(txtFinger);

                // Row 5 mixes two fonts in one TextBlock by adding two Runs. The first is the
                // ExtraLabels entry at stoneIndex in the large font, and the second is stoneNote
                // in parentheses in the smaller RemFontSize.
                r++;
                TextBlock txtFingerValue = new TextBlock();
                Grid.SetRow(txtFingerValue, r);
                Grid.SetColumn(txtFingerValue, 0);
                Grid.SetColumnSpan(txtFingerValue, 2);
                txtFingerValue.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txtFingerValue.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtFingerValue.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                Run fg = new Run();
                fg.FontFamily = fontSettings.TextFamily23;
                fg.Text = ExtraLabels[stoneIndex];
                fg.FontSize = fontSettings.TextSize23;
                fg.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                txtFingerValue.Inlines.Add(fg);
                fg = new Run();
                fg.FontFamily = fontSettings.TextFamily25;
                fg.Text = " (" + stoneNote + ")";
                fg.FontSize = RemFontSize;
                fg.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                txtFingerValue.Inlines.Add(fg);
                ChartGrid.Children.Add(txtFingerValue);

                // Row 6 needs a label and its value side by side in one cell, so both go into a
                // horizontal StackPanel, and the panel is what gets placed in the grid.
                r++;
                System.Windows.Controls.StackPanel GLFinger0 = new System.Windows.Controls.StackPanel();
                GLFinger0.Orientation = System.Windows.Controls.Orientation.Horizontal;
                TextBlock txtFingerLbl = new TextBlock();
                txtFingerLbl.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                txtFingerLbl.FontSize = fontSettings.TextSize21;
                txtFingerLbl.FontFamily = fontSettings.TextFamily21;
                txtFingerLbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtFingerLbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtFingerLbl.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                txtFingerLbl.Text = AstroAstRemedyItem[1];
                GLFinger0.Children.Add(txtFingerLbl);
                TextBlock txtFingerLblValue = new TextBlock();
                txtFingerLblValue.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                txtFingerLblValue.FontSize = fontSettings.TextSize23;
                txtFingerLblValue.FontFamily = fontSettings.TextFamily23;
                txtFingerLblValue.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtFingerLblValue.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtFingerLblValue.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // dayIndex must be 0 to 8 to stay inside RemedyValue.
                txtFingerLblValue.Text = RemedyValue[dayIndex];
                GLFinger0.Children.Add(txtFingerLblValue);
                Grid.SetRow(GLFinger0, r); Grid.SetColumn(GLFinger0, 0); Grid.SetColumnSpan(GLFinger0, 2);
                ChartGrid.Children.Add(GLFinger0);

                r++;
                txtFinger = new TextBlock();
                txtFinger.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                txtFinger.FontSize = fontSettings.TextSize21;
                txtFinger.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(txtFinger, r); Grid.SetColumn(txtFinger, 0); Grid.SetColumnSpan(txtFinger, 2);
                txtFinger.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtFinger.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtFinger.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                txtFinger.Text = AstroAstRemedyItem[2];
                ChartGrid.Children.Add(txtFinger);

                // Builds one line from five picks: CerealNames[remedyIndexes[0]], three Items at
                // remedyIndexes[1..3], and Liquids[remedyIndexes[4]], so remedyIndexes needs at
                // least five entries. If DateSeparator is "," the result reads "C, I1, I2, I3, L".
                i = 0;
                String tempRingFinger = string.Empty;
                tempRingFinger += CerealNames[remedyIndexes[0]];
                tempRingFinger += DateSeparator + " ";
                // The separator is added only after the first two items. The third item gets its
                // separator from the line after the loop, which also sets it off from the liquid.
                for (i = 0; i < 3; i++)
                {
                    tempRingFinger += Items[remedyIndexes[i + 1]];
                    if (i < 2)
                        tempRingFinger += DateSeparator + " ";
                }
                tempRingFinger += DateSeparator + " ";
                tempRingFinger += Liquids[remedyIndexes[4]];

                r++;
                txtFinger = new TextBlock();
                txtFinger.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                txtFinger.FontSize = fontSettings.TextSize23;
                txtFinger.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(txtFinger, r); Grid.SetColumn(txtFinger, 0); Grid.SetColumnSpan(txtFinger, 2);
                txtFinger.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtFinger.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtFinger.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                txtFinger.Text = tempRingFinger;
                ChartGrid.Children.Add(txtFinger);

                r++;
                txtFinger = new TextBlock();
                txtFinger.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                txtFinger.FontSize = fontSettings.TextSize21;
                txtFinger.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(txtFinger, r); Grid.SetColumn(txtFinger, 0); Grid.SetColumnSpan(txtFinger, 2);
                txtFinger.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtFinger.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtFinger.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                txtFinger.Text = AstroAstRemedyItem[3];
                ChartGrid.Children.Add(txtFinger);

                // Row 10 joins three GemSymbols picked by markerIndexes[0..2], with DateSeparator
                // and a space between them.
                tempRingFinger = GemSymbols[markerIndexes[0]];
                tempRingFinger += DateSeparator + " ";
                tempRingFinger += GemSymbols[markerIndexes[1]];
                tempRingFinger += DateSeparator + " ";
                tempRingFinger += GemSymbols[markerIndexes[2]];
                // This is the last row, so r ends at 10, the value passed to the separator helper
                // below.
                r++;
                txtFinger = new TextBlock();
                txtFinger.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                txtFinger.FontSize = fontSettings.TextSize23;
                txtFinger.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(txtFinger, r); Grid.SetColumn(txtFinger, 0); Grid.SetColumnSpan(txtFinger, 2);
                txtFinger.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtFinger.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtFinger.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                txtFinger.Text = tempRingFinger;
                ChartGrid.Children.Add(txtFinger);

                // xCol is 2, the index of the last column, so xCol + 1 is the column count of
                // three. The value 4 equals the number of rows 0 to 3 where all three columns are
                // used. The list {0, 3} names the header row and the last row of that block, and r
                // is 10.
                int xCol = 2;
                AddVerticalSeparators(ref ChartGrid, 0, 4, xCol);
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0, 3 }, xCol + 1, 2);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, xCol + 1, r);
            }
            catch (Exception ex)
            {
                // Shows the exception message followed by a tag naming the routine, and returns
                // with the grid only as far as it was built.
                System.Windows.MessageBox.Show(ex.Message + " PrintDashaRemedies()");
            }
        }
        #endregion
        #region "HowToWearStone"
        /// <summary>
        /// Lays out a ten-row, six-column table. After a header row there is one row for each of
        /// nine stones, and each row gives the stone's name followed by five looked-up values.
        /// </summary>
        private void HowToWearStone()
        {
            try
            {
                byte i = 0;

                // Same reset as the remedy sheet, so this table replaces whatever the grid held.
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();

                System.Windows.Controls.Viewbox Hw1Vb = new System.Windows.Controls.Viewbox();
                Hw1Vb.Stretch = Stretch.Uniform;

                // Six columns, one per header label and one per value shown in each stone row.
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // As before, r is incremented before each row, so the header takes row 0 and the
                // stones take rows 1 to 9, matching the ten RowDefinitions.
                int r = -1;
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());

                // Only StoneNames and HeaderLabels are reloaded here, and they need at least nine
                // and six entries. The other arrays read below, columnTwoTexts, fingerNames,
                // ExaltationNames, SignNames2, metalNames and their index arrays, are used as they
                // stand in the fields.
                StoneNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavStoneNm"), ref resources);
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tRemStoneFinger"), ref resources);

                r++;
                for (i = 0; i < 6; i++)
                {
                    TextBlock txtRemValues = new TextBlock();
                    txtRemValues.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    txtRemValues.FontSize = fontSettings.TextSize22;
                    txtRemValues.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(txtRemValues, r);
                    Grid.SetColumn(txtRemValues, (int)i);
                    txtRemValues.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txtRemValues.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txtRemValues.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    txtRemValues.Text = HeaderLabels[i];
                    ChartGrid.Children.Add(txtRemValues);
                }
                // Same sign rule as the remedy sheet: signs 0 and 11 use TextSize23, and the
                // others use three points less. Here it affects only column 1.
                if (SignIndex == 0 || SignIndex == 11)
                    RemFontSize = (int)fontSettings.TextSize23;
                else RemFontSize = (int)(fontSettings.TextSize23 - 3);

                // Stone i goes in row i + 1. Column 0 reads StoneNames[i] and column 1 reads
                // columnTwoTexts[i] directly. Columns 2 to 5 go through fingerIndexes,
                // colorIndexes, PlanetIndexes and metalIndexes, so with fingerIndexes[0] = 2 the
                // first stone shows fingerNames[2]. Each of these arrays needs nine entries.
                for (i = 0; i < 9; i++)
                {
                    r++;
                    TextBlock txtRemValue = new TextBlock();
                    txtRemValue.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    txtRemValue.FontSize = fontSettings.TextSize23;
                    txtRemValue.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(txtRemValue, r); Grid.SetColumn(txtRemValue, 0);
                    txtRemValue.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txtRemValue.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txtRemValue.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    txtRemValue.Text = StoneNames[i];
                    ChartGrid.Children.Add(txtRemValue);

                    txtRemValue = new TextBlock();
                    txtRemValue.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    // Column 1 alone uses RemFontSize and TextFamily25, like the smaller text of
                    // the remedy sheet.
                    txtRemValue.FontSize = RemFontSize;
                    txtRemValue.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(txtRemValue, r); Grid.SetColumn(txtRemValue, 1);
                    txtRemValue.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtRemValue.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txtRemValue.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    txtRemValue.Text = columnTwoTexts[i];
                    ChartGrid.Children.Add(txtRemValue);

                    txtRemValue = new TextBlock();
                    txtRemValue.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    txtRemValue.FontSize = fontSettings.TextSize23;
                    txtRemValue.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(txtRemValue, r); Grid.SetColumn(txtRemValue, 2);
                    txtRemValue.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtRemValue.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txtRemValue.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    txtRemValue.Text = fingerNames[fingerIndexes[i]];
                    ChartGrid.Children.Add(txtRemValue);

                    txtRemValue = new TextBlock();
                    txtRemValue.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    txtRemValue.FontSize = fontSettings.TextSize23;
                    txtRemValue.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(txtRemValue, r); Grid.SetColumn(txtRemValue, 3);
                    txtRemValue.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtRemValue.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txtRemValue.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Column 3 reads ExaltationNames through colorIndexes rather than directly by
                    // stone.
                    txtRemValue.Text = ExaltationNames[colorIndexes[i]];
                    ChartGrid.Children.Add(txtRemValue);

                    txtRemValue = new TextBlock();
                    txtRemValue.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    txtRemValue.FontSize = fontSettings.TextSize23;
                    txtRemValue.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(txtRemValue, r); Grid.SetColumn(txtRemValue, 4);
                    txtRemValue.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtRemValue.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txtRemValue.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Column 4 takes SignNames2 at PlanetIndexes[i].
                    txtRemValue.Text = SignNames2[PlanetIndexes[i]];
                    ChartGrid.Children.Add(txtRemValue);

                    txtRemValue = new TextBlock();
                    txtRemValue.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    txtRemValue.FontSize = fontSettings.TextSize23;
                    txtRemValue.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(txtRemValue, r); Grid.SetColumn(txtRemValue, 5);
                    txtRemValue.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; txtRemValue.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txtRemValue.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    txtRemValue.Text = metalNames[metalIndexes[i]];
                    ChartGrid.Children.Add(txtRemValue);
                }
                // xCol is 5, the last column index, and r is 9 after the loop, so r + 1 equals the
                // ten rows in the grid. Row 0 alone is listed for a header separator, and the
                // range call then covers rows 1 to r.
                int xCol = 5;
                AddVerticalSeparators(ref ChartGrid, 0, r + 1, xCol);
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, xCol + 1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, xCol + 1, r);
            }
            catch (Exception ex)
            {
                // Any failure, such as an index beyond the end of one of the arrays, is reported
                // with the routine tag, and the partly built table stays in place.
                System.Windows.MessageBox.Show(ex.Message + " HowToWearStone0()");
            }
        }
        #endregion
        #endregion
    }
}
