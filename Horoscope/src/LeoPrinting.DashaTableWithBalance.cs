/*
 * Builds the printed dasha block on Page and the one-line dasha balance texts. RenderChart sizes a
 * four-column WPF Grid and fills it in two passes: a Dashas calculation, then a title row, the
 * running period's names, the start and end dates, and one name and date row per sub-period. The
 * left table (columns 0 and 1) comes from a DashaMode 1 calculation and the right table (columns 2
 * and 3) from a DashaMode 0 calculation. The three Append methods each make a new Dashas and add
 * Runs to a caller's TextBlock: the running period's name, three numbers and three labels. All
 * four share the fields DashaResults, DashaCount, DateStrings, TimeStrings, DisplayNames and
 * Latitudes, so each call overwrites what an earlier one left in them.
 */
using System.Linq;
namespace Horoscope
{
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Documents;
    using DallaRa;

    // This is our UserControl class declaration.
    // It inherits from the UserControl class.

    public sealed partial class LeoPrinting : UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Draws the dasha table into Page inside a sized outer Grid, a Viewbox and, when
        /// BordersEnabled is set, a rounded Border. It reads the calculation's results from
        /// DashaResults slots 15 to 18 (period names), 20 to 44 even (dates) and 21 to 43 odd
        /// (sub-period names). It also sets HasEmptyDate, DashaMode, Latitudes and HeaderTexts,
        /// which later calls and the Append methods read.
        /// </summary>
        private void RenderChart(sbyte dType, byte sysType, int lang, byte dasaSysId, double latitude, double locTimeInMin,
            double timeZone, double year, double month, double day)
        {
            // HasEmptyDate is set further down when the end date of a table is the zero date
            // "00/00/0000", so while it stays true every later call returns before adding anything
            // to Page.
            if (HasEmptyDate) return;

            double n = latitude;
            double n1 = locTimeInMin;
            double n2 = year;
            BaseOffset = 0;
            // ComputeScale gets month and day and runs before ScaleHorizontal, ScaleVertical and
            // the reads of ScaleX and ScaleY below.
            ComputeScale(month, day);
            // baseX (from latitude) and baseY (from timeZone) become the left and top margins of
            // grid1 further down.
            double baseX = ScaleHorizontal(n);
            double baseY = ScaleVertical(timeZone);

            // The scale is the smaller of ScaleX and ScaleY, so both fonts shrink to fit the tighter
            // of the two factors.
            double scale = ScaleX;

            if (ScaleY < ScaleX)
                scale = ScaleY;

            // The cast truncates. For example, if BaseSize + Padding were 12 and the scale 0.8,
            // the product 9.6 gives a font size of 9, not 10.
            SmallFontSize2 = (int) ((BaseSize + Padding) * scale);
            CellFontSize = (int) ((ValueBaseSize + Padding) * scale);

            // We create a container for the main horoscope block
            Grid grid = new Grid();
            // The inner grid and the outer grid1 get the same size, from month times WidthScale and day
            // times HeightScale, so the Viewbox scales the table into exactly that box.
            grid.Width = month * WidthScale;
            grid.Height = day * HeightScale;

            // There are four columns as two name and date pairs: 40 and 100 for the left table,
            // then 40 and 100 for the right one, all times ScaleX. For example, ScaleX = 0.5 gives
            // widths of 20, 50, 20 and 50.
            ColumnDefinition colDef = new ColumnDefinition();
            colDef.Width = new GridLength(40 * ScaleX);
            grid.ColumnDefinitions.Add(colDef);

            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(100 * ScaleX);
            grid.ColumnDefinitions.Add(colDef);

            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(40 * ScaleX);
            grid.ColumnDefinitions.Add(colDef);

            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(100 * ScaleX);
            grid.ColumnDefinitions.Add(colDef);

            // grid1 has a single cell that holds only the Viewbox. The margins set on it place the
            // whole table on Page.
            Grid grid1 = new Grid();
            grid1.RowDefinitions.Add(new RowDefinition());
            grid1.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewBox1 = new Viewbox();

            // The right and bottom margins come from locTimeInMin and year as passed in. Only
            // baseX and baseY go through ScaleHorizontal and ScaleVertical.
            grid1.Margin =
                new Thickness(baseX, baseY, n1, n2);

            grid1.Width = month * WidthScale;
            grid1.Height = day * HeightScale;
            grid1.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewBox1, 0);
            Grid.SetColumn(viewBox1, 0);
            viewBox1.HorizontalAlignment = HorizontalAlignment.Center;
            viewBox1.VerticalAlignment = VerticalAlignment.Top;
            // Uniform stretch scales the inner grid by the same factor in both directions, so the
            // table keeps its proportions inside the box.
            viewBox1.Stretch = Stretch.Uniform;

