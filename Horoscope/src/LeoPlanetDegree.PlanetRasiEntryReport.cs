/*
 * Builds a three-column WPF grid that lists, for each entry, a sign name, a day-and-month date and
 * a time, and fills a tab-separated plain-text copy of the same table as it goes. BuildLayout8
 * clears ChartGrid and writes a header row from resource labels. It then walks RowCount entries of
 * DateStrings, DegreeRows and mPlanetStringValue by a shared index i, and adds a year label row
 * whenever the year of the converted date changes. Rows flagged 0 in mPlanetStringValue show the
 * previous sign plus a bracketed retrograde label. With no entries, a single placeholder row under
 * the birth year is written instead.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Table of sign entries with date and time, grouped by year
    /// </summary>
    public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Indexed by the integer value of a DegreeRows entry, or by that value stepped back one
        /// sign for retrograde rows, so it needs an entry for each index from 0 to 11.
        /// </summary>
        private string[] mstarSignName; //Hindu zodiacs
        /// <summary>
        /// Indexed by Month - 1, so it must hold twelve names with January at index 0.
        /// </summary>
        private string[] MonthNames2; //Month Names
        /// <summary>
        /// Keyed by row index. A missing key gives null, which Convert.ToInt32 turns into 0, so
        /// that row is also drawn as retrograde.
        /// </summary>
        Hashtable mPlanetStringValue; //Direction flag per row; 0 marks retrograde
        /// <summary>
        /// Sets how many entries the loop reads from DateStrings, DegreeRows and
        /// mPlanetStringValue. Zero switches to the single placeholder row.
        /// </summary>
        int RowCount; //Number of lines 
        /// <summary>
        /// Rebuilt from scratch on each layout pass. Cells are separated by tabs and rows by CRLF,
        /// with blank lines around each year heading.
        /// </summary>
        public System.Text.StringBuilder ExportText = new System.Text.StringBuilder(); //Plain text copy of the table
        /// <summary>
        /// Recomputed on every build from SignIndex and used for the brackets, day numbers and time
        /// cells.
        /// </summary>
        private int smallTextSize;
        /// <summary>
        /// Rebuilds ChartGrid and ExportText together, so the on-screen grid and the text copy
        /// always describe the same rows. Font, margin, separator and resource members are read
        /// from the rest of the control.
        /// </summary>
        private void BuildLayout8()
        {
            System.Windows.Controls.TextBlock tb;
            // rTmp starts at -1 because every row is added first and then rTmp is incremented, so
            // rTmp always holds the index of the newest row. The header lands on row 0.
            int rTmp = -1; string tStr = "";
            // The loop body runs exactly once, because the final statement is an unconditional
            // break.
            while (true)
            {
                ExportText = new System.Text.StringBuilder();
                // Clearing children, rows and columns first means repeated calls do not stack old
                // cells under the new ones.
                ChartGrid.Children.Clear(); ChartGrid.RowDefinitions.Clear(); ChartGrid.ColumnDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // rCnt is 2, so rCnt + 1 passed to the separator helpers is 3, the same as the
                // number of columns added above.
                int rCnt = 2;
                // Only elements 1 to 3 of the expanded template are used, as the three column
                // headers. Element 0 is never shown here.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRasi"), ref resources);
                // Only rx[0] is used, as the retrograde label placed in brackets after a sign
                // name.
                string[] rx = GlobalState.ExpandTemplateSegments(resources.GetString("RetroDirNm"), ref resources);
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rTmp++;
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, rTmp); Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[1];
                ChartGrid.Children.Add(tb); ExportText.Append(HeaderLabels[1] + "\t");
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, rTmp); Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[2];
                ChartGrid.Children.Add(tb); ExportText.Append(HeaderLabels[2] + "\t");
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, rTmp); Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = HorizontalAlignment.Center; tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[3];
                ChartGrid.Children.Add(tb); ExportText.Append(HeaderLabels[3] + "\t");
                DtType tDt = new DallaRa.DtType();
                DtType pDt = new DallaRa.DtType();
                TmType TmObj = new DallaRa.TmType();
                // SignIndex 0 and 11 keep the full secondary text size. Every other value shrinks
                // it by 3, so a TextSize23 of 20 would give a smallTextSize of 17.
                if ((SignIndex == 0) || (SignIndex == 11)) smallTextSize = (int)(fontSettings.TextSize23);
                else smallTextSize = (int)(fontSettings.TextSize23 - 3);
                Run R1;
                // Draws the separators for the header row alone. The data rows get theirs row by
                // row and per year group inside the loop.
                AddHorizontalSeparators(ref ChartGrid, new int[1], rCnt + 1, 1); AddVerticalSeparators(ref ChartGrid, 0, 1, rCnt);
                // Starts at 2 because the first year heading sits on row 1 and its first data row
                // on row 2. On that first heading rTmp is 1, which is not greater than 2, so no
                // group is closed before any has been opened.
                int ContSRow = 2; //First row of the current year group
                // These bracket strings are used only for the retrograde label in the text copy of
                // the placeholder row. The loop writes plain parentheses instead.
                string p1 = "(", p2 = ")"; if ((SignIndex != 0) && (SignIndex != 11)) { p1 = "¼"; p2 = "½"; }
                // With no entries, the table still shows the birth year and one sign taken from
                // the first elements of DegreeRows and mPlanetStringValue, with placeholder text
                // in the date and time columns.
                if (RowCount == 0)
                {
                    {
                        ChartGrid.RowDefinitions.Add(new RowDefinition());
                        rTmp++;
                        tStr = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + BirthDate.Year;
                        tb = new System.Windows.Controls.TextBlock();
                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        Grid.SetRow(tb, rTmp); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, 3); tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        tb.HorizontalAlignment = HorizontalAlignment.Left;
                        // The label is split into runs so the brackets and year digits use the
                        // secondary font and size, while the word from the resource keeps the main
                        // font.
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily25; R1.Text = "(";
                        R1.FontSize = smallTextSize; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        tb.Inlines.Add(R1);
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily23; R1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
                        R1.FontSize = fontSettings.TextSize23; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        tb.Inlines.Add(R1);
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily25; R1.Text = " " + BirthDate.Year + ")";
                        R1.FontSize = smallTextSize; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        tb.Inlines.Add(R1);
                        // The text copy receives the plain year string, without the brackets drawn
                        // on screen.
                        ChartGrid.Children.Add(tb); ExportText.Append("\r\n" + tStr + "\r\n\r\n");
                    }
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    rTmp++;
                    tStr = mstarSignName[System.Convert.ToInt32(DegreeRows[0])];
                    tb = new System.Windows.Controls.TextBlock();
                    tb.FontSize = fontSettings.TextSize23; tb.FontFamily = fontSettings.TextFamily23;
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tb, rTmp); Grid.SetColumn(tb, 0); tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    // Setting Text first and then adding Inlines appends the retrograde runs after
                    // the sign name inside the same TextBlock.
                    tb.Text = tStr;
                    ChartGrid.Children.Add(tb); ExportText.Append(tStr);
                    if (System.Convert.ToInt32(mPlanetStringValue[0]) == 0) //Check wether retrograding
                    {
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily25; R1.Text = "(";
                        R1.FontSize = smallTextSize; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tb.Inlines.Add(R1);
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily23; R1.Text = rx[0];
                        R1.FontSize = fontSettings.TextSize23; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tb.Inlines.Add(R1);
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily25; R1.Text = ")";
                        R1.FontSize = smallTextSize; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tb.Inlines.Add(R1);
                        ExportText.Append(p1 + rx[0] + p2 + "\t");
                    }
                    // A doubled LabelSeparator fills both the date and time cells, because this
                    // row has no date to convert.
                    tStr = LabelSeparator + LabelSeparator;
                    tb = new System.Windows.Controls.TextBlock();
                    tb.FontSize = fontSettings.TextSize23; tb.FontFamily = fontSettings.TextFamily23;
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tb, rTmp); Grid.SetColumn(tb, 1); tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.Text = tStr;
                    ChartGrid.Children.Add(tb); ExportText.Append(tStr + "\t");
                    tb = new System.Windows.Controls.TextBlock();
                    tb.FontSize = fontSettings.TextSize23; tb.FontFamily = fontSettings.TextFamily23;
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tb, rTmp); Grid.SetColumn(tb, 2); tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.Text = tStr;
                    ChartGrid.Children.Add(tb); ExportText.Append(tStr + "\t");
                }
                for (int i = 0; i < RowCount; i++)
                {
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    rTmp++;
                    ExportText.Append("\r\n");
                    // The same numeric value in DateStrings[i] supplies both the date here and the
                    // time further down.
                    tDt.NumToDateType(System.Convert.ToDouble(DateStrings[i]));
                    // Draws the horizontal rule for the current row before any year heading is
                    // inserted. A new year adds a second rule for its extra row.
                    AddHorizontalSeparatorsFrom(ref ChartGrid, rTmp, rCnt + 1, rTmp + 1);
                    // A year change closes the previous group and starts a new one. The year
                    // heading takes the current row, and the data moves to a freshly added row
                    // below it.
                    if (pDt.Year != tDt.Year)
                    {
                        // Draws the vertical separators for the year group that just ended, from
                        // its first data row up to the new heading row. For example, with data on
                        // rows 2 and 3 and the new heading on row 4, the span is 2 to 4.
                        if (rTmp > ContSRow) { AddVerticalSeparators(ref ChartGrid, ContSRow, rTmp, rCnt); }
                        tStr = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + tDt.Year;
                        tb = new System.Windows.Controls.TextBlock();
                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        Grid.SetRow(tb, rTmp); Grid.SetColumn(tb, 0); Grid.SetColumnSpan(tb, 3); tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        tb.HorizontalAlignment = HorizontalAlignment.Left;
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily25; R1.Text = "(";
                        R1.FontSize = smallTextSize; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        tb.Inlines.Add(R1);
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily23; R1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
                        R1.FontSize = fontSettings.TextSize23; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        tb.Inlines.Add(R1);
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily25; R1.Text = " " + tDt.Year + ")";
                        R1.FontSize = smallTextSize; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        tb.Inlines.Add(R1);
                        ChartGrid.Children.Add(tb);
                        ChartGrid.RowDefinitions.Add(new RowDefinition());
                        rTmp++;
                        AddHorizontalSeparatorsFrom(ref ChartGrid, rTmp, rCnt + 1, rTmp + 1);
                        // ContSRow now points at the data row of the new year, so the next group
                        // close or the final call starts there.
                        ContSRow = rTmp; ExportText.Append("\r\n" + tStr + "\r\n\r\n");
                    }
                    pDt = tDt;
                    // For a retrograde row the shown sign is one before DegreeRows[i], wrapped by
                    // 12. With a floor-style remainder, 0 gives -1 and wraps to 11, while 5 gives
                    // 4.
                    if (System.Convert.ToInt32(mPlanetStringValue[i]) == 0)
                    {
                        tStr = mstarSignName[System.Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(System.Convert.ToInt32(DegreeRows[i]) - 1, 12f))];
                    }
                    else
                    {
                        tStr = mstarSignName[System.Convert.ToInt32(DegreeRows[i])];
                    }
                    tb = new System.Windows.Controls.TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tb, rTmp); Grid.SetColumn(tb, 0); tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    R1 = new Run();
                    R1.FontFamily = fontSettings.TextFamily23; R1.Text = tStr;
                    R1.FontSize = fontSettings.TextSize23; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.Inlines.Add(R1);
                    if (System.Convert.ToInt32(mPlanetStringValue[i]) == 0)
                    {
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily25; R1.Text = "(";
                        R1.FontSize = smallTextSize; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tb.Inlines.Add(R1);
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily23; R1.Text = rx[0];
                        R1.FontSize = fontSettings.TextSize23; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tb.Inlines.Add(R1);
                        R1 = new Run(); R1.FontFamily = fontSettings.TextFamily25; R1.Text = ")";
                        R1.FontSize = smallTextSize; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tb.Inlines.Add(R1);
                    }
                    ChartGrid.Children.Add(tb);
                    // The text copy repeats the same sign choice but writes the retrograde label
                    // in plain parentheses, without the separate runs and sizes used on screen.
                    if (System.Convert.ToInt32(mPlanetStringValue[i]) == 0)
                    {
                        tStr = mstarSignName[System.Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(System.Convert.ToInt32(DegreeRows[i]) - 1, 12f))] + "(" + rx[0] + ")";
                    }
                    else
                    {
                        tStr = mstarSignName[System.Convert.ToInt32(DegreeRows[i])];
                    }
                    ExportText.Append(tStr + "\t");
                    // Day is zero-padded to two digits, so 7 becomes "07", and Month is 1-based,
                    // hence the -1 into MonthNames2.
                    tStr = String.Format("{0:D2}", tDt.Day) + " " + MonthNames2[tDt.Month - 1];
                    tb = new System.Windows.Controls.TextBlock();
                    Grid.SetRow(tb, rTmp); Grid.SetColumn(tb, 1); tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    R1 = new Run(); R1.FontFamily = fontSettings.TextFamily25; R1.Text = String.Format("{0:D2}", tDt.Day) + " ";
                    R1.FontSize = smallTextSize; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.Inlines.Add(R1);
                    R1 = new Run(); R1.FontFamily = fontSettings.TextFamily23; R1.Text = MonthNames2[tDt.Month - 1];
                    R1.FontSize = fontSettings.TextSize23; R1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.Inlines.Add(R1);
                    ChartGrid.Children.Add(tb);
                    ExportText.Append(tStr + "\t");
                    TmObj.NumToTimeType(System.Convert.ToDouble(DateStrings[i]));
                    // The global calculation mode chooses between the short and the full time
                    // format, and the same choice applies to every row.
                    if (!DallaRa.GlobalFunction.OptCalculationMode)
                    {
                        tStr = TmObj.TimeToStr();
                    }
                    else
                    {
                        tStr = TmObj.TimeToStrFull();
                    }
                    tb = new System.Windows.Controls.TextBlock();
                    tb.FontSize = smallTextSize; tb.FontFamily = fontSettings.TextFamily25;
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tb, rTmp); Grid.SetColumn(tb, 2); tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.Text = tStr;
                    ChartGrid.Children.Add(tb);
                    // Only the text copy swaps ":" for TimeSeparator. The grid cell keeps the
                    // formatter's colons.
                    ExportText.Append(tStr.Replace(":", TimeSeparator) + "\t");
                }
                // Closes the last year group, or the placeholder block, from ContSRow through the
                // final row. No later year change exists to trigger this inside the loop.
                AddVerticalSeparators(ref ChartGrid, ContSRow, rTmp + 1, rCnt);
                break;
            }
        }
    }
}
