/*
 * Fills ChartGrid with a two-column, twenty-row table of favourable points: column 0 holds a label
 * for each row from resource text, and column 1 holds the matching value from ChartValues. Most
 * values are numeric indices, single or comma-separated. They are resolved against name lists
 * expanded from resources at the start of the same call, or against SignNames2, planetNames and
 * aizh, which are not set in this file. The grid is cleared first, so each call rebuilds the whole
 * table. ChartValues, SignIndex, fontSettings, the margins and those index lists must be ready
 * before the call. Separator lines are added last, sized by the final row counter, and any failure
 * is reported in a message box.
 */
#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    partial class LeoPlanetDegree
    {
        
        /// <summary>
        /// Rebuilds the table in one pass: resource lists first, then the twenty label rows, then
        /// the twenty value cells in the same row order, then separators. The whole body sits in
        /// one try block. A bad number or out-of-range index in ChartValues therefore stops the
        /// build at that cell and leaves the rows added so far on screen.
        /// </summary>
        private void BuildLayout2()
        {
            try
            {
                // Children, rows and columns are all cleared so that a repeated call does not
                // stack a second table onto the first; the label loop below recreates one row per
                // label.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                Viewbox vb = new Viewbox();
                vb.Stretch = System.Windows.Media.Stretch.Uniform;
                // Two columns with default star width, so labels (column 0) and values (column 1)
                // each get an equal share of the grid's width.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                // _cnt holds the grid row of the next cell; starting at -1 and incrementing before
                // use puts the first cell in row 0.
                int _cnt = -1;
                // Each lookup list is rebuilt from its resource string through
                // GlobalState.ExpandTemplateSegments on every call. The value cells below index
                // into these lists with numbers from ChartValues, so a list with fewer entries
                // than the largest stored index throws and ends the build.
                CerealNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstCerealsNm"), ref resources);
                StoneNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavStoneNm"), ref resources);
                Items = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstItemNm"), ref resources);
                Liquids = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstLiquidsNm"), ref resources);
                Gods = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstGodNm"), ref resources);
                OtherStones = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstOtherStoneNm"), ref resources);
                FavouriteMetals = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavMetalNm"), ref resources);
                FavColorNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavColorNm"), ref resources);
                FavDirectionNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavDirectionNm"), ref resources);
                Times = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavTimeNm"), ref resources);
                // The labels come from two resources joined with GlobalState.SegmentSeparator
                // before expansion, so together they must yield at least twenty segments; the loop
                // below reads TableLabels[0] through TableLabels[19].
                TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lFavourabllepoints1") + GlobalState.SegmentSeparator + resources.GetString("lFavourabllepoints2"), ref resources);

                byte rast;
                // Creates the twenty rows and their labels together, and row r holds
                // TableLabels[r]. The value cells later use the same row numbers 0 to 19, so label
                // order and value order must stay in step.
                for (rast = 0; rast < 20; rast++)
                {
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    _cnt += 1;
                    TextBlock Align = new TextBlock();
                    Align.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    Align.FontSize = fontSettings.TextSize21;
                    Align.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(Align, _cnt);
                    Grid.SetColumn(Align, 0);
                    Align.HorizontalAlignment = HorizontalAlignment.Left;
                    Align.VerticalAlignment = VerticalAlignment.Center;
                    Align.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    Align.Text = TableLabels[rast];
                    ChartGrid.Children.Add(Align);
                }
                // Only the first five value cells use TextFontSize (with TextFamily25). For
                // SignIndex 0 or 11 they get the full TextSize23; for any other sign they get
                // three units less, so 20 becomes 17. The int cast drops any fractional part.
                if (SignIndex == 0 || SignIndex == 11)
                    TextFontSize = (int)fontSettings.TextSize23;
                else
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);
                // Reset to -1 and stepped at once to 0, so the value column starts again at the
                // first label row.
                _cnt = -1;
                _cnt += 1;
                TextBlock fts = new TextBlock();
                fts.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts.FontSize = TextFontSize;
                fts.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(fts, _cnt);
                Grid.SetColumn(fts, 1);
                fts.HorizontalAlignment = HorizontalAlignment.Left;
                fts.VerticalAlignment = VerticalAlignment.Center;
                fts.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // ChartValues[0] to ChartValues[4] are shown as they are, with no lookup; the
                // method reads entries up to ChartValues[19], so ChartValues needs at least twenty
                // of them.
                fts.Text = ChartValues[0];
                ChartGrid.Children.Add(fts);

                _cnt += 1;
                TextBlock fts1 = new TextBlock();
                fts1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts1.FontSize = TextFontSize;
                fts1.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(fts1, _cnt);
                Grid.SetColumn(fts1, 1);
                fts1.HorizontalAlignment = HorizontalAlignment.Left;
                fts1.VerticalAlignment = VerticalAlignment.Center;
                fts1.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts1.Text = ChartValues[1];
                ChartGrid.Children.Add(fts1);

                _cnt += 1;
                TextBlock fts2 = new TextBlock();
                fts2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts2.FontSize = TextFontSize;
                fts2.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(fts2, _cnt);
                Grid.SetColumn(fts2, 1);
                fts2.HorizontalAlignment = HorizontalAlignment.Left;
                fts2.VerticalAlignment = VerticalAlignment.Center;
                fts2.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts2.Text = ChartValues[2];
                ChartGrid.Children.Add(fts2);

                _cnt += 1;
                TextBlock fts3 = new TextBlock();
                fts3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts3.FontSize = TextFontSize;
                fts3.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(fts3, _cnt);
                Grid.SetColumn(fts3, 1);
                fts3.HorizontalAlignment = HorizontalAlignment.Left;
                fts3.VerticalAlignment = VerticalAlignment.Center;
                fts3.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts3.Text = ChartValues[3];
                ChartGrid.Children.Add(fts3);

                _cnt += 1;
                TextBlock fts4 = new TextBlock();
                fts4.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts4.FontSize = TextFontSize;
                fts4.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(fts4, _cnt);
                Grid.SetColumn(fts4, 1);
                fts4.HorizontalAlignment = HorizontalAlignment.Left;
                fts4.VerticalAlignment = VerticalAlignment.Center;
                fts4.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts4.Text = ChartValues[4];
                ChartGrid.Children.Add(fts4);
                // From row 5 on, several values are comma-separated index lists. Each entry is
                // trimmed, parsed and looked up, then joined with DateSeparator and a space. For
                // example, "2, 9" gives SignNames2[2], separator, space, SignNames2[9], separator,
                // space, before the trailing cut below. An empty string splits into one empty
                // entry, which Convert.ToInt32 rejects, so the catch block shows the message.
                string vstr = ChartValues[5];
                string[] strarr = vstr.Split(',');
                string vstrarr = "";
                for (int j = 0; j < strarr.Length; j++)
                    vstrarr += SignNames2[Convert.ToInt32(strarr[j].Trim())] + DateSeparator + " ";
                // Removes the last two characters: the trailing space and, when DateSeparator is a
                // single character, the trailing separator. Split always yields at least one
                // entry, so at least one name, separator and space come before this cut.
                vstrarr = vstrarr.Substring(0, vstrarr.Length - 2);

                _cnt += 1;
                TextBlock fts5 = new TextBlock();
                fts5.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                // Unlike rows 0 to 4, list and lookup rows use TextSize23 and TextFamily23
                // directly, so SignIndex has no effect on their size.
                fts5.FontSize = fontSettings.TextSize23;
                fts5.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts5, _cnt);
                Grid.SetColumn(fts5, 1);
                fts5.HorizontalAlignment = HorizontalAlignment.Left;
                fts5.VerticalAlignment = VerticalAlignment.Center;
                fts5.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts5.Text = vstrarr;
                ChartGrid.Children.Add(fts5);

                // Same list handling as row 5, but the indices look up planetNames.
                vstr = ChartValues[6];
                strarr = vstr.Split(',');
                vstrarr = "";
                for (int j = 0; j < strarr.Length; j++)
                    vstrarr += planetNames[Convert.ToInt32(strarr[j].Trim())] + DateSeparator + " ";
                vstrarr = vstrarr.Substring(0, vstrarr.Length - 2);

                _cnt += 1;
                TextBlock fts6 = new TextBlock();
                fts6.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts6.FontSize = fontSettings.TextSize23;
                fts6.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts6, _cnt);
                Grid.SetColumn(fts6, 1);
                fts6.HorizontalAlignment = HorizontalAlignment.Left;
                fts6.VerticalAlignment = VerticalAlignment.Center;
                fts6.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts6.Text = vstrarr;
                ChartGrid.Children.Add(fts6);

                // Rows 7 and 8 both resolve their index lists through aizh, read from
                // ChartValues[7] and ChartValues[8] respectively.
                vstr = ChartValues[7];
                strarr = vstr.Split(',');
                vstrarr = "";
                for (int j = 0; j < strarr.Length; j++)
                    vstrarr += aizh[Convert.ToInt32(strarr[j].Trim())] + DateSeparator + " ";
                vstrarr = vstrarr.Substring(0, vstrarr.Length - 2);

                _cnt += 1;
                TextBlock fts7 = new TextBlock();
                fts7.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts7.FontSize = fontSettings.TextSize23;
                fts7.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts7, _cnt);
                Grid.SetColumn(fts7, 1);
                fts7.HorizontalAlignment = HorizontalAlignment.Left;
                fts7.VerticalAlignment = VerticalAlignment.Center;
                fts7.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts7.Text = vstrarr;
                ChartGrid.Children.Add(fts7);

                vstr = ChartValues[8];
                strarr = vstr.Split(',');
                vstrarr = "";
                for (int j = 0; j < strarr.Length; j++)
                    vstrarr += aizh[Convert.ToInt32(strarr[j].Trim())] + DateSeparator + " ";
                vstrarr = vstrarr.Substring(0, vstrarr.Length - 2);

                _cnt += 1;
                TextBlock fts8 = new TextBlock();
                fts8.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts8.FontSize = fontSettings.TextSize23;
                fts8.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts8, _cnt);
                Grid.SetColumn(fts8, 1);
                fts8.HorizontalAlignment = HorizontalAlignment.Left;
                fts8.VerticalAlignment = VerticalAlignment.Center;
                fts8.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts8.Text = vstrarr;
                ChartGrid.Children.Add(fts8);

                _cnt += 1;
                TextBlock fts9 = new TextBlock();
                fts9.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts9.FontSize = fontSettings.TextSize23;
                fts9.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts9, _cnt);
                Grid.SetColumn(fts9, 1);
                fts9.HorizontalAlignment = HorizontalAlignment.Left;
                fts9.VerticalAlignment = VerticalAlignment.Center;
                fts9.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Single-index rows such as this one parse the whole ChartValues entry with
                // Convert.ToInt32 and show one name. A comma in such an entry makes the parse fail
                // and ends the build.
                fts9.Text = Gods[Convert.ToInt32(ChartValues[9])];
                ChartGrid.Children.Add(fts9);

                _cnt += 1;
                TextBlock fts10 = new TextBlock();
                fts10.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts10.FontSize = fontSettings.TextSize23;
                fts10.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts10, _cnt);
                Grid.SetColumn(fts10, 1);
                fts10.HorizontalAlignment = HorizontalAlignment.Left;
                fts10.VerticalAlignment = VerticalAlignment.Center;
                fts10.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Rows 10 and 12 both look up StoneNames, from ChartValues[10] and
                // ChartValues[12].
                fts10.Text = StoneNames[Convert.ToInt32(ChartValues[10])];
                ChartGrid.Children.Add(fts10);

                // Row 11 is a list over OtherStones, joined and trimmed the same way as row 5.
                vstr = ChartValues[11];
                strarr = vstr.Split(',');
                vstrarr = "";
                for (int j = 0; j < strarr.Length; j++)
                    vstrarr += OtherStones[Convert.ToInt32(strarr[j].Trim())] + DateSeparator + " ";
                vstrarr = vstrarr.Substring(0, vstrarr.Length - 2);

                _cnt += 1;
                TextBlock fts11 = new TextBlock();
                fts11.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts11.FontSize = fontSettings.TextSize23;
                fts11.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts11, _cnt);
                Grid.SetColumn(fts11, 1);
                fts11.HorizontalAlignment = HorizontalAlignment.Left;
                fts11.VerticalAlignment = VerticalAlignment.Center;
                fts11.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts11.Text = vstrarr;
                ChartGrid.Children.Add(fts11);

                _cnt += 1;
                TextBlock fts12 = new TextBlock();
                fts12.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts12.FontSize = fontSettings.TextSize23;
                fts12.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts12, _cnt);
                Grid.SetColumn(fts12, 1);
                fts12.HorizontalAlignment = HorizontalAlignment.Left;
                fts12.VerticalAlignment = VerticalAlignment.Center;
                fts12.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts12.Text = StoneNames[Convert.ToInt32(ChartValues[12])];
                ChartGrid.Children.Add(fts12);

                _cnt += 1;
                TextBlock fts13 = new TextBlock();
                fts13.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts13.FontSize = fontSettings.TextSize23;
                fts13.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts13, _cnt);
                Grid.SetColumn(fts13, 1);
                fts13.HorizontalAlignment = HorizontalAlignment.Left;
                fts13.VerticalAlignment = VerticalAlignment.Center;
                fts13.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // FavouriteMetals here and FavColorNames, FavDirectionNames and Times below each
                // take one index per row, from ChartValues[13] through ChartValues[16].
                fts13.Text = FavouriteMetals[Convert.ToInt32(ChartValues[13])];
                ChartGrid.Children.Add(fts13);

                _cnt += 1;
                TextBlock fts14 = new TextBlock();
                fts14.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts14.FontSize = fontSettings.TextSize23;
                fts14.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts14, _cnt);
                Grid.SetColumn(fts14, 1);
                fts14.HorizontalAlignment = HorizontalAlignment.Left;
                fts14.VerticalAlignment = VerticalAlignment.Center;
                fts14.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts14.Text = FavColorNames[Convert.ToInt32(ChartValues[14])];
                ChartGrid.Children.Add(fts14);

                _cnt += 1;
                TextBlock fts15 = new TextBlock();
                fts15.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts15.FontSize = fontSettings.TextSize23;
                fts15.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts15, _cnt);
                Grid.SetColumn(fts15, 1);
                fts15.HorizontalAlignment = HorizontalAlignment.Left;
                fts15.VerticalAlignment = VerticalAlignment.Center;
                fts15.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // ChartValues[15] indexes FavDirectionNames, which is expanded from the direction-name resource
                // above.
                fts15.Text = FavDirectionNames[Convert.ToInt32(ChartValues[15])];
                ChartGrid.Children.Add(fts15);

                _cnt += 1;
                TextBlock fts16 = new TextBlock();
                fts16.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts16.FontSize = fontSettings.TextSize23;
                fts16.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts16, _cnt);
                Grid.SetColumn(fts16, 1);
                fts16.HorizontalAlignment = HorizontalAlignment.Left;
                fts16.VerticalAlignment = VerticalAlignment.Center;
                fts16.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts16.Text = Times[Convert.ToInt32(ChartValues[16])];
                ChartGrid.Children.Add(fts16);

                // Row 17 is the last list row, resolved through Items with the same join and
                // trailing cut.
                vstr = ChartValues[17];
                strarr = vstr.Split(',');
                vstrarr = "";
                for (int j = 0; j < strarr.Length; j++)
                    vstrarr += Items[Convert.ToInt32(strarr[j].Trim())] + DateSeparator + " ";
                vstrarr = vstrarr.Substring(0, vstrarr.Length - 2);

                _cnt += 1;
                TextBlock fts17 = new TextBlock();
                fts17.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts17.FontSize = fontSettings.TextSize23;
                fts17.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts17, _cnt);
                Grid.SetColumn(fts17, 1);
                fts17.HorizontalAlignment = HorizontalAlignment.Left;
                fts17.VerticalAlignment = VerticalAlignment.Center;
                fts17.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts17.Text = vstrarr;
                ChartGrid.Children.Add(fts17);

                _cnt += 1;
                TextBlock fts18 = new TextBlock();
                fts18.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts18.FontSize = fontSettings.TextSize23;
                fts18.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts18, _cnt);
                Grid.SetColumn(fts18, 1);
                fts18.HorizontalAlignment = HorizontalAlignment.Left;
                fts18.VerticalAlignment = VerticalAlignment.Center;
                fts18.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Rows 18 and 19 close the table with single lookups in CerealNames and Liquids;
                // after row 19, _cnt equals 19.
                fts18.Text = CerealNames[Convert.ToInt32(ChartValues[18])];
                ChartGrid.Children.Add(fts18);

                _cnt += 1;
                TextBlock fts19 = new TextBlock();
                fts19.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                fts19.FontSize = fontSettings.TextSize23;
                fts19.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(fts19, _cnt);
                Grid.SetColumn(fts19, 1);
                fts19.HorizontalAlignment = HorizontalAlignment.Left;
                fts19.VerticalAlignment = VerticalAlignment.Center;
                fts19.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                fts19.Text = Liquids[Convert.ToInt32(ChartValues[19])];
                ChartGrid.Children.Add(fts19);

                // With _cnt at 19, the vertical separator call receives 0, 20 and 1, and the
                // horizontal call receives 0, 2 and 19.
                int w = 1;
                // Separators are added after every text cell, so they come last in
                // ChartGrid.Children. Their counts follow from _cnt, so adding or removing a value
                // row changes them without further edits.
                AddVerticalSeparators(ref ChartGrid, 0, _cnt + 1, w);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 0, w + 1, _cnt);
            }
            catch (Exception e)
            {
                // Any failure in the build, including parse errors and out-of-range indices, is
                // shown as the exception message with " FavourablePoints()" appended. The method
                // then returns with the grid already cleared and only partly refilled.
                MessageBox.Show(e.Message + " FavourablePoints()");
            }
        }
    }
}
