/*
 * Rebuilds the shared ChartGrid as one of four tables: ten rows of day, sign and signed value
 * under an ayanamsa header; ten rows of date, time, ruler, nakshatra and direction; twelve transit
 * rows with alternating rise/set labels; or ten rows of paired ranges. Each builder first empties
 * ChartGrid's children, rows and columns, so only the most recently built table is shown. It then
 * adds a header row from resource strings split by GlobalState.ExpandTemplateSegments, then data
 * rows read from shared array fields, and finally draws separators. Those arrays must already hold
 * enough entries (ten, or twelve for the transit table), and the fields HeaderLabels and
 * TextFontSize are overwritten on each call.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree
    {
        /// <summary>
        /// Builds a three-column table with one header row and ten data rows. Column 0 is the day
        /// number, column 1 the sign name picked through PlanetIndexes, and column 2 the
        /// PlanetDegrees value formatted by FormatSignedHms. It reads entries 0 to 9 of DayNumbers,
        /// PlanetIndexes and PlanetDegrees, so each needs at least ten.
        /// </summary>
        private void BuildPlanetDegreeGrid2()
        {
            int j;
            byte b;
            TextBlock tb;
            // Children, rows and columns are all cleared so the new layout starts empty. Cells
            // from an earlier table cannot stay behind, and the column count cannot carry over
            // from a table with a different width.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            string s;

            // j starts at -1, and every RowDefinition added is followed by j++, so j is always the
            // index of the newest row. It is 0 after the header and 10 after the ten data rows.
            j = -1;
            // HeaderLabels is a field shared with the other builders and is replaced here. Only
            // segments 0 and 1 are read, so the expanded resource needs at least two segments.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tEphemerisOthers"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition()); j++;
            // Only the first two header cells come from HeaderLabels. The third is built
            // separately below because its text is composed from the ayanamsa arrays.
            for (b = 0; b < 2; b++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, b);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[b];
                ChartGrid.Children.Add(tb);
            }
            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tb, j);
            Grid.SetColumn(tb, 2);
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // The third header combines the selected ayanamsa name with the second suffix. AyanamsaIndex
            // must be a valid index into AyanamsaNames.
            tb.Text = AyanamsaNames[AyanamsaIndex] + " " + AyanamsaSuffixes[1];
            ChartGrid.Children.Add(tb);

            // Data cells that use TextFontSize get the full TextSize23 only when SignIndex is 0 or
            // 11. Otherwise they are 3 smaller, and the int cast truncates: 20.5 becomes 20 or 17.
            // The sign-name cell keeps TextSize23 either way.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize23;
            else TextFontSize = (int)(fontSettings.TextSize23 - 3);
            for (b = 0; b < 10; b++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition()); j++;
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // The D2 format pads to at least two digits, so day 7 shows as "07" and 15 as
                // "15".
                tb.Text = String.Format("{0:D2}", DayNumbers[b]);
                ChartGrid.Children.Add(tb);
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Each PlanetIndexes entry is an index into SignNames2, so it must be in range for
                // that array.
                tb.Text = SignNames2[PlanetIndexes[b]];
                ChartGrid.Children.Add(tb);
                // The formatted text comes back through the out parameter s, which becomes the
                // text of the third cell in this row.
                degreeFormatter.FormatSignedHms(PlanetDegrees[b], out s);
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = s;
                ChartGrid.Children.Add(tb);
            }

            // k is the index of the last column (2), so k + 1 is the column count. The separator
            // helpers also receive j + 1, which is the row count of 11.
            int k = 2;
            AddVerticalSeparators(ref ChartGrid, 0, j + 1, k);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, k + 1, 1);
            // Separators are added after all cells, so they become the grid's last children. The
            // last call covers data rows 1 through j.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, k + 1, j);
        }

        /// <summary>
        /// Builds a six-column table with one header row and ten data rows. The columns are date,
        /// time, a name from aizi picked through RulerIndexes, a degree-minute-second value, a
        /// nakshatra name, and a direction name with an optional asterisk. It reads entries 0 to 9
        /// of DateNumbers, RulerIndexes, PlanetDegrees, NakshatraNumbers and RetroStates.
        /// </summary>
        private void BuildDateTimeGrid()
        {
            int j;
            byte b;
            TextBlock tb;
            // A single DtType and a single TmType are reused for every row. Each conversion
            // overwrites the value left by the previous row.
            DtType od = new DtType();
            TmType ot = new TmType();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            string s;

            j = -1;
            // Only entries 0 and 1 of directionNames are ever read, because of the mapping applied
            // to RetroStates below.
            string[] directionNames = GlobalState.ExpandTemplateSegments(resources.GetString("RetroDirNm"), ref resources);
            // Five header texts come from segments 0 to 4 of RetroTopHead. Column 4 instead takes
            // segment 5 of tPlanetDegree, placed between RetroTopHead segments 3 and 4.
            // RetroTopHead therefore needs five segments and tPlanetDegree six.
            string[] headers = { GlobalState.ExpandTemplateSegments(resources.GetString("RetroTopHead"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("RetroTopHead"), ref resources)[1], GlobalState.ExpandTemplateSegments(resources.GetString("RetroTopHead"), ref resources)[2], GlobalState.ExpandTemplateSegments(resources.GetString("RetroTopHead"), ref resources)[3], GlobalState.ExpandTemplateSegments(resources.GetString("tPlanetDegree"), ref resources)[5], GlobalState.ExpandTemplateSegments(resources.GetString("RetroTopHead"), ref resources)[4] };
            ChartGrid.RowDefinitions.Add(new RowDefinition()); j++;
            // Looping over headers.Length gives exactly six header cells, matching the six columns
            // defined above.
            for (b = 0; b < headers.Length; b++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, b);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = headers[b];
                ChartGrid.Children.Add(tb);
            }

            // Same SignIndex rule as the first table: the full TextSize23 for 0 or 11, otherwise 3
            // smaller, truncated to int.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize23;
            else TextFontSize = (int)(fontSettings.TextSize23 - 3);
            for (b = 0; b < 10; b++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition()); j++;
                // The same DateNumbers[b] value is converted here to a date and again below to a
                // time. One number therefore supplies both the date column and the time column of
                // the row.
                od.NumToDateType(DateNumbers[b]);
                s = od.DateToStrForPanchang();
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = s;
                ChartGrid.Children.Add(tb);
                // NumToTimeType reads the same value passed to NumToDateType just above, so the
                // date and time cells describe the same instant.
                ot.NumToTimeType(DateNumbers[b]);
                s = ot.TimeToStrFull();
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = s;
                ChartGrid.Children.Add(tb);
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Each RulerIndexes entry must be a valid index into aizi.
                tb.Text = aizi[RulerIndexes[b]];
                ChartGrid.Children.Add(tb);
                // Unlike the first table's FormatSignedHms, this column uses
                // FormatDegreeMinuteSecond on PlanetDegrees[b].
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[b], out s);
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 3);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = s;
                ChartGrid.Children.Add(tb);
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 4);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // NakshatraNumbers holds a lunar mansion index per row, which must be valid for
                // NakshatraNames2.
                tb.Text = NakshatraNames2[NakshatraNumbers[b]];
                ChartGrid.Children.Add(tb);
                // RetroStates values 2 and above map back onto the same two direction names as 0 and 1,
                // so directionNames needs only two entries. For example, 3 shows
                // directionNames[1].
                if (RetroStates[b] < 2) s = directionNames[RetroStates[b]];
                else s = directionNames[RetroStates[b] - 2];
                // This TextBlock sets no font of its own. Each of its two Runs sets one instead,
                // so the direction name uses TextFamily23 while the asterisk uses TextFamily25 at
                // TextFontSize.
                tb = new TextBlock();
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 5);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                Run nr = new Run();
                nr.FontSize = fontSettings.TextSize23;
                nr.FontFamily = fontSettings.TextFamily23;
                nr.Text = s;
                tb.Inlines.Add(nr);
                // An asterisk follows the direction name only when RetroStates is 2 or more. This is the
                // only visible distinction between, say, 0 and 2.
                if (RetroStates[b] < 2) s = "";
                else s = "*";
                nr = new Run();
                nr.FontSize = TextFontSize;
                nr.FontFamily = fontSettings.TextFamily25;
                nr.Text = s;
                tb.Inlines.Add(nr);
                ChartGrid.Children.Add(tb);
            }

            int k = 5;
            AddVerticalSeparators(ref ChartGrid, 0, j + 1, k);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, k + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, k + 1, j);
        }

        /// <summary>
        /// Builds a four-column table with one header row and twelve data rows: date, time, a
        /// rise/set label, and a direction name. Here PlanetDegrees entries 0 to 11 are converted
        /// as date and time numbers. The parameter b decides whether RetrogradeFlags affects the
        /// direction column. Font sizes here ignore SignIndex and TextFontSize.
        /// </summary>
        private void BuildTransitGrid(byte b)
        {
            int j;
            // The byte parameter b takes the usual loop-variable name, so k serves as the loop
            // counter in this method.
            byte k;
            string s;
            TextBlock tb;
            DtType od = new DtType();
            TmType ot = new TmType();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            j = -1;
            // HeaderLabels is built from the first segment of four resources, one per column. The
            // first segments of PanchangRiseSet and RetroDirNm are used as headers, so the value
            // lists below start at segment 1 for PanchangRiseSet.
            HeaderLabels = new string[] { GlobalState.ExpandTemplateSegments(resources.GetString("Date"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("Time"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("RetroDirNm"), ref resources)[0] };
            string[] directionNames = GlobalState.ExpandTemplateSegments(resources.GetString("RetroDirNm"), ref resources);
            // Segments 1 and 2 of PanchangRiseSet are the two row labels, so that resource needs
            // at least three segments.
            string[] riseSetNames = { GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"), ref resources)[1], GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"), ref resources)[2] };

            ChartGrid.RowDefinitions.Add(new RowDefinition()); j++;
            for (k = 0; k < HeaderLabels.Length; k++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, k);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[k];
                ChartGrid.Children.Add(tb);
            }

            // Twelve data rows are built, so PlanetDegrees and RetrogradeFlags each need at least
            // twelve entries.
            for (k = 0; k < 12; k++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition()); j++;
                // Each PlanetDegrees entry is read as a date number here. The same value is passed
                // to TimeStrFull below, which gives the time cell of the same row.
                od.NumToDateType(PlanetDegrees[k]);
                s = od.DateToStr();
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = s;
                ChartGrid.Children.Add(tb);
                // TimeStrFull takes the number directly, unlike TimeToStrFull in the date/time
                // table, which needs a prior NumToTimeType call.
                s = ot.TimeStrFull(PlanetDegrees[k]);
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = s;
                ChartGrid.Children.Add(tb);
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // k % 2 alternates the labels. Even rows show riseSetNames[0] and odd rows
                // riseSetNames[1]; for example, k = 5 gives index 1.
                tb.Text = riseSetNames[k % 2];
                ChartGrid.Children.Add(tb);
                // Only when b is 4 or 6 does RetrogradeFlags matter: a true flag shows
                // directionNames[0] and a false one directionNames[1]. For any other b, every row
                // shows directionNames[1].
                if (b == 4 || b == 6)
                {
                    if (RetrogradeFlags[k])
                        s = directionNames[0];
                    else
                        s = directionNames[1];
                }
                else s = directionNames[1];
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 3);
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = s;
                ChartGrid.Children.Add(tb);
            }

            // p is the last column index (3) and plays the role k has in the other builders, since
            // k is the loop counter here.
            int p = 3;
            AddVerticalSeparators(ref ChartGrid, 0, j + 1, p);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, p + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, p + 1, j);
        }

        /// <summary>
        /// Builds a four-column table with one header row and ten data rows, with every cell
        /// centered. Column 0 is the day number and column 1 the sign name. Columns 2 and 3 each
        /// join two degree-minute-second values with a hyphen. It reads entries 0 to 9 of
        /// DayNumbers, PlanetIndexes, PlanetDegrees, degrees, Distances and DateNumbers.
        /// </summary>
        private void BuildRahuKaalGrid()
        {
            int j;
            byte b;
            TextBlock tb;
            string s, t;
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            j = -1;
            // The number of header cells follows the segment count of tRahuKaal, while exactly
            // four columns are defined. Four segments fill the header row exactly.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tRahuKaal"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition()); j++;
            for (b = 0; b < HeaderLabels.Length; b++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, b);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[b];
                ChartGrid.Children.Add(tb);
            }

            // Same SignIndex rule as the other tables for the day and range cells. The sign-name
            // cell keeps the full TextSize23.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize23;
            else TextFontSize = (int)(fontSettings.TextSize23 - 3);
            for (b = 0; b < 10; b++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition()); j++;
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // As in the first table, D2 pads a single-digit day such as 3 to "03".
                tb.Text = String.Format("{0:D2}", DayNumbers[b]);
                ChartGrid.Children.Add(tb);
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = SignNames2[PlanetIndexes[b]];
                ChartGrid.Children.Add(tb);
                // Column 2 shows PlanetDegrees[b] then degrees[b], joined as "first-second". t and
                // s are each filled through their out parameters before being joined.
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[b], out t);
                degreeFormatter.FormatDegreeMinuteSecond(degrees[b], out s);
                t = t + "-" + s;
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = t;
                ChartGrid.Children.Add(tb);
                // Column 3 applies the same join to Distances[b] and DateNumbers[b]. Here
                // DateNumbers is formatted as an angle rather than converted to a date as in the
                // date/time table, so its meaning depends on what the caller stored before this
                // call.
                degreeFormatter.FormatDegreeMinuteSecond(Distances[b], out t);
                degreeFormatter.FormatDegreeMinuteSecond(DateNumbers[b], out s);
                t = t + "-" + s;
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, j);
                Grid.SetColumn(tb, 3);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = t;
                ChartGrid.Children.Add(tb);
            }

            // k is the last column index (3). The separator calls receive the column count k + 1
            // and the row count j + 1, which is 11.
            int k = 3;
            AddVerticalSeparators(ref ChartGrid, 0, j + 1, k);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, k + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, k + 1, j);
        }

    }
}
