/*
 * Builds one printed page holding a seven-column table of values for latitude 28:39N, with a
 * title, a latitude heading and a body computed by Panchang.CallAscTableReportForPrint.
 * BuildPrintLayout24 starts the page, computes scale factors, derives font sizes from ChartType,
 * then adds TextBlocks and Border rules to a WPF Grid by row and column index. That Grid is
 * wrapped in a Border, a Viewbox and an outer Grid, which is added to Page. The values come from a
 * SetClass installed as GlobalFunction.ActiveSet before Astronomy.SetAstroData runs.
 * GlobalFunction.OptAyanamsaIndex is switched to 7 while the table is built and put back at the
 * end.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using DallaRa;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the whole table in one pass. left and top are scaled before use, while right
        /// and bottom go into gridMain.Margin exactly as passed. width and height size both grids
        /// through WidthScale and HeightScale. Row indices are tracked by hand in intzRow, so
        /// adding or removing a row anywhere shifts every later Grid.SetRow target.
        /// </summary>
        private void BuildPrintLayout24(double left, double right, double top, double bottom, double width, double height)
        {
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            StartPage();

            BaseOffset = 0;

            // ScaleX and ScaleY are read straight after this call, and ScaleHorizontal and
            // ScaleVertical run next, so the scale must be computed before any of them.
            ComputeScale(width, height);

            double Left = ScaleHorizontal(unscaledLeft);
            double Top = ScaleVertical(top);
            double fontScale = ScaleX;
            // Fonts scale by the smaller of ScaleX and ScaleY, so text fits in whichever
            // direction is tighter. Take ScaleX 1.2, ScaleY 1.0, BaseSize 10 and Padding 0:
            // fontScale is 1.0, and CellFontSize for a chart type other than 0 or 11 is (int)(11 × 1.0) =
            // 11. The cast truncates, so 11.9 would also become 11.
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }

            // ChartType 0 and 11 share the second branch. Take BaseSize 10, Padding 0 and
            // fontScale 1.0: ChartType 0 gives SmallFontSize2 13 and CellFontSize 13, while
            // ChartType 5 gives 15 and 11. In that branch TitleFontSize2 is built from BaseSize
            // rather than SubtitleFontBase.
            if ((ChartType != 0) && (ChartType != 11))
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontScale);
                TitleFontSize2 = (int)((SubtitleFontBase + 1 + Padding) * fontScale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * fontScale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * fontScale);
            }

            // One formatter serves both outputs: the block headers use the minute-second
            // formatting of iGRa values, and the cells use the zodiac formatting of iGRb values.
            DegreeFormatter formatter = new DegreeFormatter();

            // gridTable gets the same size as gridMain. The Viewbox then fills gridMain with it.
            Grid gridTable = new Grid();
            gridTable.Width = width * WidthScale;
            gridTable.Height = height * HeightScale;

            // Column 0 is a narrow label column and columns 1 to 6 hold data, which is why every
            // full-width element below uses a ColumnSpan of 7.
            ColumnDefinition colDef = new ColumnDefinition();
            // Widths are absolute, (40 + 6 × 100) × ScaleX = 640 × ScaleX. The Viewbox
            // stretches the whole table to gridMain's size, so these numbers mainly set the column
            // proportions.
            colDef.Width = new GridLength(40 * ScaleX);
            gridTable.ColumnDefinitions.Add(colDef);
            for (int col = 0; col < 6; col++)
            {
                colDef = new ColumnDefinition();
                colDef.Width = new GridLength(100 * ScaleX);
                gridTable.ColumnDefinitions.Add(colDef);
            }

            // intzRow holds the index of the most recently added row. Starting at -1 means the
            // first RowDefinition added is row 0.
            int intzRow = -1;

            Grid gridMain = new Grid();
            gridMain.RowDefinitions.Add(new RowDefinition());
            gridMain.ColumnDefinitions.Add(new ColumnDefinition());
            // With Stretch.Fill the Viewbox scales the bordered table to fill its cell in both
            // directions independently, so the aspect ratio is not kept.
            Viewbox viewboxTable = new Viewbox();
            gridMain.Margin = new Thickness(Left, Top, rightMargin, bottomMargin);
            gridMain.Width = width * WidthScale;
            gridMain.Height = height * HeightScale;
            gridMain.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewboxTable, 0);
            Grid.SetColumn(viewboxTable, 0);

            viewboxTable.HorizontalAlignment = HorizontalAlignment.Left;
            viewboxTable.Stretch = System.Windows.Media.Stretch.Fill;

            // Latitudes, stRj, stRb and stRc are single-entry arrays indexed by rc. The outer loop
            // runs only for rc = 0, so only index 0 is read.
            Latitudes = new string[] { "28:39N" };
            string[] stRj = new string[] { "28:39" };

            string[] stRa;
            string[] stRb;
            string[] stRc;
            int intRaCounter = 0;
            string sTitle = "";

            // ChartType 0 selects the English title and the English caption strings. Every other
            // ChartType uses the alternative strings in the else branch, which are drawn in the
            // fonts chosen for them below.
            if (ChartType == 0)
            {
                sTitle = "Ascendent Table- Based on Sidereal Time";
                stRb = new string[] { "(Meerut 29:01, Bareilly 28:21, Moradabad 28:51, Bikaner 28:01)" };
                stRc = new string[] { "Delhi" };
            }
            else
            {
                sTitle = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                stRb = new string[] { "¼esjB 29%01] cjsyh 28%21] eqjknkckn 28%51] chdkusj 28%01½" };
                stRc = new string[] { "fnYyh" };
            }


            // Rows 0 and 1 belong to the main title. After these two adds intzRow is 1, so intzRow
            // - 1 is row 0 and the row span of 2 covers both rows.
            gridTable.RowDefinitions.Add(new RowDefinition());
            intzRow += 1;
            gridTable.RowDefinitions.Add(new RowDefinition());
            intzRow += 1;

            TextBlock txtMainTitle = new TextBlock();
            txtMainTitle.FontSize = TitleFontSize;
            txtMainTitle.FontFamily = Fonts.TextFamily08;
            txtMainTitle.FontWeight = FontWeights.Bold;
            txtMainTitle.Foreground = (Brush)new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txtMainTitle, intzRow - 1);
            Grid.SetRowSpan(txtMainTitle, 2);
            Grid.SetColumn(txtMainTitle, 0);
            Grid.SetColumnSpan(txtMainTitle, 7);
            txtMainTitle.HorizontalAlignment = HorizontalAlignment.Center;
            txtMainTitle.VerticalAlignment = VerticalAlignment.Center;
            txtMainTitle.Text = sTitle;

            gridTable.Children.Add(txtMainTitle);

            string stLat;
            int rc = 0;

            TextBlock txtTemp;
            Run runTemp;
            Panchang oArg = new Panchang();
            DtType dDate = new DtType();
            SetClass setOneTemp = new SetClass();


            // Astronomy is created only when the field is still null, and the instance is then
            // kept on the field for later calls.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            TmType tmTemp = new TmType();

            // The current ayanamsa index is saved here and written back as the last step of the
            // method. Any early exit between the two would leave index 7 in place.
            byte ayn_typ = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7; //  User Option not chart option


            // This loop body runs once, with rc = 0.
            for (rc = 0; rc < 1; rc++)
            {
                // Rows 2 and 3 get a fixed height of 16 × ScaleY and hold the latitude heading,
                // which spans both. Every row added later keeps the default star height and shares
                // the remaining space.
                gridTable.RowDefinitions.Add(new RowDefinition());
                intzRow += 1;
                gridTable.RowDefinitions[intzRow].Height = new GridLength(16 * ScaleY);
                gridTable.RowDefinitions.Add(new RowDefinition());
                intzRow += 1;
                gridTable.RowDefinitions[intzRow].Height = new GridLength(16 * ScaleY);

                txtTemp = new TextBlock();
                txtTemp.Foreground = (Brush)new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(txtTemp, intzRow - 1);
                Grid.SetRowSpan(txtTemp, 2);
                Grid.SetColumn(txtTemp, 0);
                Grid.SetColumnSpan(txtTemp, 7);
                txtTemp.HorizontalAlignment = HorizontalAlignment.Center;
                txtTemp.VerticalAlignment = VerticalAlignment.Center;

                runTemp = new Run();
                // The heading is assembled from runs in order: entry 7 of the split lBirthDetails
                // resource, the stRj value, a direction label, then the optional stRc and stRb
                // parts.
                runTemp.Text = (ChartData.SplitResourceText(StringResources.GetString("lBirthDetails"), ref StringResources))[7];
                runTemp.FontFamily = Fonts.TextFamily11;
                runTemp.FontSize = TitleFontSize2;
                runTemp.FontWeight = System.Windows.FontWeights.Bold;
                txtTemp.Inlines.Add(runTemp);

                runTemp = new Run();
                runTemp.Text = " " + stRj[rc] + " ";
                runTemp.FontFamily = Fonts.TextFamily25;

                if (ChartType == 0 || ChartType == 11)
                {
                    runTemp.FontSize = TitleFontSize2;
                }
                else
                {
                    // For chart types other than 0 and 11 the number run is drawn 4 points smaller
                    // than the rest of the heading.
                    runTemp.FontSize = TitleFontSize2 - 4;
                }

                runTemp.FontWeight = System.Windows.FontWeights.Bold;

                txtTemp.Inlines.Add(runTemp);

                runTemp = new Run();
                // "28:39N" is parsed here so that its Direction, passed through
                // GlobalFunction.DirectionLbl, picks the entry from the split
                // DirectionLabelsFullNm resource.
                setOneTemp.Latitude.StrToLatLongType(Latitudes[rc]);
                runTemp.Text = ChartData.SplitResourceText(StringResources.GetString("DirectionLabelsFullNm"), ref StringResources)[(int)GlobalFunction.DirectionLbl(setOneTemp.Latitude.Direction)];
                runTemp.FontFamily = Fonts.TextFamily11;
                runTemp.FontSize = TitleFontSize2;
                runTemp.FontWeight = System.Windows.FontWeights.Bold;
                txtTemp.Inlines.Add(runTemp);

                // Empty entries are skipped so that neither SeparatorText nor a stray space is
                // printed for them.
                if (stRc[rc] != "")
                {
                    runTemp = new Run();
                    runTemp.Text = SeparatorText + " " + stRc[rc];
                    runTemp.FontFamily = Fonts.TextFamily11;
                    runTemp.FontSize = TitleFontSize2;
                    runTemp.FontWeight = System.Windows.FontWeights.Bold;
                    txtTemp.Inlines.Add(runTemp);
                }

                if (stRb[rc] != "")
                {
                    runTemp = new Run();
                    runTemp.Text = " " + stRb[rc];
                    runTemp.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11)
                    {
                        runTemp.FontSize = SmallFontSize2 - 1;
                    }
                    else
                    {
                        runTemp.FontSize = SmallFontSize2 + 1;
                    }

                    txtTemp.Inlines.Add(runTemp);
                }

                gridTable.Children.Add(txtTemp);

                // This rule lies along the bottom edge of row 3 and separates the heading from the
                // body.
                Border borderTemp = new Border();

                borderTemp.BorderThickness = new Thickness(0, 0.25, 0, 0);
                borderTemp.CornerRadius = new CornerRadius(BorderRadius);
                borderTemp.BorderBrush = (Brush)new SolidColorBrush(ChartData.ChartColors.BorderColor);
                borderTemp.HorizontalAlignment = HorizontalAlignment.Stretch;
                borderTemp.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(borderTemp, intzRow);
                Grid.SetColumn(borderTemp, 0);
                Grid.SetColumnSpan(borderTemp, 7);
                gridTable.Children.Add(borderTemp);

                stRa = new string[] { "jk", "d", "fo" };
                // Adds 32 body rows at once, rows 4 to 35. Each data column fills 4 blocks of 8
                // rows: one hour row, one label row and six value rows. 4 × 8 = 32, so this count
                // must change whenever the block layout does.
                for (int i = 0; i < (30 + 2); i++)
                {
                    gridTable.RowDefinitions.Add(new RowDefinition());
                }
                intzRow += 1;
                // rR stays at 4, the first body row. Every column restarts from it, and the
                // vertical rules use it as their start row.
                int rR = intzRow;
                txtTemp = new TextBlock();
                txtTemp.FontSize = SmallFontSize2;
                txtTemp.FontFamily = Fonts.TextFamily06;
                txtTemp.FontWeight = System.Windows.FontWeights.Bold;
                txtTemp.Foreground = (Brush)new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(txtTemp, intzRow);
                Grid.SetColumn(txtTemp, 0);
                txtTemp.HorizontalAlignment = HorizontalAlignment.Center;
                txtTemp.VerticalAlignment = VerticalAlignment.Center;
                // Entry 1 of the split PanchHMS resource labels column 0 in the first body row.
                txtTemp.Text = (ChartData.SplitResourceText(StringResources.GetString("PanchHMS"), ref StringResources))[1];
                gridTable.Children.Add(txtTemp);

                // A fresh set with a fixed date and time, a 82:30E longitude and zone, and zero
                // time correction. Its 00:00N latitude is replaced with Latitudes[rc] before the
                // set is used.
                setOneTemp = new SetClass();
                setOneTemp.DOB.StrToDtType("01/01/2001");
                setOneTemp.TOB.StrToTmType("00:00:00");
                setOneTemp.Latitude.StrToLatLongType("00:00N");
                setOneTemp.Longitude.StrToLatLongType("82:30E");
                setOneTemp.Zone.StrToLatLongType("82:30E");
                setOneTemp.City = "Delhi";
                setOneTemp.Country = "India";
                setOneTemp.TCor = 0;

                setOneTemp.Latitude.StrToLatLongType(Latitudes[rc]);

                // The set becomes GlobalFunction.ActiveSet before Astronomy.SetAstroData runs, so
                // that call works on this fixed set.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = setOneTemp;
                Astronomy.SetAstroData();

                // dDate is filled by round-tripping the set's DOB through its string form, which
                // gives 01/01/2001.
                dDate.StrToDtType(setOneTemp.DOB.DateToStr());

                double[] iGRa = null;
                double[] iGRb = null;

                // iGRb is read once per cell, 6 columns × 4 blocks × 6 rows = 144 values. iGRa is
                // read only at each block start, at indices 0, 6, 12 … 138.
                oArg.CallAscTableReportForPrint(dDate, out iGRa, out iGRb);


                // r is shared by all columns and advances only in the cell loop. Column 2, block 0
                // therefore starts at r = 24.
                int r = 0;

                // Columns 1 to 6 are filled top to bottom, one after another. intzRow is reset to
                // rR for each column, so all columns occupy the same rows 4 to 35.
                for (int c = 1; c < 7; c++)
                {
                    intzRow = rR;
                    intRaCounter = c;
                    for (int rSh = 0; rSh < 4; rSh++)
                    {
                        txtTemp = new TextBlock();
                        txtTemp.Foreground = (Brush)new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        Grid.SetRow(txtTemp, intzRow);
                        Grid.SetColumn(txtTemp, intRaCounter);
                        txtTemp.HorizontalAlignment = HorizontalAlignment.Center;
                        txtTemp.VerticalAlignment = VerticalAlignment.Center;


                        // Only the Hour field of the parsed value is shown, followed by
                        // TimeUnitLabels[0]. Minutes and seconds are dropped from this header.
                        stLat = formatter.FormatMinuteSecondRounded(iGRa[r]);
                        tmTemp.StrToTmType(stLat);

                        runTemp = new Run(tmTemp.Hour.ToString() + " ");
                        runTemp.FontSize = CellFontSize;
                        runTemp.FontWeight = System.Windows.FontWeights.Bold;
                        runTemp.FontFamily = Fonts.TextFamily25;
                        txtTemp.Inlines.Add(runTemp);

                        runTemp = new Run();
                        runTemp.Text = TimeUnitLabels[0];
                        runTemp.FontSize = SmallFontSize2;
                        runTemp.FontWeight = System.Windows.FontWeights.Bold;
                        runTemp.FontFamily = Fonts.TextFamily05;
                        txtTemp.Inlines.Add(runTemp);

                        gridTable.Children.Add(txtTemp);

                        // A top rule and a bottom rule span all 7 columns on the block's hour row.
                        // They are added again for each data column, at the same positions.
                        Border borderTemp1;
                        borderTemp1 = new Border();

                        borderTemp1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        borderTemp1.CornerRadius = new CornerRadius(BorderRadius);
                        borderTemp1.BorderBrush = (Brush)new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        borderTemp1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        borderTemp1.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(borderTemp1, intzRow);
                        Grid.SetColumn(borderTemp1, 0);
                        Grid.SetColumnSpan(borderTemp1, 7);
                        gridTable.Children.Add(borderTemp1);

                        borderTemp1 = new Border();

                        borderTemp1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        borderTemp1.CornerRadius = new CornerRadius(BorderRadius);
                        borderTemp1.BorderBrush = (Brush)new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        borderTemp1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        borderTemp1.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(borderTemp1, intzRow);
                        Grid.SetColumn(borderTemp1, 0);
                        Grid.SetColumnSpan(borderTemp1, 7);

                        gridTable.Children.Add(borderTemp1);

                        intzRow += 1;

                        // The second block row holds column labels. ChartType 0 prints "s : o : '"
                        // with the o and ' as half-size superscripts, and every other type prints
                        // the three stRa labels separated by " : ".
                        if (ChartType == 0)
                        {
                            txtTemp = new TextBlock();
                            txtTemp.FontSize = CellFontSize;
                            txtTemp.FontFamily = Fonts.TextFamily25;
                            txtTemp.Foreground = (Brush)new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(txtTemp, intzRow);
                            Grid.SetColumn(txtTemp, intRaCounter);
                            txtTemp.HorizontalAlignment = HorizontalAlignment.Center;
                            txtTemp.VerticalAlignment = VerticalAlignment.Center;

                            runTemp = new Run("s  :  ");
                            runTemp.BaselineAlignment = BaselineAlignment.Center;
                            runTemp.FontSize = CellFontSize;
                            runTemp.FontWeight = FontWeights.Bold;
                            runTemp.FontFamily = Fonts.TextFamily25;
                            txtTemp.Inlines.Add(runTemp);

                            runTemp = new Run("o");
                            runTemp.BaselineAlignment = BaselineAlignment.Superscript;
                            runTemp.FontSize = CellFontSize * 0.5;
                            runTemp.FontWeight = FontWeights.Bold;
                            runTemp.FontFamily = Fonts.TextFamily25;
                            txtTemp.Inlines.Add(runTemp);

                            runTemp = new Run("  :  ");
                            runTemp.BaselineAlignment = BaselineAlignment.Center;
                            runTemp.FontSize = CellFontSize;
                            runTemp.FontWeight = FontWeights.Bold;
                            runTemp.FontFamily = Fonts.TextFamily25;
                            txtTemp.Inlines.Add(runTemp);

                            runTemp = new Run("'");
                            runTemp.BaselineAlignment = BaselineAlignment.Superscript;
                            runTemp.FontSize = CellFontSize * 0.5;
                            runTemp.FontWeight = FontWeights.Bold;
                            runTemp.FontFamily = Fonts.TextFamily25;
                            txtTemp.Inlines.Add(runTemp);

                            gridTable.Children.Add(txtTemp);
                        }
                        else
                        {
                            txtTemp = new TextBlock();
                            txtTemp.Foreground = (Brush)new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(txtTemp, intzRow);
                            Grid.SetColumn(txtTemp, intRaCounter);
                            txtTemp.HorizontalAlignment = HorizontalAlignment.Center;
                            txtTemp.VerticalAlignment = VerticalAlignment.Center;

                            runTemp = new Run();
                            runTemp.Text = stRa[0];
                            runTemp.FontSize = SmallFontSize2 - 1;
                            runTemp.FontWeight = FontWeights.Bold;
                            runTemp.FontFamily = Fonts.TextFamily06;
                            txtTemp.Inlines.Add(runTemp);

                            runTemp = new Run(" : ");
                            runTemp.FontSize = CellFontSize - 1;
                            runTemp.FontWeight = FontWeights.Bold;
                            runTemp.FontFamily = Fonts.TextFamily25;
                            txtTemp.Inlines.Add(runTemp);

                            runTemp = new Run();
                            runTemp.Text = stRa[1];
                            runTemp.FontSize = SmallFontSize2 - 1;
                            runTemp.FontWeight = FontWeights.Bold;
                            runTemp.FontFamily = Fonts.TextFamily06;
                            txtTemp.Inlines.Add(runTemp);

                            runTemp = new Run(" : ");
                            runTemp.FontSize = CellFontSize - 1;
                            runTemp.FontWeight = FontWeights.Bold;
                            runTemp.FontFamily = Fonts.TextFamily25;
                            txtTemp.Inlines.Add(runTemp);

                            runTemp = new Run();
                            runTemp.Text = stRa[2];
                            runTemp.FontSize = SmallFontSize2 - 1;
                            runTemp.FontWeight = FontWeights.Bold;
                            runTemp.FontFamily = Fonts.TextFamily06;
                            txtTemp.Inlines.Add(runTemp);

                            gridTable.Children.Add(txtTemp);
                        }

                        // Six value rows follow the label row. Inside this loop intzRow moves from
                        // the label row to the sixth value row, for example rows 6 to 11 in the
                        // first block.
                        for (int j = 0; j < 6; j++)
                        {
                            intzRow += 1;
                            // Only the first data column writes the row labels in column 0, so
                            // each label appears once. j × 10 formatted with D2 gives 00, 10, 20,
                            // 30, 40 and 50.
                            if (intRaCounter == 1)
                            {
                                txtTemp = new TextBlock();
                                txtTemp.FontSize = CellFontSize;
                                txtTemp.FontFamily = Fonts.TextFamily25;
                                txtTemp.Foreground = (Brush)new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                                Grid.SetRow(txtTemp, intzRow);
                                Grid.SetColumn(txtTemp, 0);
                                txtTemp.HorizontalAlignment = HorizontalAlignment.Center;
                                txtTemp.VerticalAlignment = VerticalAlignment.Center;
                                txtTemp.Text = string.Format("{0:D2}", (j * 10));
                                gridTable.Children.Add(txtTemp);
                            }

                            // r advances once per cell, so iGRb is consumed in column-major order:
                            // column 1 uses entries 0 to 23, and column 6 uses entries 120 to 143.
                            stLat = formatter.FormatZodiacPosition(iGRb[r]);
                            r++;

                            txtTemp = new TextBlock();
                            txtTemp.FontSize = CellFontSize;
                            txtTemp.FontFamily = Fonts.TextFamily25;
                            txtTemp.Foreground = (Brush)new SolidColorBrush(ChartData.ChartColors.TextColor);
                            Grid.SetRow(txtTemp, intzRow);
                            Grid.SetColumn(txtTemp, intRaCounter);
                            txtTemp.HorizontalAlignment = HorizontalAlignment.Center;
                            txtTemp.VerticalAlignment = VerticalAlignment.Center;

                            txtTemp.Text = stLat;

                            gridTable.Children.Add(txtTemp);
                        }

                        // This steps from the last value row to the next block's hour row: 11 to
                        // 12, 19 to 20, 27 to 28, and 35 to 36 after the last block.
                        intzRow += 1;
                    }

                    // After the first column is filled, intzRow is 36, so intzRow - rR = 32 and
                    // this rule runs down the right edge of column 0 over rows 4 to 35. It is
                    // added only once.
                    if (intRaCounter == 1)
                    {
                        Border borderTemp1 = new Border();

                        borderTemp1.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        borderTemp1.BorderBrush = (Brush)new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        borderTemp1.HorizontalAlignment = HorizontalAlignment.Right;
                        borderTemp1.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(borderTemp1, rR);
                        Grid.SetColumn(borderTemp1, 0);
                        Grid.SetRowSpan(borderTemp1, intzRow - rR);

                        gridTable.Children.Add(borderTemp1);
                    }

                    // Each data column gets its own right-edge rule over the same 32 body rows.
                    Border borderTemp2 = new Border();

                    borderTemp2.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    borderTemp2.BorderBrush = (Brush)new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    borderTemp2.HorizontalAlignment = HorizontalAlignment.Right;
                    borderTemp2.VerticalAlignment = VerticalAlignment.Stretch;

                    Grid.SetRow(borderTemp2, rR);
                    Grid.SetColumn(borderTemp2, intRaCounter);
                    Grid.SetRowSpan(borderTemp2, intzRow - rR);

                    gridTable.Children.Add(borderTemp2);

                }
            }

            // A heavier rule at the top of row 2 separates the title from the latitude heading.
            Border borderTempT = new Border();

            borderTempT.BorderThickness = new Thickness(0, 0.5, 0, 0);
            borderTempT.CornerRadius = new CornerRadius(BorderRadius);
            borderTempT.BorderBrush = (Brush)new SolidColorBrush(ChartData.ChartColors.BorderColor);
            borderTempT.HorizontalAlignment = HorizontalAlignment.Stretch;
            borderTempT.VerticalAlignment = VerticalAlignment.Top;

            Grid.SetRow(borderTempT, 2);
            Grid.SetColumn(borderTempT, 0);
            Grid.SetColumnSpan(borderTempT, 7);

            gridTable.Children.Add(borderTempT);

            // This rule has a top and a bottom edge and closes the table below the body rows.
            Border borderTempB = new Border();

            borderTempB.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            borderTempB.CornerRadius = new CornerRadius(BorderRadius);
            borderTempB.BorderBrush = (Brush)new SolidColorBrush(ChartData.ChartColors.BorderColor);
            borderTempB.HorizontalAlignment = HorizontalAlignment.Stretch;
            borderTempB.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(borderTempB, intzRow + 1);
            Grid.SetColumn(borderTempB, 0);
            Grid.SetColumnSpan(borderTempB, 7);

            gridTable.Children.Add(borderTempB);

            // When ShowBorder is false, borderMain draws no frame, so thin side rules starting at
            // row 2 are added instead.
            if (!ShowBorder)
            {
                Border borderTempL = new Border();

                borderTempL.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                borderTempL.BorderBrush = (Brush)new SolidColorBrush(ChartData.ChartColors.BorderColor);
                borderTempL.HorizontalAlignment = HorizontalAlignment.Left;
                borderTempL.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(borderTempL, 2);
                Grid.SetColumn(borderTempL, 0);
                Grid.SetRowSpan(borderTempL, intzRow + 1);

                gridTable.Children.Add(borderTempL);

                Border borderTempR = new Border();

                borderTempR.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                borderTempR.BorderBrush = (Brush)new SolidColorBrush(ChartData.ChartColors.BorderColor);
                borderTempR.HorizontalAlignment = HorizontalAlignment.Right;
                borderTempR.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(borderTempR, 2);
                Grid.SetColumn(borderTempR, 14);
                Grid.SetRowSpan(borderTempR, intzRow + 1);

                gridTable.Children.Add(borderTempR);
            }

            // borderMain always wraps gridTable. It draws a 1-unit rounded frame only when
            // ShowBorder is true; otherwise it has no thickness.
            Border borderMain = new Border();
            if (ShowBorder)
            {
                borderMain.BorderThickness = new Thickness(1, 1, 1, 1);
                borderMain.BorderBrush = (Brush)new SolidColorBrush(ChartData.ChartColors.BorderColor);
                borderMain.CornerRadius = new CornerRadius(BorderRadius);
            }
            // intzRow is 36 here, one past the last body row. The rule helpers receive it as their
            // row extent, together with the fixed column and row indices written in these calls.
            int tableColumn = 9;
            AddVerticalRules(ref gridTable, 4, intzRow + 1, tableColumn);

            int[] x1 = new int[] { 1, 2, 3 };
            AddRowRules(ref gridTable, x1, tableColumn + 1, 3);

            AddRangeRowRules(ref gridTable, 5, tableColumn + 1, intzRow);
            AddVerticalRulesAt(ref gridTable, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting is gridTable inside borderMain, inside viewboxTable, inside gridMain,
            // inside Page. All cells and rules must be added to gridTable before this point.
            borderMain.Child = gridTable;
            viewboxTable.Child = borderMain;
            gridMain.Children.Add(viewboxTable);

            Page.Children.Add(gridMain);

            // Restores the ayanamsa index saved before the values were computed, so the user
            // option is left as it was found.
            GlobalFunction.OptAyanamsaIndex = ayn_typ;
        }
    }
}
