/*
 * Builds one printed table page comparing sign ending times across cities against a fixed Delhi
 * reference set. BuildReportPage sizes fonts and a 15-column grid from the page scale, then writes
 * a title and a header row (three birth-detail labels and the twelve sign names). It computes
 * twelve reference values once for Delhi at noon on 1 July of StartYear. For each city row read
 * from the database, it computes the same twelve values and shows the per-sign difference in
 * minutes. Rules and an optional frame are added last, and the grid is nested in a filling Viewbox
 * and placed on Page.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        #region BuildReportPage
        /// <summary>
        /// Margins are in page units. Only left and top are scaled; right and bottom go into the
        /// outer margin unchanged. w and h are scaled by WidthScale and HeightScale to size both
        /// the outer grid and the table grid.
        /// </summary>
        void BuildReportPage(double left, double right, double top, double bottom, double w, double h)
        {
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            // BaseOffset is reset before ComputeScale, so the scale values used below are computed
            // fresh for this page.
            BaseOffset = 0;
            ComputeScale(w, h);
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(top);

            // Fonts scale by the smaller of ScaleX and ScaleY, so text fits in both directions.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
                fontScale = ScaleY;

            // ChartType 0 and 11 share one set of base sizes; every other chart type uses the
            // smaller offsets such as BaseSize - 5 for cells. Each size is (base + Padding) *
            // fontScale, truncated to int.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)(((BaseSize - 1) + Padding) * fontScale);
                TitleFontSize = (int)(((TitleFontBase) + Padding) * fontScale);
                TitleFontSize2 = (int)(((TitleBaseSize - 2) + Padding) * fontScale);
                CellFontSize = (int)(((BaseSize - 5) + Padding) * fontScale);
            }
            else
            {
                SmallFontSize2 = (int)(((BaseSize) + Padding) * fontScale);
                TitleFontSize = (int)(((HeaderFontBase) + Padding) * fontScale);
                TitleFontSize2 = (int)(((BaseSize + 1) + Padding) * fontScale);
                CellFontSize = (int)(((ValueBaseSize) + Padding) * fontScale);
            }

            CalculationHelpers calc = new CalculationHelpers();

            // Column 0 is 108 * ScaleX wide for the city name, and the loop adds 14 columns of 38
            // * ScaleX. That gives 15 columns, matching the 15 header labels: column 0 is the
            // city, 1 is latitude, 2 is longitude, and 3 to 14 are the twelve signs.
            Grid g = new Grid();
            g.Width = w * WidthScale;
            g.Height = h * HeightScale;
            ColumnDefinition cd = new ColumnDefinition();
            cd.Width = new GridLength(108 * ScaleX);
            g.ColumnDefinitions.Add(cd);
            for (int c = 1; c < 15; c++)
            {
                cd = new ColumnDefinition();
                cd.Width = new GridLength(38 * ScaleX);
                g.ColumnDefinitions.Add(cd);
            }

            // tn tracks the index of the last grid row added. Starting at -1, the two title rows
            // bring it to 1, the header row makes it 2, and the first city lands in row 3. The
            // border code below depends on these fixed row numbers.
            int tn = -1;

            Grid outer = new Grid();
            outer.RowDefinitions.Add(new RowDefinition());
            outer.ColumnDefinitions.Add(new ColumnDefinition());
            // The Viewbox with Stretch.Fill scales the table grid to the outer grid's size,
            // possibly by different amounts horizontally and vertically.
            Viewbox v = new Viewbox();

            outer.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            outer.Width = w * WidthScale;
            outer.Height = h * HeightScale;
            outer.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(v, 0);
            Grid.SetColumn(v, 0);
            v.HorizontalAlignment = HorizontalAlignment.Left;
            v.Stretch = Stretch.Fill;

            // The first three labels come from segments 6, 7 and 8 of the expanded lBirthDetails
            // resource; the next twelve are SignNames 0 to 11 in order. The array is stored in
            // Latitudes, and its length of 15 sets the header cell count and the span of every
            // horizontal rule.
            string[] spal1eng = new string[15];
            spal1eng[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[6];
            spal1eng[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            spal1eng[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            spal1eng[3] = SignNames[0];
            spal1eng[4] = SignNames[1];
            spal1eng[5] = SignNames[2];
            spal1eng[6] = SignNames[3];
            spal1eng[7] = SignNames[4];
            spal1eng[8] = SignNames[5];
            spal1eng[9] = SignNames[6];
            spal1eng[10] = SignNames[7];
            spal1eng[11] = SignNames[8];
            spal1eng[12] = SignNames[9];
            spal1eng[13] = SignNames[10];
            spal1eng[14] = SignNames[11];
            Latitudes = spal1eng;

            string h1 = "";
            int row = 15;
            // ChartType 0 gets the English title. Any other type gets the second string, which is
            // drawn in Fonts.TextFamily08 like the first.
            if (ChartType == 0)
                h1 = "Ascendent Ending Correction- Based on Place";
            else
                h1 = "LFkkukuqlkj yXu la'k®/ku lkj.kh";

            g.RowDefinitions.Add(new RowDefinition());
            tn++;
            g.RowDefinitions.Add(new RowDefinition());
            tn++;
            TextBlock t1 = new TextBlock();
            t1.FontSize = TitleFontSize;
            t1.FontFamily = Fonts.TextFamily08;
            t1.FontWeight = FontWeights.Bold;
            t1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Both title rows exist before the title is placed, so row tn - 1 (row 0) with a span
            // of 2 covers rows 0 and 1 across all 15 columns.
            Grid.SetRow(t1, tn - 1);
            Grid.SetRowSpan(t1, 2);
            Grid.SetColumn(t1, 0);
            Grid.SetColumnSpan(t1, 15);
            t1.HorizontalAlignment = HorizontalAlignment.Center;
            t1.VerticalAlignment = VerticalAlignment.Center;
            t1.Text = h1;
            g.Children.Add(t1);

            // cddt receives the twelve reference values for the fixed Delhi set, and csdt is
            // overwritten by each city's values inside the loop.
            double[] cddt = new double[12];
            double[] csdt = new double[12];
            DallaRa.Panchang cal = new DallaRa.Panchang();
            DallaRa.DtType dvt = new DallaRa.DtType();
            DallaRa.SetClass scc, sc;

            if (Astronomy == null)
                Astronomy = new DallaRa.Astronomy();

            // Every calculation uses 1 July of StartYear at 12:00:00 with zone 82:30E and TCor 0.
            // Only latitude, longitude and city change between runs, so the differences reflect
            // place alone.
            DallaRa.DtType startDate = new DallaRa.DtType();
            startDate.Day = 1;
            startDate.Month = 7;
            startDate.Year = StartYear;

            scc = new DallaRa.SetClass();
            scc.DOB.StrToDtType(startDate.DateToStr());
            scc.TOB.StrToTmType("12:00:00");
            scc.Latitude.StrToLatLongType("28:39N");
            scc.Longitude.StrToLatLongType("77:13E");
            scc.Zone.StrToLatLongType("82:30E");
            scc.City = "Delhi";
            scc.Country = "India";
            scc.TCor = 0;

            // The set is made active before SetAstroData and CallAscEnding1ReportForCity run. The
            // same order is repeated for each city, so each calculation works on the set just
            // assigned.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = scc;

            Astronomy.SetAstroData();

            dvt.StrToDtType(scc.DOB.DateToStr());
            cal.CallAscEnding1ReportForCity(dvt, out cddt);

            // The header row has a fixed height of 18 * ScaleY; the title and city rows keep the
            // default star height and share the remaining space.
            g.RowDefinitions.Add(new RowDefinition());
            tn++;
            g.RowDefinitions[tn].Height = new GridLength(18 * ScaleY);

            for (int v1 = 0; v1 < Latitudes.Length; v1++)
            {
                TextBlock t = new TextBlock();
                t.FontSize = SmallFontSize2;
                t.FontFamily = Fonts.TextFamily11;
                t.FontWeight = FontWeights.Bold;
                t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(t, tn);
                Grid.SetColumn(t, v1);
                t.HorizontalAlignment = HorizontalAlignment.Center;
                t.VerticalAlignment = VerticalAlignment.Center;
                t.Text = Latitudes[v1];
                g.Children.Add(t);
            }

            // Each row of CityLatLongForFS_Hindi, ordered by SNo, becomes one table row. Its
            // Latitude and Longitude text is parsed by StrToLatLongType. An empty table leaves
            // only the title and header, with tn at 2.
            DataTable dt1 = DallaRa.DBModule.GetDataTable("Select * from CityLatLongForFS_Hindi order by SNo", "LeoMaster", true);
            int z = 0;
            int x = 0;
            int result = 0;
            for (int i1 = 0; i1 < dt1.Rows.Count; i1++)
            {
                sc = new DallaRa.SetClass();
                sc.DOB.StrToDtType(startDate.DateToStr());
                sc.TOB.StrToTmType("12:00:00");
                sc.Latitude.StrToLatLongType(dt1.Rows[i1]["Latitude"].ToString());
                sc.Longitude.StrToLatLongType(dt1.Rows[i1]["Longitude"].ToString());
                sc.Zone.StrToLatLongType("82:30E");
                sc.City = dt1.Rows[i1]["City"].ToString();
                sc.Country = "India";
                sc.TCor = 0;

                // ActiveSet now points to this city's set. The name and coordinates shown below
                // are read back from it, so the latitude and longitude appear as formatted by
                // LatLongToStr1, not as raw database text.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = sc;

                Astronomy.SetAstroData();

                dvt.StrToDtType(sc.DOB.DateToStr());
                cal.CallAscEnding1ReportForCity(dvt, out csdt);

                // One grid row is added per city before its cells are placed, so tn is the row
                // index for this city's name, coordinates and twelve differences.
                g.RowDefinitions.Add(new RowDefinition());
                tn++;

                TextBlock txtCity1 = new TextBlock();
                TextBlock txtLat = new TextBlock();
                TextBlock txtLong = new TextBlock();
                txtCity1.FontSize = SmallFontSize2;
                txtLat.FontSize = CellFontSize;
                txtLong.FontSize = CellFontSize;
                txtCity1.FontFamily = Fonts.TextFamily11;
                txtLat.FontFamily = Fonts.TextFamily25;
                txtLong.FontFamily = Fonts.TextFamily25;
                txtCity1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtLat.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtLong.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txtCity1, tn);
                Grid.SetColumn(txtCity1, 0);
                Grid.SetRow(txtLat, tn);
                Grid.SetColumn(txtLat, 1);
                Grid.SetRow(txtLong, tn);
                Grid.SetColumn(txtLong, 2);
                txtCity1.Margin = new Thickness(3, 0, 0, 0);
                txtCity1.HorizontalAlignment = HorizontalAlignment.Left;
                txtLat.HorizontalAlignment = HorizontalAlignment.Center;
                txtLong.HorizontalAlignment = HorizontalAlignment.Center;
                txtCity1.VerticalAlignment = VerticalAlignment.Center;
                txtLat.VerticalAlignment = VerticalAlignment.Center;
                txtLong.VerticalAlignment = VerticalAlignment.Center;
                txtCity1.Text = DallaRa.GlobalFunction.ActiveSet.City;
                txtLat.Text = DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStr1();
                txtLong.Text = DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStr1();
                g.Children.Add(txtCity1);
                g.Children.Add(txtLat);
                g.Children.Add(txtLong);

                // Sign i2 compares the city's value with the Delhi value after both pass through
                // ToTotalMinutes. The difference goes in column i2 + 3, right-aligned.
                for (int i2 = 0; i2 < 12; i2++)
                {
                    calc.ToTotalMinutes(cddt[i2], out z);
                    calc.ToTotalMinutes(csdt[i2], out x);

                    result = x - z;

                    // Differences beyond ±720 are shifted by 1440 to bring them back into the
                    // range -720 to 720. For example, with z = 1430 and x = 5, the result is
                    // -1425, which becomes 15. With z = 10 and x = 1435, the result is 1425, which
                    // becomes -15.
                    if (result < -720)
                        result = result + (2 * 720);
                    else if (result > 720)
                        result = result - (2 * 720);

                    TextBlock txt1 = new TextBlock();
                    txt1.FontSize = CellFontSize;
                    txt1.FontFamily = Fonts.TextFamily25;
                    txt1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(txt1, tn);
                    Grid.SetColumn(txt1, i2 + 3);
                    txt1.Margin = new Thickness(0, 0, 3, 0);
                    txt1.HorizontalAlignment = HorizontalAlignment.Right;
                    txt1.VerticalAlignment = VerticalAlignment.Center;
                    // The value is shown as a plain signed integer, with no sign padding or unit.
                    txt1.Text = Convert.ToString(result);
                    g.Children.Add(txt1);
                }
            }

            Border br;
            
            // Both rules have a bottom thickness but are top-aligned with no set height, so each
            // draws a line at the top of its row. Together, the lines at rows 2 and 3 frame the
            // header row.
            br = new Border();
            br.BorderThickness = new Thickness(0, 0, 0, 1);
            br.CornerRadius = new CornerRadius(BorderRadius);
            br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            br.HorizontalAlignment = HorizontalAlignment.Stretch;
            br.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(br, 2);
            Grid.SetColumn(br, 0);
            Grid.SetColumnSpan(br, Latitudes.Length);
            g.Children.Add(br);

            br = new Border();
            br.BorderThickness = new Thickness(0, 0, 0, 1);
            br.CornerRadius = new CornerRadius(BorderRadius);
            br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            br.HorizontalAlignment = HorizontalAlignment.Stretch;
            br.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(br, 3);
            Grid.SetColumn(br, 0);
            Grid.SetColumnSpan(br, Latitudes.Length);
            g.Children.Add(br);

            // City rows start at row 3, so a thin line at the bottom of row hr * 5 + 2 follows
            // every fifth city (rows 7, 12, 17 and so on). For tn = 22 (20 cities), tn / 5 is 4,
            // and lines fall under rows 7, 12 and 17. The last row is left to the outline or
            // frame.
            for (int hr = 1; hr < (tn) / 5; hr++)
            {
                br = new Border();
                br.BorderThickness = new Thickness(0, 0, 0, 0.5);
                br.CornerRadius = new CornerRadius(BorderRadius);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
                br.HorizontalAlignment = HorizontalAlignment.Stretch;
                br.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(br, (hr * 5) + 2);
                Grid.SetColumn(br, 0);
                Grid.SetColumnSpan(br, Latitudes.Length);
                g.Children.Add(br);
            }

            // Each column gets a 0.5-wide line on its right edge, from the header row down through
            // the city rows. This separates all 15 columns, including the last.
            for (int vr = 0; vr < Latitudes.Length; vr++)
            {
                br = new Border();
                br.BorderThickness = new Thickness(0.5, 0, 0, 0);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br.HorizontalAlignment = HorizontalAlignment.Right;
                br.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(br, 2);
                Grid.SetColumn(br, vr);
                Grid.SetRowSpan(br, tn);
                g.Children.Add(br);
            }

            // Without BordersEnabled the outline is drawn from separate left, right and bottom borders. With
            // BordersEnabled the frame border supplies the outline instead.
            if (BordersEnabled == false)
            {
                br = new Border();
                br.BorderThickness = new Thickness(1, 0, 0, 0);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br.HorizontalAlignment = HorizontalAlignment.Right;
                br.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(br, 2);
                Grid.SetColumn(br, (Latitudes.Length - 1));
                Grid.SetRowSpan(br, tn + 1);
                g.Children.Add(br);

                br = new Border();
                br.BorderThickness = new Thickness(1, 0, 0, 0);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br.HorizontalAlignment = HorizontalAlignment.Left;
                br.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(br, 2);
                Grid.SetColumn(br, 0);
                Grid.SetRowSpan(br, tn + 1);
                g.Children.Add(br);

                br = new Border();
                br.BorderThickness = new Thickness(0, 0, 0, 1);
                br.CornerRadius = new CornerRadius(BorderRadius);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br.HorizontalAlignment = HorizontalAlignment.Stretch;
                br.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(br, tn);
                Grid.SetColumn(br, 0);
                Grid.SetColumnSpan(br, Latitudes.Length);
                g.Children.Add(br);
            }

            // The frame is always created and wraps the grid. Only with BordersEnabled does it get
            // a 1-wide outline and rounded corners; otherwise it adds nothing visible.
            Border frame = new Border();
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }

            // AddRangeRowRules is given the grid, start row 2, row + 1 (14) and the last row index
            // tn.
            row = 13;
            AddRangeRowRules(ref g, 2, row + 1, tn);
            int firstRuleRow = 1;
            // ruleColumns keeps its default 0 at index 0, so the vertical rules requested start at
            // row 1 for columns 0, 2 and 4, down to row tn.
            int[] ruleColumns = new int[3];
            ruleColumns[1] = 2;
            ruleColumns[2] = 4;
            AddVerticalRulesAt(ref g, firstRuleRow, ruleColumns, tn);

            // Nesting order is table grid, frame, Viewbox, outer grid, then Page. Adding outer to
            // Page is the last step, so the page appears only after all rows and rules exist.
            frame.Child = g;
            v.Child = frame;
            outer.Children.Add(v);
            Page.Children.Add(outer);
        }
        #endregion
    }
}
