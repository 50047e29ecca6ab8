/*
 * Builds one of three tables in the control's shared ChartGrid, and each method first clears the
 * grid's children, rows and columns so that only the last table drawn remains. Every table follows
 * the same path: it expands a resource string through GlobalState.ExpandTemplateSegments into
 * HeaderLabels, adds one styled TextBlock per cell placed with Grid.SetRow and Grid.SetColumn, and
 * then draws rule lines with AddVerticalSeparators, AddHorizontalSeparators and
 * AddHorizontalSeparatorsFrom. DisplayPlanetDegrees lays out two header rows over 249 data rows in
 * seven columns. DisplayKarakas and DisplayAvasthas lay out one header row over nine planet rows.
 * The index and label arrays they read are fields that must already hold data when a method is
 * called, and only the last two methods catch exceptions, which they report in a MessageBox.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using System.Resources;
using Systemdiagrams = System.Windows.Shapes;


namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// 惑星度数情報を表示
        /// </summary>
        private void DisplayPlanetDegrees()
        {
            //グリッド初期化
            this.ChartGrid.Children.Clear();
            // Row and column definitions are cleared together with the children because a table
            // left from an earlier call would otherwise keep its row count and column widths, and
            // the new cells would be placed into that old layout.
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();

            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;


            //項目数分の追加
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // With the column added just above, the grid gets seven equal star-width columns,
            // indexed 0 to 6. Column 0 holds the item number, columns 1 to 4 hold looked-up texts,
            // and columns 5 and 6 hold formatted values.
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock txt;

            // rowCount starts at -1 and is incremented right after each RowDefinition is added, so
            // it always holds the index of the newest row. The first data row added gets index 0.
            int rowCount = -1;

            //惑星度数の表タイトル情報取得
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tKPTable"), ref this.resources);


            //データ行の追加
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            // rowCount becomes 0, so the loop below fills the first header row.
            rowCount++;

            // The first header row reads HeaderLabels[0] to [6], one label per column. The second
            // row reads indexes 7, 8 and 9, so the tKPTable template must expand to at least ten
            // entries or an index exception escapes, because this method has no catch.
            for (int i = 0; i <= 6; i++)
            {
                // Header cells use TextSize22, TextFamily22 and ThemeColor03. Each cell gets its
                // own new SolidColorBrush instead of sharing one.
                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize22;
                txt.FontFamily = this.fontSettings.TextFamily22;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, i);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                txt.Text = this.HeaderLabels[i];
                this.ChartGrid.Children.Add(txt);
            }


            //データ行の追加
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowCount++;
            // The second header row puts the same HeaderLabels[7] text in columns 1, 2 and 3, a
            // shared caption over the three aizg columns. Columns 0 and 4 stay empty in this row.
            for (int i = 1; i <= 3; i++)
            {
                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize22;
                txt.FontFamily = this.fontSettings.TextFamily22;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, i);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                txt.Text = this.HeaderLabels[7];
                this.ChartGrid.Children.Add(txt);
            }


            // The caption for column 5 in the second header row.
            txt = new TextBlock();
            txt.FontSize = this.fontSettings.TextSize22;
            txt.FontFamily = this.fontSettings.TextFamily22;
            txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(txt, rowCount);
            Grid.SetColumn(txt, 5);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
            txt.Text = this.HeaderLabels[8];
            this.ChartGrid.Children.Add(txt);

            // The caption for column 6 in the second header row. With it, the header layout is
            // complete and rowCount is 1.
            txt = new TextBlock();
            txt.FontSize = this.fontSettings.TextSize22;
            txt.FontFamily = this.fontSettings.TextFamily22;
            txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(txt, rowCount);
            Grid.SetColumn(txt, 6);
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
            txt.Text = this.HeaderLabels[9];
            this.ChartGrid.Children.Add(txt);
            

            //データ項目
            string tstr = "";

            //表の種類によって文字を小さくする
            if (this.SignIndex == 0 || this.SignIndex == 11)
            {
                // TextFontSize sizes the item number and the two formatted-value columns. The other data
                // columns always use TextSize23. The cast to int truncates, so a TextSize23 of
                // 20.5 gives 20 here.
                this.TextFontSize = (int)this.fontSettings.TextSize23;
            }
            else
            {
                // Any SignIndex other than 0 and 11 makes these columns three points smaller. For
                // example, a TextSize23 of 20.5 becomes 17.5, which the cast truncates to 17.
                this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3);
            }


            // Data rows use indexes 1 to 249, and index 0 of each source array is never read.
            // FirstPlanetIndexes, SecondPlanetIndexes, ThirdPlanetIndexes, RasiIndexes, PlanetDegrees and
            // DateNumbers therefore need at least 250 elements. With the two header rows, the grid
            // ends with 251 rows and rowCount ends at 250.
            for (int i = 1; i <= 249; i++)
            {
                //データ行の追加
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                // After the increment, rowCount equals the new row's index. For i = 1 that is row
                // 2, so data row i always sits in grid row i + 1.
                rowCount++;

                //項目番号

                txt = new TextBlock();
                txt.FontSize = this.TextFontSize;
                txt.FontFamily = this.fontSettings.TextFamily25;
                // The item number uses TextFontSize and TextFamily25 in ThemeColor05, which sets
                // it apart from the value cells in ThemeColor10.
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                // The row's visible number is the loop index itself, 1 to 249, not a value taken
                // from the data arrays.
                txt.Text = i.ToString();
                this.ChartGrid.Children.Add(txt);



                //データ項目１
                txt = new TextBlock();
                // Columns 1 to 4 always use TextSize23, so the SignIndex-based size change does
                // not reach them.
                txt.FontSize = this.fontSettings.TextSize23;
                txt.FontFamily = this.fontSettings.TextFamily23;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 1);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                // FirstPlanetIndexes[i] is used as an index into aizg, so every stored value must
                // be within aizg's bounds. Columns 2 and 3 do the same lookup with
                // SecondPlanetIndexes and ThirdPlanetIndexes.
                txt.Text = this.aizg[this.FirstPlanetIndexes[i]];
                this.ChartGrid.Children.Add(txt);



                //データ項目２
                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize23;
                txt.FontFamily = this.fontSettings.TextFamily23;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 2);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                // Same aizg lookup as column 1, driven by SecondPlanetIndexes.
                txt.Text = this.aizg[this.SecondPlanetIndexes[i]];
                this.ChartGrid.Children.Add(txt);


                //データ項目３
                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize23;
                txt.FontFamily = this.fontSettings.TextFamily23;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 3);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                // Same aizg lookup, driven by ThirdPlanetIndexes.
                txt.Text = this.aizg[this.ThirdPlanetIndexes[i]];
                this.ChartGrid.Children.Add(txt);



                //データ項目４
                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize23;
                txt.FontFamily = this.fontSettings.TextFamily23;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 4);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                // Column 4 looks its text up in aizi instead of aizg, using RasiIndexes as the index
                // source.
                txt.Text = this.aizi[this.RasiIndexes[i]];
                this.ChartGrid.Children.Add(txt);



                //データ項目５
                if (this.degreeFormatter == null)
                {
                    // The formatter is created on first use and kept in the field. Later rows and
                    // later calls to this method reuse the same instance.
                    this.degreeFormatter = new CalculationHelpers();
                }

                // The formatted text comes back through the out parameter tstr. Because an out
                // argument must be assigned by the callee, the empty initial value of tstr never
                // reaches a cell.
                this.degreeFormatter.FormatHourMinuteSecondRound(this.PlanetDegrees[i], out tstr);


                txt = new TextBlock();
                txt.FontSize = this.TextFontSize;
                txt.FontFamily = this.fontSettings.TextFamily25;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 5);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                // The value column uses TextFontSize and TextFamily25, like the item number, so it
                // also shrinks when SignIndex is neither 0 nor 11.
                txt.Text = tstr;
                this.ChartGrid.Children.Add(txt);



                //データ項目６
                this.degreeFormatter.FormatHourMinuteSecondRound(this.DateNumbers[i], out tstr);

                // The column 6 text is DateNumbers[i], formatted above by the same method used for
                // PlanetDegrees. The formatter is guaranteed to exist here because the column 5
                // step ran first in this iteration.
                txt = new TextBlock();
                txt.FontSize = this.TextFontSize;
                txt.FontFamily = this.fontSettings.TextFamily25;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 6);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                txt.Text = tstr;
                this.ChartGrid.Children.Add(txt);
            }

            //罫線
            int maxc = 6;

            // rowCount holds the last row index (250), so rowCount + 1 passes the total row count
            // of 251. maxc is the last column index, 6.
            AddVerticalSeparators(ref this.ChartGrid, 0, rowCount + 1, maxc);
            // Here maxc + 1 is the column count, 7, and the array names row 1, the second header
            // row. The call that follows starts its lines at row 2, the first data row, and runs
            // through rowCount.
            AddHorizontalSeparators(ref this.ChartGrid, new int[] { 1 }, maxc + 1, 1);

            //罫線横
            AddHorizontalSeparatorsFrom(ref this.ChartGrid, 2, maxc + 1, rowCount);
        }

        /// <summary>
        /// Builds a three-column table with a header row and nine planet rows: the planet name, the
        /// entry of KarakaTitles at the planet's position, and a KarakaSubLabels entry chosen by
        /// KarakaIndexes. Any exception is caught and shown in a message box tagged DispKaraka(),
        /// which can leave the grid partly filled.
        /// </summary>
        private void DisplayKarakas()
        {
            Viewbox viewbox;
            TextBlock txt;

            int rowCount;
            // A byte counter is enough because the loop only runs from 1 to 9.
            byte i;

            try
            {
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();

                viewbox = new Viewbox();
                viewbox.Stretch = Stretch.Uniform;

                //項目数分の追加
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // Three equal star-width columns: planet, title, and sub-label.
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                // As in the degree table, rowCount tracks the last filled row. Here, though, the
                // rows already exist, so it only selects a row and does not add one.
                rowCount = -1;

                //行数追加
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                // All ten rows, one header row plus nine planet rows, are added up front, so the
                // row count is fixed at 10. The degree table instead adds a row for each entry.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());

                //カラカ表のタイトル情報取得
                this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tKarak"), ref this.resources);

                //カラカ種類表現

                rowCount++;

                // Header cells here are left-aligned, unlike the centred cells of the degree
                // table. The tKarak template must expand to at least three labels.
                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize22;
                txt.FontFamily = this.fontSettings.TextFamily22;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                txt.Text = this.HeaderLabels[0];
                this.ChartGrid.Children.Add(txt);




                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize22;
                txt.FontFamily = this.fontSettings.TextFamily22;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 1);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                txt.Text = this.HeaderLabels[1];
                this.ChartGrid.Children.Add(txt);



                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize22;
                txt.FontFamily = this.fontSettings.TextFamily22;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 2);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                txt.Text = this.HeaderLabels[2];
                this.ChartGrid.Children.Add(txt);


                // i runs from 1 to 9, and each pass increments rowCount first, so planet i lands
                // in grid row i below the header in row 0.
                for (i = 1; i <= 9; i++)
                {
                    rowCount++;

                    txt = new TextBlock();
                    txt.FontSize = this.fontSettings.TextSize21;
                    txt.FontFamily = this.fontSettings.TextFamily21;
                    txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    Grid.SetRow(txt, rowCount);
                    Grid.SetColumn(txt, 0);
                    txt.HorizontalAlignment = HorizontalAlignment.Left;
                    txt.VerticalAlignment = VerticalAlignment.Center;
                    txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    // planetNames is read one-based with i from 1 to 9, so it needs at least ten
                    // entries, and entry 0 is not shown.
                    txt.Text = this.planetNames[i];
                    this.ChartGrid.Children.Add(txt);



                    txt = new TextBlock();
                    txt.FontSize = this.fontSettings.TextSize23;
                    txt.FontFamily = this.fontSettings.TextFamily23;
                    txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(txt, rowCount);
                    Grid.SetColumn(txt, 1);
                    txt.HorizontalAlignment = HorizontalAlignment.Left;
                    txt.VerticalAlignment = VerticalAlignment.Center;
                    txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    // KarakaTitles is read zero-based (i - 1), so row 1 shows entry 0 and row 9
                    // shows entry 8. The title follows the row position, not the planet's data.
                    txt.Text = this.KarakaTitles[i - 1];
                    this.ChartGrid.Children.Add(txt);



                    txt = new TextBlock();
                    txt.FontSize = this.fontSettings.TextSize23;
                    txt.FontFamily = this.fontSettings.TextFamily23;
                    txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(txt, rowCount);
                    Grid.SetColumn(txt, 2);
                    txt.HorizontalAlignment = HorizontalAlignment.Left;
                    txt.VerticalAlignment = VerticalAlignment.Center;
                    txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    // KarakaIndexes stores one-based values, and subtracting 1 turns them into
                    // zero-based KarakaSubLabels indexes. For example, KarakaIndexes[3] = 5 shows
                    // KarakaSubLabels[4]. A stored 0 gives index -1, which throws and is reported
                    // by the catch below.
                    txt.Text = this.KarakaSubLabels[this.KarakaIndexes[i] - 1];
                    this.ChartGrid.Children.Add(txt);
                }

                //罫線
                int maxc = 2;

                // rowCount ends at 9, so 10 rows are passed, and maxc = 2 is the last column
                // index.
                AddVerticalSeparators(ref this.ChartGrid, 0, rowCount + 1, maxc);
                // new int[1] is a one-element array holding 0, so the header rule goes under row
                // 0. The degree table passes row 1 because its header is two rows tall. The next
                // call then starts at row 1.
                AddHorizontalSeparators(ref this.ChartGrid, new int[1], maxc + 1, 1);

                //罫線横
                AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, maxc + 1, rowCount);
            }
            catch (Exception e)
            {
                // The method tag is appended to the exception text so the dialog shows which table
                // failed.
                MessageBox.Show(e.Message + " DispKaraka()");
            }
        }

        /// <summary>
        /// Builds a four-column table with a header row and nine planet rows. Each row shows the
        /// planet name and three labels taken from AvasthaTitles, SecondaryAvasthaLabels and
        /// TertiaryAvasthaLabels, each through its own index array. Any exception is caught and
        /// shown in a message box tagged DispAvastha().
        /// </summary>
        private void DisplayAvasthas()
        {
            Viewbox viewbox;
            TextBlock txt;

            int rowCount;
            byte i;

            try
            {
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();

                viewbox = new Viewbox();
                viewbox.Stretch = Stretch.Uniform;

                //項目数分の追加
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // Four equal star-width columns: the planet plus three label columns.
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                rowCount = -1;

                //行数追加
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                // As in the karaka table, ten rows are fixed: one header row and nine planet rows.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());

                //アバスタ表のタイトル情報取得
                this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tAvasta"), ref this.resources);

                //アバスタ種類表現

                rowCount++;

                // Header labels 0 to 3 fill the four columns, so the tAvasta template must expand
                // to at least four entries.
                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize22;
                txt.FontFamily = this.fontSettings.TextFamily22;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                txt.Text = this.HeaderLabels[0];
                this.ChartGrid.Children.Add(txt);




                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize22;
                txt.FontFamily = this.fontSettings.TextFamily22;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 1);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                txt.Text = this.HeaderLabels[1];
                this.ChartGrid.Children.Add(txt);



                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize22;
                txt.FontFamily = this.fontSettings.TextFamily22;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 2);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                txt.Text = this.HeaderLabels[2];
                this.ChartGrid.Children.Add(txt);



                txt = new TextBlock();
                txt.FontSize = this.fontSettings.TextSize22;
                txt.FontFamily = this.fontSettings.TextFamily22;
                txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(txt, rowCount);
                Grid.SetColumn(txt, 3);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                txt.Text = this.HeaderLabels[3];
                this.ChartGrid.Children.Add(txt);


                // Same row scheme as the karaka table: planet i goes in grid row i, and
                // planetNames is read one-based.
                for (i = 1; i <= 9; i++)
                {
                    rowCount++;

                    txt = new TextBlock();
                    txt.FontSize = this.fontSettings.TextSize21;
                    txt.FontFamily = this.fontSettings.TextFamily21;
                    txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    Grid.SetRow(txt, rowCount);
                    Grid.SetColumn(txt, 0);
                    txt.HorizontalAlignment = HorizontalAlignment.Left;
                    txt.VerticalAlignment = VerticalAlignment.Center;
                    txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    txt.Text = this.planetNames[i];
                    this.ChartGrid.Children.Add(txt);



                    txt = new TextBlock();
                    txt.FontSize = this.fontSettings.TextSize23;
                    txt.FontFamily = this.fontSettings.TextFamily23;
                    txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(txt, rowCount);
                    Grid.SetColumn(txt, 1);
                    txt.HorizontalAlignment = HorizontalAlignment.Left;
                    txt.VerticalAlignment = VerticalAlignment.Center;
                    txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    // FirstAvasthaIndexes[i] is used directly as an index into AvasthaTitles, with
                    // no offset, so its values are zero-based, unlike the minus-one lookup in the
                    // karaka table.
                    txt.Text = this.AvasthaTitles[this.FirstAvasthaIndexes[i]];
                    this.ChartGrid.Children.Add(txt);



                    txt = new TextBlock();
                    txt.FontSize = this.fontSettings.TextSize23;
                    txt.FontFamily = this.fontSettings.TextFamily23;
                    txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(txt, rowCount);
                    Grid.SetColumn(txt, 2);
                    txt.HorizontalAlignment = HorizontalAlignment.Left;
                    txt.VerticalAlignment = VerticalAlignment.Center;
                    txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    // The column 2 text is the SecondaryAvasthaLabels entry at the index stored in
                    // ajhe[i]. Each stored value must be within the label array's bounds.
                    txt.Text = this.SecondaryAvasthaLabels[this.ajhe[i]];
                    this.ChartGrid.Children.Add(txt);


                    txt = new TextBlock();
                    txt.FontSize = this.fontSettings.TextSize23;
                    txt.FontFamily = this.fontSettings.TextFamily23;
                    txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(txt, rowCount);
                    Grid.SetColumn(txt, 3);
                    txt.HorizontalAlignment = HorizontalAlignment.Left;
                    txt.VerticalAlignment = VerticalAlignment.Center;
                    txt.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    // The column 3 text is the TertiaryAvasthaLabels entry at
                    // ThirdAvasthaIndexes[i], again used directly as an index.
                    txt.Text = this.TertiaryAvasthaLabels[this.ThirdAvasthaIndexes[i]];
                    this.ChartGrid.Children.Add(txt);

                }

                //罫線
                int maxc = 3;

                // rowCount ends at 9, giving 10 rows, and maxc = 3 is the last of the four column
                // indexes.
                AddVerticalSeparators(ref this.ChartGrid, 0, rowCount + 1, maxc);
                // The rule goes under header row 0, as in the karaka table, spanning the four
                // columns. The next call draws the data-row lines from row 1 through rowCount.
                AddHorizontalSeparators(ref this.ChartGrid, new int[1], maxc + 1, 1);

                //罫線横
                AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, maxc + 1, rowCount);
            }
            catch (Exception e)
            {
                // The tag DispAvastha() identifies this table in the error dialog. The exception
                // is not rethrown, so the caller carries on with whatever cells were already
                // added.
                MessageBox.Show(e.Message + " DispAvastha()");
            }
        }
    }
}
