/*
 * Builds a fixed reference table in ChartGrid: a header row of sign names, a first column of
 * seventeen row labels built from localized resources, and seventeen value rows filled from
 * twelve-entry byte tables. BuildChart clears the grid, creates thirteen columns and sets
 * TextFontSize from SignIndex. It then writes the header row, then the label column, then walks
 * the twelve value columns from top to bottom, and finally hands the final row index and column
 * count to the separator helpers. Each value cell reads its byte table at the same column
 * position, so every table needs at least twelve entries, and each entry must be a valid index
 * into the name array it feeds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope;

public sealed partial class LeoPlanetDegree : UserControl
{
    /// <summary>
    /// Rebuilds the whole table on every call from the byte tables and resource strings, with no
    /// input other than SignIndex, fontSettings and the name arrays. Because it creates WPF
    /// elements and attaches them to ChartGrid, it must run on the thread that owns ChartGrid.
    /// </summary>
    private void                BuildChart()
    {
        int columnIndex;
        // Children, row definitions and column definitions are all cleared first, so a second call
        // replaces the table instead of stacking new cells and definitions on top of the old ones.
        ChartGrid.Children.Clear();
        ChartGrid.RowDefinitions.Clear();
        ChartGrid.ColumnDefinitions.Clear();

        Viewbox viewbox = new() { Stretch = Stretch.Uniform };

        // Adds thirteen columns that share the width equally (the default star width): column 0
        // holds the row labels and columns 1 through 12 hold the values, which is why every value
        // cell below is placed at column + 1.
        for ( columnIndex = 0; columnIndex < 13; columnIndex++ )
        {
            ChartGrid.ColumnDefinitions.Add( new ColumnDefinition() );
        }                  // for

        // Tables for SignIndex 0 and 11 use the full size 23. All others use it reduced by 3. TextFontSize
        // only affects the lunar-day and number cells, which use TextFamily25.
        if ( SignIndex == 0 || SignIndex == 11 ) TextFontSize = ( int ) fontSettings.TextSize23;
        else TextFontSize = ( int ) ( fontSettings.TextSize23 - 3 );

        // One variable is reused for every cell, but each step assigns a fresh TextBlock before
        // adding it. An element can have only one parent, so adding the same instance twice would
        // throw.
        TextBlock cell;

        // Each table below holds twelve entries, one per value column: value column c reads entry
        // c of every table. Most entries are indices into a name array rather than display text,
        // so changing an entry changes which name appears in that single cell.
        byte[] monthIndices = {7, 8, 3, 9, 2, 5, 10, 6, 4, 1, 0, 11};
        // Starting lunar-day numbers, printed directly rather than used as indices. Each start is
        // expanded into a three-number string inside the column loop.
        byte[] tithiStarts = {1, 5, 2, 2, 3, 5, 4, 1, 3, 4, 3, 5};
        // The largest entry is 6, so ajat must hold at least seven names or the weekday row throws
        // IndexOutOfRangeException.
        byte[] weekdayIndices = {0, 6, 1, 3, 6, 6, 4, 5, 5, 2, 4, 5};
        // The largest entry is 26, so NakshatraNames3 must hold at least twenty-seven names.
        byte[] nakshatraIndices = {9, 12, 14, 16, 18, 21, 23, 26, 1, 3, 5, 8};
        // The largest entry is again 26, so YogaNames needs at least twenty-seven entries as well.
        byte[] yogaIndices = {0, 23, 18, 12, 7, 23, 23, 16, 14, 26, 9, 14};
        // The largest entry is 10, so aizx needs at least eleven entries.
        byte[] karanaIndices = {0, 7, 2, 9, 0, 2, 3, 4, 3, 7, 10, 8};
        // Printed as plain numbers in the number row, not looked up in any array.
        byte[] praharNumbers = {1, 4, 3, 1, 1, 1, 4, 1, 1, 4, 3, 4};
        // The ten sign tables index RasiNames, and their entries range from 0 to 11, so RasiNames
        // needs at least twelve names. The tables feed rows 8 through 17 in the order 1 to 10.
        byte[] rasiIndices1 = {0, 1, 3, 6, 11, 11, 5, 7, 8, 10, 2, 4};
        byte[] rasiIndices2 = {3, 7, 11, 4, 8, 0, 5, 9, 6, 10, 1, 2};
        byte[] rasiIndices3 = {0, 5, 10, 4, 9, 2, 8, 1, 11, 4, 8, 10};
        byte[] rasiIndices4 = {0, 8, 8, 11, 7, 7, 11, 8, 5, 7, 2, 10};
        byte[] rasiIndices5 = {4, 8, 0, 5, 9, 1, 6, 10, 7, 11, 2, 3};
        byte[] rasiIndices6 = {1, 5, 9, 2, 6, 11, 3, 7, 4, 8, 1, 10};
        byte[] rasiIndices7 = {5, 9, 1, 6, 10, 2, 7, 11, 8, 0, 3, 4};
        byte[] rasiIndices8 = {6, 9, 2, 7, 11, 3, 8, 0, 10, 1, 4, 5};
        byte[] rasiIndices9 = {2, 6, 10, 3, 7, 11, 4, 3, 5, 9, 0, 1};
        byte[] rasiIndices10 = {7, 9, 3, 8, 0, 4, 9, 1, 10, 2, 5, 6};

        // Starting at -1 and incrementing right after each RowDefinition is added keeps row equal
        // to the index of the newest row. Here it becomes 0 for the header row.
        int row = -1;
        ChartGrid.RowDefinitions.Add( new RowDefinition() );
        row++;

        int headerIndex;
        // One header cell per RasiNames entry, placed from column 1 onward, so the cell above the
        // label column stays empty.
        for ( headerIndex = 0; headerIndex < RasiNames.Length; headerIndex++ )
        {
            // Header cells use size 22 and ThemeColor03. Labels use ThemeColor05 and values use
            // ThemeColor10, so the three kinds of cell stay visually apart.
            cell = new() { FontSize = fontSettings.TextSize22, FontFamily = fontSettings.TextFamily22, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor03 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, headerIndex + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            // Every cell in the table gets the same left and right margins, read from marginLeft
            // and marginRight, and no top or bottom margin.
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            cell.Text = RasiNames[ headerIndex ];
            ChartGrid.Children.Add( cell );

        }               // for headerIndex

        int labelIndex;
        string tithiText;
        byte tithi;
        int column;
        // Holds the number of value columns only. The label column is added back where the
        // horizontal separators need the full width.
        int columnCount;
        // The labels are joined with SegmentSeparator and then expanded again, so TableLabels comes out
        // as an array with one label per data row. Entries 4 through 9 of "lGhatak" are split on
        // '-', so those resource strings must contain a hyphen wherever index [1] is read,
        // otherwise indexing throws. Entry 7 is used three times: twice with a prefix from
        // "AstroShortSexNm" and once from its second half.
        TableLabels = GlobalState.ExpandTemplateSegments(
            GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 0 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 1 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 2 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 3 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 4 ].Split( new char[] { '-' } ) [ 0 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 4 ].Split( new char[] { '-' } ) [ 1 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 5 ].Split( new char[] { '-' } ) [ 0 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 6 ].Split( new char[] { '-' } ) [ 0 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 6 ].Split( new char[] { '-' } ) [ 1 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "AstroShortSexNm" ), ref resources )[ 0 ] + " " + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 7 ].Split( new char[] { '-' } ) [ 0 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "AstroShortSexNm" ), ref resources )[ 1 ] + " " + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 7 ].Split( new char[] { '-' } ) [ 0 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 7 ].Split( new char[] { '-' } ) [ 1 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 8 ].Split( new char[] { '-' } ) [ 0 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 8 ].Split( new char[] { '-' } ) [ 1 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 9 ].Split( new char[] { '-' } ) [ 0 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 9 ].Split( new char[] { '-' } ) [ 1 ]
            + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments( resources.GetString( "GhatakTablesNm" ), ref resources )[ 0 ] + GlobalState.ExpandTemplateSegments( resources.GetString( "lGhatak" ), ref resources )[ 10 ], ref resources );

        // One label row is added per entry in TableLabels, in order. The per-column loop below fills rows
        // 1 through 17 in a fixed order: month, lunar days, weekday, mansion, yoga, TableLabels entry
        // six, number, then ten sign rows. The label list must keep that same order and count of
        // 17, or labels and values will sit on different rows.
        for ( labelIndex = 0; labelIndex < TableLabels.Length; labelIndex++ )
        {
            // The row definition is added before row is incremented, so each label lands on a row
            // that already exists. With seventeen labels the loop ends with row equal to 17.
            ChartGrid.RowDefinitions.Add( new RowDefinition() );
            row++;
            // Labels use the fixed size 22 text settings and never TextFontSize, so the
            // SignIndex-dependent size does not shrink them.
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor05 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, 0 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            cell.Text = TableLabels[ labelIndex ];
            ChartGrid.Children.Add( cell );

        }               // for labelIndex

        // The value loop sets row itself at the start of every column. This reset only clears the
        // value left by the label loop.
        row = 0;
        tithiText = "";
        // Columns form the outer loop and rows the inner one: all seventeen cells of value column
        // 1 are added before any cell of column 2. Row 1 is month, 2 lunar days, 3 weekday, 4
        // mansion, 5 yoga, 6 the aizx entry, 7 number, and 8 through 17 the ten sign rows.
        for ( column = 0; column < 12; column++ )
        {
            // Resetting to 1 per column lines each column's first value up with the first label
            // row, directly under the header.
            row = 1;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            // Month row: the byte table gives a position in ajas, so the text shown is whatever
            // ajas holds at that position.
            cell.Text = ajas[ monthIndices[ column ] ];
            ChartGrid.Children.Add( cell );

            // The lunar-day cell shows three numbers five apart, starting from this column's start
            // value. For column 0 the start is 1, giving "1-6-11". For column 1 the start is 5,
            // giving "5-10-15".
            tithi = tithiStarts[ column ];
            tithiText = tithi.ToString();

            tithi += 5;
            // Keeps each number in the range 1 to 30 by wrapping past 30: a hypothetical 28 plus 5
            // is 33, which becomes 3. The check runs after each step, so the third number wraps
            // from the already wrapped second.
            if ( tithi > 30 ) tithi -= 30;
            tithiText = tithiText + "-" + tithi.ToString();

            tithi += 5;
            if ( tithi > 30 ) tithi -= 30;
            tithiText = tithiText + "-" + tithi.ToString();

            // Row advances to 2. This cell's text depends only on tithiStarts, not on any name
            // array.
            row++;
            // Lunar days use TextFontSize and TextFamily25, unlike the neighbouring text rows.
            cell = new() { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            cell.Text = tithiText;
            ChartGrid.Children.Add( cell );

            // The weekday row is at row 3.
            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            // Weekday row: the text comes from ajat at the position given by weekdayIndices for
            // this column.
            cell.Text = ajat[ weekdayIndices[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            // The mansion row (row 4) reads NakshatraNames3. Column 0 shows entry 9 and column 8
            // shows entry 1.
            cell.Text = NakshatraNames3[ nakshatraIndices[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            // The yoga row (row 5) reads YogaNames. Columns 5 and 6 both use entry 23, so the same
            // name appears twice side by side.
            cell.Text = YogaNames[ yogaIndices[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            // Row 6 reads aizx. Columns 0 and 4 both use entry 0, and entry 7 appears in columns 1
            // and 9.
            cell.Text = aizx[ karanaIndices[ column ] ];
            ChartGrid.Children.Add( cell );

            // The number row is row 7. Like the lunar-day row, it takes TextFontSize and
            // TextFamily25 instead of the fixed size 22 settings.
            row++;
            cell = new() { FontSize = TextFontSize, FontFamily = fontSettings.TextFamily25, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            // The byte converts to decimal text with no lookup, so column 1 shows "4" and column 3
            // shows "1".
            cell.Text = praharNumbers[ column ].ToString();
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            // The first of ten sign rows (row 8). Every sign row looks up RasiNames with its own
            // table, so a name can repeat within one row, as entry 11 does in columns 4 and 5
            // here.
            cell.Text = RasiNames[ rasiIndices1[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            // Sign row 9, driven by rasiIndices2.
            cell.Text = RasiNames[ rasiIndices2[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            cell.Text = RasiNames[ rasiIndices3[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            // Sign row 11. rasiIndices4 uses entry 8 in columns 1, 2 and 7, so that name appears
            // three times in this row.
            cell.Text = RasiNames[ rasiIndices4[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            cell.Text = RasiNames[ rasiIndices5[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            // Sign row 13, driven by rasiIndices6.
            cell.Text = RasiNames[ rasiIndices6[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            cell.Text = RasiNames[ rasiIndices7[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            cell.Text = RasiNames[ rasiIndices8[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            cell.Text = RasiNames[ rasiIndices9[ column ] ];
            ChartGrid.Children.Add( cell );

            row++;
            cell = new() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23, Foreground = new SolidColorBrush( GlobalState.FontScheme.ThemeColor10 ) };
            Grid.SetRow( cell, row );
            Grid.SetColumn( cell, column + 1 );
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness( marginLeft, 0, marginRight, 0 );
            // The last sign row is row 17. Row keeps this value after the column loop ends, and
            // the separator calls below read it.
            cell.Text = RasiNames[ rasiIndices10[ column ] ];
            ChartGrid.Children.Add( cell );

        }               // for column

        // Set only after the loops, and counts just the twelve value columns. The label column is
        // added as columnCount + 1 in the second separator call.
        columnCount = 12;
        // With row at 17, the vertical separators receive a start of 0, a span of 18 (the header
        // plus seventeen data rows) and twelve columns. ChartGrid is passed by reference.
        AddVerticalSeparators( ref ChartGrid, 0, row + 1, columnCount );
        // The horizontal separators receive a start of 0, all thirteen columns including the label
        // column, and 17 as the last row index. If the table gains rows, both values follow from
        // row, not from a constant.
        AddHorizontalSeparatorsFrom( ref ChartGrid, 0, columnCount + 1, row );

    }                        // BuildChart

}
