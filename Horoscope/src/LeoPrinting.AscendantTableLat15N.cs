/*
 * Builds one printed page holding an ascendant table for a single latitude, 15:00N, as a WPF Grid
 * that is wrapped in a Border and a Viewbox and appended to Page. BuildPrintLayout21 first sets
 * font sizes and column widths from the scale factors that ComputeScale produces. It then lays out
 * a title, a latitude heading and 32 data rows. The values come from
 * Panchang.CallAscTableReportForPrint, which is called after a fixed SetClass is made
 * GlobalFunction.ActiveSet and Astronomy.SetAstroData runs. The global ayanamsa index is set to 7
 * for that computation and put back at the end, and ChartType chooses between two sets of labels
 * and font offsets throughout.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using DallaRa;
using System.Windows.Threading;
using System.Resources;
using System.Windows.Markup;
using System.Drawing;
using System.Management;
using Horoscope;
using Window = System.Windows.Window;
using Button = System.Windows.Controls.Button;
using Application = System.Windows.Application;
using Path = System.IO.Path;
using System.Data.SqlTypes;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Xml.Serialization;
using System.Drawing.Printing;
using Border = System.Windows.Controls.Border;
using System.Windows.Input.StylusPlugIns;
using System.Printing;
using System.Windows.Xps.Serialization;
using System.Windows.Media.Effects;
using Brushes = System.Windows.Media.Brushes;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// The table is built at its own width of 640 * ScaleX (one 40-unit column plus six
        /// 100-unit columns) and is then stretched by the Viewbox to fill pageWidth * WidthScale by
        /// pageHeight * HeightScale. It ends with 36 row definitions: two title rows, two heading
        /// rows and 32 data rows.
        /// </summary>
        private void BuildPrintLayout21(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            double rawLeft = left, rightMargin = right, bottomMargin = bottom;
            // StartPage is called before anything is built, and ComputeScale runs before ScaleX
            // and ScaleY are read below. BaseOffset is reset to zero for this layout.
            StartPage();
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            // Fonts use the smaller of ScaleX and ScaleY, so text never grows past either factor.
            // Column widths use ScaleX alone and row heights use ScaleY alone.
            double leftMargin = ScaleHorizontal(rawLeft), topMargin = ScaleVertical(top), scale = ScaleX;
            if (ScaleX > ScaleY) scale = ScaleY;
            // ChartType 0 and 11 take the else branch. Example: with BaseSize 10, Padding 0 and
            // scale 0.8, CellFontSize there is (10 + 3) * 0.8 = 10.4, which the int cast truncates
            // to 10. Other chart types get (10 + 1) * 0.8 = 8.8, truncated to 8. In this branch
            // TitleFontSize2 is based on TitleBaseSize rather than BaseSize.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int) ((BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int) ((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int) ((TitleBaseSize + 1 + Padding) * scale);
                CellFontSize = (int) ((BaseSize + 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int) ((BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int) ((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int) ((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int) ((BaseSize + 3 + Padding) * scale);
            }


            // helpers turns the raw ascendant times and degrees into display strings inside the
            // data loops.
            var helpers = new CalculationHelpers();
            var table = new Grid();
            table.Width = pageWidth * WidthScale;
            table.Height = pageHeight * HeightScale;

            // Column 0, 40 * ScaleX wide, holds the minute labels and the caption. Columns 1 to 6,
            // 100 * ScaleX each, hold one data column apiece. The column spans of 7 used below
            // cover all seven columns.
            var columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40 * ScaleX);
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(columnDef);

            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(100 * ScaleX);
            table.ColumnDefinitions.Add(columnDef);
            // row starts at -1 so the first increment points at row 0. After that it always holds
            // the index of the row being filled.
            TextBlock cell;
            int row = -1;
            // pageGrid is a single-cell host that carries the page margins. The viewbox sits in
            // its only cell.
            var pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            var viewbox = new Viewbox();
            // Left and top go through ScaleHorizontal/ScaleVertical, but right and bottom are used as passed in.
            pageGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            pageGrid.Width = pageWidth * WidthScale;
            pageGrid.Height = pageHeight * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill scales width and height independently, so the table covers the whole page area
            // even when its aspect ratio differs from the page.
            viewbox.Stretch = Stretch.Fill;
            string[] latitudeLabels, cityNotes, suffixes;
            int ruleStart;
            string label;
            Border border;
            int firstDataRow, column;
            Run run;

            // Latitudes keeps the full text with its direction, which is parsed for the heading
            // and the calculation. latitudeLabels keeps only the number that is printed. Each
            // per-latitude array has one entry, matching the loop bound of 1 below.
            Latitudes = new[] {"15:00N"};
            string[] headerLabels;


            latitudeLabels = new[] {"15:00"};

            // Only ChartType 0 uses the first title and city note. Every other value, 11 included,
            // uses the second pair of strings. The suffixes entry is empty in both branches.
            if (ChartType == 0)
            {
                label = "Ascendent Table- Based on Sidereal Time";
                cityNotes = new[] {"(Nellore 14:27, Hubali 15:20, Goa 15:21)"};
                suffixes = new[] {""};
            }
            else
            {
                label = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                cityNotes = new[] {"¼uSYyksj 14%27] gqcyh 15%20] xksok 15%21½"};
                suffixes = new[] {""};
            }

            // The title spans rows 0 and 1, which keep default star heights, as the 32 data rows
            // do. Example: with a table height of 612 and ScaleY 1, the two 16-unit heading rows
            // take 32 and the remaining 580 is split into 34 equal shares of about 17.06, so the
            // title gets about 34.1.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontSize = TitleFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = FontWeights.Bold;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(cell, row - 1);
            Grid.SetRowSpan(cell, 2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 7);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Text = label;
            table.Children.Add(cell);
            Panchang panchang;
            DtType date = default(DtType);

            SetClass settings;
            // Astronomy is created only when it is still null and is reused on later calls.
            if (Astronomy == null)
                Astronomy = new Astronomy();

            TmType time = default(TmType);

            // The current ayanamsa index is saved in ShowCache and forced to 7 for the ascendant
            // calculation. It is written back as the method's last step.
            var ShowCache = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;
            // The loop body runs once, for the single 15:00N entry.
            for (int latitudeIndex = 0; latitudeIndex < 1; latitudeIndex++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                // Rows 2 and 3 hold the latitude heading at a fixed height of 16 * ScaleY each.
                table.RowDefinitions[row].Height = new GridLength(16 * ScaleY);
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions[row].Height = new GridLength(16 * ScaleY);
                cell = new TextBlock();
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(cell, row - 1);
                Grid.SetRowSpan(cell, 2);
                Grid.SetColumn(cell, 0);
                Grid.SetColumnSpan(cell, 7);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                run = new Run();
                // The heading is built from separate Runs, each with its own font and size:
                // segment 7 of lBirthDetails, the latitude number, the direction name, an optional
                // suffix and the city note.
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                cell.Inlines.Add(run);
                run = new Run();
                run.Text = string.Format(" {0} ", latitudeLabels[latitudeIndex]);
                run.FontFamily = Fonts.TextFamily25;

                // For chart types other than 0 and 11, the latitude number is drawn 4 points
                // smaller than the rest of the heading.
                if (ChartType == 0 || ChartType == 11)
                    run.FontSize = TitleFontSize2;
                else
                    run.FontSize = TitleFontSize2 - 4;
                run.FontWeight = FontWeights.Bold;
                cell.Inlines.Add(run);
                run = new Run();
                // The direction is read from the table's own latitude.
                SetClass hdrSet = new SetClass();
                hdrSet.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
                // The parsed direction goes through GlobalFunction.DirectionLbl and is cast to
                // int. That int picks which DirectionLabelsFullNm segment is printed.
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[
                    (int) GlobalFunction.DirectionLbl(hdrSet.Latitude.Direction)];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                cell.Inlines.Add(run);
                // The suffix Run and its separatorText are added only for a non-empty entry. With
                // the single empty entry set above, it is never added here.
                if (suffixes[latitudeIndex] != "")
                {
                    run = new Run();
                    run.Text = string.Format("{0} {1}", separatorText, suffixes[latitudeIndex]);
                    run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = TitleFontSize2;
                    run.FontWeight = FontWeights.Bold;
                    cell.Inlines.Add(run);
                }

                if (cityNotes[latitudeIndex] != "")
                {
                    run = new Run();
                    run.Text = string.Format(" {0}", cityNotes[latitudeIndex]);
                    run.FontFamily = Fonts.TextFamily11;
                    // The city note is one point smaller than SmallFontSize2 for chart types 0 and
                    // 11, and one point larger for the others.
                    if (ChartType == 0 || ChartType == 11)
                        run.FontSize = SmallFontSize2 - 1;
                    else
                        run.FontSize = SmallFontSize2 + 1;
                    cell.Inlines.Add(run);
                }

                table.Children.Add(cell);
                // A thin rule along the bottom of row 3 separates the latitude heading from the
                // data rows.
                border = new Border();
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 7);
                table.Children.Add(border);
                // These three labels are used only in the legend row of each block when ChartType
                // is not 0.
                headerLabels = new[] {"jk", "d", "fo"};

                // 32 rows are 4 blocks of 8 rows: a time row, a legend row and six value rows.
                // Here they are rows 4 to 35.
                for (int k = 0; k < 32; k++)
                {
                    table.RowDefinitions.Add(new RowDefinition());
                }

                // firstDataRow becomes 4. Every data column starts filling from this row.
                row++;
                firstDataRow = row;

                // Column 0 of the first time row gets a caption from segment 1 of PanchHMS. The
                // later blocks have no caption in column 0.
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily06;
                cell.FontWeight = FontWeights.Bold;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                table.Children.Add(cell);
                // Date, time, longitude, zone and place are fixed values. Only Latitude changes
                // per table, and the 00:00N assignment is overwritten from Latitudes a few lines
                // below.
                settings = new SetClass();
                settings.DOB.StrToDtType("01/01/2001");
                settings.TOB.StrToTmType("00:00:00");
                settings.Latitude.StrToLatLongType("00:00N");
                settings.Longitude.StrToLatLongType("82:30E");
                settings.Zone.StrToLatLongType("82:30E");
                settings.City = "Delhi";
                settings.Country = "India";
                settings.TCor = 0;
                settings.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
                // ActiveSet is cleared and then assigned before SetAstroData and the report call
                // run, so both run with this table's settings in the global state.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = settings;
                Astronomy.SetAstroData();
                // date is filled from the settings' date of birth through a string round trip.
                date.StrToDtType(settings.DOB.DateToStr());
                panchang = new Panchang();
                double[] ascendantTimes = null, ascendantDegrees = null;
                // The report fills two arrays. ascendantTimes is read at indices 0, 6, ..., 138,
                // once per block, and ascendantDegrees at 0 to 143. Arrays shorter than that would
                // throw IndexOutOfRangeException in the loops below.
                panchang.CallAscTableReportForPrint(date, out ascendantTimes, out ascendantDegrees);
                // valueIndex is shared by all columns and blocks and advances only on value rows.
                // Values therefore fill column 1 from top to bottom, then column 2, and so on.
                // Example: column 2, block 1 starts at (1 * 4 + 1) * 6 = 30.
                int valueIndex = 0;
                for (int j = 1; j < 7; j++)
                {
                    // Each column restarts at firstDataRow so the six columns line up row for row.
                    row = firstDataRow;
                    column = j;
                    for (int block = 0; block < 4; block++)
                    {
                        cell = new TextBlock();
                        cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(cell, row);
                        Grid.SetColumn(cell, column);
                        cell.HorizontalAlignment = HorizontalAlignment.Center;
                        cell.VerticalAlignment = VerticalAlignment.Center;

                        // The time is formatted, parsed back into a TmType, and only its Hour
                        // field is printed. The first TimeUnitLabels entry follows it in the
                        // smaller font.
                        label = helpers.FormatMinuteSecondRounded(ascendantTimes[valueIndex]);
                        time.StrToTmType(label);
                        run = new Run(time.Hour + " ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        cell.Inlines.Add(run);
                        run = new Run();
                        run.Text = TimeUnitLabels[0];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily05;
                        cell.Inlines.Add(run);
                        table.Children.Add(cell);
                        // Rules at the top and bottom of the time row span all seven columns and
                        // mark off each block.
                        border = new Border();
                        border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderRadius);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);
                        border = new Border();
                        border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderRadius);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);
                        // Moves to the legend row of the block.
                        row++;
                        // ChartType 0 gets a legend of text with two marks raised as superscripts
                        // at half of CellFontSize. Other types show the three headerLabels
                        // separated by colons, in TextFamily06.
                        if (ChartType == 0)
                        {
                            cell = new TextBlock();
                            cell.FontSize = CellFontSize;
                            cell.FontFamily = Fonts.TextFamily25;
                            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(cell, row);
                            Grid.SetColumn(cell, column);
                            cell.HorizontalAlignment = HorizontalAlignment.Center;
                            cell.VerticalAlignment = VerticalAlignment.Center;
                            run = new Run("s  :  ");
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            cell.Inlines.Add(run);
                            run = new Run("o");
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            cell.Inlines.Add(run);
                            run = new Run("  :  ");
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            cell.Inlines.Add(run);
                            run = new Run("'");
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            cell.Inlines.Add(run);
                            table.Children.Add(cell);
                        }
                        else
                        {
                            cell = new TextBlock();
                            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(cell, row);
                            Grid.SetColumn(cell, column);
                            cell.HorizontalAlignment = HorizontalAlignment.Center;
                            cell.VerticalAlignment = VerticalAlignment.Center;
                            run = new Run();
                            run.Text = string.Format("{0}", headerLabels[0]);
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            cell.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = CellFontSize - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            cell.Inlines.Add(run);
                            run = new Run();
                            run.Text = string.Format("{0}", headerLabels[1]);
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            cell.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = CellFontSize - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            cell.Inlines.Add(run);
                            run = new Run();
                            run.Text = string.Format("{0}", headerLabels[2]);
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            cell.Inlines.Add(run);
                            table.Children.Add(cell);
                        }

                        // Six value rows follow the legend in each block, one ascendant degree
                        // each.
                        for (int i = 0; i < 6; i++)
                        {
                            row++;
                            // Minute labels in column 0 are written only while column 1 is filled,
                            // so each label is added once rather than six times. i * 10 with D2
                            // gives 00, 10, ..., 50.
                            if (column == 1)
                            {
                                cell = new TextBlock();
                                cell.FontSize = CellFontSize;
                                cell.FontFamily = Fonts.TextFamily25;
                                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(cell, row);
                                Grid.SetColumn(cell, 0);
                                cell.HorizontalAlignment = HorizontalAlignment.Center;
                                cell.VerticalAlignment = VerticalAlignment.Center;
                                cell.Text = string.Format("{0:D2}", i * 10);
                                table.Children.Add(cell);
                            }

                            // The degree is formatted before valueIndex moves on, so the time of
                            // the next block reads the index that follows the last value shown.
                            label = helpers.FormatZodiacPosition(ascendantDegrees[valueIndex]);
                            valueIndex++;

                            cell = new TextBlock();
                            cell.FontSize = CellFontSize;
                            cell.FontFamily = Fonts.TextFamily25;
                            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(cell, row);
                            Grid.SetColumn(cell, column);
                            cell.HorizontalAlignment = HorizontalAlignment.Center;
                            cell.VerticalAlignment = VerticalAlignment.Center;
                            cell.Text = label;
                            table.Children.Add(cell);
                        }

                        // Steps past the last value row to the time row of the next block. After
                        // four blocks row is firstDataRow + 32 = 36.
                        row++;
                    }

                    // The right edge of column 0 is drawn once, on the first column. Every data
                    // column then gets its own right edge, spanning row - firstDataRow = 32 rows.
                    if (column == 1)
                    {
                        border = new Border();
                        border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Right;
                        border.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(border, firstDataRow);
                        Grid.SetColumn(border, 0);
                        Grid.SetRowSpan(border, row - firstDataRow);
                        table.Children.Add(border);
                    }

                    border = new Border();
                    border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border.HorizontalAlignment = HorizontalAlignment.Right;
                    border.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(border, firstDataRow);
                    Grid.SetColumn(border, j);
                    Grid.SetRowSpan(border, row - firstDataRow);
                    table.Children.Add(border);
                }
            }

            // The closing rules are drawn after the loop: a heavier 0.5 line at the top of row 2,
            // and a top-and-bottom line placed from the final value of row.
            border = new Border();
            border.BorderThickness = new Thickness(0, 0.5, 0, 0);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, row + 1);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);
            // The outer side rules are drawn only when no frame border is used. When BordersEnabled is set,
            // the 1-unit frame below draws the edge instead.
            if (!BordersEnabled)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 14);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
            }

            // frame always wraps the table. It has a visible 1-unit outline and rounded corners
            // only when BordersEnabled is set.
            var frame = new Border();
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                frame.CornerRadius = new CornerRadius(BorderRadius);
            }


            // ruleStart is shared by the three helper calls below, and the row rule helpers
            // receive ruleStart + 1. Each helper gets the table by ref.
            ruleStart = 9;

            AddVerticalRules(ref table, 4, row + 1, ruleStart);
            AddRowRules(ref table, new[] {1, 2, 3}, ruleStart + 1, 3);
            AddRangeRowRules(ref table, 5, ruleStart + 1, row);
            AddVerticalRulesAt(ref table, 3, new[] {17, 20, 23}, 1);
            // Nesting order: table inside frame, frame inside viewbox, viewbox inside pageGrid,
            // and pageGrid is then appended to Page.
            frame.Child = table;
            viewbox.Child = frame;
            pageGrid.Children.Add(viewbox);
            Page.Children.Add(pageGrid);

            // Puts back the ayanamsa index saved in ShowCache so later code sees the earlier
            // global setting. This runs only when the method reaches its end.
            GlobalFunction.OptAyanamsaIndex = ShowCache;
        }
    }
}
