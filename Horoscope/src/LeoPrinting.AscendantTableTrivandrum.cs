/*
 * Builds one printed page holding a fixed-latitude ascendant table. The method sizes fonts from
 * the page scale and draws a two-part title. It then fills a grid of six data columns with 24
 * blocks of ascending values taken from Panchang.CallAscTableReportForPrint. The grid sits inside
 * an optional frame, which sits inside a Viewbox added to Page. Two DallaRa globals are changed
 * along the way: OptAyanamsaIndex is set to 7 and restored at the end, while ActiveSet is left
 * pointing at the table's own SetClass.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the ascendant table page inside the given margins and size. Rows 0-1 hold the
        /// title, rows 2-3 the location subtitle, and rows 4-35 hold four 8-row blocks per data
        /// column. Column 0 holds the 00-50 row labels and columns 1-6 hold the values.
        /// </summary>
        private void BuildAscTablePage(double left, double right, double top, double bottom, double width, double height)
        {
            int row;

            // StartPage, BaseOffset and ComputeScale all run before any ScaleHorizontal or
            // ScaleVertical call and before ScaleX or ScaleY is read below.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            double A, O;
            A = ScaleHorizontal(left);
            O = ScaleVertical(top);
            // The smaller of the two scale factors is used, so text shrinks with the tighter axis.
            // For example, ScaleX 1.2 and ScaleY 0.8 give a ratio of 0.8.
            double headerHtRatio = (ScaleY < ScaleX) ? ScaleY : ScaleX;

            // Chart types 0 and 11 share one set of sizes, and every other type gets the other
            // set. For example, with BaseSize 10, Padding 0 and ratio 0.8, SmallFontSize2 is
            // (int)(15 * 0.8) = 12 here and (int)(13 * 0.8) = 10 in the else branch, because the
            // cast truncates.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * headerHtRatio);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * headerHtRatio);
                // Only in this branch does the subtitle size come from HeaderSize instead of
                // BaseSize.
                TitleFontSize2 = (int)((HeaderSize + 1 + Padding) * headerHtRatio);
                CellFontSize = (int)((BaseSize + 1 + Padding) * headerHtRatio);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * headerHtRatio);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * headerHtRatio);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * headerHtRatio);
                CellFontSize = (int)((BaseSize + 3 + Padding) * headerHtRatio);
            }
            // formatter turns the raw table doubles into display strings, and pa produces those
            // doubles.
            CalculationHelpers formatter = new CalculationHelpers();
            Panchang pa = new Panchang();

            // dt1 later receives the fixed date of birth set on aSW and is passed to the table
            // calculation.
            DallaRa.DtType dt1 = new DallaRa.DtType();
            DallaRa.SetClass aSW = new DallaRa.SetClass();
            // Astronomy is created only when absent, because SetAstroData is called on it further
            // down.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            // The current index is saved so the last line of the method can put it back after the
            // table has been computed with index 7.
            Byte origAyan = DallaRa.GlobalFunction.OptAyanamsaIndex;
            // This setting is global in DallaRa, so anything else that reads it while this method
            // runs also sees 7.
            GlobalFunction.OptAyanamsaIndex = 7;

            Border b;

            // controlPanel is the table grid: one narrow 40-unit label column followed by six
            // 100-unit data columns, which is seven columns in total. Every span of 7 below covers
            // all of them.
            Grid controlPanel = new Grid();
            controlPanel.Width = width * WidthScale;
            controlPanel.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(40 * ScaleX);
            controlPanel.ColumnDefinitions.Add(column);
            for (int i = 0; i < 6; i++)
            {
                column = new ColumnDefinition();
                column.Width = new GridLength(100 * ScaleX);
                controlPanel.ColumnDefinitions.Add(column);
            }

            // clearField is the one-cell outer grid that positions the page. Only the left and top
            // margins are scaled, and right and bottom are used as given.
            Grid clearField = new Grid();
            clearField.RowDefinitions.Add(new RowDefinition());
            clearField.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewBox = new Viewbox();
            clearField.Margin = new Thickness(A, O, right, bottom);
            clearField.Width = width * WidthScale;
            clearField.Height = height * HeightScale;
            clearField.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewBox, 0);
            Grid.SetColumn(viewBox, 0);
            viewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale the table non-uniformly so that it fills
            // clearField's width and height exactly.
            viewBox.Stretch = System.Windows.Media.Stretch.Fill;

            // Latitudes is replaced by a single fixed entry. It feeds both the direction word in
            // the subtitle and the latitude of the calculation set.
            Latitudes = new string[] { "08:31N" };
            string[] astLocTitle = { "08:31" };
            string[] sourceLoc = { "" };
            string[] allLoc = { "" };
            string srcTitle = "";

            // These three strings label the value rows in every chart type except 0 and are drawn
            // in TextFamily06.
            string[] langCode = new string[3] {"jk","d","fo"} ;
            // Only chart type 0 gets these plain English titles. Every other type, 11 included,
            // gets the alternate-font strings in the else branch.
            if (ChartType == 0)
            {
                srcTitle = "Ascendent Table- Based on Sidereal Time";
                sourceLoc[0] = "(Kanyakumari 8:10)";
                allLoc[0] = "Trivandrum";
            }
            else
            {
                srcTitle = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                sourceLoc[0] = "¼dU;kdqekjh 8%10½";
                allLoc[0] = "f=osUnze";

            }

            // Starting from -1, two additions leave row at 1, so the title placed at row - 1 with
            // span 2 covers rows 0 and 1.
            row = -1;
            for (int i = 0; i < 2; i++)
            {
                controlPanel.RowDefinitions.Add(new RowDefinition());
                row++;
            }


            TextBlock txtBlock = new TextBlock();
            txtBlock.FontSize = TitleFontSize;
            txtBlock.FontFamily = Fonts.TextFamily08;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            Grid.SetRow(txtBlock, row - 1);
            Grid.SetRowSpan(txtBlock, 2);
            Grid.SetColumn(txtBlock, 0);
            Grid.SetColumnSpan(txtBlock, 7);
            txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = VerticalAlignment.Center;
            // Rows 0 and 1 keep the default star height, so the title band shares leftover height
            // with the data rows.
            txtBlock.Text = srcTitle;
            controlPanel.Children.Add(txtBlock);

            // These are rows 2 and 3, each fixed at 16 * ScaleY, and the subtitle below spans both
            // of them.
            for (int i = 0; i < 2; i++)
            {
                controlPanel.RowDefinitions.Add(new RowDefinition());
                row++;
                controlPanel.RowDefinitions[row].Height = new GridLength(16 * ScaleY);
            }


            txtBlock = new TextBlock();

            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            Grid.SetRow(txtBlock, row - 1);
            Grid.SetRowSpan(txtBlock, 2);
            Grid.SetColumn(txtBlock, 0);
            Grid.SetColumnSpan(txtBlock, 7);
            txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = VerticalAlignment.Center;

            Run runSMessage = new Run();


            // Element 7 of the expanded lBirthDetails template opens the subtitle.
            runSMessage.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            runSMessage.FontFamily = Fonts.TextFamily11;
            runSMessage.FontSize = TitleFontSize2;
            runSMessage.FontWeight = FontWeights.Bold;
            txtBlock.Inlines.Add(runSMessage);

            runSMessage = new Run();
            // The latitude text is padded with spaces on both sides. In chart types other than 0
            // and 11 it is drawn 4 points smaller than the surrounding runs.
            runSMessage.Text = " " + astLocTitle[0] + " ";
            runSMessage.FontFamily = Fonts.TextFamily25;
            if (ChartType == 0 || ChartType == 11)
            {
                runSMessage.FontSize = TitleFontSize2;
            }
            else
            {
                runSMessage.FontSize = (TitleFontSize2 - 4);
            }
            runSMessage.FontWeight = FontWeights.Bold;
            txtBlock.Inlines.Add(runSMessage);



            runSMessage = new Run();
            // The direction is read from the table's own latitude.
            aSW.Latitude.StrToLatLongType(Latitudes[0]);
            // The latitude must be parsed into aSW first, because its Direction is mapped through
            // DirectionLbl to an index into the expanded DirectionLabelsFullNm segments.
            runSMessage.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(aSW.Latitude.Direction)];
            runSMessage.FontFamily = Fonts.TextFamily11;
            runSMessage.FontSize = TitleFontSize2;
            runSMessage.FontWeight = FontWeights.Bold;
            txtBlock.Inlines.Add(runSMessage);
            // allLoc and sourceLoc are both set to non-empty text in each branch above, so both
            // runs are added here. The checks only matter if those assignments change.
            if (allLoc[0] != "")
            {
                runSMessage = new Run();
                runSMessage.Text = separatorText + " " + allLoc[0];
                runSMessage.FontFamily = Fonts.TextFamily11;
                runSMessage.FontSize = TitleFontSize2;
                runSMessage.FontWeight = FontWeights.Bold;
                txtBlock.Inlines.Add(runSMessage);
            }
            if (sourceLoc[0] != "")
            {
                runSMessage = new Run();
                runSMessage.Text = " " + sourceLoc[0];
                runSMessage.FontFamily = Fonts.TextFamily11;
                // The source note is one point smaller than SmallFontSize2 for chart types 0 and
                // 11 and one point larger otherwise.
                if (ChartType == 0 || ChartType == 11)
                {
                    runSMessage.FontSize = (SmallFontSize2 - 1);
                }
                else
                {
                    runSMessage.FontSize = (SmallFontSize2 + 1);
                }
                txtBlock.Inlines.Add(runSMessage);
            }

            controlPanel.Children.Add(txtBlock);



            // This thin rule sits along the bottom of row 3 and closes off the subtitle band.
            b = new Border();
            b.BorderThickness = new Thickness(0, 0.25, 0, 0);
            b.CornerRadius = new CornerRadius(BorderRadius);
            b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            b.HorizontalAlignment = HorizontalAlignment.Stretch;
            b.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(b, row);
            Grid.SetColumn(b, 0);
            Grid.SetColumnSpan(b, 7);
            controlPanel.Children.Add(b);


            // The 32 rows make four blocks of 8 rows each: a header row, a label row and six value
            // rows. They all keep the default star height.
            for (int i = 0; i < 32; i++)
            {
                controlPanel.RowDefinitions.Add(new RowDefinition());
            }
            // row moves to 4, the first table row, and rowPan keeps it as the start row for every
            // data column.
            row++;
            int rowPan = row;

            txtBlock = new TextBlock();
            txtBlock.FontSize = SmallFontSize2;
            txtBlock.FontFamily = Fonts.TextFamily06;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            Grid.SetRow(txtBlock, row);
            Grid.SetColumn(txtBlock, 0);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Element 1 of the expanded PanchHMS template heads column 0 in row 4, beside the
            // first header of each data column.
            txtBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
            controlPanel.Children.Add(txtBlock);

            // A fresh set replaces the one used only for the direction label. It gets fixed date,
            // time, longitude, zone and place values, and its latitude is then overwritten by the
            // table latitude.
            aSW = new DallaRa.SetClass();
            aSW.DOB.StrToDtType("01/01/2001");
            aSW.TOB.StrToTmType("00:00:00");
            aSW.Latitude.StrToLatLongType("00:00N");
            aSW.Longitude.StrToLatLongType("82:30E");
            aSW.Zone.StrToLatLongType("82:30E");
            aSW.City = "Delhi";
            aSW.Country = "India";
            aSW.TCor = 0;

            aSW.Latitude.StrToLatLongType(Latitudes[0]);

            // ActiveSet is pointed at aSW before SetAstroData and the table call run. Unlike
            // OptAyanamsaIndex, it is not restored on return.
            DallaRa.GlobalFunction.ActiveSet = null;

            DallaRa.GlobalFunction.ActiveSet = aSW;
            Astronomy.SetAstroData();

            // The date is copied into dt1 by formatting aSW.DOB as a string and parsing it back.
            dt1.StrToDtType(aSW.DOB.DateToStr());
            double[] ascTimes = null, ascDegrees = null;
            // At least 144 entries of ascDegrees are read, one per value cell. ascTimes is read
            // only at every sixth index, 0 through 138. Shorter arrays would throw an index error
            // partway through building the page.
            pa.CallAscTableReportForPrint(dt1, out ascTimes, out ascDegrees);
            TmType t = new TmType();
            // TC is the running index into both arrays. It is shared by all columns, so values
            // fill column 1 top to bottom, then column 2, and so on.
            int TC = 0;
            // Each pass fills one data column, 1 through 6, and row goes back to rowPan so that
            // every column lines up on the same 32 rows.
            for (int C = 1; C < 7; C++)
            {
                row = rowPan;

                // Each column holds four blocks, so the six columns give 24 blocks in total.
                for (int i2 = 0; i2 < 4; i2++)
                {
                    txtBlock = new TextBlock();
                    txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                    Grid.SetRow(txtBlock, row);
                    Grid.SetColumn(txtBlock, C);
                    txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    txtBlock.VerticalAlignment = VerticalAlignment.Center;
                    // The header time comes from the first entry of its block. For column 2, block
                    // 1, TC is (1 * 4 + 1) * 6 = 30. The value is formatted, parsed into t, and
                    // only t.Hour is shown, followed by TimeUnitLabels[0].
                    string Tim = formatter.FormatMinuteSecondRounded(ascTimes[TC]);
                    t.StrToTmType(Tim);
                    runSMessage = new Run(t.Hour + " ");
                    runSMessage.FontSize = CellFontSize;
                    runSMessage.FontWeight = FontWeights.Bold;
                    runSMessage.FontFamily = Fonts.TextFamily25;
                    txtBlock.Inlines.Add(runSMessage);

                    runSMessage = new Run();
                    runSMessage.Text = TimeUnitLabels[0];
                    runSMessage.FontSize = SmallFontSize2;
                    runSMessage.FontWeight = FontWeights.Bold;
                    runSMessage.FontFamily = Fonts.TextFamily05;
                    txtBlock.Inlines.Add(runSMessage);
                    controlPanel.Children.Add(txtBlock);

                    // These two rules outline the header row across all seven columns. Each column
                    // pass adds the same pair again at the same rows.
                    b = new Border();
                    b.BorderThickness = new Thickness(0, 0.25, 0, 0);
                    b.CornerRadius = new CornerRadius(BorderRadius);
                    b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    b.HorizontalAlignment = HorizontalAlignment.Stretch;
                    b.VerticalAlignment = VerticalAlignment.Top;
                    Grid.SetRow(b, row);
                    Grid.SetColumn(b, 0);
                    Grid.SetColumnSpan(b, 7);
                    controlPanel.Children.Add(b);

                    b = new Border();
                    b.BorderThickness = new Thickness(0, 0.25, 0, 0);
                    b.CornerRadius = new CornerRadius(BorderRadius);
                    b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    b.HorizontalAlignment = HorizontalAlignment.Stretch;
                    b.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(b, row);
                    Grid.SetColumn(b, 0);
                    Grid.SetColumnSpan(b, 7);
                    controlPanel.Children.Add(b);
                    row++;
                    // Chart type 0 labels the value rows with s, o and ' separated by colons, with
                    // o and ' raised as superscripts at half size. Every other type uses the three
                    // langCode strings instead.
                    if (ChartType == 0)
                    {
                        txtBlock = new TextBlock();
                        txtBlock.FontSize = CellFontSize;
                        txtBlock.FontFamily = Fonts.TextFamily25;
                        txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                        Grid.SetRow(txtBlock, row);
                        Grid.SetColumn(txtBlock, C);
                        txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        txtBlock.VerticalAlignment = VerticalAlignment.Center;

                        runSMessage = new Run("s  :  ");
                        runSMessage.BaselineAlignment = BaselineAlignment.Center;

                        runSMessage.FontSize = CellFontSize;
                        runSMessage.FontWeight = FontWeights.Bold;
                        runSMessage.FontFamily = Fonts.TextFamily25;
                        txtBlock.Inlines.Add(runSMessage);

                        runSMessage = new Run("o");
                        runSMessage.BaselineAlignment = BaselineAlignment.Superscript;
                        runSMessage.FontSize = CellFontSize * 0.5;
                        runSMessage.FontWeight = FontWeights.Bold;
                        runSMessage.FontFamily = Fonts.TextFamily25;
                        txtBlock.Inlines.Add(runSMessage);

                        runSMessage = new Run("  :  ");
                        runSMessage.BaselineAlignment = BaselineAlignment.Center;
                        runSMessage.FontSize = CellFontSize;
                        runSMessage.FontWeight = FontWeights.Bold;
                        runSMessage.FontFamily = Fonts.TextFamily25;
                        txtBlock.Inlines.Add(runSMessage);

                        runSMessage = new Run("'");
                        runSMessage.BaselineAlignment = BaselineAlignment.Superscript;
                        runSMessage.FontSize = CellFontSize * 0.5;
                        runSMessage.FontWeight = FontWeights.Bold;
                        runSMessage.FontFamily = Fonts.TextFamily25;
                        txtBlock.Inlines.Add(runSMessage);
                        controlPanel.Children.Add(txtBlock);
                    }
                    else
                    {
                        txtBlock = new TextBlock();
                        txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                        Grid.SetRow(txtBlock, row);
                        Grid.SetColumn(txtBlock, C);
                        txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        txtBlock.VerticalAlignment = VerticalAlignment.Center;
                        runSMessage = new Run();
                        runSMessage.Text = langCode[0];
                        runSMessage.FontSize = (SmallFontSize2 - 1);
                        runSMessage.FontWeight = FontWeights.Bold;
                        runSMessage.FontFamily = Fonts.TextFamily06;
                        txtBlock.Inlines.Add(runSMessage);
                        runSMessage = new Run(" : ");
                        runSMessage.FontSize = (CellFontSize - 1);
                        runSMessage.FontWeight = FontWeights.Bold;
                        runSMessage.FontFamily = Fonts.TextFamily25;
                        txtBlock.Inlines.Add(runSMessage);
                        runSMessage = new Run();
                        runSMessage.Text = langCode[1];
                        runSMessage.FontSize = (SmallFontSize2 - 1);
                        runSMessage.FontWeight = FontWeights.Bold;
                        runSMessage.FontFamily = Fonts.TextFamily06;
                        txtBlock.Inlines.Add(runSMessage);
                        runSMessage = new Run(" : ");
                        runSMessage.FontSize = (CellFontSize - 1);
                        runSMessage.FontWeight = FontWeights.Bold;
                        runSMessage.FontFamily = Fonts.TextFamily25;
                        txtBlock.Inlines.Add(runSMessage);
                        runSMessage = new Run();
                        runSMessage.Text = langCode[2];
                        runSMessage.FontSize = (SmallFontSize2 - 1);
                        runSMessage.FontWeight = FontWeights.Bold;
                        runSMessage.FontFamily = Fonts.TextFamily06;
                        txtBlock.Inlines.Add(runSMessage);
                        controlPanel.Children.Add(txtBlock);
                    }

                    // The six value rows follow the label row. row is advanced before each cell,
                    // so they land at block start + 2 through block start + 7.
                    for (int lines = 0; lines < 6; lines++)
                    {
                        row++;
                        // The row labels 00, 10, 20, 30, 40 and 50 are drawn in column 0 only on
                        // the first column pass, so they are not added six times.
                        if (C == 1)
                        {
                            txtBlock = new TextBlock();
                            txtBlock.FontSize = CellFontSize;
                            txtBlock.FontFamily = Fonts.TextFamily25;
                            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);

                            Grid.SetRow(txtBlock, row);
                            Grid.SetColumn(txtBlock, 0);
                            txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            txtBlock.VerticalAlignment = VerticalAlignment.Center;
                            txtBlock.Text = string.Format("{0:D2}", lines * 10);
                            controlPanel.Children.Add(txtBlock);
                        }
                        // Each value cell uses the current TC and then advances it, so each block
                        // uses six consecutive degree entries.
                        Tim = formatter.FormatZodiacPosition(ascDegrees[TC]);
                        TC++;
                        txtBlock = new TextBlock();
                        txtBlock.FontSize = CellFontSize;
                        txtBlock.FontFamily = Fonts.TextFamily25;
                        txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                        Grid.SetRow(txtBlock, row);
                        Grid.SetColumn(txtBlock, C);
                        txtBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        txtBlock.VerticalAlignment = VerticalAlignment.Center;
                        txtBlock.Text = Tim;
                        controlPanel.Children.Add(txtBlock);
                    }

                    // This skips past the last value row so the next block starts 8 rows below the
                    // previous one. After four blocks row is 4 + 32 = 36.
                    row++;
                }
                // The divider on the right edge of the label column is added once, spanning row -
                // rowPan = 32 rows from row 4.
                if (C == 1)
                {
                    b = new Border();
                    b.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    b.HorizontalAlignment = HorizontalAlignment.Right;
                    b.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(b, rowPan);
                    Grid.SetColumn(b, 0);
                    Grid.SetRowSpan(b, row - rowPan);
                    controlPanel.Children.Add(b);
                }

                // Every data column gets a right-edge divider over the same 32 rows.
                b = new Border();
                b.BorderThickness = new Thickness(0.25, 0, 0, 0);
                b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                b.HorizontalAlignment = HorizontalAlignment.Right;
                b.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(b, rowPan);
                Grid.SetColumn(b, C);
                Grid.SetRowSpan(b, row - rowPan);
                controlPanel.Children.Add(b);


            }
            // This heavier rule marks the top of row 2, which is the upper edge of the subtitle
            // band.
            b = new Border();
            b.BorderThickness = new Thickness(0, .5, 0, 0);
            b.CornerRadius = new CornerRadius(BorderRadius);
            b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            b.HorizontalAlignment = HorizontalAlignment.Stretch;
            b.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(b, 2);
            Grid.SetColumn(b, 0);
            Grid.SetColumnSpan(b, 7);
            controlPanel.Children.Add(b);

            // The closing rule is placed at row + 1, which is 37 after the data loop.
            b = new Border();
            b.BorderThickness = new Thickness(0, .5, 0, .5);
            b.CornerRadius = new CornerRadius(BorderRadius);
            b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            b.HorizontalAlignment = HorizontalAlignment.Stretch;
            b.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(b, row + 1);
            Grid.SetColumn(b, 0);
            Grid.SetColumnSpan(b, 7);
            controlPanel.Children.Add(b);

            // Side lines are drawn as separate borders only when BordersEnabled is false. Otherwise
            // mainBorder draws a full frame instead.
            if (!BordersEnabled)
            {

                b = new Border();
                b.BorderThickness = new Thickness(.5, 0, .5, 0);
                b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                b.HorizontalAlignment = HorizontalAlignment.Left;
                b.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(b, 2);
                Grid.SetColumn(b, 0);
                Grid.SetRowSpan(b, row + 1);
                controlPanel.Children.Add(b);

                b = new Border();
                b.BorderThickness = new Thickness(.5, 0, .5, 0);
                b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                b.HorizontalAlignment = HorizontalAlignment.Right;
                b.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(b, 2);
                Grid.SetColumn(b, 14);
                Grid.SetRowSpan(b, row + 1);
                controlPanel.Children.Add(b);

            }


            // mainBorder always wraps the grid, but it only draws a visible 1-unit frame in the
            // theme colour when BordersEnabled is true.
            Border mainBorder = new Border();
            if (BordersEnabled)
            {
                mainBorder.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                mainBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                mainBorder.CornerRadius = new CornerRadius(BorderRadius);
            }
            // The rule helpers below are given the grid by ref together with fixed indices.
            // ruleRow + 1 is 10 and row is 36 at this point.
            int ruleRow = 9;

            AddVerticalRules(ref controlPanel, 4, row + 1, ruleRow);
            AddRowRules(ref controlPanel, new int[] { 1, 2, 3 }, ruleRow + 1, 3);
            AddRangeRowRules(ref controlPanel, 5, ruleRow + 1, row);


            AddVerticalRulesAt(ref controlPanel, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting is clearField, then viewBox, then mainBorder, then controlPanel. Only
            // clearField is added to Page.
            mainBorder.Child = controlPanel;

            viewBox.Child = mainBorder;
            clearField.Children.Add(viewBox);

            Page.Children.Add(clearField);
            // The saved ayanamsa index is put back only after the table has been computed and the
            // page assembled.
            GlobalFunction.OptAyanamsaIndex = origAyan;
        }
    }
}
