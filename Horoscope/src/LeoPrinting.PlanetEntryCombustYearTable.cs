/*
 * Builds one printed table from the Panchang entry report and combust report for five planet
 * indices, limited to the year StartYear, and adds it to Page. Each planet gets its name in column
 * 0, its entry-report dates and times in columns 1 to 4, and its combust dates and times in
 * columns 5 to 8. Column 9 holds a label beside some combust rows. Both reports for a planet start
 * on the same grid row, and each wraps to new rows when its two date/time pairs fill up. The next
 * planet therefore begins one row below whichever report ran longer, and empty cells get "--".
 * Border lines and the rule helpers come last because their row spans depend on the final row
 * count.
 */
namespace Horoscope {
    
    
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Lays out the table inside the area given by the four margins and the width and height.
        /// left and top pass through GetLeftMargin and GetTopMargin, while right and bottom go into
        /// the outer grid's margin as received. Every size below is a fixed unit count times
        /// ColumnScale, RowScale, WidthScale or HeightScale. ComputeScale(width, height) is called
        /// before any of these is read, so it has to stay ahead of the first read.
        /// </summary>
        private void PrintPlanetEntryCombustTable(double left, double right, double top, double bottom, double width, double height) {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            ComputeScale(width, height);
            BaseOffset = 0;
            double offsetLeft = GetLeftMargin(marginLeft);
            double offsetTop = GetTopMargin(top);
            // Font sizes use the smaller of ColumnScale and RowScale, so a font never grows more
            // than either axis does. With ColumnScale 1.2 and RowScale 0.9, scale becomes 0.9.
            double scale = ColumnScale;
            if (ColumnScale > RowScale) {
                scale = RowScale;
            }
            // Each font size is a base plus Padding, times scale, and the int cast cuts toward
            // zero rather than rounding. A base plus padding of 12 at scale 0.9 gives 10.8, so the
            // size becomes 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // The outer grid grd has a single cell and carries the page position and size. In it
            // sits a Viewbox, which in turn holds the bordered inner grid where every cell of the
            // table is placed.
            System.Windows.Controls.Grid grd = new System.Windows.Controls.Grid();
            grd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grd.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox view = new System.Windows.Controls.Viewbox();
            // Left and top offsets come from the margin helpers, right and bottom are the raw
            // arguments, and the grid's size is width and height scaled by WidthScale and
            // HeightScale.
            grd.Margin = new System.Windows.Thickness(offsetLeft, offsetTop, marginRight, marginBottom);
            grd.Width = width * WidthScale;
            grd.Height = height * HeightScale;
            grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(view, 0);
            System.Windows.Controls.Grid.SetColumn(view, 0);
            view.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales its child to fill its cell on each axis
            // independently. The inner grid can therefore be stretched out of its aspect ratio
            // rather than letterboxed.
            view.Stretch = System.Windows.Media.Stretch.Fill;
            // The inner grid, sized like grd, holds every text cell and border of the table; its
            // ten columns use absolute widths rather than star sizing.
            System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
            grid.Width = width * WidthScale;
            grid.Height = height * HeightScale;
            // Column 0 takes 3 * 20 = 60 units for the planet name, columns 1 to 8 take 64 units
            // each as four date/time pairs, and column 9 takes 68 units for the label, all times
            // ColumnScale. At ColumnScale 1 that is 60 + 8 * 64 + 68 = 640 units across.
            System.Windows.Controls.ColumnDefinition cd = new System.Windows.Controls.ColumnDefinition();
            cd.Width = new System.Windows.GridLength(3 * 20 * ColumnScale);
            grid.ColumnDefinitions.Add(cd);
            cd = new System.Windows.Controls.ColumnDefinition();
            cd.Width = new System.Windows.GridLength(64 * ColumnScale);
            grid.ColumnDefinitions.Add(cd);
            cd = new System.Windows.Controls.ColumnDefinition();
            cd.Width = new System.Windows.GridLength(64 * ColumnScale);
            grid.ColumnDefinitions.Add(cd);
            cd = new System.Windows.Controls.ColumnDefinition();
            cd.Width = new System.Windows.GridLength(64 * ColumnScale);
            grid.ColumnDefinitions.Add(cd);
            cd = new System.Windows.Controls.ColumnDefinition();
            cd.Width = new System.Windows.GridLength(64 * ColumnScale);
            grid.ColumnDefinitions.Add(cd);
            cd = new System.Windows.Controls.ColumnDefinition();
            cd.Width = new System.Windows.GridLength(64 * ColumnScale);
            grid.ColumnDefinitions.Add(cd);
            cd = new System.Windows.Controls.ColumnDefinition();
            cd.Width = new System.Windows.GridLength(64 * ColumnScale);
            grid.ColumnDefinitions.Add(cd);
            cd = new System.Windows.Controls.ColumnDefinition();
            cd.Width = new System.Windows.GridLength(64 * ColumnScale);
            grid.ColumnDefinitions.Add(cd);
            cd = new System.Windows.Controls.ColumnDefinition();
            cd.Width = new System.Windows.GridLength(64 * ColumnScale);
            grid.ColumnDefinitions.Add(cd);
            cd = new System.Windows.Controls.ColumnDefinition();
            // Column 9 is wider than the pairs. It holds the heading that spans both header rows
            // and the label written beside some combust entries.
            cd.Width = new System.Windows.GridLength(68 * ColumnScale);
            grid.ColumnDefinitions.Add(cd);
            // linee1 and linee2 carry the formatted day/month text and time text of the entry
            // being written. The first planet's entry loop uses both, while the later loops format
            // the time inline.
            string linee1 = "";
            string linee2 = "";
            // headerRow starts at -1 and is incremented right after each RowDefinition is added,
            // so it always indexes the row just created: 0 for the first header row and 1 for the
            // second.
            int headerRow = -1;
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            headerRow++;
            // Both header rows get a fixed height of 18 * RowScale. Data rows are added later with
            // no height set, so as default star rows they share whatever height the inner grid has
            // left.
            grid.RowDefinitions[headerRow].Height = new System.Windows.GridLength(18 * RowScale);
            System.Windows.Controls.TextBlock txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = HeaderFontSize;
            txt.FontFamily = FontResources.HeaderFont;
            txt.FontWeight = System.Windows.FontWeights.Bold;
            // Every header cell uses HeaderFontSize, the header font, bold weight and the chart's
            // header color. Data cells later use CellFontSize with TextColor, and planet names and
            // labels use SmallFontSize2 with the label font.
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(txt, 0);
            System.Windows.Controls.Grid.SetColumn(txt, 0);
            // The column 0 heading spans rows 0 and 1, so the second header row has no cell of its
            // own in column 0.
            System.Windows.Controls.Grid.SetRowSpan(txt, 2);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            // SplitResourceText takes the string stored under the key and returns a sequence,
            // indexed here at 1. LanguageResources is passed by ref, so the call is able to
            // replace that object. Every heading and label in this method comes from the same
            // pattern with other keys and indexes.
            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("tHouseSignificators"), ref LanguageResources)[1];
            grid.Children.Add(txt);
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = HeaderFontSize;
            txt.FontFamily = FontResources.HeaderFont;
            txt.FontWeight = System.Windows.FontWeights.Bold;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(txt, 0);
            System.Windows.Controls.Grid.SetColumn(txt, 1);
            // This heading spans columns 1 to 4, the two date/time pairs filled from each planet's
            // entry report.
            System.Windows.Controls.Grid.SetColumnSpan(txt, 4);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("RasiNakRetroNm"), ref LanguageResources)[5];
            grid.Children.Add(txt);
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = HeaderFontSize;
            txt.FontFamily = FontResources.HeaderFont;
            txt.FontWeight = System.Windows.FontWeights.Bold;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(txt, 0);
            System.Windows.Controls.Grid.SetColumn(txt, 5);
            // This heading spans columns 5 to 8, the two date/time pairs filled from each planet's
            // combust report.
            System.Windows.Controls.Grid.SetColumnSpan(txt, 4);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("AstronomyOptNm"), ref LanguageResources)[8];
            grid.Children.Add(txt);
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = HeaderFontSize;
            txt.FontFamily = FontResources.HeaderFont;
            txt.FontWeight = System.Windows.FontWeights.Bold;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(txt, 0);
            // The column 9 heading spans both header rows, like the one in column 0.
            System.Windows.Controls.Grid.SetRowSpan(txt, 2);
            System.Windows.Controls.Grid.SetColumn(txt, 9);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchPlanetEntryRpt"), ref LanguageResources)[3];
            grid.Children.Add(txt);
            // The second header row puts one subheading over each date/time pair. Index 3 of the
            // same split text goes over columns 1–2 and 5–6, and index 4 over columns 3–4 and 7–8,
            // so both report groups carry the same pair of subheadings.
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            headerRow++;
            grid.RowDefinitions[headerRow].Height = new System.Windows.GridLength(18 * RowScale);
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = HeaderFontSize;
            txt.FontFamily = FontResources.HeaderFont;
            txt.FontWeight = System.Windows.FontWeights.Bold;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(txt, headerRow);
            System.Windows.Controls.Grid.SetColumn(txt, 1);
            System.Windows.Controls.Grid.SetColumnSpan(txt, 2);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3];
            grid.Children.Add(txt);
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = HeaderFontSize;
            txt.FontFamily = FontResources.HeaderFont;
            txt.FontWeight = System.Windows.FontWeights.Bold;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(txt, headerRow);
            System.Windows.Controls.Grid.SetColumn(txt, 3);
            System.Windows.Controls.Grid.SetColumnSpan(txt, 2);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[4];
            grid.Children.Add(txt);
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = HeaderFontSize;
            txt.FontFamily = FontResources.HeaderFont;
            txt.FontWeight = System.Windows.FontWeights.Bold;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(txt, headerRow);
            System.Windows.Controls.Grid.SetColumn(txt, 5);
            System.Windows.Controls.Grid.SetColumnSpan(txt, 2);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3];
            grid.Children.Add(txt);
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = HeaderFontSize;
            txt.FontFamily = FontResources.HeaderFont;
            txt.FontWeight = System.Windows.FontWeights.Bold;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(txt, headerRow);
            System.Windows.Controls.Grid.SetColumn(txt, 7);
            System.Windows.Controls.Grid.SetColumnSpan(txt, 2);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[4];
            grid.Children.Add(txt);
            // One Panchang instance serves all ten report calls below, two for each of the five
            // planet indices.
            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType dt;
            dt = new DallaRa.DtType();
            // The report date is 1 January of StartYear, cast to int first. A year outside the 1
            // to 9999 range that DateTime accepts makes this constructor throw
            // ArgumentOutOfRangeException, and then nothing reaches Page because grd is only added
            // at the end. Only Day, Month and Year are copied into dt.
            System.DateTime daytime = new System.DateTime((int)StartYear, 1, 1);
            dt.Day = daytime.Day;
            dt.Month = daytime.Month;
            dt.Year = daytime.Year;
            // UpdateFebruaryDays is given the report year before any report call uses dt.
            CalculationHelpers.UpdateFebruaryDays(dt.Year);
            new CalculationHelpers();
            bool retro = false;
            byte pl = 0;
            byte pr = 0;
            // retro is set to true and pr to 3 once here, and both are passed unchanged to every
            // CallPlanetRasiEntryReport call; the combust report calls take neither.
            retro = true;
            pr = 3;
            ChartData.SplitResourceText(LanguageResources.GetString("RetroDirNm"), ref LanguageResources);
            // The report calls return their results through these Hashtables, which are read here
            // with integer keys 0 to cnt - 1. Each combust call replaces retroListRise and
            // retroListType, so each table's contents are consumed by its own loop before the next
            // call.
            System.Collections.Hashtable retroListRise = null;
            System.Collections.Hashtable retroListSet = null;
            System.Collections.Hashtable retroListType = null;
            System.Collections.Hashtable retroListalt = null;
            // dts and tms are reused for every decoded entry. Each NumToDateType and NumToTimeType
            // call overwrites the previous values just before the cells are built from them.
            DallaRa.DtType dts;
            dts = new DallaRa.DtType();
            DallaRa.TmType tms;
            tms = new DallaRa.TmType();
            // These variables hold the placement state for all ten loops. row is the grid row
            // being filled, and col0 is the column of the current entry's date cell, with 0
            // meaning nothing placed yet. icol holds the pair used by the previous placed entry,
            // entryType the normalized kind of an entry-report item, and jcol the count of entries
            // placed so far in the current report.
            int row = 0;
            int col0 = 0;
            int entryType = 0;
            int icol = 0;
            int jcol = 0;
            // The first planet index is 7. The rest of the method repeats the same block for
            // indexes 5, 3, 6 and 4 in that order, which fixes the order of planets down the page.
            pl = 7;
            // cnt is the number of items the entry report returned for dt. It bounds the loop
            // below, which reads keys 0 to cnt - 1 of retroListRise and retroListType.
            int cnt = panchang.CallPlanetRasiEntryReport(dt, pl, retro, pr, out retroListRise, out retroListSet, out retroListType, out retroListalt);
            // Data starts on row 2, under the two header rows. Adding one RowDefinition here gives
            // the grid rows 0, 1 and 2, so row is now the last defined row.
            row = 2;
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = FontResources.LabelFont;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            System.Windows.Controls.Grid.SetRow(txt, row);
            System.Windows.Controls.Grid.SetColumn(txt, 0);
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // The planet name goes in column 0 of the planet's first row only; rows added when the
            // loops wrap leave column 0 empty.
            txt.Text = PlanetNames2[pl];
            grid.Children.Add(txt);
            jcol = 0;
            icol = 1;
            int i;
            // Each entry in the year fills one date/time pair, either the left pair (columns 1–2)
            // or the right pair (3–4), chosen by its type. For types 0, 1, 0: the first goes to
            // columns 1–2 of row 2 and the second to 3–4 of row 2. The third starts row 3 at
            // columns 1–2, and the step after the loop then writes "--" in columns 3–4 of row 3.
            for (i = 0; i < cnt; i++) {
                // The same stored number is decoded twice, once into a date and once into a time
                // of day.
                dts.NumToDateType(System.Convert.ToDouble(retroListRise[i]));
                tms.NumToTimeType(System.Convert.ToDouble(retroListRise[i]));
                // Both bounds compare with dt.Year, so only entries whose year equals the report
                // year are placed. Others are skipped without touching row, icol or jcol.
                if (dts.Year >= dt.Year && dts.Year <= dt.Year) {
                    col0 = icol;
                    // If the previous placed entry took the right pair, the row is full, so
                    // placement returns to the left pair one row down.
                    if (col0 == 3) {
                        col0 = 1;
                        // A RowDefinition is added only when row is currently the last defined
                        // row. When a later report wraps into rows an earlier report already
                        // created, those rows are reused instead of extended.
                        if (row == grid.RowDefinitions.Count - 1) {
                            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }
                        row++;
                    }
                    // Types of 2 or more are reduced by 2, so 2 and 3 place like 0 and 1. After
                    // this step a type of 1 moves the entry to the right pair, and any other value
                    // keeps the pair chosen above.
                    if (System.Convert.ToInt32(retroListType[i]) < 2) {
                        entryType = System.Convert.ToInt32(retroListType[i]);
                    } else {
                        entryType = System.Convert.ToInt32(retroListType[i]) - 2;
                    }
                    if (entryType == 1) {
                        col0 = 3;
                    }
                    icol = col0;
                    // Day and month are padded to two digits, so day 5 of month 3 becomes "05/03".
                    // The year is left out because every placed entry shares the report year.
                    linee1 = string.Format("{0:D2}/{1:D2}", dts.Day, dts.Month);
                    linee2 = tms.TimeToStr();
                    // When the first entry placed for this planet goes to the right pair, the
                    // empty left pair of that row gets "--" in columns 1 and 2. Checking jcol
                    // limits this to the first placed entry.
                    if (col0 == 3 && jcol == 0) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 1);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 2);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                    }
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    // The date goes in col0 and its time in the next column, so col0 is 1 or 3
                    // here and the pair always lands inside columns 1 to 4.
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = linee1;
                    grid.Children.Add(txt);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0 + 1);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = linee2;
                    grid.Children.Add(txt);
                    // jcol counts only entries that passed the year check.
                    jcol++;
                }
            }
            // If the last placed entry ended in the left pair, that row's right pair gets "--" in
            // columns 3 and 4.
            if (col0 == 1) {
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 3);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 4);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
            }
            int j;
            // col0 is still 0 only when no entry passed the year check, which includes cnt being
            // 0; the row then gets "--" in all four cells. The loop runs twice, first at columns
            // 1–2 and then, after col0 is set to 3, at columns 3–4.
            if (cnt == 0 || col0 == 0) {
                col0 = 1;
                for (j = 0; j < 2; j++) {
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = "--";
                    grid.Children.Add(txt);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0 + 1);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = "--";
                    grid.Children.Add(txt);
                    col0 = 3;
                }
            }
            // back remembers the row the entry report reached. row returns to 2 so the combust
            // report for the same planet starts on the planet's first row, beside the entry dates.
            int back = row;
            row = 2;
            // The combust report refills retroListRise and retroListType, and cnt now counts its
            // items, which go in columns 5 to 8.
            cnt = panchang.CallPlanetCombustReportPrint(dt, pl, out retroListRise, out retroListType);
            jcol = 0;
            col0 = 0;
            icol = 5;
            int k;
            // Combust entries alternate between the left pair (5–6) and the right pair (7–8) by
            // the parity of the list index. For three items in the year at k = 0, 1, 2: k 0 goes
            // to 5–6 of row 2, and k 1 to 7–8 of row 2 with a label in column 9. k 2 starts row 3
            // at 5–6, and "--" then fills 7–8 of row 3.
            for (k = 0; k < cnt; k++) {
                dts.NumToDateType(System.Convert.ToDouble(retroListRise[k]));
                tms.NumToTimeType(System.Convert.ToDouble(retroListRise[k]));
                if (dts.Year >= dt.Year && dts.Year <= dt.Year) {
                    col0 = icol;
                    // After a right-pair entry the row is full, so the next placed entry moves
                    // down one row and starts from the left pair. A RowDefinition is added only
                    // when row was the last one defined.
                    if (col0 == 7) {
                        col0 = 5;
                        if (row == grid.RowDefinitions.Count - 1) {
                            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }
                        row++;
                    }
                    // The pair depends on whether k is even or odd. k counts every item in the
                    // list, including ones skipped by the year check, so the pair follows list
                    // position.
                    if (k % 2 == 0) {
                        col0 = 5;
                    } else {
                        col0 = 7;
                    }
                    icol = col0;
                    // If the first placed combust entry lands in the right pair, "--" fills
                    // columns 5 and 6 of its row.
                    if (col0 == 7 && jcol == 0) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 5);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 6);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                    }
                    // Combust cells use the same two-digit day/month text, and the time cell
                    // beside it comes from TimeToStr on the decoded time.
                    linee1 = string.Format("{0:D2}/{1:D2}", dts.Day, dts.Month);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = linee1;
                    grid.Children.Add(txt);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0 + 1);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = tms.TimeToStr();
                    grid.Children.Add(txt);
                    // Every right-pair combust entry for this planet gets a label in column 9, set
                    // in the smaller label font. The label is index 3 of the split
                    // "DirectionLabelsFullNm" text.
                    if (col0 == 7) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = SmallFontSize2;
                        txt.FontFamily = FontResources.LabelFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 9);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[3];
                        grid.Children.Add(txt);
                    }
                    jcol++;
                }
            }
            // A final combust entry in the left pair leaves columns 7 and 8 of its row empty, so
            // they get "--".
            if (col0 == 5) {
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 7);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 8);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
            }
            int l;
            // With no combust entry in the year, the four cells 5 to 8 of the current row get
            // "--", with col0 stepping from 5 to 8.
            if (cnt == 0 || col0 == 0) {
                col0 = 5;
                for (l = 0; l < 4; l++) {
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = "--";
                    grid.Children.Add(txt);
                    col0++;
                }
            }
            // The next planet must start below whichever of the two reports used more rows, so row
            // takes the larger of the combust end row and back.
            if (back > row) {
                row = back;
            }
            // Each following planet begins on a newly added row, one below the previous planet's
            // last row.
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            // Index 5 goes through the same entry-report pattern. The report call comes before the
            // name cell, which does not depend on its result.
            pl = 5;
            cnt = panchang.CallPlanetRasiEntryReport(dt, pl, retro, pr, out retroListRise, out retroListSet, out retroListType, out retroListalt);
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = FontResources.LabelFont;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            System.Windows.Controls.Grid.SetRow(txt, row);
            System.Windows.Controls.Grid.SetColumn(txt, 0);
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.Text = PlanetNames2[pl];
            grid.Children.Add(txt);
            // back marks this planet's first row so the combust loop can return to it. col0, icol
            // and jcol restart so the previous planet's loops do not affect placement.
            back = row;
            jcol = 0;
            col0 = 0;
            icol = 1;
            int m;
            // This loop places entries by the same rules as the first planet's entry loop, but
            // writes the time directly from tms instead of through linee2.
            for (m = 0; m < cnt; m++) {
                dts.NumToDateType(System.Convert.ToDouble(retroListRise[m]));
                tms.NumToTimeType(System.Convert.ToDouble(retroListRise[m]));
                if (dts.Year >= dt.Year && dts.Year <= dt.Year) {
                    col0 = icol;
                    if (col0 == 3) {
                        col0 = 1;
                        if (row == grid.RowDefinitions.Count - 1) {
                            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }
                        row++;
                    }
                    if (System.Convert.ToInt32(retroListType[m]) < 2) {
                        entryType = System.Convert.ToInt32(retroListType[m]);
                    } else {
                        entryType = System.Convert.ToInt32(retroListType[m]) - 2;
                    }
                    if (entryType == 1) {
                        col0 = 3;
                    }
                    icol = col0;
                    // jcol is 0 only before the first placed entry, so each planet's entry columns
                    // receive these two placeholder cells at most once.
                    if (col0 == 3 && jcol == 0) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 1);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 2);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                    }
                    linee1 = string.Format("{0:D2}/{1:D2}", dts.Day, dts.Month);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = linee1;
                    grid.Children.Add(txt);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0 + 1);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = tms.TimeToStr();
                    grid.Children.Add(txt);
                    jcol++;
                }
            }
            // The closing checks read col0 as left by the last placed entry; a value of 1 means
            // the right pair of that row is still empty.
            if (col0 == 1) {
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 3);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 4);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
            }
            int o;
            // Here the empty case walks col0 from 1 to 4 over four iterations. That yields the
            // same four "--" cells as the two-step loop used for the first planet.
            if (cnt == 0 || col0 == 0) {
                col0 = 1;
                for (o = 0; o < 4; o++) {
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = "--";
                    grid.Children.Add(txt);
                    col0++;
                }
            }
            // The combust report is called only after the entry section has finished, since both
            // read their results from retroListRise and retroListType.
            cnt = panchang.CallPlanetCombustReportPrint(dt, pl, out retroListRise, out retroListType);
            // save keeps the row where the entry report ended, and row goes back to back, this
            // planet's first row, for the combust columns.
            int save = row;
            row = back;
            col0 = 0;
            jcol = 0;
            icol = 5;
            int n;
            for (n = 0; n < cnt; n++) {
                dts.NumToDateType(System.Convert.ToDouble(retroListRise[n]));
                tms.NumToTimeType(System.Convert.ToDouble(retroListRise[n]));
                if (dts.Year >= dt.Year && dts.Year <= dt.Year) {
                    col0 = icol;
                    if (col0 == 7) {
                        col0 = 5;
                        if (row == grid.RowDefinitions.Count - 1) {
                            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }
                        row++;
                    }
                    if (n % 2 == 0) {
                        col0 = 5;
                    } else {
                        col0 = 7;
                    }
                    // icol records the pair just used, so the next placed item can tell whether
                    // the current row is already full.
                    icol = col0;
                    if (col0 == 7 && jcol == 0) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 5);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 6);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                    }
                    linee1 = string.Format("{0:D2}/{1:D2}", dts.Day, dts.Month);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = linee1;
                    grid.Children.Add(txt);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0 + 1);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = tms.TimeToStr();
                    grid.Children.Add(txt);
                    // The column 9 label is written on the same row as its right-pair combust
                    // entry, so a row added by the combust loop carries its own label.
                    if (col0 == 7) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = SmallFontSize2;
                        txt.FontFamily = FontResources.LabelFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 9);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[3];
                        grid.Children.Add(txt);
                    }
                    jcol++;
                }
            }
            if (col0 == 5) {
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 7);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 8);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
            }
            int p;
            if (cnt == 0 || col0 == 0) {
                col0 = 5;
                for (p = 0; p < 4; p++) {
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = "--";
                    grid.Children.Add(txt);
                    col0++;
                }
            }
            // After both reports for index 5, row becomes the larger of the two end rows, so the
            // next planet overlaps neither column group.
            if (save > row) {
                row = save;
            }
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            // Index 3 follows, and its name cell, entry loop and combust loop all start on the row
            // kept in back.
            pl = 3;
            cnt = panchang.CallPlanetRasiEntryReport(dt, pl, retro, pr, out retroListRise, out retroListSet, out retroListType, out retroListalt);
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = FontResources.LabelFont;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            System.Windows.Controls.Grid.SetRow(txt, row);
            System.Windows.Controls.Grid.SetColumn(txt, 0);
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.Text = PlanetNames2[pl];
            grid.Children.Add(txt);
            back = row;
            jcol = 0;
            // col0 is reset at every planet's setup, so a previous planet's final col0 cannot make
            // this planet's empty checks think an entry was placed.
            col0 = 0;
            icol = 1;
            int y;
            for (y = 0; y < cnt; y++) {
                dts.NumToDateType(System.Convert.ToDouble(retroListRise[y]));
                tms.NumToTimeType(System.Convert.ToDouble(retroListRise[y]));
                if (dts.Year >= dt.Year && dts.Year <= dt.Year) {
                    col0 = icol;
                    if (col0 == 3) {
                        col0 = 1;
                        if (row == grid.RowDefinitions.Count - 1) {
                            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }
                        row++;
                    }
                    if (System.Convert.ToInt32(retroListType[y]) < 2) {
                        entryType = System.Convert.ToInt32(retroListType[y]);
                    } else {
                        entryType = System.Convert.ToInt32(retroListType[y]) - 2;
                    }
                    if (entryType == 1) {
                        col0 = 3;
                    }
                    icol = col0;
                    if (col0 == 3 && jcol == 0) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 1);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 2);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                    }
                    linee1 = string.Format("{0:D2}/{1:D2}", dts.Day, dts.Month);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = linee1;
                    grid.Children.Add(txt);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0 + 1);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = tms.TimeToStr();
                    grid.Children.Add(txt);
                    jcol++;
                }
            }
            if (col0 == 1) {
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 3);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 4);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
            }
            int z;
            if (cnt == 0 || col0 == 0) {
                col0 = 1;
                for (z = 0; z < 4; z++) {
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = "--";
                    grid.Children.Add(txt);
                    col0++;
                }
            }
            // For index 3 the entry end row is stored in save before row returns to back. Both
            // statements touch row, so their order matters.
            save = row;
            row = back;
            cnt = panchang.CallPlanetCombustReportPrint(dt, pl, out retroListRise, out retroListType);
            jcol = 0;
            col0 = 0;
            icol = 5;
            int a;
            for (a = 0; a < cnt; a++) {
                dts.NumToDateType(System.Convert.ToDouble(retroListRise[a]));
                tms.NumToTimeType(System.Convert.ToDouble(retroListRise[a]));
                if (dts.Year >= dt.Year && dts.Year <= dt.Year) {
                    col0 = icol;
                    if (col0 == 7) {
                        col0 = 5;
                        if (row == grid.RowDefinitions.Count - 1) {
                            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }
                        row++;
                    }
                    if (a % 2 == 0) {
                        col0 = 5;
                    } else {
                        col0 = 7;
                    }
                    icol = col0;
                    if (col0 == 7 && jcol == 0) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 5);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 6);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                    }
                    linee1 = string.Format("{0:D2}/{1:D2}", dts.Day, dts.Month);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = linee1;
                    grid.Children.Add(txt);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0 + 1);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = tms.TimeToStr();
                    grid.Children.Add(txt);
                    if (col0 == 7) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = SmallFontSize2;
                        txt.FontFamily = FontResources.LabelFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 9);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[3];
                        grid.Children.Add(txt);
                    }
                    jcol++;
                }
            }
            if (col0 == 5) {
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 7);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 8);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
            }
            int c;
            if (cnt == 0 || col0 == 0) {
                col0 = 5;
                for (c = 0; c < 4; c++) {
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = "--";
                    grid.Children.Add(txt);
                    col0++;
                }
            }
            if (save > row) {
                row = save;
            }
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            // Index 6 uses the same block, except that its combust label depends on each item's
            // type value.
            pl = 6;
            cnt = panchang.CallPlanetRasiEntryReport(dt, pl, retro, pr, out retroListRise, out retroListSet, out retroListType, out retroListalt);
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = FontResources.LabelFont;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            System.Windows.Controls.Grid.SetRow(txt, row);
            System.Windows.Controls.Grid.SetColumn(txt, 0);
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.Text = PlanetNames2[pl];
            grid.Children.Add(txt);
            back = row;
            col0 = 0;
            icol = 1;
            jcol = 0;
            int q;
            // The index 6 entry loop matches the earlier entry loops; only the loop variable name
            // differs.
            for (q = 0; q < cnt; q++) {
                dts.NumToDateType(System.Convert.ToDouble(retroListRise[q]));
                tms.NumToTimeType(System.Convert.ToDouble(retroListRise[q]));
                if (dts.Year >= dt.Year && dts.Year <= dt.Year) {
                    col0 = icol;
                    // Worked case for types 1 then 0 on a fresh planet. The first goes to the
                    // right pair, with "--" written at columns 1–2. The second finds the row full,
                    // moves down one row and takes columns 1–2. The closing check then fills 3–4
                    // of that new row with "--".
                    if (col0 == 3) {
                        col0 = 1;
                        if (row == grid.RowDefinitions.Count - 1) {
                            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }
                        row++;
                    }
                    if (System.Convert.ToInt32(retroListType[q]) < 2) {
                        entryType = System.Convert.ToInt32(retroListType[q]);
                    } else {
                        entryType = System.Convert.ToInt32(retroListType[q]) - 2;
                    }
                    if (entryType == 1) {
                        col0 = 3;
                    }
                    icol = col0;
                    if (col0 == 3 && jcol == 0) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 1);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 2);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                    }
                    linee1 = string.Format("{0:D2}/{1:D2}", dts.Day, dts.Month);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = linee1;
                    grid.Children.Add(txt);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0 + 1);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = tms.TimeToStr();
                    grid.Children.Add(txt);
                    jcol++;
                }
            }
            if (col0 == 1) {
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 3);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 4);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
            }
            int r;
            if (cnt == 0 || col0 == 0) {
                col0 = 1;
                for (r = 0; r < 4; r++) {
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = "--";
                    grid.Children.Add(txt);
                    col0++;
                }
            }
            // The combust report for index 6 runs after the entry columns are complete, and save
            // and back split the rows as for the earlier planets.
            cnt = panchang.CallPlanetCombustReportPrint(dt, pl, out retroListRise, out retroListType);
            save = row;
            row = back;
            jcol = 0;
            icol = 5;
            col0 = 0;
            int s;
            for (s = 0; s < cnt; s++) {
                dts.NumToDateType(System.Convert.ToDouble(retroListRise[s]));
                tms.NumToTimeType(System.Convert.ToDouble(retroListRise[s]));
                if (dts.Year >= dt.Year && dts.Year <= dt.Year) {
                    col0 = icol;
                    if (col0 == 7) {
                        col0 = 5;
                        // Row growth here builds on the entry section: combust rows reuse rows the
                        // entry loop already added and only extend the grid past them.
                        if (row == grid.RowDefinitions.Count - 1) {
                            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }
                        row++;
                    }
                    if (s % 2 == 0) {
                        col0 = 5;
                    } else {
                        col0 = 7;
                    }
                    icol = col0;
                    if (col0 == 7 && jcol == 0) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 5);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 6);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                    }
                    linee1 = string.Format("{0:D2}/{1:D2}", dts.Day, dts.Month);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = linee1;
                    grid.Children.Add(txt);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0 + 1);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = tms.TimeToStr();
                    grid.Children.Add(txt);
                    // pl is 6 throughout this loop, so the condition reduces to the entry being in
                    // the right pair. The label is index 3 of the split "DirectionLabelsFullNm"
                    // text when retroListType[s] converts to true, such as a nonzero number, and
                    // index 2 when it converts to false.
                    if (pl == 6 && col0 == 7) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = SmallFontSize2;
                        txt.FontFamily = FontResources.LabelFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 9);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        if (System.Convert.ToBoolean(retroListType[s])) {
                            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[3];
                        } else {
                            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[2];
                        }
                        grid.Children.Add(txt);
                    }
                    jcol++;
                }
            }
            if (col0 == 5) {
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 7);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 8);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
            }
            if (cnt == 0 || col0 == 0) {
                col0 = 5;
                for (int t = 0; t < 4; t++) {
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = "--";
                    grid.Children.Add(txt);
                    col0++;
                }
            }
            if (save > row) {
                row = save;
            }
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;
            // Index 4 is the last planet. Here save, not back, holds the starting row, and back1
            // later holds where the entry report ended. The flow is otherwise the same: both
            // reports start on one row and row ends at the larger of their end rows.
            pl = 4;
            cnt = panchang.CallPlanetRasiEntryReport(dt, pl, retro, pr, out retroListRise, out retroListSet, out retroListType, out retroListalt);
            txt = new System.Windows.Controls.TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = FontResources.LabelFont;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            System.Windows.Controls.Grid.SetRow(txt, row);
            System.Windows.Controls.Grid.SetColumn(txt, 0);
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.Text = PlanetNames2[pl];
            grid.Children.Add(txt);
            // save is set after the name cell is placed and before the entry loop, so it holds
            // this planet's first row.
            save = row;
            col0 = 0;
            icol = 1;
            jcol = 0;
            int u;
            for (u = 0; u < cnt; u++) {
                dts.NumToDateType(System.Convert.ToDouble(retroListRise[u]));
                tms.NumToTimeType(System.Convert.ToDouble(retroListRise[u]));
                if (dts.Year >= dt.Year && dts.Year <= dt.Year) {
                    col0 = icol;
                    if (col0 == 3) {
                        col0 = 1;
                        if (row == grid.RowDefinitions.Count - 1) {
                            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }
                        row++;
                    }
                    // Normalization in a small case: types 2 and 3 become 0 and 1, so a 2 followed
                    // by a 3 fills columns 1–2 and then 3–4 of the same row.
                    if (System.Convert.ToInt32(retroListType[u]) < 2) {
                        entryType = System.Convert.ToInt32(retroListType[u]);
                    } else {
                        entryType = System.Convert.ToInt32(retroListType[u]) - 2;
                    }
                    if (entryType == 1) {
                        col0 = 3;
                    }
                    icol = col0;
                    if (col0 == 3 && jcol == 0) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 1);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 2);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                    }
                    linee1 = string.Format("{0:D2}/{1:D2}", dts.Day, dts.Month);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = linee1;
                    grid.Children.Add(txt);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0 + 1);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = tms.TimeToStr();
                    grid.Children.Add(txt);
                    jcol++;
                }
            }
            if (col0 == 1) {
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 3);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 4);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
            }
            int v;
            // With no placed entry, the "--" cells go on the planet's first row, the same row as
            // its name.
            if (cnt == 0 || col0 == 0) {
                col0 = 1;
                for (v = 0; v < 4; v++) {
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = "--";
                    grid.Children.Add(txt);
                    col0++;
                }
            }
            cnt = panchang.CallPlanetCombustReportPrint(dt, pl, out retroListRise, out retroListType);
            // back1 keeps the entry end row, and row returns to save for the combust columns.
            int back1 = row;
            row = save;
            col0 = 0;
            jcol = 0;
            icol = 5;
            int w;
            for (w = 0; w < cnt; w++) {
                dts.NumToDateType(System.Convert.ToDouble(retroListRise[w]));
                tms.NumToTimeType(System.Convert.ToDouble(retroListRise[w]));
                if (dts.Year >= dt.Year && dts.Year <= dt.Year) {
                    col0 = icol;
                    if (col0 == 7) {
                        col0 = 5;
                        if (row == grid.RowDefinitions.Count - 1) {
                            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        }
                        row++;
                    }
                    if (w % 2 == 0) {
                        col0 = 5;
                    } else {
                        col0 = 7;
                    }
                    icol = col0;
                    if (col0 == 7 && jcol == 0) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 5);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = CellFontSize;
                        txt.FontFamily = FontResources.CellFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 6);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.Text = "--";
                        grid.Children.Add(txt);
                    }
                    linee1 = string.Format("{0:D2}/{1:D2}", dts.Day, dts.Month);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = linee1;
                    grid.Children.Add(txt);
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0 + 1);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = tms.TimeToStr();
                    grid.Children.Add(txt);
                    // The label choice repeats the rule used for index 6, reading retroListType[w]
                    // for this item.
                    if (pl == 4 && col0 == 7) {
                        txt = new System.Windows.Controls.TextBlock();
                        txt.FontSize = SmallFontSize2;
                        txt.FontFamily = FontResources.LabelFont;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        System.Windows.Controls.Grid.SetRow(txt, row);
                        System.Windows.Controls.Grid.SetColumn(txt, 9);
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        if (System.Convert.ToBoolean(retroListType[w])) {
                            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[3];
                        } else {
                            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[2];
                        }
                        grid.Children.Add(txt);
                    }
                    jcol++;
                }
            }
            if (col0 == 5) {
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 7);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
                txt = new System.Windows.Controls.TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = FontResources.CellFont;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(txt, row);
                System.Windows.Controls.Grid.SetColumn(txt, 8);
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = "--";
                grid.Children.Add(txt);
            }
            int x;
            // If no combust item for this last planet fell in the year, columns 5 to 8 of its
            // first row get "--", since row was set back to save.
            if (cnt == 0 || col0 == 0) {
                col0 = 5;
                for (x = 0; x < 4; x++) {
                    txt = new System.Windows.Controls.TextBlock();
                    txt.FontSize = CellFontSize;
                    txt.FontFamily = FontResources.CellFont;
                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(txt, row);
                    System.Windows.Controls.Grid.SetColumn(txt, col0);
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Margin = new System.Windows.Thickness(CellMarginLeft, 0, CellMarginRight, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = "--";
                    grid.Children.Add(txt);
                    col0++;
                }
            }
            // After this, row is the last data row of the table. Every border span below is
            // computed from it, so it must not change before they are built.
            if (back1 > row) {
                row = back1;
            }
            System.Windows.Controls.Border bor = new System.Windows.Controls.Border();
            bor.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
            bor.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
            bor.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bor, 0);
            System.Windows.Controls.Grid.SetColumn(bor, 1);
            System.Windows.Controls.Grid.SetColumnSpan(bor, 8);
            grid.Children.Add(bor);
            // The same kind of line under row 1 runs across all ten columns and separates the
            // headers from the data rows.
            bor = new System.Windows.Controls.Border();
            bor.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
            bor.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
            bor.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bor, 1);
            System.Windows.Controls.Grid.SetColumn(bor, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bor, 10);
            grid.Children.Add(bor);
            // Vertical rules on the right edges of columns 0, 4 and 8 run from row 0 through the
            // last data row; with row at 10 the span is 11 rows, 0 to 10. They separate the name
            // column, the entry group, the combust group and the label column.
            int[] columntosearch = new int[] {
                0,
                4,
                8
            };
            int ix;
            for (ix = 0; ix < columntosearch.Length; ix++) {
                bor = new System.Windows.Controls.Border();
                bor.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                bor.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bor, 0);
                System.Windows.Controls.Grid.SetColumn(bor, columntosearch[ix]);
                System.Windows.Controls.Grid.SetRowSpan(bor, row + 1);
                grid.Children.Add(bor);
            }
            // The rules after columns 2 and 6 start at row 1 and span row rows, so they end on the
            // last data row. They leave row 0 open, where the group headings span columns 1–4 and
            // 5–8.
            columntosearch = new int[] {
                2,
                6
            };
            int jx;
            for (jx = 0; jx < columntosearch.Length; jx++) {
                bor = new System.Windows.Controls.Border();
                bor.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                bor.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bor, 1);
                System.Windows.Controls.Grid.SetColumn(bor, columntosearch[jx]);
                System.Windows.Controls.Grid.SetRowSpan(bor, row);
                grid.Children.Add(bor);
            }
            // Without the outer border, the table's outside edges are drawn as separate lines: the
            // right edge of column 9, the left edge of column 0, a top line on row 0 and a bottom
            // line on the last data row.
            if (!UseOuterBorder) {
                bor = new System.Windows.Controls.Border();
                bor.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                bor.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bor, 0);
                System.Windows.Controls.Grid.SetColumn(bor, 9);
                System.Windows.Controls.Grid.SetRowSpan(bor, row + 1);
                grid.Children.Add(bor);
                bor = new System.Windows.Controls.Border();
                bor.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                bor.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                bor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bor, 0);
                System.Windows.Controls.Grid.SetColumn(bor, 0);
                System.Windows.Controls.Grid.SetRowSpan(bor, row + 1);
                grid.Children.Add(bor);
                bor = new System.Windows.Controls.Border();
                bor.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
                bor.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
                bor.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bor.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                System.Windows.Controls.Grid.SetRow(bor, 0);
                System.Windows.Controls.Grid.SetColumn(bor, 0);
                System.Windows.Controls.Grid.SetColumnSpan(bor, 10);
                grid.Children.Add(bor);
                bor = new System.Windows.Controls.Border();
                bor.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
                bor.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
                bor.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                // The bottom line sits on row, the last data row, with bottom alignment so it
                // falls on the table's lower edge.
                System.Windows.Controls.Grid.SetRow(bor, row);
                System.Windows.Controls.Grid.SetColumn(bor, 0);
                System.Windows.Controls.Grid.SetColumnSpan(bor, 10);
                grid.Children.Add(bor);
            }
            // borOut always wraps the inner grid. It only gets a visible one-unit border with
            // rounded corners when UseOuterBorder is set; otherwise its thickness stays at the
            // default of zero.
            System.Windows.Controls.Border borOut = new System.Windows.Controls.Border();
            if (UseOuterBorder) {
                borOut.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                borOut.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                borOut.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
            }
            // colHeader + 1 is 10, the number of columns in the inner grid.
            int colHeader = 9;
            // Both rule helpers receive 2, the first data row, and row, the last data row, as
            // their bounds.
            AddRangeRowRules(ref grid, 2, colHeader + 1, row);
            // Columns 1, 3, 5 and 7 are the date columns of the four date/time pairs.
            AddVerticalRulesAt(ref grid, 2, new int[] {
                1,
                3,
                5,
                7
            }, row);
            // The visual tree is completed from the inside out: inner grid into borOut, borOut
            // into the Viewbox, the Viewbox into grd, and grd onto Page. Only that last step makes
            // the table part of the page.
            borOut.Child = grid;
            view.Child = borOut;
            grd.Children.Add(view);
            Page.Children.Add(grd);
        }
    }
}
