/*
 * Lays out print pages that list, for each date muhurtaProcess returns, the timing windows whose
 * code is not 1, with a month-and-year banner whenever the month or year changes. Each page is a
 * Grid of 50 equal rows inside a Viewbox. When the row counter reaches 50, the grid goes to Page,
 * the page counters advance and a fresh grid is built. Data flows from CallFillDates to a per-date
 * CallFillTime, then through ShowTimesKundli for each window; its CurrentIndex picks the Alf
 * record that every column from 5 onward reads. Category 1 sub-index 4 and category 20 sub-index 1
 * get a thirteenth column showing RekhaTotal.
 */
#pragma warning disable 1591

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// Builds the timing pages for the area given by the six arguments. width and height size
        /// both the outer grid and the table, after being multiplied by WidthScale and HeightScale.
        /// left and top go through ScaleHorizontal and ScaleVertical to become margins. The method
        /// returns at once when IsDisabled is set. Otherwise it normally ends by adding the last
        /// page, clearing ActiveSet and showing PrintButton. An exception from the lookups or
        /// conversions below leaves whatever pages were already added in place.
        /// </summary>
        private void LayoutPage2(double left, double right, double top, double bottom, double width, double height)
        {
            // left and top are kept so each new page can rerun ScaleHorizontal and ScaleVertical on the original
            // inputs. right and bottom go into the page margin unchanged.
            double leftInput = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // The IsDisabled test comes before any field is written. When it is true, BaseOffset,
            // the font sizes, ActiveSet, the page counters and Page are all left as they were.
            if (IsDisabled)
            {
                return;
            }

            // Every page that gets built, the first and each continuation, sets BaseOffset to 0
            // before ComputeScale(width, height) is called. ScaleX and ScaleY are read only after
            // that call.
            BaseOffset = 0;
            ComputeScale(width, height);
            // The margins come from ScaleHorizontal and ScaleVertical applied to the raw left and
            // top. They are recomputed from the same raw inputs at each page break, never from the
            // previous page's scaled values.
            double leftMargin = ScaleHorizontal(leftInput);
            double topMargin = ScaleVertical(top);
            // scale is the smaller of ScaleX and ScaleY. Column widths use ScaleX directly, while font
            // sizes use this smaller value.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // The int casts truncate toward zero. For example, with BaseSize plus Padding at 12
            // and scale at 0.9, the product is 10.8 and SmallFontSize2 becomes 10. All three
            // fields are rewritten from the same formulas at every page break, so a change here
            // must be made in each copy.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // cell is reused for every TextBlock in the method. Each use assigns a new TextBlock
            // first, so no element is ever added to two grids.
            System.Windows.Controls.TextBlock cell;
            // row starts at -1 and is raised to 0 at once. Each layout raises it again to 1, so
            // the title can be placed at row - 1, which is row 0.
            int row = -1;
            row = row + 1;
            // pageGrid is a one-cell Grid that carries the page margins and size. Its only child
            // is the Viewbox that will hold the table.
            System.Windows.Controls.Grid pageGrid = new System.Windows.Controls.Grid();
            pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            pageGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            // pageGrid and the table below get the same size, width × WidthScale by height ×
            // HeightScale. The Viewbox between them scales the table to the space pageGrid leaves
            // inside its margins.
            pageGrid.Width = width * WidthScale;
            pageGrid.Height = height * HeightScale;
            pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            // With Stretch.Uniform the Viewbox scales the table by one factor on both axes,
            // keeping its proportions. The Left alignment keeps the scaled table against the left
            // margin when it ends up narrower than pageGrid.
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // ActiveSet is cleared and then set to activeSet before the date and time queries
            // below run. It is set back to null after the last page has been added.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = activeSet;
            // dateMode is stored in its field as well as passed to CallFillDates. From each
            // dateTable row the loops read a date string in column 0, a weekday index in column 1
            // and a colour code in the last column.
            dateMode = 1;
            dateTable = muhurtaProcess.CallFillDates(dateMode);
            System.Data.DataTable subCategories = new System.Data.DataTable();
            // GetSubCategoryFromMuhurtha fills subCategories through the ref argument, from
            // ChartType and the byte-cast CategoryIndex. Only its SubIndex and SubCategory columns
            // are used here.
            DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref subCategories, (byte)CategoryIndex);
            // DataTable.Select takes a filter expression built from subIndex; for subIndex 4 the
            // text is "SubIndex=4". If no row matches, matches is empty, and matches[0] throws
            // IndexOutOfRangeException before anything is added to Page.
            System.Data.DataRow[] matches = subCategories.Select("SubIndex=" + subIndex.ToString());
            // text first holds the SubCategory title printed at the top of the first page. Later
            // it is reused as scratch text for cell values.
            string text = matches[0]["SubCategory"].ToString();
            // Each name list is split once by ExpandTemplateSegments, outside the loops.
            // pakshaNames is read at indexes 0 and 1, and tithiNames at 14 and 15. yogaNames and
            // karanNames are indexed by the Yoga and Karan values of the current Alf record.
            string[] pakshaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesPakshaNm"), ref LanguageResources);
            string[] tithiNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchKaranTithiNm3"), ref LanguageResources);
            string[] yogaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroYogaNm3"), ref LanguageResources);
            string[] karanNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroKaranNm3"), ref LanguageResources);


            // The thirteen-column else branch is taken only for CategoryIndex 1 with subIndex 4
            // and for CategoryIndex 20 with subIndex 1. For example, CategoryIndex 1 with subIndex
            // 3 makes both clauses true, so this twelve-column layout runs. CategoryIndex 20 with
            // subIndex 1 makes the second clause false and sends control to the else branch.
            if ((CategoryIndex != 1 || subIndex != 4) && (CategoryIndex != 20 || subIndex != 1))
            {
                // table is the grid that receives every cell of this page. It is sized like
                // pageGrid, so the Viewbox scales it as one unit.
                System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
                table.Width = width * WidthScale;
                table.Height = height * HeightScale;
                System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
                // Twelve fixed widths summing to 640 × ScaleX. The columns are, in order: date,
                // weekday, window start, window end, strength, lunar day, sign from Rasi[2], lunar
                // mansion, yoga, karana, sign from Rasi[1] and house. Both page-break blocks
                // repeat these widths and must stay in step with them.
                column.Width = new System.Windows.GridLength(74 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(50 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(50 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(50 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(35 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(50 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(50 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(50 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(68 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(68 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(50 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(45 * ScaleX);
                table.ColumnDefinitions.Add(column);
                // A RowDefinition defaults to a height of one star, so the 50 rows share the table
                // height equally. The page-break test row == 50 matches this count: rows 0 to 49
                // hold content, and 50 is the first index with no RowDefinition.
                for (int i = 0; i < 50; i++)
                {
                    table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                }

                // row becomes 1. The title cell is placed at row - 1 with a row span of two and a
                // column span of twelve, so it fills rows 0 and 1 across the whole table.
                row = row + 1;
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = TitleFontSize2;
                // Each cell gets its own SolidColorBrush, built from the palette colour as it
                // stands when the cell is created.
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zch;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row - 1);
                System.Windows.Controls.Grid.SetRowSpan(cell, 2);
                System.Windows.Controls.Grid.SetColumn(cell, 0);
                System.Windows.Controls.Grid.SetColumnSpan(cell, 12);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);
                row = row + 1;
                // The shared Latitudes field is overwritten with fourteen header labels. Entries 0
                // to 9 fill the main header row. Entries 10 to 13 fill the second header row under
                // grid columns 2, 3, 10 and 11.
                this.Latitudes = new string[14] {(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources))[0], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources))[0], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources))[8], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Tithi"), ref LanguageResources))[0], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources))[7], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources))[5], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources))[0], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources))[10], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources))[1], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources))[2], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources))[9], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources))[10], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources))[3], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tHouseSignificators"), ref LanguageResources))[0]};
                // headerColumn is the grid column for the next header label. As a byte it could
                // wrap, but in this loop it only reaches 12.
                byte headerColumn = 0;
                // The loop covers labels 0 to 9, because it stops at Latitudes.Length - 4. Label 0
                // goes to column 0 and label 1 to column 1. Label 2 goes to column 2 with a span
                // of two, and its two increments leave headerColumn at 4. Label 3 adds one more
                // and lands in column 5, and labels 4 to 9 fill columns 6 to 11. Column 4 gets no
                // label from this loop.
                for (byte i = 0; i < Latitudes.Length - 4; i++)
                {
                    cell = new System.Windows.Controls.TextBlock();
                    cell.FontSize = SmallFontSize2;
                    cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    cell.FontFamily = Fonts.zch;
                    cell.FontWeight = System.Windows.FontWeights.Bold;
                    System.Windows.Controls.Grid.SetRow(cell, row);
                    if (i == 2)
                    {
                        System.Windows.Controls.Grid.SetColumn(cell, headerColumn);
                        System.Windows.Controls.Grid.SetColumnSpan(cell, 2);
                        headerColumn = (byte)(headerColumn + 1);
                    }
                    else if (i == 3)
                    {
                        headerColumn = (byte)(headerColumn + 1);
                        System.Windows.Controls.Grid.SetColumn(cell, headerColumn);
                    }
                    else
                    {
                        System.Windows.Controls.Grid.SetColumn(cell, headerColumn);
                    }

                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    cell.Text = Latitudes[i];
                    table.Children.Add(cell);
                    headerColumn = (byte)(headerColumn + 1);
                }

                // The "%" heading fills column 4, the gap the label loop leaves. It uses Fonts.zdx
                // and CellFontSize, the font and size of the numeric data cells, rather than the
                // zch label font.
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zdx;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.Text = "%";
                table.Children.Add(cell);
                // row becomes 3 for the second header row. Latitudes[10] and Latitudes[11] sit in
                // columns 2 and 3 under the label that spans them. Latitudes[12] and Latitudes[13]
                // go to columns 10 and 11.
                row = row + 1;
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zch;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.Text = Latitudes[10];
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zch;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.Text = Latitudes[11];
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zch;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 10);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.Text = Latitudes[12];
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zch;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 11);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.Text = Latitudes[13];
                table.Children.Add(cell);
                // row becomes 4, so on the first page data starts below two title rows and two
                // header rows. That leaves rows 4 to 49, 46 rows, for banners and time rows before
                // the first break.
                row = row + 1;
                // From here on text only holds values for individual cells.
                text = "";
                // date is reused for every date row. month and year start at 0, so the first date
                // gets a banner unless its parsed month and year are both 0.
                DallaRa.DtType date = new DallaRa.DtType();
                int month = 0;
                int year = 0;
                // timeCount counts the shown rows of the current date. number is scratch for the
                // Tithi remainder and for the house offset.
                int timeCount = 0;
                int number = 0;
                // One pass per dateTable row. i is also stored in SelectedDateIndex, which each
                // muhurtaProcess call for this date receives.
                for (int i = 0; i <= (int)dateTable.Rows.Count - 1; i++)
                {
                    // A break is tested before each date as well as before each time row. As a
                    // result, a banner or time row is never placed at row 50 or beyond.
                    if ((row == 50))
                    {
                        // row is set to -1 and raised to 0 once the new table exists. Continuation
                        // pages therefore repeat neither the title nor the two header rows; their
                        // data starts at row 0 and they can hold 50 rows.
                        row = -1;
                        // The page is closed from the inside out: the table goes into the current
                        // viewbox, the viewbox into pageGrid, and pageGrid into Page. This happens
                        // before any counter moves.
                        viewbox.Child = table;
                        pageGrid.Children.Add(viewbox);
                        Page.Children.Add(pageGrid);
                        // With alcy set, only PageNumber2 advances, and the method returns once it
                        // equals MaxPages. That return happens after the current page was added to
                        // Page, but it skips the steps after the loops, so ActiveSet stays set and
                        // PrintButton is not made visible. Without alcy, PageNumber advances,
                        // AddCurrentPage runs, and the new page is labelled PageLabelPrefix plus
                        // "-[n]". For example, the label ends in "-[2]" when PageNumber2 becomes
                        // 2.
                        if (alcy)
                        {
                            if (MaxPages == PageNumber2)
                            {
                                return;
                            }
                            PageNumber2 = PageNumber2 + 1;
                        }
                        else
                        {
                            PageNumber = PageNumber + 1;
                            AddCurrentPage();
                            PageNumber2 = PageNumber2 + 1;
                            PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                        }

                        // The page-start steps repeat the opening setup: BaseOffset, ComputeScale,
                        // margins, scale and font sizes. Each new page is therefore built from
                        // values computed the same way as the first.
                        StartPage();
                        BaseOffset = 0;
                        ComputeScale(width, height);
                        leftMargin = ScaleHorizontal(leftInput);
                        topMargin = ScaleVertical(top);
                        scale = ScaleX;
                        if (ScaleX > ScaleY)
                        {
                            scale = ScaleY;
                        }

                        SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                        TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
                        CellFontSize = (int)((ValueBaseSize + Padding) * scale);
                        // The replacement table repeats the twelve widths of the first page, so
                        // columns line up from page to page.
                        table = new System.Windows.Controls.Grid();
                        table.Width = width * WidthScale;
                        table.Height = height * HeightScale;
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(74 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(50 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(50 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(50 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(35 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(50 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(50 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(50 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(68 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(68 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(50 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(45 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        // Each rebuilt table again gets 50 star rows. Without them, Grid would
                        // have one implicit row, and every cell would overlap in it.
                        for (int lh = 0; lh < 50; lh++)
                        {
                            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }

                        // row moves from -1 to 0 here, ready for the first row of the new page.
                        row = row + 1;
                        // A new pageGrid and Viewbox are needed because a WPF element can have
                        // only one parent, and the old ones now belong to Page. The margins use
                        // the values just recomputed.
                        pageGrid = new System.Windows.Controls.Grid();
                        pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                        viewbox = new System.Windows.Controls.Viewbox();
                        pageGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
                        pageGrid.Width = width * WidthScale;
                        pageGrid.Height = height * HeightScale;
                        pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        System.Windows.Controls.Grid.SetRow(viewbox, 0);
                        System.Windows.Controls.Grid.SetColumn(viewbox, 0);
                        viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                    }

                    // Column 0 of the date row is parsed into date by StrToDtType. Only Month and
                    // Year are read from it, to decide whether a banner is needed.
                    text = dateTable.Rows[i][0].ToString();
                    date.StrToDtType(text);
                    if (date.Month != month || date.Year != year)
                    {
                        month = date.Month;
                        year = date.Year;
                        // The banner spans all twelve columns and takes a whole grid row. Because
                        // the break test runs before it, it can sit at row 49 and leave row at 50.
                        // The next time-row test then breaks the page.
                        cell = new System.Windows.Controls.TextBlock();
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(cell, 12);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        System.Windows.Documents.Run run = new System.Windows.Documents.Run();
                        run.FontFamily = Fonts.zch;
                        // MonthNames is 0-based while month is 1-based, so month 3 reads MonthNames[2]. The
                        // name and the ",year" text are separate runs so each can use its own font
                        // and size: Fonts.zch for the name, Fonts.zdx for the number.
                        run.Text = MonthNames[month - 1];
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        cell.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontFamily = Fonts.zdx;
                        run.Text = "," + year;
                        run.FontSize = CellFontSize;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        cell.Inlines.Add(run);
                        table.Children.Add(cell);
                        row = row + 1;
                    }

                    // bestTimeIndex is reset and SelectedDateIndex is set before CallFillTime.
                    // That call returns timeTable and fills timeBuffer and timeIndexes for this
                    // date. timeBuffer[j] belongs to timeTable row j: code 1 skips the row, and
                    // any other code sets the row's colour through MapCodeToColor.
                    bestTimeIndex = 0;
                    SelectedDateIndex = i;
                    timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
                    // For each date, the call with 2 and time index 0 comes first. The calls with
                    // 7 then follow, one for each time row that is shown.
                    recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);
                    // timeCount restarts at 0 for each date, so the date and weekday cells are
                    // written only on the first shown row of that date.
                    timeCount = 0;
                    for (int j = 0; j <= (int)timeTable.Rows.Count - 1; j++)
                    {
                        // A row with code 1 takes no grid row and does not count toward timeCount,
                        // so if the first rows are skipped, the date appears on the first row that
                        // is shown. A date whose rows all have code 1 can leave a banner behind
                        // but never gets a row of its own.
                        if (timeBuffer[j] == 1)
                        {
                            continue;
                        }

                        // This per-row break lets a long list of times run across pages. timeCount
                        // is not reset by the break, so rows of the same date on the new page show
                        // no date or weekday cell.
                        if ((row == 50))
                        {
                            row = -1;
                            viewbox.Child = table;
                            pageGrid.Children.Add(viewbox);
                            // The page is closed and the counters moved exactly as at the break
                            // before a date. The rebuilt table that follows starts without any
                            // header rows.
                            Page.Children.Add(pageGrid);
                            if (alcy)
                            {
                                if (MaxPages == PageNumber2)
                                {
                                    return;
                                }
                                PageNumber2 = PageNumber2 + 1;
                            }
                            else
                            {
                                PageNumber = PageNumber + 1;
                                AddCurrentPage();
                                PageNumber2 = PageNumber2 + 1;
                                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                            }

                            // StartPage runs after the counters and the label have been updated,
                            // and before the new page's scale, margins and font sizes are
                            // recomputed.
                            StartPage();
                            BaseOffset = 0;
                            ComputeScale(width, height);
                            leftMargin = ScaleHorizontal(leftInput);
                            topMargin = ScaleVertical(top);
                            scale = ScaleX;
                            if (ScaleX > ScaleY)
                            {
                                scale = ScaleY;
                            }

                            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
                            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
                            table = new System.Windows.Controls.Grid();
                            table.Width = width * WidthScale;
                            table.Height = height * HeightScale;
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(74 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(50 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(50 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(50 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(35 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(50 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(50 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(50 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(68 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(68 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(50 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(45 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            for (int lh = 0; lh < 50; lh++)
                            {
                                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            }

                            row = row + 1;
                            pageGrid = new System.Windows.Controls.Grid();
                            pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                            viewbox = new System.Windows.Controls.Viewbox();
                            pageGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
                            pageGrid.Width = width * WidthScale;
                            pageGrid.Height = height * HeightScale;
                            pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                            System.Windows.Controls.Grid.SetRow(viewbox, 0);
                            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
                            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                        }

                        // bestTimeIndex = j is passed to ShowTimesKundli, whose out CurrentIndex
                        // selects the muhurtaProcess.Alf entry that columns 5 to 11 read. That
                        // call has to come before those reads, or they would use the record of the
                        // previous row. kundliBuffer is also filled through an out argument.
                        bestTimeIndex = j;
                        muhurtaProcess.ShowTimesKundli(SelectedDateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
                        recordResult = muhurtaProcess.SetRecForMuArr(7, SelectedDateIndex, bestTimeIndex);
                        text = timeTable.Rows[j][0].ToString();
                        timeCount = timeCount + 1;
                        // Only the first shown row of each date gets the date text in column 0 and
                        // the weekday name in column 1. Both take their colour from the code in
                        // the date row's last column, not from the time row's code.
                        if (timeCount == 1)
                        {
                            cell = new System.Windows.Controls.TextBlock();
                            cell.FontSize = CellFontSize;
                            cell.FontFamily = Fonts.zdx;
                            // Convert.ToByte throws OverflowException for a number above 255 and
                            // FormatException for text that is not numeric. The last dateTable
                            // column therefore has to hold a small numeric code.
                            cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(System.Convert.ToByte(dateTable.Rows[i][dateTable.Columns.Count - 1])));
                            System.Windows.Controls.Grid.SetRow(cell, row);
                            System.Windows.Controls.Grid.SetColumn(cell, 0);
                            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            cell.Text = dateTable.Rows[i][0].ToString();
                            table.Children.Add(cell);
                            cell = new System.Windows.Controls.TextBlock();
                            cell.FontSize = SmallFontSize2;
                            cell.FontFamily = Fonts.zch;
                            cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(System.Convert.ToByte(dateTable.Rows[i][dateTable.Columns.Count - 1])));
                            System.Windows.Controls.Grid.SetRow(cell, row);
                            System.Windows.Controls.Grid.SetColumn(cell, 1);
                            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            // Column 1 of the date row is converted to int and used directly as an
                            // index into WeekdayNames. A value outside that array's range throws.
                            cell.Text = WeekdayNames[System.Convert.ToInt32(dateTable.Rows[i][1])];
                            table.Children.Add(cell);
                        }

                        // Time-row columns 0 and 1 fill grid columns 2 and 3, under the spanning
                        // header. Time-row column 2 goes to grid column 4 with "%" appended, so a
                        // stored 75 prints as 75%.
                        text = timeTable.Rows[j][0].ToString();
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = CellFontSize;
                        cell.FontFamily = Fonts.zdx;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 2);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.Text = text;
                        table.Children.Add(cell);
                        text = timeTable.Rows[j][1].ToString();
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = CellFontSize;
                        cell.FontFamily = Fonts.zdx;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 3);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.Text = text;
                        table.Children.Add(cell);
                        text = timeTable.Rows[j][2].ToString() + "%";
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = CellFontSize;
                        cell.FontFamily = Fonts.zdx;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 4);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.Text = text;
                        table.Children.Add(cell);
                        text = "";
                        // number is the result of FloorRemainderFloat on Tithi and 15, cast to
                        // byte. A Tithi above 15 prints pakshaNames[1] and number, except 30,
                        // which prints tithiNames[15]. Exactly 15 prints tithiNames[14], and
                        // anything below 15 prints pakshaNames[0] and number. For example, Tithi
                        // 20 prints pakshaNames[1], a space and number.
                        number = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15);
                        if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                        {
                            if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                            {
                                text = tithiNames[15];
                            }
                            else
                            {
                                text = pakshaNames[1];
                                text = text + " " + number.ToString();
                            }
                        }
                        else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                        {
                            text = tithiNames[14];
                        }
                        else
                        {
                            text = pakshaNames[0];
                            text = text + " " + number.ToString();
                        }

                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 5);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.Text = text;
                        table.Children.Add(cell);
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 6);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        // SignNames is indexed by Rasi[2] here and by Rasi[1] in column 10, each
                        // cast to byte. NakshatraNames2 likewise takes Nakshatra[2]. All of them
                        // come from the Alf record that CurrentIndex selects.
                        cell.Text = SignNames[(byte)muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                        table.Children.Add(cell);
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 7);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.Text = NakshatraNames2[(byte)muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]];
                        table.Children.Add(cell);
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 8);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        // yogaNames and karanNames come from the resource lists split before the
                        // branch. They are indexed by the Yoga and Karan values cast to byte, so a
                        // value beyond a list's length throws.
                        cell.Text = yogaNames[(byte)muhurtaProcess.Alf[CurrentIndex].MuArr.Yoga];
                        table.Children.Add(cell);
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 9);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.Text = karanNames[(byte)muhurtaProcess.Alf[CurrentIndex].MuArr.Karan];
                        table.Children.Add(cell);
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 10);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.Text = SignNames[(byte)muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]];
                        table.Children.Add(cell);
                        // Adding 12 keeps the left operand non-negative, because C#'s % keeps the
                        // sign of the dividend. When both values are in 0 to 11, the result is 0
                        // to 11 and is shown plus one. For example, Rasi[2] 3 and Lagna 10 give (3
                        // - 10 + 12) % 12 = 5, printed as 6. Equal values print 1.
                        number = (muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2] - muhurtaProcess.Alf[CurrentIndex].Lagna + 12) % 12;
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 11);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.Text = (number + 1).ToString();
                        table.Children.Add(cell);
                        // row advances once per shown time row, after all of that row's cells have
                        // been placed at the same index.
                        row = row + 1;
                    }
                }

                // The last, partly filled table goes into the current viewbox. Adding it to
                // pageGrid and Page happens after the branch, in code shared with the
                // thirteen-column layout.
                viewbox.Child = table;
            }
            else
            {
                // This layout follows the twelve-column one step for step. It adds column 12 for
                // each row's RekhaTotal, and its title and banners span 13 columns instead of 12.
                System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
                table.Width = width * WidthScale;
                table.Height = height * HeightScale;
                System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
                // Thirteen widths that again sum to 640 × ScaleX (75, 40, 45, 45, 33, 45, 43, 43,
                // 68, 68, 45, 40, 50). Adding the score column therefore narrows the others rather
                // than widening the table. Both page-break copies below must match these widths.
                column.Width = new System.Windows.GridLength(75 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(40 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(45 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(45 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(33 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(45 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(43 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(43 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(68 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(68 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(45 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(40 * ScaleX);
                table.ColumnDefinitions.Add(column);
                column = new System.Windows.Controls.ColumnDefinition();
                column.Width = new System.Windows.GridLength(50 * ScaleX);
                table.ColumnDefinitions.Add(column);
                // Again 50 star rows, so the row == 50 test below keeps the same meaning.
                for (int i = 0; i < 50; i++)
                {
                    table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                }

                // row becomes 1, and the title fills rows 0 and 1 across all thirteen columns.
                row = row + 1;
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = TitleFontSize2;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zch;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row - 1);
                System.Windows.Controls.Grid.SetRowSpan(cell, 2);
                System.Windows.Controls.Grid.SetColumn(cell, 0);
                System.Windows.Controls.Grid.SetColumnSpan(cell, 13);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);
                row = row + 1;
                // Fifteen labels this time. MuOptionStr1[30] is inserted at index 10, so the
                // second-row labels move to indexes 11 to 14.
                this.Latitudes = new string[15] {(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources))[0], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources))[0], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources))[8], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Tithi"), ref LanguageResources))[0], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources))[7], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources))[5], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources))[0], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources))[10], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources))[1], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources))[2], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuOptionStr1"), ref LanguageResources))[30], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources))[9], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources))[10], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources))[3], (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tHouseSignificators"), ref LanguageResources))[0]};
                byte headerColumn = 0;
                // Labels 0 to 10 are placed this time. The headerColumn trace matches the
                // twelve-column layout up to label 9 in column 11. Label 10 lands in column 12 and
                // heads the RekhaTotal column.
                for (byte i = 0; i < Latitudes.Length - 4; i++)
                {
                    cell = new System.Windows.Controls.TextBlock();
                    cell.FontSize = SmallFontSize2;
                    cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    cell.FontFamily = Fonts.zch;
                    cell.FontWeight = System.Windows.FontWeights.Bold;
                    System.Windows.Controls.Grid.SetRow(cell, row);
                    if (i == 2)
                    {
                        System.Windows.Controls.Grid.SetColumn(cell, headerColumn);
                        System.Windows.Controls.Grid.SetColumnSpan(cell, 2);
                        headerColumn = (byte)(headerColumn + 1);
                    }
                    else if (i == 3)
                    {
                        headerColumn = (byte)(headerColumn + 1);
                        System.Windows.Controls.Grid.SetColumn(cell, headerColumn);
                    }
                    else
                    {
                        System.Windows.Controls.Grid.SetColumn(cell, headerColumn);
                    }

                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    cell.Text = Latitudes[i];
                    table.Children.Add(cell);
                    headerColumn = (byte)(headerColumn + 1);
                }

                // Column 4 again gets the "%" heading, filling the gap the label loop leaves.
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zdx;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.Text = "%";
                table.Children.Add(cell);
                // The second header row at row 3 holds Latitudes[11] to Latitudes[14], in columns
                // 2, 3, 10 and 11 as before.
                row = row + 1;
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zch;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.Text = Latitudes[11];
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zch;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.Text = Latitudes[12];
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zch;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 10);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.Text = Latitudes[13];
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                cell.FontFamily = Fonts.zch;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 11);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.Text = Latitudes[14];
                table.Children.Add(cell);
                // Data again starts at row 4 on the first page, leaving 46 rows before the first
                // break.
                row = row + 1;
                text = "";
                DallaRa.DtType date = new DallaRa.DtType();
                int month = 0;
                int year = 0;
                int timeCount = 0;
                int number = 0;
                // vivah is set from Alf[CurrentIndex].VivArr before each read, so the value it
                // starts with here is never printed.
                DallaRa._VivahArray vivah = new DallaRa._VivahArray();
                // Same date loop as the twelve-column layout. Only the column count, the spans and
                // the extra score cell differ.
                for (int i = 0; i <= (int)dateTable.Rows.Count - 1; i++)
                {
                    // Page break before each date. The rebuilt table repeats the thirteen widths
                    // set above, not the twelve-column widths.
                    if ((row == 50))
                    {
                        row = -1;
                        viewbox.Child = table;
                        pageGrid.Children.Add(viewbox);
                        Page.Children.Add(pageGrid);
                        if (alcy)
                        {
                            if (MaxPages == PageNumber2)
                            {
                                return;
                            }
                            PageNumber2 = PageNumber2 + 1;
                        }
                        else
                        {
                            PageNumber = PageNumber + 1;
                            AddCurrentPage();
                            PageNumber2 = PageNumber2 + 1;
                            PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                        }

                        StartPage();
                        BaseOffset = 0;
                        ComputeScale(width, height);
                        leftMargin = ScaleHorizontal(leftInput);
                        topMargin = ScaleVertical(top);
                        scale = ScaleX;
                        if (ScaleX > ScaleY)
                        {
                            scale = ScaleY;
                        }

                        SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                        TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
                        CellFontSize = (int)((ValueBaseSize + Padding) * scale);
                        table = new System.Windows.Controls.Grid();
                        table.Width = width * WidthScale;
                        table.Height = height * HeightScale;
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(75 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(40 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(45 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(45 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(33 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(45 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(43 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(43 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(68 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(68 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(45 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(40 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        column = new System.Windows.Controls.ColumnDefinition();
                        column.Width = new System.Windows.GridLength(50 * ScaleX);
                        table.ColumnDefinitions.Add(column);
                        for (int lh = 0; lh < 50; lh++)
                        {
                            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }

                        row = row + 1;
                        pageGrid = new System.Windows.Controls.Grid();
                        pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                        viewbox = new System.Windows.Controls.Viewbox();
                        pageGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
                        pageGrid.Width = width * WidthScale;
                        pageGrid.Height = height * HeightScale;
                        pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        System.Windows.Controls.Grid.SetRow(viewbox, 0);
                        System.Windows.Controls.Grid.SetColumn(viewbox, 0);
                        viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                    }

                    // The banner test compares both month and year, so the same month in a
                    // different year still gets its own banner.
                    text = dateTable.Rows[i][0].ToString();
                    date.StrToDtType(text);
                    if (date.Month != month || date.Year != year)
                    {
                        month = date.Month;
                        year = date.Year;
                        // The banner spans 13 columns here, matching this table's column count.
                        cell = new System.Windows.Controls.TextBlock();
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(cell, 13);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        System.Windows.Documents.Run run = new System.Windows.Documents.Run();
                        run.FontFamily = Fonts.zch;
                        run.Text = MonthNames[month - 1];
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        cell.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontFamily = Fonts.zdx;
                        run.Text = "," + year;
                        run.FontSize = CellFontSize;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        cell.Inlines.Add(run);
                        table.Children.Add(cell);
                        row = row + 1;
                    }

                    // The per-date setup keeps the same order: SelectedDateIndex first, then
                    // CallFillTime, then SetRecForMuArr with 2.
                    bestTimeIndex = 0;
                    SelectedDateIndex = i;
                    timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
                    recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, 0);
                    timeCount = 0;
                    for (int j = 0; j <= (int)timeTable.Rows.Count - 1; j++)
                    {
                        // Code 1 rows are skipped before the break test, so a skipped row never
                        // starts a new page.
                        if (timeBuffer[j] == 1)
                        {
                            continue;
                        }

                        // Per-row break, as in the other layout. timeCount carries across it, so
                        // the continued date gets no date or weekday cell on the new page.
                        if ((row == 50))
                        {
                            row = -1;
                            viewbox.Child = table;
                            pageGrid.Children.Add(viewbox);
                            Page.Children.Add(pageGrid);
                            if (alcy)
                            {
                                if (MaxPages == PageNumber2)
                                {
                                    return;
                                }
                                PageNumber2 = PageNumber2 + 1;
                            }
                            else
                            {
                                PageNumber = PageNumber + 1;
                                AddCurrentPage();
                                PageNumber2 = PageNumber2 + 1;
                                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                            }

                            StartPage();
                            BaseOffset = 0;
                            ComputeScale(width, height);
                            leftMargin = ScaleHorizontal(leftInput);
                            topMargin = ScaleVertical(top);
                            scale = ScaleX;
                            if (ScaleX > ScaleY)
                            {
                                scale = ScaleY;
                            }

                            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
                            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
                            table = new System.Windows.Controls.Grid();
                            table.Width = width * WidthScale;
                            table.Height = height * HeightScale;
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(75 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(40 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(45 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(45 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(33 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(45 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(43 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(43 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(68 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(68 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(45 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(40 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            column = new System.Windows.Controls.ColumnDefinition();
                            column.Width = new System.Windows.GridLength(50 * ScaleX);
                            table.ColumnDefinitions.Add(column);
                            for (int lh = 0; lh < 50; lh++)
                            {
                                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            }

                            row = row + 1;
                            pageGrid = new System.Windows.Controls.Grid();
                            pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                            viewbox = new System.Windows.Controls.Viewbox();
                            pageGrid.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
                            pageGrid.Width = width * WidthScale;
                            pageGrid.Height = height * HeightScale;
                            pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                            System.Windows.Controls.Grid.SetRow(viewbox, 0);
                            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
                            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                        }

                        // ShowTimesKundli sets CurrentIndex, which columns 5 to 12, including the
                        // RekhaTotal cell, all read for this row.
                        bestTimeIndex = j;
                        muhurtaProcess.ShowTimesKundli(SelectedDateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
                        recordResult = muhurtaProcess.SetRecForMuArr(7, SelectedDateIndex, bestTimeIndex);
                        text = timeTable.Rows[j][0].ToString();
                        timeCount = timeCount + 1;
                        // In this layout every data cell also sets VerticalAlignment to Center,
                        // which the twelve-column data cells leave at the default.
                        if (timeCount == 1)
                        {
                            cell = new System.Windows.Controls.TextBlock();
                            cell.FontSize = CellFontSize;
                            cell.FontFamily = Fonts.zdx;
                            // The date and weekday cells use the date row's colour code, once per
                            // date, on its first shown row.
                            cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(System.Convert.ToByte(dateTable.Rows[i][dateTable.Columns.Count - 1])));
                            System.Windows.Controls.Grid.SetRow(cell, row);
                            System.Windows.Controls.Grid.SetColumn(cell, 0);
                            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            cell.Text = dateTable.Rows[i][0].ToString();
                            table.Children.Add(cell);
                            cell = new System.Windows.Controls.TextBlock();
                            cell.FontSize = SmallFontSize2;
                            cell.FontFamily = Fonts.zch;
                            cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(System.Convert.ToByte(dateTable.Rows[i][dateTable.Columns.Count - 1])));
                            System.Windows.Controls.Grid.SetRow(cell, row);
                            System.Windows.Controls.Grid.SetColumn(cell, 1);
                            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            cell.Text = WeekdayNames[System.Convert.ToInt32(dateTable.Rows[i][1])];
                            table.Children.Add(cell);
                        }

                        text = timeTable.Rows[j][0].ToString();
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = CellFontSize;
                        cell.FontFamily = Fonts.zdx;
                        // The start, end and strength cells take the time row's own code colour,
                        // like the rest of the row.
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 2);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cell.Text = text;
                        table.Children.Add(cell);
                        text = timeTable.Rows[j][1].ToString();
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = CellFontSize;
                        cell.FontFamily = Fonts.zdx;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 3);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cell.Text = text;
                        table.Children.Add(cell);
                        text = timeTable.Rows[j][2].ToString() + "%";
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = CellFontSize;
                        cell.FontFamily = Fonts.zdx;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 4);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cell.Text = text;
                        table.Children.Add(cell);
                        text = "";
                        // Same Tithi rule as before. For example, Tithi 10 takes the last branch
                        // and prints pakshaNames[0], a space and number.
                        number = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi, 15);
                        if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi > 15)
                        {
                            if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 30)
                            {
                                text = tithiNames[15];
                            }
                            else
                            {
                                text = pakshaNames[1];
                                text = text + " " + number.ToString();
                            }
                        }
                        else if (muhurtaProcess.Alf[CurrentIndex].MuArr.Tithi == 15)
                        {
                            text = tithiNames[14];
                        }
                        else
                        {
                            text = pakshaNames[0];
                            text = text + " " + number.ToString();
                        }

                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 5);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cell.Text = text;
                        table.Children.Add(cell);
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 6);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cell.Text = SignNames[(byte)muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                        table.Children.Add(cell);
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 7);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cell.Text = NakshatraNames2[(byte)muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]];
                        table.Children.Add(cell);
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 8);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cell.Text = yogaNames[(byte)muhurtaProcess.Alf[CurrentIndex].MuArr.Yoga];
                        table.Children.Add(cell);
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 9);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cell.Text = karanNames[(byte)muhurtaProcess.Alf[CurrentIndex].MuArr.Karan];
                        table.Children.Add(cell);
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 10);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cell.Text = SignNames[(byte)muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]];
                        table.Children.Add(cell);
                        // Same house offset as before. Rasi[2] 11 with Lagna 2 gives (11 - 2 + 12)
                        // % 12 = 9, printed as 10.
                        number = (muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2] - muhurtaProcess.Alf[CurrentIndex].Lagna + 12) % 12;
                        cell = new System.Windows.Controls.TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zch;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 11);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cell.Text = (number + 1).ToString();
                        table.Children.Add(cell);
                        // vivah takes the VivArr of the current Alf record after ShowTimesKundli
                        // has set CurrentIndex. Its RekhaTotal fills column 12 in the numeric font
                        // and the row's code colour.
                        vivah = muhurtaProcess.Alf[CurrentIndex].VivArr;
                        cell = new System.Windows.Controls.TextBlock();
                        System.Windows.Controls.Grid.SetRow(cell, row);
                        System.Windows.Controls.Grid.SetColumn(cell, 12);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cell.Text = vivah.RekhaTotal.ToString();
                        cell.FontSize = CellFontSize;
                        cell.FontFamily = Fonts.zdx;
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(MapCodeToColor(timeBuffer[j]));
                        table.Children.Add(cell);
                        // row advances after the thirteenth cell, the only extra cell per row in
                        // this layout.
                        row = row + 1;
                    }
                }

                // The final table joins the current viewbox. The shared lines after the branch add
                // it to the page.
                viewbox.Child = table;
            }

            // The last page of either layout is added here. Unlike at a page break, no
            // AddCurrentPage call and no PageLabels entry is made for it at this point.
            pageGrid.Children.Add(viewbox);
            Page.Children.Add(pageGrid);
            // With all layout done, ActiveSet goes back to null and PrintButton becomes visible.
            DallaRa.GlobalFunction.ActiveSet = null;
            PrintButton.Visibility = System.Windows.Visibility.Visible;
        }
    }
}
#pragma warning restore 1591