            TextBlock textBlock = new TextBlock();

            /// counter for the row
            int rowIndex = -1;

            int m;

            /// counter for listed records
            int numEl = 0;

            // Latitudes keeps the expanded segments of the tDasha resource. AppendDashaRuns and
            // AppendKpBalanceRuns use segments 1 to 3 as labels when they are passed no names of
            // their own.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tDasha"), ref LanguageResources);
            // Segment 1 of the expanded VPDashaOptNm text is joined to DasaOptNm with
            // SegmentSeparator before expanding, so it becomes one more entry in HeaderTexts. The
            // title row then picks its entry by dasaSysId.
            HeaderTexts = GlobalState.ExpandTemplateSegments(string.Concat(LanguageResources.GetString("DasaOptNm"), GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1]), ref LanguageResources);

            int grow;
            Run runnow = new Run();

            string noo = "";
            /// we copy the corresponding local language names depending of the language and dasha system selected 
            if (lang == 7)
            {
                // For language 7 only indices 1 to 8 are written, so entry 0 and entries 9 to 12
                // keep whatever an earlier call stored there.
                for (m = 1; m <= 8; m++)
                {
                    LongNames[m] = DashaNames[m - 1];

                    // A sysType below 3 puts the short list (abbreviations, RasiNames,
                    // PlanetNames) into DisplayNames for the period title. LongNames always gets
                    // the long list and is used for the sub-period rows.
                    if (sysType < 3)
                        DisplayNames[m] = DashaAbbrevs[m - 1];
                    else
                        DisplayNames[m] = DashaNames[m - 1];
                }
            }
            else if (lang > 7 && lang < 10)
            {
                // Languages 8 and 9 fill indices 1 to 12 from the sign lists.
                for (m = 1; m <= 12; m++)
                {
                    LongNames[m] = SignNames[m - 1];

                    if (sysType < 3)
                        DisplayNames[m] = RasiNames[m - 1];
                    else
                        DisplayNames[m] = SignNames[m - 1];
                }
            }
            else
            {
                // Every other language fills indices 0 to 12, the full range the sub-period rows
                // can index.
                for (m = 0; m <= 12; m++)
                {
                    LongNames[m] = PlanetNames2[m];

                    if (sysType < 3)
                        DisplayNames[m] = PlanetNames[m];
                    else
                        DisplayNames[m] = PlanetNames2[m];
                }
            }


            // A new Dashas instance is made for each render. The DashaMode value decides which
            // CallDashaCalc overload runs on each pass.
            DashaData = new Dashas();

            DashaMode = 1;

            // The static FlagPrint is cleared before any CallDashaCalc in this method runs.
            DallaRa.Dashas.FlagPrint = false;

            /// Left and Right Structs
            int beginCol = 0;

            // There are two passes. Pass 0 draws the left table with DashaMode = 1 and the caller's
            // dType. Pass 1 draws the right table with DashaMode = 0 and dType = 1, both set at the end
            // of pass 0.
            for (int x1 = 0; x1 < 2; x1++)
            {
                // numEl is reused as the index into DateStrings and TimeStrings, so it must start
                // at 0 before they are filled.
                numEl = 0;

                // DashaMode is 1 on the first pass and 0 on the second, so each pass calls a
                // different CallDashaCalc overload. The second pass also gets dType = 1.
                if (DashaMode == 1)
                {
                    DashaData.CallDashaCalc(DashaMode, dType, sysType, lang, ref DashaResults, ref DashaCount);
                }
                else if (DashaMode == 0)
                {
                    DashaData.CallDashaCalc(dType, sysType, lang, ref DashaResults, ref DashaCount);
                }
                else
                {
                    DashaData.CallDashaCalc(sysType, lang, ref DashaResults, ref DashaCount);
                }


                /// creation of the Bhuktis and Dates Strings to be displayed

                for (int z = 20; z <= 44; z += 2)
                {
                    // The even slots 20 to 44 give 13 dates, stored at indices 0 to 12: slot 20
                    // goes to index 0 and slot 44 to index 12.
                    GetDateAndTimeText(DashaResults[z], out DateStrings[numEl], out TimeStrings[numEl]);
                    numEl++;
                    
                }

                /// only for the first struct list
                if (x1 == 0)
                {
                    // The title row is made once, in pass 0, and spans all four columns, so it
                    // sits above both tables.
                    grid.RowDefinitions.Add(new RowDefinition());

                    rowIndex++;
                    textBlock = new TextBlock();
                    textBlock.FontSize = SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily11;
                    textBlock.FontWeight = FontWeights.Bold;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, beginCol);

                    Grid.SetColumnSpan(textBlock, 4);
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    // dasaSysId must be a valid index into HeaderTexts.
                    textBlock.Text = HeaderTexts[dasaSysId];
                    grid.Children.Add(textBlock);
                }

                // Every branch of the switch below overwrites noo, so this value is never shown.
                noo = Separator;

                // sysType decides how many period names are joined with Separator: slots 15 and 16
                // for 3, 15 to 17 for 4, 15 to 18 for 5, and slot 15 alone for any other value.
                // Each slot value is used as an index into DisplayNames.
                switch (sysType)
                {
                    case 3:
                        noo = string.Concat(DisplayNames[(int) DashaResults[15]], Separator, DisplayNames[(int) DashaResults[16]]);
                        break;
                    case 4:
                        noo = string.Concat(
                            DisplayNames[(int) DashaResults[15]],
                            Separator,
                            DisplayNames[(int) DashaResults[16]],
                            Separator,
                            DisplayNames[(int) DashaResults[17]]
                        );
                        break;
                    case 5:
                        noo = string.Concat(
                            DisplayNames[(int) DashaResults[15]],
                            Separator,
                            DisplayNames[(int) DashaResults[16]],
                            Separator,
                            DisplayNames[(int) DashaResults[17]],
                            Separator,
                            DisplayNames[(int) DashaResults[18]]
                        );
                        break;
                    default:
                        noo = DisplayNames[(int) DashaResults[15]];
                        break;
                }

                textBlock = new TextBlock();
                runnow = new Run();
                runnow.FontFamily = Fonts.TextFamily11;
                runnow.Text = noo;
                runnow.FontSize = SmallFontSize2;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.Inlines.Add(runnow);

                // Rows are only created in pass 0. Pass 1 starts again from row 0, so it places
                // its cells in the rows pass 0 made, and the right table lines up with the left
                // one.
                if (x1 == 0)
                {
                    grid.RowDefinitions.Add(new RowDefinition());
                }

                rowIndex++;
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, beginCol);
                Grid.SetColumnSpan(textBlock, 2);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                grid.Children.Add(textBlock);
                // grow is the index of the end date and the limit on sub-period rows. It is
                // DashaCount unless a language rule below sets it to 12 or 3.
                grow = DashaCount;

                // For language 8 the end date is always index 12, the last of the 13 stored dates.
                if (lang == 8)
                {
                    grow = 12;
                }
                else if (lang == 11 && sysType > 1)
                {
                    // For language 11 with a sysType above 1, only dates 1 to 3 are used, and
                    // index 3 is the end date.
                    grow = 3;
                }

                /// We verify if the last date is empty
                if (DateStrings[grow] == "00/00/0000")
                    HasEmptyDate = true;

                // A sysType up to 3 shows dates only. Higher values put the time after each date
                // in the same cell. In both cases there are two rows: the start date (index 0) and
                // the end date (index grow).
                if (sysType <= 3)
                {
                    if (x1 == 0)
                    {
                        grid.RowDefinitions.Add(new RowDefinition());
                    }

                    rowIndex++;
                    textBlock = new TextBlock();
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, beginCol);
                    Grid.SetColumnSpan(textBlock, 2);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    // Index 0 comes from slot 20, the first date of the block.
                    textBlock.Text = DateStrings[0];
                    grid.Children.Add(textBlock);

                    if (x1 == 0)
                    {
                        grid.RowDefinitions.Add(new RowDefinition());
                    }

                    rowIndex++;
                    textBlock = new TextBlock();
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, beginCol);
                    Grid.SetColumnSpan(textBlock, 2);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    // DateStrings[grow] is the same entry that the zero-date check above tested.
                    textBlock.Text = DateStrings[grow];
                    grid.Children.Add(textBlock);
                }
                else
                {
                    if (x1 == 0)
                    {
                        grid.RowDefinitions.Add(new RowDefinition());
                    }

                    rowIndex++;
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, beginCol);
                    Grid.SetColumnSpan(textBlock, 2);
                    // The date and its time are joined with one space, in one cell that spans both
                    // columns.
                    textBlock.Text = string.Concat(DateStrings[0], " ", TimeStrings[0]);
                    grid.Children.Add(textBlock);

                    if (x1 == 0)
                    {
                        grid.RowDefinitions.Add(new RowDefinition());
                    }

                    rowIndex++;
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, beginCol);
                    Grid.SetColumnSpan(textBlock, 2);
                    textBlock.Text = string.Concat(DateStrings[grow], " ", TimeStrings[grow]);
                    grid.Children.Add(textBlock);
                }


                // Index 0 was already shown as the start date, so the sub-period rows start from
                // date 1.
                numEl = 1;


                // Each odd slot y holds the name index of the sub-period whose date is in slot y +
                // 1. For example, y = 21 pairs with DateStrings[1], which was read from slot 22.
                // At most 12 rows are drawn.
                for (int y = 21; y <= 43; y += 2)
                {
                    /// The planets Dasha names and their dates
                    if (sysType <= 3)
                    {
                        if (x1 == 0)
                        {
                            grid.RowDefinitions.Add(new RowDefinition());
                        }

                        rowIndex++;
                        textBlock = new TextBlock();

                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                        textBlock.FontSize = SmallFontSize2;
                        textBlock.FontFamily = Fonts.TextFamily11;

                        Grid.SetRow(textBlock, rowIndex);
                        Grid.SetColumn(textBlock, beginCol);

                        // The name is left blank when the row's date is the zero date or matches
                        // the DOB text of ActiveSet, but the date cell is still drawn.
                        if (DateStrings[numEl] != "00/00/0000" && DateStrings[numEl] != DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr())
                        {
                            // The slot value is used as an index into LongNames, so it must lie
                            // within the range the language branch filled.
                            textBlock.Text = LongNames[(int) DashaResults[y]];
                        }
                        else
                        {
                            textBlock.Text = "";
                        }

                        grid.Children.Add(textBlock);

                        textBlock = new TextBlock();
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                        // Names use ThemeColor05 in the small font and dates use ThemeColor10 in
                        // the cell font. The padding margins keep the two cells away from the
                        // outer border.
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        textBlock.FontSize = CellFontSize;
                        textBlock.FontFamily = Fonts.TextFamily25;
                        Grid.SetRow(textBlock, rowIndex);
                        // beginCol + 1 is column 1 for the left table and column 3 for the right
                        // one.
                        Grid.SetColumn(textBlock, beginCol + 1);
                        textBlock.Text = DateStrings[numEl];
                        grid.Children.Add(textBlock);
                    }
                    else
                    {
                        if (x1 == 0)
                        {
                            grid.RowDefinitions.Add(new RowDefinition());
                        }

                        rowIndex++;
                        textBlock = new TextBlock();
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                        textBlock.FontSize = SmallFontSize2;
                        textBlock.FontFamily = Fonts.TextFamily11;
                        Grid.SetRow(textBlock, rowIndex);
                        Grid.SetColumn(textBlock, beginCol);

                        if (DateStrings[numEl] != "00/00/0000" && DateStrings[numEl] != DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr())
                        {
                            textBlock.Text = LongNames[(int) DashaResults[y]];
                        }
                        else
                        {
                            textBlock.Text = "";
                        }

                        grid.Children.Add(textBlock);

                        /// the date and time in the same cell
                        textBlock = new TextBlock();
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        textBlock.FontSize = CellFontSize;
                        textBlock.FontFamily = Fonts.TextFamily25;
                        Grid.SetRow(textBlock, rowIndex);
                        Grid.SetColumn(textBlock, beginCol + 1);

                        // Each cell shows the date and then the time, as in the start and end rows
                        // of this branch.
                        textBlock.Text = string.Concat(DateStrings[numEl], " ", TimeStrings[numEl]);
                        grid.Children.Add(textBlock);
                    }

                    numEl++;

                    // The loop stops once numEl passes DashaCount or grow. For example, grow = 3 draws
                    // rows for dates 1 to 3 only, even when DashaCount is larger.
                    if (numEl > DashaCount || numEl > grow)
                    {
                        //// We can stop
                        break;
                    }
                }

                // These settings prepare pass 1: columns 2 and 3, DashaMode 0 and dType 1. They
                // are left as they are once the loop ends.
                beginCol = 2;
                DashaMode = 0;
                dType = 1;
                // rowIndex goes up before each cell is placed, so starting pass 1 at 0 puts its
                // first cell in row 1 and leaves the title row to pass 0.
                rowIndex = 0;
            }

            // Only pass 0 added rows, so this is the last row of the longer, left table.
            rowIndex = grid.RowDefinitions.Count - 1;

            /// we add a border 
            if (BordersEnabled)
            {
                Border border1;

                // A thin rule runs along the bottom of row 0 (the title) and of row 3, which is
                // the end date row in both date branches. Each rule spans all four columns.
                foreach (int num in new[] {0, 3})
                {
                    border1 = new Border();

                    // With no height set and bottom alignment, each border is only as tall as its
                    // 0.5 top and bottom edges, so it draws as a line at the foot of the row.
                    border1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                    border1.CornerRadius = new CornerRadius(3);
                    border1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border1.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border1.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(border1, num);
                    Grid.SetColumn(border1, 0);
                    Grid.SetColumnSpan(border1, 4);
                    grid.Children.Add(border1);
                }

                // border2 wraps the whole grid with a 1-unit edge and BorderRadius corners. It
                // becomes the Viewbox's child in place of the bare grid.
                Border border2 = new Border();
                border2.BorderThickness = new Thickness(1, 1, 1, 1);
                border2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border2.CornerRadius = new CornerRadius(BorderRadius);

                // Row 3 is the last row of the top block (title, period names, start date, end
                // date).
                const int num1 = 3;

                // AddVerticalRules gets the four columns, the row count (rowIndex + 1) and num1.
                AddVerticalRules(ref grid, 4, rowIndex + 1, num1);
                // AddRangeRowRules gets 3, the first sub-period row (num1 + 1 = 4) and the last
                // row index.
                AddRangeRowRules(ref grid, 3, num1 + 1, rowIndex);

                // The grid must be attached to border2 before border2 goes into the Viewbox.
                // Without borders, the grid is the Viewbox's child directly.
                border2.Child = grid;
                viewBox1.Child = border2;
            }
            else
            {
                viewBox1.Child = grid;
            }
            

            // The Viewbox goes into grid1's single cell, and grid1 is appended to Page, so every
            // call that gets past the HasEmptyDate check adds one more block.
            grid1.Children.Add(viewBox1);
            Page.Children.Add(grid1);
        }

        /// <summary>
        /// Appends the running period's name, three numbers and three labels as Runs to texBlock,
        /// and returns the same TextBlock. It only appends anything when sysType is 1 and lang is
        /// not 11. Otherwise texBlock comes back unchanged.
        /// </summary>
        private TextBlock AppendDashaRuns(string[] vedicNames, byte dType, byte sysType, int lang, ref TextBlock texBlock, int bigFontGrade, int smallerFontGrade)
        {
            // rasie needs at least four entries, because indices 1 to 3 are read as labels.
            string[] rasie = null;
            DashaData = new Dashas();

            // This call fills DashaResults and DashaCount as well as DateStrings and TimeStrings, which
            // RenderChart reads, so it overwrites values left by an earlier render.
            DashaData.CallDashaCalc(1, 0, sysType, lang, ref DashaResults, ref DashaCount);

            // When no names are passed, the labels come from Latitudes, the tDasha segments that
            // RenderChart stores.
            rasie = vedicNames != null ? vedicNames : Latitudes;
            int m;
            int dateIndex = 0;

            // This gives the same 13-date layout as RenderChart: slots 20 to 44 go to indices 0 to
            // 12.
            for (m = 20; m <= 44;
                m += 2)
            {
                GetDateAndTimeText(DashaResults[m], out DateStrings[dateIndex], out TimeStrings[dateIndex]);
                dateIndex++;
            }

            // Only the short name lists are used here, whatever the sysType. As in RenderChart,
            // language 7 leaves entry 0 and entries 9 to 12 as they were.
            if (lang == 7)
            {
                for (m = 1; m <= 8; m++)
                {
                    DisplayNames[m] = DashaAbbrevs[m - 1];
                }
            }
            else if (lang > 7 && lang < 10)
            {
                for (m = 1; m <= 12; m++)
                {
                    DisplayNames[m] = RasiNames[m - 1];
                }
            }
            else
            {
                for (m = 0; m <= 12; m++)
                {
                    DisplayNames[m] = PlanetNames[m];
                }
            }

            Run runnow = new Run();

            string stringPhrase = "";

            // Names and labels use the big font with TextFamily08, and numbers use the small font
            // with TextFamily25. The result reads as name, number, label, number, label, number,
            // label, with a space after each part but the last.
            if (sysType == 1 && lang != 11)
            {
                // DashaResults[14] is used as the index of the running period's name in DisplayNames.
                // Slots 6, 7 and 8 are the three numbers, each followed by its label from
                // rasie[1], [2] and [3].
                m = (int) DashaResults[14];
                stringPhrase = DisplayNames[m];
                stringPhrase += " ";
                runnow = new Run();
                runnow.FontFamily = Fonts.TextFamily08;
                runnow.Text = stringPhrase;
                runnow.FontSize = bigFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                texBlock.Inlines.Add(runnow);

                // double.ToString() formats the value with the current culture.
                stringPhrase = string.Concat(DashaResults[6].ToString(), " ");

                runnow = new Run();

                runnow.FontFamily = Fonts.TextFamily25;
                runnow.Text = stringPhrase;
                runnow.FontSize = smallerFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                texBlock.Inlines.Add(runnow);


                stringPhrase = string.Concat(rasie[1], " ");

                runnow = new Run();
                runnow.FontFamily = Fonts.TextFamily08;
                runnow.Text = stringPhrase;
                runnow.FontSize = bigFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                texBlock.Inlines.Add(runnow);

                stringPhrase = string.Concat(DashaResults[7].ToString(), " ");

                runnow = new Run();

                runnow.FontFamily = Fonts.TextFamily25;
                runnow.Text = stringPhrase;
                runnow.FontSize = smallerFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                texBlock.Inlines.Add(runnow);


                stringPhrase = string.Concat(rasie[2], " ");

                runnow = new Run();
                runnow.FontFamily = Fonts.TextFamily08;
                runnow.Text = stringPhrase;
                runnow.FontSize = bigFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                texBlock.Inlines.Add(runnow);

                stringPhrase = string.Concat(DashaResults[8].ToString(), " ");

                runnow = new Run();

                runnow.FontFamily = Fonts.TextFamily25;
                runnow.Text = stringPhrase;
                runnow.FontSize = smallerFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                texBlock.Inlines.Add(runnow);


                // The last label has no trailing space and uses TextFamily06 instead of
                // TextFamily08.
                stringPhrase = string.Concat(rasie[3]);

                runnow = new Run();
                runnow.FontFamily = Fonts.TextFamily06;
                runnow.Text = stringPhrase;
                runnow.FontSize = bigFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                texBlock.Inlines.Add(runnow);
            }

            // The Runs were added to the caller's TextBlock, so the returned object is the one
            // passed in.
            return texBlock;
        }

        /// <summary>
        /// Builds the same name, number and label pattern as AppendDashaRuns, but from the array
        /// returned by GetKPBalanceDasha instead of DashaResults. Entry 3 is the name index and
        /// entries 0 to 2 are the numbers. It leaves DashaResults, DateStrings and TimeStrings as
        /// they are.
        /// </summary>
        private TextBlock AppendKpBalanceRuns(string[] vedicNames, byte dType, byte sysType, int lang, ref TextBlock texBlock, int bigFontGrade, int smallerFontGrade)
        {
            string[] rasie = null;
            DashaData = new Dashas();

            // dateBalance must have at least four entries, and entry 3 must be a whole-number
            // index from 0 to 12 into DisplayNames.
            double[] dateBalance = DashaData.GetKPBalanceDasha();

            // As in AppendDashaRuns, the labels fall back to Latitudes when vedicNames is null.
            rasie = vedicNames != null ? vedicNames : Latitudes;

            int z;


            // This fills DisplayNames indices 0 to 12, replacing any language-specific names RenderChart
            // stored there.
            for (z = 0; z <= 12; z++)
            {
                DisplayNames[z] = PlanetNames[z];
            }

            Run runnow = new Run();

            string stringPhrase = "";

            // Runs are added only for sysType 1 with a language other than 11. Any other case
            // returns texBlock unchanged.
            if (sysType == 1)
            {
                if (lang != 11)
                {
                    // The double is cast to int, so a fractional value is truncated before it is
                    // used as an index.
                    stringPhrase = DisplayNames[(int) dateBalance[3]];
                    stringPhrase += " ";
                    runnow = new Run();
                    runnow.FontFamily = Fonts.TextFamily08;
                    runnow.Text = stringPhrase;
                    runnow.FontSize = bigFontGrade;
                    runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    texBlock.Inlines.Add(runnow);

                    // string.Concat turns the double into text with its default formatting, so
                    // whole values print with no decimals and fractions print in full.
                    stringPhrase = string.Concat(dateBalance[0], " ");

                    runnow = new Run();

                    runnow.FontFamily = Fonts.TextFamily25;
                    runnow.Text = stringPhrase;
                    runnow.FontSize = smallerFontGrade;
                    runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    texBlock.Inlines.Add(runnow);


                    stringPhrase = string.Concat(rasie[1], " ");

                    runnow = new Run();
                    runnow.FontFamily = Fonts.TextFamily08;
                    runnow.Text = stringPhrase;
                    runnow.FontSize = bigFontGrade;
                    runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    texBlock.Inlines.Add(runnow);

                    stringPhrase = string.Concat(dateBalance[1], " ");

                    runnow = new Run();

                    runnow.FontFamily = Fonts.TextFamily25;
                    runnow.Text = stringPhrase;
                    runnow.FontSize = smallerFontGrade;
                    runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    texBlock.Inlines.Add(runnow);


                    stringPhrase = string.Concat(rasie[2], " ");

                    runnow = new Run();
                    runnow.FontFamily = Fonts.TextFamily08;
                    runnow.Text = stringPhrase;
                    runnow.FontSize = bigFontGrade;
                    runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    texBlock.Inlines.Add(runnow);

                    stringPhrase = string.Concat(dateBalance[2], " ");

                    runnow = new Run();

                    runnow.FontFamily = Fonts.TextFamily25;
                    runnow.Text = stringPhrase;
                    runnow.FontSize = smallerFontGrade;
                    runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    texBlock.Inlines.Add(runnow);


                    // Unlike AppendDashaRuns, the last label here keeps TextFamily08.
                    stringPhrase = string.Concat(rasie[3]);

                    runnow = new Run();
                    runnow.FontFamily = Fonts.TextFamily08;
                    runnow.Text = stringPhrase;
                    runnow.FontSize = bigFontGrade;
                    runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    texBlock.Inlines.Add(runnow);
                }
            }

            // The returned TextBlock is the same object the caller passed by ref.
            return texBlock;
        }

        /// <summary>
        /// Builds the name, number and label text from a fresh DashaMode 1 calculation. It always
        /// reads its labels from the tDasha resource, uses the long name lists, and draws every Run
        /// in ThemeColor10.
        /// </summary>
        private TextBlock AppendDashaRunsFromResources(byte dType, int lang, ref TextBlock texBlock, int bigFontGrade, int smallerFontGrade)
        {
            string[] rasie;
            DashaData = new Dashas();

            // dType fills the argument slot where the other two methods pass sysType. This refills
            // DashaResults, DashaCount, DateStrings and TimeStrings.
            DashaData.CallDashaCalc(1, 0, dType, lang, ref DashaResults, ref DashaCount);
            // The segments are expanded into a local array here, so Latitudes is not changed.
            rasie = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tDasha"), ref LanguageResources);

            int m;
            int dateIndex = 0;

            for (m = 20; m <= 44; m += 2)
            {
                GetDateAndTimeText(DashaResults[m], out DateStrings[dateIndex], out TimeStrings[dateIndex]);
                dateIndex++;
            }

            // The long lists (DashaNames, SignNames, PlanetNames2) go into DisplayNames here. The
            // other two Append methods use the short ones.
            if (lang == 7)
            {
                for (m = 1; m <= 8; m++)
                {
                    DisplayNames[m] = DashaNames[m - 1];
                }
            }
            else if (lang > 7 && lang < 10)
            {
                for (m = 1; m <= 12; m++)
                {
                    DisplayNames[m] = SignNames[m - 1];
                }
            }
            else
            {
                for (m = 0; m <= 12; m++)
                {
                    DisplayNames[m] = PlanetNames2[m];
                }
            }

            Run runnow = new Run();

            string noo = "";

            // Runs are added only when dType is 1 and lang is not 11. Otherwise the TextBlock is
            // returned as passed.
            if (dType == 1 && lang != 11)
            {
                m = (int) DashaResults[14];
                noo = DisplayNames[m];
                noo += " ";
                runnow = new Run();
                // Names and labels use TextFamily05 in the big font, and the numbers from slots 6
                // to 8 use TextFamily25 in the small font.
                runnow.FontFamily = Fonts.TextFamily05;
                runnow.Text = noo;
                runnow.FontSize = bigFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                texBlock.Inlines.Add(runnow);

                noo = string.Concat(DashaResults[6].ToString(), " ");

                runnow = new Run();
                runnow.FontFamily = Fonts.TextFamily25;
                runnow.Text = noo;
                runnow.FontSize = smallerFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                texBlock.Inlines.Add(runnow);

                noo = string.Concat(rasie[1], " ");

                runnow = new Run();
                runnow.FontFamily = Fonts.TextFamily05;
                runnow.Text = noo;
                runnow.FontSize = bigFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                texBlock.Inlines.Add(runnow);

                noo = string.Concat(DashaResults[7].ToString(), " ");

                runnow = new Run();
                runnow.FontFamily = Fonts.TextFamily25;
                runnow.Text = noo;
                runnow.FontSize = smallerFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                texBlock.Inlines.Add(runnow);

                noo = string.Concat(rasie[2], " ");

                runnow = new Run();
                runnow.FontFamily = Fonts.TextFamily05;
                runnow.Text = noo;
                runnow.FontSize = bigFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                texBlock.Inlines.Add(runnow);

                noo = string.Concat(DashaResults[8].ToString(), " ");

                runnow = new Run();
                runnow.FontFamily = Fonts.TextFamily25;
                runnow.Text = noo;
                runnow.FontSize = smallerFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                texBlock.Inlines.Add(runnow);

                // The last label is added with no trailing space, closing the phrase.
                noo = rasie[3];

                runnow = new Run();
                runnow.FontFamily = Fonts.TextFamily05;
                runnow.Text = noo;
                runnow.FontSize = bigFontGrade;
                runnow.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                texBlock.Inlines.Add(runnow);
            }

            // The TextBlock passed by ref is returned, with the new Runs after any Inlines it
            // already had.
            return texBlock;
        }
    }
}
