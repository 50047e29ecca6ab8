/*
 * Builds a printed dasha period table and its header text from one dasha calculation.
 * BuildDashaGrid scales fonts to the page and runs Dashas.CallDashaCalc into the shared
 * DashaResults and DashaCount. It turns every second result slot from 20 to 44 into date and time
 * strings and fills the name tables for the chosen dashaType. It then lays out a two-column grid:
 * a header of period names, a start and end date, and a list of sub-period names with their dates,
 * all inside a Viewbox added to Page. AppendDashaRuns reruns the calculation, overwriting those
 * shared fields, and appends a one-line summary to a caller's TextBlock, using the Latitudes
 * labels that BuildDashaGrid loads when no labels are given. HasEmptyDate, set by BuildDashaGrid,
 * makes its later calls return at once.
 */
using DallaRa;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Draws one dasha table at a page position. chartSet, levels and dashaType go to
        /// CallDashaCalc. levels also picks how many names the header shows and whether times
        /// follow the dates. dashaType picks the name tables and can force the end row. left and
        /// top are scaled into page coordinates, while right and bottom are used as raw margins.
        /// widthUnits and heightUnits size both grids through WidthScale and HeightScale.
        /// </summary>
        private void BuildDashaGrid(sbyte chartSet, byte levels, int dashaType, byte style, double left, double right, double top, double bottom, double widthUnits, double heightUnits)
        {
            // HasEmptyDate is only set further down, after this table has been drawn. The call
            // that finds an all-zero end date still draws its table, and every later call returns
            // here without drawing while the field stays true.
            if (HasEmptyDate)
            {
                return;
            }
            // BaseOffset is reset before ComputeScale, which takes the page units used by ScaleHorizontal and ScaleVertical
            // below.
            BaseOffset = 0;
            ComputeScale(widthUnits, heightUnits);
            // Only left and top go through the scale functions. right and bottom reach the
            // Thickness below unchanged, so they stay in whatever units the caller used.
            double width = ScaleHorizontal(left);
            double height = ScaleVertical(top);
            // temp is the smaller of ScaleX and ScaleY. All font sizes below scale by it.
            double temp = ScaleX;
            if (ScaleY < ScaleX)
            {
                temp = ScaleY;
            }
            // Each size is (base + Padding) * temp, truncated by the int cast. For example, a base
            // of 10, Padding 2 and temp 0.55 give 12 * 0.55 = 6.6, which becomes 6.
            SmallFontSize2 = (int)((BaseSize + Padding) * temp);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * temp);
            LabelFontSize = (int)((LabelBaseSize + Padding) * temp);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * temp);
            CellFontSize = (int)((HeaderFontBase + Padding) * temp);
            // ChartType is a field and not a parameter. AppendDashaRuns overwrites it, so the cell
            // size here follows whichever chart type was stored last. For types other than 0 and
            // 11 the base is lowered by 3 before scaling. With HeaderFontBase 14, Padding 2 and
            // temp 1, that is 13 instead of 16.
            if (ChartType != 0 && ChartType != 11)
            {
                CellFontSize = (int)((HeaderFontBase - 3 + Padding) * temp);
            }
            // grid is the inner table that holds all text and rules. grid1 is the outer container
            // that positions the table on the page and holds the viewbox.
            var grid = new Grid();
            grid.Width = widthUnits * WidthScale;
            grid.Height = heightUnits * HeightScale;
            var colD1 = new ColumnDefinition();
            // Both columns scale with ScaleX alone, not with the smaller factor temp. The 30:90
            // split keeps the ruler column a third the width of the date column.
            colD1.Width = new GridLength(30 * ScaleX); // fixed value 30 multipled by scaling value 
            grid.ColumnDefinitions.Add(colD1);
            var colD2 = new ColumnDefinition();
            colD2.Width = new GridLength(90 * ScaleX);// fixed value 90 multipled by scaling value
            grid.ColumnDefinitions.Add(colD2);
            // grid1 has one row and one column, and the viewbox placed at row 0, column 0 fills
            // it.
            Grid grid1 = new Grid();
            RowDefinition rowD1 = new RowDefinition();
            grid1.RowDefinitions.Add(rowD1);
            grid1.ColumnDefinitions.Add(new ColumnDefinition());
            // With Stretch.Uniform the viewbox scales the whole table, fonts included, to fit
            // grid1 while keeping its aspect ratio. Top alignment keeps it pinned to the top edge
            // when the height has space to spare.
            Viewbox viewbox = new Viewbox();
            // The outer grid is placed by margins. The left and top values come from ScaleHorizontal and
            // ScaleVertical, while right and bottom are passed through unchanged.
            grid1.Margin = new Thickness(width, height, right, bottom);
            grid1.Width = widthUnits * WidthScale;
            grid1.Height = heightUnits * HeightScale;
            grid1.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Center;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            viewbox.Stretch = Stretch.Uniform;
            // A new Dashas is made on each call. DashaResults and DashaCount are overwritten by
            // reference, so anything read from them earlier is stale after this.
            DashaData = new Dashas();
            // Mode 1 is the same value AppendDashaRuns passes as a literal to CallDashaCalc.
            DashaMode = 1;
            // FlagPrint is a static flag, so clearing it affects every Dashas instance, not only
            // DashaData.
            Dashas.FlagPrint = false;
            // After this call the method reads DashaResults slots 15 to 18 for header names, the
            // even slots 20 to 44 for dates, and the odd slots 21 to 43 for sub-period name
            // indexes. DashaCount caps how many list rows are drawn.
            DashaData.CallDashaCalc(DashaMode, chartSet, levels, dashaType, ref DashaResults, ref DashaCount);
            TextBlock textblock1 = new TextBlock();
            // rowCount holds the index of the last row added. Starting at -1 makes the first
            // increment land on row 0.
            int rowCount = -1;
            int index = 20;
            int dateIndex = 0;
            // index walks 20, 22, …, 44, which is 13 passes, so DateStrings and TimeStrings slots
            // 0 to 12 are filled. Slot 0 comes from DashaResults[20] and slot k from
            // DashaResults[20 + 2k].
            while (index <= 44)
            {
                GetDateAndTimeText(DashaResults[index], out DateStrings[dateIndex], out TimeStrings[dateIndex]);
                dateIndex += 1;
                index += 2;
            }
            // The name tables are filled with different index ranges. dashaType 7 fills slots
            // 1..8, types 8 and 9 fill 1..12, and all others fill 0..12. Results used as indexes
            // into LongNames and DisplayNames must stay inside the range filled for the type in use.
            if (dashaType == 7)
            {
                index = 1;
                while (index <= 8)
                {
                    LongNames[index] = DashaNames[index - 1];
                    // Below three levels the shorter name set is used. At three or more levels the
                    // full names go into DisplayNames too.
                    if (levels < 3)
                    {
                        DisplayNames[index] = DashaAbbrevs[index - 1];
                    }
                    else
                    {
                        DisplayNames[index] = DashaNames[index - 1];
                    }
                    index += 1;
                }
            }
            else
                if ((dashaType > 7) && (dashaType < 10))
            {
                index = 1;
                while (index <= 12)
                {
                    LongNames[index] = SignNames[index - 1];
                    if (levels < 3)
                    {
                        DisplayNames[index] = RasiNames[index - 1];
                    }
                    else
                    {
                        DisplayNames[index] = SignNames[index - 1];
                    }
                    index += 1;
                }
            }
            else
            {
                // Every other dashaType copies planet names one to one into slots 0 to 12.
                // PlanetNames and PlanetNames2 must each hold at least 13 entries.
                index = 0;
                while (index <= 12)
                {
                    LongNames[index] = PlanetNames2[index];
                    if (levels < 3)
                    {
                        DisplayNames[index] = PlanetNames[index];
                    }
                    else
                    {
                        DisplayNames[index] = PlanetNames2[index];
                    }
                    index += 1;
                }
            }
            // Latitudes holds the expanded segments of the "tDasha" resource. AppendDashaRuns
            // falls back to it when called with null labels and reads its segments 1 to 3 there.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tDasha"), ref LanguageResources);

            // The inner expansion of "VPDashaOptNm" must give at least two segments, because
            // segment [1] is taken. That segment is joined to "DasaOptNm" with SegmentSeparator
            // and the whole string is expanded again.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DasaOptNm") + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1], ref LanguageResources);

            // Both run and textblock1 are replaced with new objects here, so the TextBlock made
            // earlier never reaches the grid.
            Run run = new Run();
            textblock1 = new TextBlock();

            // The header line joins names from consecutive result slots with " - ". Level 3 shows
            // slots 15 and 16, level 4 shows 15 to 17, and level 5 shows 15 to 18. Every other
            // level, including 1, 2 and anything above 5, shows slot 15 alone. Names use
            // HeaderFontSize and TextFamily08, while the separators use CellFontSize and
            // TextFamily25.
            switch (levels)
            {
                case 3:
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    // The result is a double cast to int to index DisplayNames, so any fraction is
                    // dropped.
                    run.Text = DisplayNames[(int)DashaResults[15]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";

                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[16]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);
                    break;
                // Same as level 3 with a third name from slot 17 after another separator.
                case 4:
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[15]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);

                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[16]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);

                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[17]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);
                    break;
                // Extends the level 4 header with a fourth name from slot 18.
                case 5:
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[15]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);

                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[16]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);

                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[17]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);

                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[18]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);
                    break;
                // Only the first name is shown. Each DisplayNames index taken from DashaResults
                // must fall in the range filled for this dashaType.
                default:
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[15]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textblock1.Inlines.Add(run);
                    break;
            }
            // The header takes row 0 and spans both columns, centered across the full width.
            grid.RowDefinitions.Add(new RowDefinition());
            rowCount += 1;
            Grid.SetRow(textblock1, rowCount);
            Grid.SetColumn(textblock1, 0);
            Grid.SetColumnSpan(textblock1, 2);
            textblock1.VerticalAlignment = VerticalAlignment.Center;
            textblock1.HorizontalAlignment = HorizontalAlignment.Center;
            grid.Children.Add(textblock1);
            // rowIndex picks the date shown as the end of the whole span. It defaults to DashaCount, as
            // returned by CallDashaCalc. It is forced to 12 for dashaType 8, and to 3 for
            // dashaType 11 when levels is above 1.
            int rowIndex = DashaCount;
            // dashaType 8 takes the end date from DateStrings[12] whatever DashaCount is, though
            // the list loop below still stops at DashaCount. rowIndex must lie in 0..12, the only
            // slots filled above.
            if (dashaType == 8)
            {
                rowIndex = 12;
            }
            else
            if (dashaType == 11 && levels > 1)
            {
                rowIndex = 3;
            }
            // The end date is compared with a literal all-zero date string. The flag only blocks
            // later calls, as this table is still finished below.
            if (DateStrings[rowIndex] == "00/00/0000")
            {
                HasEmptyDate = true;
            }
            // CellFontSize is recomputed from ValueBaseSize for the date rows, replacing the value
            // used for the header separators.
            CellFontSize = (int)((ValueBaseSize + Padding) * temp);
            // Rows 1 and 2 hold the start date from slot 0 and the end date from slot rowIndex,
            // each spanning both columns. Up to three levels they show dates only, and deeper
            // levels add the time after a space.
            if (levels <= 3)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                rowCount += 1;
                textblock1 = new TextBlock();
                textblock1.FontSize = CellFontSize;
                textblock1.FontFamily = Fonts.TextFamily25;
                textblock1.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textblock1.FontStyle = GetFontStyle(Fonts.TextStyle08);

                Grid.SetRow(textblock1, rowCount);
                Grid.SetColumn(textblock1, 0);
                Grid.SetColumnSpan(textblock1, 2);
                textblock1.HorizontalAlignment = HorizontalAlignment.Center;
                textblock1.VerticalAlignment = VerticalAlignment.Center;

                textblock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textblock1.Text = DateStrings[0];
                grid.Children.Add(textblock1);
                grid.RowDefinitions.Add(new RowDefinition());
                rowCount += 1;
                textblock1 = new TextBlock();
                textblock1.FontSize = CellFontSize;
                textblock1.FontFamily = Fonts.TextFamily25;
                textblock1.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textblock1.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textblock1, rowCount);
                Grid.SetColumn(textblock1, 0);
                Grid.SetColumnSpan(textblock1, 2);
                textblock1.HorizontalAlignment = HorizontalAlignment.Center;
                textblock1.VerticalAlignment = VerticalAlignment.Center;
                textblock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textblock1.Text = DateStrings[rowIndex];
                grid.Children.Add(textblock1);
            }
            else
            {
                grid.RowDefinitions.Add(new RowDefinition());
                rowCount += 1;
                textblock1 = new TextBlock();
                textblock1.HorizontalAlignment = HorizontalAlignment.Center;
                textblock1.VerticalAlignment = VerticalAlignment.Center;
                textblock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textblock1.FontSize = CellFontSize;
                textblock1.FontFamily = Fonts.TextFamily25;
                textblock1.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textblock1.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textblock1, rowCount);
                Grid.SetColumn(textblock1, 0);
                Grid.SetColumnSpan(textblock1, 2);
                textblock1.Text = DateStrings[0] + " " + TimeStrings[0];
                grid.Children.Add(textblock1);
                grid.RowDefinitions.Add(new RowDefinition());
                rowCount += 1;
                textblock1 = new TextBlock();
                textblock1.HorizontalAlignment = HorizontalAlignment.Center;
                textblock1.VerticalAlignment = VerticalAlignment.Center;
                textblock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textblock1.FontSize = CellFontSize;
                textblock1.FontFamily = Fonts.TextFamily25;
                textblock1.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textblock1.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textblock1, rowCount);
                Grid.SetColumn(textblock1, 0);
                Grid.SetColumnSpan(textblock1, 2);
                textblock1.Text = DateStrings[rowIndex] + " " + TimeStrings[rowIndex];
                grid.Children.Add(textblock1);
            }
            // The list begins at row 3. Entry k pairs the name index at DashaResults[19 + 2k] with
            // the date built from DashaResults[20 + 2k], so entry 1 reads name slot 21 and date
            // slot 22.
            dateIndex = 1;
            index = 21;
            while (index <= 43)
            {
                // Both branches build the same two cells: a name in column 0 aligned left with
                // BorderPadLeft, and a date in column 1 aligned right with BorderPadRight. Only
                // the date text differs, as deeper levels append the time.
                if (levels <= 3)
                {
                    grid.RowDefinitions.Add(new RowDefinition());
                    rowCount += 1;
                    textblock1 = new TextBlock();
                    textblock1.HorizontalAlignment = HorizontalAlignment.Left;
                    textblock1.VerticalAlignment = VerticalAlignment.Center;
                    textblock1.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    textblock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    textblock1.FontSize = LabelFontSize;
                    textblock1.FontFamily = Fonts.TextFamily03;
                    textblock1.FontWeight = GetFontWeight(Fonts.TextStyle03);
                    textblock1.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(textblock1, rowCount);
                    Grid.SetColumn(textblock1, 0);
                    // The name is left blank when the date is all zeros or equals the active set's
                    // birth date as formatted by DateToStr. The date cell is still filled. The
                    // blank only appears if DateToStr and GetDateAndTimeText produce the same
                    // format.
                    if (DateStrings[dateIndex] == "00/00/0000" || DateStrings[dateIndex] == DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr())
                    {
                        textblock1.Text = "";
                    }
                    else
                    {
                        // The double is cast to int to index LongNames, so a value such as 3.0
                        // selects slot 3 and any fraction is dropped.
                        textblock1.Text = LongNames[(int)DashaResults[index]];
                    }
                    grid.Children.Add(textblock1);
                    textblock1 = new TextBlock();
                    textblock1.HorizontalAlignment = HorizontalAlignment.Right;
                    textblock1.VerticalAlignment = VerticalAlignment.Center;
                    textblock1.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    textblock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textblock1.FontSize = CellFontSize;
                    textblock1.FontFamily = Fonts.TextFamily25;
                    textblock1.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textblock1.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textblock1, rowCount);
                    Grid.SetColumn(textblock1, 1);
                    textblock1.Text = DateStrings[dateIndex];
                    grid.Children.Add(textblock1);
                }
                else
                {
                    grid.RowDefinitions.Add(new RowDefinition());
                    rowCount += 1;
                    textblock1 = new TextBlock();
                    textblock1.HorizontalAlignment = HorizontalAlignment.Left;
                    textblock1.VerticalAlignment = VerticalAlignment.Center;
                    textblock1.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    textblock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    textblock1.FontSize = LabelFontSize;
                    textblock1.FontFamily = Fonts.TextFamily03;
                    textblock1.FontWeight = GetFontWeight(Fonts.TextStyle03);
                    textblock1.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(textblock1, rowCount);
                    Grid.SetColumn(textblock1, 0);
                    // Same blanking rule as the shorter-level branch, applied to rows that also
                    // carry a time.
                    if (DateStrings[dateIndex] == "00/00/0000" || DateStrings[dateIndex] == DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr())
                    {
                        textblock1.Text = "";
                    }
                    else
                    {
                        textblock1.Text = LongNames[(int)DashaResults[index]];
                    }
                    grid.Children.Add(textblock1);
                    textblock1 = new TextBlock();
                    textblock1.HorizontalAlignment = HorizontalAlignment.Right;
                    textblock1.VerticalAlignment = VerticalAlignment.Center;
                    textblock1.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    textblock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textblock1.FontSize = CellFontSize;
                    textblock1.FontFamily = Fonts.TextFamily25;
                    textblock1.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textblock1.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textblock1, rowCount);
                    Grid.SetColumn(textblock1, 1);
                    textblock1.Text = DateStrings[dateIndex] + " " + TimeStrings[dateIndex];
                    grid.Children.Add(textblock1);
                }
                // For example, with DashaCount 9 and rowIndex 9 the loop draws entries 1 to 9 in
                // rows 3 to 11. For dashaType 11 with levels above 1, rowIndex 3 limits it to
                // three entries.
                dateIndex += 1;
                // The list ends once dateIndex passes DashaCount or rowIndex, so it never shows more
                // entries than either allows. At most 12 entries fit, because dateIndex runs from
                // 1 to 12 while index runs over 21..43.
                if (dateIndex > DashaCount || (dateIndex > rowIndex))
                {
                    break;
                }
                // index only advances after the end check, so it stays paired with dateIndex on
                // every pass.
                index += 2;
            }
            // Rules go under row 2, the end-date row that closes the header block, and under row
            // 4. A child Border sized only by its 0.5 top and bottom edges and aligned to the
            // bottom of its cell draws as a thin line. If the grid has fewer rows, WPF places a
            // child whose row index is out of range in the last row.
            int[] ruleRows = new int[] { 2, 4 };

            for (var ind = 0; ind < 2; ind++)
            {
                var border = new Border();
                border.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                border.CornerRadius = new CornerRadius(3);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, ruleRows[ind]);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 2);
                grid.Children.Add(border);
            }
            // The outer rounded frame and the extra rules are added only when BordersEnabled is set.
            // Otherwise the grid goes into the viewbox bare.
            if (BordersEnabled)
            {
                var borderGridOuter = new Border();
                borderGridOuter.BorderThickness = new Thickness(1, 1, 1, 1);
                borderGridOuter.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderGridOuter.CornerRadius = new CornerRadius(BorderRadius);
                int colspan = 1;
                // rowCount + 1 is the number of rows created, since rowCount holds the index of
                // the last row added.
                AddVerticalRules(ref grid, 5, rowCount + 1, colspan);
                int[] rowspans = new int[] { 0, 1 };
                AddRowRules(ref grid, rowspans, colspan + 1, 2);
                AddRangeRowRules(ref grid, 5, colspan + 1, rowCount);
                // The grid becomes the child of the outer rounded border, and the viewbox then
                // scales the border and the table together.
                borderGridOuter.Child = grid;
                viewbox.Child = borderGridOuter;
            }
            else
            {
                viewbox.Child = grid;
            }
            grid1.Children.Add(viewbox);
            // Each call adds one more grid1 to Page, and nothing here removes the tables added by
            // earlier calls.
            Page.Children.Add(grid1);
        }
        /// <summary>
        /// Returns a fixed integer for level 0 to 12 from the switch. Levels 0 to 5 fall from 120
        /// to 100, then 6 gives 80, 7 gives 36, 8 and 9 give 0, 10 and 12 give 1, and 11 gives 35.
        /// Any level outside 0 to 12 keeps the starting 120. For example, level 4 returns 105 and
        /// level 13 returns 120.
        /// </summary>
        private int GetFontScale(int level)
        {
            int value = 120;
            switch (level)
            {
                case 0:
                    value = 120;
                    break;
                case 1:
                    value = 116;
                    break;
                case 2:
                    value = 112;
                    break;
                case 3:
                    value = 108;
                    break;
                case 4:
                    value = 105;
                    break;
                case 5:
                    value = 100;
                    break;
                case 6:
                    value = 80;
                    break;
                case 7:
                    value = 36;
                    break;
                case 8:
                    value = 0;
                    break;
                case 9:
                    value = 0;
                    break;
                case 10:
                    value = 1;
                    break;
                case 11:
                    value = 35;
                    break;
                case 12:
                    value = 1;
                    break;
            }
            return value;
        }

        /// <summary>
        /// Stores chartType in the ChartType field, which BuildDashaGrid later reads for its cell
        /// font size. It reruns the calculation with mode 1 and chart set 0, overwriting DashaData,
        /// DashaResults, DashaCount, DateStrings, TimeStrings and DisplayNames. textblock1 is
        /// passed by ref and returned, so the caller gets back the same object with runs appended.
        /// signIndexes must hold at least four elements, and they are filled on every call.
        /// </summary>
        private TextBlock AppendDashaRuns(string[] labels, byte chartType, byte levels, int dashaType, ref TextBlock textblock1, int bigsize, int smallsize, ref int[] signIndexes)
        {
            string[] labelTexts = null;
            ChartType = chartType;
            DashaData = new Dashas();
            // Dashas.FlagPrint is not touched here, so the calculation runs with whatever value
            // the static flag last held.
            DashaData.CallDashaCalc((short)1, (sbyte)0, levels, dashaType, ref DashaResults, ref DashaCount);
            // With null labels the method falls back to Latitudes. If BuildDashaGrid returned
            // early or has not run, Latitudes keeps whatever it last held.
            if (labels != null)
            {
                labelTexts = labels;
            }
            else
            {
                labelTexts = Latitudes;
            }
            int index = 0, position;
            index = 0;

            position = 20;
            // Uses the same slot walk as BuildDashaGrid, so DateStrings and TimeStrings slots 0 to
            // 12 now reflect this run rather than the table's.
            while (position <= 44)
            {
                GetDateAndTimeText(DashaResults[position], out DateStrings[index], out TimeStrings[index]);
                index += 1;
                position += 2;
            }
            // Only the short names are loaded into DisplayNames, using the same index ranges per dashaType
            // as in BuildDashaGrid.
            if (dashaType == 7)
            {
                index = 1;
                while (index <= 8)
                {
                    DisplayNames[index] = DashaAbbrevs[index - 1];
                    index += 1;
                }
            }
            else if ((dashaType > 7) && (dashaType < 10))
            {
                index = 1;
                while (index <= 12)
                {
                    DisplayNames[index] = RasiNames[index - 1];
                    index += 1;
                }
            }
            else
            {
                index = 0;
                while (index <= 12)
                {
                    DisplayNames[index] = PlanetNames[index];
                    index += 1;
                }
            }

            Run run = new Run();
            string runString = "";
            // A single summary line is appended only for one level and a dashaType other than 11.
            // It alternates large runs in TextFamily06 (the name from slot 14, then labels 1 to 3)
            // with small runs in TextFamily25 (the values from slots 6, 7 and 8). labelTexts must
            // reach index 3, and its segment 0 is not read here.
            if (levels == 1 && dashaType != 11)
            {
                // The index comes from a double truncated to int and must fall in the DisplayNames
                // range filled above for this dashaType.
                index = (int)DashaResults[14];
                runString = DisplayNames[index];
                runString += " ";
                run = new Run();
                run.FontFamily = Fonts.TextFamily06;
                run.Text = runString;
                run.FontSize = bigsize;
                run.FontWeight = GetFontWeight(Fonts.TextStyle06);
                run.FontStyle = GetFontStyle(Fonts.TextStyle06);
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textblock1.Inlines.Add(run);
                // double.ToString uses the current culture and drops trailing zeros, so 3.0 prints
                // as "3" and 2.5 as "2.5" or "2,5".
                runString = DashaResults[6].ToString() + " ";
                run = new Run();
                run.FontFamily = Fonts.TextFamily25;
                run.Text = runString;
                run.FontSize = smallsize;
                run.FontWeight = GetFontWeight(Fonts.TextStyle06);
                run.FontStyle = GetFontStyle(Fonts.TextStyle06);
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textblock1.Inlines.Add(run);
                runString = labelTexts[1] + " ";
                run = new Run();
                run.FontFamily = Fonts.TextFamily06;
                run.Text = runString;
                run.FontSize = bigsize;
                run.FontWeight = GetFontWeight(Fonts.TextStyle06);
                run.FontStyle = GetFontStyle(Fonts.TextStyle06);
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textblock1.Inlines.Add(run);
                runString = DashaResults[7].ToString() + " ";
                run = new Run();
                run.FontFamily = Fonts.TextFamily25;
                run.Text = runString;
                run.FontSize = smallsize;
                run.FontWeight = GetFontWeight(Fonts.TextStyle06);
                run.FontStyle = GetFontStyle(Fonts.TextStyle06);
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textblock1.Inlines.Add(run);

                runString = labelTexts[2] + " ";
                run = new Run();
                run.FontFamily = Fonts.TextFamily06;
                run.Text = runString;
                run.FontSize = bigsize;
                run.FontWeight = GetFontWeight(Fonts.TextStyle06);
                run.FontStyle = GetFontStyle(Fonts.TextStyle06);
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textblock1.Inlines.Add(run);
                runString = DashaResults[8].ToString() + " ";
                run = new Run();
                run.FontFamily = Fonts.TextFamily25;
                run.Text = runString;
                run.FontSize = smallsize;
                run.FontWeight = GetFontWeight(Fonts.TextStyle06);
                run.FontStyle = GetFontStyle(Fonts.TextStyle06);
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textblock1.Inlines.Add(run);

                // The last label has no trailing space because it ends the line.
                runString = labelTexts[3];
                run = new Run();
                run.FontFamily = Fonts.TextFamily06;
                run.Text = runString;
                run.FontSize = bigsize;
                run.FontWeight = GetFontWeight(Fonts.TextStyle06);
                run.FontStyle = GetFontStyle(Fonts.TextStyle06);
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textblock1.Inlines.Add(run);
            }
            // The four sign indexes are copied even when no runs were added. Each double is
            // truncated toward zero, so 4.9 becomes 4.
            signIndexes[0] = (int)DashaResults[10];
            signIndexes[1] = (int)DashaResults[13];
            signIndexes[2] = (int)DashaResults[48];
            signIndexes[3] = (int)DashaResults[49];
            return textblock1;
        }
    }
}
