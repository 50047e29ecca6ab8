/*
 * Builds a two-page marriage-muhurta table for the male record's city over the StartDate–EndDate
 * range. First it sets font sizes from the page scale. It then reads the allowed time window for
 * category 20, subcategory 1 from the MuhurthaAccess table and hands an assembled input string to
 * ParseInputSet. A day loop walks dateTable and asks muhurtaProcess for each day's time slots. It
 * groups the good slots into one row per nakshatra in a local DataTable. Those rows are split
 * between two nine-column grids: the left grid goes on the current page and the right grid on the
 * page started after it. OptCalanderMode is forced to 1 during the day loop and put back before
 * each later return.
 */
using DallaRa;
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using static DallaRa.GlobalFunction;
using Grid = System.Windows.Controls.Grid;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Lays out both panels and adds them to Page. left and top go through ScaleHorizontal and
        /// ScaleVertical before they become the outer grid's margin, while right and bottom are
        /// used unscaled. pageWidth and pageHeight feed ComputeScale and, multiplied by WidthScale
        /// and HeightScale, the size of every grid built here. The method starts one page itself
        /// and, unless the page limit is reached, starts a second one for the right panel.
        /// </summary>
        private void PrintMuhurtaPanel(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            double paddingLeft = left; // padding left
            double paddingRight = right; // padding right
            double paddingBottom = bottom; // padding bottom
            // When IsDisabled is set, the method returns before StartPage and before touching
            // OptCalanderMode, so nothing is drawn and no shared setting needs restoring.
            if (IsDisabled)
            {
                return;
            }
            // StartPage and ComputeScale come before every read of ScaleX and ScaleY in this
            // method. The same pair runs again, in the same order, before the right panel's page
            // is built.
            StartPage();
            ComputeScale(pageWidth, pageHeight);
            // BaseOffset is reset to zero here and again for the second page, so each page begins
            // from the same offset.
            BaseOffset = 0;
            // scaledLeft and scaledTop are computed once and reused for the second page's margin,
            // so both panels sit at the same position on their pages.
            double scaledLeft = ScaleHorizontal(paddingLeft);
            double scaledTop = ScaleVertical(top);
            // ScaleX sets the font scale but is capped at ScaleY. Column widths below still
            // use the uncapped ScaleX.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each font size is (a base size plus a fixed offset plus Padding) times the capped
            // scale, truncated to an int. For example, with BaseSize 10, Padding 2 and scale 1.5,
            // SmallFontSize2 is (10 + 1 + 2) * 1.5 = 19.5, which truncates to 19, and CellFontSize
            // is (10 - 4 + 2) * 1.5 = 12.
            SmallFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
            TitleFontSize = (int)((LargeSize - 1 + Padding) * scale);
            TitleFontSize2 = (int)((HeadingSize + Padding) * scale);
            CellFontSize = (int)((BaseSize - 4 + Padding) * scale);
            FooterFontSize = (int)((BaseSize - 1 + Padding) * scale);
            // Both counters are given their real starting row, 4, before any cell is placed. From
            // then on each holds the next free grid row of its panel.
            int leftRow = -1;
            int rightRow = -1;
            System.Windows.Controls.TextBlock textBlock;
            // The outer grid is a single cell that holds a Viewbox. The viewbox scales the
            // nine-column left panel to the page area sized by pageWidth * WidthScale and
            // pageHeight * HeightScale.
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            grid.Margin = new Thickness(scaledLeft, scaledTop, paddingRight, paddingBottom);
            grid.Width = pageWidth * WidthScale;
            grid.Height = pageHeight * HeightScale;
            grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Uniform keeps the left panel's aspect ratio inside the viewbox. The right panel's
            // viewbox uses Fill instead.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // The value 20 goes into both the MuhurthaAccess query and the input string.
            // muhurtaSubCategory is set to 1 before either is built, so its initial 0 is never
            // used.
            byte muhurtaCategory = 20;
            byte muhurtaSubCategory = 0;
            byte fromTimeIndex = 0;
            byte toTimeIndex = 0;
            // A stored ToTime text is turned into an index by finding it in this array. The order
            // differs from fromTimeKeys, so the same text maps to different numbers: "SS" is index
            // 8 here but 17 in fromTimeKeys, and "SR" is 25 here but 0 there.
            string[] toTimeKeys = new string[26]
            {
                "SS-8",
                "SS-7",
                "SS-6",
                "SS-5",
                "SS-4",
                "SS-3",
                "SS-2",
                "SS-1",
                "SS",
                "SS+1",
                "SS+2",
                "SS+3",
                "SS+4",
                "SS+5",
                "SS+6",
                "SS+7",
                "SS+8",
                "SR-8",
                "SR-7",
                "SR-6",
                "SR-5",
                "SR-4",
                "SR-3",
                "SR-2",
                "SR-1",
                "SR"
            };
            // A stored FromTime text is turned into an index by finding it in this array. The
            // index, not the text, is written into the input string.
            string[] fromTimeKeys = new string[26]
            {
                "SR",
                "SR+1",
                "SR+2",
                "SR+3",
                "SR+4",
                "SR+5",
                "SR+6",
                "SR+7",
                "SR+8",
                "SS-8",
                "SS-7",
                "SS-6",
                "SS-5",
                "SS-4",
                "SS-3",
                "SS-2",
                "SS-1",
                "SS",
                "SS+1",
                "SS+2",
                "SS+3",
                "SS+4",
                "SS+5",
                "SS+6",
                "SS+7",
                "SS+8"
            };
            // The location part is latitude, longitude and zone, each converted by
            // LatLongToStrMuhurat and joined with commas. It becomes three comma-separated fields
            // of inputSet.
            string location = MaleSet.Latitude.LatLongToStrMuhurat() + "," + MaleSet.Longitude.LatLongToStrMuhurat() + "," + MaleSet.Zone.LatLongToStrMuhurat();
            muhurtaSubCategory = 1;
            // The string is built with a trailing comma so the from and to indexes can be appended
            // directly. Its layout is "0,<category>,<subcategory>,<lat>,<long>,<zone>,0,<start
            // date>,<end date>,".
            string inputSet = "0," + muhurtaCategory.ToString() + "," + muhurtaSubCategory + "," + location + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
            // The query is built by appending the two byte values to the SQL text. Only Rows[0] of
            // the result is read. An empty result makes Rows[0] throw IndexOutOfRangeException
            // before any drawing starts.
            DataTable accessTable = DallaRa.DBModule.GetDataTable("Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + muhurtaCategory.ToString() + " and SubIndex=" + muhurtaSubCategory.ToString(), "LeoMaster", true);
            int keyIndex;
            // The search is a linear, case-sensitive string comparison, and the first match wins.
            // If no key matches, fromTimeIndex keeps its initial 0, which is the position of "SR"
            // in fromTimeKeys.
            for (keyIndex = 0; keyIndex < fromTimeKeys.Length; keyIndex++)
            {
                if (accessTable.Rows[0]["FromTime"].ToString() == fromTimeKeys[keyIndex])
                {
                    fromTimeIndex = (byte)keyIndex;
                    break;
                }
            }
            // The search works the same way for ToTime. If no key matches, toTimeIndex stays 0,
            // which here is the position of "SS-8" rather than "SR".
            for (keyIndex = 0; keyIndex < toTimeKeys.Length; keyIndex++)
            {
                if (accessTable.Rows[0]["ToTime"].ToString() == toTimeKeys[keyIndex])
                {
                    toTimeIndex = (byte)keyIndex;
                    break;
                }
            }

            // The two indexes are appended as plain numbers. For example, FromTime "SR+2" and
            // ToTime "SS" give "2,8,".
            string inputPrefix = inputSet + fromTimeIndex + "," + toTimeIndex + ",";
            // A fixed tail of flags follows, then the city name wrapped in "##" and a closing "S".
            // Together they form the full input string for ParseInputSet.
            inputSet = inputPrefix + "-1,-1,0,-1,-1,1,0,0,Ind.##" + MaleSet.City + "##S";

            // After ParseInputSet, the day loop reads dateTable and queries muhurtaProcess.
            // Neither is filled anywhere else in this method.
            ParseInputSet(inputSet);

            // Only pakshaNames[0] and [1] and tithiNames[14] and [15] are read below. The two
            // resource strings must expand to at least that many segments.
            string[] pakshaNames = GlobalState.ExpandTemplateSegments(languageStrings.GetString("TablesPakshaNm"), ref languageStrings);
            string[] tithiNames = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PanchKaranTithiNm3"), ref languageStrings);
            // The left panel gets the same size as the outer grid. Its nine fixed-width columns
            // are laid out inside the viewbox, which then scales the whole panel.
            Grid leftGrid = new Grid();
            leftGrid.Width = pageWidth * WidthScale;
            leftGrid.Height = pageHeight * HeightScale;
            ColumnDefinition columnDefinition = new ColumnDefinition();
            // Nine columns of 55, 35, 70, 70, 40, 70, 40, 133, 127 units, 640 in total, each
            // multiplied by ScaleX. The right grid repeats the same widths so both panels
            // line up.
            columnDefinition.Width = new GridLength(55.00 * ScaleX);
            leftGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(35.00 * ScaleX);
            leftGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(70.00 * ScaleX);
            leftGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(70.00 * ScaleX);
            leftGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(40.00 * ScaleX);
            leftGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(70.00 * ScaleX);
            leftGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(40.00 * ScaleX);
            leftGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(133.00 * ScaleX);
            leftGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(127.00 * ScaleX);
            leftGrid.ColumnDefinitions.Add(columnDefinition);

            // The right panel is built with identical size and columns. It is filled with the rows
            // that do not fit on the left and shown on the next page.
            Grid rightGrid = new Grid();
            rightGrid.Width = pageWidth * WidthScale;
            rightGrid.Height = pageHeight * HeightScale;
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(55.00 * ScaleX);
            rightGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(35.00 * ScaleX);
            rightGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(70.00 * ScaleX);
            rightGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(70.00 * ScaleX);
            rightGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(40.00 * ScaleX);
            rightGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(70.00 * ScaleX);
            rightGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(40.00 * ScaleX);
            rightGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(133.00 * ScaleX);
            rightGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(127.00 * ScaleX);
            rightGrid.ColumnDefinitions.Add(columnDefinition);

            // columnCount must match the nine column definitions and the nine header strings.
            // Every full-width span, and each vertical-rule loop, uses it.
            int columnCount = 9;

            // The four fixed rows are: rows 0 and 1 for the title, row 2 as a spacer and row 3 for
            // column headers. Data rows start at row 4, which is why both row counters later start
            // at 4.
            for (int i = 0; i < 4; i++)
            {
                leftGrid.RowDefinitions.Add(new RowDefinition());
            }

            for (int j = 0; j < 4; j++)
            {
                rightGrid.RowDefinitions.Add(new RowDefinition());
            }
            Border border;
            DataTable dataTable = new DataTable();
            DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref dataTable, (byte)CategoryIndex);
            string cellText = "";

            // For ChartType values other than 0 and 11, the title is made of Runs so that fonts
            // can mix on one line. A fixed Devanagari-font string comes first, then the year range
            // in the Latin font at 4 points smaller, then the city. ChartType 0 and 11 use a
            // single all-Latin title instead.
            if (ChartType != 0 && ChartType != 11)
            {
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(textBlock, 0);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                // The title spans rows 0–1 and all nine columns and is centred both ways, so it
                // sits above the spacer and header rows.
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.DevanagariFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.FontWeight = FontWeights.Bold;
                run.Text = "fookg eqgwrZ";
                textBlock.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize - 4;
                run.FontFamily = Fonts.LatinFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = " - " + StartDate.Year + " - " + EndDate.Year + ", ";
                run.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run);
                // Only the exact, case-sensitive names "Delhi" and "Ujjain" get a fixed
                // Devanagari-font city text. Any other city name is printed as stored, in the
                // Latin font at TitleFontSize - 4.
                if (MaleSet.City == "Delhi")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.DevanagariFont;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "fnYyh";
                    textBlock.Inlines.Add(run);
                }
                else if (MaleSet.City == "Ujjain")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.DevanagariFont;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "mTtSu";
                    textBlock.Inlines.Add(run);
                }
                else
                {
                    run = new Run();
                    run.FontSize = TitleFontSize - 4;
                    run.FontFamily = Fonts.LatinFont;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    run.Text = MaleSet.City;
                    run.FontWeight = FontWeights.Bold;
                    textBlock.Inlines.Add(run);
                }
                leftGrid.Children.Add(textBlock);
            }
            else
            {
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = TitleFontSize;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.LatinFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, 0);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The plain title joins the start year, end year and city name. For example, years
                // Y1 and Y2 and city C give "Marriage Muhurat - Y1 - Y2, C".
                textBlock.Text = "Marriage Muhurat - " + StartDate.Year + " - " + EndDate.Year + ", " + MaleSet.City;
                leftGrid.Children.Add(textBlock);
            }

            // Spacer row 2 and header row 3 get fixed heights scaled by ScaleY. Rows 0–1 share
            // the rest of the height with the data rows as star rows.
            leftGrid.RowDefinitions[2].Height = new GridLength(6.00 * ScaleY);
            leftGrid.RowDefinitions[3].Height = new GridLength(14.00 * ScaleY);

            // The title is built again from scratch for the right panel because a WPF element can
            // have only one parent. Each grid therefore needs its own TextBlock and Runs.
            if (ChartType != 0 && ChartType != 11)
            {
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(textBlock, 0);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                Run run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.DevanagariFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.FontWeight = FontWeights.Bold;
                run.Text = "fookg eqgwrZ";
                textBlock.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize - 4;
                run.FontFamily = Fonts.LatinFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = " - " + StartDate.Year + " - " + EndDate.Year + ", ";
                run.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run);
                if (MaleSet.City == "Delhi")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.DevanagariFont;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "fnYyh";
                    textBlock.Inlines.Add(run);
                }
                else if (MaleSet.City == "Ujjain")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.DevanagariFont;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "mTtSu";
                    textBlock.Inlines.Add(run);
                }
                else
                {
                    run = new Run();
                    run.FontSize = TitleFontSize - 4;
                    run.FontFamily = Fonts.LatinFont;
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    run.Text = MaleSet.City;
                    run.FontWeight = FontWeights.Bold;
                    textBlock.Inlines.Add(run);
                }
                rightGrid.Children.Add(textBlock);
            }
            else
            {
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = TitleFontSize;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.LatinFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, 0);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = "Marriage Muhurat - " + StartDate.Year + " - " + EndDate.Year + ", " + MaleSet.City;
                rightGrid.Children.Add(textBlock);
            }

            // The right panel gets the same fixed spacer and header heights, so its header band
            // matches the left one when the two pages are compared.
            rightGrid.RowDefinitions[2].Height = new GridLength(6.00 * ScaleY);
            rightGrid.RowDefinitions[3].Height = new GridLength(14.00 * ScaleY);

            // Latitudes is filled with the nine column headers taken from language resources, in
            // the same order as the data columns. Most entries are segment 0 of the expanded
            // string. The exceptions are PanchangSubOptNm[10], tPlanetDegree[5] and
            // AstroPlanetNm3[2] and [1], and the third header joins two strings with Separator.
            // The field keeps these values after the method ends.
            Latitudes = new string[9]
            {
                GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchRpt4"), ref languageStrings)[0],
                GlobalState.ExpandTemplateSegments(languageStrings.GetString("Day1"), ref languageStrings)[0],
                GlobalState.ExpandTemplateSegments(languageStrings.GetString("Mah"), ref languageStrings)[0] + Separator + GlobalState.ExpandTemplateSegments(languageStrings.GetString("Tithi"), ref languageStrings)[0],
                GlobalState.ExpandTemplateSegments(languageStrings.GetString("PanchangSubOptNm"), ref languageStrings)[10],
                GlobalState.ExpandTemplateSegments(languageStrings.GetString("tPlanetDegree"), ref languageStrings)[5],
                GlobalState.ExpandTemplateSegments(languageStrings.GetString("AstroPlanetNm3"), ref languageStrings)[2],
                GlobalState.ExpandTemplateSegments(languageStrings.GetString("AstroPlanetNm3"), ref languageStrings)[1],
                GlobalState.ExpandTemplateSegments(languageStrings.GetString("Time"), ref languageStrings)[0],
                GlobalState.ExpandTemplateSegments(languageStrings.GetString("MuOptSpecialChk"), ref languageStrings)[0]
            };
            byte headerColumn = 0;
            // Each pass creates two separate TextBlocks with the same text, one for each grid,
            // both in header row 3 under the matching column.
            for (; headerColumn < Latitudes.Length; headerColumn++)
            {
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, 3);
                Grid.SetColumn(textBlock, headerColumn);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = Latitudes[headerColumn];
                leftGrid.Children.Add(textBlock);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, 3);
                Grid.SetColumn(textBlock, headerColumn);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = Latitudes[headerColumn];
                rightGrid.Children.Add(textBlock);
            }

            // A one-unit bottom line under header row 3 separates the headers from the data. The
            // right panel gets its own copy.
            border = new Border();
            border.BorderThickness = new Thickness(0.00, 0.00, 0.00, 1.00);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, columnCount);
            leftGrid.Children.Add(border);

            border = new Border();
            border.BorderThickness = new Thickness(0.00, 0.00, 0.00, 1.00);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, columnCount);
            rightGrid.Children.Add(border);

            cellText = "";
            DtType dayDate = default(DtType);
            int tithiIndex = 0;
            int previousNakshatra = 0;
            int previousLagna = 0;
            int currentNakshatra = 0;
            _VivahArray vivahArray = new _VivahArray();
            // The current OptCalanderMode is saved before it is forced to 1 for the muhurta work.
            // The saved value is written back before the early page-limit return and at the end of
            // the method.
            byte optCalanderMode = DallaRa.GlobalFunction.OptCalanderMode;
            DallaRa.GlobalFunction.OptCalanderMode = 1;
            // headerRows is the row where the vertical rules start, so the rules run through the
            // header row as well as the data.
            int headerRows = 3;
            leftRow = 4;
            rightRow = 4;
            // These lists collect one day's groups. Entry i of each list feeds one output row for
            // that day, and all five are cleared at the start of every day.
            ArrayList nakshatraList = new ArrayList();
            ArrayList rekhaList = new ArrayList();
            ArrayList timeList = new ArrayList();
            ArrayList moonSignList = new ArrayList();
            ArrayList sunSignList = new ArrayList();
            string splitTime = "";
            string endTime = "";
            string startTime = "";
            // started is true while a run of good slots is open. hasEnd is true once endTime holds
            // that run's latest end. A closing slot or the day's last slot stores the run only
            // when both are set.
            bool started = false;
            bool hasEnd = false;
            int moonRasi = -1;
            string moonSigns = "";
            string sunSign = "";
            Border cellBorder;
            Panchang panchang = new Panchang();
            DtType currentDate = default(DtType);
            currentDate.Day = StartDate.Day;
            currentDate.Month = StartDate.Month;
            currentDate.Year = StartDate.Year;
            string reportTitle = "For Important Muhurta";
            DateTime rangeStart = default(DateTime);
            DateTime rangeEnd = default(DateTime);
            DateTime rowDate = default(DateTime);
            DtType rangeDate = default(DallaRa.DtType);
            // Only range is used from this call. range[0] and range[1] give the first and last
            // dates that are shaded in the table.
            panchang.PanchangYearlyFestivalReport(currentDate, reportTitle, 2, out Hashtable header, out Hashtable range, out Hashtable date, out Hashtable people, out Hashtable places, 0);

            // range[0] and range[1] are each parsed into the same DtType and turned into a
            // midnight DateTime straight away, so reusing rangeDate does not mix the two dates.
            rangeDate.StrToDtType(range[0].ToString());
            rangeStart = new DateTime(Convert.ToInt32(rangeDate.Year), Convert.ToInt32(rangeDate.Month), Convert.ToInt32(rangeDate.Day));
            rangeDate.StrToDtType(range[1].ToString());
            rangeEnd = new DateTime(Convert.ToInt32(rangeDate.Year), Convert.ToInt32(rangeDate.Month), Convert.ToInt32(rangeDate.Day));
            Brush brush = Brushes.White;
            DataTable muhurtaTable = new DataTable();
            System.Data.DataColumnCollection dataColumnCollection = muhurtaTable.Columns;
            // Nine text columns map one-to-one onto the nine grid columns. DevShayan holds 1 for
            // days inside the range and 0 otherwise, and only selects the row shading and the
            // footnote.
            dataColumnCollection.AddRange(new System.Data.DataColumn[10]
            {
                new System.Data.DataColumn("Date", typeof(string)),
                new System.Data.DataColumn("Vaar", typeof(string)),
                new System.Data.DataColumn("Tithi", typeof(string)),
                new System.Data.DataColumn("Pravishte", typeof(string)),
                new System.Data.DataColumn("Nak", typeof(string)),
                new System.Data.DataColumn("MoonSign", typeof(string)),
                new System.Data.DataColumn("SunSign", typeof(string)),
                new System.Data.DataColumn("Time", typeof(string)),
                new System.Data.DataColumn("Rekha", typeof(string)),
                new System.Data.DataColumn("DevShayan", typeof(int))
            });
            byte devShayan = 0;
            double dayNumber = 0.0;
            double sunRise = 0.0;
            double sunDegree = 0.0;
            double moonDegree = 0.0;
            short pravishteTithi = 0;
            short pravishteIndex = 0;
            // Each dateTable row is one day. Column 0 is the date text, column 1 the weekday index
            // into WeekdayNames, and columns 2 and 3 seed the day's start and end time texts.
            for (int dayRow = 0; dayRow < dateTable.Rows.Count; dayRow++)
            {
                DataRow dataRow = muhurtaTable.NewRow();
                dayDate.StrToDtType(dateTable.Rows[dayRow][0].ToString());
                devShayan = 0;
                rowDate = new DateTime(Convert.ToInt32(dayDate.Year), (int)dayDate.Month, (int)dayDate.Day);
                // The range test is inclusive at both ends. A day equal to rangeStart or rangeEnd
                // is shaded, because every value compared here is a midnight DateTime.
                if (rangeStart.CompareTo(rowDate) <= 0 && rangeEnd.CompareTo(rowDate) >= 0)
                {
                    devShayan = 1;
                }
                // The date cell is the day number, a space, MonthNames[Month - 1] and a trailing
                // space. Month 3 reads MonthNames[2].
                dataRow["Date"] = dayDate.Day + " " + MonthNames[dayDate.Month - 1] + " ";
                dataRow["Vaar"] = WeekdayNames[Convert.ToInt32(dateTable.Rows[dayRow][1])];
                dataRow["DevShayan"] = devShayan;

                // bestTimeIndex and muhurtaDayIndex must be set before these calls. CallFillTime
                // returns the day's slot table and fills timeBuffer and timeIndexes.
                // SetRecForMuArr(2, day, 0) gives the MuhurtaArray index whose Tithi and Mah build
                // the first two computed cells.
                bestTimeIndex = 0;
                muhurtaDayIndex = dayRow;
                timeTable = muhurtaProcess.CallFillTime(muhurtaDayIndex, out timeBuffer, out timeIndexes);
                recordResult = muhurtaProcess.SetRecForMuArr((byte)2, muhurtaDayIndex, bestTimeIndex);
                cellText = "";
                // tithiIndex is Tithi mod 15. Tithi 7 prints pakshaNames[0] plus " 7", and Tithi
                // 22 prints pakshaNames[1] plus " 7". Tithi 15 and 30 use tithiNames[14] and
                // tithiNames[15] and print no number.
                tithiIndex = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.MuhurtaArray[recordResult].Tithi, 15f);

                if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
                {
                    if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 30)
                    {
                        cellText = tithiNames[15];
                    }
                    else
                    {
                        cellText = pakshaNames[1];
                        cellText = cellText + " " + tithiIndex.ToString();
                    }
                }
                else if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 15)
                {
                    cellText = tithiNames[14];
                }
                else
                {
                    cellText = pakshaNames[0];
                    cellText = cellText + " " + tithiIndex.ToString();
                }
                // When Tithi is above 15, the month prefix uses Mah + 1 wrapped mod 12, so Mah 11
                // prints SignNames3[0]. Otherwise SignNames3[Mah] is used directly.
                if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
                {
                    cellText = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.MuhurtaArray[recordResult].Mah + 1, 12f)] + " " + cellText;
                }
                else
                {
                    cellText = SignNames3[muhurtaProcess.MuhurtaArray[recordResult].Mah] + " " + cellText;
                }
                dataRow["Tithi"] = cellText;
                // The moment used is the day's sunrise plus 2.4 / 24 = 0.1 of a day.
                // CalcDegreePanchang is called with 1 and 2 to get the two degrees whose
                // difference gives pravishteTithi.
                dayNumber = muhurtaProcess.MuhurtaArray[recordResult].MuDayNum;
                sunRise = Astronomy.SunRise(dayNumber);
                sunRise += 2.4000000000000004 / 24.00;
                sunDegree = Astronomy.CalcDegreePanchang(1, sunRise);
                moonDegree = Astronomy.CalcDegreePanchang(2, sunRise);
                // pravishteTithi = floor(((moon - sun) mod 360) / 12) + 1, which falls in 1..30.
                // For example, moon 100 and sun 10 give 90 / 12 = 7.5, then 7 + 1 = 8. Moon 5 and
                // sun 350 wrap -345 to 15, which gives 1 + 1 = 2.
                pravishteTithi = (short)(Math.Floor(CalculationHelpers.FloorRemainder(moonDegree - sunDegree, 360.00) / 12.00) + 1.00);
                pravishteIndex = (short)CalculationHelpers.FloorRemainderFloat(pravishteTithi, 15f);
                cellText = "";
                if (pravishteTithi > 15)
                {
                    if (pravishteTithi == 30)
                    {
                        cellText = tithiNames[15];
                    }
                    else
                    {
                        cellText = pakshaNames[1];
                        cellText = cellText + " " + pravishteIndex.ToString();
                    }
                }
                else if (pravishteTithi == 15)
                {
                    cellText = tithiNames[14];
                }
                else
                {
                    cellText = pakshaNames[0];
                    cellText = cellText + " " + pravishteIndex.ToString();
                }
                // The Pravishte cell's month prefix follows the same rule as the Tithi cell and
                // reads the muhurta record's Tithi and Mah, not pravishteTithi. Both cells of a
                // day therefore always share the same month name.
                if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
                {
                    cellText = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.MuhurtaArray[recordResult].Mah + 1, 12f)] + " " + cellText;
                }
                else
                {
                    cellText = SignNames3[muhurtaProcess.MuhurtaArray[recordResult].Mah] + " " + cellText;
                }
                dataRow["Pravishte"] = cellText;
                cellText = "";
                // -1 means that no nakshatra, moon sign or lagna has been seen yet for this day.
                // The first good slot, or the first comparison, replaces it.
                previousNakshatra = -1;
                currentNakshatra = -1;
                moonRasi = -1;
                nakshatraList.Clear();
                moonSignList.Clear();
                sunSignList.Clear();
                rekhaList.Clear();
                timeList.Clear();
                previousLagna = -1;
                startTime = dateTable.Rows[dayRow][2].ToString();
                endTime = dateTable.Rows[dayRow][3].ToString();
                moonSigns = "";
                started = false;
                hasEnd = false;
                int slot = 0;
                // Each slot is processed in turn. ShowTimesKundli sets CurrentIndex to the Alf
                // entry for that slot, and the nakshatra, sign, lagna and ToTime values below are
                // all read from it or from its neighbours.
                for (; slot < timeTable.Rows.Count; slot++)
                {
                    bestTimeIndex = slot;
                    muhurtaProcess.ShowTimesKundli(muhurtaDayIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
                    cellText = timeTable.Rows[slot][0].ToString();
                    // timeBuffer value 0 marks a slot inside a good window and 1 marks a closing
                    // slot. Any other value neither opens nor closes a run, and such a slot is
                    // handled only by the last-slot flush.
                    if (timeBuffer[slot] == 0)
                    {
                        // The first good slot opens a run: its start and end texts become
                        // startTime and endTime. Its nakshatra sets both previousNakshatra and
                        // currentNakshatra. Its moon sign, sun sign and VivArr snapshot are kept
                        // for the group. Nakshatra[2] and Rasi[2] feed the nakshatra and moon-sign
                        // columns, and Rasi[1] feeds the sun-sign column.
                        if (!started)
                        {
                            // start of a nakshtra
                            startTime = cellText;
                            started = true;
                            cellText = timeTable.Rows[slot][1].ToString();
                            endTime = cellText;
                            hasEnd = true;
                            previousNakshatra = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                            currentNakshatra = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                            moonRasi = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                            moonSigns = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                            sunSign = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]];
                            vivahArray = muhurtaProcess.Alf[CurrentIndex].VivArr;
                        }
                        else
                        {
                            // A further good slot in an open run pushes endTime out to this slot's
                            // end before the nakshatra and sign checks.
                            cellText = timeTable.Rows[slot][1].ToString();
                            endTime = cellText;
                            hasEnd = true;

                            currentNakshatra = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                            // When the nakshatra changes inside a window, the part so far is cut
                            // at the previous slot's end, the ToTime one entry back in Alf. The
                            // cut closes the old nakshatra, and the next part starts from that cut.
                            if (currentNakshatra != previousNakshatra)
                            {
                                // A group is matched by the nakshatra's display name. If the
                                // newest group already has the previous nakshatra's name, the part
                                // ending at the cut is appended to its time text as
                                // "|start-split", giving for example "A-B|C-D". Otherwise a new
                                // group is started for that nakshatra.
                                if (nakshatraList.Count > 0 && nakshatraList[nakshatraList.Count - 1].ToString() == NakshatraNames2[previousNakshatra])
                                {
                                    // Here started was set at an earlier slot of the same day, so
                                    // slot is at least 1 and timeBuffer[slot - 1] is in range. No
                                    // cut is made when the previous slot was a closing slot.
                                    if (timeBuffer[slot] != 1 && timeBuffer[slot - 1] != 1)
                                    {
                                        splitTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
                                        timeList[timeList.Count - 1] = timeList[timeList.Count - 1] + "|" + startTime + "-" + splitTime;
                                        startTime = splitTime;
                                    }
                                }
                                else
                                {
                                    nakshatraList.Add(NakshatraNames2[previousNakshatra]);
                                    rekhaList.Add(BuildRekhaString(vivahArray));
                                    moonSignList.Add(moonSigns);
                                    moonRasi = -1;
                                    sunSignList.Add(sunSign);
                                    if (timeBuffer[slot] != 1 && timeBuffer[slot - 1] != 1)
                                    {
                                        splitTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
                                        timeList.Add(startTime + "-" + splitTime);
                                        startTime = splitTime;
                                    }
                                }
                                // previousLagna holds Lagna + 1, so its -1 reset never equals a
                                // real value. When it differs from the lagna of the Alf entry one
                                // back, endTime becomes the cut time, startTime is cleared and
                                // previousLagna is reset.
                                if (previousLagna != muhurtaProcess.Alf[CurrentIndex - 1].Lagna + 1)
                                {
                                    endTime = splitTime;
                                    startTime = "";
                                    previousLagna = -1;
                                }
                            }
                            // When the moon sign changes inside a run, the new sign is appended
                            // after DateSeparator, so signs A then B read "A<DateSeparator>B".
                            // After a group has been stored, moonRasi is -1 and the text is
                            // replaced rather than appended to.
                            if (moonRasi != muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2])
                            {
                                if (moonRasi >= 0)
                                {
                                    moonSigns = moonSigns + DateSeparator + SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                                }
                                else
                                {
                                    moonSigns = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                                }
                            }
                            moonRasi = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                            sunSign = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]];
                            // On a lagna change, the cut time is taken from a neighbouring entry.
                            // If the previous slot was a closing slot, the previous entry's ToTime
                            // is used. If the next slot is a closing slot, this entry's ToTime is
                            // used, and this second choice wins when both hold.
                            if (previousLagna != muhurtaProcess.Alf[CurrentIndex].Lagna + 1)
                            {
                                splitTime = "";
                                if (slot > 0)
                                {
                                    if (timeBuffer[slot] != 1 && timeBuffer[slot - 1] == 1)
                                    {
                                        splitTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
                                    }
                                    if (timeBuffer[slot] != 1 && timeBuffer[slot + 1] == 1)
                                    {
                                        splitTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                    }
                                }
                            }
                        }
                    }
                    else if (timeBuffer[slot] == 1)
                    {
                        if (started && hasEnd)
                        {
                            if (currentNakshatra == previousNakshatra)
                            {
                                if (nakshatraList.Count > 0)
                                {
                                    if (nakshatraList[nakshatraList.Count - 1].ToString() == NakshatraNames2[currentNakshatra])
                                    {
                                        timeList[timeList.Count - 1] = timeList[timeList.Count - 1] + "|" + startTime + "-" + endTime;
                                    }
                                    else
                                    {
                                        timeList.Add(startTime + "-" + endTime);
                                        nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                        rekhaList.Add(BuildRekhaString(vivahArray));
                                        moonSignList.Add(moonSigns);
                                        moonRasi = -1;
                                        sunSignList.Add(sunSign);
                                    }
                                }
                                else
                                {
                                    timeList.Add(startTime + "-" + endTime);
                                    nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                    rekhaList.Add(BuildRekhaString(vivahArray));
                                    moonSignList.Add(moonSigns);
                                    moonRasi = -1;
                                    sunSignList.Add(sunSign);
                                }
                            }
                            else
                            {
                                timeList.Add(startTime + "-" + endTime);
                                nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                rekhaList.Add(BuildRekhaString(vivahArray));
                                moonSignList.Add(moonSigns);
                                moonRasi = -1;
                                sunSignList.Add(sunSign);
                            }
                            started = false;
                            hasEnd = false;
                        }
                    }
                    // The day's last slot flushes a run that is still open, using the same three
                    // cases as a closing slot. Without it, a window reaching the end of the day
                    // would be lost.
                    if (slot == timeTable.Rows.Count - 1)
                    {
                        if (started)
                        {
                            if (hasEnd)
                            {
                                if (currentNakshatra == previousNakshatra)
                                {
                                    if (nakshatraList.Count > 0)
                                    {
                                        if (nakshatraList[nakshatraList.Count - 1].ToString() == NakshatraNames2[currentNakshatra])
                                        {
                                            timeList[timeList.Count - 1] = timeList[timeList.Count - 1] + "|" + startTime + "-" + endTime;
                                        }
                                        else
                                        {
                                            timeList.Add(startTime + "-" + endTime);
                                            nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                            rekhaList.Add(BuildRekhaString(vivahArray));
                                            moonSignList.Add(moonSigns);
                                            moonRasi = -1;
                                            sunSignList.Add(sunSign);
                                        }
                                    }
                                    else
                                    {
                                        timeList.Add(startTime + "-" + endTime);
                                        nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                        rekhaList.Add(BuildRekhaString(vivahArray));
                                        moonSignList.Add(moonSigns);
                                        moonRasi = -1;
                                        sunSignList.Add(sunSign);
                                    }
                                }
                                else
                                {
                                    timeList.Add(startTime + "-" + endTime);
                                    nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                    rekhaList.Add(BuildRekhaString(vivahArray));
                                    moonSignList.Add(moonSigns);
                                    moonRasi = -1;
                                    sunSignList.Add(sunSign);
                                }
                                started = false;
                                hasEnd = false;
                            }
                        }
                    }
                    // Lagna and nakshatra are recorded at the end of every slot, whatever its
                    // timeBuffer value, so the next slot always compares against the slot just
                    // before it.
                    previousLagna = muhurtaProcess.Alf[CurrentIndex].Lagna + 1;
                    previousNakshatra = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                }
                // The first group shares the row that already holds the date, weekday and both
                // tithi cells. Each further group gets a new row with those four cells blank and
                // the same DevShayan value. For example, three groups give three rows, and only
                // the first shows the date.
                for (int entry = 0; entry < nakshatraList.Count; entry++)
                {
                    dataRow["Nak"] = nakshatraList[entry].ToString();
                    dataRow["MoonSign"] = moonSignList[entry].ToString();
                    dataRow["SunSign"] = sunSignList[entry].ToString();
                    dataRow["Rekha"] = rekhaList[entry].ToString();
                    dataRow["Time"] = timeList[entry].ToString();
                    if (entry < nakshatraList.Count - 1)
                    {
                        muhurtaTable.Rows.Add(dataRow);
                        dataRow = muhurtaTable.NewRow();
                        dataRow["Date"] = "";
                        dataRow["Vaar"] = "";
                        dataRow["Tithi"] = "";
                        dataRow["Pravishte"] = "";
                        dataRow["DevShayan"] = devShayan;
                    }
                }
                // The last row is added even when the day has no groups. Its Nak, sign, time and
                // Rekha fields are then DBNull, which print as empty text.
                muhurtaTable.Rows.Add(dataRow);
            }

            // The split counts the data rows plus 8, then subtracts the 4 header rows from each
            // half. Example: 50 data rows gives 58, half 29 each, so 25 data rows per panel. With
            // 51 data rows, 59 gives 30 and 29, so 26 rows go left and 25 rows right.
            int totalRows = muhurtaTable.Rows.Count + 8;
            int half = totalRows / 2;
            int leftRows = 0;
            int rightRows = 0;
            if (totalRows == half * 2)
            {
                leftRows = (rightRows = half);
            }
            else
            {
                leftRows = (rightRows = half);
                if (totalRows - half * 2 > 0)
                {
                    leftRows++;
                }
                if (totalRows - (half * 2 + 1) > 0)
                {
                    rightRows++;
                }
            }
            leftRows -= 4;
            rightRows -= 4;

            // Both panels start filling at row 4, directly under the header row.
            leftRow = 4;
            rightRow = 4;
            // One star-sized row is added for each data row a panel holds. These rows share the
            // panel height with title rows 0 and 1.
            for (int rowIndex = 0; rowIndex < leftRows; rowIndex++)
            {
                leftGrid.RowDefinitions.Add(new RowDefinition());
            }
            for (int rowIndex = 0; rowIndex < rightRows; rowIndex++)
            {
                rightGrid.RowDefinitions.Add(new RowDefinition());
            }
            // When the left panel holds more than 60 rows, SmallFontSize2 drops by one scaled
            // point (BaseSize + Padding instead of BaseSize + 1 + Padding). Headers already
            // created keep the larger size; only cells made after this point use the smaller one.
            if (leftRows > 60)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            }
            bool hasDevShayan = false;
            // The left panel takes table rows 0 to leftRows - 1, one grid row each. Every cell is
            // a Border whose background is white or the highlight colour, with a TextBlock inside,
            // so shading fills the whole cell.
            for (int tableRow = 0; tableRow < leftRows; tableRow++)
            {
                brush = Brushes.White;
                // Shaded rows use a new highlight brush, and hasDevShayan records that the left
                // panel needs the footnote.
                if (System.Convert.ToInt32(muhurtaTable.Rows[tableRow]["DevShayan"]) == 1)
                {
                    brush = new SolidColorBrush(GlobalState.DefaultScheme.HighlightColor);
                    hasDevShayan = true;
                }
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Dates are right-aligned in column 0. Tithi and Pravishte are left-aligned with a
                // 2-unit margin, and the remaining short cells are centred.
                textBlock.Text = muhurtaTable.Rows[tableRow]["Date"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, leftRow);
                Grid.SetColumn(cellBorder, 0);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                leftGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Vaar"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, leftRow);
                Grid.SetColumn(cellBorder, 1);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                leftGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.Margin = new Thickness(2.00, 0.00, 0.00, 0.00);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Tithi"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, leftRow);
                Grid.SetColumn(cellBorder, 2);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                leftGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.Margin = new Thickness(2.00, 0.00, 0.00, 0.00);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Pravishte"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, leftRow);
                Grid.SetColumn(cellBorder, 3);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                leftGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Nak"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, leftRow);
                Grid.SetColumn(cellBorder, 4);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                leftGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["MoonSign"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, leftRow);
                Grid.SetColumn(cellBorder, 5);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                leftGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["SunSign"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, leftRow);
                Grid.SetColumn(cellBorder, 6);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                leftGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.Margin = new Thickness(3.00, 0.00, 0.00, 0.00);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The Rekha cell is created before the Time cell but goes to column 8.
                // Grid.SetColumn, not the order children are added, decides where a cell appears.
                textBlock.Text = muhurtaTable.Rows[tableRow]["Rekha"].ToString();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, leftRow);
                Grid.SetColumn(cellBorder, 8);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                leftGrid.Children.Add(cellBorder);

                // The Time cell can hold several "start-end" spans joined by "|", so it uses the
                // smaller CellFontSize in the Latin font instead of SmallFontSize2.
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.LatinFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Time"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, leftRow);
                Grid.SetColumn(cellBorder, 7);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                leftGrid.Children.Add(cellBorder);
                leftRow++;
            }

            // The footnote appears only if at least one left row was shaded. It spans rows 1–2 and
            // sits at their bottom right, just above the header row.
            if (hasDevShayan)
            {
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.FontSize = FooterFontSize;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.Margin = new Thickness(0.00, 0.00, 2.00, 0.00);
                Grid.SetRow(textBlock, 1);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                textBlock.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnMuhurtaRptNote"), ref languageStrings)[0];
                leftGrid.Children.Add(textBlock);
            }

            // The flag is cleared so the right panel's footnote depends only on its own rows. This
            // loop draws every table row from leftRows to the end, whatever rightRows came to.
            hasDevShayan = false;
            for (int tableRow = leftRows; tableRow < muhurtaTable.Rows.Count; tableRow++)
            {
                brush = Brushes.White;
                if (System.Convert.ToInt32(muhurtaTable.Rows[tableRow]["DevShayan"]) == 1)
                {
                    brush = new SolidColorBrush(GlobalState.DefaultScheme.HighlightColor);
                    hasDevShayan = true;
                }
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Date"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, rightRow);
                Grid.SetColumn(cellBorder, 0);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                rightGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Vaar"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, rightRow);
                Grid.SetColumn(cellBorder, 1);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                rightGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.Margin = new Thickness(2.00, 0.00, 0.00, 0.00);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Tithi"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, rightRow);
                Grid.SetColumn(cellBorder, 2);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                rightGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.Margin = new Thickness(2.00, 0.00, 0.00, 0.00);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Pravishte"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, rightRow);
                Grid.SetColumn(cellBorder, 3);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                rightGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Nak"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, rightRow);
                Grid.SetColumn(cellBorder, 4);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                rightGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["MoonSign"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, rightRow);
                Grid.SetColumn(cellBorder, 5);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                rightGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["SunSign"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, rightRow);
                Grid.SetColumn(cellBorder, 6);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                rightGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.Margin = new Thickness(3.00, 0.00, 0.00, 0.00);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Rekha"].ToString();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, rightRow);
                Grid.SetColumn(cellBorder, 8);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                rightGrid.Children.Add(cellBorder);

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.LatinFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = muhurtaTable.Rows[tableRow]["Time"].ToString();
                cellBorder = new Border();
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(cellBorder, rightRow);
                Grid.SetColumn(cellBorder, 7);
                cellBorder.Child = textBlock;
                cellBorder.Background = brush;
                rightGrid.Children.Add(cellBorder);
                rightRow++;
            }
            if (hasDevShayan)
            {
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.DevanagariFont;
                textBlock.FontSize = FooterFontSize;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.Margin = new Thickness(0.00, 0.00, 2.00, 0.00);
                Grid.SetRow(textBlock, 1);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                textBlock.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnMuhurtaRptNote"), ref languageStrings)[0];
                rightGrid.Children.Add(textBlock);
            }
            // A one-unit line along the bottom of spacer row 2 marks the top edge of the header
            // band.
            cellBorder = new Border();
            cellBorder.BorderThickness = new Thickness(0.00, 0.00, 0.00, 1.00);
            cellBorder.CornerRadius = new CornerRadius(BorderRadius);
            cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(cellBorder, 2);
            Grid.SetColumn(cellBorder, 0);
            Grid.SetColumnSpan(cellBorder, columnCount);
            leftGrid.Children.Add(cellBorder);

            // Loop for drawing line
            for (int lineRow = 0; lineRow < leftRows; lineRow++)
            {
                if (lineRow % 5 == 0 && lineRow > 0)
                {
                    cellBorder = new Border();
                    cellBorder.BorderThickness = new Thickness(0.00, 0.00, 0.00, 0.25);
                    cellBorder.CornerRadius = new CornerRadius(BorderRadius);
                    cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                    cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    Grid.SetRow(cellBorder, lineRow + 4);
                    Grid.SetColumn(cellBorder, 0);
                    Grid.SetColumnSpan(cellBorder, columnCount);
                    leftGrid.Children.Add(cellBorder);
                }
            }
            // Each column gets a 0.5-unit rule on its right edge, from header row 3 down to the
            // last filled row. With 25 data rows, leftRow ends at 29 and the span is 29 - 3 = 26
            // rows, covering grid rows 3 to 28.
            for (int lineColumn = 0; lineColumn < columnCount; lineColumn++)
            {
                cellBorder = new Border();
                cellBorder.BorderThickness = new Thickness(0.50, 0.00, 0.00, 0.00);
                cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(cellBorder, headerRows);
                Grid.SetColumn(cellBorder, lineColumn);
                Grid.SetRowSpan(cellBorder, leftRow - headerRows);
                leftGrid.Children.Add(cellBorder);
            }
            // Heavier 1-unit rules are laid over the right edge of the last column and the left
            // edge of the first column to frame the table.
            cellBorder = new Border();
            cellBorder.BorderThickness = new Thickness(1.00, 0.00, 0.00, 0.00);
            cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(cellBorder, headerRows);
            Grid.SetColumn(cellBorder, columnCount - 1);
            Grid.SetRowSpan(cellBorder, leftRow - headerRows);
            leftGrid.Children.Add(cellBorder);
            cellBorder = new Border();
            cellBorder.BorderThickness = new Thickness(1.00, 0.00, 0.00, 0.00);
            cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(cellBorder, headerRows);
            Grid.SetColumn(cellBorder, 0);
            Grid.SetRowSpan(cellBorder, leftRow - headerRows);
            leftGrid.Children.Add(cellBorder);
            // The bottom frame line goes under row leftRow - 1, the last filled row. If the left
            // panel has no data rows, leftRow is still 4 and the line falls under header row 3.
            cellBorder = new Border();
            cellBorder.BorderThickness = new Thickness(0.00, 0.00, 0.00, 1.00);
            cellBorder.CornerRadius = new CornerRadius(BorderRadius);
            cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(cellBorder, leftRow - 1);
            Grid.SetColumn(cellBorder, 0);
            Grid.SetColumnSpan(cellBorder, columnCount);
            leftGrid.Children.Add(cellBorder);
            cellBorder = new Border();
            cellBorder.BorderThickness = new Thickness(0.00, 0.00, 0.00, 1.00);
            cellBorder.CornerRadius = new CornerRadius(BorderRadius);
            cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            // The right panel gets the same spacer line, every-fifth-row lines, column rules and
            // frame, sized from rightRows and rightRow.
            Grid.SetRow(cellBorder, 2);
            Grid.SetColumn(cellBorder, 0);
            Grid.SetColumnSpan(cellBorder, columnCount);
            rightGrid.Children.Add(cellBorder);
            for (int lineRow = 0; lineRow < rightRows; lineRow++)
            {
                if (lineRow % 5 == 0 && lineRow > 0)
                {
                    cellBorder = new Border();
                    cellBorder.BorderThickness = new Thickness(0.00, 0.00, 0.00, 0.25);
                    cellBorder.CornerRadius = new CornerRadius(BorderRadius);
                    cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                    cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    Grid.SetRow(cellBorder, lineRow + 4);
                    Grid.SetColumn(cellBorder, 0);
                    Grid.SetColumnSpan(cellBorder, columnCount);
                    rightGrid.Children.Add(cellBorder);
                }
            }
            for (int lineColumn = 0; lineColumn < columnCount; lineColumn++)
            {
                cellBorder = new Border();
                cellBorder.BorderThickness = new Thickness(0.50, 0.00, 0.00, 0.00);
                cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(cellBorder, headerRows);
                Grid.SetColumn(cellBorder, lineColumn);
                Grid.SetRowSpan(cellBorder, rightRow - headerRows);
                rightGrid.Children.Add(cellBorder);
            }
            cellBorder = new Border();
            cellBorder.BorderThickness = new Thickness(1.00, 0.00, 0.00, 0.00);
            cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(cellBorder, headerRows);
            Grid.SetColumn(cellBorder, columnCount - 1);
            Grid.SetRowSpan(cellBorder, rightRow - headerRows);
            rightGrid.Children.Add(cellBorder);
            cellBorder = new Border();
            cellBorder.BorderThickness = new Thickness(1.00, 0.00, 0.00, 0.00);
            cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(cellBorder, headerRows);
            Grid.SetColumn(cellBorder, 0);
            Grid.SetRowSpan(cellBorder, rightRow - headerRows);
            rightGrid.Children.Add(cellBorder);
            cellBorder = new Border();
            cellBorder.BorderThickness = new Thickness(0.00, 0.00, 0.00, 1.00);
            cellBorder.CornerRadius = new CornerRadius(BorderRadius);
            cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            cellBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            cellBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(cellBorder, rightRow - 1);
            Grid.SetColumn(cellBorder, 0);
            Grid.SetColumnSpan(cellBorder, columnCount);
            rightGrid.Children.Add(cellBorder);
            // Only the left panel goes onto the current page. The right panel is placed after the
            // page bookkeeping below, on a newly started page.
            viewbox.Child = leftGrid;
            grid.Children.Add(viewbox);
            Page.Children.Add(grid);
            // With a page limit, reaching MaxPages ends the method after the left page, and the
            // right panel is not shown. Otherwise only PageNumber2 advances. Without a limit, the
            // finished page is added through AddCurrentPage and a label "prefix-[n]" is recorded
            // under the new PageNumber.
            if (isPageLimited)
            {
                if (MaxPages == PageNumber2)
                {
                    // The saved calendar mode is put back before this early return as well.
                    DallaRa.GlobalFunction.OptCalanderMode = optCalanderMode;
                    return;
                }
                PageNumber2++;
            }
            else
            {
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }
            // The second page repeats the first page's setup: StartPage, a zero BaseOffset and a
            // fresh ComputeScale for the same page size.
            StartPage();
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            Grid rightPageGrid = new Grid();
            rightPageGrid.RowDefinitions.Add(new RowDefinition());
            rightPageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox rightViewbox = new Viewbox();
            rightPageGrid.Margin = new Thickness(scaledLeft, scaledTop, paddingRight, paddingBottom);
            rightPageGrid.Width = pageWidth * WidthScale;
            rightPageGrid.Height = pageHeight * HeightScale;
            rightPageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(rightViewbox, 0);
            Grid.SetColumn(rightViewbox, 0);
            rightViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches the right panel to the whole viewbox without keeping its aspect
            // ratio, unlike the Uniform used for the left panel.
            rightViewbox.Stretch = System.Windows.Media.Stretch.Fill;
            rightViewbox.Child = rightGrid;
            rightPageGrid.Children.Add(rightViewbox);
            Page.Children.Add(rightPageGrid);
            // ActiveSet is cleared and the saved calendar mode restored only on this full path,
            // after both panels have been placed.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.OptCalanderMode = optCalanderMode;
        }
    }
}
