/*
 * Rebuilds the control's ChartGrid as one of three text tables: a two-column list of seven labels
 * with looked-up ruler names, a nine-column planet position table with an optional ayanamsa footer
 * row, and a four-column table of per-planet numeric values. Each builder first clears the grid's
 * children, rows and columns, so the table built last is the only one shown. Cell text comes from
 * instance arrays filled elsewhere, mostly as indexes into name tables. Header text comes from
 * resource strings expanded by GlobalState.ExpandTemplateSegments into TableLabels or
 * HeaderLabels. The builders share TextFontSize, which each overwrites from fontSettings and
 * SignIndex before use, and each ends by passing its row range and column count to the separator
 * helpers once all cells are placed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Lays out a fixed grid of 7 rows and 2 columns: column 0 shows TableLabels[i] and column
        /// 1 shows aize[RulerSignIndexes[i]] for i from 0 to 6. RulerSignIndexes therefore needs at
        /// least seven entries, each a valid aize index. Any exception, including an index out of
        /// range, is caught and shown in a message box, and the cells added before it stay in the
        /// grid.
        /// </summary>
        private void BuildRulingPlanetsGrid()
        {
            try
            {
                // All three collections are cleared because each builder defines its own row and
                // column count; definitions left from a previous table would otherwise remain in
                // the grid alongside the new ones.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                var uNPViewboxMain = new Viewbox {Stretch = Stretch.Uniform};

                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                // i1 runs from 1 to 7 and adds seven rows, one for each pass of the i2 loop below.
                for (int i1 = 1; i1 < 8; i1++)
                {
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                }

                // The expanded "lRulingPlanets" resource must give at least seven labels, because
                // the loop reads TableLabels[0] to TableLabels[6].
                this.TableLabels =
                    GlobalState.ExpandTemplateSegments(
                        this.resources.GetString("lRulingPlanets"),
                        ref this.resources);

                for (int i2 = 0; i2 < 7; i2++)
                {
                    // Column 0 labels use ThemeColor05 with the size-21 font, and value cells use
                    // ThemeColor10 with the size-23 font. This matches the name and lookup columns
                    // of the planet table.
                    var tJuicePlanet = new TextBlock();
                    tJuicePlanet.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    tJuicePlanet.FontSize = fontSettings.TextSize21;
                    tJuicePlanet.FontFamily = fontSettings.TextFamily21;
                    // Rows start at index 0 because this table has no header row.
                    Grid.SetRow(tJuicePlanet, i2);
                    Grid.SetColumn(tJuicePlanet, 0);
                    tJuicePlanet.HorizontalAlignment = HorizontalAlignment.Left;
                    tJuicePlanet.VerticalAlignment = VerticalAlignment.Center;
                    tJuicePlanet.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);

                    tJuicePlanet.Text = this.TableLabels[i2];
                    this.ChartGrid.Children.Add(tJuicePlanet);

                    var tCzEn = new TextBlock();
                    tCzEn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tCzEn.FontSize = fontSettings.TextSize23;
                    tCzEn.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tCzEn, i2);
                    Grid.SetColumn(tCzEn, 1);
                    tCzEn.HorizontalAlignment = HorizontalAlignment.Left;
                    tCzEn.VerticalAlignment = VerticalAlignment.Center;
                    tCzEn.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);    
          
                    // This is a two-step lookup. For example, a RulerSignIndexes[3] of 5 puts
                    // aize[5] in row 3.
                    tCzEn.Text = this.aize[this.RulerSignIndexes[i2]];
                    this.ChartGrid.Children.Add(tCzEn);
                }

                // The separator helpers receive one less than the number of columns (1 for two
                // columns) and, for horizontal lines, that value plus one. The other builders
                // follow the same convention with 8 and 3.
                int ColumnCount = 1;
                AddVerticalSeparators(ref ChartGrid, 0, 8, ColumnCount);

                // 分隔線
                AddHorizontalSeparatorsFrom(ref ChartGrid, 0, ColumnCount + 1, 8);
            }
            catch (Exception ex)
            {
                // new StackFrame() with no arguments describes the frame of the method that
                // creates it, so the message adds that method's name to the exception text.
                String strMsg = ex.Message + " " +
                                new System.Diagnostics.StackFrame().GetMethod().Name;
                MessageBox.Show(strMsg);
            }
        }

        //************************************************************************
        // "行星位置表"
        //************************************************************************
        private void BuildPlanetDegreeTable()
        {
            // Builds a header row and 10 data rows (13 when GlobalFunction.OptUNP is set). Unless
            // FirstTabNo is 3, it then adds one ayanamsa row spanning all nine columns. Unlike the
            // other two builders it has no try/catch, so an exception such as an index outside a
            // name table reaches the caller with the grid partly built. simParm is reused: first
            // for each row's formatted degree, later for the ayanamsa label.
            string simParm = "";

            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            String strMsg;

            var uNPViewboxMain = new Viewbox { Stretch = Stretch.Uniform };

            // There are nine columns: the planet name, then eight data columns that each hold one
            // lookup or formatted value per row.
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock uNPTextBlockOption;
            // uNPRow_1 starts at -1 and is incremented right after each RowDefinitions.Add. It
            // therefore always holds the index of the newest row: 0 for the header, then 10 after
            // the data loop (13 with OptUNP).
            int uNPRow_1 = -1;

            // The expanded tPlanetDegree resource must give at least nine labels, because the
            // header loop reads HeaderLabels[0] to HeaderLabels[8].
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPlanetDegree"), ref this.resources);

            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            uNPRow_1++;

            // uNPCountInRow is one less than the nine columns; the separator calls below receive
            // it and uNPCountInRow + 1.
            int uNPCountInRow = 8;

            for (int uNPI = 0; uNPI < 9; uNPI++)
            {
                uNPTextBlockOption = new TextBlock();
                // Header cells use ThemeColor03 and the size-22 font, and unlike the data cells
                // they get no margin.
                uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                uNPTextBlockOption.FontSize = fontSettings.TextSize22;
                uNPTextBlockOption.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                Grid.SetColumn(uNPTextBlockOption, uNPI);
                uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                uNPTextBlockOption.Text = this.HeaderLabels[uNPI];
                this.ChartGrid.Children.Add(uNPTextBlockOption);
            }

            // Degree strings and row numbers use TextFontSize. It is full size only when SignIndex is 0 or
            // 11 and 3 points smaller otherwise. The int cast truncates: a TextSize23 of 14.5
            // gives 14, or 11 after subtracting 3.
            if (this.SignIndex == 0 || this.SignIndex == 11)
            {
                this.TextFontSize = (int) this.fontSettings.TextSize23;
            }
            else
            {
                this.TextFontSize = (int) (this.fontSettings.TextSize23 - 3);
            }

            // uNPJ is the last data index, because the loop runs uNPJ + 1 times. With OptUNP off
            // it reads indexes 0 to 9, and with it on 0 to 12. Every per-planet array read below
            // needs at least that many entries.
            int uNPJ = 9;
            if (DallaRa.GlobalFunction.OptUNP)
            {
                uNPJ = 12;
            }

            for (int uNPI = 0; uNPI < uNPJ + 1; uNPI++)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                uNPRow_1++;

                uNPTextBlockOption = new TextBlock();

                uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                uNPTextBlockOption.FontSize = fontSettings.TextSize21;
                uNPTextBlockOption.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                Grid.SetColumn(uNPTextBlockOption, 0);
                uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
          
                // This table starts at planetNames[0], whereas BuildLatitudeTable starts at
                // planetNames[1].
                uNPTextBlockOption.Text = this.planetNames[uNPI];
                this.ChartGrid.Children.Add(uNPTextBlockOption);

                uNPTextBlockOption = new TextBlock();
                uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                uNPTextBlockOption.FontSize = fontSettings.TextSize23;
                uNPTextBlockOption.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                Grid.SetColumn(uNPTextBlockOption, 1);
                uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
         
                // RetroStates, DignityIndexes, RasiIndexes, NakshatraNumbers and HouseIndexes hold lookup indexes, not text.
                // Each value must be in range for the name table it selects from.
                uNPTextBlockOption.Text = this.aizk[this.RetroStates[uNPI]];
                this.ChartGrid.Children.Add(uNPTextBlockOption);

                uNPTextBlockOption = new TextBlock();
                uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                uNPTextBlockOption.FontSize = fontSettings.TextSize23;
                uNPTextBlockOption.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                Grid.SetColumn(uNPTextBlockOption, 2);
                uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
         
                uNPTextBlockOption.Text = this.aizl[this.DignityIndexes[uNPI]];
                this.ChartGrid.Children.Add(uNPTextBlockOption);

                uNPTextBlockOption = new TextBlock();
                uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                uNPTextBlockOption.FontSize = fontSettings.TextSize23;
                uNPTextBlockOption.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                Grid.SetColumn(uNPTextBlockOption, 3);
                uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                uNPTextBlockOption.Text = this.aizh[this.RasiIndexes[uNPI]];
                this.ChartGrid.Children.Add(uNPTextBlockOption);

                // FormatHourMinuteSecondRound writes its text into simParm through an out
                // parameter. It is called before the column-4 cell is created, so that cell can
                // show the result.
                this.degreeFormatter.FormatHourMinuteSecondRound(this.PlanetDegrees[uNPI], out simParm);

                uNPTextBlockOption = new TextBlock();
                uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                // The degree column and the column-6 number use TextFontSize together with TextFamily25,
                // unlike the other data columns.
                uNPTextBlockOption.FontSize = this.TextFontSize;
                uNPTextBlockOption.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                Grid.SetColumn(uNPTextBlockOption, 4);
                uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                uNPTextBlockOption.Text = simParm;
                this.ChartGrid.Children.Add(uNPTextBlockOption);

                uNPTextBlockOption = new TextBlock();
                uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                uNPTextBlockOption.FontSize = fontSettings.TextSize23;
                uNPTextBlockOption.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                Grid.SetColumn(uNPTextBlockOption, 5);
                uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                uNPTextBlockOption.Text = this.NakshatraNames2[this.NakshatraNumbers[uNPI]];
                this.ChartGrid.Children.Add(uNPTextBlockOption);

                uNPTextBlockOption = new TextBlock();
                uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                uNPTextBlockOption.FontSize = this.TextFontSize;
                uNPTextBlockOption.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                Grid.SetColumn(uNPTextBlockOption, 6);
                uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
    
                // CharanValues is shown as a plain number through ToString instead of being looked
                // up in a name table.
                uNPTextBlockOption.Text = this.CharanValues[uNPI].ToString();
                this.ChartGrid.Children.Add(uNPTextBlockOption);

                uNPTextBlockOption = new TextBlock();
                uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                uNPTextBlockOption.FontSize = fontSettings.TextSize23;
                uNPTextBlockOption.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                Grid.SetColumn(uNPTextBlockOption, 7);
                uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);

                uNPTextBlockOption.Text = this.aizg[this.HouseIndexes[uNPI]];
                this.ChartGrid.Children.Add(uNPTextBlockOption);

                uNPTextBlockOption = new TextBlock();
                uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                uNPTextBlockOption.FontSize = fontSettings.TextSize23;
                uNPTextBlockOption.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                Grid.SetColumn(uNPTextBlockOption, 8);
                uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);

                // Only the first ten rows read ajel, so ajel needs just ten entries. Rows 10 to
                // 12, which exist only when OptUNP is set, all show aizn[0].
                if (uNPI < 10)
                {
                    uNPTextBlockOption.Text = this.aizn[this.ajel[uNPI]];
                }
                else
                {
                    uNPTextBlockOption.Text = this.aizn[0];
                }
                this.ChartGrid.Children.Add(uNPTextBlockOption);
            }

            // With OptUNP off, uNPRow_1 is 10 here, so the vertical separators receive 0 and 11
            // (14 with OptUNP) together with the count 8.
            AddVerticalSeparators(ref ChartGrid, 0, uNPRow_1 + 1, uNPCountInRow);

            // 分隔線
            AddHorizontalSeparators(ref this.ChartGrid, new int[] { 0 }, uNPCountInRow + 1, 1);

            // The header row gets its own horizontal separator call at row 0; the data rows from 1
            // up to uNPRow_1 go through AddHorizontalSeparatorsFrom.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, uNPCountInRow + 1, uNPRow_1);

            // When FirstTabNo is 3 the ayanamsa row is omitted and the table ends at the last planet
            // row.
            if (FirstTabNo != 3)
            {
                // The ayanamsa row is added after the data-row separators have been placed, so it
                // gets its own separator calls at the end of this block.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                uNPRow_1++;

                // TextFontSize is recomputed from TextSize24 with the same SignIndex rule,
                // overwriting the value used by the data rows. It only sizes the value run below,
                // while the label run uses TextSize24 directly.
                if (this.SignIndex == 0 || this.SignIndex == 11)
                {
                    this.TextFontSize = (int) this.fontSettings.TextSize24;
                }
                else
                {
                    this.TextFontSize = (int) (this.fontSettings.TextSize24 - 3);
                }

                strMsg = "";
                var uNPRunInLine = new Run();

                // When FirstTabNo is 0 the label is shown with a fixed zero value, and neither AyanamsaIndex nor
                // AyanamsaDegree is read.
                if (FirstTabNo == 0)
                {
                    // AyanamsaSuffixes needs at least two entries, since index 1 supplies the
                    // label text in both branches.
                    simParm = this.AyanamsaSuffixes[1];

                    uNPTextBlockOption = new TextBlock();
                    Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                    Grid.SetColumn(uNPTextBlockOption, 0);
                    // One cell spans all nine columns and is left-aligned. It holds two Runs so
                    // the label and the value can use different fonts on the same line.
                    Grid.SetColumnSpan(uNPTextBlockOption, 9);

                    uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Left;
                    uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                    uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);

                    uNPRunInLine = new Run();
                    uNPRunInLine.FontFamily = fontSettings.TextFamily24;

                    uNPRunInLine.Text = simParm;
                    uNPRunInLine.FontSize = fontSettings.TextSize24;
                    uNPRunInLine.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    uNPTextBlockOption.Inlines.Add(uNPRunInLine);

                    uNPRunInLine = new Run();
                    uNPRunInLine.FontFamily = fontSettings.TextFamily25;

                    uNPRunInLine.Text = " : 00:00:00";
                    uNPRunInLine.FontSize = this.TextFontSize;
                    uNPRunInLine.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    uNPTextBlockOption.Inlines.Add(uNPRunInLine);
                    this.ChartGrid.Children.Add(uNPTextBlockOption);
                }
                else
                {
                    // Indexes below 10 each have their own name. From 10 on, AyanamsaNames[10] is
                    // followed by the offset number, so an AyanamsaIndex of 13 shows AyanamsaNames[10] +
                    // "3".
                    if (this.AyanamsaIndex < 10)
                    {
                        // AyanamsaNames needs at least eleven entries for the other branch,
                        // because index 10 serves every AyanamsaIndex from 10 upward.
                        simParm = this.AyanamsaNames[this.AyanamsaIndex] + " " + this.AyanamsaSuffixes[1] + " : ";
                    }
                    else
                    {
                        // The parentheses make the subtraction happen as integer arithmetic before
                        // the result is appended as text.
                        simParm = this.AyanamsaNames[10] + (this.AyanamsaIndex - 10) + " " + this.AyanamsaSuffixes[1] + " : ";
                    }

                    // AyanamsaDegree is formatted with its sign, so negative ayanamsa values stay
                    // distinguishable.
                    this.degreeFormatter.FormatSignedHms(this.AyanamsaDegree, out strMsg);

                    uNPTextBlockOption = new TextBlock();
                    Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                    Grid.SetColumn(uNPTextBlockOption, 0);
                    Grid.SetColumnSpan(uNPTextBlockOption, 9);

                    uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Left;
                    uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                    uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);

                    uNPRunInLine = new Run();
                    uNPRunInLine.FontFamily = fontSettings.TextFamily24;

                    uNPRunInLine.Text = simParm;
                    uNPRunInLine.FontSize = fontSettings.TextSize24;
                    uNPRunInLine.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    uNPTextBlockOption.Inlines.Add(uNPRunInLine);

                    uNPRunInLine = new Run();
                    uNPRunInLine.FontFamily = fontSettings.TextFamily25;

                    // strMsg holds the signed ayanamsa text that FormatSignedHms wrote just above.
                    uNPRunInLine.Text = " : " + strMsg;
                    uNPRunInLine.FontSize = this.TextFontSize;
                    uNPRunInLine.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    uNPTextBlockOption.Inlines.Add(uNPRunInLine);
                    this.ChartGrid.Children.Add(uNPTextBlockOption);
                }

                // The separators for this row use the range uNPRow_1 - 1 to uNPRow_1, covering the
                // last data row and the ayanamsa row. With OptUNP off that is 10 and 11.
                AddVerticalSeparators(ref this.ChartGrid, uNPRow_1 - 1, uNPRow_1, uNPCountInRow);

                AddHorizontalSeparators(ref ChartGrid, new int[] {uNPRow_1 - 1}, uNPCountInRow + 1, 1);
            }
        }

        /// <summary>
        /// Builds a header row from four tLatDistSpeed labels, then 9 data rows (12 with OptUNP).
        /// Each data row shows a planet name and three numeric values for indexes 1 to 9 (or 1 to
        /// 12). planetNames, degrees, Distances and DateNumbers must therefore hold at least 10 (or
        /// 13) entries. Exceptions are caught and reported in a message box in the same way as in
        /// BuildRulingPlanetsGrid.
        /// </summary>
        private void BuildLatitudeTable()
        {
            try
            {
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();

                var uNPViewboxMain = new Viewbox { Stretch = Stretch.Uniform };

                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                // The expanded resource needs at least four labels for HeaderLabels[0] to
                // HeaderLabels[3]. HeaderLabels is shared and overwritten here, so labels stored
                // by BuildPlanetDegreeTable do not survive.
                this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tLatDistSpeed"), ref this.resources);

                int uNPRow_1 = -1;

                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                uNPRow_1++;

                for (int i2 = 0; i2 < 4; i2++)
                {
                    TextBlock uNPTextBlockOption = new TextBlock();
                    uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    uNPTextBlockOption.FontSize = fontSettings.TextSize22;
                    uNPTextBlockOption.FontFamily = this.fontSettings.TextFamily22;
                    Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                    Grid.SetColumn(uNPTextBlockOption, i2);
                    uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                    uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                    uNPTextBlockOption.Text = this.HeaderLabels[i2];
                    this.ChartGrid.Children.Add(uNPTextBlockOption);
                }

                int uNPRowNum = 9;
                if (DallaRa.GlobalFunction.OptUNP)
                {
                    uNPRowNum = 12;
                }

                // This is the same SignIndex rule as in the degree table; here TextFontSize sizes
                // all three numeric columns.
                if (this.SignIndex == 0 || this.SignIndex == 11)
                {
                    this.TextFontSize = (int) this.fontSettings.TextSize23;
                }
                else
                {
                    this.TextFontSize = (int) (this.fontSettings.TextSize23 - 3);
                }

                // i2 starts at 1 and includes uNPRowNum, so index 0 of every array is skipped.
                // Because row 0 is the header, the grid row always equals i2: index 1 lands in row
                // 1.
                for (int i2 = 1; i2 <= uNPRowNum; i2++)
                {
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                    uNPRow_1++;

                    var uNPTextBlockOption = new TextBlock();
                    uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    uNPTextBlockOption.FontSize = this.fontSettings.TextSize21;
                    uNPTextBlockOption.FontFamily = this.fontSettings.TextFamily21;
                    Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                    Grid.SetColumn(uNPTextBlockOption, 0);
                    uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                    uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                    uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
          
                    uNPTextBlockOption.Text = this.planetNames[i2];
                    this.ChartGrid.Children.Add(uNPTextBlockOption);

                    uNPTextBlockOption = new TextBlock();
                    uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    uNPTextBlockOption.FontSize = this.TextFontSize;
                    // All three numeric columns use TextFamily25 with TextFontSize, while only the
                    // name column uses the size-21 font.
                    uNPTextBlockOption.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                    Grid.SetColumn(uNPTextBlockOption, 1);
                    uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                    uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                    uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                
                    // Zero and positive values get one leading space, and negative values are
                    // shown exactly as formatted. Zero counts as non-negative.
                    if (this.degrees[i2] < 0)
                    {
                        uNPTextBlockOption.Text = this.degreeFormatter.FormatDegreeTimeSpan(this.degrees[i2]);
                    }
                    else
                    {
                        uNPTextBlockOption.Text = " " + this.degreeFormatter.FormatDegreeTimeSpan(this.degrees[i2]);
                    }
                    this.ChartGrid.Children.Add(uNPTextBlockOption);
                  
                    uNPTextBlockOption = new TextBlock();
                    uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    uNPTextBlockOption.FontSize = this.TextFontSize;
                    uNPTextBlockOption.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                    Grid.SetColumn(uNPTextBlockOption, 2);
                    uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                    uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                    uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);

                    // The format "00.00000" forces at least two integer digits and exactly five
                    // decimals, rounding the rest. For example, 1.5 shows as "01.50000",
                    // 123.456789 as "123.45679" and -0.25 as "-00.25000". The decimal separator
                    // follows the current culture.
                    uNPTextBlockOption.Text = string.Format("{0:00.00000}", this.Distances[i2]);
                    this.ChartGrid.Children.Add(uNPTextBlockOption);

                    uNPTextBlockOption = new TextBlock();
                    uNPTextBlockOption.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    uNPTextBlockOption.FontSize = this.TextFontSize;
                    uNPTextBlockOption.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(uNPTextBlockOption, uNPRow_1);
                    Grid.SetColumn(uNPTextBlockOption, 3);
                    uNPTextBlockOption.HorizontalAlignment = HorizontalAlignment.Center;
                    uNPTextBlockOption.VerticalAlignment = VerticalAlignment.Center;
                    uNPTextBlockOption.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);

                    // DateNumbers follows the same leading-space rule as the degrees column.
                    if (this.DateNumbers[i2] < 0)
                    {
                        uNPTextBlockOption.Text = this.degreeFormatter.FormatDegreeTimeSpan(this.DateNumbers[i2]);
                    }
                    else
                    {
                        uNPTextBlockOption.Text = " " + this.degreeFormatter.FormatDegreeTimeSpan(this.DateNumbers[i2]);
                    }
                    this.ChartGrid.Children.Add(uNPTextBlockOption);
                }

                // As in the other builders, ColumnCount is one less than the number of columns,
                // here four.
                int ColumnCount = 3;

                // After the loop uNPRow_1 is 9 (12 with OptUNP), so the vertical separators
                // receive 0 and 10 (13).
                AddVerticalSeparators(ref ChartGrid, 0, uNPRow_1 + 1, ColumnCount);

                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, ColumnCount + 1, 1);

                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, ColumnCount + 1, uNPRow_1);
            }
            catch (Exception ex)
            {
                String strMsg = ex.Message +
                                " " + new System.Diagnostics.StackFrame().GetMethod().Name;
                MessageBox.Show(strMsg);
            }
        }
    }
}
