/*
 * Lays out two kinds of printable blocks, a dasha period table and a titled chart box, and adds
 * each to Page inside a single-cell Grid placed by scaled left and top margins. Both builders
 * follow the same order: compute the scale from the box size, snapshot ActiveSet into a local
 * SetClass, switch to set MonthOffset + 1 when GlobalState.SetCharts holds it (computing astro
 * data if its planet degrees are not yet calculated), build the WPF tree, then set ActiveSet to
 * null and rebuild WorkingSet from the snapshot. The dasha table reads its numbers from
 * DashaResults and DashaCount, which Dashas.CallDashaCalc fills, and caches text in DateStrings,
 * TimeStrings, LongNames and DisplayNames. The chart box hands its drawing to a LeoChart
 * configured through its setters.
 */
using System;
using System.Text;
using System.Printing;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using DallaRa;
using System.Windows.Markup;
using System.Drawing;
using CityDB;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Builds the dasha table: row 0 holds the title, row 1 the period line, row 2 the lord
        /// chain, rows 3 and 4 the start and end dates, and one row per sub-period after that.
        /// DashaResults is read at fixed positions: 6, 7 and 8 for the period line, 14 for the main
        /// lord, 15 to 18 for the chain, even entries 20 to 44 for dates and odd entries 21 to 43
        /// for sub-period lords.
        /// </summary>
        private void BuildDashaPage2(sbyte periodIndex, byte level, int dashaType, byte titleIndex, double leftPos, double rightPos, double topPos, double bottomPos, double width, double height)
        {
            double left = leftPos;
            double right = rightPos;
            double bottom = bottomPos;
            BaseOffset = 0;
            ComputeScale(width, height);
            // Takes the smaller of the two scales so text fits both ways, e.g. ScaleX 1.2 and
            // ScaleY 0.9 give 0.9, and BaseSize + Padding of 10 gives SmallFontSize2 = (int)9.0 =
            // 9; the cast truncates rather than rounds.
            double scale = ScaleX;
            if (ScaleX > ScaleY) scale = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            // CellFontSize keeps the header size only for ChartType 0 and 11, and is 3 base units
            // smaller for every other ChartType. This value only serves the number runs in the
            // period line, because it is recomputed from ValueBaseSize further down.
            CellFontSize = (int)((HeaderFontBase + Padding) * scale);
            if (ChartType != 0)
            {
                if (ChartType != 11)
                {
                    CellFontSize = (int)((HeaderFontBase - 3 + Padding) * scale);
                }
            }
            double leftMargin = ScaleHorizontal(left);
            double topMargin = ScaleVertical(topPos);
            // Joins the DasaOptNm template with segment 1 of the expanded VPDashaOptNm template
            // using SegmentSeparator, then expands the result; titleIndex later picks the title
            // from this array, so it must be within its bounds.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DasaOptNm") + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1], ref LanguageResources);
            Grid dashaGrid = new Grid
            {
                Width = width * WidthScale,
                Height = height * HeightScale
            };
            // Two columns in a 1:2 ratio: names on the left at 30 * ScaleX and dates on the right
            // at 60 * ScaleX.
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(30 * ScaleX);
            dashaGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            dashaGrid.ColumnDefinitions.Add(column);

            // Rows 0 and 1 get a fixed height of SmallFontSize2 + 2. Every row added later uses
            // the default star height, so those rows share the space that is left equally.
            RowDefinition rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(SmallFontSize2 + 2);
            dashaGrid.RowDefinitions.Add(rowDefinition);

            rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(SmallFontSize2 + 2);
            dashaGrid.RowDefinitions.Add(rowDefinition);

            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();
            // Only the left and top margins go through ScaleHorizontal and ScaleVertical; right
            // and bottom are applied as passed.
            outerGrid.Margin = new Thickness(leftMargin, topMargin, right, bottom);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(dashaGrid, 0);
            Grid.SetColumn(dashaGrid, 0);
            viewbox.VerticalAlignment = VerticalAlignment.Top;

            // Key of the set to print; the lookup below falls back to the current ActiveSet when
            // the key is absent.
            int setIndex = MonthOffset + 1;

            // Snapshot of the active set's inputs, calculations and options, taken before
            // ActiveSet is replaced, so WorkingSet can be rebuilt from it at the end.
            SetClass savedSet = new SetClass();

            savedSet.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
            savedSet.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
            savedSet.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);

            if (GlobalState.SetCharts.ContainsKey(setIndex))
            {
                // ActiveSet is nulled before SelectSet, and WorkingSet ends up as the same object
                // as GlobalState.CurrentSet; the SetClass created just before is replaced at once.
                DallaRa.GlobalFunction.ActiveSet = null;
                GlobalState.SelectSet(setIndex);
                WorkingSet = null;
                WorkingSet = new SetClass();
                WorkingSet = GlobalState.CurrentSet;

                // Aliasing ActiveSet to WorkingSet makes the DallaRa calculations below, and the
                // DOB check in the sub-period rows, use the selected set.
                DallaRa.GlobalFunction.ActiveSet = WorkingSet;

                // Astro data is computed only when planet degrees are not yet calculated; the
                // Astronomy instance is created on first need and reused on later calls. InitReq
                // is then cleared.
                if (WorkingSet.PlanetDegreeCalcFlag == false)
                {
                    if (Astronomy == null)
                    {
                        Astronomy = new DallaRa.Astronomy();
                    }

                    Astronomy.SetAstroData();

                    WorkingSet.InitReq = false;
                }
            }

            // A new Dashas object is made on every call, with mode 1 and the static FlagPrint
            // cleared. CallDashaCalc writes DashaResults and DashaCount by ref, and everything
            // below reads those two values.
            DashaData = new Dashas();
            DashaMode = 1;
            Dashas.FlagPrint = false;
            DashaData.CallDashaCalc(DashaMode, periodIndex, level, dashaType, ref DashaResults, ref DashaCount);

            TextBlock textBlock = new TextBlock();

            // row starts at -1 and is incremented before each placement, so the first element goes
            // in row 0.
            int row = -1;
            int index;
            int slot = 0;

            // Converts the 13 even entries 20, 22, ..., 44 into DateStrings[0..12] and
            // TimeStrings[0..12], with slot = (index - 20) / 2; e.g. DashaResults[30] fills slot
            // 5. Slot 0 is the period start.
            for (index = 20; index <= 44; index += 2)
            {
                GetDateAndTimeText(DashaResults[index], out DateStrings[slot], out TimeStrings[slot]);
                slot += 1;
            }

            // Type 7 fills entries 1 to 8, and types 8 and 9 fill entries 1 to 12. All other types
            // fill 0 to 12. Every index read from DashaResults later must fall inside the range
            // filled here. Below level 3 the short forms go into DisplayNames.
            if (dashaType == 7)
            {
                // Type 7 copies the 0-based DashaNames and DashaAbbrevs into positions 1 to 8.
                // Position 0 of LongNames and DisplayNames is left with whatever it held before.
                for (index = 1; index <= 8; index++)
                {
                    LongNames[index] = DashaNames[index - 1];
                    if (level < 3) { DisplayNames[index] = DashaAbbrevs[index - 1]; }
                    else { DisplayNames[index] = DashaNames[index - 1]; }
                }
            }
            else if (dashaType > 7 && dashaType < 10)
            {
                // Types 8 and 9 use sign names at positions 1 to 12; the short RasiNames are used
                // only below level 3.
                for (index = 1; index <= 12; index++)
                {
                    LongNames[index] = SignNames[index - 1];
                    if (level < 3) { DisplayNames[index] = RasiNames[index - 1]; }
                    else { DisplayNames[index] = SignNames[index - 1]; }
                }
            }
            else
            {
                // Planet names keep their own positions 0 to 12, with the short PlanetNames shown
                // only below level 3.
                for (index = 0; index <= 12; index++)
                {
                    LongNames[index] = PlanetNames2[index];
                    if (level < 3) { DisplayNames[index] = PlanetNames[index]; }
                    else { DisplayNames[index] = PlanetNames2[index]; }
                }
            }

            // Segments 1, 2 and 3 of the expanded tDasha template are the words printed after each
            // of the three numbers in the period line.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tDasha"), ref LanguageResources);
            // Rebuilds HeaderTexts exactly as it was built at the start of the method.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DasaOptNm") + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1], ref LanguageResources);

            // Row 0 is the title, spanning both columns in the header font.
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = HeaderFontSize;
            textBlock.FontFamily = Fonts.TextFamily08;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Text = HeaderTexts[(int)titleIndex];
            dashaGrid.Children.Add(textBlock);

            // The period line is one TextBlock of seven runs. Words use TextFamily08 at
            // HeaderFontSize and numbers use TextFamily25 at CellFontSize, e.g. lord name, "5",
            // Latitudes[1], "3", Latitudes[2], "10", Latitudes[3].
            Run run = new Run();
            string text = "";
            textBlock = new TextBlock();

            // DashaResults[14] is the main period lord and is used as an index into DisplayNames. Entries
            // 6, 7 and 8 are printed between the three tDasha segments.
            index = (int)DashaResults[14];
            // The cast truncates, so a stored value of 4 selects DisplayNames[4], which comes from
            // the name table chosen by dashaType above.
            text = DisplayNames[index];
            text += " ";
            run = new Run();
            run.FontFamily = Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = HeaderFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            text = DashaResults[6].ToString();
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            text = Latitudes[1] + " ";
            run = new Run();
            run.FontFamily = Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = HeaderFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            text = DashaResults[7].ToString();
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            text = Latitudes[2] + " ";
            run = new Run();
            run.FontFamily = Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = HeaderFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            text = DashaResults[8].ToString();
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            text = Latitudes[3];
            run = new Run();
            run.FontFamily = Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = HeaderFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);

            row++;
            // A Uniform viewbox shrinks the period line to fit row 1, which has a fixed height,
            // instead of clipping it.
            Viewbox periodViewbox = new Viewbox();
            periodViewbox.Stretch = Stretch.Uniform;
            periodViewbox.HorizontalAlignment = HorizontalAlignment.Stretch;
            periodViewbox.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(periodViewbox, row);
            Grid.SetColumn(periodViewbox, 0);
            Grid.SetColumnSpan(periodViewbox, 2);

            // These settings go on the period-line TextBlock, which becomes the viewbox child just
            // below.
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);

            periodViewbox.Child = textBlock;
            dashaGrid.Children.Add(periodViewbox);

            // Every switch branch overwrites this initial Separator. Level 3 shows lords 15 and
            // 16, level 4 shows 15 to 17, level 5 shows 15 to 18, and any other level shows only
            // 15; e.g. level 4 gives A + Separator + B + Separator + C.
            text = Separator;
            switch (level)
            {
                case 3:
                    text = DisplayNames[(int)DashaResults[15]] + Separator + DisplayNames[(int)DashaResults[16]];
                    break;
                case 4:
                    text = DisplayNames[(int)DashaResults[15]] + Separator + DisplayNames[(int)DashaResults[16]] + Separator + DisplayNames[(int)DashaResults[17]];
                    break;
                case 5:
                    text = DisplayNames[(int)DashaResults[15]] + Separator + DisplayNames[(int)DashaResults[16]] + Separator + DisplayNames[(int)DashaResults[17]] + Separator + DisplayNames[(int)DashaResults[18]];
                    break;
                default:
                    text = DisplayNames[(int)DashaResults[15]];
                    break;
            }

            textBlock = new TextBlock();
            textBlock.FontSize = HeaderFontSize;
            textBlock.FontFamily = Fonts.TextFamily08;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);

            run = new Run();
            run.Text = text;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);
            // The lord chain goes in row 2, which is the first star-height row.
            dashaGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            dashaGrid.Children.Add(textBlock);

            // lastIndex is the slot whose date closes the table: DashaCount by default, 12 for
            // type 8, and 3 for type 11 above level 1. It is used as an index into DateStrings, so
            // only values 0 to 12 reach slots filled above.
            int lastIndex = DashaCount;
            if (dashaType == 8)
            {
                lastIndex = 12;
            }
            else if ((dashaType == 11) && (level > 1))
            {
                lastIndex = 3;
            }

            // HasEmptyDate is only ever set here, never cleared, so once one table has a
            // placeholder end date it stays true for later calls.
            if (DateStrings[lastIndex] == "00/00/0000")
            {
                HasEmptyDate = true;
            }

            // From here on, every date cell uses the value-size font; the period line above
            // already took the earlier CellFontSize.
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            // Levels up to 3 show dates alone. Deeper levels add the time after a space, both in
            // rows 3 and 4 and in the sub-period rows.
            if (level <= 3)
            {
                dashaGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // Row 3 shows the period start from slot 0.
                textBlock.Text = DateStrings[0];
                dashaGrid.Children.Add(textBlock);

                dashaGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // Row 4 shows the date at lastIndex as the period end.
                textBlock.Text = DateStrings[lastIndex];
                dashaGrid.Children.Add(textBlock);
            }
            else
            {
                dashaGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 2);
                textBlock.Text = DateStrings[0] + " " + TimeStrings[0];
                dashaGrid.Children.Add(textBlock);

                dashaGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);

                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 2);
                textBlock.Text = DateStrings[lastIndex] + " " + TimeStrings[lastIndex];
                dashaGrid.Children.Add(textBlock);
            }
            // Bhukti
            slot = 1;
            // The odd entries 21 to 43 hold the sub-period lords, and slot pairs each lord with
            // its start date, from 1 to 12. The loop stops once slot passes either DashaCount or
            // lastIndex, so there are never more than 12 rows.
            for (index = 21; index <= 43; index += 2)
            {
                // Both branches build the same two cells, a left-aligned lord name in column 0 and
                // a right-aligned date in column 1; they differ only in the time appended at level
                // 4 and above.
                if (level <= 3)
                {
                    dashaGrid.RowDefinitions.Add(new RowDefinition());
                    row++;
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    textBlock.FontSize = LabelFontSize;
                    textBlock.FontFamily = Fonts.TextFamily03;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 0);
                    // The lord name is left blank when the date is the placeholder or matches
                    // ActiveSet.DOB as text, but the date cell is still printed.
                    if ((DateStrings[slot] == "00/00/0000") || DateStrings[slot] == DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr())
                    {
                        textBlock.Text = "";
                    }
                    else
                    {
                        // Sub-period rows use LongNames, the full names, at every level, while the
                        // lord chain above uses DisplayNames.
                        textBlock.Text = LongNames[(int)DashaResults[index]];
                    }
                    dashaGrid.Children.Add(textBlock);

                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.Text = DateStrings[slot];
                    dashaGrid.Children.Add(textBlock);
                }
                else
                {
                    dashaGrid.RowDefinitions.Add(new RowDefinition());
                    row++;
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    textBlock.FontSize = LabelFontSize;
                    textBlock.FontFamily = Fonts.TextFamily03;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 0);
                    if ((DateStrings[slot] == "00/00/0000") || DateStrings[slot] == DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr())
                    {
                        textBlock.Text = "";
                    }
                    else
                    {
                        textBlock.Text = LongNames[(int)DashaResults[index]];
                    }
                    dashaGrid.Children.Add(textBlock);

                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.Text = DateStrings[slot] + " " + TimeStrings[slot];
                    dashaGrid.Children.Add(textBlock);

                }
                slot += 1;
                // The check runs after the row is added, so at least one sub-period row is always
                // drawn, even when DashaCount is 0. E.g. DashaCount 9 and lastIndex 9 give rows
                // for slots 1 to 9, and the loop stops when slot becomes 10.
                if ((slot > DashaCount) || (slot > lastIndex)) { break; };
            }

            // Thin rules at the bottom of row 2, the lord chain, and row 4, the end date, separate
            // the header block from the dates and the dates from the sub-period rows.
            int[] ruleRows = new int[] { 2, 4 };
            for (index = 0; index < 2; index++)
            {
                Border rule = new Border();
                rule.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                rule.CornerRadius = new CornerRadius(3);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, ruleRows[index]);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 2);
                dashaGrid.Children.Add(rule);
            }

            // With borders on, dashaGrid goes inside a rounded frame before the viewbox. row + 1
            // is the count of rows in use because row is the zero-based last row.
            if (BordersEnabled)
            {
                Border frame = new Border();
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);

                int firstRow = 1;
                AddVerticalRules(ref dashaGrid, 5, row + 1, firstRow);
                int[] columns = new int[] { 0, 1 };
                AddRowRules(ref dashaGrid, columns, firstRow + 1, 2);
                AddRangeRowRules(ref dashaGrid, 5, firstRow + 1, row);

                frame.Child = dashaGrid;
                viewbox.Child = frame;

            }
            else
            {
                viewbox.Child = dashaGrid;
            }

            // The viewbox, holding either the frame or the bare grid, is the only child of
            // outerGrid.
            outerGrid.Children.Add(viewbox);

            Page.Children.Add(outerGrid);

            // ActiveSet is cleared here, and WorkingSet is rebuilt from the snapshot taken on entry.
            DallaRa.GlobalFunction.ActiveSet = null;
            // ActiveSet stays null on return. WorkingSet becomes a new SetClass filled from the
            // entry snapshot, not the set selected above.
            WorkingSet = null;
            WorkingSet = new SetClass();
            WorkingSet.CopyInputVars(ref savedSet);
            WorkingSet.CopyCalculations(ref savedSet);
            WorkingSet.CopyAstroOptions(ref savedSet);
        }
        /// <summary>
        /// Builds a chart box: row 0 holds the title in a Uniform viewbox, and row 1 holds a
        /// LeoChart in a Fill viewbox, both inside a Grid that sits in outerGrid on Page.
        /// </summary>
        private void BuildChartBox(byte chartType, byte layout, double leftPos, double rightPos, double topPos, double bottomPos, double width, double height)
        {
            double left = leftPos;
            double right = rightPos;
            double bottom = bottomPos;

            BaseOffset = 0;
            ComputeScale(width, height);
            double leftMargin = ScaleHorizontal(left);
            double topMargin = ScaleVertical(topPos);
            double scale = ScaleX;
            // Unlike the dasha table, this takes the larger of the two scales.
            if (ScaleY > ScaleX) scale = ScaleY;

            // Clamps the scale: below 1 becomes 1, strictly between 1 and 1.6 becomes 1.6, and
            // above 2.8 becomes 2.8; e.g. 0.7 gives 1, 1.3 gives 1.6, 2.0 stays 2.0, and 3.5 gives
            // 2.8. Exactly 1 is unchanged.
            if (scale < 1)
            {
                scale = 1;
            }
            else if (scale > 1 && scale < 1.6)
            {
                scale = 1.6;
            }
            else if (scale > 2.8)
            {
                scale = 2.8;
            }

            // first get base size

            SmallFontSize2 = (int)((BaseSize + Padding) * scale);

            string title = GetChartLabel(chartType);
            // When albu starts with "Varsh", segment 3 of the expanded PrnVarshPhalHeader template
            // and a space are put in front of the chart label.
            if (albu.StartsWith("Varsh")) { title = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVarshPhalHeader"), ref LanguageResources)[3] + " " + title; }

            Grid chartGrid = new Grid();
            RowDefinition titleRow = new RowDefinition();

            // Row 0, the title row, has a fixed height of SmallFontSize2 + 2; row 1 is star-sized
            // and takes the rest for the chart.
            titleRow.Height = new GridLength(SmallFontSize2 + 2);
            chartGrid.RowDefinitions.Add(titleRow);

            chartGrid.RowDefinitions.Add(new RowDefinition());

            chartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            //heading in chart
            TextBlock titleBlock;
            StackPanel panel = new StackPanel();

            //set height width for topmost frame
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // As in the dasha table, only the left and top margins are scaled. This box is
            // left-aligned rather than stretched.
            outerGrid.Margin = new Thickness(leftMargin, topMargin, right, bottom);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Left;

            Grid.SetRow(chartGrid, 0);
            Grid.SetColumn(chartGrid, 0);

            Viewbox viewbox = new Viewbox();
            panel = new StackPanel();

            // Same set switch as in BuildDashaPage2: snapshot ActiveSet, select set MonthOffset +
            // 1 if present, and compute astro data if its planet degrees are not yet calculated.
            int setIndex = MonthOffset + 1;

            SetClass savedSet = new SetClass();

            savedSet.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
            savedSet.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
            savedSet.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);

            if (GlobalState.SetCharts.ContainsKey(setIndex))
            {
                DallaRa.GlobalFunction.ActiveSet = null;
                GlobalState.SelectSet(setIndex);
                WorkingSet = null;
                WorkingSet = new SetClass();
                WorkingSet = GlobalState.CurrentSet;

                DallaRa.GlobalFunction.ActiveSet = WorkingSet;

                if (WorkingSet.PlanetDegreeCalcFlag == false)
                {
                    if (Astronomy == null)
                    {
                        Astronomy = new DallaRa.Astronomy();
                    }

                    Astronomy.SetAstroData();

                    WorkingSet.InitReq = false;
                }
            }

            // The title is bold TextFamily11 at SmallFontSize2, with a 2-unit bottom margin.
            titleBlock = new TextBlock();
            titleBlock.FontSize = SmallFontSize2;
            titleBlock.FontFamily = Fonts.TextFamily11;
            titleBlock.FontWeight = FontWeights.Bold;
            titleBlock.HorizontalAlignment = HorizontalAlignment.Center;
            titleBlock.VerticalAlignment = VerticalAlignment.Center;
            titleBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            titleBlock.Margin = new Thickness(0, 0, 0, 2);

            titleBlock.Text = title;

            panel.Children.Add(titleBlock);

            // The Uniform viewbox shrinks a long title to fit row 0 without distortion.
            viewbox.Stretch = Stretch.Uniform;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);

            viewbox.Child = panel;
            chartGrid.Children.Add(viewbox);

            // All three flags stay false unless one of the type checks below sets them from
            // GlobalState.
            bool showPlanets = false;
            bool showAspects = false;
            bool showLabels = false;

            // Planets and aspects are shown only for chart types 0 and 65, and then only when
            // ShowChartDegrees is true.
            if (chartType != 65 && chartType != 0)
            {
                showPlanets = false;
                showAspects = false;
            }
            else
            {
                showPlanets = GlobalState.ShowChartDegrees;
                showAspects = GlobalState.ShowChartDegrees;
            }

            // Labels are shown for types 0, 65, 61, 62 and 83, following ShowHouseDegrees. All other types
            // never show labels.
            if (chartType != 65 && chartType != 0 && chartType != 61 && chartType != 62 && chartType != 83)
            {
                showLabels = false;
            }
            else
            {
                showLabels = GlobalState.ShowHouseDegrees;
            }

            panel = new StackPanel();

            // The chart viewbox uses Fill, so the chart stretches to row 1 on both axes regardless
            // of its aspect ratio.
            viewbox = new Viewbox();
            Grid.SetRow(viewbox, 1);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = Stretch.Fill;

            LeoChart chart = new LeoChart();

            chart.SetDesignWidth(width * WidthScale);
            // The design height leaves out the title row, e.g. height 200 and SmallFontSize2 14
            // give (200 - 16) * HeightScale, while the layout height uses the full box height.
            chart.SetDesignHeight((height - (SmallFontSize2 + 2)) * HeightScale);
            chart.SetLayoutHeight(height * HeightScale);
            chart.SetOriginX(0);
            chart.SetOriginY(0);

            chart.UseAltTheme = true;
            chart.ShowPlanets = showPlanets;
            chart.ShowAspects = showAspects;
            chart.ShowLabels = showLabels;
            chart.SetColorScheme(ColorSchemeName);
            chart.SetChartTitle(FontSchemeName);

            chart.SetVarshPhal(varshPhal);
            chart.SetChartIndex(Padding);
            chart.SetPackageType((byte)DallaRa.GlobalFunction.gPackageType);
            chart.SetLanguage(ChartType);
            chart.SetChartLayout(layout);
            chart.SetTransitFlag(TransitFlag);
            chart.SetVarshYear(StartYear);
            chart.SetChartType(chartType);

            panel.Children.Add(chart);

            panel.VerticalAlignment = VerticalAlignment.Stretch;

            // The panel gets the ThemeColor32 background for every chart type except 84, and
            // except type 13 when albu starts with "Varsh".
            if (chartType != 84)
            {
                if (!(albu.StartsWith("Varsh") && chartType == 13))
                {
                    panel.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
                }
            }

            viewbox.Child = panel;

            chartGrid.Children.Add(viewbox);

            // Here chartGrid goes straight into outerGrid; the viewboxes wrap only its two cells.
            outerGrid.Children.Add(chartGrid);

            Page.Children.Add(outerGrid);

            // ActiveSet is cleared here, and WorkingSet is rebuilt from the entry snapshot.
            DallaRa.GlobalFunction.ActiveSet = null;
            // As in the dasha table, ActiveSet is left null, and WorkingSet is a new SetClass
            // filled from the entry snapshot.
            WorkingSet = null;

            WorkingSet = new SetClass();

            WorkingSet.CopyInputVars(ref savedSet);
            WorkingSet.CopyCalculations(ref savedSet);
            WorkingSet.CopyAstroOptions(ref savedSet);
        }
    }
}
