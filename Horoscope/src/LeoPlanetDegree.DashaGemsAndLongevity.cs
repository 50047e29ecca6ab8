/*
 * Builds tables in the shared ChartGrid: a planet-by-stone score matrix, a list of stones ranked
 * by strength with colour-coded rows and gem or area notes, and two longevity tables. The first is
 * a plain list of remark lines; the second pairs sign names with nature text and ends in a result
 * row. Each method first clears ChartGrid's children, rows and columns, so only the table drawn
 * last stays visible. It then adds fixed row and column definitions and places TextBlocks with
 * Grid.SetRow and Grid.SetColumn, taking text from resource strings that
 * GlobalState.ExpandTemplateSegments splits into arrays. The data come from fields of the partial
 * class, which must already be filled; every table except the remarks list then passes its row and
 * column bounds to the separator helpers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using System.Collections;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Lays out an 11-column table. Column 0 holds planet names, column 1 the ChartValues entry
        /// for that row, and columns 2 to 10 one score per stone. Row 0 is the header and rows 1 to
        /// 9 are planets. Any exception is shown in a message box instead of propagating.
        /// </summary>
        private void PrintYogaKarakas3()
        {
            byte bytNdx = new byte();
            Viewbox vb = new Viewbox();
            TextBlock objTxtBlk = new TextBlock();
            int intRwCnt = new int();
            int intScore = new int();

            try
            {
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                vb.Stretch = Stretch.Uniform;
                // Eleven columns: two label columns plus nine stone columns, matching the nine
                // StoneNames headers placed at columns 2 to 10.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                // intRwCnt starts at -1 and is raised before each row is filled, so the header
                // lands in row 0 and the ninth planet in row 9.
                intRwCnt = -1;
                // Ten rows: one header and nine planet rows. A tenth planet row would need another
                // definition here.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                // StoneNames is a shared field; PrintDashaGems reloads it from the same resource
                // key, so either method can run first.
                StoneNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroAstFavStoneNm"), ref this.resources);
                intRwCnt++;
                objTxtBlk = new TextBlock();
                objTxtBlk.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                objTxtBlk.FontSize = fontSettings.TextSize22;
                objTxtBlk.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 0);
                objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                objTxtBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                objTxtBlk.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // The captions for columns 0 and 1 are picked by segment index from two different
                // resource strings, so these indexes depend on how those resources are laid out.
                objTxtBlk.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("TevaOptNm"), ref this.resources)[1];
                ChartGrid.Children.Add(objTxtBlk);
                objTxtBlk = new TextBlock();
                objTxtBlk.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                objTxtBlk.FontSize = fontSettings.TextSize22;
                objTxtBlk.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 1);
                objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                objTxtBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                objTxtBlk.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                objTxtBlk.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("PrnAstroGraph"), ref this.resources)[0];
                ChartGrid.Children.Add(objTxtBlk);
                // Stone headers are set in row 0 directly rather than through intRwCnt; both are 0
                // at this point. bytNdx 0 goes to column 2 and bytNdx 8 to column 10.
                for (bytNdx = 0; bytNdx < 9; bytNdx++)
                {
                    objTxtBlk = new TextBlock();
                    objTxtBlk.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    objTxtBlk.FontSize = fontSettings.TextSize23;
                    objTxtBlk.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(objTxtBlk, 0); Grid.SetColumn(objTxtBlk, bytNdx + 2);
                    objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    objTxtBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    objTxtBlk.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    objTxtBlk.Text = StoneNames[bytNdx];
                    ChartGrid.Children.Add(objTxtBlk);
                }

                // Digits use the full TextSize23 only when SignIndex is 0 or 11, and otherwise 3
                // points less; for example, 20 becomes 17. The int cast drops any fraction.
                if (SignIndex == 0 || SignIndex == 11) { digitFontSize = (int)fontSettings.TextSize23; }
                else { digitFontSize = (int)(fontSettings.TextSize23 - 3); }

                // bytNdx runs 1 to 9 so it can index ChartValues directly, while karakaOrder and
                // karakaScores are read at bytNdx - 1.
                for (bytNdx = 1; bytNdx <= 9; bytNdx++)
                {
                    intRwCnt++;
                    objTxtBlk = new TextBlock();
                    objTxtBlk.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    objTxtBlk.FontSize = fontSettings.TextSize21;
                    objTxtBlk.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 0);
                    objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    objTxtBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    objTxtBlk.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // karakaOrder maps the display position to a planet index, so rows follow that
                    // order rather than the order of planetNames.
                    objTxtBlk.Text = planetNames[karakaOrder[bytNdx - 1]];
                    ChartGrid.Children.Add(objTxtBlk);
                    objTxtBlk = new TextBlock();
                    objTxtBlk.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    objTxtBlk.FontSize = digitFontSize;
                    objTxtBlk.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 1);
                    objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    objTxtBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // ChartValues is read with the 1-based row number, so its entry 0 is never
                    // shown here.
                    objTxtBlk.Text = ChartValues[bytNdx];
                    ChartGrid.Children.Add(objTxtBlk);
                    byte z = new byte();
                    // z runs 1 to 9 and selects the stone. The score is read as karakaScores[z -
                    // 1][bytNdx - 1], with the stone as the outer index and the planet row as the
                    // inner one. Stone z lands in column z + 1, under its header.
                    for (z = 1; z <= 9; z++)
                    {
                        intScore = karakaScores[z - 1][bytNdx - 1];
                        objTxtBlk = new TextBlock();
                        objTxtBlk.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        objTxtBlk.FontSize = digitFontSize;
                        objTxtBlk.FontFamily = fontSettings.TextFamily25;
                        Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, z + 1);
                        objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        objTxtBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        objTxtBlk.Margin = new Thickness(marginLeft, 0, marginRight + 2, 0);
                        objTxtBlk.Text = intScore.ToString();
                        ChartGrid.Children.Add(objTxtBlk);
                    }
                }

                // intClmnCnt is the highest column index (10). After the loop intRwCnt is 9, so
                // the vertical helper gets 10 as the row bound and the horizontal ones get 11 as
                // the column bound.
                int intClmnCnt = 10;
                AddVerticalSeparators(ref ChartGrid, 0, intRwCnt + 1, intClmnCnt);
                AddHorizontalSeparators(ref ChartGrid, new Int32[1], intClmnCnt + 1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, intClmnCnt + 1, intRwCnt);

            }
            catch (Exception ex) { System.Windows.MessageBox.Show(ex.Message + " PrintYogaKarakas()"); }
        }

        /// <summary>
        /// Lists stones from strongest to weakest in four columns: stone name, planet name,
        /// strength as a percentage, and a note built from up to three CellIndexes entries. Each
        /// row is coloured by its strength band. Exceptions are reported in a message box.
        /// </summary>
        private void PrintDashaGems()
        {
            try
            {
                System.Windows.Controls.Viewbox vb = new Viewbox();
                System.Windows.Controls.TextBlock objTxtBlk = new System.Windows.Controls.TextBlock();
                int intRwCnt = new int(), a = new int();
                ChartGrid.Children.Clear(); ChartGrid.RowDefinitions.Clear(); ChartGrid.ColumnDefinitions.Clear();
                vb.Stretch = System.Windows.Media.Stretch.Uniform;
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                intRwCnt = -1;
                ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                StoneNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroAstFavStoneNm"), ref this.resources);
                String[] strrows1 = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroAstRatnaBadAreaNm"), ref this.resources);
                // Four captions, one per filled column, each taken by segment index from a
                // different resource string.
                HeaderLabels = new String[] { GlobalState.ExpandTemplateSegments(this.resources.GetString("tPrintDashaRemedies"), ref this.resources)[1], GlobalState.ExpandTemplateSegments(this.resources.GetString("tLatDistSpeed"), ref this.resources)[0], GlobalState.ExpandTemplateSegments(this.resources.GetString("tPrintDashaRemedies"), ref this.resources)[2], GlobalState.ExpandTemplateSegments(this.resources.GetString("tSadesati"), ref this.resources)[5] };
                intRwCnt++;
                for (a = 0; a < HeaderLabels.Length; a++)
                {
                    objTxtBlk = new System.Windows.Controls.TextBlock();
                    objTxtBlk.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    objTxtBlk.FontSize = this.fontSettings.TextSize22;
                    objTxtBlk.FontFamily = this.fontSettings.TextFamily22;
                    Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, a);
                    // Only the last caption, over the note column, gets a 10-unit left margin.
                    if (a == (HeaderLabels.Length - 1)) { objTxtBlk.Margin = new Thickness(10, 0, 0, 0); }
                    objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    objTxtBlk.Text = HeaderLabels[a];
                    ChartGrid.Children.Add(objTxtBlk);
                }
                string strTmp;
                Int32 intJCnt = new Int32();
                // AL maps rank (0 = strongest) to a strength value. AL2 maps the same rank to the
                // 1-based position of that value in strengthValues.
                System.Collections.Hashtable AL = new System.Collections.Hashtable();
                System.Collections.Hashtable AL2 = new System.Collections.Hashtable();
                Int32 intJmnLbr = 0;
                Int32 intSclSdz = 0;
                intJCnt = -1;
                Boolean bln_break = false;

                // Ranks by repeated passes. Each pass finds the largest value whose 1-based
                // position is not yet in AL2 and records it under the next rank; the loop stops
                // when a pass finds nothing. Example: strengthValues {40, 80, 40} gives AL {0:80,
                // 1:40, 2:40} and AL2 {0:2, 1:1, 2:3}. The strict comparison keeps the first of
                // equal values, and the start value of -1 lets a value of 0 qualify.
                for (; ; )
                {
                    bln_break = false;
                    for (int i = 0; i < strengthValues.Length; i++)
                    {
                        if (intJCnt < strengthValues[i])
                        {
                            // ContainsValue scans every stored position, so each candidate in a
                            // pass costs one scan of AL2.
                            if (!AL2.ContainsValue(i + 1))
                            {
                                intJCnt = strengthValues[i];
                                intSclSdz = i + 1;
                                bln_break = true;
                            }
                        }
                    }

                    if (!bln_break)
                    {
                        break;
                    }

                    AL.Add(intJmnLbr, intJCnt);
                    AL2.Add(intJmnLbr, intSclSdz);
                    intJmnLbr = intJmnLbr + 1;
                    // The reset to -1 is needed before the next pass. Without it, only values
                    // above the last pick could win, and the ranking would stop after one entry.
                    intJCnt = -1;
                }

                Byte j = new Byte();
                System.Windows.Media.Brush objBrush2;
                // Reads ranks 0 to 8, so it expects the ranking to hold at least nine entries. A
                // missing key reads as null, and Convert.ToInt32 turns null into 0.
                for (int i = 0; i < 9; i++)
                {
                    intRwCnt++;
                    // Strength bands: 75 and above uses ColorRampA[4], 50 to 74 uses [6], 25 to 49
                    // uses [0], and anything lower uses [3]. For example, 60 gets [6]. One brush
                    // colours every cell of the row.
                    if (Convert.ToInt32(AL[i]) >= 75)
                    {
                        objBrush2 = new SolidColorBrush(this.fontSettings.ColorRampA[4]);
                    }
                    else if (Convert.ToInt32(AL[i]) >= 50)
                    {
                        objBrush2 = new SolidColorBrush(this.fontSettings.ColorRampA[6]);
                    }
                    else if (Convert.ToInt32(AL[i]) >= 25)
                    {
                        objBrush2 = new SolidColorBrush(this.fontSettings.ColorRampA[0]);
                    }
                    else
                    {
                        objBrush2 = new SolidColorBrush(this.fontSettings.ColorRampA[3]);
                    }
                    objTxtBlk = new System.Windows.Controls.TextBlock();
                    objTxtBlk.Foreground = objBrush2;
                    objTxtBlk.FontSize = this.fontSettings.TextSize23;
                    objTxtBlk.FontFamily = this.fontSettings.TextFamily23;
                    Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 0);
                    objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    // AL2 holds 1-based positions. StoneNames and CellIndexes are read at position
                    // - 1, while planetNames is read at the position itself.
                    objTxtBlk.Text = StoneNames[Convert.ToInt32(AL2[i]) - 1];
                    ChartGrid.Children.Add(objTxtBlk);
                    objTxtBlk = new System.Windows.Controls.TextBlock();
                    objTxtBlk.Foreground = objBrush2;
                    objTxtBlk.FontSize = this.fontSettings.TextSize23;
                    objTxtBlk.FontFamily = this.fontSettings.TextFamily23;
                    Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 1);
                    objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    objTxtBlk.Text = planetNames[Convert.ToInt32(AL2[i])];
                    ChartGrid.Children.Add(objTxtBlk);
                    objTxtBlk = new System.Windows.Controls.TextBlock();
                    objTxtBlk.Foreground = objBrush2;
                    objTxtBlk.FontSize = this.fontSettings.TextSize23;
                    objTxtBlk.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 2);
                    objTxtBlk.Margin = new Thickness(0, 0, 3, 0);
                    objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    // Shows the raw strength from AL with a percent sign appended; the value is
                    // not scaled here.
                    objTxtBlk.Text = AL[i].ToString() + "%";
                    ChartGrid.Children.Add(objTxtBlk);

                    // Builds the note from the stone's three CellIndexes slots and skips any slot
                    // of 0 or less. Strengths of 50 or more list GemSymbols entries, lower ones
                    // list area names from strrows1. Each item is followed by DateSeparator and a
                    // space.
                    strTmp = String.Empty;
                    for (j = 0; j < 3; j++)
                    {
                        if (CellIndexes[Convert.ToInt32(AL2[i]) - 1][j] > 0)
                        {
                            if (Convert.ToInt32(AL[i]) >= 50)
                            {
                                strTmp = strTmp + GemSymbols[CellIndexes[Convert.ToInt32(AL2[i]) - 1][j]];
                                strTmp = strTmp + DateSeparator + " ";
                            }
                            else
                            {
                                strTmp = strTmp + strrows1[CellIndexes[Convert.ToInt32(AL2[i]) - 1][j]];
                                strTmp = strTmp + DateSeparator + " ";
                            }
                        }
                    }

                    // Drops the last two characters, which are the trailing separator and space
                    // when DateSeparator is one character long. An empty note stays empty.
                    if (strTmp.Length > 2)
                    {
                        strTmp = strTmp.Substring(0, strTmp.Length - 2);
                    }
                    objTxtBlk = new System.Windows.Controls.TextBlock();
                    objTxtBlk.Foreground = objBrush2;
                    objTxtBlk.FontSize = this.fontSettings.TextSize23;
                    objTxtBlk.FontFamily = this.fontSettings.TextFamily23;
                    Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 3);
                    objTxtBlk.Margin = new Thickness(5, 0, 0, 0);
                    objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    objTxtBlk.Text = strTmp;
                    ChartGrid.Children.Add(objTxtBlk);
                }

                // After nine rows intRwCnt is 9, so the vertical helper gets 10 rows and the
                // horizontal helpers get 4 as the column bound.
                int intClmnCnt = 3;
                AddVerticalSeparators(ref ChartGrid, 0, intRwCnt + 1, intClmnCnt);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, intClmnCnt + 1, intRwCnt + 1);
                AddHorizontalSeparators(ref ChartGrid, new Int32[1], intClmnCnt + 1, 1);
            }
            catch (Exception ex) { System.Windows.MessageBox.Show(ex.Message + " DashaGems()"); }
        }

        /// <summary>
        /// Shows each line of the LongevityRemark resource in its own row of column 0, centred, in
        /// a grid of two columns and eight rows. Unlike the other methods, it has no try block and
        /// draws no separators.
        /// </summary>
        private void PrintLongevityRemarks()
        {
            System.Windows.Controls.Viewbox vb = new Viewbox();
            System.Windows.Controls.TextBlock objTxtBlk = new System.Windows.Controls.TextBlock();
            int intRwCnt = new int();
            ChartGrid.Children.Clear(); ChartGrid.RowDefinitions.Clear(); ChartGrid.ColumnDefinitions.Clear();
            vb.Stretch = System.Windows.Media.Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            intRwCnt = -1;
            ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition());

            // remarkLines is a shared field refreshed on every call, and its length decides how
            // many rows are filled.
            remarkLines = GlobalState.ExpandTemplateSegments(this.resources.GetString("LongevityRemark"), ref this.resources);

            for (int i = 0; i < remarkLines.Length; i++)
            {
                intRwCnt++;
                objTxtBlk = new System.Windows.Controls.TextBlock();
                objTxtBlk.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                objTxtBlk.FontSize = fontSettings.TextSize21;
                objTxtBlk.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 0); Grid.SetColumnSpan(objTxtBlk, 1);
                objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                objTxtBlk.Text = remarkLines[i];
                ChartGrid.Children.Add(objTxtBlk);
            }
        }

        /// <summary>
        /// Two-column table with one row per nameIndexes entry, each pairing a label with a sign
        /// name and nature text, followed by a final row with the longevity result. Seven rows are
        /// defined, which fit six data rows plus the result row.
        /// </summary>
        private void PrintLongevityDetails()
        {
            System.Windows.Controls.Viewbox vb = new Viewbox();
            System.Windows.Controls.TextBlock objTxtBlk = new System.Windows.Controls.TextBlock();
            int intRwCnt = new int();
            ChartGrid.Children.Clear(); ChartGrid.RowDefinitions.Clear(); ChartGrid.ColumnDefinitions.Clear();
            vb.Stretch = System.Windows.Media.Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            intRwCnt = -1;
            ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition());
            ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition()); ChartGrid.RowDefinitions.Add(new RowDefinition());
            // Three segment arrays hold nature texts, result texts and row labels. Nature entry 3
            // doubles as the caption of the result row, and label entry 5 is appended to every row
            // label.
            string[] strYJnsLrrChrlNtrFrcAry = GlobalState.ExpandTemplateSegments(this.resources.GetString("LongevityNature"), ref this.resources);
            string[] strYJnsLrrChrlNtrFrcAry2 = GlobalState.ExpandTemplateSegments(this.resources.GetString("LongevityResult"), ref this.resources);
            string[] strCmNtrLc = GlobalState.ExpandTemplateSegments(this.resources.GetString("LongJaiminiStrNm"), ref this.resources);

            if (SignIndex == 0 || SignIndex == 11) { digitFontSize = (int)fontSettings.TextSize21; }
            else { digitFontSize = (int)(fontSettings.TextSize21 - 3); }

            // Row i reads strCmNtrLc[i], signIndexes2[i] and nameIndexes[i], so the first two
            // arrays must be at least as long as nameIndexes.
            for (int i = 0; i < nameIndexes.Length; i++)
            {
                intRwCnt++;
                objTxtBlk = new System.Windows.Controls.TextBlock();
                Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 0);
                objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                objTxtBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                objTxtBlk.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Each cell holds two Runs in one TextBlock. The first ends with the slash
                // separator and the second carries the shared suffix; both share font, size and
                // colour.
                System.Windows.Documents.Run objRun2 = new Run();
                objRun2.FontFamily = fontSettings.TextFamily21;
                objRun2.Text = strCmNtrLc[i] + " " + slashSeparator + " ";
                objRun2.FontSize = fontSettings.TextSize21;
                objRun2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                objTxtBlk.Inlines.Add(objRun2);
                objRun2 = new Run();
                objRun2.FontFamily = fontSettings.TextFamily21;
                objRun2.Text = strCmNtrLc[5];
                objRun2.FontSize = fontSettings.TextSize21;
                objRun2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                objTxtBlk.Inlines.Add(objRun2);
                ChartGrid.Children.Add(objTxtBlk);
                objTxtBlk = new System.Windows.Controls.TextBlock();

                Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 1);
                objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                objTxtBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                objTxtBlk.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                objRun2 = new Run();
                objRun2.FontFamily = fontSettings.TextFamily23;
                objRun2.Text = signNames[signIndexes2[i]] + " " + slashSeparator + " ";
                objRun2.FontSize = fontSettings.TextSize23;
                objRun2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                objTxtBlk.Inlines.Add(objRun2);
                objRun2 = new Run();
                objRun2.FontFamily = fontSettings.TextFamily23;
                // nameIndexes[i] chooses which nature text appears in row i, separately from the
                // row's label and sign.
                objRun2.Text = strYJnsLrrChrlNtrFrcAry[nameIndexes[i]];
                objRun2.FontSize = fontSettings.TextSize23;
                objRun2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                objTxtBlk.Inlines.Add(objRun2);
                ChartGrid.Children.Add(objTxtBlk);
            }
            // The result row follows the last data row, and longevityResultIndex picks its text
            // from the LongevityResult segments.
            intRwCnt++;
            objTxtBlk = new System.Windows.Controls.TextBlock();
            objTxtBlk.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            objTxtBlk.FontSize = fontSettings.TextSize21;
            objTxtBlk.FontFamily = fontSettings.TextFamily21;
            Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 0);
            objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            objTxtBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            objTxtBlk.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            objTxtBlk.Text = strYJnsLrrChrlNtrFrcAry[3];
            ChartGrid.Children.Add(objTxtBlk);
            objTxtBlk = new System.Windows.Controls.TextBlock();
            objTxtBlk.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            objTxtBlk.FontSize = fontSettings.TextSize23;
            objTxtBlk.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(objTxtBlk, intRwCnt); Grid.SetColumn(objTxtBlk, 1);
            objTxtBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            objTxtBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            objTxtBlk.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            objTxtBlk.Text = strYJnsLrrChrlNtrFrcAry2[longevityResultIndex];
            ChartGrid.Children.Add(objTxtBlk);
            // intClmnCnt 1 is the highest column index. The vertical helper gets the row count
            // intRwCnt + 1, while the horizontal one gets intRwCnt, the index of the result row.
            int intClmnCnt = 1;
            AddVerticalSeparators(ref ChartGrid, 0, intRwCnt + 1, intClmnCnt);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, intClmnCnt + 1, intRwCnt);
        }
    }
}
