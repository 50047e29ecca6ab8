/*
 * Builds small text panels and separator lines for a WPF print page. Each Print method sizes fonts
 * from a scale computed for its target box, converts the left and top arguments to page
 * coordinates, wraps its text in a uniformly stretched Viewbox inside a sized panel, and appends
 * that panel to Page.Children. The serial-number and name methods first look up a stored font
 * scheme and a stored colour set in the database, and fall back to the control's Fonts and to
 * GlobalState.DefaultScheme when no row is found. Every Add*Rule helper draws into a Grid the
 * caller passes in and returns at once unless the static BordersEnabled flag is on.
 * SetBordersEnabled also ties that flag to padding, gap and corner radius. The Print methods
 * overwrite shared fields such as BaseOffset and the font sizes, so later drawing sees the values
 * left by the last call.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Microsoft.Win32;

using Newtonsoft.Json;

using DallaRa;
using System.Printing;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the active set's date of birth, time of birth and city as three centred lines
        /// inside the box given by the arguments. Left and top pass through ToPageX/ToPageY, while
        /// right and bottom go into the margin as given.
        /// </summary>
        private void PrintBirthDetails(double left, double right, double top, double bottom, double width, double height)
        {
            double posX = left; double bottomMargin = bottom; double posY = top;
            // BaseOffset is shared with the other print methods and is zeroed here, before
            // SetScale and the page conversions run.
            BaseOffset = 0;

            SetScale(width, height);
            // Picks the larger of the two axis scales, so the text is sized for the roomier
            // direction and the Viewbox shrinks it back to fit. For FontScaleX 1.2 and FontScaleY
            // 0.9, scale is 1.2.
            double scale = FontScaleX;
            if (FontScaleX < FontScaleY) scale = FontScaleY;
            // The int casts truncate the size: a base size of 10 gives 12 at scale 1.25 and still
            // 12 at 1.29.
            SmallFontSize2 = (int)(BaseSize * scale);
            CellFontSize = (int)(ValueBaseSize * scale);
            double marginLeft = ToPageX(posX);
            double marginTop = ToPageY(posY);
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            // With Uniform stretch the whole three-line grid is scaled to fit the container and
            // keeps its aspect ratio, rather than being reflowed.
            Viewbox box = new Viewbox();
            container.Margin = new Thickness(marginLeft, marginTop, right, bottomMargin);
            // The panel size is the box size times the page scale factors, so the same box
            // arguments give a larger panel when WidthScale or HeightScale grows.
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.Stretch = Stretch.Uniform;
            box.HorizontalAlignment = HorizontalAlignment.Left;
            box.VerticalAlignment = VerticalAlignment.Top;
            Grid rows = new Grid();

            rows.Width = width * WidthScale;
            rows.Height = height * HeightScale;
            // Three default star-height rows split the height equally, holding the date, time and
            // city in that order.
            rows.RowDefinitions.Add(new RowDefinition());
            rows.RowDefinitions.Add(new RowDefinition());
            rows.RowDefinitions.Add(new RowDefinition());

            rows.VerticalAlignment = VerticalAlignment.Top;
            TextBlock line = new TextBlock();
            line = new TextBlock();
            line.FontSize = CellFontSize;
            line.FontFamily = Fonts.TextFamily25;
            // Only the date line takes its weight and style from TextStyle05; the time and city
            // lines below are always bold.
            line.FontWeight = GetFontWeight(Fonts.TextStyle05);
            line.FontStyle = GetFontStyle(Fonts.TextStyle05);
            line.HorizontalAlignment = HorizontalAlignment.Center;
            // DateToStr formats the birth date; the text and colour are read from global state at
            // the moment of drawing.
            line.Text = GlobalFunction.ActiveSet.DOB.DateToStr();
            line.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.TextAlignment = TextAlignment.Justify;
            line.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(line, 0);
            Grid.SetColumn(line, 0);
            rows.Children.Add(line);



            line = new TextBlock();
             line = new TextBlock();
            line.FontSize = CellFontSize;
            line.FontFamily = Fonts.TextFamily25;
            line.FontWeight = FontWeights.Bold;
            line.HorizontalAlignment = HorizontalAlignment.Center;
            // TimeToStrFull supplies the birth time for the middle row.
            line.Text = GlobalFunction.ActiveSet.TOB.TimeToStrFull();
            line.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.TextAlignment = TextAlignment.Justify;
            line.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(line, 1);
            Grid.SetColumn(line, 0);
            rows.Children.Add(line);


            line = new TextBlock();
             line = new TextBlock();
            line.FontSize = CellFontSize;
            line.FontFamily = Fonts.TextFamily25;
            line.FontWeight = FontWeights.Bold;
            line.HorizontalAlignment = HorizontalAlignment.Center;
            // City is placed as stored, in the bottom row.
            line.Text = GlobalFunction.ActiveSet.City;
            line.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            line.TextAlignment = TextAlignment.Justify;
            line.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            rows.Children.Add(line);


            box.Child = rows;
            container.Children.Add(box);

            // Nothing is returned; the panel appears only through Page's children.
            Page.Children.Add(container);
        }
        public static bool GetBordersEnabled()
        {
            return BordersEnabled;
        }
        /// <summary>
        /// Sets the static flag, which is shared by every LeoPrinting, and couples it to spacing.
        /// With borders on, cells get 3 units of side padding, no gap and corners of radius 3. With
        /// borders off, they get no padding, a gap of 2 and square corners, so cells stay visually
        /// apart either way.
        /// </summary>
        public static void SetBordersEnabled(bool enabled)
        {
            BordersEnabled = enabled;
            if (BordersEnabled)
            {
                BorderPadLeft = 3;
                BorderPadRight = 3;
                CellGap = 0;
                BorderRadius = 3;
            }
            else
            {
                BorderPadLeft = 0;
                BorderPadRight = 0;
                CellGap = 2;
                BorderRadius = 0;
            }
        }
        /// <summary>
        /// Maps a per-item flag to a bool. A flag of 1 forces a border, 0 defers to the static
        /// BordersEnabled setting, and any other value, such as 2 or -1, gives false.
        /// </summary>
        private bool ResolveBorderFlag(int flag)
        {
            bool result = false;
            if (flag == 1) result = true;
            else if (flag == 0) result = BordersEnabled;
            else result = false;
            return result;

        }
        /// <summary>
        /// Draws a hairline with 0.5 at the top and 0.5 at the bottom on each row listed in rows.
        /// Each line starts at column 0 and spans columnSpan columns. An empty rows array adds
        /// nothing.
        /// </summary>
        private void AddRowRules(ref Grid grid, int[] rows, int columnSpan, int rowCount)
        {
            if (!BordersEnabled) return;
            Border rule;
            for (int i = 0; i < rows.Length; i++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, rows[i]);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, columnSpan);
                grid.Children.Add(rule);
            }
        }
        /// <summary>
        /// Puts a 1-unit bottom line on rows[0] to rows[count-1], in the given column. The loop
        /// runs on count rather than rows.Length, so count must not exceed rows.Length or indexing
        /// throws; a count of 0 adds nothing.
        /// </summary>
        private void AddRowRuleLines(ref Grid grid, int[] rows, int column, int columnSpan, int count)
        {
            if (!BordersEnabled) return;
            Border rule;
            for (int i = 0; i < count; i++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0, 0, 1);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, rows[i]);
                Grid.SetColumn(rule, column);
                Grid.SetColumnSpan(rule, columnSpan);
                grid.Children.Add(rule);
            }

        }
        /// <summary>
        /// Underlines each row from firstRow up to, but not including, lastRow. For example,
        /// firstRow 1 and lastRow 4 give lines under rows 1, 2 and 3. These lines use ThemeColor33
        /// and no corner radius, unlike the ThemeColor31 rules above.
        /// </summary>
        private void AddRangeRowRules(ref Grid grid, int firstRow, int columnSpan, int lastRow)
        {
            if (!BordersEnabled) return;
            Border rule;
            for (int i = firstRow; i < lastRow; i++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0, 0, 1);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, i);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, columnSpan);
                grid.Children.Add(rule);

            }
        }
        /// <summary>
        /// Adds 1-unit GridSplitter bars as row separators. rows[0] gets one at its top edge, then
        /// rows[1] to rows[count-1] each get one at the bottom edge. With rows {0, 2, 5} and count
        /// 3, this draws lines above row 0 and below rows 2 and 5.
        /// </summary>
        private void AddRowSplitters(ref Grid grid, int[] rows, int columnSpan, int count)
        {
            if (!BordersEnabled) return;
            GridSplitter splitter = new GridSplitter();
            splitter.Height = 1;
            splitter.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = VerticalAlignment.Top;
            // rows[0] is read whenever borders are on, so rows needs at least one entry even when
            // count is 0 or 1.
            Grid.SetRow(splitter, rows[0]);
            Grid.SetColumn(splitter, 0);
            Grid.SetColumnSpan(splitter, columnSpan);
            grid.Children.Add(splitter);
            for (int i = 1; i < count; i++)
            {
                splitter = new GridSplitter();
                splitter.Height = 1;
                splitter.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                splitter.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(splitter, rows[i]);
                Grid.SetColumn(splitter, 0);
                Grid.SetColumnSpan(splitter, columnSpan);
                grid.Children.Add(splitter);
            }


        }
        /// <summary>
        /// Puts a 1-unit line on the right edge of each column from 0 to columnCount-1, running
        /// from firstRow for lastRow - firstRow rows. For firstRow 1 and lastRow 5, each line
        /// covers rows 1 to 4. lastRow must exceed firstRow, because Grid rejects a row span below
        /// 1.
        /// </summary>
        private void AddVerticalRules(ref Grid grid, int firstRow, int lastRow, int columnCount)
        {
            if (!BordersEnabled) return;
            Border rule;
            for (int i = 0; i < columnCount; i++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, firstRow);
                Grid.SetColumn(rule, i);
                Grid.SetRowSpan(rule, lastRow - firstRow);
                grid.Children.Add(rule);
            }
        }
        /// <summary>
        /// Works like AddVerticalRules, but column i starts at its own row, firstRows[i], and every
        /// line ends before lastRow. So firstRows needs at least columnCount entries, each less
        /// than lastRow.
        /// </summary>
        private void AddStaggeredVerticalRules(ref Grid grid, int[] firstRows, int lastRow, int columnCount)
        {
            if (!BordersEnabled) return;
            Border rule;
            for (int i = 0; i < columnCount; i++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, firstRows[i]);
                Grid.SetColumn(rule, i);
                Grid.SetRowSpan(rule, lastRow - firstRows[i]);
                grid.Children.Add(rule);
            }

        }
        /// <summary>
        /// Draws right-edge lines only for the listed columns, each starting at row and spanning
        /// rowSpan rows; an empty columns array adds nothing.
        /// </summary>
        private void AddVerticalRulesAt(ref Grid grid, int row, int[] columns, int rowSpan)
        {
            if (!BordersEnabled) return;
            Border rule;
            for (int i = 0; i < columns.Length; i++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, row);
                Grid.SetColumn(rule, columns[i]);
                Grid.SetRowSpan(rule, rowSpan);
                grid.Children.Add(rule);
            }
        }
        /// <summary>
        /// Places a single vertical line centred in the cell rather than on its edge.
        /// </summary>
        private void AddCenterVerticalRule(ref Grid grid, int row, int column, int rowSpan)
        {
            if (!BordersEnabled) return;
            Border rule = new Border();
            rule.BorderThickness = new Thickness(1, 0, 0, 0);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
            rule.HorizontalAlignment = HorizontalAlignment.Center;
            rule.VerticalAlignment = VerticalAlignment.Stretch;
            // The 2-unit right margin narrows the space the line is centred in, which shifts it
            // left by about 1. In a cell 100 units wide, it sits near 49 instead of 50.
            rule.Margin = new Thickness(0, 0, 2, 0);
            Grid.SetRow(rule, row);
            Grid.SetColumn(rule, column);
            Grid.SetRowSpan(rule, rowSpan);
            grid.Children.Add(rule);
        }
        /// <summary>
        /// Prints the serial label, made of InstallNote and PageNumber3. It uses ComputeScale and
        /// ToScaledPageX/ToScaledPageY where PrintSerialNumber uses SetScale and ToPageX/ToPageY;
        /// the lookups and layout are otherwise the same.
        /// </summary>
        private void PrintSerialNumberScaled(double left, double right, double top, double bottom, double width, double height)
        {
            double posX = left; double rightMargin = right; double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = FontScaleX;
            // Takes the smaller axis scale, the opposite of the name and birth-detail methods, so
            // the label is sized for the tighter direction.
            if (FontScaleX > FontScaleY) scale = FontScaleY;
            ThemePalette fontSet;

            fontSet = new ThemePalette();
            string schemeName = FontSchemePrefix + "1";
            DataTable table = new DataTable();
            // Asks whether a font scheme named FontSchemePrefix plus "1" exists for the current
            // table language. Both values pass through EscapeSql before being quoted.
            string[] query = { "select schval from fontmaster where Schname='"
                        , EscapeSql(schemeName), "' and schlang='", EscapeSql(GlobalState.TableLangName), "'" };
            table = DBModule.GetDataTable(string.Concat(query), "LeoMaster", true);
            // The choice rests only on whether any row comes back. When one does, the global
            // FontSchemeName is switched and applied before the palette is built, so the change
            // outlasts this call. Otherwise the control's own Fonts is used.
            if (table.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemePrefix + "1";
                GlobalState.ApplyFontScheme();
                fontSet = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fontSet = Fonts;
            }
            // Padding is added before scaling. TextSize25 of 10, Padding of 2 and scale 0.8 give
            // (int)9.6, which is 9.
            TitleFontSize2 = (int)((fontSet.TextSize25 + Padding) * scale);
            double marginLeft = ToScaledPageX(posX), marginTop = ToScaledPageY(top);
            ThemePalette colors = GlobalState.DefaultScheme;
            string colorKey = "Print-spl-color1";
            table = new DataTable();
            // If a colour set under this key is stored, it replaces DefaultScheme for the label
            // colour; with no row, DefaultScheme's ThemeColor25 is used.
            table = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorKey + "'", "LeoMaster", true);
            if (table.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorKey);
            }
            StackPanel outer = new StackPanel();

            outer.Width = width * WidthScale;
            outer.Height = height * HeightScale;
            outer.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            Viewbox box = new Viewbox();
            box.Stretch = Stretch.Uniform;
            StackPanel inner = new StackPanel();
            inner.Width = width * WidthScale;
            inner.Height = height * HeightScale;
            inner.HorizontalAlignment = HorizontalAlignment.Center;
            TextBlock label = new TextBlock();

            label.FontSize = TitleFontSize2;
            label.FontFamily = fontSet.TextFamily25;
            label.FontWeight = GetFontWeight(fontSet.TextStyle25);
            label.FontStyle = GetFontStyle(fontSet.TextStyle25);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.VerticalAlignment = VerticalAlignment.Top;
            label.Foreground = new SolidColorBrush(colors.ThemeColor25);
            // PageNumber3 is read at draw time, so it must already hold the current page's number
            // when this runs.
            label.Text = "SrNo: " + GlobalState.InstallNote + " / " + PageNumber3;
            inner.Children.Add(label);
            box.Child = inner;
            outer.Children.Add(box);

            Page.Children.Add(outer);
        }
        private void PrintSerialNumber(double left, double right, double top, double bottom, double width, double height)
        {
            double posX = left; double rightMargin = right; double bottomMargin = bottom;
            BaseOffset = 0;

            // SetScale here, with ToPageX/ToPageY below, is the only difference from
            // PrintSerialNumberScaled.
            SetScale(width, height);
            double scale = FontScaleX;
            if (FontScaleX > FontScaleY) scale = FontScaleY;
            ThemePalette fontSet;

            fontSet = new ThemePalette();
            string schemeName = FontSchemePrefix + "1";
            DataTable table = new DataTable();
            string[] query = { "select schval from fontmaster where Schname='"
                        , EscapeSql(schemeName), "' and schlang='", EscapeSql(GlobalState.TableLangName), "'" };
            // Same lookup as above; a match also changes the global font scheme.
            table = DBModule.GetDataTable(string.Concat(query), "LeoMaster", true);
            if (table.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemePrefix + "1";
                GlobalState.ApplyFontScheme();
                fontSet = GlobalState.BuildControlFontScheme();
            }
            else fontSet = Fonts;
            TitleFontSize2 = (int)((fontSet.TextSize25 + Padding) * scale);
            double marginLeft = ToPageX(posX), marginTop = ToPageY(top);
            ThemePalette colors = GlobalState.DefaultScheme;
            string colorKey = "Print-spl-color1";
            table = new DataTable();
            table = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorKey + "'", "LeoMaster", true);
            if (table.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorKey);
            }
            StackPanel outer = new StackPanel();

            outer.Width = width * WidthScale;
            outer.Height = height * HeightScale;
            outer.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            Viewbox box = new Viewbox();
            box.Stretch = Stretch.Uniform;
            StackPanel inner = new StackPanel();
            inner.Width = width * WidthScale;
            inner.Height = height * HeightScale;
            inner.HorizontalAlignment = HorizontalAlignment.Center;
            TextBlock label = new TextBlock();

            label.FontSize = TitleFontSize2;
            label.FontFamily = fontSet.TextFamily25;
            label.FontWeight = GetFontWeight(fontSet.TextStyle25);
            label.FontStyle = GetFontStyle(fontSet.TextStyle25);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.VerticalAlignment = VerticalAlignment.Top;
            label.Foreground = new SolidColorBrush(colors.ThemeColor25);
            label.Text = "SrNo: " + GlobalState.InstallNote + " / " + PageNumber3;
            inner.Children.Add(label);
            box.Child = inner;
            outer.Children.Add(box);

            Page.Children.Add(outer);
        }
        /// <summary>
        /// Prints the active set's Name, bold and centred, in a single-row grid. It is positioned
        /// through ComputeScale and ToScaledPageX/ToScaledPageY.
        /// </summary>
        private void PrintNameHeader(double left, double right, double top, double bottom, double width, double height)
        {
            string personName = GlobalFunction.ActiveSet.Name;
            double posX = left; double rightMargin = right; double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = FontScaleX;
            // Uses the larger scale, as PrintBirthDetails does; the Viewbox later fits the text
            // into the box.
            if (FontScaleX < FontScaleY) scale = FontScaleY;
            ThemePalette fontSet;

            fontSet = new ThemePalette();
            string schemeName = FontSchemePrefix + "1";
            DataTable table = new DataTable();
            string[] query = { "select schval from fontmaster where Schname='"
                        , EscapeSql(schemeName), "' and schlang='", EscapeSql(GlobalState.TableLangName), "'" };
            // A matching font scheme row again switches and applies the global scheme before the
            // palette is built.
            table = DBModule.GetDataTable(string.Concat(query), "LeoMaster", true);
            if (table.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemePrefix + "1";
                GlobalState.ApplyFontScheme();
                fontSet = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fontSet = Fonts;
            }
            // Both shared sizes get the same value, for example TextSize25 of 12 at scale 1.5
            // gives 18. Only CellFontSize is used in this method.
            SmallFontSize2 = (int)(fontSet.TextSize25 * scale);
            CellFontSize = (int)(fontSet.TextSize25 * scale);
            double marginLeft = ToScaledPageX(posX);
            double marginTop = ToScaledPageY(top);
            ThemePalette colors = GlobalState.DefaultScheme;
            string colorKey = "Print-spl-color1";
            table = new DataTable();
            // Colour falls back to DefaultScheme when no stored set matches the key.
            table = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorKey + "'", "LeoMaster", true);
            if (table.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorKey);
            }
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox box = new Viewbox();
            container.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.Stretch = Stretch.Uniform;
            box.HorizontalAlignment = HorizontalAlignment.Left;
            box.VerticalAlignment = VerticalAlignment.Top;
            Grid rows = new Grid();

            rows.Width = width * WidthScale;
            rows.Height = height * HeightScale;
            rows.RowDefinitions.Add(new RowDefinition());
            rows.VerticalAlignment = VerticalAlignment.Top;
            TextBlock nameText = new TextBlock();
            nameText = new TextBlock();
            nameText.FontSize = CellFontSize;
            nameText.FontFamily = fontSet.TextFamily25;
            nameText.FontWeight = FontWeights.Bold;
            nameText.HorizontalAlignment = HorizontalAlignment.Center;
            nameText.Text = personName;
            // The name colour is ThemeColor03 from the looked-up colour set, whereas
            // PrintBirthDetails takes ThemeColor03 straight from DefaultScheme.
            nameText.Foreground = new SolidColorBrush(colors.ThemeColor03);
            nameText.TextAlignment = TextAlignment.Justify;
            nameText.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(nameText, 0);
            Grid.SetColumn(nameText, 0);
            rows.Children.Add(nameText);
            box.Child = rows;
            container.Children.Add(box);
            Page.Children.Add(container);
        }
        /// <summary>
        /// Same output as PrintNameHeader, but positioned through SetScale and ToPageX/ToPageY.
        /// </summary>
        private void PrintName(double left, double right, double top, double bottom, double width, double height)
        {
            string personName = GlobalFunction.ActiveSet.Name;
            double posX = left; double rightMargin = right; double bottomMargin = bottom;
            BaseOffset = 0;
            SetScale(width, height);
            double scale = FontScaleX;
            if (FontScaleX < FontScaleY) scale = FontScaleY;
            ThemePalette fontSet;

            fontSet = new ThemePalette();
            string schemeName = FontSchemePrefix + "1";
            DataTable table = new DataTable();
            string[] query = { "select schval from fontmaster where Schname='"
                        , EscapeSql(schemeName), "' and schlang='", EscapeSql(GlobalState.TableLangName), "'" };
            // As in the other methods, a matching font scheme row changes the global scheme before
            // the palette is built.
            table = DBModule.GetDataTable(string.Concat(query), "LeoMaster", true);
            if (table.Rows.Count > 0)
            {
                GlobalState.FontSchemeName = FontSchemePrefix + "1";
                GlobalState.ApplyFontScheme();
                fontSet = GlobalState.BuildControlFontScheme();
            }
            else
            {
                fontSet = Fonts;
            }
            SmallFontSize2 = (int)(fontSet.TextSize25 * scale);
            CellFontSize = (int)(fontSet.TextSize25 * scale);
            double marginLeft = ToPageX(posX);
            double marginTop = ToPageY(top);
            ThemePalette colors = GlobalState.DefaultScheme;
            string colorKey = "Print-spl-color1";
            table = new DataTable();
            // With no stored colour row, the name uses DefaultScheme's ThemeColor03.
            table = DBModule.GetDataTable("select schvalue from colormaster where schname like '" + colorKey + "'", "LeoMaster", true);
            if (table.Rows.Count > 0)
            {
                colors = GlobalState.LoadColorSettings(colorKey);
            }
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox box = new Viewbox();
            container.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.Stretch = Stretch.Uniform;
            box.HorizontalAlignment = HorizontalAlignment.Left;
            box.VerticalAlignment = VerticalAlignment.Top;
            Grid rows = new Grid();

            rows.Width = width * WidthScale;
            rows.Height = height * HeightScale;
            rows.RowDefinitions.Add(new RowDefinition());
            rows.VerticalAlignment = VerticalAlignment.Top;
            TextBlock nameText = new TextBlock();
            nameText = new TextBlock();
            nameText.FontSize = CellFontSize;
            nameText.FontFamily = fontSet.TextFamily25;
            nameText.FontWeight = FontWeights.Bold;
            nameText.HorizontalAlignment = HorizontalAlignment.Center;
            nameText.Text = personName;
            nameText.Foreground = new SolidColorBrush(colors.ThemeColor03);
            nameText.TextAlignment = TextAlignment.Justify;
            nameText.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(nameText, 0);
            Grid.SetColumn(nameText, 0);
            rows.Children.Add(nameText);
            box.Child = rows;
            container.Children.Add(box);
            Page.Children.Add(container);
        }
    }
}
