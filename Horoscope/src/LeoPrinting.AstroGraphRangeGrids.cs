/*
 * Builds a bordered four-column print table and adds it to Page, in two layout variants; the table
 * pairs six fixed score ranges with six localized labels. Each method calls ComputeScale with the
 * requested size and derives font sizes from the smaller of ScaleX and ScaleY. It reads the labels
 * from segments 5 to 10 of the expanded PrnAstroGraph resource and fills three rows: ranges 0 to 2
 * with their labels in columns 0 and 1, and ranges 3 to 5 in columns 2 and 3. The table then gets
 * rules from AddVerticalRules and AddRangeRowRules and is nested in a Border, a filling Viewbox
 * and a one-cell outer Grid that carries the margins. The variants differ in column widths and
 * fonts, and both overwrite the instance fields HeaderTexts, BaseOffset and several font sizes on
 * every call.
 */
using System;
using System.Resources;
using System.Windows.Controls;

namespace Horoscope
{
    public sealed partial class LeoPrinting: UserControl
    {
        #region Astro Graph Range Grid Printing

        /// <summary>
        /// Lays out the first variant inside an area of size w by h; left and top are scaled into
        /// margins, while right and bottom are used unscaled. Each call appends a new outer Grid to
        /// Page, so calling it twice draws the table twice.
        /// </summary>
        private void AddHoroscopeGridOne(double left, double right, double top, double bottom, double w, double h)
        {
            double Left = left;
            double Right = right;
            double Bottom = bottom;

            // relative size factor: use this to multiply all positioning double values
            BaseOffset = 0;
            // Every read of ScaleX, ScaleY, WidthScale, HeightScale and the ScaleHorizontal and
            // ScaleVertical helpers below comes after this call, so keep it ahead of all sizing
            // code.
            ComputeScale(w, h);

            // compute margins
            double rLeft = ScaleHorizontal(Left);
            double rTop = ScaleVertical(top);

            // Fonts scale by the smaller of ScaleX and ScaleY, so text cannot grow past the tighter of
            // the two factors.
            double fsFF = ScaleX;
            if (ScaleX > ScaleY) fsFF = ScaleY;

            // Each size adds Padding to its base and multiplies by fsFF, then the int cast
            // truncates toward zero: with a base plus Padding of 10 and fsFF of 1.25 the product
            // is 12.5, stored as 12.
            SmallFontSize2 = (int)((BaseSize + Padding) * fsFF);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fsFF);
            // HeaderFontSize, LabelFontSize and TitleFontSize2 are stored on the instance; within
            // this method only CellFontSize and SmallFontSize2 are read, by the range cells and
            // the label cells.
            LabelFontSize = (int)((LabelBaseSize + Padding) * fsFF);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fsFF);
            CellFontSize = (int)((ValueBaseSize + Padding) * fsFF);

