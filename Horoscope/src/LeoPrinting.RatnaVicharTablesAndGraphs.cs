/*
 * Builds the gem panels of a printed page. Each panel nests a Grid or a LeoBarPrintGraph inside a
 * stretching Viewbox and an outer Grid placed by margins, then adds it to Page. Each of the four
 * Build methods resets BaseOffset, calls ComputeScale with the panel size and recomputes font-size
 * fields from the smaller of WidthScale and HeightScale. Those fields are shared, so they hold
 * whatever the last-built panel left in them. BuildStrengthTable ranks strengths from
 * Remedies.GemStrength in descending order and lists nine stones with colour bands and suggested
 * uses, while BuildRemedyTable lays out a planet-by-stone percentage matrix. The two graph
 * builders stop early when IsDisabled is set and leave drawing to LeoBarPrintGraph;
 * PrintTitledGraph only adds a title built from two localized strings.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;
using System.Resources;
using System.Collections;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Draws a four-column table of gem strengths, sorted from strongest to weakest, with one
        /// colour band per row. x and z are the left and top offsets, y and newMargin the right and
        /// bottom margins. width and height, multiplied by WidthScale and HeightScale, size both
        /// the table and its outer placement grid.
        /// </summary>
        private void BuildStrengthTable(double x, double y, double z, double newMargin, double width, double height)
        {
            double lft = x;
            double rMargin = y;
            double bMargin = newMargin;
            // BaseOffset is a shared field and is reset to 0 before this panel's scale is
            // computed.
            BaseOffset = 0;
            // Every scaled offset, font size and column width below is read only after
            // ComputeScale has been given this panel's width and height.
            ComputeScale(width, height);
            // Only the left and top offsets are scaled; the right and bottom margins are applied
            // to the outer grid as given.
            double left = ScaleHorizontal(lft);
            double top = ScaleVertical(z);
            double scale_factor = 0;
            // Fonts scale by the smaller of the two page factors so the text fits in both
            // directions. For example, WidthScale 1.2 and HeightScale 0.8 give 0.8, and
            // (BaseSize + Padding) * 0.8 is truncated to an int.
            if (HeightScale > WidthScale)
            { scale_factor = WidthScale; }
            else
            { scale_factor = HeightScale; }
            SmallFontSize2 = (int)((BaseSize + Padding) * scale_factor);
            // These sizes are stored in fields shared with the other panels of this control, and
            // they keep these values until a later build overwrites them.
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale_factor);
            LabelFontSize = (int)((LabelFontBase + Padding) * scale_factor);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * scale_factor);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale_factor);
            Grid myGrid = new Grid();
            myGrid.Width = width * WidthScale;
            myGrid.Height = height * HeightScale;
            ColumnDefinition cd;
            cd = new ColumnDefinition();
            // Columns hold stone name, planet, strength percentage and suggested use, at 70, 40,
            // 40 and 300 units times WidthScale. For example, WidthScale 1.5 makes the use column
            // 450 wide.
            cd.Width = new GridLength(70 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(40 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(40 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(300 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            TextBlock txt;
            int i = -1;
            // Row 0 receives no text. The header goes into row 1 and the nine data rows into rows
            // 2 to 10, so i ends at 10.
            myGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            StackPanel mystk = new StackPanel();
            mystk.Orientation = System.Windows.Controls.Orientation.Vertical;
            mystk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid temp = new Grid();
            temp.RowDefinitions.Add(new RowDefinition());
            temp.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox figure = new Viewbox();
            temp.Margin = new Thickness(left, top, rMargin, bMargin);
            temp.Width = width * WidthScale;
            temp.Height = height * HeightScale;
            temp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(figure, 0);
            Grid.SetColumn(figure, 0);
            figure.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches the bordered table to the Viewbox without keeping its aspect ratio.
            figure.Stretch = System.Windows.Media.Stretch.Fill;
            // area supplies the use text for gems below 50 percent. StoneNames is indexed by
            // zero-based stone number.
            string[] area; area = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstRatnaBadAreaNm"), ref LanguageResources);
            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
            // Four header captions gathered from three resource strings: the first three go into
            // columns 0 to 2 and the last into column 3.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnRatnaVicharStr"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLatDistSpeed"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnRatnaVicharStr"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tSadesati"), ref LanguageResources)[5] };
            DallaRa.Remedies myRemedies = new Remedies();
            byte[][] good = null; int[] edge = null;
            // GemStrength fills edge with one strength per stone and good with suggestion codes
            // per stone. The code below reads the first three codes of each good row, indexed by
            // the same zero-based stone position as edge.
            myRemedies.GemStrength(ref good, ref edge);
            myGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            // Latitudes.Length - 1 is 3, so this loop writes columns 0 to 2. The first two
            // captions are left aligned with padding, and the percentage caption is right aligned
            // to sit over the right-aligned values.
            for (int col = 0; col < Latitudes.Length - 1; col++)
            {
                txt = new TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txt.FontSize = HeaderFontSize;
                txt.FontFamily = Fonts.TextFamily08;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(txt, i);
                Grid.SetColumn(txt, col);
                if (col < 2)
                {
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                }
                else
                {
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                }
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Text = Latitudes[col];
                myGrid.Children.Add(txt);
            }
            txt = new TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txt.FontSize = HeaderFontSize;
            txt.FontFamily = Fonts.TextFamily08;
            txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(txt, i);
            Grid.SetColumn(txt, 3);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // The last caption gets 20 extra units of left padding, while the use texts below it
            // have a left margin of only 2.
            txt.Margin = new Thickness(BorderPadLeft + 20, 0, 0, 0);
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Text = Latitudes[3];
            myGrid.Children.Add(txt);
            // source maps rank to strength and hs maps rank to one-based stone number. Max counts
            // the ranks filled so far and is the key for the next one.
            Hashtable source = new Hashtable(), hs = new Hashtable(); int Max = 0, column = 0, value = -1;
            bool found_again = false;
            // Each pass scans edge for the largest strength whose one-based number is not yet in
            // hs and records it at the next rank. value restarts at -1, so only strengths of 0 or
            // more are ever picked, and the loop ends when a pass finds none. Strict < keeps the
            // earliest index on ties. Example: edge {30, 80, 30} gives ranks 0, 1 and 2 with
            // strengths 80, 30, 30 and stone numbers 2, 1, 3.
            while (true)
            {
                found_again = false;
                for (var row = 0; row < edge.Length; row++)
                {
                    if (value < edge[row] && !hs.ContainsValue(row + 1))
                    {
                        value = edge[row];
                        column = row + 1;
                        found_again = true;
                    }
                }
                if (found_again == false)
                {
                    break;
                }
                // Hashtable.Add throws on a duplicate key, but Max rises by one per rank, so every
                // key is new.
                source.Add(Max, value);
                hs.Add(Max, column);
                Max++;
                value = -1;
            }
            string gemuse = "";
            // Exactly nine ranks are read, so the ranking must hold at least nine entries. hs[row]
            // is the stone number that selects the name, planet and suggestions for this row.
            for (var row = 0; row < 9; row++)
            {
                myGrid.RowDefinitions.Add(new RowDefinition());
                i++;
                Brush frontcolor;
                // Bands: 75 and above use ramp slot 4, 50 to 74 slot 6, 25 to 49 slot 0, below 25
                // slot 3. For example, 60 percent gets slot 6. The one brush colours all four
                // cells of the row.
                if (Convert.ToInt32(source[row]) >= 75)
                {
                    frontcolor = new SolidColorBrush(GlobalState.DefaultScheme.ColorRampA[4]);
                }
                else if (Convert.ToInt32(source[row]) >= 50)
                {
                    frontcolor = new SolidColorBrush(GlobalState.DefaultScheme.ColorRampA[6]);
                }
                else if (Convert.ToInt32(source[row]) >= 25)
                {
                    frontcolor = new SolidColorBrush(GlobalState.DefaultScheme.ColorRampA[0]);
                }
                else
                {
                    frontcolor = new SolidColorBrush(GlobalState.DefaultScheme.ColorRampA[3]);
                }
                txt = new TextBlock();
                txt.Foreground = frontcolor;
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txt, i);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // hs holds one-based numbers, so StoneNames is read at that number minus one.
                txt.Text = StoneNames[Convert.ToInt32(hs[row]) - 1];
                myGrid.Children.Add(txt);

                txt = new TextBlock();
                txt.Foreground = frontcolor;
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txt, i);
                Grid.SetColumn(txt, 1);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // PlanetNames2 is indexed with the one-based number unchanged, so the entry for
                // the first stone sits at index 1, not 0.
                txt.Text = PlanetNames2[Convert.ToInt32(hs[row])];
                myGrid.Children.Add(txt);

                txt = new TextBlock();
                txt.Foreground = frontcolor;
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txt, i);
                Grid.SetColumn(txt, 2);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new Thickness(0, 0, 5, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                // The ranked strength is printed as stored, followed by a percent sign; 80 becomes
                // "80%".
                txt.Text = source[row].ToString() + "%";
                myGrid.Children.Add(txt);


                // Cleared per row so each stone's use text is built from its own codes only.
                gemuse = string.Empty;
                for (var col = 0; col < 3; col++)
                {
                    // A code of 0 marks an empty slot and is skipped. At 50 percent or more the
                    // text comes from gemsuffix, otherwise from area, and each piece is followed
                    // by gemcompoundname and a space. Example: codes {2, 0, 5} at 60 percent give
                    // gemsuffix[2], gemcompoundname, space, gemsuffix[5], gemcompoundname, space.
                    if (good[Convert.ToInt32(hs[row]) - 1][col] > 0)
                    {
                        if (Convert.ToInt32(source[row]) >= 50)
                        {
                            gemuse = gemuse + gemsuffix[good[Convert.ToInt32(hs[row]) - 1][col]];
                            gemuse = gemuse + gemcompoundname + " ";
                        }
                        else
                        {
                            gemuse = gemuse + area[good[Convert.ToInt32(hs[row]) - 1][col]];
                            gemuse = gemuse + gemcompoundname + " ";
                        }
                    }
                }
                // Drops the last two characters, the trailing space and the character before it.
                // Strings of two characters or fewer, including the empty result of a row with no
                // codes, are left unchanged.
                if (gemuse.Length > 2)
                {
                    gemuse = gemuse.Substring(0, gemuse.Length - 2);
                }
                txt = new TextBlock();
                txt.Foreground = frontcolor;
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txt, i);
                Grid.SetColumn(txt, 3);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new Thickness(2, 0, 0, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Text = gemuse;
                myGrid.Children.Add(txt);
            }
            Border borderdiv = new Border();
            // The frame is drawn only when boolistables is true; otherwise the Border still wraps
            // the grid but shows no outline.
            if (boolistables == true)
            {
                borderdiv.BorderThickness = new Thickness(1, 1, 1, 1);
                borderdiv.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderdiv.CornerRadius = new CornerRadius((double)fontbold_size1);
            }
            int maxColIndex = 4;
            // Rules are added after all rows exist, so i is final here (10) and ends the ruled
            // range. maxColIndex + 1 passes 5 to both row-rule helpers.
            AddRowRules(ref myGrid, new int[] { 1 }, maxColIndex + 1, 1);
            AddRangeRowRules(ref myGrid, 2, maxColIndex + 1, i);
            AddVerticalRulesAt(ref myGrid, 2, new int[] { 1, 3 }, 4);
            // Nesting order is grid inside border inside the Fill Viewbox inside the margin-placed
            // outer grid.
            borderdiv.Child = myGrid;
            figure.Child = borderdiv;
            temp.Children.Add(figure);
            // Each call adds a further panel to Page, so building twice draws the table twice.
            Page.Children.Add(temp);
        }

        /// <summary>
        /// Draws a planet-by-stone table: a title over two short rows, a header row naming the nine
        /// stones, and nine planet rows each giving a remedy text and nine percentages. It takes
        /// the same placement and size parameters as BuildStrengthTable and places them the same
        /// way.
        /// </summary>
        private void BuildRemedyTable(double x, double y, double z, double newMargin, double width, double height)
        {
            double lft = x;
            double rMargin = y;
            double bMargin = newMargin;
            BaseOffset = 0;
            ComputeScale(width, height);
            double left = ScaleHorizontal(lft);
            double top = ScaleVertical(z);
            double scale_factor = 0;
            if (HeightScale > WidthScale)
            { scale_factor = WidthScale; }
            else
            { scale_factor = HeightScale; }
            SmallFontSize2 = (int)((BaseSize + Padding) * scale_factor);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale_factor);
            LabelFontSize = (int)((LabelFontBase + Padding) * scale_factor);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * scale_factor);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale_factor);
            Grid myGrid = new Grid();
            myGrid.Width = width * WidthScale;
            myGrid.Height = height * HeightScale;
            ColumnDefinition cd;
            cd = new ColumnDefinition();
            // Eleven columns: 43 for the planet name, 66 for the remedy text and nine of 59 for
            // the stones, all times WidthScale.
            cd.Width = new GridLength(43 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(66 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(59 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(59 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(59 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(59 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(59 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(59 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(59 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(59 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(59 * WidthScale);
            myGrid.ColumnDefinitions.Add(cd);
            TextBlock txt;
            int i = -1;
            StackPanel mystk = new StackPanel();
            mystk.Orientation = System.Windows.Controls.Orientation.Vertical;
            mystk.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid temp = new Grid();
            temp.RowDefinitions.Add(new RowDefinition());
            temp.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox figure = new Viewbox();
            temp.Margin = new Thickness(left, top, rMargin, bMargin);
            temp.Width = width * WidthScale;
            temp.Height = height * HeightScale;
            temp.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(figure, 0);
            Grid.SetColumn(figure, 0);
            figure.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            figure.Stretch = System.Windows.Media.Stretch.Fill;
            // StoneNames is loaded again here, so this table does not depend on BuildStrengthTable
            // having run first.
            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
            byte[] quiz_number_planet = null;
            int[][] hours = null; int[] sum = null;
            string[] Remedies = null;
            DallaRa.Remedies myRemedies = new DallaRa.Remedies();
            // Fills quiz_number_planet with the planet shown on each row, hours with the
            // percentages and Remedies with the row texts.
            myRemedies.PlanetStrengthForGemSelection(ref sum, ref quiz_number_planet, ref hours, ref Remedies);
            myGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            myGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            // Both title rows are fixed at 18 units times HeightScale; the rows added later keep
            // the default star height and share the remaining space.
            myGrid.RowDefinitions[i - 1].Height = new GridLength(18 * HeightScale);
            myGrid.RowDefinitions[i].Height = new GridLength(18 * HeightScale);
            txt = new TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txt.FontSize = TitleFontSize2;
            txt.FontFamily = Fonts.TextFamily08;
            txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(txt, i - 1);
            // The title spans both fixed rows and all 11 columns and is centred across them.
            Grid.SetRowSpan(txt, 2);
            Grid.SetColumn(txt, 0);
            Grid.SetColumnSpan(txt, 11);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnRatnaVicharStr"), ref LanguageResources)[0];
            myGrid.Children.Add(txt);
            myGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            txt = new TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txt.FontSize = HeaderFontSize;
            txt.FontFamily = Fonts.TextFamily08;
            txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(txt, i);
            Grid.SetColumn(txt, 0);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaOptNm"), ref LanguageResources)[1];
            myGrid.Children.Add(txt);
            txt = new TextBlock();
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txt.FontSize = HeaderFontSize;
            txt.FontFamily = Fonts.TextFamily08;
            txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(txt, i);
            Grid.SetColumn(txt, 1);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnRatnaVicharStr"), ref LanguageResources)[4];
            myGrid.Children.Add(txt);
            // Stone names 0 to 8 fill columns 2 to 10 in StoneNames order, which sets the stone
            // order of every data column below.
            for (var col = 0; col < 9; col++)
            {
                txt = new TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txt.FontSize = HeaderFontSize;
                txt.FontFamily = Fonts.TextFamily08;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(txt, i);
                Grid.SetColumn(txt, col + 2);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Text = StoneNames[col];
                myGrid.Children.Add(txt);
            }
            int son = 0;
            // row runs from 1 to 9 and fills grid rows 3 to 11. quiz_number_planet is read at row
            // - 1, while Remedies is read at row itself, so Remedies[0] is never shown.
            for (var row = 1; row <= 9; row++)
            {
                myGrid.RowDefinitions.Add(new RowDefinition()); i++;
                txt = new TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txt, i);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Text = PlanetNames2[(int)quiz_number_planet[row - 1]];
                myGrid.Children.Add(txt);
                txt = new TextBlock();
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(txt, i);
                Grid.SetColumn(txt, 1);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Text = Remedies[row];
                myGrid.Children.Add(txt);

                for (var col = 1; col <= 9; col++)
                {
                    // hours is indexed stone first, then planet: column 1 of the third planet row
                    // reads hours[0][2] and places it in grid column 2.
                    son = hours[col - 1][row - 1];
                    txt = new TextBlock();
                    txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = Fonts.TextFamily25;
                    txt.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txt.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(txt, i);
                    Grid.SetColumn(txt, col + 1);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // Right alignment with the extra right padding keeps the percent signs in one
                    // line down each stone column.
                    txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight + 10, 0);
                    txt.Text = son.ToString() + "%";
                    myGrid.Children.Add(txt);
                }

            }
            Border borderdiv = new Border();
            if (boolistables == true)
            {
                borderdiv.BorderThickness = new Thickness(1, 1, 1, 1);
                borderdiv.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderdiv.CornerRadius = new CornerRadius((double)fontbold_size1);
            }
            // Called with the same arguments as in BuildStrengthTable, apart from maxColIndex,
            // which is 9 here. i, now 11, ends the ruled range.
            int maxColIndex = 9;
            AddRowRules(ref myGrid, new int[] { 1 }, maxColIndex + 1, 1);
            AddRangeRowRules(ref myGrid, 2, maxColIndex + 1, i);
            AddVerticalRulesAt(ref myGrid, 2, new int[] { 1, 3 }, 4);
            borderdiv.Child = myGrid;
            figure.Child = borderdiv;
            temp.Children.Add(figure);
            Page.Children.Add(temp);
        }

        /// <summary>
        /// Places a LeoBarPrintGraph drawn by ShowRatnaVichar in a stretching Viewbox at the given
        /// offsets. When IsDisabled is true it returns before changing BaseOffset or any scale, and
        /// adds no panel.
        /// </summary>
        private void BuildBarGraph(double x, double y, double z, double newMargin, double width, double height)
        {
            double l_ft = x;
            double r_Margin = y;
            double b_Margin = newMargin;
            if (IsDisabled == true)
                return;
            BaseOffset = 0;
            ComputeScale(width, height);
            double left = ScaleHorizontal(l_ft);
            double top = ScaleVertical(z);
            double scale_factor = 0;
            // This panel scales fonts by the smaller of WidthScale and HeightScale. The tables use
            // the temp_ factors instead, while this panel's own size still uses the temp_ factors.
            if (WidthScale > HeightScale)
            { scale_factor = HeightScale; }
            else
            { scale_factor = WidthScale; }
            // Only SmallFontSize2 is recomputed here. The header, label, title and cell sizes keep
            // the values of an earlier build.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale_factor);
            Grid myGrid = new Grid();
            myGrid.RowDefinitions.Add(new RowDefinition());
            myGrid.ColumnDefinitions.Add(new ColumnDefinition());
            myGrid.Width = width * WidthScale;
            myGrid.Height = height * HeightScale;
            Grid tempGrid = new Grid();
            tempGrid.RowDefinitions.Add(new RowDefinition());
            tempGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox figure = new Viewbox();
            tempGrid.Margin = new Thickness(left, top, r_Margin, b_Margin);
            tempGrid.Width = width * WidthScale;
            tempGrid.Height = height * HeightScale;
            tempGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Grid.SetRow(myGrid, 0);
            Grid.SetColumn(myGrid, 0);
            Viewbox text = new Viewbox();
            LeoBarPrintGraph pr = new LeoBarPrintGraph();
            text = new Viewbox();
            Grid.SetRow(text, 0);
            Grid.SetColumn(text, 0);
            text.Stretch = System.Windows.Media.Stretch.Fill;
            // The graph's scheme, package type and culture ids are set before ShowRatnaVichar
            // draws. The graph receives both the scaled size and the WidthScale and HeightScale
            // factors themselves.
            pr.SetSchemaName(ColorSchemeName);
            pr.SetPackageType(1);
            pr.SetCultureId(ChartType);
            pr.SetChartCultureId(1);
            // The graph gets an explicit size equal to the scaled panel size.
            pr.Width = width * WidthScale;
            pr.Height = height * HeightScale;
            pr.ShowRatnaVichar(0, width * WidthScale, height * HeightScale, SmallFontSize2, WidthScale, HeightScale);
            // Nesting order is graph inside the Fill Viewbox inside myGrid inside the
            // margin-placed tempGrid.
            text.Child = pr;
            myGrid.Children.Add(text);
            tempGrid.Children.Add(myGrid);
            Page.Children.Add(tempGrid);
        }

        /// <summary>
        /// Joins the second segment of TevaOptNm and the fourth of MuhuratTabContrlText with one
        /// space between them. The six layout values go to AddStretchedTitle unchanged and in the
        /// same order.
        /// </summary>
        private void PrintTitledGraph(double left, double right, double top, double bottom, double width, double height)
        {
            string optionText = LanguageResources.GetString("TevaOptNm");
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(optionText, ref LanguageResources)[1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhuratTabContrlText"), ref LanguageResources)[3], left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Works like BuildBarGraph, but draws with ShowGemRemedy and wraps the graph in a
        /// StackPanel inside the Viewbox. Returns early, adding nothing, when IsDisabled is true.
        /// </summary>
        private void BuildGraphPanel(double x, double y, double z, double newMargin, double width, double height)
        {
            double lft = x;
            double rMargin = y;
            double bMargin = newMargin;
            if (IsDisabled == true)
                return;
            BaseOffset = 0;
            ComputeScale(width, height);
            double left = ScaleHorizontal(lft);
            double top = ScaleVertical(z);
            double scale_factor = 0;
            if (WidthScale > HeightScale)
            { scale_factor = HeightScale; }
            else
            { scale_factor = WidthScale; }
            SmallFontSize2 = (int)((BaseSize + Padding) * scale_factor);
            Grid myGrid = new Grid();
            myGrid.RowDefinitions.Add(new RowDefinition());
            myGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Unlike the bar graph, this panel is sized with WidthScale and HeightScale. It passes
            // the temp_ factors on to the graph.
            myGrid.Width = width * WidthScale;
            myGrid.Height = height * HeightScale;
            StackPanel mystk = new StackPanel();
            Grid temp = new Grid();
            temp.RowDefinitions.Add(new RowDefinition());
            temp.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox figure = new Viewbox();
            temp.Margin = new Thickness(left, top, rMargin, bMargin);
            temp.Width = width * WidthScale;
            temp.Height = height * HeightScale;
            temp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Grid.SetRow(myGrid, 0);
            Grid.SetColumn(myGrid, 0);
            Viewbox text = new Viewbox();
            LeoBarPrintGraph pr = new LeoBarPrintGraph();
            // MonthOffset is read once here and passed as the first argument of ShowGemRemedy.
            int round = MonthOffset;
            text = new Viewbox();
            Grid.SetRow(text, 0);
            Grid.SetColumn(text, 0);
            text.Stretch = System.Windows.Media.Stretch.Fill;
            pr.SetSchemaName(ColorSchemeName);
            pr.SetPackageType(1);
            pr.SetCultureId(ChartType);
            pr.SetChartCultureId(1);
            // Unlike in BuildBarGraph, pr has no Width or Height set; the panel size is passed to
            // it through the width and height arguments.
            pr.ShowGemRemedy(round, width * WidthScale, height * HeightScale, SmallFontSize2, WidthScale, HeightScale);
            // The StackPanel takes the graph's size, and the Fill Viewbox then stretches that
            // content to fill the grid cell.
            mystk.Children.Add(pr);
            text.Child = mystk;
            myGrid.Children.Add(text);
            temp.Children.Add(myGrid);
            Page.Children.Add(temp);
        }
    }
}
