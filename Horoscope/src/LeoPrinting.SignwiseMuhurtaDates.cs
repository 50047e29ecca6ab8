/*
 * Builds a printable page that lists, for each of twelve signs, the dates from the muhurta date
 * table that pass a distance test against the Rasi[1] and Rasi[2] values of each date's record.
 * The date table is read once. Then, for every sign and every date, muhurtaProcess gives the time
 * table and a record index into Alf, and the date's day is appended to one or both column strings.
 * Font sizes are scaled from the page scale, and the grid is wrapped in a uniform Viewbox inside a
 * margined outer grid that is added to Page. GlobalFunction.ActiveSet holds activeSet only while
 * the page is built.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Arrange Homa
        /// </summary>
        private void BuildHoroscopeGrid(double HMargin, double WMargin, double Pwt, double tHeight, double pWidth, double pHeight)
        {
            // The four margins map to the outer grid's Thickness as left, top, right and bottom;
            // only the left and top values pass through scaling, while wid and htp are used as
            // given.
            double lef = HMargin;
            double wid = WMargin;
            double lwf = Pwt;
            double htp = tHeight;
            // Returning here comes before InitializePage, so a disabled control leaves Page
            // untouched.
            if (IsDisabled)
                return;
            InitializePage();
            LayoutCells(pWidth, pHeight);
            BaseOffset = 1;
            double wm = ScaleHorizontal(lef);
            double sm = ConvertVertical(lwf);
            double scaleFactor = ScaleX;
            // The font scale follows fg but never goes above ScaleY. Column widths still use the
            // uncapped fg.
            if (ScaleX > ScaleY)
                scaleFactor = ScaleY;
            // Scaled sizes are truncated to int; for example, base plus padding of 10 with a
            // factor of 1.25 gives 12, not 12.5.
            SmallFontSize2 = (int)((BaseSize + Padding) * scaleFactor);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scaleFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * scaleFactor);

            Grid grid = new Grid();
            grid.Width = pWidth * ScaleX;
            grid.Height = pHeight * HeightScale;
            // Three fixed columns hold the sign label (60) and the two date lists (290 each), all
            // multiplied by ScaleX.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(290 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(290 * ScaleX) });


            // crowcv starts at -1 and is incremented each time a row definition is added, so it
            // always indexes the newest row.
            int crowcv = -1;
            TextBlock txt;

            grid.RowDefinitions.Add(new RowDefinition());
            crowcv++;
            StackPanel st = new StackPanel();
            st.Orientation = Orientation.Vertical;
            st.HorizontalAlignment = HorizontalAlignment.Center;

            // The outer one-cell grid carries the scaled margins and page size, so the Viewbox and
            // its grid land inside the page margins.
            Grid grd = new Grid();
            grd.RowDefinitions.Add(new RowDefinition());
            grd.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();
            grd.Margin = new Thickness(wm, sm, wid, htp);
            grd.Width = pWidth * ScaleX;
            grd.Height = pHeight * HeightScale;
            grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Uniform stretch keeps the grid's aspect ratio when the Viewbox fits it to the outer
            // grid.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // ActiveSet stays set for the global calls below and is cleared again after the page
            // is added.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = activeSet;

            dateMode = 1;
            // Each row of dateTable is one candidate date, and column 0 holds the date string that
            // StrToDtType parses later.
            dateTable = muhurtaProcess.CallFillDates(dateMode);
            DataTable shubhaDtbl = new DataTable();

            GlobalFunction.GetSubCategoryFromMuhurtha((byte)ChartType, ref shubhaDtbl, (byte)CategoryIndex);
            // drw[0] is read directly, so at least one sub-category row must match subIndex.
            DataRow[] drw = shubhaDtbl.Select("SubIndex=" + subIndex);
            string major = "";
            major = drw[0]["SubCategory"].ToString();


            // The sub-category title fills the first row and spans all three columns.
            txt = new TextBlock();
            txt.FontSize = TitleFontSize2;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txt.FontFamily = Fonts.TextFamily11;
            txt.FontWeight = FontWeights.Bold;
            Grid.SetRow(txt, crowcv);
            Grid.SetColumn(txt, 0);
            Grid.SetColumnSpan(txt, 3);
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.Text = major;
            grid.Children.Add(txt);
            grid.RowDefinitions.Add(new RowDefinition());
            crowcv++;
            // The header labels are segment 7 of one resource template and segments 0 and 1 of
            // another, placed one per column.
            string[] tit1 = new string[3];
            tit1[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7];
            tit1[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroSexNm"), ref LanguageResources)[0];
            tit1[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroSexNm"), ref LanguageResources)[1];
            Latitudes = tit1;
            for (byte te = 0; te < Latitudes.Length; te++)
            {
                txt = new TextBlock();

                txt.FontSize = SmallFontSize2;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txt.FontFamily = Fonts.TextFamily11;
                txt.FontWeight = FontWeights.Bold;
                Grid.SetRow(txt, crowcv);
                Grid.SetColumn(txt, te);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.Text = Latitudes[te];
                grid.Children.Add(txt);
            }
            grid.RowDefinitions.Add(new RowDefinition());
            crowcv++;

            major = "";
            string dummy = "";
            string dummy2 = "";
            DtType cdt = new DtType();
            int m = 0, os = 0;
            bool firfg = false;
            bool sectfg = false;
            // Each sign gets one row with its label from tit[t]; m and os hold the last month
            // written in columns one and two and are reset per sign, so each column's first date
            // always carries a month name.
            for (int t = 0; t < 12; t++)
            {
                m = 0; os = 0;
                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily11;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(txt, crowcv);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Text = tit[t];
                grid.Children.Add(txt);
                for (int rws = 0; rws < dateTable.Rows.Count; rws++)
                {
                    // The flags are cleared for every date, so a date adds at most one entry to
                    // each column.
                    firfg = false;
                    sectfg = false;
                    bestTimeIndex = 0;
                    SelectedDateIndex = rws;
                    // The date index and bestTimeIndex 0 select the record whose MuArr.Rasi values
                    // the tests below read; CallFillTime runs first with the same date index.
                    timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
                    recordResult = muhurtaProcess.SetRecForMuArr((byte)7, SelectedDateIndex, bestTimeIndex);

                    // A date goes into the first column only when the sign's distance from both
                    // Rasi[1] and Rasi[2] avoids the listed values. The second column checks
                    // Rasi[2] alone, so it can hold dates the first column skips. The distance is
                    // counted forward around the circle from sign t to the Sun's or Moon's sign,
                    // 0 to 11 (3, 7 and 11 are the 4th, 8th and 12th), so t=1 against 10 gives 9,
                    // t=3 against 0 gives 9 and t=0 against 3 gives 3.
                    if (((muhurtaProcess.Alf[recordResult].MuArr.Rasi[2] - t + 12) % 12) != 3 && ((muhurtaProcess.Alf[recordResult].MuArr.Rasi[2] - t + 12) % 12) != 7 && ((muhurtaProcess.Alf[recordResult].MuArr.Rasi[1] - t + 12) % 12) != 11 && ((muhurtaProcess.Alf[recordResult].MuArr.Rasi[1] - t + 12) % 12) != 3 && ((muhurtaProcess.Alf[recordResult].MuArr.Rasi[1] - t + 12) % 12) != 7)
                    {
                        if (firfg != true)
                        {
                            major = dateTable.Rows[rws][0].ToString();
                            cdt.StrToDtType(major);
                            // A month name (bnm[month-1] plus Separator) is written only when the
                            // month changes; dates 3 and 9 of month 4 then 2 of month 5 give
                            // bnm[3], Separator, "3"+mdv+" ", "9"+mdv+" ", bnm[4], Separator,
                            // "2"+mdv+" ".
                            if (cdt.Month != m)
                            {
                                m = cdt.Month;
                                dummy += bnm[m - 1] + Separator;
                            }
                            dummy = dummy + cdt.Day + mdv + " ";
                            firfg = true;
                        }
                    }
                    // This test is the Rasi[2] half of the first test, so every date in column one
                    // also appears in column two.
                    if (((muhurtaProcess.Alf[recordResult].MuArr.Rasi[2] - t + 12) % 12) != 3 && ((muhurtaProcess.Alf[recordResult].MuArr.Rasi[2] - t + 12) % 12) != 7)
                    {
                        if (sectfg != true)
                        {
                            major = dateTable.Rows[rws][0].ToString();
                            cdt.StrToDtType(major);
                            if (cdt.Month != os)
                            {
                                os = cdt.Month;
                                dummy2 += bnm[os - 1] + Separator;
                            }
                            dummy2 = dummy2 + cdt.Day + mdv + " ";
                            sectfg = true;
                        }
                    }
                }
                // The last two characters are dropped, which takes the trailing space and the
                // character before it; strings of two characters or fewer, including empty ones,
                // are kept as they are.
                if (dummy.Length > 2)
                    dummy = dummy.Substring(0, dummy.Length - 2);
                if (dummy2.Length > 2)
                {
                    dummy2 = dummy2.Substring(0, dummy2.Length - 2);
                }
                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.TextWrapping = TextWrapping.Wrap;
                txt.FontFamily = Fonts.TextFamily11;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txt, crowcv);
                Grid.SetColumn(txt, 1);
                // The right margin of 5 keeps the wrapped column-one text off column two.
                txt.Margin = new Thickness(0, 0, 5, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Text = dummy;
                grid.Children.Add(txt);
                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.TextWrapping = TextWrapping.Wrap;
                txt.FontFamily = Fonts.TextFamily11;
                txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txt, crowcv);
                Grid.SetColumn(txt, 2);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Text = dummy2;
                grid.Children.Add(txt);
                // Both strings are cleared so the next sign starts with empty lists.
                dummy = "";
                dummy2 = "";

                // The current sign's row already exists, so a new row is added only when another
                // sign follows; this leaves no empty row after the twelfth sign.
                if (t < 11)
                {
                    grid.RowDefinitions.Add(new RowDefinition());
                    crowcv++;
                }

            }
            // The finished grid goes into the Viewbox, the Viewbox into the outer grid, and that
            // grid onto Page.
            viewbox.Child = grid;
            grd.Children.Add(viewbox);
            Page.Children.Add(grd);
            GlobalFunction.ActiveSet = null;
            // The print button becomes visible only after the page content has been added.
            btnPnt.Visibility = Visibility.Visible;

        }
    }
}
