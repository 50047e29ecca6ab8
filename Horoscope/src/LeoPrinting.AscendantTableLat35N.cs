/*
 * Lays out one printed page holding an ascendant table for a single latitude, 35:00N. The method
 * sizes fonts from the page scale and builds a seven-column WPF Grid with a two-row title, a
 * two-row latitude heading and 32 data rows. It fills the data rows from a Panchang report run for
 * a fixed date at that latitude, reading values in array order down each of six columns. ChartType
 * picks the English or non-English strings and some font sizes. The global ayanamsa option and
 * ActiveSet are set before the report call, the ayanamsa option is restored at the end, and the
 * finished grid goes on Page inside a Viewbox.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting: System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Builds the table for the given page size and margins; width and height set the grid size
        /// after multiplying by WidthScale and HeightScale. The method also changes shared state:
        /// the Latitudes field and GlobalFunction.ActiveSet, OptAyanamsaIndex only until the end,
        /// and Astronomy when it is null.
        /// </summary>
        private void BuildAscendantGrid3(double marginLeft, double marginRight, double marginTop, double marginBottom, double width, double height)
        {
            // StartPage and ComputeScale run first, and everything below that calls
            // ScaleHorizontal or ScaleVertical or reads ScaleX or ScaleY comes after them;
            // BaseOffset is reset to zero before the scaling.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            double leftOffset = ScaleHorizontal(marginLeft);
            double topOffset = ScaleVertical(marginTop);
            // All font sizes use the smaller of ScaleX and ScaleY, and the (int) casts round down. For
            // example, with ScaleX 1.2, ScaleY 0.9, BaseSize 10 and Padding 0, a type-0 cell font is
            // (int)(13 × 0.9) = 11.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // Types 0 and 11 share one size set, while the heading and cell-header choices further
            // down test only type 0, so type 11 gets these sizes with the non-English text. The
            // other types use a larger small font, a smaller cell font, and TitleBaseSize as the base for
            // the second title size.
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

            // formatter turns the report's raw numbers into cell text: FormatMinuteSecondRounded
            // for each block's hour and FormatZodiacPosition for each table value.
            CalculationHelpers formatter = new CalculationHelpers();

            // rc is the table grid itself and gets the same size as TabGrid, width × WidthScale by
            // height × HeightScale.
            System.Windows.Controls.Grid rc = new System.Windows.Controls.Grid();
            rc.Width = width * WidthScale;
            rc.Height = height * HeightScale;
            System.Windows.Controls.ColumnDefinition tx = new System.Windows.Controls.ColumnDefinition();
            // There are seven columns: a 40-unit column for minute labels and six 100-unit data
            // columns, all scaled by ScaleX. The title and the full-width rules span all seven.
            tx.Width = new System.Windows.GridLength(40 * ScaleX);
            rc.ColumnDefinitions.Add(tx);
            for (int c = 0; c < 6; c++)
            {
                tx = new System.Windows.Controls.ColumnDefinition();
                tx.Width = new System.Windows.GridLength(100 * ScaleX);
                rc.ColumnDefinitions.Add(tx);
            }

            TextBlock Txtblock1;
            // ln holds the index of the last row added, or of the row being filled; starting at -1
            // makes the first increment land on row 0. Rows 0–1 hold the title, rows 2–3 the
            // latitude heading, and the data starts at row 4.
            int ln = -1;

            // TabGrid is the one-cell outer grid placed on Page. It holds the Viewbox, the Viewbox
            // holds OuterBorder, and OuterBorder holds rc.
            System.Windows.Controls.Grid TabGrid = new System.Windows.Controls.Grid();
            TabGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            TabGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox Viewbox1 = new System.Windows.Controls.Viewbox();

            // The left and top margins pass through the scaling helpers, while the right and
            // bottom margins are used as passed in.
            TabGrid.Margin = new System.Windows.Thickness(leftOffset, topOffset, marginRight, marginBottom);
            TabGrid.Width = width * WidthScale;
            TabGrid.Height = height * HeightScale;

            TabGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(Viewbox1, 0);
            System.Windows.Controls.Grid.SetColumn(Viewbox1, 0);
            Viewbox1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales its content separately in each direction, so
            // the table's width and height can end up with different factors.
            Viewbox1.Stretch = System.Windows.Media.Stretch.Fill;

            string TabHeading;
            string[] latitudeLabels;
            string[] subHeadings;
            string[] notes;
            int col;
            int firstDataRow;
            System.Windows.Documents.Run Run1;
            // Both arrays are filled by the report call inside the latitude loop and stay null
            // until then.
            double[] ascendantTimes = null;
            double[] ascendantDegrees = null;
            string[] colHeads;
            // valueIndex walks ascendantDegrees in order and advances once per value row. Each
            // block's hour is read from ascendantTimes at the index of that block's first value,
            // so times are read at indexes 0, 6, 12 and so on.
            int valueIndex;

            // The page covers one latitude. Latitudes holds the string that is parsed into
            // latitude values, and latitudeLabels holds the text printed in the heading.
            // subHeadings and notes below need an entry at every index the loop visits.
            Latitudes = new string[] { "35:00N" };
            latitudeLabels = new string[] { "35:00" };

            // Only ChartType 0 gets the English heading and city list; every other type, 11
            // included, gets the other strings.
            if (ChartType == 0)
            {
                TabHeading = "Ascendent Table- Based on Sidereal Time";
                subHeadings = new string[] { "(Sri Nagar 34:06, Baramula 34:12, Leh 34:09)" };
                notes = new string[] { "" };
            }
            else
            {
                TabHeading = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                subHeadings = new string[] { "¼Jhuxj 34%06] ckjkewyk 34%12] ysg 34%09½" };
                notes = new string[] { "" };
            }

            // The two title rows have no set height, so they share the space left over by the
            // fixed-height rows with the data rows through star sizing.
            rc.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            ln += 1;
            rc.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            ln += 1;

            Txtblock1 = new TextBlock();
            Txtblock1.FontSize = TitleFontSize;
            Txtblock1.FontFamily = Fonts.TextFamily08;
            Txtblock1.FontWeight = System.Windows.FontWeights.Bold;
            Txtblock1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The title spans rows 0 and 1 and all seven columns, and is centred in both
            // directions.
            System.Windows.Controls.Grid.SetRow(Txtblock1, ln - 1);
            System.Windows.Controls.Grid.SetRowSpan(Txtblock1, 2);
            System.Windows.Controls.Grid.SetColumn(Txtblock1, 0);
            System.Windows.Controls.Grid.SetColumnSpan(Txtblock1, 7);
            Txtblock1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Txtblock1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Txtblock1.Text = TabHeading;
            rc.Children.Add(Txtblock1);

            // Panchang1 produces the table values and AscDate carries the date into that call.
            // SetData first serves only to read the heading's direction and is then replaced by
            // the full set used for the calculation.
            DallaRa.Panchang Panchang1 = new DallaRa.Panchang();
            DallaRa.DtType AscDate = new DallaRa.DtType();
            DallaRa.SetClass SetData = new DallaRa.SetClass();
            // Astronomy is created only when it is missing and stays on the field for later calls.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            DallaRa.TmType AscTime = new DallaRa.TmType();
            byte tmpInd;
            // The global ayanamsa option is saved and set to 7 for the calculation. The saved
            // value is put back on the method's last line, so later work sees the earlier setting.
            tmpInd = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // The loop runs once, for index 0, and every array indexed by i has exactly one entry.
            for (int i = 0; i <= 0; i++)
            {
                // The latitude heading takes rows 2 and 3, each fixed at 16 × ScaleY; with ScaleY
                // 1.5 that is 24 units per row.
                rc.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ln += 1;
                rc.RowDefinitions[ln].Height = new System.Windows.GridLength(16 * ScaleY);
                rc.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ln += 1;
                rc.RowDefinitions[ln].Height = new System.Windows.GridLength(16 * ScaleY);

                Txtblock1 = new TextBlock();
                Txtblock1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(Txtblock1, ln - 1);
                System.Windows.Controls.Grid.SetRowSpan(Txtblock1, 2);
                System.Windows.Controls.Grid.SetColumn(Txtblock1, 0);
                System.Windows.Controls.Grid.SetColumnSpan(Txtblock1, 7);
                Txtblock1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                Txtblock1.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                Run1 = new System.Windows.Documents.Run();
                // The heading is built from inline runs in this order: segment 7 of the
                // lBirthDetails resource, the latitude text, the direction name, then the optional
                // note and sub-heading.
                Run1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                Run1.FontFamily = Fonts.TextFamily11;
                Run1.FontSize = TitleFontSize2;
                Run1.FontWeight = System.Windows.FontWeights.Bold;
                Txtblock1.Inlines.Add(Run1);

                Run1 = new System.Windows.Documents.Run();
                // The latitude text uses the numeral font. Types other than 0 and 11 print it 4
                // units smaller, so a TitleFontSize2 of 12 becomes 8.
                Run1.Text = " " + latitudeLabels[i] + " ";
                Run1.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11)
                {
                    Run1.FontSize = TitleFontSize2;
                }
                else
                {
                    Run1.FontSize = TitleFontSize2 - 4;
                }
                Run1.FontWeight = System.Windows.FontWeights.Bold;
                Txtblock1.Inlines.Add(Run1);

                Run1 = new System.Windows.Documents.Run();
                // The direction is read from the table's own latitude.
                SetData.Latitude.StrToLatLongType(Latitudes[i]);
                Run1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(SetData.Latitude.Direction)];
                Run1.FontFamily = Fonts.TextFamily11;
                Run1.FontSize = TitleFontSize2;
                Run1.FontWeight = System.Windows.FontWeights.Bold;
                Txtblock1.Inlines.Add(Run1);

                // The note run is added only for a non-empty entry, prefixed with separatorText.
                if (notes[i] != "")
                {
                    Run1 = new System.Windows.Documents.Run();
                    Run1.Text = separatorText + " " + notes[i];
                    Run1.FontFamily = Fonts.TextFamily11;
                    Run1.FontSize = TitleFontSize2;
                    Run1.FontWeight = System.Windows.FontWeights.Bold;
                    Txtblock1.Inlines.Add(Run1);
                }

                // An empty sub-heading is skipped. For types 0 and 11 it is one unit below
                // SmallFontSize2, and for the other types one unit above.
                if (subHeadings[i] != "")
                {
                    Run1 = new System.Windows.Documents.Run();
                    Run1.Text = " " + subHeadings[i];
                    Run1.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11)
                    {
                        Run1.FontSize = SmallFontSize2 - 1;
                    }
                    else
                    {
                        Run1.FontSize = SmallFontSize2 + 1;
                    }
                    Txtblock1.Inlines.Add(Run1);
                }
                rc.Children.Add(Txtblock1);

                // A thin rule along the bottom of row 3 separates the heading from the data.
                System.Windows.Controls.Border Bor1 = new System.Windows.Controls.Border();
                Bor1.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                Bor1.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                Bor1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                Bor1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Bor1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(Bor1, ln);
                System.Windows.Controls.Grid.SetColumn(Bor1, 0);
                System.Windows.Controls.Grid.SetColumnSpan(Bor1, 7);
                rc.Children.Add(Bor1);

                // colHeads are the three labels placed in each block's second row for every type
                // except 0.
                colHeads = new string[] { "jk", "d", "fo" };
                // Exactly 32 data rows are added: each column has 4 blocks, and each block has an
                // hour row, a label row and six value rows. The placement loops below must keep to
                // the same count, or items would pile into the last row.
                for (int j = 0; j < 32; j++)
                {
                    rc.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                }
                ln += 1;
                // firstDataRow is 4, because ln reaches 3 after the heading rows and then steps to
                // the first of the 32 new rows.
                firstDataRow = ln;

                Txtblock1 = new TextBlock();
                Txtblock1.FontSize = SmallFontSize2;
                Txtblock1.FontFamily = Fonts.TextFamily06;
                Txtblock1.FontWeight = System.Windows.FontWeights.Bold;
                Txtblock1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(Txtblock1, ln);
                System.Windows.Controls.Grid.SetColumn(Txtblock1, 0);
                Txtblock1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                Txtblock1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The top-left cell, column 0 of the first data row, shows segment 1 of PanchHMS
                // above the minute labels.
                Txtblock1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                rc.Children.Add(Txtblock1);

                // A fresh set is built with a fixed date, midnight, and a fixed longitude, zone,
                // city and country. Only the latitude varies, and Latitudes[i] overwrites the
                // 00:00N set just above it.
                SetData = new DallaRa.SetClass();
                SetData.DOB.StrToDtType("01/01/2001");
                SetData.TOB.StrToTmType("00:00:00");
                SetData.Latitude.StrToLatLongType("00:00N");
                SetData.Longitude.StrToLatLongType("82:30E");
                SetData.Zone.StrToLatLongType("82:30E");
                SetData.City = "Delhi";
                SetData.Country = "India";
                SetData.TCor = 0;
                SetData.Latitude.StrToLatLongType(Latitudes[i]);
                // ActiveSet is cleared and then pointed at the new set before SetAstroData and the
                // report call, so both run after the new set is in place.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = SetData;
                Astronomy.SetAstroData();
                // AscDate gets its date by round-tripping DOB through its string form.
                AscDate.StrToDtType(SetData.DOB.DateToStr());
                // The report fills both arrays. The loops below read 144 values from
                // ascendantDegrees (6 columns × 4 blocks × 6 rows) and every sixth entry of
                // ascendantTimes, up to index 138.
                Panchang1.CallAscTableReportForPrint(AscDate, out ascendantTimes, out ascendantDegrees);

                valueIndex = 0;
                // Each pass fills one data column, y from 1 to 6, from top to bottom, restarting
                // ln at firstDataRow. Column y takes values (y−1)×24 to y×24−1, so column 2 starts
                // at index 24.
                for (int y = 1; y < 7; y++)
                {
                    ln = firstDataRow;
                    col = y;
                    for (int block = 0; block < 4; block++)
                    {
                        Txtblock1 = new TextBlock();
                        Txtblock1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        System.Windows.Controls.Grid.SetRow(Txtblock1, ln);
                        System.Windows.Controls.Grid.SetColumn(Txtblock1, col);
                        Txtblock1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        Txtblock1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The block's hour comes from formatting the time value, parsing it back
                        // into AscTime and printing only its Hour, followed by TimeUnitLabels[0].
                        // TabHeading is reused here as a scratch string.
                        TabHeading = formatter.FormatMinuteSecondRounded(ascendantTimes[valueIndex]);
                        AscTime.StrToTmType(TabHeading);
                        Run1 = new System.Windows.Documents.Run(AscTime.Hour.ToString() + " ");
                        Run1.FontSize = CellFontSize;
                        Run1.FontWeight = System.Windows.FontWeights.Bold;
                        Run1.FontFamily = Fonts.TextFamily25;
                        Txtblock1.Inlines.Add(Run1);
                        Run1 = new System.Windows.Documents.Run();
                        Run1.Text = TimeUnitLabels[0];
                        Run1.FontSize = SmallFontSize2;
                        Run1.FontWeight = System.Windows.FontWeights.Bold;
                        Run1.FontFamily = Fonts.TextFamily05;
                        Txtblock1.Inlines.Add(Run1);
                        rc.Children.Add(Txtblock1);

                        // The rules at the top and bottom of the hour row span all seven columns,
                        // so the minute-label column is ruled too.
                        Bor1 = new System.Windows.Controls.Border();
                        Bor1.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        Bor1.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                        Bor1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        Bor1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        Bor1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        System.Windows.Controls.Grid.SetRow(Bor1, ln);
                        System.Windows.Controls.Grid.SetColumn(Bor1, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(Bor1, 7);
                        rc.Children.Add(Bor1);

                        Bor1 = new System.Windows.Controls.Border();
                        Bor1.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        Bor1.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                        Bor1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        Bor1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        Bor1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        System.Windows.Controls.Grid.SetRow(Bor1, ln);
                        System.Windows.Controls.Grid.SetColumn(Bor1, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(Bor1, 7);
                        rc.Children.Add(Bor1);
                        // ln moves to the block's label row.
                        ln += 1;

                        // Type 0 labels the three parts of each value with "s", a superscript "o"
                        // and a superscript apostrophe, the marks at half the cell font (5.5 for a
                        // font of 11). Other types use colHeads in TextFamily06 with colon
                        // separators one unit below the cell font.
                        if (ChartType == 0)
                        {
                            Txtblock1 = new TextBlock();
                            Txtblock1.FontSize = CellFontSize;
                            Txtblock1.FontFamily = Fonts.TextFamily25;
                            Txtblock1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            System.Windows.Controls.Grid.SetRow(Txtblock1, ln);
                            System.Windows.Controls.Grid.SetColumn(Txtblock1, y);
                            Txtblock1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            Txtblock1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            Run1 = new System.Windows.Documents.Run("s  :  ");
                            Run1.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            Run1.FontSize = CellFontSize;
                            Run1.FontWeight = System.Windows.FontWeights.Bold;
                            Run1.FontFamily = Fonts.TextFamily25;
                            Txtblock1.Inlines.Add(Run1);
                            Run1 = new System.Windows.Documents.Run("o");
                            Run1.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            Run1.FontSize = CellFontSize * 0.5;
                            Run1.FontWeight = System.Windows.FontWeights.Bold;
                            Run1.FontFamily = Fonts.TextFamily25;
                            Txtblock1.Inlines.Add(Run1);
                            Run1 = new System.Windows.Documents.Run("  :  ");
                            Run1.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            Run1.FontSize = CellFontSize;
                            Run1.FontWeight = System.Windows.FontWeights.Bold;
                            Run1.FontFamily = Fonts.TextFamily25;
                            Txtblock1.Inlines.Add(Run1);
                            Run1 = new System.Windows.Documents.Run("'");
                            Run1.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            Run1.FontSize = CellFontSize * 0.5;
                            Run1.FontWeight = System.Windows.FontWeights.Bold;
                            Run1.FontFamily = Fonts.TextFamily25;
                            Txtblock1.Inlines.Add(Run1);
                            rc.Children.Add(Txtblock1);
                        }
                        else
                        {
                            Txtblock1 = new TextBlock();
                            Txtblock1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            System.Windows.Controls.Grid.SetRow(Txtblock1, ln);
                            System.Windows.Controls.Grid.SetColumn(Txtblock1, y);
                            Txtblock1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            Txtblock1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            Run1 = new System.Windows.Documents.Run();
                            Run1.Text = colHeads[0];
                            Run1.FontSize = SmallFontSize2 - 1;
                            Run1.FontWeight = System.Windows.FontWeights.Bold;
                            Run1.FontFamily = Fonts.TextFamily06;
                            Txtblock1.Inlines.Add(Run1);
                            Run1 = new System.Windows.Documents.Run(" : ");
                            Run1.FontSize = CellFontSize - 1;
                            Run1.FontWeight = System.Windows.FontWeights.Bold;
                            Run1.FontFamily = Fonts.TextFamily25;
                            Txtblock1.Inlines.Add(Run1);
                            Run1 = new System.Windows.Documents.Run();
                            Run1.Text = colHeads[1];
                            Run1.FontSize = SmallFontSize2 - 1;
                            Run1.FontWeight = System.Windows.FontWeights.Bold;
                            Run1.FontFamily = Fonts.TextFamily06;
                            Txtblock1.Inlines.Add(Run1);
                            Run1 = new System.Windows.Documents.Run(" : ");
                            Run1.FontSize = CellFontSize - 1;
                            Run1.FontWeight = System.Windows.FontWeights.Bold;
                            Run1.FontFamily = Fonts.TextFamily25;
                            Txtblock1.Inlines.Add(Run1);
                            Run1 = new System.Windows.Documents.Run();
                            Run1.Text = colHeads[2];
                            Run1.FontSize = SmallFontSize2 - 1;
                            Run1.FontWeight = System.Windows.FontWeights.Bold;
                            Run1.FontFamily = Fonts.TextFamily06;
                            Txtblock1.Inlines.Add(Run1);
                            rc.Children.Add(Txtblock1);
                        }

                        // Six value rows follow the label row. After them ln is bumped once more
                        // to reach the next block's hour row, so each block spans 8 rows.
                        for (int step = 0; step < 6; step++)
                        {
                            ln += 1;
                            // Minute labels 00 to 50 go into column 0 only during the first column
                            // pass, because the other columns share those rows; for example, step
                            // 3 prints "30".
                            if (col == 1)
                            {
                                Txtblock1 = new TextBlock();
                                Txtblock1.FontSize = CellFontSize;
                                Txtblock1.FontFamily = Fonts.TextFamily25;
                                Txtblock1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                System.Windows.Controls.Grid.SetRow(Txtblock1, ln);
                                System.Windows.Controls.Grid.SetColumn(Txtblock1, 0);
                                Txtblock1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                Txtblock1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                Txtblock1.Text = string.Format("{0:D2}", step * 10);
                                rc.Children.Add(Txtblock1);
                            }
                            // Each value cell formats the next degree value and advances
                            // valueIndex, so the cell order across blocks and columns matches the
                            // array order.
                            TabHeading = formatter.FormatZodiacPosition(ascendantDegrees[valueIndex]);
                            valueIndex++;
                            Txtblock1 = new TextBlock();
                            Txtblock1.FontSize = CellFontSize;
                            Txtblock1.FontFamily = Fonts.TextFamily25;
                            Txtblock1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            System.Windows.Controls.Grid.SetRow(Txtblock1, ln);
                            System.Windows.Controls.Grid.SetColumn(Txtblock1, col);
                            Txtblock1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            Txtblock1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            Txtblock1.Text = TabHeading;
                            rc.Children.Add(Txtblock1);
                        }
                        // After the four blocks ln is firstDataRow + 32, which is 36, and both
                        // vertical rules below span ln − firstDataRow, which is 32 rows.
                        ln += 1;
                    }

                    // The right-hand rule of column 0 is drawn once, on the first pass; every pass
                    // then adds a right-hand rule for its own column.
                    if (col == 1)
                    {
                        Bor1 = new System.Windows.Controls.Border();
                        Bor1.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                        Bor1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        Bor1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        Bor1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        System.Windows.Controls.Grid.SetRow(Bor1, firstDataRow);
                        System.Windows.Controls.Grid.SetColumn(Bor1, 0);
                        System.Windows.Controls.Grid.SetRowSpan(Bor1, ln - firstDataRow);
                        rc.Children.Add(Bor1);
                    }
                    Bor1 = new System.Windows.Controls.Border();
                    Bor1.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                    Bor1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    Bor1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Bor1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    System.Windows.Controls.Grid.SetRow(Bor1, firstDataRow);
                    System.Windows.Controls.Grid.SetColumn(Bor1, col);
                    System.Windows.Controls.Grid.SetRowSpan(Bor1, ln - firstDataRow);
                    rc.Children.Add(Bor1);
                }
            }

            // After the loop, a heavier 0.5 rule tops row 2 above the latitude heading, and
            // another rule with top and bottom sides is placed at row ln + 1.
            System.Windows.Controls.Border Bor2 = new System.Windows.Controls.Border();
            Bor2.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0);
            Bor2.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            Bor2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            Bor2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Bor2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            System.Windows.Controls.Grid.SetRow(Bor2, 2);
            System.Windows.Controls.Grid.SetColumn(Bor2, 0);
            System.Windows.Controls.Grid.SetColumnSpan(Bor2, 7);
            rc.Children.Add(Bor2);

            Bor2 = new System.Windows.Controls.Border();
            Bor2.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
            Bor2.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            Bor2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            Bor2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Bor2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(Bor2, (ln + 1));
            System.Windows.Controls.Grid.SetColumn(Bor2, 0);
            System.Windows.Controls.Grid.SetColumnSpan(Bor2, 7);
            rc.Children.Add(Bor2);
            // Without the outer frame, left and right side rules are drawn instead. When BordersEnabled is
            // set, the OuterBorder below supplies all four sides.
            if (!BordersEnabled)
            {
                // Both side rules start at row 2 and span ln + 1 rows; this one is left-aligned
                // and the next one is right-aligned.
                Bor2 = new System.Windows.Controls.Border();
                Bor2.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                Bor2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                Bor2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                Bor2.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(Bor2, 2);
                System.Windows.Controls.Grid.SetColumn(Bor2, 0);
                System.Windows.Controls.Grid.SetRowSpan(Bor2, (ln + 1));
                rc.Children.Add(Bor2);

                Bor2 = new System.Windows.Controls.Border();
                Bor2.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                Bor2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                Bor2.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                Bor2.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(Bor2, 2);
                System.Windows.Controls.Grid.SetColumn(Bor2, 14);
                System.Windows.Controls.Grid.SetRowSpan(Bor2, (ln + 1));
                rc.Children.Add(Bor2);
            }

            // OuterBorder always wraps rc. Without BordersEnabled it keeps the default zero
            // thickness and no brush, so it draws nothing.
            System.Windows.Controls.Border OuterBorder;
            OuterBorder = new System.Windows.Controls.Border();
            if (BordersEnabled)
            {
                OuterBorder.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                OuterBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                OuterBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }
            // ruleStart 9 goes to AddVerticalRules as is, and plus one (10) to both row-rule
            // calls; rc is passed by ref to each helper.
            int ruleStart = 9;
            AddVerticalRules(ref rc, 4, (ln + 1), ruleStart);
            AddRowRules(ref rc, new int[] { 1, 2, 3 }, ruleStart + 1, 3);
            AddRangeRowRules(ref rc, 5, ruleStart + 1, ln);
            AddVerticalRulesAt(ref rc, 3, new int[] { 17, 20, 23 }, 1);
            // rc goes into OuterBorder, OuterBorder into the Viewbox, and the Viewbox into
            // TabGrid, which is the element added to Page.
            OuterBorder.Child = rc;
            Viewbox1.Child = OuterBorder;
            TabGrid.Children.Add(Viewbox1);

            Page.Children.Add(TabGrid);

            // Restores the ayanamsa option saved before the latitude loop.
            DallaRa.GlobalFunction.OptAyanamsaIndex = tmpInd;
        }
    }
}
