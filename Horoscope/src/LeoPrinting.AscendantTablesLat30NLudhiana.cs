/*
 * Builds one printable page holding two ascendant tables, one for each entry of Latitudes, and
 * adds it to Page. Font sizes come from the smaller of ScaleX and ScaleY. A seven-column Grid then
 * gets a page title and, for each latitude, a caption row pair, a column header row and 28 data
 * rows filled from panchang.CallAscTableReportForPrint. Each latitude pass puts fixed settings at
 * that latitude into the shared DallaRa.GlobalFunction.ActiveSet and calls Astronomy.SetAstroData
 * before asking for the report. The global OptAyanamsaIndex is 7 for the whole build and is put
 * back at the end. The finished Grid sits inside a Border, a filling Viewbox and a margin
 * container.
 */
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// xe and ye become the scaled left and top margins, while xp and yp are used unscaled as
        /// the right and bottom margins. xr and yr go to ComputeScale and also set the table and
        /// container size, multiplied by WidthScale and HeightScale.
        /// </summary>
        private void BuildAscendantPage2(double xe, double xp, double ye, double yp, double xr, double yr)
        {
            double left = xe;
            double right = xp;
            double bottom = yp;
            StartPage();
            BaseOffset = 0;
            // Runs before ScaleHorizontal, ScaleVertical and every read of ScaleX and ScaleY in
            // this method, so keep it ahead of them when reordering the setup.
            ComputeScale(xr, yr);
            double x = ScaleHorizontal(left);
            double y = ScaleVertical(ye);
            // The smaller of the two axis scales drives every font size, so text grows no faster
            // than the tighter axis. For ScaleX 1.2 and ScaleY 0.9 the fonts use 0.9.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Chart types 0 and 11 share one set of bases. Every other type uses BaseSize + 1 for
            // the small font, TitleFontBase for the title and TitleBaseSize - 2 for the caption.
            // Each size is truncated by the int cast: if BaseSize + Padding is 11 and scale is
            // 0.9, SmallFontSize2 is (int)9.9 = 9.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + Padding) * scale);
                TitleFontSize2 = (int)((TitleBaseSize - 2 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            }
            CalculationHelpers md = new CalculationHelpers();
            var table = new System.Windows.Controls.Grid();
            // The table gets the same size as the container further down, and the Viewbox then
            // stretches both to the space the container is given.
            table.Width = xr * WidthScale;
            table.Height = yr * HeightScale;
            var column = new System.Windows.Controls.ColumnDefinition();
            // Column 0 is the narrow minute-label column at 40 units. Columns 1 to 6 are 100 units
            // each and each holds four hour blocks, so the six of them show 24 blocks per
            // latitude.
            column.Width = new System.Windows.GridLength(40 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(column);
            System.Windows.Controls.TextBlock text;
            // Starting at -1 means the two increments below leave row at 1, so the title spans
            // rows 0 and 1.
            int row = -1;
            var container = new System.Windows.Controls.Grid();
            container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            var viewbox = new System.Windows.Controls.Viewbox();
            // Only left and top go through ScaleHorizontal and ScaleVertical; right and bottom are
            // xp and yp exactly as passed in.
            container.Margin = new System.Windows.Thickness(x, y, right, bottom);
            container.Width = xr * WidthScale;
            container.Height = yr * HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill scales width and height independently, so the printed table takes the
            // container's proportions rather than its own.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            var printer = this;

            // Latitudes is an instance field and is read again by index inside the loop. It and
            // the three local arrays must each have at least two entries to match the two passes,
            // and entry i of each belongs to the same table.
            printer.Latitudes = new string[] { "30:00N", "30:56N" };
            string[] latitudeLabels = new string[] { "30:00", "30:56" };
            string[] cityNotes = new string[] { "", "yqfÄ;kuk" };
            string[] cityNames = new string[] { "", "" };
            string title = "";
            var ruleRow = 7;
            // Chart type 0 gets the English title and nearby-place notes. Every other chart type
            // gets the title, notes and name in the strings used with the text font families
            // below.
            if (ChartType == 0)
            {
                title = "Ascendent Table- Based on Sidereal Time";
                cityNotes = new string[] { "(Saharanpur 29:58, Hissar 29:10, Dehradun 30:19, Ambala 30:23)", "(Amritsar 31:38, Chandigarh 30:44, Shimla 31:06, Kullu 31:58)" };
                cityNames = new string[] { "", "Ludhiyana" };
            }
            else
            {
                title = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                cityNotes = new string[] { "¼lgkjuiqj 29%58] fglkj 29%10] nsgjknwu 30%19] vEckyk 30%23½", "¼ve`rlj 31%38] p.Mhx<+ 30%44] f'keyk 31%06] dqYyw 31%58½" };
                cityNames = new string[] { "", "yqfÄ;kuk" };
            }

            // Two rows for the page title. The title TextBlock is placed on row - 1 with a span of
            // 2, which covers rows 0 and 1 across all seven columns.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            text = new System.Windows.Controls.TextBlock();
            text.FontSize = TitleFontSize;
            text.FontFamily = Fonts.TextFamily08;
            text.FontWeight = System.Windows.FontWeights.Bold;
            text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(text, row - 1);
            System.Windows.Controls.Grid.SetRowSpan(text, 2);
            System.Windows.Controls.Grid.SetColumn(text, 0);
            System.Windows.Controls.Grid.SetColumnSpan(text, 7);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = title;

            table.Children.Add(text);
            // panchang, date, settings and time are created once and reused by both latitude
            // passes; settings is replaced with a fresh object inside each pass.
            var panchang = new DallaRa.Panchang();
            DallaRa.DtType date = new DallaRa.DtType();
            DallaRa.SetClass settings = new DallaRa.SetClass();
            // Astronomy is created only when missing and stays on the instance, so later pages
            // reuse the same object.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            DallaRa.TmType time = new DallaRa.TmType();
            // Filled through out parameters by each report call and then read only by index in the
            // cell loops.
            double[] ascTimes = null;
            double[] ascDegrees = null;
            // The global ayanamsa option is saved here and restored on the method's last line. It
            // holds 7 while both reports are computed, and other code sees its earlier value once
            // the page is built.
            byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            for (int latIndex = 0; latIndex < 2; latIndex++)
            {
                // Each pass starts from the last existing row. On the first pass row becomes 1 and
                // the caption takes rows 2 and 3. On the second pass it starts at 32, after the 33
                // rows of the first pass, and the caption takes rows 33 and 34.
                row = table.RowDefinitions.Count - 1;
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row++;
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row++;
                text = new System.Windows.Controls.TextBlock();
                text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(text, row - 1);
                System.Windows.Controls.Grid.SetRowSpan(text, 2);
                System.Windows.Controls.Grid.SetColumn(text, 0);
                System.Windows.Controls.Grid.SetColumnSpan(text, 7);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Documents.Run run1 = new System.Windows.Documents.Run();
                // Element 7 of the expanded lBirthDetails template supplies the caption's leading
                // word, in bold at TitleFontSize2.
                run1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                run1.FontFamily = Fonts.TextFamily11;
                run1.FontSize = TitleFontSize2;
                run1.FontWeight = System.Windows.FontWeights.Bold;
                text.Inlines.Add(run1);
                run1 = new System.Windows.Documents.Run();
                // The latitude label uses TextFamily25 at four points below the caption size,
                // padded with a space on each side.
                run1.Text = " " + latitudeLabels[latIndex] + " ";
                run1.FontFamily = Fonts.TextFamily25;
                run1.FontSize = TitleFontSize2 - 4;
                run1.FontWeight = System.Windows.FontWeights.Bold;
                text.Inlines.Add(run1);

                run1 = new System.Windows.Documents.Run();
                // The direction word comes from the latitude this table is computed for.
                settings.Latitude.StrToLatLongType(Latitudes[latIndex]);
                // DirectionLbl turns the parsed Latitude.Direction into an index into the expanded
                // DirectionLabelsFullNm segments.
                run1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(settings.Latitude.Direction)];
                run1.FontFamily = Fonts.TextFamily11;
                run1.FontSize = TitleFontSize2;
                run1.FontWeight = System.Windows.FontWeights.Bold;
                text.Inlines.Add(run1);
                // cityNames[0] is empty in both branches, so the first caption gets no name run.
                // The second caption gets separatorText and the name.
                if (cityNames[latIndex] != "")
                {
                    run1 = new System.Windows.Documents.Run();
                    run1.Text = separatorText + " " + cityNames[latIndex];
                    run1.FontFamily = Fonts.TextFamily11;
                    run1.FontSize = TitleFontSize2;
                    run1.FontWeight = System.Windows.FontWeights.Bold;
                    text.Inlines.Add(run1);
                }
                // The notes run is set at SmallFontSize2 + 1 and is not bold, so it reads as a
                // smaller trailer after the bold caption.
                if (cityNotes[latIndex] != "")
                {
                    run1 = new System.Windows.Documents.Run();
                    run1.Text = " " + cityNotes[latIndex];
                    run1.FontFamily = Fonts.TextFamily11;
                    run1.FontSize = SmallFontSize2 + 1;
                    text.Inlines.Add(run1);
                }
                table.Children.Add(text);
                // A thin rule along the bottom of the caption's second row (row 3, then row 34)
                // spans all seven columns.
                var headerRule = new System.Windows.Controls.Border();
                headerRule.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                headerRule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                headerRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                headerRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                headerRule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(headerRule, row);
                System.Windows.Controls.Grid.SetColumn(headerRule, 0);
                System.Windows.Controls.Grid.SetColumnSpan(headerRule, 7);
                table.Children.Add(headerRule);
                // The column header row is row 4 on the first pass and row 35 on the second.
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row++;
                string[] labels = new string[] { "jk", "d", "fo" };
                // Header cells go only into columns 1 to 6; the header cell of column 0 stays
                // empty.
                for (var col = 1; col < 7; col++)
                {
                    // For chart type 0, each header shows "s : ", a half-size superscript "o", " :
                    // " and a half-size superscript apostrophe, all bold in TextFamily25.
                    if (ChartType == 0)
                    {
                        text = new System.Windows.Controls.TextBlock();
                        text.FontSize = CellFontSize;
                        text.FontFamily = Fonts.TextFamily25;
                        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        System.Windows.Controls.Grid.SetRow(text, row);
                        System.Windows.Controls.Grid.SetColumn(text, col);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        run1 = new System.Windows.Documents.Run("s : ");
                        run1.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                        run1.FontSize = CellFontSize;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run1);
                        run1 = new System.Windows.Documents.Run("o");
                        run1.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                        run1.FontSize = CellFontSize * 0.5;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run1);
                        run1 = new System.Windows.Documents.Run(" : ");
                        run1.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                        run1.FontSize = CellFontSize;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run1);
                        run1 = new System.Windows.Documents.Run("'");
                        run1.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                        run1.FontSize = CellFontSize * 0.5;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run1);
                        table.Children.Add(text);
                    }
                    else
                    {
                        // For the other chart types, each header shows the three labels strings in
                        // TextFamily06 at SmallFontSize2, separated by " : " in TextFamily25.
                        text = new System.Windows.Controls.TextBlock();
                        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        System.Windows.Controls.Grid.SetRow(text, row);
                        System.Windows.Controls.Grid.SetColumn(text, col);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        run1 = new System.Windows.Documents.Run();
                        run1.Text = labels[0];
                        run1.FontSize = SmallFontSize2;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily06;
                        text.Inlines.Add(run1);
                        run1 = new System.Windows.Documents.Run(" : ");
                        run1.FontSize = CellFontSize;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run1);
                        run1 = new System.Windows.Documents.Run();
                        run1.Text = labels[1];
                        run1.FontSize = SmallFontSize2;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily06;
                        text.Inlines.Add(run1);
                        run1 = new System.Windows.Documents.Run(" : ");
                        run1.FontSize = CellFontSize;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run1);
                        run1 = new System.Windows.Documents.Run();
                        run1.Text = labels[2];
                        run1.FontSize = SmallFontSize2;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily06;
                        text.Inlines.Add(run1);
                        table.Children.Add(text);
                    }
                }
                // 28 data rows make four blocks, each with one hour row and six ten-minute rows (4
                // × 7).
                for (var i = 0; i < 28; i++)
                {
                    table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                }
                // firstDataRow is 5 on the first pass and 36 on the second.
                row++;
                int firstDataRow = row;
                text = new System.Windows.Controls.TextBlock();
                text.FontSize = SmallFontSize2;
                text.FontFamily = Fonts.TextFamily06;
                text.FontWeight = System.Windows.FontWeights.Bold;
                text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(text, row);
                System.Windows.Controls.Grid.SetColumn(text, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Element 1 of the expanded PanchHMS template labels column 0 on the first data
                // row, beside the first hour cells.
                text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                table.Children.Add(text);
                // Each pass builds fresh settings with the same fixed date 01/01/2001 and time
                // 00:00:00. Longitude and zone are both 82:30E and TCor is 0. The placeholder
                // latitude 00:00N is overwritten a few lines down by Latitudes[latIndex], so only
                // the latitude differs between passes.
                settings = new DallaRa.SetClass();
                settings.DOB.StrToDtType("01/01/2001");
                settings.TOB.StrToTmType("00:00:00");
                settings.Latitude.StrToLatLongType("00:00N");
                settings.Longitude.StrToLatLongType("82:30E");
                settings.Zone.StrToLatLongType("82:30E");
                settings.City = "Delhi";
                settings.Country = "India";
                settings.TCor = 0;
                settings.Latitude.StrToLatLongType(Latitudes[latIndex]);
                // ActiveSet is cleared and then set to this settings object ahead of SetAstroData
                // and the report call. Keep these three steps in this order when moving them.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = settings;
                Astronomy.SetAstroData();
                // date is copied from DOB by round-tripping it through DateToStr and StrToDtType.
                date.StrToDtType(settings.DOB.DateToStr());
                panchang.CallAscTableReportForPrint(date, out ascTimes, out ascDegrees);
                System.Windows.Controls.Border cellRule;
                // index is not reset between columns. Column c, block b takes its hour from
                // ascTimes[(c - 1) * 24 + b * 6] and its six values from ascDegrees at that index
                // and the five after it. For example, column 2, block 1 reads ascTimes[30] and
                // ascDegrees[30] to [35]. Each pass reads 144 degree values.
                var index = 0;
                for (var dataColumn = 1; dataColumn < 7; dataColumn++)
                {
                    // Each column restarts at firstDataRow, so the six columns fill the same 28
                    // rows side by side.
                    row = firstDataRow;
                    int cellColumn = dataColumn;
                    for (var block = 0; block < 4; block++)
                    {
                        text = new System.Windows.Controls.TextBlock();
                        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        System.Windows.Controls.Grid.SetRow(text, row);
                        System.Windows.Controls.Grid.SetColumn(text, cellColumn);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The time is rounded and parsed, and only its Hour is shown.
                        // TimeUnitLabels[0] follows it in TextFamily05.
                        string cellText = md.FormatMinuteSecondRounded(ascTimes[index]);
                        time.StrToTmType(cellText);
                        run1 = new System.Windows.Documents.Run(time.Hour.ToString() + " ");
                        run1.FontSize = CellFontSize;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run1);

                        run1 = new System.Windows.Documents.Run();
                        run1.Text = TimeUnitLabels[0];
                        run1.FontSize = SmallFontSize2;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily05;
                        text.Inlines.Add(run1);
                        table.Children.Add(text);

                        // Thin rules along the top and bottom of each hour row span all seven
                        // columns. Every data column adds them again at the same rows, so they
                        // overlap.
                        cellRule = new System.Windows.Controls.Border();
                        cellRule.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        cellRule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                        cellRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        cellRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        cellRule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        System.Windows.Controls.Grid.SetRow(cellRule, row);
                        System.Windows.Controls.Grid.SetColumn(cellRule, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(cellRule, 7);
                        table.Children.Add(cellRule);

                        cellRule = new System.Windows.Controls.Border();
                        cellRule.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        cellRule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                        cellRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        cellRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        cellRule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        System.Windows.Controls.Grid.SetRow(cellRule, row);
                        System.Windows.Controls.Grid.SetColumn(cellRule, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(cellRule, 7);
                        table.Children.Add(cellRule);
                        // Six ten-minute rows per block. row advances before each one, so a block
                        // occupies its hour row plus six rows, seven in all.
                        for (var minute = 0; minute < 6; minute++)
                        {
                            row++;
                            // Minute labels 00, 10, 20, 30, 40 and 50 are written only with the
                            // first data column, so column 0 gets one copy rather than six.
                            if (cellColumn == 1)
                            {
                                text = new System.Windows.Controls.TextBlock();
                                text.FontSize = CellFontSize;
                                text.FontFamily = Fonts.TextFamily25;
                                text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                System.Windows.Controls.Grid.SetRow(text, row);
                                System.Windows.Controls.Grid.SetColumn(text, 0);
                                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                text.Text = string.Format("{0:D2}", minute * 10);
                                table.Children.Add(text);
                            }

                            // index advances only here, once per degree cell. That is what moves
                            // the next block's hour read forward by six.
                            cellText = md.FormatZodiacPosition(ascDegrees[index]);
                            index++;
                            text = new System.Windows.Controls.TextBlock();
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;
                            text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            System.Windows.Controls.Grid.SetRow(text, row);
                            System.Windows.Controls.Grid.SetColumn(text, cellColumn);
                            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            text.Text = cellText;
                            table.Children.Add(text);
                        }
                        // Steps past the last ten-minute row so the next block's hour row follows
                        // directly. After four blocks, row is firstDataRow + 28.
                        row++;
                    }
                    // The right edge of the minute column is drawn once, spanning the 28 data
                    // rows.
                    if (cellColumn == 1)
                    {
                        cellRule = new System.Windows.Controls.Border();
                        cellRule.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                        cellRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        cellRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        cellRule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        System.Windows.Controls.Grid.SetRow(cellRule, firstDataRow);
                        System.Windows.Controls.Grid.SetColumn(cellRule, 0);
                        System.Windows.Controls.Grid.SetRowSpan(cellRule, row - firstDataRow);
                        table.Children.Add(cellRule);
                    }
                    // Each data column gets its own right-edge rule spanning the same 28 rows.
                    cellRule = new System.Windows.Controls.Border();
                    cellRule.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                    cellRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    cellRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    cellRule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    System.Windows.Controls.Grid.SetRow(cellRule, firstDataRow);
                    System.Windows.Controls.Grid.SetColumn(cellRule, cellColumn);
                    System.Windows.Controls.Grid.SetRowSpan(cellRule, row - firstDataRow);
                    table.Children.Add(cellRule);
                }
                // After the first latitude only, a heavier 0.5 rule goes at the top of row 33.
                // That row becomes the second caption's first row when the next pass adds it.
                if (latIndex == 0)
                {
                    cellRule = new System.Windows.Controls.Border();
                    cellRule.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0);
                    cellRule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                    cellRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    cellRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    cellRule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    System.Windows.Controls.Grid.SetRow(cellRule, row);
                    System.Windows.Controls.Grid.SetColumn(cellRule, 0);
                    System.Windows.Controls.Grid.SetColumnSpan(cellRule, 7);
                    table.Children.Add(cellRule);
                }
            }
            // A heavier rule at the top of row 2 separates the page title from the first caption.
            var frameRule = new System.Windows.Controls.Border();
            frameRule.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0);
            frameRule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            frameRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            frameRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            frameRule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            System.Windows.Controls.Grid.SetRow(frameRule, 2);
            System.Windows.Controls.Grid.SetColumn(frameRule, 0);
            System.Windows.Controls.Grid.SetColumnSpan(frameRule, 7);
            table.Children.Add(frameRule);
            // The closing rule uses the final row counter left by the second pass and carries both
            // a top and a bottom edge.
            frameRule = new System.Windows.Controls.Border();
            frameRule.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
            frameRule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            frameRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            frameRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            frameRule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(frameRule, row);
            System.Windows.Controls.Grid.SetColumn(frameRule, 0);
            System.Windows.Controls.Grid.SetColumnSpan(frameRule, 7);
            table.Children.Add(frameRule);

            // Without the full frame, left and right side rules start at the first caption row
            // (row 2) and span row + 1 rows.
            if (!BordersEnabled)
            {
                frameRule = new System.Windows.Controls.Border();
                frameRule.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                frameRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frameRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                frameRule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(frameRule, 2);
                System.Windows.Controls.Grid.SetColumn(frameRule, 0);
                System.Windows.Controls.Grid.SetRowSpan(frameRule, row + 1);
                table.Children.Add(frameRule);

                frameRule = new System.Windows.Controls.Border();
                frameRule.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                frameRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frameRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                frameRule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(frameRule, 2);
                System.Windows.Controls.Grid.SetColumn(frameRule, 14);
                System.Windows.Controls.Grid.SetRowSpan(frameRule, row + 1);
                table.Children.Add(frameRule);
            }
            var frame = new System.Windows.Controls.Border();
            // The full border is drawn only when BordersEnabled is set. Otherwise the side rules above stand
            // in for it.
            if (BordersEnabled)
            {
                frame.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                frame.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }

            // ruleRow is 9 for the helper calls. Their end bounds come from the final row counter,
            // so they must run after both latitude passes have added all rows.
            ruleRow = 9;
            printer.AddVerticalRules(ref table, 4, row + 1, ruleRow);
            printer.AddRowRules(ref table, new int[] { 1, 2, 3 }, ruleRow + 1, 3);
            printer.AddRangeRowRules(ref table, 5, ruleRow + 1, row);
            printer.AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);
            // Nesting runs table inside frame, frame inside viewbox, viewbox inside container and
            // container inside Page. The Viewbox scales the whole bordered table together.
            frame.Child = table;
            viewbox.Child = frame;

            container.Children.Add(viewbox);
            Page.Children.Add(container);

            // Puts back the ayanamsa option saved before the reports were computed.
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }
    }
}
