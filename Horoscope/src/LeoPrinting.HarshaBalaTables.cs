/*
 * Builds a printable table of per-planet values from varshPhal.CallVarshPhalHarshaBala as WPF
 * elements added to Page, in a full form or a short form. Each method scales fonts and columns to
 * the given width and height. It then builds an eight-column Grid holding a title, a planet-name
 * header, five captioned value rows and a footer row whose text is picked from each planet's
 * summed fifth-row value. The Grid is wrapped in a Border, a Fill-stretched Viewbox and a
 * margin-placed container Grid. Both methods overwrite the shared font-size fields and the
 * HeaderTexts and Latitudes fields, and every call appends one more container to Page. The two
 * forms differ only in which resource list supplies the captions and footer texts, and in the rows
 * passed to the rule-drawing helpers.
 */
namespace Horoscope
{
public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
{
    /// <summary>
    /// Takes row captions from the split PrnHarshBala list (entries 0 to 5) and footer texts from
    /// the separate tHarshBala list, so those lists need at least six and five entries. The bala
    /// array needs at least five rows of eight entries, because rows 0 to 4 and planet indices 1 to
    /// 7 are read.
    /// </summary>
    private void BuildFullLayout(double left, double right, double top, double bottom, double width, double height)
    {
        double leftEdge = left;
        double rightEdge = right;
        double bottomEdge = bottom;
        BaseOffset = 0;
        // ScaleX, ScaleY, ScaleHorizontal and ScaleVertical are read only after this call with the
        // same width and height, so keep it ahead of them.
        ComputeScale(width, height);
        // Only the left and top offsets are scaled; right and bottom go into the container margin
        // exactly as passed in.
        double leftMargin = ScaleHorizontal(leftEdge);
        double topMargin = ScaleVertical(top);
        double scale = ScaleX;
        // Only the font sizes are capped at ScaleY; the column widths below still use the
        // uncapped ScaleX. Each size is truncated to int, so with a base plus Padding of 12,
        // scales of 1.25 and 1.3 both give 15.
        if (ScaleX > ScaleY) { scale = ScaleY; }
        SmallFontSize2 = (int) ((BaseSize + Padding) * scale);
        HeaderFontSize = (int) ((HeaderFontBase + Padding) * scale);
        LabelFontSize = (int) ((LabelFontBase + Padding) * scale);
        TitleFontSize2 = (int) ((TitleFontBase + Padding) * scale);
        CellFontSize = (int) ((ValueBaseSize + Padding) * scale);
        FooterFontSize = (int) ((FooterFontBase + Padding) * scale);
        string cellText = "";

        // The table, the viewbox and the container all get the same box of width * WidthScale by
        // height * HeightScale.
        System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
        table.Width = width * WidthScale;
        table.Height = height * HeightScale;
        System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
        // The first column holds the row captions at 64 units and the seven planet columns take 48
        // each. That makes eight columns in all, which the title's ColumnSpan of 8 and lastColumn
        // = 7 rely on. At ScaleX 1 the total is 64 + 7 * 48 = 400.
        column.Width = new System.Windows.GridLength(64 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        System.Windows.Controls.TextBlock label;
        // row starts at -1 and is bumped after each RowDefinition is added, so it holds the index
        // of the last row created. The two title rows leave it at 1 and the header row at 2.
        int row = -1;
        // Nesting runs table inside border inside viewbox inside container, and only the container
        // is added to Page at the end.
        System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
        container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
        System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
        container.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightEdge, bottomEdge);
        container.Width = width * WidthScale;
        container.Height = height * HeightScale;
        container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        System.Windows.Controls.Grid.SetRow( viewbox, 0 );
        System.Windows.Controls.Grid.SetColumn( viewbox, 0 );
        viewbox.Width = width * WidthScale;
        viewbox.Height = height * HeightScale;
        viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        // Fill scales the bordered table separately in each direction to fill the viewbox, so its
        // proportions change whenever the box shape differs from the table's natural shape.
        viewbox.Stretch = System.Windows.Media.Stretch.Fill;

        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row++;
        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row++;
        label = new System.Windows.Controls.TextBlock();
        label.FontSize = TitleFontSize2;
        label.FontFamily = Fonts.TextFamily06;
        label.FontWeight = GetFontWeight(Fonts.TextStyle06);
        label.FontStyle = GetFontStyle(Fonts.TextStyle06);
        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
        System.Windows.Controls.Grid.SetRow(label, 0);
        // The title sits across rows 0 and 1 and all eight columns, centred, and shows entry 5 of
        // the split VPBalaOptNm list.
        System.Windows.Controls.Grid.SetRowSpan(label, 2); ;
        System.Windows.Controls.Grid.SetColumn(label, 0);
        System.Windows.Controls.Grid.SetColumnSpan(label, 8);
        label.Text = ChartData.SplitResourceText(ResourceStrings.GetString("VPBalaOptNm"), ref ResourceStrings)[5];
        table.Children.Add(label);

        short[][] bala = null;
        // bala is read as bala[valueRow][planet]: rows 0 to 4 feed the five value rows and planet
        // indices 1 to 7 feed the seven columns, while index 0 of each row is never read. The
        // array is changed further down, and the footer reads those changes.
        varshPhal.CallVarshPhalHarshaBala(out bala);

        // HeaderTexts and Latitudes are fields, so they are replaced on every build, including by
        // the short layout.
        HeaderTexts = ChartData.SplitResourceText(ResourceStrings.GetString("PrnHarshBala"), ref ResourceStrings);
        Latitudes = ChartData.SplitResourceText(ResourceStrings.GetString("tHarshBala"), ref ResourceStrings);

        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row++;
        byte i = 0;
        byte j = 0;
        // Planet names go into columns 1 to 7 of row 2, from PlanetNames2[1] to PlanetNames2[7];
        // column 0 of that row stays empty.
        for (i = 1; i <= 7; i++)
        {
            label = new System.Windows.Controls.TextBlock();
            label.FontSize = HeaderFontSize;
            label.FontFamily = Fonts.TextFamily08;
            label.FontWeight = GetFontWeight(Fonts.TextStyle08);
            label.FontStyle = GetFontStyle(Fonts.TextStyle08);
            label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(label, row);
            System.Windows.Controls.Grid.SetColumn(label, i);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            label.Text = PlanetNames2[i];
            table.Children.Add(label);
        }

        // Each pass adds one row and places HeaderTexts[i] in column 0, so captions 0 to 4 land on
        // rows 3 to 7 and row ends at 7.
        for (i = 0; i <= 4; i++)
        {
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            label = new System.Windows.Controls.TextBlock();
            label.FontSize = LabelFontSize;
            label.FontFamily = Fonts.TextFamily03;
            label.FontWeight = GetFontWeight(Fonts.TextStyle03);
            label.FontStyle = GetFontStyle(Fonts.TextStyle03);
            label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            System.Windows.Controls.Grid.SetRow(label, row);
            System.Windows.Controls.Grid.SetColumn(label, 0);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Captions are left-aligned and indented by LabelMargin, unlike the centred header and
            // value cells.
            label.Margin = new System.Windows.Thickness(LabelMargin, 0d, 0d, 0d);
            label.Text = HeaderTexts[i];
            table.Children.Add(label);
        }

        // Rewinds row so that the pre-increment puts value row i on grid row i + 3, beside its
        // caption, reusing rows that already exist instead of adding new ones.
        row = 2;
        for (i = 0; i <= 4; i++)
        {
            row++;
            for (j = 1; j <= 7; j++)
            {
                cellText = bala[i][j].ToString();
                label = new System.Windows.Controls.TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.TextFamily25;
                label.FontWeight = GetFontWeight(Fonts.TextStyle05);
                label.FontStyle = GetFontStyle(Fonts.TextStyle05);
                label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(label, row);
                System.Windows.Controls.Grid.SetColumn(label, j);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = cellText;
                table.Children.Add(label);
                // Rows 0 to 3 are added into bala[4] as they are drawn, so when i reaches 4 the
                // fifth row prints its own value plus the four above it. For example, a column of
                // 5, 0, 5, 0 with a fifth-row value of 0 prints 10. The sum is written back into
                // bala itself.
                if (i < 4) { bala[4][j] += bala[i][j]; }
            }
        }

        // The footer gets a new row, row 8, with HeaderTexts[5] as its caption.
        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row++;
        label = new System.Windows.Controls.TextBlock();
        label.FontSize = FooterFontSize;
        label.FontFamily = Fonts.TextFamily01;
        label.FontWeight = GetFontWeight(Fonts.TextStyle01);
        label.FontStyle = GetFontStyle(Fonts.TextStyle01);
        label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TotalColor);
        System.Windows.Controls.Grid.SetRow(label, row);
        System.Windows.Controls.Grid.SetColumn(label, 0);
        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        label.Margin = new System.Windows.Thickness(LabelMargin, 0d, 0d, 0d);
        label.Text = HeaderTexts[5];
        table.Children.Add(label);

        for (i = 1; i <= 7; i++)
        {
            // Only exact totals of 0, 5, 10 and 15 pick Latitudes[0] to Latitudes[3]. Any other
            // total, such as 7, 20 or a negative value, falls through to Latitudes[4]. The total
            // of 10 traced above would show Latitudes[2].
            if (bala[4][i] == 0) { cellText = Latitudes[0]; }
            else if (bala[4][i] == 5) { cellText = Latitudes[1]; }
            else if (bala[4][i] == 10) { cellText = Latitudes[2]; }
            else if (bala[4][i] == 15) { cellText = Latitudes[3]; }
            else { cellText = Latitudes[4]; }
            label = new System.Windows.Controls.TextBlock();
            label.FontSize = FooterFontSize;
            label.FontFamily = Fonts.TextFamily01;
            label.FontWeight = GetFontWeight(Fonts.TextStyle01);
            label.FontStyle = GetFontStyle(Fonts.TextStyle01);
            label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TotalColor);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(label, row);
            System.Windows.Controls.Grid.SetColumn(label, i);
            label.Text = cellText;
            table.Children.Add(label);
        }
        // The border is always created and always holds the table. When ShowBorder is false it
        // keeps WPF's default zero thickness, so only its styling is optional.
        System.Windows.Controls.Border border = new System.Windows.Controls.Border();
        if (ShowBorder)
        {
            border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
        }
        // 7 is the index of the last planet column, and lastColumn + 1 gives the column count of
        // 8.
        int lastColumn = 7;
        // With row at 8 after the footer, AddVerticalRules gets 2, 9 and 7. AddRowRules gets rows
        // {1, 2, 7} with 8 and 3, and AddRangeRowRules gets 3, 8 and 7.
        AddVerticalRules(ref table, 2, row + 1, lastColumn);
        int[] ruleRows = new int[3];
        ruleRows[0] = 1; ruleRows[1] = 2; ruleRows[2] = row - 1;
        // The last argument, 3, matches the number of entries in ruleRows.
        AddRowRules(ref table, ruleRows, lastColumn + 1, 3);
        AddRangeRowRules(ref table, 3, lastColumn + 1, row - 1);
        border.Child = table;
        viewbox.Child = border;
        container.Children.Add( viewbox );
        // Each call appends a new container to Page.Children; nothing is removed here first.
        Page.Children.Add(container);
    }

    /// <summary>
    /// Builds the same table as BuildFullLayout, with the same scaling, columns, value rows and
    /// summing, but takes both captions and footer texts from the single PrnHarshBalaShort list.
    /// Its entries 0 to 4 are the footer texts, 5 to 9 the row captions and 10 the footer caption,
    /// so the list needs at least eleven entries.
    /// </summary>
    private void BuildShortLayout(double left, double right, double top, double bottom, double width, double height)
    {
        double leftEdge = left;
        double rightEdge = right;
        double bottomEdge = bottom;
        BaseOffset = 0;
        ComputeScale(width, height);
        double leftMargin = ScaleHorizontal(leftEdge);
        double topMargin = ScaleVertical(top);
        double scale = ScaleX;
        // As in the full layout, fonts use the smaller of ScaleX and ScaleY while the columns
        // below keep ScaleX.
        if (ScaleX > ScaleY) { scale = ScaleY; }
        SmallFontSize2 = (int) ((BaseSize + Padding) * scale);
        HeaderFontSize = (int) ((HeaderFontBase + Padding) * scale);
        LabelFontSize = (int) ((LabelFontBase + Padding) * scale);
        TitleFontSize2 = (int) ((TitleFontBase + Padding) * scale);
        CellFontSize = (int) ((ValueBaseSize + Padding) * scale);
        FooterFontSize = (int) ((FooterFontBase + Padding) * scale);
        string cellText = "";

        System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
        table.Width = width * WidthScale;
        table.Height = height * HeightScale;
        System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(64 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        column = new System.Windows.Controls.ColumnDefinition();
        column.Width = new System.Windows.GridLength(48 * ScaleX);
        table.ColumnDefinitions.Add(column);
        System.Windows.Controls.TextBlock label;
        int row = -1;
        System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
        container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
        System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
        container.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightEdge, bottomEdge);
        container.Width = width * WidthScale;
        container.Height = height * HeightScale;
        container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        System.Windows.Controls.Grid.SetRow( viewbox, 0 );
        System.Windows.Controls.Grid.SetColumn( viewbox, 0 );
        viewbox.Width = width * WidthScale;
        viewbox.Height = height * HeightScale;
        viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        viewbox.Stretch = System.Windows.Media.Stretch.Fill;

        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row++;
        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row++;
        label = new System.Windows.Controls.TextBlock();
        label.FontSize = TitleFontSize2;
        label.FontFamily = Fonts.TextFamily06;
        label.FontWeight = GetFontWeight(Fonts.TextStyle06);
        label.FontStyle = GetFontStyle(Fonts.TextStyle06);
        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
        System.Windows.Controls.Grid.SetRow(label, 0);
        System.Windows.Controls.Grid.SetRowSpan(label, 2); ;
        System.Windows.Controls.Grid.SetColumn(label, 0);
        System.Windows.Controls.Grid.SetColumnSpan(label, 8);
        label.Text = ChartData.SplitResourceText(ResourceStrings.GetString("VPBalaOptNm"), ref ResourceStrings)[5];
        table.Children.Add(label);

        short[][] bala = null;
        varshPhal.CallVarshPhalHarshaBala(out bala);

        // HeaderTexts keeps the whole split list, while Latitudes is a second split of the same
        // resource cut down to its first five entries by Take(5).
        HeaderTexts = ChartData.SplitResourceText(ResourceStrings.GetString("PrnHarshBalaShort"), ref ResourceStrings);
        Latitudes = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(ChartData.SplitResourceText(ResourceStrings.GetString("PrnHarshBalaShort"), ref ResourceStrings), 5));

        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row++;
        byte i = 0;
        byte j = 0;
        for (i = 1; i <= 7; i++)
        {
            label = new System.Windows.Controls.TextBlock();
            label.FontSize = HeaderFontSize;
            label.FontFamily = Fonts.TextFamily08;
            label.FontWeight = GetFontWeight(Fonts.TextStyle08);
            label.FontStyle = GetFontStyle(Fonts.TextStyle08);
            label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(label, row);
            System.Windows.Controls.Grid.SetColumn(label, i);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            label.Text = PlanetNames2[i];
            table.Children.Add(label);
        }

        for (i = 0; i <= 4; i++)
        {
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            label = new System.Windows.Controls.TextBlock();
            label.FontSize = LabelFontSize;
            label.FontFamily = Fonts.TextFamily03;
            label.FontWeight = GetFontWeight(Fonts.TextStyle03);
            label.FontStyle = GetFontStyle(Fonts.TextStyle03);
            label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            System.Windows.Controls.Grid.SetRow(label, row);
            System.Windows.Controls.Grid.SetColumn(label, 0);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            label.Margin = new System.Windows.Thickness(LabelMargin, 0d, 0d, 0d);
            // The offset is 5 because entries 0 to 4 of this list are the footer texts held in
            // Latitudes, so captions 5 to 9 go on rows 3 to 7.
            label.Text = HeaderTexts[i + 5];
            table.Children.Add(label);
        }

        // As in the full layout, rewinding row to 2 puts value row i on grid row i + 3.
        row = 2;
        for (i = 0; i <= 4; i++)
        {
            row++;
            for (j = 1; j <= 7; j++)
            {
                cellText = bala[i][j].ToString();
                label = new System.Windows.Controls.TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.TextFamily25;
                label.FontWeight = GetFontWeight(Fonts.TextStyle05);
                label.FontStyle = GetFontStyle(Fonts.TextStyle05);
                label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(label, row);
                System.Windows.Controls.Grid.SetColumn(label, j);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = cellText;
                table.Children.Add(label);
                // This is the same summing into bala[4] as in the full layout, and the footer
                // below reads it.
                if (i < 4) { bala[4][j] += bala[i][j]; }
            }
        }

        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row++;
        label = new System.Windows.Controls.TextBlock();
        label.FontSize = FooterFontSize;
        label.FontFamily = Fonts.TextFamily01;
        label.FontWeight = GetFontWeight(Fonts.TextStyle01);
        label.FontStyle = GetFontStyle(Fonts.TextStyle01);
        label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TotalColor);
        System.Windows.Controls.Grid.SetRow(label, row);
        System.Windows.Controls.Grid.SetColumn(label, 0);
        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        label.Margin = new System.Windows.Thickness(LabelMargin, 0d, 0d, 0d);
        // The footer caption is entry 10, the one just after the five row captions.
        label.Text = HeaderTexts[10];
        table.Children.Add(label);

        for (i = 1; i <= 7; i++)
        {
            // Uses the same exact-match mapping, but here Latitudes[0] to Latitudes[4] are the
            // first five entries of PrnHarshBalaShort. Totals of 0, 5, 10 and 15 pick entries 0 to
            // 3, and any other total picks entry 4.
            if (bala[4][i] == 0) { cellText = Latitudes[0]; }
            else if (bala[4][i] == 5) { cellText = Latitudes[1]; }
            else if (bala[4][i] == 10) { cellText = Latitudes[2]; }
            else if (bala[4][i] == 15) { cellText = Latitudes[3]; }
            else { cellText = Latitudes[4]; }
            label = new System.Windows.Controls.TextBlock();
            label.FontSize = FooterFontSize;
            label.FontFamily = Fonts.TextFamily01;
            label.FontWeight = GetFontWeight(Fonts.TextStyle01);
            label.FontStyle = GetFontStyle(Fonts.TextStyle01);
            label.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TotalColor);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.Grid.SetRow(label, row);
            System.Windows.Controls.Grid.SetColumn(label, i);
            label.Text = cellText;
            table.Children.Add(label);
        }
        System.Windows.Controls.Border border = new System.Windows.Controls.Border();
        if (ShowBorder)
        {
            border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
        }
        int lastColumn = 7;
        // With row at 8, AddVerticalRules gets 2, 9 and 7, as in the full layout. AddRowRules gets
        // only rows {1, 2} with 8 and 2. AddRangeRowRules gets 3, 8 and 8, so row 7 is not passed
        // on its own and the range ends at 8 instead of 7.
        AddVerticalRules(ref table, 2, row + 1, lastColumn);
        int[] ruleRows = new int[2];
        ruleRows[0] = 1; ruleRows[1] = 2;
        // The last argument, 2, matches the two entries of ruleRows.
        AddRowRules(ref table, ruleRows, lastColumn + 1, 2);
        AddRangeRowRules(ref table, 3, lastColumn + 1, row);
        border.Child = table;
        viewbox.Child = border;
        container.Children.Add( viewbox );
        // As in the full layout, each call adds one more container to Page.
        Page.Children.Add(container);
    }
}
}
