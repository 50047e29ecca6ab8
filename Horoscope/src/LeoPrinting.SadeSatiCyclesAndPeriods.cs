/*
 * Builds the printed Sade Sati tables on the report page as WPF grids of TextBlocks.
 * BuildCyclesGrid and BuildPeriodGrid follow the same path. Each computes the scale from the page
 * size, maps the left and top margins, and derives clamped font sizes. It then fills a table Grid
 * from localized resource segments and from data returned by DallaRa.Remedies, optionally adds
 * rules and a rounded Border, and puts the table in a Viewbox inside a host grid appended to Page.
 * The font size fields, Latitudes, HeaderTexts and BaseOffset are shared class state that each
 * build overwrites. PrintSadeSatiPeriod only adds a stretched title taken from segment 0 of the
 * period resource, whose later segments BuildPeriodGrid uses.
 */
namespace Horoscope
{
    using System;
    using System.Data;
    using System.Resources;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;

    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {

        private void BuildCyclesGrid(double OLeft, double RRight, double TTop, double BBottom, double width, double height)
        {
            // When BCFlag is set, the method returns before touching any shared font field or
            // Page, so nothing is drawn and earlier font sizes stay as they were.
            if (DallaRa.GlobalFunction.ActiveSet.BCFlag)
            {
                return;
            }
            // Copies the margins so that only the left and top pass through ScaleHorizontal and ScaleVertical; the
            // right and bottom are used as given.
            double local = OLeft;
            double neel = RRight;
            double @as = BBottom;
            // BaseOffset is a shared field, and it is reset here so a value left by an earlier
            // page build does not carry into this table's scaling.
            BaseOffset = 0;
            // ComputeScale has to run before ScaleHorizontal and ScaleVertical, since those two map values using state it sets
            // from the page size.
            ComputeScale(width, height);
            double su = ScaleHorizontal(local);
            double moon = ScaleVertical(TTop);
            // The smaller of ScaleX and ScaleY scales every font, so text does not overflow on the
            // tighter axis. For example, ScaleX 1.2 and ScaleY 0.9 gives a factor of 0.9.
            double mars = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                mars = this.ScaleY;
            }
            // kk is the table itself; it is built completely before being wrapped in the optional
            // Border and the Viewbox.
            Grid kk = new System.Windows.Controls.Grid();
            // tSadesati segments 0–2 are the three cycle titles and segments 3–5 are the results
            // header texts. Latitudes segment 3 is the results title, and HeaderTexts supplies the
            // row labels chosen by TypeOfSadesati.
            string[] rempheading = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tSadesati"), ref LanguageResources);
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("SadeSatiOptNm"), ref LanguageResources);
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSadesati"), ref LanguageResources);
            // Each size is (base + Padding) times mars, truncated to int. For example, a base plus
            // Padding of 12 with mars 0.75 gives (int)9.0 = 9, which the check below raises to 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * mars);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * mars);
            LabelFontSize = (int)((LabelBaseSize + Padding) * mars);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * mars);
            CellFontSize = (int)((ValueBaseSize + Padding) * mars);
            // Only SmallFontSize2 is tested. When it falls outside 10–26, the small, title and
            // cell sizes are pinned to fixed values, while HeaderFontSize and LabelFontSize keep
            // their computed values.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 10;
                TitleFontSize2 = 12;
                // ChartType 0 and 11 get cell text equal to the small bound (10 or 26); every
                // other chart type gets cell text two points smaller (8 or 24).
                if (ChartType != 0 && ChartType != 11)
                {
                    CellFontSize = 8;
                }
                else
                {
                    CellFontSize = 10;
                }
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize2 = 30;
                if (ChartType != 0 && ChartType != 11)
                {
                    CellFontSize = 24;
                }
                else
                {
                    CellFontSize = 26;
                }
            }
            // The table and its host grid use the same WidthScale and HeightScale factors, so the
            // Viewbox fits the table into a box of the same size.
            kk.Width = width * WidthScale;
            kk.Height = height * HeightScale;
            // Four equal columns of 160 * ScaleX give a natural table width of 640 * ScaleX before
            // the Viewbox rescales it.
            ColumnDefinition temp = new System.Windows.Controls.ColumnDefinition();
            temp.Width = new System.Windows.GridLength(160 * ScaleX);
            kk.ColumnDefinitions.Add(temp);
            temp = new System.Windows.Controls.ColumnDefinition();
            temp.Width = new System.Windows.GridLength(160 * ScaleX);
            kk.ColumnDefinitions.Add(temp);
            temp = new System.Windows.Controls.ColumnDefinition();
            temp.Width = new System.Windows.GridLength(160 * ScaleX);
            kk.ColumnDefinitions.Add(temp);
            temp = new System.Windows.Controls.ColumnDefinition();
            temp.Width = new System.Windows.GridLength(160 * ScaleX);
            kk.ColumnDefinitions.Add(temp);
            TextBlock book;
            // index always holds the number of the last row added, so starting at -1 makes the
            // first added row number 0.
            int index = -1;
            Grid grid1 = new System.Windows.Controls.Grid();
            grid1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grid1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // Stretch.Fill lets the Viewbox scale the table independently on each axis to fill the
            // host grid, so the table's aspect ratio is not kept.
            Viewbox view = new System.Windows.Controls.Viewbox();
            view.Stretch = System.Windows.Media.Stretch.Fill;
            // The margin takes the scaled left and top values but the right and bottom values
            // exactly as passed in.
            grid1.Margin = new System.Windows.Thickness(su, moon, neel, @as);
            grid1.Width = width * WidthScale;
            grid1.Height = height * HeightScale;
            grid1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(view, 0);
            System.Windows.Controls.Grid.SetColumn(view, 0);
            DallaRa.Remedies m = new DallaRa.Remedies();
            // Rows 1 through 5 of the returned table are read by both loops below. Column names
            // are built from the cycle prefix "I", "II" or "III" plus a suffix such as
            // CycleFromDate.
            DataTable d = m.CallFillSadeSati();
            string row = "";
            string typeCycle = "";
            string date1 = "";
            string date2 = "";
            // Each pass of a selects the column prefix for one cycle block; the a-th tSadesati
            // segment becomes that block's title.
            for (int a = 0; a <= 2; a++)
            {
                if (a == 0)
                {
                    row = "I";
                }
                else if (a == 1)
                {
                    row = "II";
                }
                else
                {
                    row = "III";
                }
                // Two rows are added before the title, and the title is placed at index - 1 with
                // RowSpan 2. This makes it occupy both new rows and all four columns, centred.
                kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                book = new System.Windows.Controls.TextBlock();
                book.FontSize = TitleFontSize2;
                book.FontFamily = Fonts.TextFamily06;
                book.FontWeight = GetFontWeight(Fonts.TextStyle06);
                book.FontStyle = GetFontStyle(Fonts.TextStyle06);
                System.Windows.Controls.Grid.SetRow(book, index - 1);
                System.Windows.Controls.Grid.SetColumn(book, 0);
                System.Windows.Controls.Grid.SetColumnSpan(book, 4);
                System.Windows.Controls.Grid.SetRowSpan(book, 2);
                book.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                book.Text = rempheading[a];
                kk.Children.Add(book);
                // Each cycle block has five data rows, one per data table row 1 to 5. Each has a
                // label in column 0 and date spans in columns 1 to 3.
                for (int a2 = 1; a2 <= 5; a2++)
                {
                    kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    index++;
                    book = new System.Windows.Controls.TextBlock();
                    book.FontSize = LabelFontSize;
                    book.FontFamily = Fonts.TextFamily03;
                    book.FontWeight = GetFontWeight(Fonts.TextStyle03);
                    book.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    System.Windows.Controls.Grid.SetRow(book, index);
                    System.Windows.Controls.Grid.SetColumn(book, 0);
                    book.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    // TypeOfSadesati is 1-based, so a stored value of 1 selects HeaderTexts[0]; a
                    // value of 0 would give index -1.
                    book.Text = HeaderTexts[Convert.ToInt32(d.Rows[a2]["TypeOfSadesati"]) - 1];
                    kk.Children.Add(book);
                    // The text "0" in CycleToDate1 or CycleToDate2 marks where the dates stop. If
                    // ToDate1 is "0", the whole span FromDate–ToDate goes in column 1 and the
                    // others show dashes. If only ToDate2 is "0", the span is split into two
                    // pieces at ToDate1/FromDate1. Otherwise it is split into three pieces, and
                    // the last piece, FromDate2–ToDate, goes in column 3.
                    if (d.Rows[a2][row + "CycleToDate1"].ToString() == "0")
                    {
                        date1 = d.Rows[a2][row + "CycleFromDate"].ToString() + "-" + d.Rows[a2][row + "CycleToDate"].ToString();
                        date2 = "--------------------------";
                        typeCycle = "--------------------------";
                    }
                    else if (d.Rows[a2][row + "CycleToDate2"].ToString() == "0")
                    {
                        date1 = d.Rows[a2][row + "CycleFromDate"].ToString() + "-" + d.Rows[a2][row + "CycleToDate1"].ToString();
                        date2 = d.Rows[a2][row + "CycleFromDate1"].ToString() + "-" + d.Rows[a2][row + "CycleToDate"].ToString();
                        typeCycle = "--------------------------";
                    }
                    else
                    {
                        date1 = d.Rows[a2][row + "CycleFromDate"].ToString() + "-" + d.Rows[a2][row + "CycleToDate1"].ToString();
                        date2 = d.Rows[a2][row + "CycleFromDate1"].ToString() + "-" + d.Rows[a2][row + "CycleToDate2"].ToString();
                        typeCycle = d.Rows[a2][row + "CycleFromDate2"].ToString() + "-" + d.Rows[a2][row + "CycleToDate"].ToString();
                    }
                    // The three date cells share the same cell font, style and colour and differ
                    // only in column and text: date1 goes in column 1, date2 in column 2 and
                    // typeCycle in column 3.
                    book = new System.Windows.Controls.TextBlock();
                    book.FontSize = CellFontSize;
                    book.FontFamily = Fonts.TextFamily25;
                    book.FontWeight = GetFontWeight(Fonts.TextStyle25);
                    book.FontStyle = GetFontStyle(Fonts.TextStyle25);
                    System.Windows.Controls.Grid.SetRow(book, index);
                    System.Windows.Controls.Grid.SetColumn(book, 1);
                    book.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    book.Text = date1;
                    kk.Children.Add(book);
                    book = new System.Windows.Controls.TextBlock();
                    book.FontSize = CellFontSize;
                    book.FontFamily = Fonts.TextFamily25;
                    book.FontWeight = GetFontWeight(Fonts.TextStyle25);
                    book.FontStyle = GetFontStyle(Fonts.TextStyle25);
                    System.Windows.Controls.Grid.SetRow(book, index);
                    System.Windows.Controls.Grid.SetColumn(book, 2);
                    book.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    book.Text = date2;
                    kk.Children.Add(book);
                    book = new System.Windows.Controls.TextBlock();
                    book.FontSize = CellFontSize;
                    book.FontFamily = Fonts.TextFamily25;
                    book.FontWeight = GetFontWeight(Fonts.TextStyle25);
                    book.FontStyle = GetFontStyle(Fonts.TextStyle25);
                    System.Windows.Controls.Grid.SetRow(book, index);
                    System.Windows.Controls.Grid.SetColumn(book, 3);
                    book.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    book.Text = typeCycle;
                    kk.Children.Add(book);
                }
            }
            // After the three cycle blocks index is 20, so these two rows are 21 and 22 and hold
            // the results title spanning all columns.
            kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            index++;
            kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            index++;
            book = new System.Windows.Controls.TextBlock();
            book.FontSize = TitleFontSize2;
            book.FontFamily = Fonts.TextFamily06;
            book.FontWeight = GetFontWeight(Fonts.TextStyle06);
            book.FontStyle = GetFontStyle(Fonts.TextStyle06);
            System.Windows.Controls.Grid.SetRow(book, index - 1);
            System.Windows.Controls.Grid.SetColumn(book, 0);
            System.Windows.Controls.Grid.SetColumnSpan(book, 4);
            System.Windows.Controls.Grid.SetRowSpan(book, 2);
            book.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            book.Text = Latitudes[3];
            kk.Children.Add(book);
            // Row 23 is the results header. Its first text is indented 30 in column 0. The second
            // spans columns 1–2 centred, and the third spans columns 2–3 right-aligned, so the
            // second and third share column 2 but sit apart through alignment.
            kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            index++;
            book = new System.Windows.Controls.TextBlock();
            book.FontSize = HeaderFontSize;
            book.FontFamily = Fonts.TextFamily08;
            book.FontWeight = GetFontWeight(Fonts.TextStyle08);
            book.FontStyle = GetFontStyle(Fonts.TextStyle08);
            System.Windows.Controls.Grid.SetRow(book, index);
            System.Windows.Controls.Grid.SetColumn(book, 0);
            book.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            book.Margin = new System.Windows.Thickness(30, 0, 0, 0);
            book.Text = rempheading[3];
            kk.Children.Add(book);
            book = new System.Windows.Controls.TextBlock();
            book.FontSize = HeaderFontSize;
            book.FontFamily = Fonts.TextFamily08;
            book.FontWeight = GetFontWeight(Fonts.TextStyle08);
            book.FontStyle = GetFontStyle(Fonts.TextStyle08);
            System.Windows.Controls.Grid.SetRow(book, index);
            System.Windows.Controls.Grid.SetColumn(book, 1);
            System.Windows.Controls.Grid.SetColumnSpan(book, 2);
            book.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            book.Text = rempheading[4];
            kk.Children.Add(book);
            book = new System.Windows.Controls.TextBlock();
            book.FontSize = HeaderFontSize;
            book.FontFamily = Fonts.TextFamily08;
            book.FontWeight = GetFontWeight(Fonts.TextStyle08);
            book.FontStyle = GetFontStyle(Fonts.TextStyle08);
            System.Windows.Controls.Grid.SetRow(book, index);
            System.Windows.Controls.Grid.SetColumn(book, 2);
            System.Windows.Controls.Grid.SetColumnSpan(book, 2);
            book.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            // The extra right margin of BorderPadRight + 30 mirrors the 30-unit left indent of column 0.
            book.Margin = new System.Windows.Thickness(0, 0, BorderPadRight + 30, 0);
            book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            book.Text = rempheading[5];
            kk.Children.Add(book);
            // Rows 24 to 28 hold one result line for each of the same data table rows 1 to 5 used
            // by the cycle blocks. The layout matches the header: label over columns 0–1, result
            // centred over 1–2, area right-aligned over 2–3.
            for (int a3 = 1; a3 <= 5; a3++)
            {
                kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                book = new System.Windows.Controls.TextBlock();
                book.FontSize = LabelFontSize;
                book.FontFamily = Fonts.TextFamily03;
                book.FontWeight = GetFontWeight(Fonts.TextStyle03);
                book.FontStyle = GetFontStyle(Fonts.TextStyle03);
                System.Windows.Controls.Grid.SetRow(book, index);
                System.Windows.Controls.Grid.SetColumn(book, 0);
                System.Windows.Controls.Grid.SetColumnSpan(book, 2);
                book.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                book.Text = HeaderTexts[Convert.ToInt32(d.Rows[a3]["TypeOfSadesati"]) - 1];
                book.Margin = new System.Windows.Thickness(30, 0, 0, 0);
                kk.Children.Add(book);
                book = new System.Windows.Controls.TextBlock();
                book.FontSize = SmallFontSize2;
                book.FontFamily = Fonts.TextFamily05;
                book.FontWeight = GetFontWeight(Fonts.TextStyle05);
                book.FontStyle = GetFontStyle(Fonts.TextStyle05);
                System.Windows.Controls.Grid.SetRow(book, index);
                System.Windows.Controls.Grid.SetColumn(book, 1);
                System.Windows.Controls.Grid.SetColumnSpan(book, 2);
                book.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Result and Area are 1-based indexes into SadesatiResultNames and SadesatiAreaNames, the same as
                // TypeOfSadesati.
                book.Text = SadesatiResultNames[Convert.ToInt32(d.Rows[a3]["Result"]) - 1];
                kk.Children.Add(book);
                book = new System.Windows.Controls.TextBlock();
                book.FontSize = SmallFontSize2;
                book.FontFamily = Fonts.TextFamily05;
                book.FontWeight = GetFontWeight(Fonts.TextStyle05);
                book.FontStyle = GetFontStyle(Fonts.TextStyle05);
                System.Windows.Controls.Grid.SetRow(book, index);
                System.Windows.Controls.Grid.SetColumn(book, 2);
                System.Windows.Controls.Grid.SetColumnSpan(book, 2);
                book.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                // The same right margin as the area header keeps the area values in line beneath
                // it.
                book.Margin = new System.Windows.Thickness(0, 0, BorderPadRight + 30, 0);
                book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                book.Text = SadesatiAreaNames[Convert.ToInt32(d.Rows[a3]["Area"]) - 1];
                kk.Children.Add(book);
            }
            // The row numbers passed below match the layout traced for this method. In {1, 6, 8,
            // 13, 15, 20, 22, 23}, the numbers are the last title row and last data row of each
            // cycle block, then the results title end and header row. 2–6, 9–13 and 16–20 are the
            // cycle data rows, 23 is the header row, and 24 to index (28) are the result rows.
            if (BordersEnabled)
            {
                Border border = new System.Windows.Controls.Border();
                border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                int radius1 = 3;
                // The same radius1 + 1 value of 4 goes into every row-rule call here, matching the
                // four columns of this table.
                AddRowRules(ref kk, new int[] { 1, 6, 8, 13, 15, 20, 22, 23 }, (radius1 + 1), 8);
                AddRangeRowRules(ref kk, 2, (radius1 + 1), 6);
                int tCol = 2;
                int[] cells1 = new int[3];
                cells1[1] = 1;
                cells1[2] = 2;
                AddVerticalRulesAt(ref kk, tCol, cells1, 5);
                AddRangeRowRules(ref kk, 9, (radius1 + 1), 13);
                int tCol1 = 9;
                int[] cells2 = new int[3];
                cells2[1] = 1;
                cells2[2] = 2;
                AddVerticalRulesAt(ref kk, tCol1, cells2, 5);
                AddRangeRowRules(ref kk, 16, (radius1 + 1), 20);
                int tCol2 = 16;
                int[] cells3 = new int[3];
                cells3[1] = 1;
                cells3[2] = 2;
                AddVerticalRulesAt(ref kk, tCol2, cells3, 5);
                // Row 23 is the results header, and the two calls give it rules at columns 1 and
                // 2, where its header texts meet.
                AddCenterVerticalRule(ref kk, 23, 1, 6);
                AddCenterVerticalRule(ref kk, 23, 2, 6);
                AddRangeRowRules(ref kk, 24, (radius1 + 1), index);
                // With borders on, the grid is wrapped in a rounded Border of radius BorderRadius.
                // Otherwise the grid goes straight into the Viewbox.
                border.Child = kk;
                view.Child = border;
            }
            else
            {
                view.Child = kk;
            }
            // The Viewbox is the host grid's only child; the host grid carries the margins and the
            // scaled size and is then added to Page.
            grid1.Children.Add(view);
            Page.Children.Add(grid1);
        }

        /// <summary>
        /// Adds only the section title: segment 0 of PrnSadesatiPeriod, stretched over the given
        /// box. BuildPeriodGrid reads segments 1 onward of the same resource for its labels.
        /// </summary>
        private void PrintSadeSatiPeriod(double OLeft, double RRight, double TTop, double BBottom, double width, double height)
        {
            string heading = LanguageResources.GetString("PrnSadesatiPeriod");
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(heading, ref LanguageResources)[0], OLeft, RRight, TTop, BBottom, width, height);
        }

        /// <summary>
        /// Lays out a two-column table of five phases. Each phase has a heading row followed by
        /// three label/value rows, and a spacer row follows each of the first four phases. Tracing
        /// index from -1: phase 0 uses rows 0–3 with spacer 4, phase 1 uses rows 5–8 with spacer 9,
        /// phase 2 uses 10–13 with spacer 14, and phase 3 uses 15–18 with spacer 19. Phase 4 uses
        /// 20–23, so there are 24 rows and index ends at 23. Unlike BuildCyclesGrid, this method
        /// has no BCFlag check.
        /// </summary>
        private void BuildPeriodGrid(double OLeft, double RRight, double TTop, double BBottom, double width, double height)
        {
            double local = OLeft;
            double neel = RRight;
            double @as = BBottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double su = ScaleHorizontal(local);
            double moon = ScaleVertical(TTop);
            // The smaller of ScaleX and ScaleY scales the fonts, as in BuildCyclesGrid.
            double mars = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                mars = this.ScaleY;
            }
            Grid kk = new System.Windows.Controls.Grid();
            // y is tSadesati segment 4, the same text the cycle table uses as its centred results
            // header; here it labels each phase's result and area row.
            string y = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tSadesati"), ref LanguageResources)[4];
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("SadeSatiOptNm"), ref LanguageResources);
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSadesati"), ref LanguageResources);
            // rempcv holds the PrnSadesatiPeriod segments. Segment 1 is the first value-row label
            // and segment 2 the date-row label, and segments 3 to 7 are the five per-phase values
            // shown beside segment 1.
            string[] rempcv = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSadesatiPeriod"), ref LanguageResources);
            SmallFontSize2 = (int)((BaseSize + Padding) * mars);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * mars);
            LabelFontSize = (int)((LabelBaseSize + Padding) * mars);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * mars);
            CellFontSize = (int)((ValueBaseSize + Padding) * mars);
            // Besides the sizes pinned in BuildCyclesGrid, this clamp also sets the shared
            // TitleFontSize to 14 or 36. Within the 10–26 range TitleFontSize keeps whatever value
            // it already had.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 10;
                TitleFontSize = 14;
                TitleFontSize2 = 12;
                if (ChartType != 0 && ChartType != 11)
                {
                    CellFontSize = 8;
                }
                else
                {
                    CellFontSize = 10;
                }
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
                TitleFontSize2 = 30;
                if (ChartType != 0 && ChartType != 11)
                {
                    CellFontSize = 24;
                }
                else
                {
                    CellFontSize = 26;
                }
            }
            kk.Width = width * WidthScale;
            kk.Height = height * HeightScale;
            // The columns are 80 and 320 times ScaleX, so the natural width is 400 * ScaleX,
            // narrower than the cycle table's 640 * ScaleX.
            ColumnDefinition temp = new System.Windows.Controls.ColumnDefinition();
            temp.Width = new System.Windows.GridLength(80 * ScaleX);
            kk.ColumnDefinitions.Add(temp);
            temp = new System.Windows.Controls.ColumnDefinition();
            temp.Width = new System.Windows.GridLength(320 * ScaleX);
            kk.ColumnDefinitions.Add(temp);
            TextBlock book;
            int index = -1;
            Grid grid1 = new System.Windows.Controls.Grid();
            grid1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grid1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            Viewbox view = new System.Windows.Controls.Viewbox();
            // Stretch.Uniform keeps the table's aspect ratio when the Viewbox scales it, unlike
            // the Fill used for the cycle table.
            view.Stretch = System.Windows.Media.Stretch.Uniform;
            grid1.Margin = new System.Windows.Thickness(su, moon, neel, @as);
            grid1.Width = width * WidthScale;
            grid1.Height = height * HeightScale;
            grid1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(view, 0);
            System.Windows.Controls.Grid.SetColumn(view, 0);
            DallaRa.Remedies m = new DallaRa.Remedies();
            // These arrays are filled through the ref parameters of the two calls below. The loop
            // then indexes phaseTypes, periodStarts, periodEnds, resultIndexes and areaIndexes at
            // 0 to 4, so each must come back with at least five entries.
            string[] periodEnds = null, resultIndexes = null, periodStarts = null;
            byte[] phaseTypes = null, array6 = null;
            string[] areaIndexes = null;
            // The first call provides the phase types (phaseTypes) and the two date arrays. The period
            // is shown as periodStarts then periodEnds. MonthOffset2 is narrowed to byte before the call.
            m.CallPrintSadesatiCalc((byte)MonthOffset2, ref phaseTypes, ref periodEnds, ref periodStarts);
            // The second call, with 3, provides the result (resultIndexes) and area (areaIndexes) indexes.
            m.CallPrintSadesatiCalc((byte)3, ref array6, ref resultIndexes, ref areaIndexes);
            // One pass builds one phase: a heading spanning both columns, then three label/value
            // rows at heading row + 1, + 2 and + 3.
            for (int a = 0; a < 5; a++)
            {
                kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                book = new System.Windows.Controls.TextBlock();
                book.FontSize = HeaderFontSize;
                book.FontFamily = Fonts.TextFamily08;
                book.FontWeight = GetFontWeight(Fonts.TextStyle08);
                book.FontStyle = GetFontStyle(Fonts.TextStyle08);
                System.Windows.Controls.Grid.SetRow(book, index);
                System.Windows.Controls.Grid.SetColumn(book, 0);
                System.Windows.Controls.Grid.SetColumnSpan(book, 2);
                book.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                book.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // phaseTypes values index HeaderTexts directly as 0-based, unlike the 1-based
                // TypeOfSadesati in BuildCyclesGrid.
                book.Text = HeaderTexts[(int)phaseTypes[a]];
                kk.Children.Add(book);
                kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                book = new System.Windows.Controls.TextBlock();
                book.FontSize = LabelFontSize;
                book.FontFamily = Fonts.TextFamily03;
                book.FontWeight = GetFontWeight(Fonts.TextStyle03);
                book.FontStyle = GetFontStyle(Fonts.TextStyle03);
                System.Windows.Controls.Grid.SetRow(book, index);
                System.Windows.Controls.Grid.SetColumn(book, 0);
                book.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                book.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                // Segment 1 is the same label for every phase, and the value beside it comes from
                // segment a + 3. For example, phase 0 shows segment 3 and phase 4 shows segment 7.
                book.Text = rempcv[1];
                kk.Children.Add(book);
                book = new System.Windows.Controls.TextBlock();
                book.FontSize = SmallFontSize2;
                book.FontFamily = Fonts.TextFamily05;
                book.FontWeight = GetFontWeight(Fonts.TextStyle05);
                book.FontStyle = GetFontStyle(Fonts.TextStyle05);
                System.Windows.Controls.Grid.SetRow(book, index);
                System.Windows.Controls.Grid.SetColumn(book, 1);
                book.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                book.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                book.Text = rempcv[a + 3];
                kk.Children.Add(book);
                kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                book = new System.Windows.Controls.TextBlock();
                book.FontSize = LabelFontSize;
                book.FontFamily = Fonts.TextFamily03;
                book.FontWeight = GetFontWeight(Fonts.TextStyle03);
                book.FontStyle = GetFontStyle(Fonts.TextStyle03);
                System.Windows.Controls.Grid.SetRow(book, index);
                System.Windows.Controls.Grid.SetColumn(book, 0);
                book.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                book.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                book.Text = rempcv[2];
                kk.Children.Add(book);
                book = new System.Windows.Controls.TextBlock();
                book.FontSize = CellFontSize;
                book.FontFamily = Fonts.TextFamily25;
                book.FontWeight = GetFontWeight(Fonts.TextStyle05);
                book.FontStyle = GetFontStyle(Fonts.TextStyle05);
                System.Windows.Controls.Grid.SetRow(book, index);
                System.Windows.Controls.Grid.SetColumn(book, 1);
                book.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                book.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The period is shown as start, a hyphen, then end, taken from the same position a
                // in both arrays.
                book.Text = periodStarts[a] + "-" + periodEnds[a];
                kk.Children.Add(book);
                kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                book = new System.Windows.Controls.TextBlock();
                book.FontSize = LabelFontSize;
                book.FontFamily = Fonts.TextFamily03;
                book.FontWeight = GetFontWeight(Fonts.TextStyle03);
                book.FontStyle = GetFontStyle(Fonts.TextStyle03);
                System.Windows.Controls.Grid.SetRow(book, index);
                System.Windows.Controls.Grid.SetColumn(book, 0);
                book.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                book.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                book.Text = y;
                kk.Children.Add(book);
                book = new System.Windows.Controls.TextBlock();
                book.FontSize = SmallFontSize2;
                book.FontFamily = Fonts.TextFamily05;
                book.FontWeight = GetFontWeight(Fonts.TextStyle05);
                book.FontStyle = GetFontStyle(Fonts.TextStyle05);
                System.Windows.Controls.Grid.SetRow(book, index);
                System.Windows.Controls.Grid.SetColumn(book, 1);
                book.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                book.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                book.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                book.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // resultIndexes and areaIndexes are used as 0-based indexes into SadesatiResultNames and SadesatiAreaNames, with no -1 as
                // in the cycle table.
                book.Text = SadesatiResultNames[Convert.ToInt32(resultIndexes[a])] + Separator + SadesatiAreaNames[Convert.ToInt32(areaIndexes[a])];
                kk.Children.Add(book);
                // Only the first four phases get a trailing spacer row, which leaves index at 23
                // after the last phase rather than 24.
                if (a < 4)
                {
                    kk.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    index++;
                }
            }
            // The row numbers passed below match the traced layout. 0, 5, 10, 15 and 20 are the
            // phase headings and 4, 9, 14 and 19 are the spacers, which together form j1. 1–4,
            // 6–9, 11–14, 16–19 and 21 onward are the ranges starting just after each heading.
            if (BordersEnabled)
            {
                Border border = new System.Windows.Controls.Border();
                border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                // With radius1 = 1 the row-rule calls receive 2, matching the two columns of this
                // table.
                int radius1 = 1;
                AddVerticalRules(ref kk, 1, 4, radius1);
                AddVerticalRules(ref kk, 6, 9, radius1);
                AddVerticalRules(ref kk, 11, 14, radius1);
                AddVerticalRules(ref kk, 16, 19, radius1);
                // index + 1 is 24 here, one past the last row, while the final range call below
                // stops at index itself (23).
                AddVerticalRules(ref kk, 21, (index + 1), radius1);
                int[] j1 = { 0, 4, 5, 9, 10, 14, 15, 19, 20 };
                AddRowRules(ref kk, j1, (radius1 + 1), 9);
                AddRangeRowRules(ref kk, 1, (radius1 + 1), 4);
                AddRangeRowRules(ref kk, 6, (radius1 + 1), 9);
                AddRangeRowRules(ref kk, 11, (radius1 + 1), 14);
                AddRangeRowRules(ref kk, 16, (radius1 + 1), 19);
                AddRangeRowRules(ref kk, 21, (radius1 + 1), index);
                border.Child = kk;
                view.Child = border;
            }
            else
            {
                view.Child = kk;
            }
            // As in BuildCyclesGrid, the Viewbox goes into the sized host grid, which is appended
            // to Page as the last step.
            grid1.Children.Add(view);
            Page.Children.Add(grid1);
        }
    }
}