            // Expands the PrnAstroGraph resource once per label and keeps segments 5 to 10 as
            // HeaderTexts[0] to HeaderTexts[5], replacing whatever array the field held. An
            // expansion with fewer than 11 segments makes the indexing throw
            // IndexOutOfRangeException before any element is built.
            this.HeaderTexts = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[5], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[6], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[7], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[8], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[9], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[10]};
            // ranges[i] is shown in the same row as HeaderTexts[i], the first three on the left
            // pair of columns and the last three on the right pair.
            string[] ranges = new string[] { "0-20", "20-35", "35-50", "50-65", "65-80", "80-100"};

            // create grid
            Grid tableGrid = new Grid();
            // The table is sized from w and h times WidthScale and HeightScale, the same size
            // given to the outer grid below.
            tableGrid.Width = w * WidthScale;
            tableGrid.Height = h * HeightScale;

            ColumnDefinition c = new ColumnDefinition();
            // Each of the four columns is 100 * ScaleX wide, so the total column width follows ScaleX
            // and not w. The Viewbox below stretches the result into the outer area anyway.
            c.Width = new System.Windows.GridLength(100 * ScaleX, System.Windows.GridUnitType.Pixel);
            tableGrid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
            c.Width = new System.Windows.GridLength(100 * ScaleX, System.Windows.GridUnitType.Pixel);
            tableGrid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
            c.Width = new System.Windows.GridLength(100 * ScaleX, System.Windows.GridUnitType.Pixel);
            tableGrid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
            c.Width = new System.Windows.GridLength(100 * ScaleX, System.Windows.GridUnitType.Pixel);
            // After these four additions the columns total 400 * ScaleX pixels; with ScaleX at 1.5
            // that is 600, independent of tableGrid.Width.
            tableGrid.ColumnDefinitions.Add(c);

            // ri is the current row index; it is incremented before each row is filled, so
            // starting at -1 puts the first cells in row 0.
            int ri = -1;

            // create grid
            Grid outerGrid = new Grid();
            RowDefinition r0 = new RowDefinition();
            outerGrid.RowDefinitions.Add(r0);

            ColumnDefinition c0 = new ColumnDefinition();
            // The outer grid has one row and one column, and the viewbox is its only child, at
            // cell 0, 0.
            outerGrid.ColumnDefinitions.Add(c0);

            Viewbox viewbox = new Viewbox();

            // Only left and top go through ScaleHorizontal and ScaleVertical. Right and bottom are used as passed in.
            outerGrid.Margin = new System.Windows.Thickness(rLeft, rTop, Right, Bottom);
            outerGrid.Width = w * WidthScale;
            outerGrid.Height = h * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales the bordered table independently in width and height to the
            // viewbox's space, so its aspect ratio is not kept and the pixel column widths above
            // only set the proportions between columns.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            RowDefinition r = new RowDefinition();
            // A RowDefinition created without a Height takes one star, so the three rows share
            // tableGrid.Height equally: a height of 90 gives 30 per row.
            tableGrid.RowDefinitions.Add(r);

            ri++;
            TextBlock tb = new TextBlock();
            // Range cells use CellFontSize with TextFamily25, while label cells use SmallFontSize2
            // with TextFamily05; both take weight and style from TextStyle05.
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // BorderPadLeft is a left-only inset that keeps the text off the column's left edge;
            // the other sides stay 0 so VerticalAlignment.Center centers the text in the full row
            // height.
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            // Each text block gets its own brush built from the ThemeColor27 value read at this
            // moment, so a later change to the scheme does not recolor a table already built.
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 0);
            tb.Text = ranges[0];
            tableGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily05;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 1);
            // HeaderTexts[0] goes in column 1 of the same row as ranges[0], completing the first
            // pair.
            tb.Text = HeaderTexts[0];
            tableGrid.Children.Add(tb);

            // row
            r = new RowDefinition();
            // Rows are only defined in this first half; the right-hand half reuses these three
            // rows.
            tableGrid.RowDefinitions.Add(r);

            ri++;
            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 0);
            tb.Text = ranges[1];
            tableGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily05;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 1);
            tb.Text = HeaderTexts[1];
            tableGrid.Children.Add(tb);

            // row
            r = new RowDefinition();
            tableGrid.RowDefinitions.Add(r);

            ri++;
            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 0);
            tb.Text = ranges[2];
            tableGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily05;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 1);
            tb.Text = HeaderTexts[2];
            tableGrid.Children.Add(tb);

            // Resetting ri to -1 sends the right-hand pairs back to row 0, so ranges 3 to 5 and
            // their labels share rows with the left-hand pairs; row 0 reads 0-20, HeaderTexts[0],
            // 50-65, HeaderTexts[3].
            ri = -1;

            ri++;
            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            // Columns 2 and 3 mirror columns 0 and 1: range text in the left column of the pair,
            // label in the right.
            Grid.SetColumn(tb, 2);
            tb.Text = ranges[3];
            tableGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily05;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 3);
            tb.Text = HeaderTexts[3];
            tableGrid.Children.Add(tb);

            ri++;
            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 2);
            tb.Text = ranges[4];
            tableGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily05;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 3);
            tb.Text = HeaderTexts[4];
            tableGrid.Children.Add(tb);

            ri++;
            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.TextFamily25;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 2);
            tb.Text = ranges[5];
            tableGrid.Children.Add(tb);

            ri++;
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily05;
            tb.FontWeight = GetFontWeight(Fonts.TextStyle05);
            tb.FontStyle = GetFontStyle(Fonts.TextStyle05);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 3);
            tb.Text = HeaderTexts[5];
            tableGrid.Children.Add(tb);

            // border
            Border border = new Border();

            // Without BordersEnabled the Border still wraps the table but draws no line and has no rounded
            // corners.
            if (BordersEnabled)
            {
                border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }

            // Column indexes run 0 to 3, so lastColumn is the index of the fourth column and
            // lastColumn + 1, the value handed to AddRangeRowRules, is 4.
            int lastColumn = 3;
            // tableGrid is passed by ref, so border.Child below takes whatever grid the variable
            // holds once both helpers return.
            AddVerticalRules(ref tableGrid, 0, ri + 1, lastColumn);
            AddRangeRowRules(ref tableGrid, 0, lastColumn + 1, ri);
            // The nesting runs table inside border inside viewbox inside outer grid; only the
            // outer grid carries the margins.
            border.Child = tableGrid;
            viewbox.Child = border;
            outerGrid.Children.Add(viewbox);
            // Adding the outer grid to Page is the last step and the one that places the table on
            // the page.
            Page.Children.Add(outerGrid);

        }

        /// <summary>
        /// Lays out the second variant in the same w by h area and with the same margin rules as
        /// AddHoroscopeGridOne, but with column widths tied to w and a single font for every cell.
        /// </summary>
        private void AddHoroscopeGridTwo(double left, double right, double top, double bottom, double w, double h)
        {
            double Left = left;
            double Right = right;
            double Bottom = bottom;

            // relative size factor: use this to multiply all positioning double values
            BaseOffset = 0;
            ComputeScale(w, h);

            // compute margins
            double rLeft = ScaleHorizontal(Left);
            double rTop = ScaleVertical(top);

            // Fonts scale by the smaller of ScaleX and ScaleY, so text cannot grow past the tighter of
            // the two factors.
            double fsFF = ScaleX;
            // fsFF again takes the smaller factor: with ScaleX 0.8 and ScaleY 0.6 it is 0.6.
            if (ScaleX > ScaleY) fsFF = ScaleY;

            // SmallFontSize2 is derived from TitleBaseSize here, not from BaseSize as in the first
            // variant, so the field holds whichever value the last call left. TitleFontSize and
            // TitleFontSize2 are stored as well; only SmallFontSize2 is read below.
            SmallFontSize2 = (int)((TitleBaseSize + Padding) * fsFF);
            TitleFontSize = (int)((HeaderFontBase + Padding) * fsFF);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fsFF);

            // Same label lookup as the first variant: segments 5 to 10 of the expanded
            // PrnAstroGraph resource, with the same IndexOutOfRangeException if fewer than 11 come
            // back.
            this.HeaderTexts = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[5], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[6], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[7], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[8], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[9], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[10]};
            string[] ranges = new string[] { "0-20", "20-35", "35-50", "50-65", "65-80", "80-100"};

            // create grid
            Grid tableGrid = new Grid();
            tableGrid.Width = w * WidthScale;
            tableGrid.Height = h * HeightScale;

            // columnScale maps a 450-unit layout onto w: the widths 100, 125, 100 and 125 add up
            // to 450, so the columns total exactly w. With w of 900, columnScale is 2 and the
            // columns are 200, 250, 200 and 250.
            double columnScale = (w / 450);

            ColumnDefinition c = new ColumnDefinition();
            c.Width = new System.Windows.GridLength(100 * columnScale, System.Windows.GridUnitType.Pixel);
            tableGrid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
            c.Width = new System.Windows.GridLength(125 * columnScale, System.Windows.GridUnitType.Pixel);
            tableGrid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
            c.Width = new System.Windows.GridLength(100 * columnScale, System.Windows.GridUnitType.Pixel);
            tableGrid.ColumnDefinitions.Add(c);
            c = new ColumnDefinition();
            c.Width = new System.Windows.GridLength(125 * columnScale, System.Windows.GridUnitType.Pixel);
            tableGrid.ColumnDefinitions.Add(c);

            // As in the first variant, ri starts at -1 and is incremented before each row is
            // filled.
            int ri = -1;

            // create grid
            Grid outerGrid = new Grid();
            // The outer grid, viewbox and margins follow the first variant exactly.
            RowDefinition r0 = new RowDefinition();
            outerGrid.RowDefinitions.Add(r0);

            ColumnDefinition c0 = new ColumnDefinition();
            outerGrid.ColumnDefinitions.Add(c0);

            Viewbox viewbox = new Viewbox();

            // Only left and top go through ScaleHorizontal and ScaleVertical. Right and bottom are used as passed in.
            outerGrid.Margin = new System.Windows.Thickness(rLeft, rTop, Right, Bottom);
            outerGrid.Width = w * WidthScale;
            outerGrid.Height = h * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            RowDefinition r = new RowDefinition();
            // Three star-height rows again split tableGrid.Height evenly.
            tableGrid.RowDefinitions.Add(r);

            ri++;
            TextBlock tb = new TextBlock();
            // Every cell here, range and label alike, uses SmallFontSize2 and TextFamily11; no
            // FontWeight or FontStyle is set, unlike the first variant.
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 0);
            tb.Text = ranges[0];
            tableGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            // Labels go to columns 1 and 3, the 125-unit columns, which gives them more room than
            // the range text in the 100-unit columns.
            Grid.SetColumn(tb, 1);
            tb.Text = HeaderTexts[0];
            tableGrid.Children.Add(tb);

            // row
            r = new RowDefinition();
            tableGrid.RowDefinitions.Add(r);

            ri++;
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 0);
            tb.Text = ranges[1];
            tableGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 1);
            tb.Text = HeaderTexts[1];
            tableGrid.Children.Add(tb);

            // row
            r = new RowDefinition();
            tableGrid.RowDefinitions.Add(r);

            ri++;
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 0);
            tb.Text = ranges[2];
            tableGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 1);
            tb.Text = HeaderTexts[2];
            tableGrid.Children.Add(tb);

            // ri returns to -1 so ranges 3 to 5 and their labels fill rows 0 to 2 again, this time
            // in columns 2 and 3.
            ri = -1;

            ri++;
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            // Column 2 carries the range text of the right-hand pair and column 3 its label.
            Grid.SetColumn(tb, 2);
            tb.Text = ranges[3];
            tableGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 3);
            tb.Text = HeaderTexts[3];
            tableGrid.Children.Add(tb);

            ri++;
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 2);
            tb.Text = ranges[4];
            tableGrid.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 3);
            tb.Text = HeaderTexts[4];
            tableGrid.Children.Add(tb);

            ri++;
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 2);
            tb.Text = ranges[5];
            tableGrid.Children.Add(tb);

            ri++;
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.TextFamily11;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            Grid.SetRow(tb, ri);
            Grid.SetColumn(tb, 3);
            tb.Text = HeaderTexts[5];
            tableGrid.Children.Add(tb);

            // border
            Border border = new Border();

            // Without BordersEnabled the Border still wraps the table but draws no line and has no rounded
            // corners.
            if (BordersEnabled)
            {
                border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }

            // lastColumn is again 3, the index of the last of the four columns.
            int lastColumn = 3;
            // As in the first variant, tableGrid goes by ref, so the border wraps whatever grid
            // the variable holds after both rule helpers return.
            AddVerticalRules(ref tableGrid, 0, ri + 1, lastColumn);
            AddRangeRowRules(ref tableGrid, 0, lastColumn + 1, ri);
            border.Child = tableGrid;
            viewbox.Child = border;
            outerGrid.Children.Add(viewbox);
            // Each call adds one more outer grid to Page.
            Page.Children.Add(outerGrid);

        }
        #endregion

    }
}
