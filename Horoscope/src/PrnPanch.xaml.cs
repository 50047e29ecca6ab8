/*
 * Builds a two-page printed table of festival dates for fifty consecutive years as WPF grids,
 * filling both grids completely before either is placed on a page. Column headings come from
 * localized resource lists and from two festival report calls, matched through English names that
 * also serve as database column names. One database query per year feeds the cells of both pages,
 * so a year sits on the same row index on each. Page one is placed in Page and printed through
 * PrintChartPage; page counters then advance and, unless the page limit is reached, page two is
 * placed in Page on a fresh page.
 */
#pragma warning disable 1591

namespace Horoscope
{

    using DallaRa;
    using System;
    using System.Collections;
    using System.Data;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    
    
    /// <summary>
    /// LeoPrinting
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Builds the two pages of the fifty-year festival table. Page one holds festival names 0
        /// to 5 and page two names 6 to 10. Each page has a title, a location line, the names,
        /// their part labels, lunar-day headings and one row per year. Page one is handed to
        /// PrintChartPage here; page two is only added to Page.
        /// </summary>
        private void BuildPanchangPage7(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            // StartPage, the BaseOffset reset and ApplyPageSize run in this order before any scale
            // is read, so ScaleX and ScaleY are read only after the page size has been applied.
            // The same three steps are repeated before page two.
            this.StartPage();
            this.BaseOffset = 0;
            this.ApplyPageSize(pageWidth, pageHeight);
            // Only the left and top margins go through ScaleHorizontal and ScaleVertical; right
            // and bottom reach the page host's margin as given. pageWidth and pageHeight are
            // multiplied by WidthScale and HeightScale for both grids and both hosts, so all of
            // them share one size.
            double leftOffset = this.ScaleHorizontal(left);
            double topOffset = this.ScaleVertical(top);
            // scale is ScaleX capped at ScaleY and is used only for font sizes. Column
            // widths use ScaleX uncapped, so past ScaleY the columns keep widening while
            // the text does not.
            double scale = this.ScaleX;
            // For example, with ScaleX 1.4 and ScaleY 1.2, scale becomes 1.2: a font base of 10
            // gives (int)12 = 12, while a column of width 37 still becomes 37 × 1.4 = 51.8.
            if ((this.ScaleX > this.ScaleY))
            {
                scale = this.ScaleY;
            }
            // Chart types 0 and 11 take their sizes from the header, sub-header and value bases;
            // every other type uses BaseSize and TitleFontBase. The cast truncates: with BaseSize
            // 12, Padding 1 and scale 1.5, SmallFontSize2 is (int)(14 × 1.5) = 21, and with scale
            // 1.3 it is (int)18.2 = 18.
            if (((this.ChartType != 0) 
                        && (this.ChartType != 11)))
            {
                this.SmallFontSize2 = ((int)(((this.BaseSize + 1) + this.Padding) 
                                * scale));
                this.TitleFontSize = ((int)((this.TitleFontBase + this.Padding) * scale));
                // TitleFontSize2 is the only size in this branch that leaves out Padding; with
                // BaseSize 12 and scale 1.5 it is (int)(10 × 1.5) = 15. It sizes the one-run title
                // of types other than 1 and all lunar-day headings.
                this.TitleFontSize2 = ((int)((this.BaseSize - 2) * scale));
                // CellFontSize sizes the number runs of the location line, the year column, and
                // the day numbers and dashes of the date cells; with BaseSize 12, Padding 1 and
                // scale 1.5 it is (int)(9 × 1.5) = 13.
                this.CellFontSize = ((int)(((this.BaseSize - 4) + this.Padding) 
                                * scale));
            }
            else
            {
                // With BaseSize 12, Padding 1, HeaderFontBase 16 and scale 1.5, SmallFontSize2 is
                // (int)(10 × 1.5) = 15 and TitleFontSize is (int)(15 × 1.5) = 22, the fraction
                // being dropped in both.
                this.SmallFontSize2 = ((int)(((this.BaseSize - 3) + this.Padding) * scale));
                this.TitleFontSize = ((int)((this.HeaderFontBase - 1) * scale));
                // SubHeaderFontBase and ValueBaseSize are read only in this branch, so changing
                // them affects chart types 0 and 11 alone.
                this.TitleFontSize2 = ((int)((this.SubHeaderFontBase - 1) * scale));
                this.CellFontSize = ((int)(((this.ValueBaseSize - 3) + this.Padding) * scale));
            }
            // startDate is read only by the two report calls; the year rows and the titles take
            // their years from yearDate and StartYear instead.
            DtType startDate = new DtType();
            startDate.StrToDtType("01/01/2002");
            Panchang panchang = new Panchang();
            // yearDate holds 1 January of StartYear. Because its day and month are both 1, every
            // cursor built from them is a 1 January, so AddYears never meets a 29 February that
            // would have to be moved.
            DtType yearDate = new DtType();
            // StartYear must lie between 2 and 9950. The cursor below steps back one year, which
            // needs a year of at least 1, and the last row adds 49 years, which must not pass
            // 9999.
            System.DateTime firstDay = new System.DateTime(((int)this.StartYear), 1, 1);
            yearDate.Day = firstDay.Day;
            yearDate.Month = firstDay.Month;
            yearDate.Year = firstDay.Year;
            // The group string, the value 2 and startDate are passed unchanged to both report
            // calls; only the last argument differs between them.
            string festivalGroup = "Sikkha Parv";
            // The report tables are read below with integer keys 0 to Count − 1. A Hashtable
            // returns null for a key it lacks, and calling ToString on that null throws, so the
            // name, date and kind tables need consecutive integer keys starting at 0.
            Hashtable regionNames;
            Hashtable festivalFonts;
            Hashtable regionDates;
            Hashtable festivalDates;
            Hashtable festivalNames;
            Hashtable festivalKinds;
            Hashtable festivalExtras;
            // The first call, with 0, supplies the names and coded lunar days used for the
            // headings. The second, with ChartType, fills regionNames and regionDates and
            // overwrites festivalFonts, festivalKinds and festivalExtras. Both calls use the fixed
            // start date above rather than StartYear, so the headings are the same whichever fifty
            // years the table covers.
            panchang.PanchangYearlyFestivalReport(startDate, festivalGroup, 2, out festivalNames, out festivalFonts, out festivalDates, out festivalKinds, out festivalExtras, 0);
            panchang.PanchangYearlyFestivalReport(startDate, festivalGroup, 2, out regionNames, out festivalFonts, out regionDates, out festivalKinds, out festivalExtras, this.ChartType);
            // Both grids get the same explicit size as the page host, pageWidth × WidthScale by
            // pageHeight × HeightScale, before any column or row is added.
            Grid firstTable = new Grid();
            firstTable.Width = (pageWidth * this.WidthScale);
            firstTable.Height = (pageHeight * this.HeightScale);
            // The seventeen column widths add up to 640, so the columns of page one together are
            // 640 × ScaleX wide; column 0 holds the years and columns 1 to 16 the dates.
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength((31 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((37 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((39 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((37 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((38 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((37 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((38 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((38 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((38 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((38 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((37 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((38 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((37 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((38 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((39 * this.ScaleX));
            firstTable.ColumnDefinitions.Add(column);
            Grid secondTable = new Grid();
            secondTable.Width = (pageWidth * this.WidthScale);
            secondTable.Height = (pageHeight * this.HeightScale);
            // The sixteen widths of page two also add up to 640, so both pages share one total
            // width although page two has one column fewer and most of its columns are wider.
            column = new ColumnDefinition();
            column.Width = new GridLength((32 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((42 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((42 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((42 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((42 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((40 * this.ScaleX));
            secondTable.ColumnDefinitions.Add(column);
            // Both row counters start at −1 and each RowDefinition added is followed by one
            // increment, so a counter always holds the index of the last row added to its grid.
            TextBlock block;
            int firstRow = -1;
            int secondRow = -1;
            // pageHost is a grid of one row and one column whose margin positions the page
            // content; the Viewbox placed in that single cell carries the table and stretches it
            // to the host's size.
            Grid pageHost = new Grid();
            pageHost.RowDefinitions.Add(new RowDefinition());
            pageHost.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            pageHost.Margin = new Thickness(leftOffset, topOffset, right, bottom);
            pageHost.Width = (pageWidth * this.WidthScale);
            pageHost.Height = (pageHeight * this.HeightScale);
            pageHost.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            firstTable.RowDefinitions.Add(new RowDefinition());
            // Two rows are added before the title is placed at firstRow - 1 = 0 with a span of 2,
            // so the title fills rows 0 and 1.
            firstRow = (firstRow + 1);
            firstTable.RowDefinitions.Add(new RowDefinition());
            firstRow = (firstRow + 1);
            block = new TextBlock();
            block.FontWeight = FontWeights.Bold;
            block.HorizontalAlignment = HorizontalAlignment.Center;
            block.VerticalAlignment = VerticalAlignment.Center;
            // The title block is bold and centred, with LeftMargin and RightMargin kept clear on
            // each side; its runs set their own sizes and fonts, so the block itself sets neither.
            block.Margin = new Thickness(this.LeftMargin, 0, this.RightMargin, 0);
            Grid.SetRow(block, (firstRow - 1));
            Grid.SetRowSpan(block, 2);
            Grid.SetColumn(block, 0);
            Grid.SetColumnSpan(block, 17);
            // Chart type 1 builds the title from separate runs so that the two years use the
            // number font at 3 points smaller. Other types put the whole title in one run at
            // TitleFontSize2. Page two repeats this and differs only in taking entry 17 instead of
            // 16 from the first resource list.
            if ((this.ChartType == 1))
            {
                Run run = new Run();
                run.FontSize = this.TitleFontSize;
                run.FontFamily = this.Fonts.HeadingFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // The first run joins entry 16 of the first list, Separator and entry 3 of the
                // second list with single spaces and ends in a space, so the first year run
                // follows without a leading space of its own.
                run.Text = (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchSankrantiRpt"), ref this.LanguageManager)[16] 
                            + (" " 
                            + (this.Separator 
                            + (" " 
                            + (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[3] + " ")))));
                block.Inlines.Add(run);
                run = new Run();
                run.FontSize = (this.TitleFontSize - 3);
                run.FontFamily = this.Fonts.NumberFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // For StartYear 2010 the two number runs read "2010 " and "2059 ", with entry 5 of
                // the second list between them and entries 4 and 6 after them.
                run.Text = (yearDate.Year + " ");
                block.Inlines.Add(run);
                run = new Run();
                run.FontSize = this.TitleFontSize;
                run.FontFamily = this.Fonts.HeadingFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[5] + " ");
                block.Inlines.Add(run);
                run = new Run();
                run.FontSize = (this.TitleFontSize - 3);
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = this.Fonts.NumberFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = ((yearDate.Year + 49) + " ");
                block.Inlines.Add(run);
                run = new Run();
                run.FontSize = this.TitleFontSize;
                run.FontFamily = this.Fonts.HeadingFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[4] 
                            + (" " + GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[6]));
                block.Inlines.Add(run);
                firstTable.Children.Add(block);
            }
            else
            {
                Run run = new Run();
                run.FontSize = this.TitleFontSize2;
                run.FontFamily = this.Fonts.HeadingFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // For StartYear 2010 this run reads entry 0 of the festival list, " - ", tKPTable
                // entry 8, entry 3 of the report list, 2010, tKPTable entry 9 and 2059, separated
                // by single spaces. The end year sits inside string concatenation, so its
                // parentheses are what keep 2010 + 49 a number; without them the text would read
                // 201049.
                run.Text = (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnFestivalList"), ref this.LanguageManager)[0] 
                            + (" - " 
                            + (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("tKPTable"), ref this.LanguageManager)[8] 
                            + (" " 
                            + (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[3] 
                            + (" " 
                            + (yearDate.Year + (" " 
                            + (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("tKPTable"), ref this.LanguageManager)[9] 
                            + (" " + (yearDate.Year + 49)))))))))));
                block.Inlines.Add(run);
                firstTable.Children.Add(block);
            }
            // Page two's title rows 0 and 1 are added the same way, with secondRow reaching 1
            // before the title takes secondRow − 1 = 0.
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow = (secondRow + 1);
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow = (secondRow + 1);
            block = new TextBlock();
            block.FontWeight = FontWeights.Bold;
            block.HorizontalAlignment = HorizontalAlignment.Center;
            block.VerticalAlignment = VerticalAlignment.Center;
            block.Margin = new Thickness(this.LeftMargin, 0, this.RightMargin, 0);
            Grid.SetRow(block, (secondRow - 1));
            Grid.SetRowSpan(block, 2);
            Grid.SetColumn(block, 0);
            Grid.SetColumnSpan(block, 17);
            if ((this.ChartType == 1))
            {
                Run run = new Run();
                run.FontSize = this.TitleFontSize;
                run.FontFamily = this.Fonts.HeadingFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchSankrantiRpt"), ref this.LanguageManager)[17] 
                            + (" " 
                            + (this.Separator 
                            + (" " 
                            + (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[3] + " ")))));
                block.Inlines.Add(run);
                run = new Run();
                run.FontSize = (this.TitleFontSize - 3);
                run.FontFamily = this.Fonts.NumberFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = (yearDate.Year + " ");
                block.Inlines.Add(run);
                run = new Run();
                run.FontSize = this.TitleFontSize;
                run.FontFamily = this.Fonts.HeadingFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[5] + " ");
                block.Inlines.Add(run);
                run = new Run();
                run.FontSize = (this.TitleFontSize - 3);
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = this.Fonts.NumberFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = ((yearDate.Year + 49) + " ");
                block.Inlines.Add(run);
                run = new Run();
                run.FontSize = this.TitleFontSize;
                run.FontFamily = this.Fonts.HeadingFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[4] 
                            + (" " + GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[6]));
                block.Inlines.Add(run);
                secondTable.Children.Add(block);
            }
            else
            {
                Run run = new Run();
                run.FontSize = this.TitleFontSize2;
                run.FontFamily = this.Fonts.HeadingFamily;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnFestivalList"), ref this.LanguageManager)[0] 
                            + (" - " 
                            + (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("tKPTable"), ref this.LanguageManager)[8] 
                            + (" " 
                            + (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[3] 
                            + (" " 
                            + (yearDate.Year + (" " 
                            + (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("tKPTable"), ref this.LanguageManager)[9] 
                            + (" " + (yearDate.Year + 49)))))))))));
                block.Inlines.Add(run);
                secondTable.Children.Add(block);
            }
            // The place text is picked by the same ChartType test as the font sizes.
            string text = "Amritsar";
            if (((this.ChartType != 0) 
                        && (this.ChartType != 11)))
            {
                text = "ve`rlj";
            }
            // Row 2 holds the location line on both grids, built from five runs: the place text
            // with separatorText and label 7 of lBirthDetails, a fixed number run, direction label
            // 0 with label 8, a second fixed number run, and direction label 2.
            firstTable.RowDefinitions.Add(new RowDefinition());
            firstRow = (firstRow + 1);
            block = new TextBlock();
            block.HorizontalAlignment = HorizontalAlignment.Center;
            block.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(block, firstRow);
            Grid.SetColumn(block, 0);
            Grid.SetColumnSpan(block, 17);
            Run args = new Run();
            // Label runs use SmallFontSize2 in the text font, while the numeric runs between them
            // use CellFontSize in the number font; all five are bold and use the primary colour.
            args.FontSize = this.SmallFontSize2;
            args.FontWeight = FontWeights.Bold;
            args.FontFamily = this.Fonts.TextFamily;
            args.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            args.Text = (text + (this.separatorText 
                        + (" " 
                        + GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("lBirthDetails"), ref this.LanguageManager)[7])));
            block.Inlines.Add(args);
            args = new Run();
            args.FontSize = this.CellFontSize;
            args.FontWeight = FontWeights.Bold;
            args.FontFamily = this.Fonts.NumberFamily;
            args.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            // The two numeric runs are fixed text, printed in the number font between the label
            // runs, and do not change with the place text.
            args.Text = " : 31:35 ";
            block.Inlines.Add(args);
            args = new Run();
            args.FontSize = this.SmallFontSize2;
            args.FontWeight = FontWeights.Bold;
            args.FontFamily = this.Fonts.TextFamily;
            args.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            args.Text = (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("DirectionLabels"), ref this.LanguageManager)[0] + (" " 
                        + GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("lBirthDetails"), ref this.LanguageManager)[8]));
            block.Inlines.Add(args);
            args = new Run();
            args.FontSize = this.CellFontSize;
            args.FontWeight = FontWeights.Bold;
            args.FontFamily = this.Fonts.NumberFamily;
            args.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            args.Text = " : 74:56 ";
            block.Inlines.Add(args);
            args = new Run();
            args.FontSize = this.SmallFontSize2;
            args.FontWeight = FontWeights.Bold;
            args.FontFamily = this.Fonts.TextFamily;
            args.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            args.Text = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("DirectionLabels"), ref this.LanguageManager)[2];
            block.Inlines.Add(args);
            firstTable.Children.Add(block);
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow = (secondRow + 1);
            block = new TextBlock();
            block.HorizontalAlignment = HorizontalAlignment.Center;
            block.VerticalAlignment = VerticalAlignment.Center;
            // firstRow is also 2 at this point, the same as secondRow, so the page two location
            // line lands in row 2 just as on page one.
            Grid.SetRow(block, firstRow);
            Grid.SetColumn(block, 0);
            Grid.SetColumnSpan(block, 17);
            args = new Run();
            args.FontSize = this.SmallFontSize2;
            args.FontWeight = FontWeights.Bold;
            args.FontFamily = this.Fonts.TextFamily;
            args.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            args.Text = (text + (this.separatorText 
                        + (" " 
                        + GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("lBirthDetails"), ref this.LanguageManager)[7])));
            block.Inlines.Add(args);
            args = new Run();
            args.FontSize = this.CellFontSize;
            args.FontWeight = FontWeights.Bold;
            args.FontFamily = this.Fonts.NumberFamily;
            args.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            args.Text = " : 31:35 ";
            block.Inlines.Add(args);
            args = new Run();
            args.FontSize = this.SmallFontSize2;
            args.FontWeight = FontWeights.Bold;
            args.FontFamily = this.Fonts.TextFamily;
            args.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            args.Text = (GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("DirectionLabels"), ref this.LanguageManager)[0] + (" " 
                        + GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("lBirthDetails"), ref this.LanguageManager)[8]));
            block.Inlines.Add(args);
            args = new Run();
            args.FontSize = this.CellFontSize;
            args.FontWeight = FontWeights.Bold;
            args.FontFamily = this.Fonts.NumberFamily;
            args.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            args.Text = " : 74:56 ";
            block.Inlines.Add(args);
            args = new Run();
            args.FontSize = this.SmallFontSize2;
            args.FontWeight = FontWeights.Bold;
            args.FontFamily = this.Fonts.TextFamily;
            args.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            args.Text = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("DirectionLabels"), ref this.LanguageManager)[2];
            block.Inlines.Add(args);
            secondTable.Children.Add(block);
            // Row 3 is added before the names are loaded and row 4 just after; the name cells then
            // sit at firstRow − 1 = 3 with a span of 2.
            firstTable.RowDefinitions.Add(new RowDefinition());
            firstRow = (firstRow + 1);
            // Overwrites the Latitudes field with the localized festival names. The rest of this
            // method reads indexes 0 to 10 from it.
            this.Latitudes = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnSikkhaName"), ref this.LanguageManager);
            firstTable.RowDefinitions.Add(new RowDefinition());
            firstRow = (firstRow + 1);
            // col is advanced first in each pass and ends on the last column used by the previous
            // name, so name 0 begins at column 1 with column 0 left for the year.
            int col = 0;
            for (int nameIndex = 0; (nameIndex < 6); nameIndex = (nameIndex + 1))
            {
                col = (col + 1);
                block = new TextBlock();
                // Name cells are bold, wrapped and centred, so a long name breaks onto more lines
                // inside its two or three fixed-width columns rather than widening them.
                block.FontSize = this.SmallFontSize2;
                block.FontWeight = FontWeights.Bold;
                block.TextWrapping = TextWrapping.Wrap;
                block.TextAlignment = TextAlignment.Center;
                block.FontFamily = this.Fonts.TextFamily;
                block.HorizontalAlignment = HorizontalAlignment.Center;
                block.VerticalAlignment = VerticalAlignment.Center;
                block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(block, (firstRow - 1));
                Grid.SetRowSpan(block, 2);
                Grid.SetColumn(block, col);
                // Names 0 and 5 span two columns and the others three, so names start at columns
                // 1, 3, 6, 9, 12 and 15. That gives 2 + 4 × 3 + 2 = 16 festival columns, which
                // with the year column are the 17 columns defined for firstTable.
                if (((nameIndex == 0) 
                            || (nameIndex == 5)))
                {
                    Grid.SetColumnSpan(block, 2);
                    col = (col + 1);
                }
                else
                {
                    Grid.SetColumnSpan(block, 3);
                    col = (col + 2);
                }
                // Indexes 0 to 5 of Latitudes give the page one names in order, so their order in
                // the resource must match englishNames, from which the date columns are built.
                block.Text = this.Latitudes[nameIndex];
                firstTable.Children.Add(block);
            }
            // Rows 3 and 4 are added to page two before its names, putting them at secondRow − 1 =
            // 3 like page one.
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow = (secondRow + 1);
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow = (secondRow + 1);
            col = 0;
            // Page two has five names of three parts each, starting at columns 1, 4, 7, 10 and 13.
            // That is 15 festival columns plus the year column, matching the 16 columns of
            // secondTable. The names come from Latitudes 6 to 10, so Latitudes needs 11 entries.
            for (int nameIndex = 0; (nameIndex < 5); nameIndex = (nameIndex + 1))
            {
                // For page two, col becomes 1, 4, 7, 10 and 13 at each name start, advancing by 1
                // before and 2 after each name.
                col = (col + 1);
                block = new TextBlock();
                block.FontSize = this.SmallFontSize2;
                block.FontWeight = FontWeights.Bold;
                block.TextWrapping = TextWrapping.Wrap;
                block.TextAlignment = TextAlignment.Center;
                block.FontFamily = this.Fonts.TextFamily;
                block.HorizontalAlignment = HorizontalAlignment.Center;
                block.VerticalAlignment = VerticalAlignment.Center;
                block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(block, (secondRow - 1));
                Grid.SetRowSpan(block, 2);
                Grid.SetColumn(block, col);
                Grid.SetColumnSpan(block, 3);
                col = (col + 2);
                block.Text = this.Latitudes[(nameIndex + 6)];
                secondTable.Children.Add(block);
            }
            // Rows 5 and 6 carry the part labels. The column 0 cell over the years spans both and
            // repeats entry 3 of the report list used in the titles; it is bold like the names,
            // while the part labels are not.
            firstTable.RowDefinitions.Add(new RowDefinition());
            firstRow = (firstRow + 1);
            firstTable.RowDefinitions.Add(new RowDefinition());
            firstRow = (firstRow + 1);
            block = new TextBlock();
            block.FontSize = this.SmallFontSize2;
            block.FontWeight = FontWeights.Bold;
            block.TextWrapping = TextWrapping.Wrap;
            block.TextAlignment = TextAlignment.Center;
            block.FontFamily = this.Fonts.TextFamily;
            block.HorizontalAlignment = HorizontalAlignment.Center;
            block.VerticalAlignment = VerticalAlignment.Center;
            block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(block, (firstRow - 1));
            Grid.SetRowSpan(block, 2);
            Grid.SetColumn(block, 0);
            block.Text = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[3];
            firstTable.Children.Add(block);
            block = new TextBlock();
            block.FontSize = this.SmallFontSize2;
            block.TextWrapping = TextWrapping.Wrap;
            block.TextAlignment = TextAlignment.Center;
            block.FontFamily = this.Fonts.TextFamily;
            block.HorizontalAlignment = HorizontalAlignment.Center;
            block.VerticalAlignment = VerticalAlignment.Top;
            block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(block, (firstRow - 1));
            Grid.SetRowSpan(block, 2);
            // Columns 1, 2, 15 and 16 carry the fixed part labels 0, 2, 0 and 1, so name 0 has no
            // part 1 and name 5 has no part 2. This layout agrees with the skips only while
            // English name 0 contains "Guru Nanak" and English name 5 contains "Guru Grinth".
            Grid.SetColumn(block, 1);
            block.Text = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnSikkhaGuryai"), ref this.LanguageManager)[0];
            firstTable.Children.Add(block);
            block = new TextBlock();
            block.FontSize = this.SmallFontSize2;
            block.TextWrapping = TextWrapping.Wrap;
            block.TextAlignment = TextAlignment.Center;
            block.FontFamily = this.Fonts.TextFamily;
            block.HorizontalAlignment = HorizontalAlignment.Center;
            block.VerticalAlignment = VerticalAlignment.Top;
            block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(block, (firstRow - 1));
            Grid.SetRowSpan(block, 2);
            Grid.SetColumn(block, 2);
            // Column 2 shows label 2, so name 0 reads label 0 then label 2, and name 5 in columns
            // 15 and 16 reads label 0 then label 1. Part labels are top-aligned, unlike the
            // centred names above them.
            block.Text = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnSikkhaGuryai"), ref this.LanguageManager)[2];
            firstTable.Children.Add(block);
            block = new TextBlock();
            block.FontSize = this.SmallFontSize2;
            block.TextWrapping = TextWrapping.Wrap;
            block.TextAlignment = TextAlignment.Center;
            block.FontFamily = this.Fonts.TextFamily;
            block.HorizontalAlignment = HorizontalAlignment.Center;
            block.VerticalAlignment = VerticalAlignment.Top;
            block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(block, (firstRow - 1));
            Grid.SetRowSpan(block, 2);
            Grid.SetColumn(block, 15);
            block.Text = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnSikkhaGuryai"), ref this.LanguageManager)[0];
            firstTable.Children.Add(block);
            block = new TextBlock();
            block.FontSize = this.SmallFontSize2;
            block.TextWrapping = TextWrapping.Wrap;
            block.TextAlignment = TextAlignment.Center;
            block.FontFamily = this.Fonts.TextFamily;
            block.HorizontalAlignment = HorizontalAlignment.Center;
            block.VerticalAlignment = VerticalAlignment.Top;
            block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(block, (firstRow - 1));
            Grid.SetRowSpan(block, 2);
            Grid.SetColumn(block, 16);
            block.Text = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnSikkhaGuryai"), ref this.LanguageManager)[1];
            firstTable.Children.Add(block);
            // Part labels cycle through 0, 1 and 2 across columns 3 to 14, four groups of three,
            // matching names 1 to 4.
            col = 2;
            for (int group = 0; (group < 4); group = (group + 1))
            {
                for (int part = 0; (part < 3); part = (part + 1))
                {
                    col = (col + 1);
                    block = new TextBlock();
                    block.FontSize = this.SmallFontSize2;
                    block.TextWrapping = TextWrapping.Wrap;
                    block.TextAlignment = TextAlignment.Center;
                    block.FontFamily = this.Fonts.TextFamily;
                    block.HorizontalAlignment = HorizontalAlignment.Center;
                    block.VerticalAlignment = VerticalAlignment.Top;
                    block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    Grid.SetRow(block, (firstRow - 1));
                    Grid.SetRowSpan(block, 2);
                    Grid.SetColumn(block, col);
                    block.Text = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnSikkhaGuryai"), ref this.LanguageManager)[part];
                    firstTable.Children.Add(block);
                }
            }
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow = (secondRow + 1);
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow = (secondRow + 1);
            // col restarts at 0 and the column 0 heading for page two is placed before the loop
            // advances col, so the first part label lands in column 1.
            col = 0;
            block = new TextBlock();
            block.FontSize = this.SmallFontSize2;
            block.FontWeight = FontWeights.Bold;
            block.TextWrapping = TextWrapping.Wrap;
            block.TextAlignment = TextAlignment.Center;
            block.FontFamily = this.Fonts.TextFamily;
            block.HorizontalAlignment = HorizontalAlignment.Center;
            block.VerticalAlignment = VerticalAlignment.Center;
            block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(block, (secondRow - 1));
            Grid.SetRowSpan(block, 2);
            Grid.SetColumn(block, 0);
            block.Text = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnPanchEkadashiRpt"), ref this.LanguageManager)[3];
            secondTable.Children.Add(block);
            // Page two part labels fill columns 1 to 15 as five groups of three.
            for (int group = 0; (group < 5); group = (group + 1))
            {
                for (int part = 0; (part < 3); part = (part + 1))
                {
                    col = (col + 1);
                    block = new TextBlock();
                    block.FontSize = this.SmallFontSize2;
                    block.TextWrapping = TextWrapping.Wrap;
                    block.TextAlignment = TextAlignment.Center;
                    block.FontFamily = this.Fonts.TextFamily;
                    block.HorizontalAlignment = HorizontalAlignment.Center;
                    block.VerticalAlignment = VerticalAlignment.Top;
                    block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    Grid.SetRow(block, (secondRow - 1));
                    Grid.SetRowSpan(block, 2);
                    Grid.SetColumn(block, col);
                    // Page two has no skipped parts, so every one of its fifteen festival columns
                    // gets a label.
                    block.Text = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PrnSikkhaGuryai"), ref this.LanguageManager)[part];
                    secondTable.Children.Add(block);
                }
            }
            // Rows 7 and 8 are added to both grids before any lunar-day heading is placed; each
            // heading then takes row index − 1 = 7 with a span of 2, and the date rows begin at 9.
            firstTable.RowDefinitions.Add(new RowDefinition());
            firstRow = (firstRow + 1);
            firstTable.RowDefinitions.Add(new RowDefinition());
            firstRow = (firstRow + 1);
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow = (secondRow + 1);
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow = (secondRow + 1);
            // Keys are built from the English names whatever the display language, because they
            // are matched against report names and used as database column names. The English
            // lists must therefore keep the same order as the localized ones used for display.
            ResourceManager english = GlobalState.GetLanguageResourceManager("English");
            string key = "";
            // englishNames and englishParts are indexed like Latitudes and the localized part
            // labels, so the same name index and part address the same festival in the printed
            // heading and in the key.
            string[] englishNames = GlobalState.ExpandTemplateSegments(english.GetString("PrnSikkhaName"), ref english);
            string[] englishParts = GlobalState.ExpandTemplateSegments(english.GetString("PrnSikkhaGuryai"), ref english);
            // tithiNames comes from the display language and gives the heading's second line;
            // lunar day t shows tithiNames[t − 1].
            string[] tithiNames = GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("PanchKaranTithiNm"), ref this.LanguageManager);
            GlobalState.ExpandTemplateSegments(this.LanguageManager.GetString("TablesPakshaNm"), ref this.LanguageManager);
            text = "";
            col = 0;
            // signIndex, dayIndex and tithi are shared by both heading loops; each match
            // overwrites all three before reading them, so nothing carries over from one column to
            // the next.
            int signIndex = 0;
            int dayIndex = 0;
            int tithi = 0;
            // Six names of three parts each give 18 keys; when the two skip tests each remove one
            // part, 16 headings remain for columns 1 to 16.
            for (int nameIndex = 0; (nameIndex < 6); nameIndex = (nameIndex + 1))
            {
                for (int part = 0; (part < 3); part = (part + 1))
                {
                    // A key joins the English name and part with one space, for example name "N"
                    // and part "P" give "N P"; the same key with underscores later names the
                    // database column.
                    key = (englishNames[nameIndex] + (" " + englishParts[part]));
                    // Part 1 of the Guru Nanak name and part 2 of the Guru Grinth name have no
                    // column. The same two tests are repeated in both date loops and must stay
                    // identical everywhere, or the date cells drift away from their headings.
                    if (((englishNames[nameIndex].Contains("Guru Nanak") 
                                == false) 
                                || (part != 1)))
                    {
                        if (((englishNames[nameIndex].Contains("Guru Grinth") 
                                    == false) 
                                    || (part != 2)))
                        {
                            // The scan restarts at entry 0 for every key. A key with no matching
                            // entry places no heading and leaves col unchanged, so the next
                            // heading found takes that column.
                            for (int entry = 0; (entry < festivalNames.Count); entry = (entry + 1))
                            {
                                text = "";
                                if ((festivalNames[entry].ToString() == key))
                                {
                                    // festivalKinds was last filled by the second report call, but
                                    // festivalNames comes from the first, so reading both at the
                                    // same entry index assumes both calls list festivals in the
                                    // same order. Only the first entry whose name equals the key
                                    // is checked. If its kind is not 2, the search stops and the
                                    // column gets no lunar-day heading. Because col does not
                                    // advance in that case, every later heading lands one column
                                    // further left.
                                    if ((Convert.ToInt32(festivalKinds[entry]) != 2))
                                    {
                                        break;
                                    }
                                    // Convert.ToInt32 accepts the stored value whether the table
                                    // holds it as a number or as numeric text; text that is not a
                                    // number throws a FormatException.
                                    tithi = Convert.ToInt32(festivalDates[entry]);
                                    // The stored value packs sign and day as sign * 100 + day. For
                                    // example, 305 splits into sign 3 and day 5 and shows
                                    // SignNames3[2] with PakshaTableNames[0]. 320 splits into sign
                                    // 3 and day 20 and shows SignNames3[3] with
                                    // PakshaTableNames[1]. So for the same stored sign, the
                                    // second-half name is one index ahead of the first-half name.
                                    signIndex = Convert.ToInt32(Math.Floor((tithi / 100d)));
                                    dayIndex = Convert.ToInt32((tithi % 100));
                                    // Days above 15 use the stored sign index directly, with 12
                                    // wrapped to 0, so SignNames3 only needs indexes 0 to 11. If
                                    // the remainder by 15 comes out 0, as for day 30, the lunar
                                    // day becomes 16 and the month name is shown without a paksha
                                    // name.
                                    if ((dayIndex > 15))
                                    {
                                        if ((signIndex == 12))
                                        {
                                            signIndex = 0;
                                        }
                                        // For day 20 the remainder is 5, so the heading shows
                                        // SignNames3 at the stored sign with the second paksha
                                        // name, and tithiNames[4] on the second line.
                                        tithi = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(dayIndex, 15f));
                                        if ((tithi == 0))
                                        {
                                            tithi = 16;
                                            text = this.SignNames3[signIndex];
                                        }
                                        else
                                        {
                                            text = (this.SignNames3[signIndex] + (" " + this.PakshaTableNames[1]));
                                        }
                                    }
                                    else
                                    {
                                        // Days up to 15 index SignNames3 with sign - 1, so a
                                        // stored sign here must be 1 to 12; 12 maps to index 11. A
                                        // remainder of 0 (day 15) becomes lunar day 15 and again
                                        // shows the month name alone.
                                        tithi = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(dayIndex, 15f));
                                        // For day 7 the remainder is 7, giving SignNames3[sign −
                                        // 1] with the first paksha name and tithiNames[6]. A
                                        // stored day of 0 also leaves remainder 0 and is shown as
                                        // lunar day 15 with the month name alone.
                                        if ((tithi == 0))
                                        {
                                            tithi = 15;
                                            text = this.SignNames3[(signIndex - 1)];
                                        }
                                        else
                                        {
                                            text = (this.SignNames3[(signIndex - 1)] + (" " + this.PakshaTableNames[0]));
                                        }
                                    }
                                    // The heading's second line is the lunar-day name. tithi runs
                                    // from 1 to 16 after the mapping above, so tithiNames needs at
                                    // least 16 entries.
                                    text = (text + ("\r\n" + tithiNames[(tithi - 1)]));
                                    col = (col + 1);
                                    block = new TextBlock();
                                    // Headings use TitleFontSize2 without bold, and the CR LF
                                    // joining the two lines starts a new line inside the
                                    // TextBlock, so each heading takes two lines within rows 7 and
                                    // 8.
                                    block.FontSize = this.TitleFontSize2;
                                    block.FontFamily = this.Fonts.TextFamily;
                                    block.HorizontalAlignment = HorizontalAlignment.Center;
                                    block.TextWrapping = TextWrapping.Wrap;
                                    block.TextAlignment = TextAlignment.Center;
                                    block.VerticalAlignment = VerticalAlignment.Center;
                                    block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                    Grid.SetRow(block, (firstRow - 1));
                                    Grid.SetRowSpan(block, 2);
                                    Grid.SetColumn(block, col);
                                    block.Text = text;
                                    firstTable.Children.Add(block);
                                    // The break stops the scan after the first match, so each key
                                    // yields at most one heading.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // col restarts at 0 so page two headings start in column 1. This loop has no skip
            // tests, so all fifteen keys of names 6 to 10 are looked up.
            col = 0;
            for (int nameIndex = 6; (nameIndex < 11); nameIndex = (nameIndex + 1))
            {
                for (int part = 0; (part < 3); part = (part + 1))
                {
                    key = (englishNames[nameIndex] + (" " + englishParts[part]));
                    // Page two headings take the first entry whose name matches the key, with no
                    // kind check.
                    for (int entry = 0; (entry < festivalNames.Count); entry = (entry + 1))
                    {
                        text = "";
                        if ((festivalNames[entry].ToString() == key))
                        {
                            // The decoding below repeats the page one branch line for line; a
                            // change to how the packed value is read has to be made in both
                            // copies.
                            tithi = Convert.ToInt32(festivalDates[entry]);
                            signIndex = Convert.ToInt32(Math.Floor((tithi / 100d)));
                            dayIndex = Convert.ToInt32((tithi % 100));
                            if ((dayIndex > 15))
                            {
                                if ((signIndex == 12))
                                {
                                    signIndex = 0;
                                }
                                tithi = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(dayIndex, 15f));
                                if ((tithi == 0))
                                {
                                    tithi = 16;
                                    text = this.SignNames3[signIndex];
                                }
                                else
                                {
                                    text = (this.SignNames3[signIndex] + (" " + this.PakshaTableNames[1]));
                                }
                            }
                            else
                            {
                                tithi = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(dayIndex, 15f));
                                if ((tithi == 0))
                                {
                                    tithi = 15;
                                    text = this.SignNames3[(signIndex - 1)];
                                }
                                else
                                {
                                    text = (this.SignNames3[(signIndex - 1)] + (" " + this.PakshaTableNames[0]));
                                }
                            }
                            text = (text + ("\r\n" + tithiNames[(tithi - 1)]));
                            // Headings fill columns 1 to 15 in key order when every key finds a
                            // match.
                            col = (col + 1);
                            block = new TextBlock();
                            block.FontSize = this.TitleFontSize2;
                            block.FontFamily = this.Fonts.TextFamily;
                            block.HorizontalAlignment = HorizontalAlignment.Center;
                            block.TextWrapping = TextWrapping.Wrap;
                            block.TextAlignment = TextAlignment.Center;
                            block.VerticalAlignment = VerticalAlignment.Center;
                            block.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                            Grid.SetRow(block, (secondRow - 1));
                            Grid.SetRowSpan(block, 2);
                            Grid.SetColumn(block, col);
                            block.Text = text;
                            secondTable.Children.Add(block);
                            break;
                        }
                    }
                }
            }
            // Adds 50 rows to each grid, rows 9 to 58, below the 9 header rows: 0 and 1 for the
            // title, 2 for location, 3 and 4 for names, 5 and 6 for part labels, 7 and 8 for lunar
            // days.
            int yearCount = 50;
            for (int rowIndex = 0; (rowIndex < yearCount); rowIndex = (rowIndex + 1))
            {
                firstTable.RowDefinitions.Add(new RowDefinition());
                secondTable.RowDefinitions.Add(new RowDefinition());
            }
            // The cursor starts one year early and each pass adds a year before use, so the first
            // row shows StartYear and the last shows StartYear + 49. The "+ 49" in both titles
            // must change if yearCount does.
            System.DateTime yearCursor = new System.DateTime((yearDate.Year - 1), yearDate.Month, yearDate.Day);
            // Three passes walk the same 50 rows: years on page one, years on page two, then the
            // date cells of both pages. savedRow holds the last header row (8) so each pass can
            // restart from it.
            int savedRow = firstRow;
            for (int yearIndex = 0; (yearIndex < yearCount); yearIndex = (yearIndex + 1))
            {
                // AddYears is applied before the year is written, so for StartYear 2010 the first
                // pass shows 2010 in row 9 and the fiftieth shows 2059 in row 58.
                yearCursor = yearCursor.AddYears(1);
                firstRow = (firstRow + 1);
                block = new TextBlock();
                block.FontSize = this.CellFontSize;
                block.FontFamily = this.Fonts.NumberFamily;
                // Year numbers use DegreeColor, set apart from the TextColor of the date cells, in
                // the number font at CellFontSize.
                block.Foreground = new SolidColorBrush(GlobalState.Palette.DegreeColor);
                Grid.SetRow(block, firstRow);
                Grid.SetColumn(block, 0);
                block.HorizontalAlignment = HorizontalAlignment.Center;
                block.VerticalAlignment = VerticalAlignment.Center;
                block.Text = yearCursor.Year.ToString();
                firstTable.Children.Add(block);
            }
            // The cursor and firstRow are reset for the date pass, and savedRow is reused to hold
            // secondRow, which is also 8 because both grids gained the same nine header rows.
            yearCursor = new System.DateTime((yearDate.Year - 1), yearDate.Month, yearDate.Day);
            firstRow = savedRow;
            savedRow = secondRow;
            for (int yearIndex = 0; (yearIndex < yearCount); yearIndex = (yearIndex + 1))
            {
                yearCursor = yearCursor.AddYears(1);
                secondRow = (secondRow + 1);
                block = new TextBlock();
                block.FontSize = this.CellFontSize;
                block.FontFamily = this.Fonts.NumberFamily;
                block.Foreground = new SolidColorBrush(GlobalState.Palette.DegreeColor);
                Grid.SetRow(block, secondRow);
                Grid.SetColumn(block, 0);
                block.HorizontalAlignment = HorizontalAlignment.Center;
                block.VerticalAlignment = VerticalAlignment.Center;
                block.Text = yearCursor.Year.ToString();
                secondTable.Children.Add(block);
            }
            // After this reset both counters are 8 and the cursor is one year before StartYear,
            // the same state the page one year pass started from.
            yearCursor = new System.DateTime((yearDate.Year - 1), yearDate.Month, yearDate.Day);
            secondRow = savedRow;
            // These are replaced for every cell that shows dates, so nothing built for one cell
            // ends up in another.
            Run dateRun = new Run();
            TextBlock multiDateBlock = new TextBlock();
            DataTable festivalTable;
            string[] dateList;
            string[] dateParts = new string[4];
            System.DateTime festivalDate;
            Viewbox dateViewbox = new Viewbox();
            for (int yearIndex = 0; (yearIndex < yearCount); yearIndex = (yearIndex + 1))
            {
                // Both counters advance together, so a year sits at the same row index on both
                // pages, and one query serves both.
                firstRow = (firstRow + 1);
                secondRow = (secondRow + 1);
                col = 0;
                yearCursor = yearCursor.AddYears(1);
                // Only Rows[0] of the result is read, so a year with several rows shows the first
                // one's values and a year with none prints "-----" in every cell. The query text
                // is the fixed table name with the year number appended.
                festivalTable = DBModule.GetDataTable(("Select * from Festival_Sikkha_Delhi where year=" + yearCursor.Year), "LeoMaster", true);
                for (int nameIndex = 0; (nameIndex < 6); nameIndex = (nameIndex + 1))
                {
                    for (int part = 0; (part < 3); part = (part + 1))
                    {
                        // A block is made for every part, but a skipped part's block is never
                        // added to the grid. Page one cells keep a one-unit right margin.
                        block = new TextBlock();
                        block.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                        block.HorizontalAlignment = HorizontalAlignment.Center;
                        block.VerticalAlignment = VerticalAlignment.Center;
                        block.Margin = new Thickness(0, 0, 1, 0);
                        key = (englishNames[nameIndex] + (" " + englishParts[part]));
                        if (((englishNames[nameIndex].Contains("Guru Nanak") 
                                    == false) 
                                    || (part != 1)))
                        {
                            if (((englishNames[nameIndex].Contains("Guru Grinth") 
                                        == false) 
                                        || (part != 2)))
                            {
                                // The column name is the English key with spaces turned into
                                // underscores, e.g. "A B C" becomes "A_B_C". A year without a row
                                // reads as empty.
                                text = festivalTable.Rows.Count > 0 ? festivalTable.Rows[0][key.Replace(' ', '_')].ToString() : "";
                                // A value of five characters or fewer counts as no date and prints
                                // "-----"; this includes DBNull, whose ToString gives an empty
                                // string. A longer value ends with one extra character, which is
                                // cut off before splitting on commas, e.g. "d1,d2," becomes
                                // "d1,d2" and gives two entries.
                                if ((text.Length > 5))
                                {
                                    dateList = text.Substring(0, (text.Length - 1)).Split(',');
                                    // Each multi-date cell gets its own Viewbox and TextBlock,
                                    // created before the loop over its dates.
                                    dateViewbox = new Viewbox();
                                    dateViewbox.Stretch = Stretch.Fill;
                                    multiDateBlock = new TextBlock();
                                    multiDateBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                    multiDateBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                    multiDateBlock.VerticalAlignment = VerticalAlignment.Center;
                                    for (int dateIndex = 0; (dateIndex < dateList.Length); dateIndex = (dateIndex + 1))
                                    {
                                        if ((dateList.Length == 1))
                                        {
                                            text = "";
                                            // Each entry is split on single spaces into day, month
                                            // name and year. IndexOfMonth is used as zero-based,
                                            // hence the + 1. A day or month outside the calendar
                                            // makes the DateTime constructor throw, which stops
                                            // the whole page.
                                            dateParts = dateList[dateIndex].Split(' ');
                                            // Entries must be exactly day, month name and year
                                            // separated by single spaces, e.g. "5 M 2010" gives
                                            // year 2010, day 5 and month IndexOfMonth("M") + 1. A
                                            // space after a comma would leave an empty first part
                                            // and shift all three one place.
                                            festivalDate = new System.DateTime(Convert.ToInt32(dateParts[2]), (this.IndexOfMonth(dateParts[1]) + 1), Convert.ToInt32(dateParts[0]));
                                            dateRun = new Run();
                                            dateRun.FontSize = this.CellFontSize;
                                            dateRun.FontFamily = this.Fonts.NumberFamily;
                                            // A single date gets its day padded to two digits plus
                                            // a space before the month name, e.g. day 5 gives "05
                                            // ". MonthNames is indexed by Month - 1, so it needs
                                            // 12 entries.
                                            dateRun.Text = (string.Format("{0:D2}", festivalDate.Day) + " ");
                                            block.Inlines.Add(dateRun);
                                            dateRun = new Run();
                                            dateRun.FontSize = this.SmallFontSize2;
                                            dateRun.FontFamily = this.Fonts.HeadingFamily;
                                            dateRun.Text = this.MonthNames[(festivalDate.Month - 1)];
                                            block.Inlines.Add(dateRun);
                                        }
                                        else
                                        {
                                            text = "";
                                            // With several dates, each one after the first gets a
                                            // "/" prefix and no space before its month name, e.g.
                                            // days 5 and 19 give "05<month>/19<month>". These runs
                                            // collect in multiDateBlock rather than in the cell
                                            // block.
                                            if ((dateIndex > 0))
                                            {
                                                text = "/";
                                            }
                                            dateParts = dateList[dateIndex].Split(' ');
                                            festivalDate = new System.DateTime(Convert.ToInt32(dateParts[2]), (this.IndexOfMonth(dateParts[1]) + 1), Convert.ToInt32(dateParts[0]));
                                            dateRun = new Run();
                                            dateRun.FontSize = this.CellFontSize;
                                            dateRun.FontFamily = this.Fonts.NumberFamily;
                                            // The first date has no prefix, so two dates on days 5
                                            // and 19 give the number runs "05" and "/19", each
                                            // followed by its month name run.
                                            dateRun.Text = (text + string.Format("{0:D2}", festivalDate.Day));
                                            multiDateBlock.Inlines.Add(dateRun);
                                            dateRun = new Run();
                                            dateRun.FontSize = this.SmallFontSize2;
                                            dateRun.FontFamily = this.Fonts.HeadingFamily;
                                            dateRun.Text = this.MonthNames[(festivalDate.Month - 1)];
                                            multiDateBlock.Inlines.Add(dateRun);
                                            // The Viewbox is attached only once the second date
                                            // has been added, so for two dates it appears once and
                                            // holds both. Stretch.Fill squeezes the longer text
                                            // into the cell.
                                            if ((dateIndex == 1))
                                            {
                                                // Dates after the second still appear, because their
                                                // runs go into the same multiDateBlock that the
                                                // Viewbox already holds.
                                                dateViewbox.Child = multiDateBlock;
                                                // Adding a UIElement to Inlines wraps it in an
                                                // InlineUIContainer, so the Viewbox sits inside the
                                                // cell's text flow as a single inline.
                                                block.Inlines.Add(dateViewbox);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    dateRun = new Run();
                                    dateRun.FontSize = this.CellFontSize;
                                    dateRun.FontFamily = this.Fonts.NumberFamily;
                                    // Five dashes mark a cell without a date, printed in the
                                    // number font at CellFontSize like the day numbers.
                                    dateRun.Text = "-----";
                                    block.Inlines.Add(dateRun);
                                }
                                // col advances only for cells that are not skipped. This keeps the
                                // page one data in columns 1 to 16, in step with the headings.
                                col = (col + 1);
                                // firstRow runs 9 to 58 in this pass, one row per year, matching
                                // the year labels placed earlier.
                                Grid.SetRow(block, firstRow);
                                Grid.SetColumn(block, col);
                                firstTable.Children.Add(block);
                            }
                        }
                    }
                }
                // col restarts at 0 for page two, whose cells read the same festivalTable row and
                // sit at secondRow, which equals firstRow here.
                col = 0;
                for (int nameIndex = 6; (nameIndex < 11); nameIndex = (nameIndex + 1))
                {
                    for (int part = 0; (part < 3); part = (part + 1))
                    {
                        block = new TextBlock();
                        block.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                        block.HorizontalAlignment = HorizontalAlignment.Center;
                        block.VerticalAlignment = VerticalAlignment.Center;
                        // Page two cells have a one-unit margin on all four sides, unlike the
                        // right-only margin on page one.
                        block.Margin = new Thickness(1, 1, 1, 1);
                        key = (englishNames[nameIndex] + (" " + englishParts[part]));
                        // These tests also run for names 6 to 10, while page two's heading loop
                        // has none, so the page two names must not contain either tested string
                        // for cells and headings to stay in step.
                        if (((englishNames[nameIndex].Contains("Guru Nanak") 
                                    == false) 
                                    || (part != 1)))
                        {
                            if (((englishNames[nameIndex].Contains("Guru Grinth") 
                                        == false) 
                                        || (part != 2)))
                            {
                                text = festivalTable.Rows.Count > 0 ? festivalTable.Rows[0][key.Replace(' ', '_')].ToString() : "";
                                if ((text.Length > 5))
                                {
                                    dateList = text.Substring(0, (text.Length - 1)).Split(',');
                                    dateViewbox = new Viewbox();
                                    dateViewbox.Stretch = Stretch.Fill;
                                    multiDateBlock = new TextBlock();
                                    multiDateBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                    multiDateBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                    multiDateBlock.VerticalAlignment = VerticalAlignment.Center;
                                    for (int dateIndex = 0; (dateIndex < dateList.Length); dateIndex = (dateIndex + 1))
                                    {
                                        if ((dateList.Length == 1))
                                        {
                                            text = "";
                                            dateParts = dateList[dateIndex].Split(' ');
                                            festivalDate = new System.DateTime(Convert.ToInt32(dateParts[2]), (this.IndexOfMonth(dateParts[1]) + 1), Convert.ToInt32(dateParts[0]));
                                            dateRun = new Run();
                                            dateRun.FontSize = this.CellFontSize;
                                            dateRun.FontFamily = this.Fonts.NumberFamily;
                                            dateRun.Text = (string.Format("{0:D2}", festivalDate.Day) + " ");
                                            block.Inlines.Add(dateRun);
                                            dateRun = new Run();
                                            dateRun.FontSize = this.SmallFontSize2;
                                            dateRun.FontFamily = this.Fonts.HeadingFamily;
                                            dateRun.Text = this.MonthNames[(festivalDate.Month - 1)];
                                            block.Inlines.Add(dateRun);
                                        }
                                        else
                                        {
                                            text = "";
                                            if ((dateIndex > 0))
                                            {
                                                text = "/";
                                            }
                                            dateParts = dateList[dateIndex].Split(' ');
                                            festivalDate = new System.DateTime(Convert.ToInt32(dateParts[2]), (this.IndexOfMonth(dateParts[1]) + 1), Convert.ToInt32(dateParts[0]));
                                            dateRun = new Run();
                                            dateRun.FontSize = this.CellFontSize;
                                            dateRun.FontFamily = this.Fonts.NumberFamily;
                                            dateRun.Text = (text + string.Format("{0:D2}", festivalDate.Day));
                                            multiDateBlock.Inlines.Add(dateRun);
                                            dateRun = new Run();
                                            dateRun.FontSize = this.SmallFontSize2;
                                            dateRun.FontFamily = this.Fonts.HeadingFamily;
                                            dateRun.Text = this.MonthNames[(festivalDate.Month - 1)];
                                            multiDateBlock.Inlines.Add(dateRun);
                                            if ((dateIndex == 1))
                                            {
                                                dateViewbox.Child = multiDateBlock;
                                                block.Inlines.Add(dateViewbox);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    dateRun = new Run();
                                    dateRun.FontSize = this.CellFontSize;
                                    dateRun.FontFamily = this.Fonts.NumberFamily;
                                    dateRun.Text = "-----";
                                    block.Inlines.Add(dateRun);
                                }
                                // col advances once per placed cell, giving columns 1 to 15 when
                                // no part is skipped.
                                col = (col + 1);
                                Grid.SetRow(block, secondRow);
                                Grid.SetColumn(block, col);
                                secondTable.Children.Add(block);
                            }
                        }
                    }
                }
            }
            Border border = new Border();
            // This border has no content and only a bottom edge, and it is aligned to the top. Its
            // line therefore sits along the top edge of row 3, above the festival names.
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            // The rules in this method are content-free Borders showing one edge and placed across
            // columns or rows, so every line on the page comes from one of these Borders or from
            // the helpers called at the end.
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 18);
            firstTable.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            // This rule starts at column 1, so the line under the names leaves the year column
            // open. The rules under rows 6 and 8 close the part labels and the lunar-day headings;
            // the row 8 rule spans the full width.
            Grid.SetRow(border, 4);
            Grid.SetColumn(border, 1);
            Grid.SetColumnSpan(border, 18);
            firstTable.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 6);
            Grid.SetColumn(border, 1);
            Grid.SetColumnSpan(border, 18);
            firstTable.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 8);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 18);
            firstTable.Children.Add(border);
            // Draws a light rule under every fifth year. With firstRow at 58, band runs from 2
            // while below 58 / 5 = 11, putting lines under rows 13, 18, … 53; row 13 ends the
            // first five years (rows 9 to 13). The last group, rows 54 to 58, is closed by the
            // bottom border or by the page frame.
            for (int band = 2; (band < (firstRow / 5)); band = (band + 1))
            {
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.GridLineColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, ((band * 5) + 3));
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 17);
                firstTable.Children.Add(border);
            }
            border = new Border();
            border.BorderThickness = new Thickness(0.5, 0, 0, 0);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Right;
            border.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            // A span of firstRow + 1 = 59 from row 3 runs past the last row, 58; the grid clamps
            // the span, so the rule reaches the bottom of the table.
            Grid.SetRowSpan(border, (firstRow + 1));
            firstTable.Children.Add(border);
            // Heavier rules on the right of columns 0, 2, 5, 8, 11 and 14 separate the groups 1–2,
            // 3–5, 6–8, 9–11, 12–14 and 15–16. They start at row 3 so that they also divide the
            // names.
            int[] ruleColumns = new int[] {
                    2,
                    5,
                    8,
                    11,
                    14};
            for (int ruleIndex = 0; (ruleIndex < ruleColumns.Length); ruleIndex = (ruleIndex + 1))
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, ruleColumns[ruleIndex]);
                Grid.SetRowSpan(border, (firstRow + 1));
                firstTable.Children.Add(border);
            }
            // Lighter rules between parts start at row 5, below the names, so they do not cut
            // through the spanned name cells.
            ruleColumns = new int[] {
                    1,
                    3,
                    4,
                    6,
                    7,
                    9,
                    10,
                    12,
                    13,
                    15,
                    16};
            for (int ruleIndex = 0; (ruleIndex < ruleColumns.Length); ruleIndex = (ruleIndex + 1))
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 5);
                Grid.SetColumn(border, ruleColumns[ruleIndex]);
                Grid.SetRowSpan(border, (firstRow + 1));
                firstTable.Children.Add(border);
            }
            // Without a page frame, the left, right and bottom edges are drawn as rules here. With
            // a frame, the outer Border supplies them instead.
            if ((this.FramePage == false))
            {
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                // Column 17 lies past firstTable's last column, 16, so the grid places the rule in
                // column 16; right-aligned, it draws the table's outer right edge.
                Grid.SetColumn(border, 17);
                Grid.SetRowSpan(border, (firstRow + 1));
                firstTable.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                // This rule is left-aligned in column 0, giving the left edge of the table from
                // row 3 down.
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, (firstRow + 1));
                firstTable.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 1);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                // Closes the table under the last year row, which is firstRow (58) at this point.
                Grid.SetRow(border, firstRow);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 17);
                firstTable.Children.Add(border);
            }
            // Page two receives the same horizontal rules as page one, along the top of row 3 and
            // under rows 4, 6 and 8.
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 18);
            secondTable.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 4);
            Grid.SetColumn(border, 1);
            Grid.SetColumnSpan(border, 18);
            secondTable.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 6);
            Grid.SetColumn(border, 1);
            Grid.SetColumnSpan(border, 18);
            secondTable.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 8);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 18);
            secondTable.Children.Add(border);
            // secondRow is also 58 here, so page two gets its light rules under the same rows 13
            // to 53 as page one.
            for (int band = 2; (band < (secondRow / 5)); band = (band + 1))
            {
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.GridLineColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, ((band * 5) + 3));
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 18);
                secondTable.Children.Add(border);
            }
            // As on page one, this rule on the right of the year column starts at row 3 and its
            // oversized span is clamped to the last row.
            border = new Border();
            border.BorderThickness = new Thickness(0.5, 0, 0, 0);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Right;
            border.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetRowSpan(border, (secondRow + 1));
            secondTable.Children.Add(border);
            // Page two groups are 1–3, 4–6, 7–9, 10–12 and 13–15, hence heavy rules on the right
            // of 0, 3, 6, 9 and 12.
            ruleColumns = new int[] {
                    3,
                    6,
                    9,
                    12};
            for (int ruleIndex = 0; (ruleIndex < ruleColumns.Length); ruleIndex = (ruleIndex + 1))
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, ruleColumns[ruleIndex]);
                Grid.SetRowSpan(border, (secondRow + 1));
                secondTable.Children.Add(border);
            }
            ruleColumns = new int[] {
                    1,
                    2,
                    4,
                    5,
                    7,
                    8,
                    10,
                    11,
                    13,
                    14,
                    16,
                    17};
            for (int ruleIndex = 0; (ruleIndex < ruleColumns.Length); ruleIndex = (ruleIndex + 1))
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 5);
                Grid.SetColumn(border, ruleColumns[ruleIndex]);
                Grid.SetRowSpan(border, (secondRow + 1));
                secondTable.Children.Add(border);
            }
            if ((this.FramePage == false))
            {
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                // Column 18 is past page two's last column, 15, so the rule is placed in column 15
                // and, right-aligned, forms the outer right edge.
                Grid.SetColumn(border, 18);
                Grid.SetRowSpan(border, (secondRow + 1));
                secondTable.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, (secondRow + 1));
                secondTable.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 1);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                // The bottom rule goes under row secondRow, 58, the last year of page two.
                Grid.SetRow(border, secondRow);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 18);
                secondTable.Children.Add(border);
            }
            // Without FramePage the Border keeps its default zero thickness, so it only passes the
            // table through to the Viewbox and draws nothing.
            Border outerBorder = new Border();
            if (this.FramePage)
            {
                outerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                outerBorder.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                outerBorder.CornerRadius = new CornerRadius(BorderRadius);
            }
            int ruleCount = 5;
            // Both helpers get the grid by reference along with the last year row, 58 here;
            // AddRangeRowRules also gets 2 and ruleCount + 1 = 6, and AddVerticalRulesAt the start
            // 1 and columns 0, 2 and 4. Page two calls them with the same values.
            this.AddRangeRowRules(ref firstTable, 2, (ruleCount + 1), firstRow);
            int ruleStart = 1;
            int[] ruleCols = new int[] {
                    0,
                    2,
                    4};
            this.AddVerticalRulesAt(ref firstTable, ruleStart, ruleCols, firstRow);
            // The Viewbox uses Stretch.Fill, so it scales the table to pageHost's size, not
            // keeping proportions. Column widths therefore act only as proportions of the printed
            // width.
            outerBorder.Child = firstTable;
            viewbox.Child = outerBorder;
            pageHost.Children.Add(viewbox);
            // pageHost joins Page before PrintChartPage is called, so page one's grid is already
            // on the page when it is printed.
            this.Page.Children.Add(pageHost);
            this.PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            // With LimitPages set, reaching MaxPages at PageNumber2 ends the method after page
            // one, and page two is never added. Otherwise the page is added and labelled
            // PageLabelPrefix + "-[n]", e.g. prefix "P" with PageNumber2 at 4 gives "P-[4]".
            if (this.LimitPages)
            {
                // In the limited case PageNumber2 is compared before being raised; when the method
                // goes on, PageNumber, AddCurrentPage and PageLabels are left untouched.
                if ((this.MaxPages == this.PageNumber2))
                {
                    return;
                }
                this.PageNumber2 = (this.PageNumber2 + 1);
            }
            else
            {
                // PageNumber is raised before AddCurrentPage and the label is stored under that
                // new number, with PageNumber2 raised first so the label carries the updated
                // count.
                this.PageNumber = (this.PageNumber + 1);
                this.AddCurrentPage();
                this.PageNumber2 = (this.PageNumber2 + 1);
                this.PageLabels.Add(this.PageNumber, (this.PageLabelPrefix + ("-[" + (this.PageNumber2 + "]"))));
            }
            // Page two gets a fresh page, size and host. secondTable was filled completely before
            // page one was printed, so only its frame and rules are added here.
            this.StartPage();
            this.BaseOffset = 0;
            this.ApplyPageSize(pageWidth, pageHeight);
            pageHost = new Grid();
            pageHost.RowDefinitions.Add(new RowDefinition());
            pageHost.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();
            // leftOffset and topOffset were scaled before page one and are reused here, not
            // recomputed after the second ApplyPageSize.
            pageHost.Margin = new Thickness(leftOffset, topOffset, right, bottom);
            pageHost.Width = (pageWidth * this.WidthScale);
            pageHost.Height = (pageHeight * this.HeightScale);
            pageHost.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            border = new Border();
            if (this.FramePage)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            ruleCount = 5;
            // secondRow is 58 at this point, as firstRow was for page one, so both pages get their
            // helper rules over the same rows.
            this.AddRangeRowRules(ref secondTable, 2, (ruleCount + 1), secondRow);
            int secondRuleStart = 1;
            ruleCols = new int[] {
                    0,
                    2,
                    4};
            this.AddVerticalRulesAt(ref secondTable, secondRuleStart, ruleCols, secondRow);
            // The Border, framed or not, wraps secondTable and the Viewbox wraps the Border, the
            // same nesting as page one.
            border.Child = secondTable;
            viewbox.Child = border;
            pageHost.Children.Add(viewbox);
            // After this the new page holds page two in Page; PrintChartPage, AddCurrentPage and
            // the page counters are not touched again in this method.
            this.Page.Children.Add(pageHost);
        }
    }
}
