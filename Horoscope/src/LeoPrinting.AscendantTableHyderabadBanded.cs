/*
 * Builds one printed ascendant table for a single latitude as a WPF Grid and adds it to Page.
 * BuildAscendantGrid sizes fonts from the smaller of ScaleX and ScaleY and writes a two-row title.
 * It then points the shared DallaRa.GlobalFunction.ActiveSet at a fixed-date chart for that
 * latitude, runs Astronomy.SetAstroData, and takes two arrays of values from
 * Panchang.CallAscTableReportForPrint. Those arrays fill three bands of eight value columns; each
 * band has a header row of hours, a unit row and six value rows, and column 0 carries minute
 * labels. The global ayanamsa index is switched to 7 for the calculation and put back at the end.
 * The finished grid is wrapped in an optional frame and a filling Viewbox.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        #region "rasichakra"
        /// <summary>
        /// left and top are converted to page coordinates for the outer margin, while right and
        /// bottom go into that margin unconverted; width and height, times WidthScale and
        /// HeightScale, size both the outer and the inner grid. Besides adding to Page, the call
        /// overwrites BaseOffset, the four font-size fields and Latitudes.
        /// </summary>
        private void BuildAscendantGrid(Double left, Double right, Double top, Double bottom, Double width, Double height)
        {
            // w and t keep right and bottom exactly as passed; they are used only in the outer
            // margin below.
            Double l = left, w = right, t = bottom;
            BaseOffset = 0;
            // ScaleX and ScaleY are read only after this call, for fonts, column widths and title
            // row heights, so the call has to stay ahead of them.
            ComputeScale(width, height);
            // minsizefactor ends up as the smaller scale, so text follows the tighter axis: with
            // ScaleX 1.2 and ScaleY 0.8 every font size is multiplied by 0.8.
            Double L = ToPageX(l), T = ToPageY(top), minsizefactor = ScaleX;
            if (ScaleX > ScaleY)
                minsizefactor = ScaleY;
            // Chart types 0 and 11 share one set of size offsets and every other type uses the
            // other set; the Int32 casts truncate, so a product of 10.8 becomes 10.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (Int32)((BaseSize + 5 + Padding) * minsizefactor);
                TitleFontSize = (Int32)((TitleFontBase + 2 + Padding) * minsizefactor);
                TitleFontSize2 = (Int32)((TitleBaseSize + 1 + Padding) * minsizefactor);
                CellFontSize = (Int32)((BaseSize + 1 + Padding) * minsizefactor);
            }
            else
            {
                SmallFontSize2 = (Int32)((BaseSize + 3 + Padding) * minsizefactor);
                TitleFontSize = (Int32)((TitleFontBase + 2 + Padding) * minsizefactor);
                // In this branch the second title size is derived from BaseSize rather than
                // TitleBaseSize.
                TitleFontSize2 = (Int32)((BaseSize + 1 + Padding) * minsizefactor);
                CellFontSize = (Int32)((BaseSize + 3 + Padding) * minsizefactor);
            }
            // formatter turns the raw report numbers into the strings shown in the header and
            // value cells.
            CalculationHelpers formatter = new CalculationHelpers();
            Grid grd = new Grid();
            grd.Width = width * WidthScale;
            grd.Height = height * HeightScale;
            // Nine columns in all: a 40-unit column for the minute labels and eight 75-unit value
            // columns. clit holds this count and is used as the full-width column span.
            ColumnDefinition cd = new ColumnDefinition();
            cd.Width = new GridLength(40 * ScaleX);
            grd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(75 * ScaleX);
            grd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(75 * ScaleX);
            grd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(75 * ScaleX);
            grd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(75 * ScaleX);
            grd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(75 * ScaleX);
            grd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(75 * ScaleX);
            grd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(75 * ScaleX);
            grd.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(75 * ScaleX);
            grd.ColumnDefinitions.Add(cd);
            TextBlock wins;
            // Starting at -1 lets the first increment land on row 0.
            Int32 row = -1;

            // totgrid is a one-cell host whose margin places the table on the page; the Viewbox
            // sits in its only cell.
            Grid totgrid = new Grid();
            RowDefinition rd = new RowDefinition();
            totgrid.RowDefinitions.Add(rd);
            ColumnDefinition cl = new ColumnDefinition();
            totgrid.ColumnDefinitions.Add(cl);
            Viewbox canvasViewBox = new Viewbox();
            totgrid.Margin = new Thickness(L, T, w, t);
            totgrid.Width = width * WidthScale;
            totgrid.Height = height * HeightScale;
            totgrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(canvasViewBox, 0);
            Grid.SetColumn(canvasViewBox, 0);
            canvasViewBox.HorizontalAlignment = HorizontalAlignment.Left;

            // Stretch.Fill scales the framed grid to fill the host cell in both directions
            // independently, so the table's aspect ratio can change.
            canvasViewBox.Stretch = Stretch.Fill;
            String[] preans, tow, maivale;
            RowDefinition rd2;
            Border border;


            // Latitudes holds the one latitude tabulated; preans is the number shown in the title,
            // tow an optional trailing note and maivale an optional place name. Each array has
            // exactly one entry, matching the single pass of the loop below.
            Latitudes = new String[1];
            Latitudes[0] = "17:22N";
            preans = new String[1];
            preans[0] = "17:22";
            tow = new String[1];
            tow[0] = "";
            maivale = new String[1];
            maivale[0] = "";
            Int32 disch = 0;
            String leubo = "";
            // Column span used for rules and the title so they cover all nine columns.
            Int32 clit = 9;
            // Only ChartType 0 gets the English title texts; any other type, 11 included, gets the
            // alternative-language texts. leubo is reused further down as scratch text for each
            // formatted cell value.
            if (ChartType == 0)
            {
                leubo = "Ascendent Table- Based on Sidereal Time";
                tow = new String[1];
                tow[0] = "(Vishakhapattanam 17:43, Belgam 15:52, Vijayawada 16:32)";
                maivale = new String[1];
                maivale[0] = "Hyderabad";
            }
            else
            {
                leubo = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                tow = new String[1];
                tow[0] = "¼fo'kk[kkiêue 17%43] csyxke 15%52] fot;okM+k 16%32½";
                maivale = new String[1];
                maivale[0] = "gSnjkckn";
            }
            Panchang bg = new Panchang();
            DtType bd = new DtType();
            SetClass so1 = new SetClass();
            // Astronomy is created on first use and reused on later calls.
            if (Astronomy == null)
                Astronomy = new DallaRa.Astronomy();
            TmType sop = new TmType();
            // The current ayanamsa index is saved in lail so the switch to 7 lasts only while this
            // table is calculated; it is restored as the last step.
            Byte lail = DallaRa.GlobalFunction.OptAyanamsaIndex;

            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // One pass for each entry in Latitudes; i indexes preans, tow and maivale in step.
            for (Int32 i = 0; i < 1; i++)
            {
                // Two fixed rows of 16 * ScaleY hold the title; row is 1 after both increments.
                rd2 = new RowDefinition();
                rd2.Height = new GridLength(16 * ScaleY);
                grd.RowDefinitions.Add(rd2);
                row++;


                rd2 = new RowDefinition();
                rd2.Height = new GridLength(16 * ScaleY);
                grd.RowDefinitions.Add(rd2);
                row++;
                wins = new TextBlock();
                wins.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // With row at 1, the title starts at row 0, spans both title rows and all clit
                // columns.
                Grid.SetRow(wins, row - 1);
                Grid.SetRowSpan(wins, 2);
                Grid.SetColumn(wins, 0);
                Grid.SetColumnSpan(wins, clit);
                wins.HorizontalAlignment = HorizontalAlignment.Center;
                wins.VerticalAlignment = VerticalAlignment.Center;
                Run drun = new Run();

                // Segment 7 of the expanded lBirthDetails resource is the title's leading label.
                drun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                drun.FontFamily = Fonts.TextFamily11;
                drun.FontSize = TitleFontSize2;
                drun.FontWeight = FontWeights.Bold;
                wins.Inlines.Add(drun);

                drun = new Run();
                // The latitude number is padded with spaces and drawn 4 points smaller for chart
                // types other than 0 and 11.
                drun.Text = " " + preans[i] + " ";
                drun.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11)
                    drun.FontSize = TitleFontSize2;
                else
                    drun.FontSize = TitleFontSize2 - 4;
                drun.FontWeight = FontWeights.Bold;
                wins.Inlines.Add(drun);

                drun = new Run();
                // The direction is read from the table's own latitude.
                so1.Latitude.StrToLatLongType(Latitudes[i]);
                // The label index comes from the direction parsed out of Latitudes[i], so "17:22N"
                // selects the label for its N direction.
                drun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(so1.Latitude.Direction)];
                drun.FontFamily = Fonts.TextFamily11;
                drun.FontSize = TitleFontSize2;
                drun.FontWeight = FontWeights.Bold;
                wins.Inlines.Add(drun);

                // Empty place and note entries add no run, so no stray separator or space is
                // printed.
                if (maivale[i] != "")
                {
                    drun = new Run();
                    drun.Text = separatorText + " " + maivale[i];
                    drun.FontFamily = Fonts.TextFamily11;
                    drun.FontSize = TitleFontSize2;
                    drun.FontWeight = FontWeights.Bold;
                    wins.Inlines.Add(drun);
                }
                if (tow[i] != "")
                {
                    drun = new Run();
                    drun.Text = " " + tow[i];
                    drun.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11)
                        drun.FontSize = SmallFontSize2 - 1;
                    else
                        drun.FontSize = SmallFontSize2 + 1;
                    wins.Inlines.Add(drun);
                }

                grd.Children.Add(wins);

                // Thin rule along the bottom of the second title row, separating the title from
                // the bands.
                border = new Border();
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, clit);
                grd.Children.Add(border);

                // st holds the three unit labels used in each unit row when ChartType is not 0.
                String[] st = { "jk", "d", "fo" };
                // Twenty-four default RowDefinitions are star-sized, so they share the height left
                // after the two title rows equally. That is three bands of eight rows: one hour
                // header, one unit row and six value rows.
                for (Int32 j = 0; j < 24; j++)
                {
                    rd = new RowDefinition();
                    grd.RowDefinitions.Add(rd);
                }
                // row becomes 2, the first band row; erow marks the current band's first row so
                // each column can rewind to it and vertical rules can span the band.
                row++;
                Int32 erow = row;
                wins = new TextBlock();
                wins.FontSize = SmallFontSize2;
                wins.FontFamily = Fonts.TextFamily06;
                wins.FontWeight = FontWeights.Bold;
                wins.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(wins, row);
                Grid.SetColumn(wins, 0);
                wins.HorizontalAlignment = HorizontalAlignment.Center;
                wins.VerticalAlignment = VerticalAlignment.Center;
                // Segment 1 of PanchHMS heads the minute column, and it appears only in the first
                // band's header row.
                wins.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                grd.Children.Add(wins);

                // A fresh set with fixed date, time, longitude and zone is built, so the only
                // input that varies is the latitude applied a few lines down. That assignment
                // replaces the 00:00N set just before it.
                so1 = new SetClass();
                so1.DOB.StrToDtType("01/01/2001");
                so1.TOB.StrToTmType("00:00:00");
                so1.Latitude.StrToLatLongType("00:00N");
                so1.Longitude.StrToLatLongType("82:30E");
                so1.Zone.StrToLatLongType("82:30E");
                so1.City = "Delhi";
                so1.Country = "India";
                so1.TCor = 0;
                so1.Latitude.StrToLatLongType(Latitudes[i]);
                // ActiveSet is shared global state, and SetAstroData must run after it is assigned
                // so the calculation sees this set; the set is not restored afterwards.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = so1;
                Astronomy.SetAstroData();
                // bd receives the same date by round-tripping DOB through its string form.
                bd.StrToDtType(so1.DOB.DateToStr());

                Double[] func = null, check = null;
                // func supplies the hour shown in each column header, and check supplies the value
                // in each of the six cells under it.
                bg.CallAscTableReportForPrint(bd, out func, out check);
                // glas is the running index into check, advanced once per value cell. Column j of
                // band k starts at glas = (k*8 + j-1)*6, so band 1, column 3 reads func[60] and
                // check[60..65]. Hence check needs at least 144 entries and func at least 139,
                // since its last read is func[138].
                Int32 glas = 0;
                for (Int32 k = 0; k < 3; k++)
                {
                    for (Int32 j = 1; j < 9; j++)
                    {
                        // disch is the grid column of this value column, from 1 to 8; column 0
                        // stays free for the minute labels.
                        disch = j;

                        wins = new TextBlock();
                        wins.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(wins, row);
                        Grid.SetColumn(wins, disch);
                        wins.HorizontalAlignment = HorizontalAlignment.Center;
                        wins.VerticalAlignment = VerticalAlignment.Center;
                        // func[glas] is formatted, parsed back into sop, and only its Hour part is
                        // printed, followed by TimeUnitLabels[0] in a smaller font.
                        leubo = formatter.FormatMinuteSecondRounded(func[glas]);

                        sop.StrToTmType(leubo);
                        drun = new Run(sop.Hour.ToString() + " ");
                        drun.FontSize = CellFontSize;
                        drun.FontWeight = FontWeights.Bold;
                        drun.FontFamily = Fonts.TextFamily25;
                        wins.Inlines.Add(drun);
                        drun = new Run();
                        drun.Text = TimeUnitLabels[0];
                        drun.FontSize = SmallFontSize2;
                        drun.FontWeight = FontWeights.Bold;
                        drun.FontFamily = Fonts.TextFamily05;
                        wins.Inlines.Add(drun);
                        grd.Children.Add(wins);

                        // A rule above and below the header row, across all columns; one pair is
                        // added for each of the eight columns on the same row.
                        border = new Border();
                        border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderRadius);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, clit);
                        grd.Children.Add(border);

                        border = new Border();
                        border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderRadius);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, clit);
                        grd.Children.Add(border);

                        // Moves to the unit row beneath the header.
                        row++;
                        // ChartType 0 prints a letter, a degree ring and a prime mark, with the
                        // marks raised as half-size superscripts; other types print the three st
                        // labels in place of these.
                        if (ChartType == 0)
                        {
                            wins = new TextBlock();
                            wins.FontSize = CellFontSize;
                            wins.FontFamily = Fonts.TextFamily25;
                            wins.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(wins, row);
                            Grid.SetColumn(wins, j);
                            wins.HorizontalAlignment = HorizontalAlignment.Center;
                            wins.VerticalAlignment = VerticalAlignment.Center;
                            drun = new Run("s  :  ");
                            drun.BaselineAlignment = BaselineAlignment.Center;
                            drun.FontSize = CellFontSize;
                            drun.FontWeight = FontWeights.Bold;
                            drun.FontFamily = Fonts.TextFamily25;
                            wins.Inlines.Add(drun);

                            drun = new Run("o");
                            drun.BaselineAlignment = BaselineAlignment.Superscript;
                            drun.FontSize = CellFontSize * 0.5;
                            drun.FontWeight = FontWeights.Bold;
                            drun.FontFamily = Fonts.TextFamily25;
                            wins.Inlines.Add(drun);

                            drun = new Run("  :  ");
                            drun.BaselineAlignment = BaselineAlignment.Center;
                            drun.FontSize = CellFontSize;
                            drun.FontWeight = FontWeights.Bold;
                            drun.FontFamily = Fonts.TextFamily25;
                            wins.Inlines.Add(drun);

                            drun = new Run("'");
                            drun.BaselineAlignment = BaselineAlignment.Superscript;
                            drun.FontSize = CellFontSize * 0.5;
                            drun.FontWeight = FontWeights.Bold;
                            drun.FontFamily = Fonts.TextFamily25;
                            wins.Inlines.Add(drun);
                            grd.Children.Add(wins);
                        }
                        else
                        {
                            wins = new TextBlock();
                            wins.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(wins, row);
                            Grid.SetColumn(wins, j);
                            wins.HorizontalAlignment = HorizontalAlignment.Center;
                            wins.VerticalAlignment = VerticalAlignment.Center;
                            drun = new Run();

                            drun.Text = st[0];
                            drun.FontSize = SmallFontSize2 - 1;
                            drun.FontWeight = FontWeights.Bold;
                            drun.FontFamily = Fonts.TextFamily06;
                            wins.Inlines.Add(drun);

                            drun = new Run(" : ");
                            drun.FontSize = CellFontSize - 1;
                            drun.FontWeight = FontWeights.Bold;
                            drun.FontFamily = Fonts.TextFamily25;
                            wins.Inlines.Add(drun);

                            drun = new Run();
                            drun.Text = st[1];
                            drun.FontSize = SmallFontSize2 - 1;
                            drun.FontWeight = FontWeights.Bold;
                            drun.FontFamily = Fonts.TextFamily06;
                            wins.Inlines.Add(drun);

                            drun = new Run(" : ");
                            drun.FontSize = CellFontSize - 1;
                            drun.FontWeight = FontWeights.Bold;
                            drun.FontFamily = Fonts.TextFamily25;
                            wins.Inlines.Add(drun);

                            drun = new Run();
                            drun.Text = st[2];
                            drun.FontSize = SmallFontSize2 - 1;
                            drun.FontWeight = FontWeights.Bold;
                            drun.FontFamily = Fonts.TextFamily06;
                            wins.Inlines.Add(drun);

                            grd.Children.Add(wins);
                        }
                        // Six value rows, each reached by advancing row first, so they follow the
                        // unit row.
                        for (Int32 q = 0; q < 6; q++)
                        {
                            row++;
                            // Only the first column writes the minute labels, so each band gets
                            // them once; q*10 padded with "D2" gives 00, 10, up to 50, for example
                            // "30" when q is 3.
                            if (disch == 1)
                            {
                                wins = new TextBlock();
                                wins.FontSize = CellFontSize;
                                wins.FontFamily = Fonts.TextFamily25;
                                wins.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(wins, row);
                                Grid.SetColumn(wins, 0);
                                wins.HorizontalAlignment = HorizontalAlignment.Center;
                                wins.VerticalAlignment = VerticalAlignment.Center;
                                wins.Text = (q * 10).ToString("D2");
                                grd.Children.Add(wins);
                            }

                            leubo = formatter.FormatZodiacPosition(check[glas]);
                            glas++;
                            wins = new TextBlock();
                            wins.FontSize = CellFontSize;
                            wins.FontFamily = Fonts.TextFamily25;
                            wins.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(wins, row);
                            Grid.SetColumn(wins, disch);
                            wins.HorizontalAlignment = HorizontalAlignment.Center;
                            wins.VerticalAlignment = VerticalAlignment.Center;

                            wins.Text = leubo;
                            grd.Children.Add(wins);

                        }
                        // The first column also draws the rule between column 0 and column 1,
                        // spanning row - erow + 1 = 8 rows of the band.
                        if (disch == 1)
                        {
                            border = new Border();
                            border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            border.HorizontalAlignment = HorizontalAlignment.Right;
                            border.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(border, erow);
                            Grid.SetColumn(border, 0);
                            Grid.SetRowSpan(border, row - erow + 1);
                            grd.Children.Add(border);
                        }

                        // Right-edge rule for this column over the band's eight rows, from erow to
                        // the last value row.
                        border = new Border();
                        border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Right;
                        border.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(border, erow);
                        Grid.SetColumn(border, disch);
                        Grid.SetRowSpan(border, row - erow + 1);
                        grd.Children.Add(border);

                        // Columns 1 to 7 rewind row to erow so the next column fills the same
                        // eight rows. After column 8, row stays on the band's last value row; the
                        // increment below starts the next band, e.g. band 0 ends on row 9 and band
                        // 1 starts at 10. After all three bands row is 26.
                        if (disch < 8)
                            row = erow;
                    }
                    row++;
                    erow = row;
                }
            }
            // Thicker rule along the top of row 2, the first band's header row.
            border = new Border();
            border.BorderThickness = new Thickness(0, 0.5, 0, 0);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, clit);
            grd.Children.Add(border);

            // Closing rule with top and bottom edges placed after the last band row reached above.
            border = new Border();
            border.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, row + 1);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, clit);
            grd.Children.Add(border);

            // With no outer frame, left and right edge rules are drawn instead; when BordersEnabled is set,
            // WithBorder draws the frame.
            if (!BordersEnabled)
            {
                // Left and right rules start at row 2, below the title, and span row + 1 rows.
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row + 1);
                grd.Children.Add(border);

                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 14);
                Grid.SetRowSpan(border, row + 1);
                grd.Children.Add(border);
            }
            // WithBorder always wraps grd, but only gets a visible frame with rounded corners when
            // BordersEnabled is set.
            Border WithBorder = new Border();


            if (BordersEnabled)
            {
                WithBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                WithBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                WithBorder.CornerRadius = new CornerRadius(BorderRadius);
            }
            // clit is set again to the nine-column count used for the span arguments passed to the
            // rule helpers below.
            clit = 9;

            // The helpers receive grd by reference and add further rules. They are given the total
            // row extent row + 1, the column count clit, and the fixed row lists written here.
            AddVerticalRules(ref grd, 4, row + 1, clit);
            AddRowRules(ref grd, new Int32[] { 1, 2, 3 }, clit + 1, 3);
            AddRangeRowRules(ref grd, 5, clit + 1, row);
            AddVerticalRulesAt(ref grd, 3, new Int32[] { 17, 20, 23 }, 1);
            // The nesting is grd inside WithBorder, inside the Viewbox, inside totgrid, which is
            // added to Page; Page must already exist.
            WithBorder.Child = grd;
            canvasViewBox.Child = WithBorder;
            totgrid.Children.Add(canvasViewBox);
            Page.Children.Add(totgrid);

            // The saved ayanamsa index is put back once all calculation is done; ActiveSet is left
            // pointing at so1.
            GlobalFunction.OptAyanamsaIndex = lail;
        }
		#endregion "rasichakra"

	}

}
