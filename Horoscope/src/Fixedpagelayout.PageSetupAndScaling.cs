/*
 * Builds pieces of a fixed-page print layout for a WPF window and adds them as WPF elements to the
 * shared fixedPage. LoadPageSetup must run first: it reads the page size and margins from the
 * PageSetUp table and sets printWidth, acti, actt and acts, which CalculateScale,
 * CalculateFullPageScale and CalculateCompactScale divide by. BuildAstroGrid and AddHeaderBlock
 * call a scale method first and then size their fonts and grids from widthUnits, actr, acto and
 * actp. AddAstrologySection loads colours and fonts through LoadColorAndFontSettings before
 * drawing a text block near the page bottom. It then calls AddHomeRow, which places the
 * page-number row at the same height.
 */
using System;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;

using CityDB;

using DallaRa;

using Microsoft.Win32;



namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Turns a requested width and height into layout factors. It reads printWidth, actt, acti
        /// and acts, so LoadPageSetup must have run first; it also divides by actm and actn, which
        /// must be non-zero when it is called.
        /// </summary>
        private void CalculateScale(double width, double height)
        {
            #region PDF PAGE SETUP

            // acto maps the 780-unit rendering width onto the printable width. For example,
            // printWidth 714 over actt 780 gives about 0.915.
            acto = printWidth / actt;
            // actp does the same for height. For example, acti 1003 over acts 890 gives about
            // 1.127.
            actp = acti / acts;

            widthUnits = width * acto / actm;
            actr = height * actp / actn;

            #endregion
        }

        /// <summary>
        /// Reads the setup row whose PageType matches pageType, then fills the page size, margins,
        /// actc and acte. From these it derives the printable area and starts a new FixedDocument
        /// for the page.
        /// </summary>
        private void LoadPageSetup(string pageType)
        {
            try
            {
                // Single quotes in pageType are doubled so the value stays one SQL string literal,
                // and a null pageType becomes an empty pattern.
                string query = "Select [value] from PageSetUp where PageType like '" + (pageType ?? "").Replace("'", "''") + "'";

                // Calling ToString on the scalar means a missing result throws, and that exception
                // goes to the catch below.
                string setupValue = DBModule.GetExecuteScalar(query, "LeoMaster", true).ToString();

                // The stored value is a semicolon-separated list, and element 0 is never read
                // because the loop starts at 1. Positions are 1 width, 2 height, 3 to 6 left,
                // right, top and bottom margins, 9 actc and 10 acte. Items past 10 are ignored,
                // and missing trailing items leave their fields unchanged.
                string[] setupParts = setupValue.Split(';');

                for (byte index = 1; index < setupParts.Length; index++)
                {
                    switch (index)
                    {
                        case 1:
                            // Convert.ToSingle parses under the current culture, so a text item
                            // that is not a number throws into the catch.
                            actf = Convert.ToSingle(setupParts[index]);
                            break;
                        case 2:
                            actg = Convert.ToSingle(setupParts[index]);
                            break;
                        case 3:
                            marginLeft = Convert.ToSingle(setupParts[index]);
                            break;
                        case 4:
                            marginRight = Convert.ToSingle(setupParts[index]);
                            break;
                        case 5:
                            marginTop = Convert.ToSingle(setupParts[index]);
                            break;
                        case 6:
                            marginBottom = Convert.ToSingle(setupParts[index]);
                            break;
                        case 7:
                            // Items 7 and 8 are present in the row but ignored. actb is always 40
                            // and scaleFactor is always 70.
                            actb = 40;
                            break;
                        case 8:
                            scaleFactor = 70;
                            break;
                        case 9:
                            actc = Convert.ToSingle(setupParts[index]);
                            break;
                        case 10:
                            acte = Convert.ToSingle(setupParts[index]);
                            break;
                    }
                }

                #region Working Area Sizes
                // For example, actf 794 with left and right margins of 40 each gives printWidth
                // 714.
                printWidth = Convert.ToSingle(actf - (marginLeft + marginRight));
                // The height subtracts actc and acte as well as the margins. For example, actg
                // 1123 minus 40, 40, 20 and 20 gives acti 1003.
                acti = Convert.ToSingle(actg - (marginTop + marginBottom + actc + acte));
                #endregion

                #region Fixed Document
                // Each call replaces any earlier fixedDocument. Its page size is the whole sheet,
                // actf by actg, not the printable area.
                fixedDocument = new System.Windows.Documents.FixedDocument();
                fixedDocument.DocumentPaginator.PageSize = new System.Windows.Size(actf, actg);
                #endregion

                #region Rendering Sizes
                // These two values set the rendering space to 780 by 890 units, the denominators
                // that every scale method uses for acto and actp.
                actt = System.Convert.ToDouble(780);
                acts = System.Convert.ToDouble(890);
                #endregion
            }
            catch (Exception ex)
            {
                // If anything fails, the method shows the message and returns. Fields assigned
                // before the failure keep their new values, and later fields keep their old ones.
                MessageBox.Show(ex.Message + " SetPageSetupControls()");
            }
        }

        /// <summary>
        /// Same acto and actp as CalculateScale, but widthUnits compares width with the full
        /// 780-unit rendering width, and actr divides by a fixed 45. So a width of 780 gives
        /// widthUnits equal to acto.
        /// </summary>
        private void CalculateFullPageScale(double width, double height)
        {
            #region PDF PAGE SETUP

            acto = printWidth / actt;

            actp = acti / acts;

            widthUnits = width * acto / actt;

            // For example, height 45 with actp 1.127 gives actr 1.127, and height 90 gives about
            // 2.25.
            actr = height * actp / 45;

            #endregion
        }

        /// <summary>
        /// Same as CalculateFullPageScale except that the height is divided by 22 instead of 45.
        /// For the same height, actr is therefore about twice as large, so widthUnits more often
        /// becomes the smaller, limiting factor.
        /// </summary>
        private void CalculateCompactScale(double width, double height)
        {
            #region PDF PAGE SETUP

            acto = printWidth / actt;

            actp = acti / acts;

            widthUnits = width * acto / actt;

            actr = height * actp / 22;

            #endregion
        }

        /// <summary>
        /// Lays out one cell per chart number in acsu, four cells to a row, inside an outer grid
        /// added to fixedPage. Each cell shows the chart's number, name, sex, birth date and time,
        /// place and coordinates. It returns the grid's height in page units.
        /// </summary>
        private double BuildAstroGrid(double cellWidth, double cellHeight, double extra)
        {
            double leftMargin = 0;
            double rightMargin = 0;

            // The grid starts actb + 15 units below the page top. With actb set to 40 by
            // LoadPageSetup, that is 55.
            double topLabelMargin = actb + 15;
            double bottomMargin = 0;

            // Sets acto, actp, widthUnits and actr for one cell's size; the rest of this method
            // depends on them.
            CalculateScale(cellWidth, cellHeight);

            System.Windows.Controls.Grid cellGrid = new System.Windows.Controls.Grid();
            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
            int rowIndex = -1;

            // The smaller factor is used so the text fits both across and down. For example,
            // widthUnits 0.9 and actr 1.1 give 0.9.
            double scale = widthUnits;

            if (widthUnits > actr)
            {
                scale = actr;
            }

            // The font size is 13 times scale, never below 12. A scale of 0.8 gives 10.4, which is
            // raised to 12; a scale of 1.2 gives 15.6.
            double fontSize = (double)(13) * scale;
            if (fontSize < 12)
            {
                fontSize = 12;
            }
            double totalHeight = cellHeight;
            int gridColumn = 0;
            int gridRow = 0;

            System.Windows.Controls.Grid outerGrid = new System.Windows.Controls.Grid();

            // Rows are four entries each, rounded up: 9 entries give 3 rows, 8 give 2, and an
            // empty list gives 0 rows and zero height.
            int rowCount = Convert.ToInt32(Math.Ceiling((double)acsu.Count / (double)4));

            for (int row = 0; row < rowCount; row++)
            {
                outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            }

            // The height counts every entry in acsu, including any that are later skipped for lack
            // of a chart.
            totalHeight = cellHeight * rowCount;

            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.StackPanel cellPanel = new System.Windows.Controls.StackPanel();

            outerGrid.Margin = new Thickness(leftMargin, topLabelMargin, rightMargin, bottomMargin);
            // actt times acto equals printWidth, so the grid spans the printable width.
            outerGrid.Width = actt * acto;
            outerGrid.Height = totalHeight * actp;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            ResourceManager englishResources = GlobalState.GetLanguageResourceManager("English");
            SetClass chartSet;
            System.Windows.Controls.TextBlock textBlock;
            // This object is used only to turn each chart's CountryCode into a country name.
            CityDB.Country country = new Country(15026574);
            // The English sex labels, indexed by the chart's Sex value when the name line is
            // built.
            string[] sexNames = GlobalState.ExpandTemplateSegments(englishResources.GetString("AstroShortSexNm"), ref englishResources);
            GlobalState.ExpandTemplateSegments(englishResources.GetString("AstroHourNm"), ref englishResources);

            CalculationHelpers helpers = new CalculationHelpers();

            DallaRa.Astronomy astronomy = new Astronomy();

            // Sorts acsu in place, so cells appear in ascending order and the list stays sorted
            // for later callers.
            acsu.Sort();
            for (int index = 0; index < acsu.Count; index++)
            {
                // Entries with no chart in SetCharts get no cell and do not advance gridColumn, so
                // the next cell takes the free slot.
                if (GlobalState.SetCharts.ContainsKey(Convert.ToInt32(acsu[index])) == true)
                {
                    cellGrid = new System.Windows.Controls.Grid();
                    cellGrid.Width = cellWidth * acto;
                    cellGrid.Height = cellHeight * actp;

                    column = new System.Windows.Controls.ColumnDefinition();
                    // The first column, 20 widthUnits wide, holds the chart number; the second,
                    // 140 widthUnits wide, holds the text.
                    column.Width = new GridLength(20 * widthUnits);
                    cellGrid.ColumnDefinitions.Add(column);

                    column = new System.Windows.Controls.ColumnDefinition();
                    column.Width = new GridLength(140 * widthUnits);
                    cellGrid.ColumnDefinitions.Add(column);

                    // Four rows: number with name and sex, date and time, country and city, then
                    // coordinates.
                    cellGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    cellGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    cellGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    cellGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());


                    cellPanel = new System.Windows.Controls.StackPanel();
                    cellPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    cellPanel.VerticalAlignment = System.Windows.VerticalAlignment.Top;

                    // SelectSet is called before the copy, which reads GlobalState.CurrentSet.
                    GlobalState.SelectSet(Convert.ToInt32(acsu[index]));

                    chartSet = null;

                    chartSet = new SetClass();

                    chartSet.CopyInputVars(ref GlobalState.CurrentSet);

                    // ActiveSet holds the copy only while SetAstroData runs and is cleared right
                    // after, so code that runs later does not see this chart as active.
                    GlobalFunction.ActiveSet = null;

                    GlobalFunction.ActiveSet = chartSet;

                    astronomy.SetAstroData();
                    GlobalFunction.ActiveSet = null;

                    rowIndex = 0;

                    textBlock = new System.Windows.Controls.TextBlock();
                    textBlock.FontSize = fontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = FontWeights.Bold;
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                    System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                    // For example, chart 7 shows as "7-" in bold in column 0.
                    textBlock.Text = acsu[index].ToString() + "-";
                    cellGrid.Children.Add(textBlock);

                    textBlock = new System.Windows.Controls.TextBlock();
                    textBlock.FontSize = fontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                    System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                    textBlock.Text = chartSet.Name + "," + sexNames[(int)chartSet.Sex];
                    cellGrid.Children.Add(textBlock);

                    rowIndex = rowIndex + 1;

                    textBlock = new System.Windows.Controls.TextBlock();
                    textBlock.FontSize = fontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                    System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
                    System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                    // This line and the two below span both columns, so they may run under the
                    // number column.
                    textBlock.Text = chartSet.DOB.DateToStr() + "," + chartSet.TOB.TimeToStrFull();
                    cellGrid.Children.Add(textBlock);

                    rowIndex = rowIndex + 1;

                    textBlock = new System.Windows.Controls.TextBlock();
                    textBlock.FontSize = fontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                    System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
                    System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                    textBlock.Text = country.GetCountryOnCountryCode(chartSet.CountryCode) + "," + chartSet.City;
                    cellGrid.Children.Add(textBlock);

                    rowIndex = rowIndex + 1;

                    textBlock = new System.Windows.Controls.TextBlock();
                    textBlock.FontSize = fontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                    System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);
                    System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                    // Latitude, longitude and time zone each print with their direction label from
                    // the DirectionLabels list, and TCorString comes last, all comma-separated.
                    // The label list is expanded again for each of the three values.
                    textBlock.Text = chartSet.Latitude.LatLongToStr1() + " " + GlobalState.ExpandTemplateSegments(englishResources.GetString("DirectionLabels"), ref englishResources)[(int)DallaRa.GlobalFunction.DirectionLbl(chartSet.Latitude.Direction)] + "," + chartSet.Longitude.LatLongToStr1() + " " + GlobalState.ExpandTemplateSegments(englishResources.GetString("DirectionLabels"), ref englishResources)[(int)DallaRa.GlobalFunction.DirectionLbl(chartSet.Longitude.Direction)] + "," + chartSet.Zone.LatLongToStr1() + " " + GlobalState.ExpandTemplateSegments(englishResources.GetString("DirectionLabels"), ref englishResources)[(int)DallaRa.GlobalFunction.DirectionLbl(chartSet.Zone.Direction)] + "," + chartSet.TCorString;
                    cellGrid.Children.Add(textBlock);

                    // Puts the cell at the current slot of the four-column outer grid.
                    System.Windows.Controls.Grid.SetRow(cellPanel, gridRow); System.Windows.Controls.Grid.SetColumn(cellPanel, gridColumn);
                    cellPanel.Children.Add(cellGrid);
                    outerGrid.Children.Add(cellPanel);
                    // After the fourth cell gridColumn reaches 4, so the row moves down and the
                    // column goes back to 0.
                    gridColumn = gridColumn + 1;
                    if (gridColumn % 4 == 0 && gridColumn > 1)
                    {
                        gridRow = gridRow + 1;
                        gridColumn = 0;
                    }
                }
            }
            // The grid goes onto the shared fixedPage. The return value is in page units; for
            // example, 3 rows of cellHeight 100 with actp 1.127 give about 338.
            fixedPage.Children.Add(outerGrid);
            return totalHeight * actp;

        }

        /// <summary>
        /// Reads the colour scheme as "Name#i1#i2#i3#i4" and the font scheme as "Language -
        /// Name#i1#i2#i3#i4". It looks up each scheme's list in the LeoMaster database and picks
        /// four colours and four fonts by those indexes for AddAstrologySection.
        /// </summary>
        private void LoadColorAndFontSettings(string colorScheme, string fontScheme)
        {
            try
            {
                int fontIndex1 = 19;
                int fontIndex2 = 20;
                int fontIndex3 = 21;
                int fontIndex4 = 22;

                int colorIndex1 = 60;
                int colorIndex2 = 61;
                int colorIndex3 = 62;
                int colorIndex4 = 63;

                // Part 0 is the scheme name, and parts 1 to 4 are indexes into the stored colour
                // list.
                string[] colorParts = colorScheme.Split('#');

                string[] fontParts = fontScheme.Split('#');

                // With two parts or fewer there is no index list, so colours 60 to 63 are used.
                if (colorParts.Length > 2)
                {
                    colorIndex1 = Convert.ToInt32(colorParts[1]);
                    colorIndex2 = Convert.ToInt32(colorParts[2]);
                    colorIndex3 = Convert.ToInt32(colorParts[3]);
                    colorIndex4 = Convert.ToInt32(colorParts[4]);
                }
                else
                {
                    colorIndex1 = 60;
                    colorIndex2 = 61;
                    colorIndex3 = 62;
                    colorIndex4 = 63;
                }

                // With two parts or fewer, fonts 19 to 22 are used.
                if (fontParts.Length > 2)
                {
                    fontIndex1 = Convert.ToInt32(fontParts[1]);
                    fontIndex2 = Convert.ToInt32(fontParts[2]);
                    fontIndex3 = Convert.ToInt32(fontParts[3]);
                    fontIndex4 = Convert.ToInt32(fontParts[4]);
                }
                else
                {
                    fontIndex1 = 19;
                    fontIndex2 = 20;
                    fontIndex3 = 21;
                    fontIndex4 = 22;
                }

                // Matches the scheme name with single quotes doubled, like the page-setup query.
                string query = "select Schvalue from Colormaster where Schname like '" + colorParts[0].Replace("'", "''") + "'";

                object result = DBModule.GetExecuteScalar(query, "LeoMaster", true);

                // If no row matches, the lookup falls back to the scheme named "Standard".
                if (result == null)
                {
                    colorParts[0] = "Standard";
                    query = "select Schvalue from Colormaster where Schname like '" + colorParts[0] + "'";

                    result = DBModule.GetExecuteScalar(query, "LeoMaster", true);
                }

                query = result.ToString();

                // ColorSplitter turns the stored text into an array. Each chosen index must be
                // inside it, or the exception lands in the catch.
                System.Windows.Media.Color[] colors = Colour_Master.ColorSplitter(query);

                // actv colours the heading, and actu, actw and actx colour text sections 1, 2 and
                // 3 in AddAstrologySection.
                actv = colors[colorIndex1];
                actu = colors[colorIndex2];
                actw = colors[colorIndex3];
                actx = colors[colorIndex4];

                // For example, "English - Standard#19#20#21#22" splits into language "English" and
                // scheme name "Standard". A name without " - " has no second element, so the
                // indexing below throws into the catch.
                string[] fontNameParts = fontParts[0].Split(new string[] { " - " }, StringSplitOptions.None);
                query = "select Schval from Fontmaster where schlang like '" + fontNameParts[0].Replace("'", "''") + "' and Schname like '" + fontNameParts[1].Replace("'", "''") + "'";
                result = DBModule.GetExecuteScalar(query, "LeoMaster", true);
                // If no font row matches, the lookup falls back to the English Standard scheme.
                if (result == null)
                {
                    fontScheme = "English-Standard";
                    query = "select Schval from Fontmaster where schlang like 'English' and Schname like 'Standard'";
                    result = DBModule.GetExecuteScalar(query, "LeoMaster", true);
                }
                query = result.ToString();
                FontDefinition[] fonts = GlobalState.ParseFontSlots(query);

                // acub is the heading font, and acty, actz and acua are the fonts for sections 1
                // to 3. actz also sets the size of the page-number row.
                acub = fonts[fontIndex1];
                acty = fonts[fontIndex2];
                actz = fonts[fontIndex3];
                acua = fonts[fontIndex4];
            }
            catch (Exception ex)
            {
                // The error message carries this method's name from the stack frame. Fields set
                // before the failure keep their new values.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Draws a localized text block near the bottom of the page, scaled to fit in scaleFactor
        /// units of height, then adds the page-number row.
        /// </summary>
        private void AddAstrologySection(double width, double height, int pageNumber)
        {
            string colorScheme = "";
            string fontScheme = "";
            string[] extraValues;

            // Fetches the end-page text for the current LanguageCode from the Astrology_Master
            // table, along with the colour and font scheme strings it should use.
            string content = CalculationHelpers.LoadLocalizedValues(1, GlobalState.EndPageName, LanguageCode, "Astrology_Master", out colorScheme, out fontScheme, out extraValues);

            // Blank text means nothing is drawn, including the page-number row, because AddHomeRow
            // is only called at the end.
            if (content.Trim() == "")
            {
                return;
            }

            // Colours and fonts must be loaded before the text blocks below read actv to actx and
            // acub to acua.
            LoadColorAndFontSettings(colorScheme, fontScheme);

            // Removes one trailing separator from the content before it is split.
            if (content.EndsWith(GlobalState.SegmentSeparator))
            {
                content = content.Substring(0, content.Length - GlobalState.SegmentSeparator.Length);
            }

            // Section 0 is the heading; sections 1 to 3 are blocks of lines, and any further
            // sections are ignored. For example, "Title*#*a\r\nb*#*c" becomes heading "Title", two
            // section-1 lines and one section-2 line.
            string[] sections = content.Split(new string[] { "*#*" }, StringSplitOptions.None);

            double rightMargin = 0;
            double bottomMargin = 0;

            // Positions the block scaleFactor + 10 units above the bottom edge of the page. For example,
            // with actg = 1123 and scaleFactor = 70, the top is at 1043. AddHomeRow uses the same
            // formula, so both blocks start at the same height.
            double topPosition = actg - (scaleFactor + 10);

            double leftMargin = 0;

            System.Windows.Controls.Grid contentGrid = new System.Windows.Controls.Grid();

            contentGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.StackPanel contentPanel = new System.Windows.Controls.StackPanel();
            contentPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;

            System.Windows.Controls.TextBlock textBlock;

            int rowIndex = -1;

            System.Windows.Controls.Grid sectionGrid = new System.Windows.Controls.Grid();

            sectionGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

            sectionGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            // The Viewbox scales the whole text grid to fit width by scaleFactor, however many lines
            // there are, so long text shrinks rather than overflowing.
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();

            // The grid's top margin pushes it down to topPosition, and its height is exactly
            // scaleFactor.
            sectionGrid.Margin = new Thickness(leftMargin, topPosition, rightMargin, bottomMargin);
            sectionGrid.Width = width;
            sectionGrid.Height = scaleFactor;
            sectionGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            sectionGrid.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);

            #region Heading
            // The heading always takes row 0 of contentGrid.
            contentGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowIndex = rowIndex + 1;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = acub.Size;
            textBlock.FontFamily = acub.Family;
            textBlock.FontWeight = acub.Spec.Weight;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(actv);
            textBlock.Text = sections[0];

            System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);

            contentGrid.Children.Add(textBlock);
            #endregion

            #region Section 1
            string[] lines = null;
            // Each of the three loops walks every section but acts only on its own index, so the
            // loops' order sets the row order. In the example above, rows 1 and 2 hold "a" and
            // "b", and row 3 holds "c".
            for (int sectionIndex = 1; sectionIndex < sections.Length; sectionIndex++)
            {
                int lineIndex;
                if (sectionIndex == 1)
                {
                    // Lines are split on CRLF only, and an empty line still takes a row of its
                    // own.
                    lines = sections[sectionIndex].Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    for (lineIndex = 0; lineIndex < lines.Length; lineIndex++)
                    {
                        contentGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        rowIndex = rowIndex + 1;
                        textBlock = new System.Windows.Controls.TextBlock();
                        textBlock.FontSize = acty.Size;
                        textBlock.FontFamily = acty.Family;
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Foreground = new SolidColorBrush(actu);
                        textBlock.Text = lines[lineIndex];

                        System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                        System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);

                        contentGrid.Children.Add(textBlock);
                    }
                }
            }
            #endregion
            #region Section 2
            for (int sectionIndex = 1; sectionIndex < sections.Length; sectionIndex++)
            {
                int lineIndex;
                if (sectionIndex == 2)
                {
                    // Section 2 lines use actz and actw and continue the row numbering after
                    // section 1.
                    lines = sections[sectionIndex].Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    for (lineIndex = 0; lineIndex < lines.Length; lineIndex++)
                    {

                        contentGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        rowIndex = rowIndex + 1;
                        textBlock = new System.Windows.Controls.TextBlock();

                        textBlock.FontSize = actz.Size;
                        textBlock.FontFamily = actz.Family;
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Foreground = new SolidColorBrush(actw);
                        textBlock.Text = lines[lineIndex];

                        System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                        System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);

                        contentGrid.Children.Add(textBlock);
                    }
                }
            }
            #endregion
            #region Section 3
            for (int sectionIndex = 1; sectionIndex < sections.Length; sectionIndex++)
            {
                int lineIndex;
                if (sectionIndex == 3)
                {
                    // Section 3 lines use acua and actx and come last.
                    lines = sections[sectionIndex].Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    for (lineIndex = 0; lineIndex < lines.Length; lineIndex++)
                    {
                        contentGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        rowIndex = rowIndex + 1;
                        textBlock = new System.Windows.Controls.TextBlock();
                        textBlock.FontSize = acua.Size;
                        textBlock.FontFamily = acua.Family;
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Foreground = new SolidColorBrush(actx);
                        textBlock.Text = lines[lineIndex];

                        System.Windows.Controls.Grid.SetRow(textBlock, rowIndex);
                        System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(textBlock, 2);

                        contentGrid.Children.Add(textBlock);
                    }
                }
            }
            #endregion

            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            contentPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            contentPanel.Children.Add(contentGrid);

            // Inside the Viewbox the panel is sized to its content, and the Viewbox then scales it
            // into the width by scaleFactor grid.
            viewbox.Child = contentPanel;

            sectionGrid.Children.Add(viewbox);

            fixedPage.Children.Add(sectionGrid);

            // Called last, so the page number is added on top of the section in fixedPage's child
            // order.
            AddHomeRow(width, height, pageNumber);
        }

        /// <summary>
        /// Draws the localized page label followed by " : " and the page number, right-aligned
        /// inside a Viewbox of height scaleFactor. It sits at the same vertical position as the astrology
        /// section.
        /// </summary>
        private void AddHomeRow(double width, double height, int pageNumber)
        {
            double rightMargin = 0;
            double bottomMargin = 0;
            double leftMargin = 0;

            // Same formula as AddAstrologySection, so the two grids share a band. The section text
            // is centred and this row is right-aligned.
            double topPosition = actg - (scaleFactor + 10);

            System.Windows.Controls.Grid innerGrid = new System.Windows.Controls.Grid();

            innerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            int row;
            // innerGrid has three equal rows but only row 0 holds text, so the label uses the top
            // third of the area before the Viewbox scales it.
            for (row = 0; row < 3; row++)
            {
                innerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            }

            innerGrid.Width = width;
            innerGrid.Height = scaleFactor;

            System.Windows.Controls.StackPanel rowPanel = new System.Windows.Controls.StackPanel();
            rowPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;

            System.Windows.Controls.TextBlock textBlock;
            System.Windows.Controls.Grid outerGrid = new System.Windows.Controls.Grid();

            outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();

            outerGrid.Margin = new Thickness(leftMargin, topPosition, rightMargin, bottomMargin);
            outerGrid.Width = width;
            outerGrid.Height = scaleFactor;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            outerGrid.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);

            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            textBlock.Margin = new Thickness(10, 0, 0, 0);
            System.Windows.Controls.Grid.SetRow(textBlock, 0);

            Run run = new Run()
            {
                FontFamily = Fonts.TextFamily01
            };

            // The label is element 4 of the expanded GlobalHomeStr list from the class's
            // resourceManager, not from the English manager used in BuildAstroGrid.
            run.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[4];

            run.FontSize = actz.Size;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor25);
            textBlock.Inlines.Add(run);

            run = new Run()
            {
                FontFamily = Fonts.TextFamily25
            };

            // For example, page 3 gives " : 3", drawn in a different font family from the label.
            run.Text = " : " + pageNumber.ToString();

            run.FontSize = actz.Size;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor25);
            textBlock.Inlines.Add(run);

            innerGrid.Children.Add(textBlock);

            viewbox.Child = innerGrid;

            outerGrid.Children.Add(viewbox);

            fixedPage.Children.Add(outerGrid);
        }

        /// <summary>
        /// Draws the two-part title (headerTitle, then headerText) centred 10 units from the top, sized by the
        /// full-page scale.
        /// </summary>
        private void AddHeaderBlock(double width, double height)
        {
            double leftMargin = 0;
            double rightMargin = 0;
            double topMargin = 10;
            double bottomMargin = 0;

            System.Windows.Controls.StackPanel headerPanel = new System.Windows.Controls.StackPanel();
            headerPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            headerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            // Sets widthUnits and actr for the full page; the smaller of the two sets the title
            // size.
            CalculateFullPageScale(width, height);

            double scale = widthUnits;
            if (widthUnits > actr)
            {
                scale = actr;
            }

            // The result is cut to an integer; for example, scale 0.93 gives 27.
            int titleFontSize = (int)(30 * scale);

            System.Windows.Controls.TextBlock textBlock;
            System.Windows.Controls.Grid headerGrid = new System.Windows.Controls.Grid();

            headerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

            headerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            headerGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            headerGrid.Width = width;
            // The grid is the full height passed in, and its top margin is 10, so the centred
            // panel sits in the middle of that area.
            headerGrid.Height = height;
            headerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            System.Windows.Controls.Grid.SetRow(headerPanel, 0);
            System.Windows.Controls.Grid.SetColumn(headerPanel, 0);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = titleFontSize;
            textBlock.FontFamily = Fonts.TextFamily11;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock.Margin = new Thickness(0, 0, 10, 0);
            textBlock.Text = headerTitle;
            headerPanel.Children.Add(textBlock);

            textBlock = new System.Windows.Controls.TextBlock();
            // Language 0 uses the title size for both parts. Other languages use 26 times scale,
            // so scale 0.93 gives 24.
            if (LanguageCode == 0)
            {
                textBlock.FontSize = titleFontSize;
            }
            else
            {
                textBlock.FontSize = (int)(26 * scale);
            }
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textBlock.Text = headerText;
            headerPanel.Children.Add(textBlock);

            headerGrid.Children.Add(headerPanel);

            fixedPage.Children.Add(headerGrid);
        }
    }
}
