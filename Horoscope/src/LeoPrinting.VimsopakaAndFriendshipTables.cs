/*
 * Builds the Vimsopaka strength table, the section header and the planet friendship table as WPF
 * elements on the shared Page. Each table method scales the region's margins and fonts, fills a
 * Grid with TextBlocks and puts that Grid inside a Viewbox set to Stretch.Fill. The Viewbox goes
 * into a single-cell container Grid, and that container is appended to Page. Strength values come
 * from DallaRa.Astronomy and friendship codes from DallaRa.Teva, both read by planet numbers 1 to
 * 9. Both table methods overwrite shared members (BaseOffset, the five font sizes and Latitudes),
 * so later code that reads them sees what the most recent table left.
 */
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;


namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Vimsopaka strength table of the nine planets
        /// </summary>
        /// <param name="left">the left margin's size (px) of this region in a page</param>
        /// <param name="right">the right margin's size (px) of this region in a page</param>
        /// <param name="top">the top margin's size (px) of this region in a page</param>
        /// <param name="bottom">the bottom margin's size (px) of this region in a page</param>
        /// <param name="width">width of this region</param>
        /// <param name="height">height of this region</param>
        private void BuildVimsopakaTable(double left, double right, double top, double bottom, double width, double height)
        {
            // Only the left and top margins are scaled further down; the right and bottom values
            // go into the container margin exactly as passed in.
            double leftMargin = left, rightMargin = right, bottomMargin = bottom;

            // BaseOffset is class-level state shared with other drawing code, and it is set to
            // zero on every call, so any value an earlier region left there is discarded.
            BaseOffset = 0;

            // Called ahead of every read of HorizontalScale, VerticalScale, WidthScale and
            // HeightScale in this method, so the margins, fonts, column widths and sizes below all
            // use values read after this call.
            SetPageScale(width, height);

            double scaledLeft = ScaleHorizontal(leftMargin);
            double scaledTop = ScaleVertical(top);

            // 
            double ruleMultiplicationFactor = HorizontalScale;
            // The factor is the smaller of the two scales, so text sized with it follows the
            // tighter direction; for example, HorizontalScale 1.2 and VerticalScale 0.8 give a
            // factor of 0.8.
            if (HorizontalScale > VerticalScale) ruleMultiplicationFactor = VerticalScale;
            // Each size is (base + Padding) times the factor, and the int cast truncates instead
            // of rounding: a sum of 12 with a factor of 0.8 gives 9.6, which becomes 9. These are
            // class members, so they keep these values after the method returns.
            SmallFontSize2 = (int)((BaseSize + Padding) * ruleMultiplicationFactor);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * ruleMultiplicationFactor);
            LabelFontSize = (int)((LabelBaseSize + Padding) * ruleMultiplicationFactor);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * ruleMultiplicationFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * ruleMultiplicationFactor);

            // Main declarations
            Grid table = new Grid();
            // The table gets the same width and height as the container built below, so the
            // Viewbox scales it against a box of matching size.
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            // There are ten columns. Column 0, at 100 units times HorizontalScale, holds the row
            // labels, and columns 1 to 9, at 40 units each, hold one planet each. The title's
            // column span of 10 and the loops that use the planet number as the column index
            // depend on this count.
            column.Width = new GridLength(100 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * HorizontalScale);
            table.ColumnDefinitions.Add(column);

            TextBlock text;
            // row starts at -1 and goes up by one each time a RowDefinition is added, so it always
            // holds the index of the newest row.
            int row = -1;

            // row title
            table.RowDefinitions.Add(new RowDefinition());
            // Row 0 is the upper half of the two-row title band.
            row += 1;

            // This outer grid places the region on the page through its margin and holds the
            // Viewbox in its single cell.
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();

            // The left and top margins use the scaled values, while the right and bottom margins
            // use the raw parameters.
            container.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);

            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill resizes the bordered table to the Viewbox's available space without
            // keeping its aspect ratio, and the left alignment anchors it to the region's left
            // edge.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // These arrays start as null and are passed by ref, so the calculation call must fill
            // all four. Each needs at least ten entries, because planets 1 to 9 are read by index;
            // an array left null would throw NullReferenceException in its value loop.
            float[] firstStrengths = null;
            float[] secondStrengths = null;
            float[] thirdStrengths = null;
            float[] fourthStrengths = null;

            DallaRa.Astronomy astronomy = new DallaRa.Astronomy();

            // The strengths are computed once, before any value row is built, and come back as
            // four arrays indexed by planet number.
            astronomy.CallVimsopakaStrengthCalc(ref firstStrengths, ref secondStrengths, ref thirdStrengths, ref fourthStrengths);

            //
            table.RowDefinitions.Add(new RowDefinition());
            // Row 1 is the lower half of the title band.
            row += 1;

            // Title 
            text = new TextBlock();
            text.FontSize = TitleFontSize2;
            text.FontFamily = Fonts.TextFamily06;
            text.FontWeight = GetFontWeight(Fonts.TextStyle06);
            text.FontStyle = GetFontStyle(Fonts.TextStyle06);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // row - 1 is 0 at this point, so with a span of 2 the title covers rows 0 and 1, and
            // with a column span of 10 it covers the full table width.
            Grid.SetRow(text, row - 1);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 10);
            // ExpandTemplateSegments returns indexable segments of the resource string, and only
            // segment 1 is used as the title.
            text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShodashTableStr"), ref LanguageResources)[1];
            table.Children.Add(text);

            //
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            // Latitudes is a shared member and is overwritten here. The four row labels below read
            // its entries 1 to 5, so the tVarga&Vimsopaka resource must expand to at least six
            // segments or the label lines throw IndexOutOfRangeException.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tVarga&Vimsopaka"), ref LanguageResources);
            // Header
            for (byte planet = 1; planet <= 9; planet++)
            {
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                text.FontSize = HeaderFontSize;
                text.FontFamily = Fonts.TextFamily08;
                text.FontWeight = GetFontWeight(Fonts.TextStyle08);
                text.FontStyle = GetFontStyle(Fonts.TextStyle08);
                // Row 2 holds the planet headers. The loop variable is both the column index and
                // the PlanetNames2 index, so planet 1 lands in column 1 and the header cell of
                // column 0 stays empty.
                Grid.SetRow(text, row);
                Grid.SetColumn(text, planet);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                // Headers are right-aligned with the same RightTextMargin as the value cells,
                // which keeps each planet name lined up over its figures.
                text.Margin = new Thickness(0, 0, RightTextMargin, 0);
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = PlanetNames2[planet];
                table.Children.Add(text);
            }

            //
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            // Title
            text = new TextBlock();
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.TextFamily03;
            text.FontWeight = GetFontWeight(Fonts.TextStyle03);
            text.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftTextMargin, 0, 0, 0);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Each row label joins a row-specific segment with the shared segment 5. This first
            // value row, row 3, pairs segment 1 with fourthStrengths.
            text.Text = Latitudes[1] + Latitudes[5];
            table.Children.Add(text);

            for (byte planet = 1; planet <= 9; planet++)
            {
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.TextFamily25;
                text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, planet);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                text.Margin = new Thickness(0, 0, RightTextMargin, 0);
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The F2 format gives two decimal places, so 7.5 prints as 7.50. string.Format
                // without a provider uses the current culture's decimal separator.
                text.Text = string.Format("{0:F2}", fourthStrengths[planet]);
                table.Children.Add(text);
            }

            //
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            // Title
            text = new TextBlock();
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.TextFamily03;
            text.FontWeight = GetFontWeight(Fonts.TextStyle03);
            text.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftTextMargin, 0, 0, 0);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Row 4 pairs label segment 2 with firstStrengths.
            text.Text = Latitudes[2] + Latitudes[5];
            table.Children.Add(text);

            for (byte planet = 1; planet <= 9; planet++)
            {
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.TextFamily25;
                text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, planet);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                text.Margin = new Thickness(0, 0, RightTextMargin, 0);
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // A cell holds the value of the array that belongs to its row, taken at the index
                // equal to its column.
                text.Text = string.Format("{0:F2}", firstStrengths[planet]);
                table.Children.Add(text);
            }

            //
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            // Title
            text = new TextBlock();
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.TextFamily03;
            text.FontWeight = GetFontWeight(Fonts.TextStyle03);
            text.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftTextMargin, 0, 0, 0);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Row 5 pairs label segment 3 with secondStrengths.
            text.Text = Latitudes[3] + Latitudes[5];
            table.Children.Add(text);

            for (byte planet = 1; planet <= 9; planet++)
            {
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.TextFamily25;
                text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, planet);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                text.Margin = new Thickness(0, 0, RightTextMargin, 0);
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = string.Format("{0:F2}", secondStrengths[planet]);
                table.Children.Add(text);
            }

            //
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            // Title
            text = new TextBlock();
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.TextFamily03;
            text.FontWeight = GetFontWeight(Fonts.TextStyle03);
            text.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(LeftTextMargin, 0, 0, 0);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Row 6, the last row, pairs label segment 4 with thirdStrengths. The label order and
            // the array order differ, so a change on either side must keep each label with its
            // array.
            text.Text = Latitudes[4] + Latitudes[5];
            table.Children.Add(text);

            for (byte planet = 1; planet <= 9; planet++)
            {
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.TextFamily25;
                text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, planet);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                text.Margin = new Thickness(0, 0, RightTextMargin, 0);
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // After this loop, row is 6 and the table holds seven rows; the rule calls below
                // read that value.
                text.Text = string.Format("{0:F2}", thirdStrengths[planet]);
                table.Children.Add(text);
            }

            // A border is created and wraps the table in every case. Only its thickness, brush and
            // corner radius depend on DrawBorder, so without that flag the table sits inside a
            // Border with default, zero thickness.
            Border border = new Border();
            if (DrawBorder)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
            }

            // ruleColumns is 9, one per planet column, and ruleColumns + 1 passes the full count
            // of ten columns to the row-rule helpers. In the vertical call, row + 1 is 7, the
            // number of rows in the table. Here the rules are added whether or not DrawBorder is
            // set.
            int ruleColumns = 9;
            // vertical
            AddVerticalRules(ref table, 2, row + 1, ruleColumns);
            // Rows 1 and 2 are named in an explicit list, while AddRangeRowRules receives the
            // start 3 and the last row index, 6.
            int[] ruleRows = { 1, 2 };
            // horizontal
            AddRowRules(ref table, ruleRows, ruleColumns + 1, 2);
            AddRangeRowRules(ref table, 3, ruleColumns + 1, row);

            // The elements nest as table inside border, inside viewbox, inside container.
            border.Child = table;
            viewbox.Child = border;

            container.Children.Add(viewbox);

            // Every call appends a new container and removes nothing, so building the table twice
            // leaves two copies on Page.
            Page.Children.Add(container);
        } // end of private void BuildVimsopakaTable

        /// <summary>
        /// Section header
        /// </summary>
        /// <param name="left">the left margin's size (px) of this region in a page</param>
        /// <param name="right">the right margin's size (px) of this region in a page</param>
        /// <param name="top">the top margin's size (px) of this region in a page</param>
        /// <param name="bottom">the bottom margin's size (px) of this region in a page</param>
        /// <param name="width">width of this region</param>
        /// <param name="height">height of this region</param>
        private void RenderHeaderSection(double left, double right, double top, double bottom, double width, double height)
        {
            // The header text comes from the PrnVHeadStr resource.
            string headerText = LanguageResources.GetString("PrnVHeadStr");

            // Only segment 0 of the expanded resource is used. The region geometry is passed on
            // unchanged, with no scaling done in this method.
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(headerText, ref LanguageResources)[0], left, right, top, bottom, width, height);
        } // end of private void RenderHeaderSection

        /// <summary>
        /// show friendships
        /// </summary>
        /// <param name="left">the left margin's size (px) of this region in a page</param>
        /// <param name="right">the right margin's size (px) of this region in a page</param>
        /// <param name="top">the top margin's size (px) of this region in a page</param>
        /// <param name="bottom">the bottom margin's size (px) of this region in a page</param>
        /// <param name="width">width of this region</param>
        /// <param name="height">height of this region</param>
        private void BuildFriendshipTable(double left, double right, double top, double bottom, double width, double height)
        {
            // Scaling and font sizing below repeat those of the Vimsopaka table step for step,
            // including the truncating int casts and the overwrite of the shared BaseOffset and
            // font-size members.
            double leftMargin = left, rightMargin = right, bottomMargin = bottom;

            BaseOffset = 0;

            SetPageScale(width, height);

            double scaledLeft = ScaleHorizontal(leftMargin);
            double scaledTop = ScaleVertical(top);

            // 
            double ruleMultiplicationFactor = HorizontalScale;
            if (HorizontalScale > VerticalScale) ruleMultiplicationFactor = VerticalScale;
            SmallFontSize2 = (int)((BaseSize + Padding) * ruleMultiplicationFactor);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * ruleMultiplicationFactor);
            LabelFontSize = (int)((LabelBaseSize + Padding) * ruleMultiplicationFactor);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * ruleMultiplicationFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * ruleMultiplicationFactor);

            // Main declarations
            Grid table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            // There are ten equal columns of 64 units times HorizontalScale. Column 0 holds the
            // row labels and columns 1 to 9 hold the planets, which lets the title span 10 columns
            // and the loops use planet numbers as column indexes.
            column.Width = new GridLength(64 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64 * HorizontalScale);
            table.ColumnDefinitions.Add(column);

            TextBlock text;
            // As before, row holds the index of the newest row, starting at -1 before any row is
            // added.
            int row = -1;

            // Internal Grid
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();

            // The margin follows the same rule as the Vimsopaka table: left and top scaled, right
            // and bottom passed raw.
            container.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);

            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // row of title
            table.RowDefinitions.Add(new RowDefinition());
            // Rows 0 and 1 are both added before the title is placed. The title uses a fixed row 0
            // with a span of 2 instead of deriving its row from row.
            row += 1;

            // row of friendship
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;

            // Title
            text = new TextBlock();
            text.FontSize = TitleFontSize2;
            text.FontFamily = Fonts.TextFamily06;
            text.FontWeight = GetFontWeight(Fonts.TextStyle06);
            text.FontStyle = GetFontStyle(Fonts.TextStyle06);
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(text, 0);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 10);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The title is segment 8 of the TevaAvakhadaOptNm resource, so that resource must
            // expand to at least nine segments.
            text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources)[8];
            table.Children.Add(text);

            byte[][] friendships;

            DallaRa.Teva teva = new DallaRa.Teva();

            // The 'P' argument is passed as written. friendships comes back as a jagged array read
            // as friendships[column planet][row planet], with both indexes from 1 to 9, so each
            // inner array needs at least ten entries.
            teva.CallFriendShipCalc('P', out friendships);

            string[] symbols;
            byte rowPlanet;
            byte headerPlanet;
            byte columnPlanet;

            Border border;
            int ruleColumns;

            // custom symbols for friendships
            string[] friendshipSymbols = new string[7]
             {
                Separator+Separator+Separator, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[2],
            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[3], Separator+Separator+Separator,Separator+Separator+Separator ,Separator+Separator+Separator};

            // symbols turns each friendship code into display text. Codes 1, 2 and 3 show segments
            // 1 to 3 of PrnFriendship, and codes 0, 4, 5 and 6 show Separator repeated three
            // times. A code above 6 would throw IndexOutOfRangeException. PrnFriendship is
            // expanded separately for each of the three segments it supplies.
            symbols = friendshipSymbols;

            //
            table.RowDefinitions.Add(new RowDefinition());
            // Row 2 is the header row, holding the corner label and the planet names.
            row += 1;

            // Overwrites the shared Latitudes member with the PrnFriendship segments, replacing
            // whatever an earlier table stored there.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources);

            // BorderRadius label
            text = new TextBlock();
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            text.FontSize = HeaderFontSize;
            text.FontFamily = Fonts.TextFamily08;
            text.FontWeight = GetFontWeight(Fonts.TextStyle08);
            text.FontStyle = GetFontStyle(Fonts.TextStyle08);
            // The corner cell at row 2, column 0 shows HeaderLabels[0] above the column of row
            // labels.
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = HeaderLabels[0];
            table.Children.Add(text);

            // Row of planets
            for (headerPlanet = 1; headerPlanet <= 9; headerPlanet++)
            {
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                text.FontSize = HeaderFontSize;
                text.FontFamily = Fonts.TextFamily08;
                text.FontWeight = GetFontWeight(Fonts.TextStyle08);
                text.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(text, row);
                // Header planets are centred in columns 1 to 9, unlike the right-aligned headers
                // of the Vimsopaka table, to match the centred symbols below them.
                Grid.SetColumn(text, headerPlanet);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = PlanetNames2[headerPlanet];
                table.Children.Add(text);
            }

            // rows of friendships
            for (rowPlanet = 1; rowPlanet <= 9; rowPlanet++)
            {
                // title for each row
                table.RowDefinitions.Add(new RowDefinition());
                // Each pass adds one row, so planet 1 gets row 3 and planet 9 gets row 11, and row
                // ends at 11.
                row += 1;

                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                text.FontSize = LabelFontSize;
                text.FontFamily = Fonts.TextFamily03;
                text.FontWeight = GetFontWeight(Fonts.TextStyle03);
                text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The row label uses the same PlanetNames2 entry as that planet's column header,
                // so the table reads the same from either side.
                text.Text = PlanetNames2[rowPlanet];
                table.Children.Add(text);

                // for all 9 planets
                for (columnPlanet = 1; columnPlanet <= 9; columnPlanet++)
                {
                    text = new TextBlock();
                    text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    text.FontSize = SmallFontSize2;
                    text.FontFamily = Fonts.TextFamily05;
                    text.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, columnPlanet);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // The outer index is the column planet and the inner index the row planet. The
                    // cell in planet 3's row under planet 5 reads friendships[5][3], and if that
                    // code is 2 the cell shows segment 2 of PrnFriendship. Swapping the indexes
                    // would transpose the table.
                    text.Text = symbols[friendships[columnPlanet][rowPlanet]].ToString();
                    table.Children.Add(text);
                }
            }

            // Unlike in the Vimsopaka table, both the border and every rule depend on DrawBorder
            // here; without the flag the bare table goes into the Viewbox with no rules.
            if (DrawBorder)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);

                // row is 11 at this point, so the vertical call receives row + 1 = 12, the number
                // of rows in the table; the column counts match the Vimsopaka table.
                ruleColumns = 9;

                // vertical
                AddVerticalRules(ref table, 2, row + 1, ruleColumns);
                int[] ruleRows = { 1, 2 };
                // horizontal
                AddRowRules(ref table, ruleRows, ruleColumns + 1, 2);
                // The value rows from 3 to the last index, 11, go to the range helper, and rows 1
                // and 2 go through the explicit list above.
                AddRangeRowRules(ref table, 3, ruleColumns + 1, row);

                border.Child = table;
                viewbox.Child = border;
            }
            else
                viewbox.Child = table;

            // The container is added in both branches, so the table appears on Page whether or not
            // DrawBorder is set.
            container.Children.Add(viewbox);

            // As with the Vimsopaka table, each call appends one more container and removes none.
            Page.Children.Add(container);
        } // end of private void BuildFriendshipTable
    }
}
