/*
 * Builds three printable tables on the page: a seven-by-seven planet friendship table, in one
 * variant that stretches to fill its area and one that keeps its proportions, and a table of
 * planet signs across twelve divisions. Each method computes the page scale and margins, sizes
 * fonts from the smaller scale factor into shared fields, fetches a byte matrix from varshPhal and
 * lays it out in a Grid. In that Grid, rows 0–1 hold a title and row 2 holds column headings. The
 * Grid is then ruled with AddVerticalRules, AddRowRules and AddRangeRowRules, wrapped in a Border,
 * placed in a Viewbox inside a margin Grid, and appended to Page.
 */
using System.Windows;
using System.Printing;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using System.Resources;

namespace Horoscope
{
    /// <summary>
    /// Логика взаимодействия для LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {

        /// <summary>
        /// Вывести на страницу таблицу дружбы планет (растянутую по странице)
        /// </summary>
        /// <param name="margin_left"></param> отступ слева
        /// <param name="margin_right"></param> отступ справа
        /// <param name="margin_up"></param> отступ от верхнего края страницы
        /// <param name="margin_bottom"></param> отступ снизу
        /// <param name="hoite_pix"></param> ширина страницы в пикселах
        /// <param name="width_pix"></param> высота страницы в пикселах
		private void AddFriendshipPanelFill(double margin_left, double margin_right, double margin_up, double margin_bottom,
            double hoite_pix, double width_pix)
        {
            // The right and bottom margins are used later in the Thickness exactly as given, while
            // the left and top margins are first passed through ToLeftMargin and ToTopMargin.
            double mp_l = margin_left, mp_r = margin_right, mp_b = margin_bottom;

            // BaseOffset is zeroed and the page scale set before anything else, because ScaleX,
            // ScaleY, WidthScale and HeightScale are read in the steps that follow.
            BaseOffset = 0; SetPageScale(hoite_pix, width_pix);
            // отступы на странице
            double vym_l = ToLeftMargin(mp_l);
            double vym_u = ToTopMargin(margin_up);

            // sp_m is the smaller of ScaleX and ScaleY, so text grows only as far as the tighter
            // axis allows; with ScaleX 1.25 and ScaleY 0.8, sp_m is 0.8.
            double sp_m = ScaleX; if (ScaleX > ScaleY) { sp_m = ScaleY; }
            // Each size is (base + Padding) * sp_m, truncated toward zero by the int cast; a sum
            // of 13 with sp_m 0.8 gives 10.4, stored as 10. These are class fields, so any later
            // drawing that reads them sees the sizes computed for this panel.
            SmallFontSize2 = (int)((BaseSize + Padding) * sp_m);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * sp_m);
            LabelFontSize = (int)((LabelBaseSize + Padding) * sp_m);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * sp_m);
            CellFontSize = (int)((ValueBaseSize + Padding) * sp_m);

            // строка заполнения документа
            string vtd = "";

            // Создать таблицу Дружбы
            Grid btr = new Grid();
            // The code uses hoite_pix as the width and width_pix as the height, each multiplied by
            // WidthScale or HeightScale; the outer grid and the Viewbox below get the same two
            // sizes.
            btr.Width = hoite_pix * WidthScale; btr.Height = width_pix * HeightScale;
            // There are eight fixed columns of 60 * ScaleX each: column 0 carries the row labels
            // and columns 1–7 the seven planets.
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(60d * ScaleX) });
            // заголовок таблицы
            int mm = -1;
            // vst is the outer single-cell grid that carries the page margins; the Viewbox placed
            // in its only cell scales the whole table.
            Grid vst = new Grid();
            vst.RowDefinitions.Add(new RowDefinition());
            vst.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vty = new Viewbox();
            vst.Margin = new Thickness(vym_l, vym_u, mp_r, mp_b);
            vst.Width = hoite_pix * WidthScale; vst.Height = width_pix * HeightScale;
            vst.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vty, 0); Grid.SetColumn(vty, 0);
            vty.Width = hoite_pix * WidthScale; vty.Height = width_pix * HeightScale;
            // Stretch.Fill lets the Viewbox scale width and height independently, so the table
            // fills the whole area even when that changes its shape.
            vty.HorizontalAlignment = HorizontalAlignment.Left; vty.Stretch = Stretch.Fill;
            btr.RowDefinitions.Add(new RowDefinition());
            mm++;
            btr.RowDefinitions.Add(new RowDefinition());
            mm++;
            TextBlock vrn = new TextBlock();
            vrn.FontSize = TitleFontSize2;
            vrn.FontFamily = Fonts.TextFamily06; vrn.FontWeight = ToFontWeight(Fonts.TextStyle06); vrn.FontStyle = ToFontStyle(Fonts.TextStyle06);
            vrn.HorizontalAlignment = HorizontalAlignment.Center; vrn.VerticalAlignment = VerticalAlignment.Center;
            vrn.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The title occupies rows 0 and 1 and spans all eight columns, centred in both
            // directions.
            Grid.SetRow(vrn, 0); Grid.SetRowSpan(vrn, 2); Grid.SetColumn(vrn, 0); Grid.SetColumnSpan(vrn, 8);
            // The title comes from the first part of the split PrnVHeadStr resource; the
            // twelve-division table takes the second part.
            vrn.Text = ChartData.SplitResourceText(Strings.GetString("PrnVHeadStr"), ref Strings)[0];
            btr.Children.Add(vrn);

            byte[][] luc = null;
            // The loops below read luc[0..6][0..6], so the matrix must have at least seven rows of
            // seven entries, each a value from 0 to 4 that indexes svt.
            varshPhal.CallVarshPhalFriendship(out luc);
            HeaderTexts = ChartData.SplitResourceText(Strings.GetString("lFriendshipTable"), ref Strings);

            // Row 2 receives the column headings, and mm becomes 2.
            btr.RowDefinitions.Add(new RowDefinition());
            mm++;
            TextBlock tvh;

            // вывести заглавия столбцов
            byte lyu = 0, mc = 0;
            // PlanetNames2 entries 1–7 go to columns 1–7; the cell in column 0 of this row stays
            // empty above the row labels.
            for (lyu = 1; lyu <= 7; lyu++)
            {
                tvh = new TextBlock();
                tvh.FontSize = HeaderFontSize;
                tvh.FontFamily = Fonts.TextFamily08; tvh.FontWeight = ToFontWeight(Fonts.TextStyle08); tvh.FontStyle = ToFontStyle(Fonts.TextStyle08);
                tvh.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tvh, mm); Grid.SetColumn(tvh, (int)lyu);
                tvh.HorizontalAlignment = HorizontalAlignment.Left; tvh.VerticalAlignment = VerticalAlignment.Center;
                tvh.Margin = new Thickness(CellMargin, 0d, 0d, 0d);
                tvh.Text = PlanetNames2[(int)lyu];
                btr.Children.Add(tvh);
            }

            // вывести заглавия строк
            for (lyu = 1; lyu <= 7; lyu++)
            {
                // Each pass adds one row, so the seven labels land in rows 3–9 and mm ends at 9.
                btr.RowDefinitions.Add(new RowDefinition());
                mm++;
                tvh = new TextBlock();
                tvh.FontSize = LabelFontSize;
                tvh.FontFamily = Fonts.TextFamily03; tvh.FontWeight = ToFontWeight(Fonts.TextStyle03); tvh.FontStyle = ToFontStyle(Fonts.TextStyle03);
                tvh.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tvh, mm); Grid.SetColumn(tvh, 0);
                tvh.HorizontalAlignment = HorizontalAlignment.Left;
                tvh.VerticalAlignment = VerticalAlignment.Center;
                tvh.Margin = new Thickness(CellMargin, 0d, 0d, 0d);
                tvh.Text = PlanetNames[(int)lyu];
                btr.Children.Add(tvh);
            }

            // вывести элементы таблицы дружбы
            // (7 по строкам) (7 по столбцам)
            string[] svt = { " ", ChartData.SplitResourceText(Strings.GetString("PrnFriendship"), ref Strings)[3],
			ChartData.SplitResourceText(Strings.GetString("PrnFriendship"), ref Strings)[2],
			ChartData.SplitResourceText(Strings.GetString("PrnFriendship"), ref Strings)[1],
			(Separator + Separator + Separator) };

            // mm goes back to 2 so the data loop revisits rows 3–9 in step with the labels; when
            // it finishes, mm is 9 again.
            mm = 2;
            // lyu picks the data row and mc the column; mc + 1 skips the label column.
            for (lyu = 0; lyu <= 6; lyu++)
            {
                mm++;
                for (mc = 0; mc <= 6; mc++)
                {
                    // Each byte selects a label from svt: 0 gives a blank, 1 gives part [3] of
                    // PrnFriendship, 2 gives part [2], 3 gives part [1], and 4 gives three
                    // Separator strings joined. Any other value throws IndexOutOfRangeException.
                    // For example, luc[0][2] == 3 puts part [1] in row 3, column 3.
                    vtd = svt[luc[(int)lyu][(int)mc]];
                    tvh = new TextBlock();
                    tvh.FontSize = LabelFontSize;
                    tvh.FontFamily = Fonts.TextFamily03; tvh.FontWeight = ToFontWeight(Fonts.TextStyle03); tvh.FontStyle = ToFontStyle(Fonts.TextStyle03);
                    tvh.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(tvh, mm); Grid.SetColumn(tvh, (int)mc + 1);
                    tvh.HorizontalAlignment = HorizontalAlignment.Left; tvh.VerticalAlignment = VerticalAlignment.Center;
                    tvh.Margin = new Thickness(CellMargin, 0d, 0d, 0d);
                    tvh.Text = vtd;
                    btr.Children.Add(tvh);
                }
            }

            // оформить границы таблицы
            Border brd = new Border();
            // When DrawBorders is false, the Border still wraps the table as a container but shows
            // no line and no rounding.
            if (DrawBorders)
            {
                brd.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                brd.CornerRadius = new CornerRadius(BorderRadius);
            }

            // col counts the seven data columns, and col + 1 adds the label column. The vertical
            // rules start at row 2 and receive mm + 1, which is 10 here.
            int col = 7;
            AddVerticalRules(ref btr, 2, mm + 1, col);

            //оформить линии внутри таблицы
            int[] mov = { 1, 2 };
            // mov passes rows 1 and 2 to AddRowRules, across col + 1 = 8 columns.
            AddRowRules(ref btr, mov, col + 1, 2);

            // оформить линии строк таблицы
            AddRangeRowRules(ref btr, 3, col + 1, mm);

            // вставить таблицу в рамку
            brd.Child = btr;
            // рамку вставить в viewbox
            vty.Child = brd;
            // The elements nest as vst, then Viewbox, then Border, then table grid; only vst is
            // added to Page.
            vst.Children.Add(vty);

            // вставить в страницу
            Page.Children.Add(vst);
        }

        /// <summary>
        /// Вывести на страницу таблицу дружбы планет (с сохранением пропорций)
        /// </summary>
        /// <param name="margin_left"></param> отступ слева
        /// <param name="margin_right"></param> отступ справа
        /// <param name="margin_up"></param> отступ от верхнего края страницы
        /// <param name="margin_bottom"></param> отступ снизу
        /// <param name="hoite_pix"></param> ширина страницы в пикселах
        /// <param name="width_pix"></param> высота страницы в пикселах
		private void AddFriendshipPanelUniform(double margin_left, double margin_right, double margin_up, double margin_bottom,
            double hoite_pix, double width_pix)
        {
            // Follows the same steps as the fill variant; the differences are narrower columns, a
            // Uniform Viewbox, different row-label names and a different cell font.
            double mp_l = margin_left, mp_r = margin_right, mp_b = margin_bottom;

            BaseOffset = 0; SetPageScale(hoite_pix, width_pix);
            // отступы на странице
            double vym_l = ToLeftMargin(mp_l);
            double vym_u = ToTopMargin(margin_up);

            // The smaller of the two scale factors again drives every font size, e.g. ScaleX 0.9
            // and ScaleY 1.1 give sp_m 0.9.
            double sp_m = ScaleX; if (ScaleX > ScaleY) { sp_m = ScaleY; }
            SmallFontSize2 = (int)((BaseSize + Padding) * sp_m);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * sp_m);
            LabelFontSize = (int)((LabelBaseSize + Padding) * sp_m);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * sp_m);

            // строка заполнения документа
            string vtd = "";

            // Создать таблицу Дружбы
            Grid btr = new Grid();
            // The grid is sized from hoite_pix as the width and width_pix as the height, each
            // scaled, just as the outer grid and Viewbox are.
            btr.Width = hoite_pix * WidthScale; btr.Height = width_pix * HeightScale;
            // Columns of 45 * ScaleX make the table's natural width 360 * ScaleX, against 480 *
            // ScaleX in the fill variant, before the Viewbox scales it.
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            // заголовок таблицы
            int mm = -1;
            Grid vst = new Grid();
            vst.RowDefinitions.Add(new RowDefinition());
            vst.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vty = new Viewbox();
            vst.Margin = new Thickness(vym_l, vym_u, mp_r, mp_b);
            vst.Width = hoite_pix * WidthScale; vst.Height = width_pix * HeightScale;
            vst.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vty, 0); Grid.SetColumn(vty, 0);
            vty.Width = hoite_pix * WidthScale; vty.Height = width_pix * HeightScale;
            // Stretch.Uniform scales both axes by one factor, so the table keeps its shape and may
            // leave blank space along one direction.
            vty.HorizontalAlignment = HorizontalAlignment.Left; vty.Stretch = Stretch.Uniform;
            btr.RowDefinitions.Add(new RowDefinition());
            mm++;
            btr.RowDefinitions.Add(new RowDefinition());
            mm++;
            TextBlock vrn = new TextBlock();
            vrn.FontSize = TitleFontSize2;
            vrn.FontFamily = Fonts.TextFamily06; vrn.FontWeight = ToFontWeight(Fonts.TextStyle06); vrn.FontStyle = ToFontStyle(Fonts.TextStyle06);
            vrn.HorizontalAlignment = HorizontalAlignment.Center; vrn.VerticalAlignment = VerticalAlignment.Center;
            vrn.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The title covers rows 0–1 and all eight columns.
            Grid.SetRow(vrn, 0); Grid.SetRowSpan(vrn, 2); Grid.SetColumn(vrn, 0); Grid.SetColumnSpan(vrn, 8);
            vrn.Text = ChartData.SplitResourceText(Strings.GetString("PrnVHeadStr"), ref Strings)[0];
            btr.Children.Add(vrn);

            byte[][] luc = null;
            // As in the fill variant, luc must have at least seven rows of seven entries, each an
            // index from 0 to 4 into svt.
            varshPhal.CallVarshPhalFriendship(out luc);
            HeaderTexts = ChartData.SplitResourceText(Strings.GetString("PrnFriendshipTableStr"), ref Strings);

            btr.RowDefinitions.Add(new RowDefinition());
            mm++;
            TextBlock tvh;

            // вывести заглавия столбцов
            byte lyu = 0, mc = 0;
            // Column headings come from PlanetNames2[1..7] and go to columns 1–7 of row 2.
            for (lyu = 1; lyu <= 7; lyu++)
            {
                tvh = new TextBlock();
                tvh.FontSize = HeaderFontSize;
                tvh.FontFamily = Fonts.TextFamily08; tvh.FontWeight = ToFontWeight(Fonts.TextStyle08); tvh.FontStyle = ToFontStyle(Fonts.TextStyle08);
                tvh.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tvh, mm); Grid.SetColumn(tvh, (int)lyu);
                tvh.HorizontalAlignment = HorizontalAlignment.Left; tvh.VerticalAlignment = VerticalAlignment.Center;
                tvh.Margin = new Thickness(CellMargin, 0d, 0d, 0d);
                tvh.Text = PlanetNames2[(int)lyu];
                btr.Children.Add(tvh);
            }

            // вывести заглавия строк
            for (lyu = 1; lyu <= 7; lyu++)
            {
                // The rows added here are 3–9; mm ends at 9.
                btr.RowDefinitions.Add(new RowDefinition());
                mm++;
                tvh = new TextBlock();
                tvh.FontSize = LabelFontSize;
                tvh.FontFamily = Fonts.TextFamily03; tvh.FontWeight = ToFontWeight(Fonts.TextStyle03); tvh.FontStyle = ToFontStyle(Fonts.TextStyle03);
                tvh.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tvh, mm); Grid.SetColumn(tvh, 0);
                tvh.HorizontalAlignment = HorizontalAlignment.Left;
                tvh.VerticalAlignment = VerticalAlignment.Center;
                tvh.Margin = new Thickness(CellMargin, 0d, 0d, 0d);
                // Row labels here come from PlanetNames2, the same array the column headings use.
                tvh.Text = PlanetNames2[(int)lyu];
                btr.Children.Add(tvh);
            }

            // вывести элементы таблицы дружбы
            // (7 по строкам) (7 по столбцам)
            string[] svt = { " ", ChartData.SplitResourceText(Strings.GetString("PrnFriendship"), ref Strings)[3],
			ChartData.SplitResourceText(Strings.GetString("PrnFriendship"), ref Strings)[2],
			ChartData.SplitResourceText(Strings.GetString("PrnFriendship"), ref Strings)[1],
			(Separator + Separator + Separator) };

            // The reset to 2 lines the data rows up with the labels at rows 3–9.
            mm = 2;
            for (lyu = 0; lyu <= 6; lyu++)
            {
                mm++;
                for (mc = 0; mc <= 6; mc++)
                {
                    // The same byte-to-label mapping applies: 0 gives a blank, 1–3 give
                    // PrnFriendship parts [3], [2], [1], and 4 gives the triple separator.
                    vtd = svt[luc[(int)lyu][(int)mc]];
                    tvh = new TextBlock();
                    // Cells use SmallFontSize2 and font set 05, where the fill variant uses
                    // LabelFontSize and set 03.
                    tvh.FontSize = SmallFontSize2;
                    tvh.FontFamily = Fonts.TextFamily05; tvh.FontWeight = ToFontWeight(Fonts.TextStyle05); tvh.FontStyle = ToFontStyle(Fonts.TextStyle05);
                    tvh.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(tvh, mm); Grid.SetColumn(tvh, (int)mc + 1);
                    tvh.HorizontalAlignment = HorizontalAlignment.Left; tvh.VerticalAlignment = VerticalAlignment.Center;
                    tvh.Margin = new Thickness(CellMargin, 0d, 0d, 0d);
                    tvh.Text = vtd;
                    btr.Children.Add(tvh);
                }
            }

            // оформить границы таблицы
            Border brd = new Border();
            // The border line and the corner radius appear only when DrawBorders is set; otherwise
            // the Border is a plain container.
            if (DrawBorders)
            {
                brd.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                brd.CornerRadius = new CornerRadius(BorderRadius);
            }

            int col = 7;
            // mm is 9 after the data loop, so the vertical rules receive 2 and 10.
            AddVerticalRules(ref btr, 2, mm + 1, col);

            //оформить линии внутри таблицы
            int[] mov = { 1, 2 };
            // Rows 1 and 2 are ruled across all eight columns.
            AddRowRules(ref btr, mov, col + 1, 2);

            // оформить линии строк таблицы
            AddRangeRowRules(ref btr, 3, col + 1, mm);

            // вставить таблицу в рамку
            brd.Child = btr;
            // рамку вставить в viewbox
            vty.Child = brd;
            // The table goes into the Border, the Border into the Viewbox, and the Viewbox into
            // the margin grid, which is then added to Page.
            vst.Children.Add(vty);

            // вставить в страницу
            Page.Children.Add(vst);
        }

        /// <summary>
        /// Вывести на страницу таблицу положения планет в двенадцати варгах
        /// </summary>
        /// <param name="margin_left"></param> отступ слева
        /// <param name="margin_right"></param> отступ справа
        /// <param name="margin_up"></param> отступ от верхнего края страницы
        /// <param name="margin_bottom"></param> отступ снизу
        /// <param name="hoite_pix"></param> ширина страницы в пикселах
        /// <param name="width_pix"></param> высота страницы в пикселах
		private void AddDwadasvargaPanel(double margin_left, double margin_right, double margin_up, double margin_bottom,
            double hoite_pix, double width_pix)
        {
            // Builds a grid of twelve label rows by eight planet columns, each cell showing a sign
            // name taken from the matrix that varshPhal returns.
            double mp_l = margin_left, mp_r = margin_right, mp_b = margin_bottom;

            BaseOffset = 0; SetPageScale(hoite_pix, width_pix);
            // отступы на странице
            double vym_l = ToLeftMargin(mp_l);
            double vym_u = ToTopMargin(margin_up);

            // The font scale is the smaller of ScaleX and ScaleY, truncated per size exactly as in
            // the friendship tables.
            double sp_m = ScaleX; if (ScaleX > ScaleY) { sp_m = ScaleY; }
            SmallFontSize2 = (int)((BaseSize + Padding) * sp_m);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * sp_m);
            LabelFontSize = (int)((LabelBaseSize + Padding) * sp_m);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * sp_m);
            CellFontSize = (int)((ValueBaseSize + Padding) * sp_m);

            // строка заполнения документа
            string vtd = "";

            // Создать таблицу двенадцати варг
            Grid btr = new Grid();
            // The width comes from hoite_pix and the height from width_pix, each multiplied by its
            // scale factor.
            btr.Width = hoite_pix * WidthScale; btr.Height = width_pix * HeightScale;
            // Column 0, twice as wide as the rest at 90 * ScaleX, holds the twelve row labels;
            // columns 1–8 at 45 * ScaleX hold the planets.
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            btr.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(45d * ScaleX) });
            // заголовок таблицы
            int mm = -1;
            Grid vst = new Grid();
            vst.RowDefinitions.Add(new RowDefinition());
            vst.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vty = new Viewbox();
            vst.Margin = new Thickness(vym_l, vym_u, mp_r, mp_b);
            vst.Width = hoite_pix * WidthScale; vst.Height = width_pix * HeightScale;
            vst.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vty, 0); Grid.SetColumn(vty, 0);
            vty.Width = hoite_pix * WidthScale; vty.Height = width_pix * HeightScale;
            // Stretch.Fill stretches the table to the full Viewbox area on each axis separately.
            vty.HorizontalAlignment = HorizontalAlignment.Left; vty.Stretch = Stretch.Fill;
            btr.RowDefinitions.Add(new RowDefinition());
            mm++;
            btr.RowDefinitions.Add(new RowDefinition());
            mm++;
            TextBlock vrn = new TextBlock();
            vrn.FontSize = TitleFontSize2;
            vrn.FontFamily = Fonts.TextFamily06; vrn.FontWeight = ToFontWeight(Fonts.TextStyle06); vrn.FontStyle = ToFontStyle(Fonts.TextStyle06);
            vrn.HorizontalAlignment = HorizontalAlignment.Center; vrn.VerticalAlignment = VerticalAlignment.Center;
            vrn.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The title spans nine columns here, covering the label column and all eight planet
            // columns.
            Grid.SetRow(vrn, 0); Grid.SetRowSpan(vrn, 2); Grid.SetColumn(vrn, 0); Grid.SetColumnSpan(vrn, 9);
            // The second part of PrnVHeadStr is this table's title.
            vrn.Text = ChartData.SplitResourceText(Strings.GetString("PrnVHeadStr"), ref Strings)[1];
            btr.Children.Add(vrn);

            // luc must supply twelve rows of at least eight entries, and each entry must be a
            // valid index into SignNames.
            byte[][] luc = null;
            // положение планет в двенадцати варгах
            varshPhal.CallVarshPhalDwadasvarga(out luc);
            // HeaderTexts needs at least twelve parts, because entries 0–11 become the row labels
            // below.
            HeaderTexts = ChartData.SplitResourceText(Strings.GetString("PrnDwadasvargaStr"), ref Strings);

            btr.RowDefinitions.Add(new RowDefinition());
            mm++;
            TextBlock tvh;

            // вывести заглавия столбцов
            byte lyu = 0, mc = 0;
            // Headings start at PlanetNames2[0]: eight names, 0–7, fill columns 1–8 of row 2.
            for (lyu = 0; lyu <= 7; lyu++)
            {
                tvh = new TextBlock();
                tvh.FontSize = HeaderFontSize;
                tvh.FontFamily = Fonts.TextFamily08; tvh.FontWeight = ToFontWeight(Fonts.TextStyle08); tvh.FontStyle = ToFontStyle(Fonts.TextStyle08);
                // Bold replaces the weight just taken from TextStyle08, so the headings print bold
                // whatever that style holds.
                tvh.FontWeight = FontWeights.Bold;
                tvh.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tvh, mm); Grid.SetColumn(tvh, (int)lyu + 1);
                tvh.HorizontalAlignment = HorizontalAlignment.Left; tvh.VerticalAlignment = VerticalAlignment.Center;
                tvh.Margin = new Thickness(CellMargin, 0d, 0d, 0d);
                tvh.Text = PlanetNames2[(int)lyu];
                btr.Children.Add(tvh);
            }

            // вывести заглавия строк
            for (lyu = 0; lyu < 12; lyu++)
            {
                // Twelve passes add rows 3–14, so mm ends at 14.
                btr.RowDefinitions.Add(new RowDefinition());
                mm++;
                vtd = HeaderTexts[(int)lyu];
                tvh = new TextBlock();
                tvh.FontSize = LabelFontSize;
                tvh.FontFamily = Fonts.TextFamily03; tvh.FontWeight = ToFontWeight(Fonts.TextStyle03); tvh.FontStyle = ToFontStyle(Fonts.TextStyle03);
                tvh.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tvh, mm); Grid.SetColumn(tvh, 0);
                tvh.HorizontalAlignment = HorizontalAlignment.Left;
                tvh.VerticalAlignment = VerticalAlignment.Center;
                tvh.Margin = new Thickness(CellMargin, 0d, 0d, 0d);
                tvh.Text = vtd;
                btr.Children.Add(tvh);
            }

            // вывести знаки планет в двенадцати варгах
            mm = 2;
            // mm was set back to 2 just above, so the twelve data rows fill rows 3–14 beside their
            // labels.
            for (lyu = 0; lyu < 12; lyu++)
            {
                mm++;
                for (mc = 0; mc <= 7; mc++)
                {
                    tvh = new TextBlock();
                    tvh.FontSize = SmallFontSize2;
                    tvh.FontFamily = Fonts.TextFamily05; tvh.FontWeight = ToFontWeight(Fonts.TextStyle05); tvh.FontStyle = ToFontStyle(Fonts.TextStyle05);
                    tvh.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(tvh, mm); Grid.SetColumn(tvh, (int)mc + 1);
                    tvh.HorizontalAlignment = HorizontalAlignment.Left; tvh.VerticalAlignment = VerticalAlignment.Center;
                    tvh.Margin = new Thickness(CellMargin, 0d, 0d, 0d);
                    // The byte is used directly as a SignNames index; for example, luc[4][0] == 5
                    // shows SignNames[5] in row 7, column 1.
                    tvh.Text = SignNames[luc[(int)lyu][(int)mc]];
                    btr.Children.Add(tvh);
                }
            }

            // оформить границы таблицы
            Border brd = new Border();
            // Without DrawBorders, the Border adds no visible frame.
            if (DrawBorders)
            {
                brd.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                brd.CornerRadius = new CornerRadius(BorderRadius);
            }

            // col counts the eight planet columns, and col + 1 = 9 includes the label column. The
            // vertical rules get 2 and mm + 1 = 15.
            int col = 8;
            AddVerticalRules(ref btr, 2, mm + 1, col);

            //оформить линии внутри таблицы
            int[] mov = { 1, 2 };
            // Rows 1 and 2 are ruled across the nine columns.
            AddRowRules(ref btr, mov, col + 1, 2);

            // оформить линии строк таблицы
            AddRangeRowRules(ref btr, 3, col + 1, mm);

            // вставить таблицу в рамку
            brd.Child = btr;
            // рамку вставить в viewbox
            vty.Child = brd;
            // The margin grid holding the Viewbox, the Border and the table is the one element
            // added to Page.
            vst.Children.Add(vty);

            // вставить в страницу
            Page.Children.Add(vst);
        }
    }
}
