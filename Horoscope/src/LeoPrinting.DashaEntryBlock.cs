/*
 * Draws one block of a printed period table onto Page as WPF elements: a two-column Grid with a
 * header row, the block's opening and closing dates, and up to twelve name-and-date rows. The grid
 * is optionally wrapped in a rounded Border, scaled by a Viewbox, and placed inside a one-cell
 * container Grid that is positioned by its margin. All data comes from shared state. DashaResults
 * supplies name indexes (slots 14 to 18 for the header, odd slots 21 to 43 for the entries), dates
 * in even slots 20 to 44, and a few header values; GetDateAndTimeText turns the dates into
 * DateStrings and TimeStrings before any row is built. HasEmptyDate links successive calls: a
 * block whose closing date is the empty placeholder is still drawn, but every later call returns
 * at once while the flag stays set.
 */
using DallaRa;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Adds one period block to Page. It builds a header row, the start and closing dates, and
        /// then one row per entry with its name and date. widthUnits and heightUnits size both the
        /// outer container and the grid, scaled by WidthScale and HeightScale. Font sizes are recomputed
        /// on every call from the smaller scale factor.
        /// </summary>
        private void BuildEntryGrid(sbyte slot, byte level, int nameSet, byte option, double left, double rightMargin,
            double top, double bottomMargin, double widthUnits, double heightUnits)
        {
            // This method only ever sets HasEmptyDate to true, further down. Once one block has an
            // empty closing date, this and every later call add nothing until other code clears
            // the flag.
            if (HasEmptyDate)
                return;
            double posX = left;
            double marginRight = rightMargin;
            double marginBottom = bottomMargin;
            // BaseOffset is reset and the scale is computed for this block's widthUnits and
            // heightUnits before any position, width or font size below is derived. Moving these
            // two lines down would size the block with the previous block's scale.
            BaseOffset = 0;
            ComputeScale(widthUnits, heightUnits);
            // Only the left and top positions are converted here. The right and bottom margins
            // keep their given values when they are applied to c.
            double leftPosInChartArea = ScaleHorizontal(posX);
            double tm = ScaleVertical(top);
            // The font factor is the smaller of ScaleX and ScaleY. With ScaleX 1.2 and ScaleY 0.9, every
            // size below uses 0.9.
            double fontMultiplier = ScaleX;
            if (ScaleY < ScaleX)
                fontMultiplier = ScaleY;

            // Each size adds Padding to its base, multiplies by the font factor and truncates
            // toward zero through the int cast. For example, a base of 10 with Padding 2 and a
            // factor of 0.9 gives 10.8, which is stored as 10. These fields are shared, so the
            // last call decides their values.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontMultiplier);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontMultiplier);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontMultiplier);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontMultiplier);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontMultiplier);

            // gr is the table itself and is given the same pixel size as its container c. The
            // Viewbox between them then scales it uniformly to fit.
            Grid gr = new Grid();
            gr.Width = widthUnits * WidthScale;
            gr.Height = heightUnits * HeightScale;

            // The first, 30-unit column holds the entry names and is the same in both branches.
            // Only the date column changes with level.
            ColumnDefinition coldef = new ColumnDefinition();
            // From level 4 on, each date carries a time, so the date column widens from 70 to 110
            // units. Both widths scale by ScaleX alone, not by the smaller font factor.
            if (level >= 4)
            {
                coldef.Width = new GridLength(30 * ScaleX);
                gr.ColumnDefinitions.Add(coldef);
                coldef = new ColumnDefinition();
                coldef.Width = new GridLength(110 * ScaleX);
                gr.ColumnDefinitions.Add(coldef);
            }
            else
            {
                coldef.Width = new GridLength(30 * ScaleX);
                gr.ColumnDefinitions.Add(coldef);
                coldef = new ColumnDefinition();
                coldef.Width = new GridLength(70 * ScaleX);
                gr.ColumnDefinitions.Add(coldef);
            }

            // c is a one-row, one-column grid whose only child is the Viewbox. It carries the
            // block's position on Page through its margin.
            Grid c = new Grid();
            c.RowDefinitions.Add(new RowDefinition());
            c.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox vb = new Viewbox();

            // c is placed on Page by its margin. Left and top pass through ScaleHorizontal and ScaleVertical, while
            // the right and bottom margins are used as given.
            c.Margin = new Thickness(leftPosInChartArea, tm, marginRight, marginBottom);
            c.Width = widthUnits * WidthScale;
            c.Height = heightUnits * HeightScale;
            c.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            vb.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // Uniform stretch keeps the table's aspect ratio while it is fitted into c, anchored
            // at the top centre. Text therefore shrinks or grows with the block rather than
            // reflowing.
            vb.Stretch = System.Windows.Media.Stretch.Uniform;

            // This first TextBlock collects the header as a sequence of Runs. The variable is
            // later reused for every other cell, each time with a new TextBlock.
            TextBlock textobj = new TextBlock();
            // count always holds the index of the last row added. Starting at -1 puts the header
            // in row 0.
            int count = -1;
            int i;
            int index = 0;

            // Thirteen dates are read, from the even slots 20, 22 up to 44, into DateStrings and
            // TimeStrings 0 to 12. Slot 20 lands at index 0, slot 22 at index 1, and slot 44 at
            // index 12. Index 0 becomes the opening date. Entry k later takes its date from slot
            // 20 + 2k and its name index from slot 19 + 2k.
            for (i = 20; i <= 44; i += 2)
            {
                GetDateAndTimeText(DashaResults[i], out DateStrings[index], out TimeStrings[index]);
                index++;
            }

            // LongNames holds the names shown in the entry rows, and DisplayNames holds the names used in the
            // header; below level 3 the header takes the short forms. The filled range depends on
            // nameSet: 1 to 8 for nameSet 7, 1 to 12 for nameSet 8 and 9, and 0 to 12 otherwise.
            // Every index read from DashaResults must fall inside the range filled for the current
            // nameSet, because entries outside it keep whatever an earlier call left.
            if (nameSet == 7)
            {
                for (i = 1; i <= 8; i++)
                {
                    // The offset by one maps name index 1 to the first name. Slot 0 of both
                    // arrays, and slots 9 to 12 for nameSet 7, are not written here and keep
                    // earlier values.
                    LongNames[i] = DashaNames[i - 1];
                    if (level < 3)
                        DisplayNames[i] = DashaAbbrevs[i - 1];
                    else
                        DisplayNames[i] = DashaNames[i - 1];
                }
            }
            else if (nameSet > 7 && nameSet < 10)
            {
                for (i = 1; i <= 12; i++)
                {
                    LongNames[i] = SignNames[i - 1];
                    if (level < 3)
                        DisplayNames[i] = RasiNames[i - 1];
                    else
                        DisplayNames[i] = SignNames[i - 1];
                }
            }
            else
            {
                // For this branch both arrays get the same planet names from index 0 upward. The
                // header therefore looks the same at every level.
                for (i = 0; i <= 12; i++)
                {
                    LongNames[i] = PlanetNames2[i];
                    DisplayNames[i] = PlanetNames2[i];
                }
            }

            int lastIndex;
            Run rnTemp = new Run();
            string sTemp = "";
            int[] gs1;
            Border br;
            int rowNo;

            // At level 1 the header is a name chosen by DashaResults[14], followed by three
            // value-and-label pairs: DashaResults[6] with Latitudes[1], [7] with [2], and [8] with
            // [3]. Label runs use the header font and family 08, while value runs use the cell
            // font and family 25. nameSet 11 skips this and takes the default branch below.
            if (level == 1 && nameSet != 11)
            {
                // i is reused here as a name index. The cast truncates, and the result must lie in
                // the range filled for the current nameSet.
                i = (int)DashaResults[14];
                sTemp = DisplayNames[i];
                sTemp = sTemp + " ";
                rnTemp = new Run();
                rnTemp.FontSize = HeaderFontSize;
                rnTemp.FontFamily = Fonts.TextFamily08;
                rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                rnTemp.Text = sTemp;
                rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textobj.Inlines.Add(rnTemp);
                sTemp = DashaResults[6].ToString();
                rnTemp = new Run();
                rnTemp.FontFamily = Fonts.TextFamily25;
                rnTemp.Text = sTemp;
                rnTemp.FontSize = CellFontSize;
                rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textobj.Inlines.Add(rnTemp);
                sTemp = Latitudes[1];
                rnTemp = new Run();
                rnTemp.FontSize = HeaderFontSize;
                rnTemp.FontFamily = Fonts.TextFamily08;
                rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                rnTemp.Text = sTemp;
                rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textobj.Inlines.Add(rnTemp);
                sTemp = DashaResults[7].ToString();
                rnTemp = new Run();
                rnTemp.FontFamily = Fonts.TextFamily25;
                rnTemp.Text = sTemp;
                rnTemp.FontSize = CellFontSize;
                rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textobj.Inlines.Add(rnTemp);
                sTemp = Latitudes[2];
                rnTemp = new Run();
                rnTemp.FontSize = HeaderFontSize;
                rnTemp.FontFamily = Fonts.TextFamily08;
                rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                rnTemp.Text = sTemp;
                rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textobj.Inlines.Add(rnTemp);
                sTemp = DashaResults[8].ToString();
                rnTemp = new Run();
                rnTemp.FontFamily = Fonts.TextFamily25;
                rnTemp.Text = sTemp;
                rnTemp.FontSize = CellFontSize;
                rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textobj.Inlines.Add(rnTemp);
                sTemp = Latitudes[3];
                rnTemp = new Run();
                rnTemp.FontSize = HeaderFontSize;
                rnTemp.FontFamily = Fonts.TextFamily08;
                rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                rnTemp.Text = sTemp;
                rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textobj.Inlines.Add(rnTemp);
            }
            else
            {
                sTemp = Separator;
                // Levels 3, 4 and 5 chain two, three and four header names from DashaResults[15]
                // upward, joined by " - " in the cell font. Every other level, including level 1
                // with nameSet 11, falls to the default, which shows a single name from
                // DashaResults[15].
                switch (level)
                {
                    case 3:
                        rnTemp = new Run();
                        rnTemp.FontSize = HeaderFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily08;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = DisplayNames[(int)DashaResults[15]];
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = CellFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily25;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = " - ";
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = HeaderFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily08;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = DisplayNames[(int)DashaResults[16]];
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        break;

                    case 4:
                        rnTemp = new Run();
                        rnTemp.FontSize = HeaderFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily08;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = DisplayNames[(int)DashaResults[15]];
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = CellFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily25;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = " - ";
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = HeaderFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily08;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = DisplayNames[(int)DashaResults[16]];
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = CellFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily25;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = " - ";
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = HeaderFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily08;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = DisplayNames[(int)DashaResults[17]];
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        break;

                    case 5:
                        rnTemp = new Run();
                        rnTemp.FontSize = HeaderFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily08;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = DisplayNames[(int)DashaResults[15]];
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = CellFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily25;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = " - ";
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = HeaderFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily08;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = DisplayNames[(int)DashaResults[16]];
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = CellFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily25;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = " - ";
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = HeaderFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily08;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = DisplayNames[(int)DashaResults[17]];
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = CellFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily25;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = " - ";
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        rnTemp = new Run();
                        rnTemp.FontSize = HeaderFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily08;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = DisplayNames[(int)DashaResults[18]];
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        break;

                    default:
                        rnTemp = new Run();
                        rnTemp.FontSize = HeaderFontSize;
                        rnTemp.FontFamily = Fonts.TextFamily08;
                        rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                        rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                        rnTemp.Text = DisplayNames[(int)DashaResults[15]];
                        rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        textobj.Inlines.Add(rnTemp);
                        // Except for nameSet 10 and 12, the single name is followed by a number
                        // and a label taken from the PrnBalanceDashaStr resource.
                        if (nameSet != 10 && nameSet != 12)
                        {
                            rnTemp = new Run();
                            // The number run is drawn 4 points smaller than the header unless
                            // ChartType is 0 or 11. With HeaderFontSize 14 it would be 10. A
                            // HeaderFontSize below 4 would give a negative size here.
                            if (ChartType != 0 && ChartType != 11)
                                rnTemp.FontSize = HeaderFontSize - 4;
                            else
                                rnTemp.FontSize = HeaderFontSize;
                            rnTemp.FontFamily = Fonts.TextFamily25;
                            rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                            rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                            // The cast truncates toward zero, so a value of 7.9 prints as " 7 ".
                            // The surrounding spaces separate the number from the name before it
                            // and the label after it.
                            rnTemp.Text = " " + (int)DashaResults[1] + " ";
                            rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            textobj.Inlines.Add(rnTemp);
                            rnTemp = new Run();
                            rnTemp.FontSize = HeaderFontSize;
                            rnTemp.FontFamily = Fonts.TextFamily08;
                            rnTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                            rnTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                            // The label is the second element returned by ExpandTemplateSegments
                            // for that resource string, with surrounding whitespace trimmed. The
                            // string must expand into at least two segments.
                            rnTemp.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBalanceDashaStr"), ref LanguageResources)[1].Trim();
                            rnTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            textobj.Inlines.Add(rnTemp);
                        }
                        break;
                }
            }

            // The header row spans both columns and is centred. count becomes 0 here.
            gr.RowDefinitions.Add(new RowDefinition());
            count++;
            Grid.SetRow(textobj, count);
            Grid.SetColumn(textobj, 0);
            Grid.SetColumnSpan(textobj, 2);
            textobj.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textobj.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            gr.Children.Add(textobj);

            // lastIndex picks the entry whose date closes the block: twelve for nameSet 8, three
            // for nameSet 11 at level 2 or deeper, otherwise DashaCount. It also caps the entry rows
            // below.
            lastIndex = DashaCount;
            if (nameSet == 8)
                lastIndex = 12;
            else if (nameSet == 11 && level > 1)
                lastIndex = 3;
            // The check is an exact comparison with the placeholder text. This block still draws
            // fully; only the next call is stopped by the flag.
            if (DateStrings[lastIndex] == "00/00/0000")
                HasEmptyDate = true;

            // Both range dates span both columns and are centred in rows 1 and 2. Up to level 3
            // they show only the date, and deeper levels append the matching TimeStrings entry
            // after a space, which is why the date column widens at level 4. lastIndex must stay
            // within 0 to 12, the range filled from DashaResults above.
            if (level <= 3)
            {
                gr.RowDefinitions.Add(new RowDefinition());
                count++;
                textobj = new TextBlock();
                textobj.FontSize = CellFontSize;
                textobj.FontFamily = Fonts.TextFamily25;
                textobj.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textobj.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textobj, count);
                Grid.SetColumn(textobj, 0);
                Grid.SetColumnSpan(textobj, 2);
                textobj.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textobj.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textobj.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textobj.Text = DateStrings[0];
                gr.Children.Add(textobj);

                gr.RowDefinitions.Add(new RowDefinition());
                count++;
                textobj = new TextBlock();
                textobj.FontSize = CellFontSize;
                textobj.FontFamily = Fonts.TextFamily25;
                textobj.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textobj.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textobj, count);
                Grid.SetColumn(textobj, 0);
                Grid.SetColumnSpan(textobj, 2);
                textobj.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textobj.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textobj.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textobj.Text = DateStrings[lastIndex];
                gr.Children.Add(textobj);
            }
            else
            {
                gr.RowDefinitions.Add(new RowDefinition());
                count++;
                textobj = new TextBlock();
                textobj.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textobj.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textobj.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textobj.FontSize = CellFontSize;
                textobj.FontFamily = Fonts.TextFamily25;
                textobj.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textobj.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textobj, count);
                Grid.SetColumn(textobj, 0);
                Grid.SetColumnSpan(textobj, 2);
                textobj.Text = DateStrings[0] + " " + TimeStrings[0];
                gr.Children.Add(textobj);

                gr.RowDefinitions.Add(new RowDefinition());
                count++;
                textobj = new TextBlock();
                textobj.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textobj.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textobj.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textobj.FontSize = CellFontSize;
                textobj.FontFamily = Fonts.TextFamily25;
                textobj.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textobj.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textobj, count);
                Grid.SetColumn(textobj, 0);
                Grid.SetColumnSpan(textobj, 2);
                textobj.Text = DateStrings[lastIndex] + " " + TimeStrings[lastIndex];
                gr.Children.Add(textobj);
            }

            // i restarts at 1 as the entry counter. It walks DateStrings and TimeStrings from
            // index 1 in step with j0, which walks the odd name slots 21, 23 up to 43, so at most
            // twelve entries are listed.
            i = 1;
            for (int j0 = 21; j0 <= 43; j0 += 2)
            {
                // Each entry takes one row. The name is left-aligned in column 0, inset by
                // BorderPadLeft, in the label font and ThemeColor05. The date is right-aligned in
                // column 1, inset by BorderPadRight, in the cell font and ThemeColor10.
                if (level <= 3)
                {
                    gr.RowDefinitions.Add(new RowDefinition());
                    count++;
                    textobj = new TextBlock();
                    textobj.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textobj.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textobj.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    textobj.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    textobj.FontSize = LabelFontSize;
                    textobj.FontFamily = Fonts.TextFamily03;
                    textobj.FontWeight = GetFontWeight(Fonts.TextStyle03);
                    textobj.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(textobj, count);
                    Grid.SetColumn(textobj, 0);
                    // The name cell is left blank when the entry date is the empty placeholder or
                    // equals the birth date text of GlobalFunction.ActiveSet. The date cell is
                    // still filled in either case.
                    if (DateStrings[i] == "00/00/0000" | DateStrings[i] == GlobalFunction.ActiveSet.DOB.DateToStr())
                        textobj.Text = "";
                    else
                        textobj.Text = LongNames[(int)DashaResults[j0]];

                    gr.Children.Add(textobj);
                    textobj = new TextBlock();
                    textobj.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    textobj.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textobj.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    textobj.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textobj.FontSize = CellFontSize;
                    textobj.FontFamily = Fonts.TextFamily25;
                    textobj.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textobj.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textobj, count);
                    Grid.SetColumn(textobj, 1);
                    textobj.Text = DateStrings[i];
                    gr.Children.Add(textobj);
                }
                else
                {
                    // This branch matches the one above except that the date cell also shows the
                    // entry's time after a space.
                    gr.RowDefinitions.Add(new RowDefinition());
                    count++;
                    textobj = new TextBlock();
                    textobj.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textobj.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textobj.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    textobj.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    textobj.FontSize = LabelFontSize;
                    textobj.FontFamily = Fonts.TextFamily03;
                    textobj.FontWeight = GetFontWeight(Fonts.TextStyle03);
                    textobj.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(textobj, count);
                    Grid.SetColumn(textobj, 0);
                    // The name is blanked under the same rule as above. Only the date part is
                    // compared, so the time plays no part.
                    if (DateStrings[i] == "00/00/0000" | DateStrings[i] == GlobalFunction.ActiveSet.DOB.DateToStr())
                        textobj.Text = "";
                    else
                        textobj.Text = LongNames[(int)DashaResults[j0]];

                    gr.Children.Add(textobj);
                    textobj = new TextBlock();
                    textobj.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    textobj.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textobj.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    textobj.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textobj.FontSize = CellFontSize;
                    textobj.FontFamily = Fonts.TextFamily25;
                    textobj.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textobj.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textobj, count);
                    Grid.SetColumn(textobj, 1);
                    textobj.Text = DateStrings[i] + " " + TimeStrings[i];
                    gr.Children.Add(textobj);
                }
                i++;
                // Entry rows stop at the smallest of DashaCount, lastIndex and twelve. With lastIndex 3,
                // rows are added for i = 1, 2 and 3, and count ends at 5: the header is row 0, the
                // two range dates are rows 1 and 2, and the entries are rows 3 to 5.
                if (i > DashaCount || i > lastIndex)
                    break;
            }
            // Rows 0 and 2 are the header and the closing-date row. Each gets a childless Border
            // aligned to the bottom, so it shrinks to its 0.5 top and bottom lines and draws a
            // thin rule along that row's lower edge across both columns.
            gs1 = new int[] { 0, 2 };
            for (i = 0; i <= gs1.Length - 1; i++)
            {
                br = new Border();
                br.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                br.CornerRadius = new CornerRadius(3);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                br.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(br, gs1[i]);
                Grid.SetColumn(br, 0);
                Grid.SetColumnSpan(br, 2);
                gr.Children.Add(br);
            }
            // With borders enabled, the table is framed by a rounded 1-unit Border.
            // AddVerticalRules and AddRangeRowRules receive 3 along with bounds built from count
            // and rowNo; with count 5 they receive (3, 6, 1) and (3, 2, 5). gr is passed by ref,
            // so the frame receives whatever gr refers to after both calls.
            if (BordersEnabled)
            {
                br = new Border();
                br.BorderThickness = new Thickness(1, 1, 1, 1);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br.CornerRadius = new CornerRadius(BorderRadius);
                rowNo = 1;
                AddVerticalRules(ref gr, 3, count + 1, rowNo);
                AddRangeRowRules(ref gr, 3, rowNo + 1, count);
                br.Child = gr;
                vb.Child = br;
            }
            else
                vb.Child = gr;
            // Each call adds one more container to Page and removes nothing. Repeated calls stack
            // blocks, placed by their own margins.
            c.Children.Add(vb);
            Page.Children.Add(c);
        }
    }
}
