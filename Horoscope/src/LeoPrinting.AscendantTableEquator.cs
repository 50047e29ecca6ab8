/*
 * Builds one printed page holding an ascendant table for latitude 00:00N, using WPF layout types.
 * BuildAscendantTable3 sizes fonts from the page scale and fills a seven-column Grid. The Grid
 * holds a title, a details line, and, under each of six hour columns, four eight-row blocks of
 * values taken from two arrays that Panchang returns. The Grid is then wrapped in a Border, a
 * Viewbox and an outer Grid, which is added to Page. While it runs it changes two shared globals:
 * GlobalFunction.OptAyanamsaIndex, which is restored at the end, and GlobalFunction.ActiveSet,
 * which is replaced with a fixed set.
 */
#region << Imports >>
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using SysIOf = System.IO;
using SysWinC = System.Windows.Controls;
using SysWinI = System.Windows.Input;
using SysWinM = System.Windows.Media;
using Microsoft.Win32;
using System.Printing;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using DallaRa;
using System.Resources;
using Horoscope;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
#endregion

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// The parameters only set placement and size. wid becomes the scaled left margin and Row1
        /// the scaled top margin. High and Col1 are used raw as the right and bottom margins. Wid
        /// times WidthScale and Hei times HeightScale give the size of both grids. Nothing is
        /// returned; the result is the new GridLoc child added to Page.
        /// </summary>
        private void BuildAscendantTable3(double wid, double High, double Row1, double Col1, double Wid, double Hei)
        {
            double leftrt = wid;
            double tptop = High;
            double ll = Col1;
            // StartPage, the BaseOffset reset and ComputeScale come first. ScaleHorizontal,
            // ScaleVertical, ScaleX and ScaleY are all read after them, and every margin, column
            // width, row height and font size below is derived from those reads.
            StartPage();
            BaseOffset = 0;
            ComputeScale(Wid, Hei);
            double M_Left = ScaleHorizontal(leftrt);
            double M_Top = ScaleVertical(Row1);
            double Zoom = ScaleX;
            // Zoom is the smaller of ScaleX and ScaleY, so text follows the tighter of the two scales.
            // For example, ScaleX 1.2 and ScaleY 0.9 give 0.9.
            if (ScaleX > ScaleY)
            {
                Zoom = ScaleY;
            }
            // ChartType 0 and 11 share one font set. Every other type uses a larger small-font
            // offset (+5 rather than +3) and a smaller cell offset (+1 rather than +3), and takes
            // TitleFontSize2 from TitleBaseSize instead of BaseSize. The int casts truncate: with
            // BaseSize 10, Padding 0 and Zoom 0.9, CellFontSize for type 0 is (10 + 3) × 0.9 =
            // 11.7, which becomes 11.
            if ((ChartType != 0) && (ChartType != 11))
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * Zoom);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * Zoom);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * Zoom);
                CellFontSize = (int)((BaseSize + 1 + Padding) * Zoom);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * Zoom);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * Zoom);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * Zoom);
                CellFontSize = (int)((BaseSize + 3 + Padding) * Zoom);
            }
            // mlt is used only to format numbers: block headers come from
            // FormatMinuteSecondRounded and value cells from FormatZodiacPosition.
            CalculationHelpers mlt = new CalculationHelpers();
            // MainGrid holds the whole table. It gets seven columns here and 36 rows below: 2 for
            // the title, 2 for the details line and 32 for the hour blocks.
            Grid MainGrid = new Grid();
            MainGrid.Width = Wid * WidthScale;
            MainGrid.Height = Hei * HeightScale;
            ColumnDefinition cDef = new ColumnDefinition();
            // Column 0 holds the row labels and columns 1–6 are the hour columns, giving 40 + 6 ×
            // 100 = 640 × ScaleX in all before the Viewbox rescales it.
            cDef.Width = new GridLength(40 * ScaleX);
            MainGrid.ColumnDefinitions.Add(cDef);
            cDef = new ColumnDefinition();
            cDef.Width = new GridLength(100 * ScaleX);
            MainGrid.ColumnDefinitions.Add(cDef);

            cDef = new ColumnDefinition();
            cDef.Width = new GridLength(100 * ScaleX);
            MainGrid.ColumnDefinitions.Add(cDef);

            cDef = new ColumnDefinition();
            cDef.Width = new GridLength(100 * ScaleX);
            MainGrid.ColumnDefinitions.Add(cDef);

            cDef = new ColumnDefinition();
            cDef.Width = new GridLength(100 * ScaleX);
            MainGrid.ColumnDefinitions.Add(cDef);

            cDef = new ColumnDefinition();
            cDef.Width = new GridLength(100 * ScaleX);
            MainGrid.ColumnDefinitions.Add(cDef);

            cDef = new ColumnDefinition();
            cDef.Width = new GridLength(100 * ScaleX);
            MainGrid.ColumnDefinitions.Add(cDef);

            TextBlock newTextBlock;
            // MainRowCount starts at -1 so that the first increment lands on row 0. It tracks the
            // current row index, and inside the block loops it is rewound to LIN for each hour
            // column.
            int MainRowCount = -1;
            // Generate main Grid
            Grid GridLoc = new Grid();
            RowDefinition RowDef = new RowDefinition();
            GridLoc.RowDefinitions.Add(RowDef);
            ColumnDefinition ColDef = new ColumnDefinition();
            GridLoc.ColumnDefinitions.Add(ColDef);
            // The Viewbox sits in GridLoc's single cell with Stretch.Fill. It scales MainGrid to
            // fill GridLoc without keeping the aspect ratio, so the column widths and row heights
            // are stretched independently.
            Viewbox GridViewBox = new Viewbox();
            // Thickness runs left, top, right, bottom. Only left and top go through ScaleHorizontal and ScaleVertical;
            // High and Col1 are used unscaled as the right and bottom margins.
            GridLoc.Margin = new Thickness(M_Left, M_Top, tptop, ll);
            GridLoc.Width = Wid * WidthScale;
            GridLoc.Height = Hei * HeightScale;
            GridLoc.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(GridViewBox, 0);
            Grid.SetColumn(GridViewBox, 0);
            GridViewBox.HorizontalAlignment = HorizontalAlignment.Left;
            GridViewBox.Stretch = SysWinM.Stretch.Fill;

            #region << Generating  columns and rows  for grid Main Title Lagna Table>>
            // Latitudes has a single entry, and it is parsed into the fixed report set below. That
            // single entry is why the table is computed only for latitude 00:00N.
            Latitudes = new string[] { "00:00N" };
            string tbls;
            tbls = "";
            int SVG_Num;
            SetClass setReport;
            SVG_Num = 0;
            // panNL, Dtref, TMref and setReport are reused throughout. A_SLong and A_CSnk stay
            // null until CallAscTableReportForPrint fills them through its out parameters.
            Panchang panNL = new Panchang();
            DtType Dtref = new DtType();
            double[] A_SLong = null;
            double[] A_CSnk = null;
            TmType TMref = new TmType();
            setReport = new SetClass();

            // Astronomy is created on first use, so SetAstroData has an instance to run on.
            if (Astronomy == null)
            {
                this.Astronomy = new DallaRa.Astronomy();
            }
            // The current ayanamsa index is saved and forced to 7 for this calculation. It is put
            // back as the last step of the method, so code that runs afterwards sees the prior
            // setting.
            byte tempAyan = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;
            // The loop body runs exactly once, with G_Snum3 equal to 0. Everything up to adding
            // GridLoc to Page happens inside it.
            for (int G_Snum3 = 0; G_Snum3 < 1; G_Snum3++)
            {
                // ChartType 0 selects the English title. Any other value uses the alternate title
                // string exactly as written, drawn in TextFamily08.
                if (ChartType == 0)
                {
                    tbls = "Ascendent Table- Based on Sidereal Time";

                }
                else
                {
                    tbls = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                }
                // Rows 0 and 1 are added together. The title is placed at MainRowCount - 1 = 0
                // with a row span of 2 and a column span of 7, so it covers both rows and every
                // column.
                MainGrid.RowDefinitions.Add(new RowDefinition());
                MainRowCount++;
                MainGrid.RowDefinitions.Add(new RowDefinition());
                MainRowCount++;
                newTextBlock = new TextBlock();
                newTextBlock.FontSize = TitleFontSize;
                newTextBlock.FontFamily = Fonts.TextFamily08;
                newTextBlock.FontWeight = FontWeights.Bold;
                newTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(newTextBlock, MainRowCount - 1);
                Grid.SetRowSpan(newTextBlock, 2);
                Grid.SetColumn(newTextBlock, 0);
                Grid.SetColumnSpan(newTextBlock, 7);
                newTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                newTextBlock.VerticalAlignment = VerticalAlignment.Center;
                newTextBlock.Text = tbls;
                MainGrid.Children.Add(newTextBlock);

                MainGrid.RowDefinitions.Add(new RowDefinition());
                MainRowCount++;
                // Rows 2 and 3 are fixed at 16 × ScaleY. All other rows are star-sized and share the
                // remaining height.
                MainGrid.RowDefinitions[MainRowCount].Height = new GridLength(16 * ScaleY);
                MainGrid.RowDefinitions.Add(new RowDefinition());
                MainRowCount++;
                MainGrid.RowDefinitions[MainRowCount].Height = new GridLength(16 * ScaleY);

                // The details line spans rows 2 and 3. It is made of three runs: a label, the
                // fixed time text " 00:00 ", and a direction name.
                newTextBlock = new TextBlock();
                newTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(newTextBlock, MainRowCount - 1);
                Grid.SetRowSpan(newTextBlock, 2);
                Grid.SetColumn(newTextBlock, 0);
                Grid.SetColumnSpan(newTextBlock, 7);
                newTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                newTextBlock.VerticalAlignment = VerticalAlignment.Center;
                Run newRun = new Run();
                // ExpandTemplateSegments returns indexable segments of the localized lBirthDetails
                // string; index 7 supplies the label.
                newRun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];

                newRun.FontFamily = Fonts.TextFamily11;
                newRun.FontSize = TitleFontSize2;
                newRun.FontWeight = FontWeights.Bold;
                newTextBlock.Inlines.Add(newRun);
                newRun = new Run();
                newRun.Text = " 00:00 ";
                newRun.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0)
                {
                    newRun.FontSize = TitleFontSize2;
                }
                else
                {
                    // For any ChartType other than 0, the time run is 4 points smaller than the
                    // runs on either side of it.
                    newRun.FontSize = TitleFontSize2 - 4;
                }
                newRun.FontWeight = FontWeights.Bold;
                newTextBlock.Inlines.Add(newRun);
                newRun = new Run();
                // The direction is read from GlobalFunction.ActiveSet as it was on entry, because
                // the fixed set is installed only later in the method. DirectionLbl turns it into
                // an int index into the DirectionLabelsFullNm segments.
                newRun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)];
                newRun.FontFamily = Fonts.TextFamily11;
                newRun.FontSize = TitleFontSize2;
                newRun.FontWeight = FontWeights.Bold;
                newTextBlock.Inlines.Add(newRun);
                MainGrid.Children.Add(newTextBlock);

                // This Border has no child, so its height is only its 0.25 top edge. Aligned to
                // Bottom, it draws a hairline along the bottom of row 3 across all seven columns.
                // The same childless-Border approach, aligned Top or Bottom, draws every
                // horizontal rule below.
                Border brd = new Border();
                brd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                brd.CornerRadius = new CornerRadius(BorderRadius);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                brd.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(brd, MainRowCount);
                Grid.SetColumn(brd, 0);
                Grid.SetColumnSpan(brd, 7);
                MainGrid.Children.Add(brd);

                #endregion << Generating  columns and rows  for grid Main Title Lagna Table>>

                #region << Generating  columns and rows  for grid2 zodiac sign/ Anga four parts of each hour panchanga table >>

                // For chart types other than 0, formatLists supplies the three subheader labels.
                // They are written in this order, separated by " : ".
                var formatLists = new List<string> { "jk", "d", "fo" };
                // The 32 rows are 4 blocks × 8 rows each: a header row, a subheader row and six
                // value rows. They are all added up front because every hour column rewinds to
                // these same rows and writes into them.
                for (int rowIndex = 0; rowIndex < 32; rowIndex++)
                {
                    MainGrid.RowDefinitions.Add(new RowDefinition());
                }
                // LIN is the first block row, 4. Every hour column restarts at it, and the
                // vertical rules begin there.
                MainRowCount++;
                int LIN = MainRowCount;
                newTextBlock = new TextBlock();
                newTextBlock.FontSize = SmallFontSize2;
                newTextBlock.FontFamily = Fonts.TextFamily06;
                newTextBlock.FontWeight = FontWeights.Bold;
                newTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(newTextBlock, MainRowCount);
                Grid.SetColumn(newTextBlock, 0);

                #region << Drawing Lagna and hms section of the table >>

                newTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                newTextBlock.VerticalAlignment = VerticalAlignment.Center;
                // Only the first block row gets a label in column 0, taken from segment 1 of
                // PanchHMS.
                newTextBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                MainGrid.Children.Add(newTextBlock);
                // A fresh fixed report set is built: date 01/01/2001, time 00:00:00, latitude
                // 00:00N, longitude and zone 82:30E, no time correction. The latitude is then
                // parsed again from Latitudes[0], which yields the same value.
                setReport = new SetClass();
                setReport.DOB.StrToDtType("01/01/2001");
                setReport.TOB.StrToTmType("00:00:00");
                setReport.Latitude.StrToLatLongType("00:00N");
                setReport.Longitude.StrToLatLongType("82:30E");
                setReport.Zone.StrToLatLongType("82:30E");
                setReport.City = "Delhi";
                setReport.Country = "India";
                setReport.TCor = 0.0;
                setReport.Latitude.StrToLatLongType(Latitudes[0]);
                // ActiveSet is switched to the fixed set before SetAstroData runs. The method
                // never restores it, so callers see setReport afterwards.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = setReport;
                Astronomy.SetAstroData();
                // Dtref is the fixed DOB passed through its string form. It is the only input to
                // CallAscTableReportForPrint, which returns both arrays through out parameters.
                Dtref.StrToDtType(setReport.DOB.DateToStr());
                panNL.CallAscTableReportForPrint(Dtref, out A_SLong, out A_CSnk);
                // jj walks both arrays. It advances once per value row, so across 6 columns × 4
                // blocks × 6 rows it runs from 0 to 143, and A_CSnk must hold at least 144
                // entries. A_SLong is read only at the start of each block, at jj = 0, 6, 12 …
                // 138.
                int jj = 0;
                // H_Snum runs from 1 to 6. It is the grid column for the hour, and it is copied
                // into SVG_Num, which places the header and value cells.
                for (int H_Snum = 1; H_Snum < 7; H_Snum++)
                {
                    MainRowCount = LIN;
                    SVG_Num = H_Snum;
                    // Each hour column has four blocks. Block m occupies rows LIN + 8m through LIN
                    // + 8m + 7; for example, m = 2 uses rows 20 to 27.
                    for (int m = 0; m < 4; m++)
                    {
                        newTextBlock = new TextBlock();
                        newTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(newTextBlock, MainRowCount);
                        Grid.SetColumn(newTextBlock, SVG_Num);
                        newTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        newTextBlock.VerticalAlignment = VerticalAlignment.Center;

                        // The block header shows only the hour. A_SLong[jj] is formatted, parsed
                        // into TMref, and TMref.Hour is written, followed by TimeUnitLabels[0] in
                        // the smaller font.
                        tbls = mlt.FormatMinuteSecondRounded(A_SLong[jj]);
                        TMref.StrToTmType(tbls);
                        newRun = new Run(TMref.Hour + " ");
                        newRun.FontSize = CellFontSize;
                        newRun.FontWeight = FontWeights.Bold;
                        newRun.FontFamily = Fonts.TextFamily25;
                        newTextBlock.Inlines.Add(newRun);
                        newRun = new Run();
                        newRun.Text = TimeUnitLabels[0];
                        newRun.FontSize = SmallFontSize2;
                        newRun.FontWeight = FontWeights.Bold;
                        newRun.FontFamily = Fonts.TextFamily05;
                        newTextBlock.Inlines.Add(newRun);

                        MainGrid.Children.Add(newTextBlock);

                        // Two hairlines mark the header row, one at its top and one at its bottom,
                        // across all seven columns. They are added again for each of the six hour
                        // columns.
                        brd = new Border();
                        brd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        brd.CornerRadius = new CornerRadius(BorderRadius);
                        brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                        brd.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(brd, MainRowCount);
                        Grid.SetColumn(brd, 0);
                        Grid.SetColumnSpan(brd, 7);
                        MainGrid.Children.Add(brd);

                        brd = new Border();
                        brd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        brd.CornerRadius = new CornerRadius(BorderRadius);
                        brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                        brd.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(brd, MainRowCount);
                        Grid.SetColumn(brd, 0);
                        Grid.SetColumnSpan(brd, 7);
                        MainGrid.Children.Add(brd);

                        // Moves to the block's subheader row.
                        MainRowCount++;
                        // For ChartType 0 the subheader shows "s", a superscript "o" and a
                        // superscript "'", separated by colons. The superscript runs are half the
                        // cell size; for example, a CellFontSize of 12 gives 6.
                        if (ChartType == 0)
                        {
                            newTextBlock = new TextBlock();
                            newTextBlock.FontSize = CellFontSize;
                            newTextBlock.FontFamily = Fonts.TextFamily25;
                            newTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(newTextBlock, MainRowCount);
                            Grid.SetColumn(newTextBlock, H_Snum);
                            newTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            newTextBlock.VerticalAlignment = VerticalAlignment.Center;

                            newRun = new Run("s  :  ");
                            newRun.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            newRun.FontSize = CellFontSize;
                            newRun.FontWeight = FontWeights.Bold;
                            newRun.FontFamily = Fonts.TextFamily25;
                            newTextBlock.Inlines.Add(newRun);

                            newRun = new Run("o");
                            newRun.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            newRun.FontSize = CellFontSize * 0.5;
                            newRun.FontWeight = FontWeights.Bold;
                            newRun.FontFamily = Fonts.TextFamily25;
                            newTextBlock.Inlines.Add(newRun);

                            newRun = new Run("  :  ");
                            newRun.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            newRun.FontSize = CellFontSize;
                            newRun.FontWeight = FontWeights.Bold;
                            newRun.FontFamily = Fonts.TextFamily25;
                            newTextBlock.Inlines.Add(newRun);

                            newRun = new Run("'");
                            newRun.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            newRun.FontSize = CellFontSize * 0.5;
                            newRun.FontWeight = FontWeights.Bold;
                            newRun.FontFamily = Fonts.TextFamily25;
                            newTextBlock.Inlines.Add(newRun);
                            MainGrid.Children.Add(newTextBlock);
                        }
                        else
                        {
                            // Other chart types show the three formatLists labels one point below
                            // SmallFontSize2, with separators one point below CellFontSize.
                            newTextBlock = new TextBlock();
                            newTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(newTextBlock, MainRowCount);
                            Grid.SetColumn(newTextBlock, H_Snum);
                            newTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            newTextBlock.VerticalAlignment = VerticalAlignment.Center;

                            newRun = new Run();
                            newRun.Text = formatLists[0];
                            newRun.FontSize = SmallFontSize2 - 1;
                            newRun.FontWeight = FontWeights.Bold;
                            newRun.FontFamily = Fonts.TextFamily06;
                            newTextBlock.Inlines.Add(newRun);

                            newRun = new Run(" : ");
                            newRun.FontSize = CellFontSize - 1;
                            newRun.FontWeight = FontWeights.Bold;
                            newRun.FontFamily = Fonts.TextFamily25;
                            newTextBlock.Inlines.Add(newRun);

                            newRun = new Run();
                            newRun.Text = formatLists[1];
                            newRun.FontSize = SmallFontSize2 - 1;
                            newRun.FontWeight = FontWeights.Bold;
                            newRun.FontFamily = Fonts.TextFamily06;
                            newTextBlock.Inlines.Add(newRun);

                            newRun = new Run(" : ");
                            newRun.FontSize = CellFontSize - 1;
                            newRun.FontWeight = FontWeights.Bold;
                            newRun.FontFamily = Fonts.TextFamily25;
                            newTextBlock.Inlines.Add(newRun);

                            newRun = new Run();
                            newRun.Text = formatLists[2];
                            newRun.FontSize = SmallFontSize2 - 1;
                            newRun.FontWeight = FontWeights.Bold;
                            newRun.FontFamily = Fonts.TextFamily06;
                            newTextBlock.Inlines.Add(newRun);
                            MainGrid.Children.Add(newTextBlock);
                        }
                        // Six value rows follow the subheader. Column 0 labels them 00, 10, 20,
                        // 30, 40 and 50.
                        for (int H_Snum4 = 0; H_Snum4 < 6; H_Snum4++)
                        {
                            MainRowCount++;
                            // Row labels in column 0 are written only while the first hour column
                            // is being filled, so each label appears once rather than six times.
                            if (H_Snum == 1)
                            {
                                newTextBlock = new TextBlock();
                                newTextBlock.FontSize = CellFontSize;
                                newTextBlock.FontFamily = Fonts.TextFamily25;
                                newTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(newTextBlock, MainRowCount);
                                Grid.SetColumn(newTextBlock, 0);
                                newTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                newTextBlock.VerticalAlignment = VerticalAlignment.Center;
                                // The D2 format pads to two digits, so 0 prints as 00.
                                newTextBlock.Text = string.Format("{0:D2}", H_Snum4 * 10);
                                MainGrid.Children.Add(newTextBlock);
                            }
                            // Each value cell formats the next A_CSnk entry. This is the only
                            // place jj advances.
                            tbls = mlt.FormatZodiacPosition(A_CSnk[jj]);
                            jj = jj + 1;
                            newTextBlock = new TextBlock();
                            newTextBlock.FontSize = CellFontSize;
                            newTextBlock.FontFamily = Fonts.TextFamily25;
                            newTextBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(newTextBlock, MainRowCount);
                            Grid.SetColumn(newTextBlock, SVG_Num);
                            newTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            newTextBlock.VerticalAlignment = VerticalAlignment.Center;
                            newTextBlock.Text = tbls;
                            MainGrid.Children.Add(newTextBlock);
                        }
                        // Steps past the last value row so that MainRowCount points at the next
                        // block's header row. After four blocks it equals LIN + 32 = 36.
                        MainRowCount++;
                    }

                    // The rule to the right of the label column is drawn only once. Every hour
                    // column then draws its own right-hand rule. Both kinds span MainRowCount -
                    // LIN = 32 rows starting at LIN.
                    if (H_Snum == 1)
                    {
                        brd = new Border();
                        brd.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        brd.HorizontalAlignment = HorizontalAlignment.Right;
                        brd.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(brd, LIN);
                        Grid.SetColumn(brd, 0);
                        Grid.SetRowSpan(brd, MainRowCount - LIN);
                        MainGrid.Children.Add(brd);
                    }
                    brd = new Border();
                    brd.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    brd.HorizontalAlignment = HorizontalAlignment.Right;
                    brd.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(brd, LIN);
                    Grid.SetColumn(brd, SVG_Num);
                    Grid.SetRowSpan(brd, MainRowCount - LIN);
                    MainGrid.Children.Add(brd);
                }

                // A heavier 0.5 rule sits at the top of row 2, above the details line.
                brd = new Border();
                brd.BorderThickness = new Thickness(0, 0.5, 0, 0);
                brd.CornerRadius = new CornerRadius(BorderRadius);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                brd.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(brd, 2);
                Grid.SetColumn(brd, 0);
                Grid.SetColumnSpan(brd, 7);
                MainGrid.Children.Add(brd);

                // A closing rule with 0.5 top and bottom edges, aligned to the bottom of its row,
                // finishes the lower frame.
                brd = new Border();
                brd.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                brd.CornerRadius = new CornerRadius(BorderRadius);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                brd.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(brd, MainRowCount + 1);
                Grid.SetColumn(brd, 0);
                Grid.SetColumnSpan(brd, 7);
                MainGrid.Children.Add(brd);

                // Without BordersEnabled only side rules frame the table. With BordersEnabled, cbrMain draws a full
                // rounded border instead, so the two framings never appear together.
                if (!BordersEnabled)
                {
                    // The left side rule is aligned to the left of column 0, and the right one is
                    // set on column 14 and aligned Right. Both start at row 2 and span
                    // MainRowCount + 1 rows.
                    brd = new Border();
                    brd.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                    brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    brd.HorizontalAlignment = HorizontalAlignment.Left;
                    brd.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(brd, 2);
                    Grid.SetColumn(brd, 0);
                    Grid.SetRowSpan(brd, MainRowCount + 1);
                    MainGrid.Children.Add(brd);

                    brd = new Border();
                    brd.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                    brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    brd.HorizontalAlignment = HorizontalAlignment.Right;
                    brd.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(brd, 2);
                    Grid.SetColumn(brd, 14);
                    Grid.SetRowSpan(brd, MainRowCount + 1);
                    MainGrid.Children.Add(brd);
                }
                // cbrMain always wraps MainGrid. It only gets a visible 1-unit rounded edge when
                // BordersEnabled is true.
                Border cbrMain = new Border();
                if (BordersEnabled)
                {
                    cbrMain.BorderThickness = new Thickness(1, 1, 1, 1);
                    cbrMain.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    cbrMain.CornerRadius = new CornerRadius(BorderRadius);
                }

                // ruleStart 9 is passed as is to AddVerticalRules and plus one to AddRowRules and
                // AddRangeRowRules. Each of these helpers takes MainGrid by ref to add further
                // rules to it.
                int ruleStart = 9;
                AddVerticalRules(ref MainGrid, 4, MainRowCount + 1, ruleStart);
                AddRowRules(ref MainGrid, new int[] { 1, 2, 3 }, ruleStart + 1, 3);
                AddRangeRowRules(ref MainGrid, 5, ruleStart + 1, MainRowCount);
                AddVerticalRulesAt(ref MainGrid, 3, new int[] { 17, 20, 23 }, 1);
                #endregion << Drawing Lagna and hms section of the table >>
                #endregion << Generating  columns and rows  for grid zodiac sign/ Anga four parts of each hour panchanga table >>

                // The nesting is built inside out: MainGrid into cbrMain, cbrMain into the
                // Viewbox, and the Viewbox into GridLoc's only cell, which then goes onto Page. A
                // Viewbox holds a single child, so the border has to wrap the grid before the
                // Viewbox receives it.
                cbrMain.Child = MainGrid;
                GridViewBox.Child = cbrMain;
                GridLoc.Children.Add(GridViewBox);
                // End of  GridLoc
                Page.Children.Add(GridLoc);
            }
            // Restores the ayanamsa index saved before the loop.
            GlobalFunction.OptAyanamsaIndex = tempAyan;
        }
    }
}
