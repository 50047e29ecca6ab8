/*
 * Fills ChartGrid with a four-column table of start and end entries taken from the Dates,
 * StartDegrees and EndDegrees collections, and builds a tab-separated copy of the same report in
 * ExportText. BuildTable first resets both outputs and then writes two header rows. It then walks
 * every index below RowCount, putting a start date and degree in columns 0 and 1 and an end date
 * and degree in columns 2 and 3. When an entry's year differs from the last date written, it
 * closes the previous year block with vertical separators and inserts a full-width year heading.
 * The export differs from the grid by also carrying a sign name for each start and end, so each
 * export line has six fields where the grid row has four cells.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls.Primitives;
using System.Windows.Xps.Packaging;
using System.Windows.Media;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Rebuilds the whole table on each call and returns nothing; its results are the children
        /// and row definitions of ChartGrid and the text left in ExportText.
        /// </summary>
        void BuildTable()
        {
            // A new builder on every call, so an export after a rebuild never carries text from an
            // earlier table.
            this.ExportText = new StringBuilder();

            // Children, rows and columns are all cleared so the row and column indexes used below
            // start again from zero.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            // Five column definitions are created, but every cell and separator placed below uses
            // only columns 0 to 3.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // Row starts at -1 and is incremented right after each RowDefinition is added, so it
            // always holds the index of the newest row.
            int Row = -1;

            HeaderLabels = new String[2];
            // The first two segments of the expanded PrnPanchRahuRpt template become the two group
            // titles, one over the start columns and one over the end columns.
            HeaderLabels[0] = (GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources))[0];
            HeaderLabels[1] = (GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources))[1];

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            Row++;

            // A one-pixel GridSplitter aligned to the top of the row and spanning columns 0 to 3
            // acts as a horizontal rule above that row.
            GridSplitter GS = new GridSplitter();
            GS.Height = 1;
            GS.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            GS.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            GS.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(GS, Row);
            Grid.SetColumn(GS, 0);
            Grid.SetColumnSpan(GS, 4);

            ChartGrid.Children.Add(GS);

            String Tmps = "";

            // HeaderLabels is a field reassigned three times in this method; after it returns, it
            // holds the three export captions.
            for (byte i = 0; i < HeaderLabels.Length; i++)
            {
                TextBlock Txt = new TextBlock();
                Txt.FontSize = fontSettings.TextSize22;
                Txt.FontFamily = fontSettings.TextFamily22;
                Txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(Txt, Row);
                // The column is i * 2, so title 0 spans columns 0 and 1 and title 1 spans columns
                // 2 and 3.
                Grid.SetColumn(Txt, i * 2);
                Grid.SetColumnSpan(Txt, 2);
                Txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                Txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                Txt.Text = HeaderLabels[i];

                ChartGrid.Children.Add(Txt);
            }

            // The two titles are separated by three tabs so that the second title starts at the
            // fourth field, where the end fields begin on data lines.
            Tmps = HeaderLabels[0] + "\t\t\t" + HeaderLabels[1];
            ExportText.Append(Tmps + "\r\n");

            // Grid captions: a date caption, and a degree caption made from GhatiStrings segments
            // 1 and 2 joined by a space.
            HeaderLabels = new String[2];
            HeaderLabels[0] = (GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources))[12];
            HeaderLabels[1] = (GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources))[1] + " " + (GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources))[2];


            ChartGrid.RowDefinitions.Add(new RowDefinition());
            Row++;

            GS = new GridSplitter();
            GS.Height = 1;
            GS.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            GS.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            GS.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(GS, Row);
            Grid.SetColumn(GS, 0);
            Grid.SetColumnSpan(GS, 4);

            ChartGrid.Children.Add(GS);

            // Tmps is emptied here but filled only later, from the three-caption export set.
            Tmps = "";

            for (byte i = 0; i < 4; i++)
            {
                TextBlock Txt = new TextBlock();
                Txt.FontSize = fontSettings.TextSize22;
                Txt.FontFamily = fontSettings.TextFamily22;
                Txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(Txt, Row);
                Grid.SetColumn(Txt, i);
                Txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                Txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // The index i % 2 alternates the captions, so columns 0 and 2 show the date
                // caption and columns 1 and 3 the degree caption.
                Txt.Text = HeaderLabels[i % 2];

                ChartGrid.Children.Add(Txt);
            }

            // The export header uses three captions instead of two, with lGhatak segment 2 between
            // date and degree, because each export line also carries a sign name.
            HeaderLabels = new String[3];
            HeaderLabels[0] = (GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources))[12];
            HeaderLabels[1] = (GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources))[2];
            HeaderLabels[2] = (GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources))[1] + " " + (GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources))[2];

            // Six passes of i % 3 give date, sign, degree, date, sign, degree, each followed by a
            // tab, matching the six fields written on each data line.
            for (byte i = 0; i < 6; i++)
                Tmps = Tmps + HeaderLabels[i % 3] + "\t";

            ExportText.Append(Tmps + "\r\n");
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            Row++;

            GS = new GridSplitter();
            GS.Height = 1;
            GS.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            GS.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            GS.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(GS, Row);
            Grid.SetColumn(GS, 0);
            Grid.SetColumnSpan(GS, 4);

            ChartGrid.Children.Add(GS);

            // StDt holds the date of the last start or end written; it begins as a new DtType, so
            // the first dated entry is compared against the year of that fresh value.
            DtType StDt = new DtType();
            // NumDayKalas is the font size for numeric runs (day numbers, years, brackets and
            // degrees). It is the full TextSize23 when SignIndex is 0 or 11 and three units
            // smaller otherwise, truncated by the int cast; for example, 18.5 gives 18 or 15.
            if (SignIndex == 0 || SignIndex == 11)
                NumDayKalas = (int)fontSettings.TextSize23;
            else
                NumDayKalas = (int)(fontSettings.TextSize23 - 3);

            // HrFont is used only as an argument to the separator helpers: every horizontal call
            // passes HrFont + 1 and every AddVerticalSeparators call passes HrFont.
            int HrFont = 3;
            // Separators for the caption area are drawn before the data loop starts adding rows.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, HrFont + 1, 3);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, 1, new int[] { 0, 2 }, 1);

            // Header2Row marks the first row of the current year block; it starts at 2, the first
            // data row, and moves to the row below each new year heading.
            int Header2Row = 2;
            String Val;
            // Indexes 0 to RowCount - 1 are visited. An index with no entry in Dates produces
            // nothing, and neither does a dated index with no start and no nonzero end.
            for (int i = 0; i < RowCount; i++)
            {
                TextBlock Txt;
                System.Windows.Documents.Run Rn;

                // Dates is looked up by the loop index and cast to DtType at each use; the start
                // and end collections are looked up with the same index.
                if (Dates.Contains(i))
                {
                    if (StartDegrees.Contains(i))
                    {
                        // A change of year against the last written date opens a new block; for
                        // example, entries from one year followed by one from the next year get a
                        // heading row between them.
                        if (StDt.Year != ((DtType)Dates[i]).Year)
                        {
                            // The vertical separators of the finishing block are drawn from
                            // Header2Row to the current row only when that block has at least one
                            // row below its start.
                            if (Row > Header2Row)
                                AddVerticalSeparators(ref ChartGrid, Header2Row, Row, HrFont);

                            // Val holds the plain heading for the export; the grid shows the same
                            // words wrapped in parentheses and split into runs.
                            Val = (GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources))[0] + " " + ((DtType)Dates[i]).Year + " " + (GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources))[1];

                            Txt = new TextBlock();
                            Grid.SetRow(Txt, Row);
                            Grid.SetColumn(Txt, 0);
                            Grid.SetColumnSpan(Txt, 4);
                            Txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            Txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                            Txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            // Bracket and number runs use TextFamily25 at NumDayKalas, while
                            // template words use TextFamily23 at TextSize23, so one TextBlock
                            // mixes two fonts.
                            Rn = new System.Windows.Documents.Run();
                            Rn.FontFamily = fontSettings.TextFamily25;
                            Rn.Text = "(";
                            Rn.FontSize = NumDayKalas;
                            Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            Txt.Inlines.Add(Rn);

                            Rn = new System.Windows.Documents.Run();
                            Rn.FontFamily = fontSettings.TextFamily23;
                            Rn.Text = (GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources))[0];
                            Rn.FontSize = fontSettings.TextSize23;
                            Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            Txt.Inlines.Add(Rn);

                            Rn = new System.Windows.Documents.Run();
                            Rn.FontFamily = fontSettings.TextFamily25;
                            Rn.Text = " " + ((DtType)Dates[i]).Year + " ";
                            Rn.FontSize = NumDayKalas;
                            Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            Txt.Inlines.Add(Rn);

                            Rn = new System.Windows.Documents.Run();
                            Rn.FontFamily = fontSettings.TextFamily23;
                            Rn.Text = (GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources))[1];
                            Rn.FontSize = fontSettings.TextSize23;
                            Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            Txt.Inlines.Add(Rn);

                            Rn = new System.Windows.Documents.Run();
                            Rn.FontFamily = fontSettings.TextFamily25;
                            Rn.Text = ")";
                            Rn.FontSize = NumDayKalas;
                            Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            Txt.Inlines.Add(Rn);

                            ChartGrid.Children.Add(Txt);

                            // In the export, the heading sits on its own line with a blank line
                            // before and after it.
                            ExportText.Append("\r\n" + Val + "\r\n\r\n");

                            // The heading used the current row, so a fresh row is added for the
                            // entry and Header2Row moves to it.
                            ChartGrid.RowDefinitions.Add(new RowDefinition());
                            Row++;
                            AddHorizontalSeparatorsFrom(ref ChartGrid, Row, HrFont + 1, Row + 1);
                            Header2Row = Row;
                        }

                        // StDt is updated even without a year change, so the next comparison is
                        // always against the most recent date written.
                        StDt = (DtType)Dates[i];

                        // MonthNames2 is indexed with Month - 1, so months are taken as 1 to 12,
                        // and the day is padded to two digits; for example, day 5 of month 3 gives
                        // "05 " followed by the third month name.
                        Val = String.Format("{0:D2}", StDt.Day) + " " + MonthNames2[StDt.Month - 1];
                        Txt = new TextBlock();
                        Grid.SetRow(Txt, Row);
                        Grid.SetColumn(Txt, 0);
                        Txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        Txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        Txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        Rn = new System.Windows.Documents.Run();
                        Rn.FontFamily = fontSettings.TextFamily25;
                        Rn.Text = String.Format("{0:D2}", StDt.Day) + " ";
                        Rn.FontSize = NumDayKalas;
                        Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        Txt.Inlines.Add(Rn);

                        Rn = new System.Windows.Documents.Run();
                        Rn.FontFamily = fontSettings.TextFamily23;
                        Rn.Text = MonthNames2[StDt.Month - 1];
                        Rn.FontSize = fontSettings.TextSize23;
                        Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        Txt.Inlines.Add(Rn);

                        ChartGrid.Children.Add(Txt);

                        ExportText.Append(Val + "\t");

                        // The sign name goes only to the export; the grid has no sign column.
                        Val = SignNames2[Convert.ToInt32(SignIndexes[i])];
                        ExportText.Append(Val + "\t");
                        // FormatDegreeMinuteSecond returns its text through the out parameter,
                        // which reuses Val.
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(StartDegrees[i]), out Val);
                        Txt = new TextBlock();
                        Txt.FontSize = NumDayKalas;
                        Txt.FontFamily = fontSettings.TextFamily25;
                        Txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        Grid.SetRow(Txt, Row);
                        Grid.SetColumn(Txt, 1);
                        Txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        Txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        Txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        Txt.Text = Val;
                        ChartGrid.Children.Add(Txt);
                        // Colons in the formatted degree are replaced by TimeSeparator in the
                        // export only; the grid keeps the colons.
                        ExportText.Append(Val.Replace(":", TimeSeparator) + "\t");
                    }

                    // Val is cleared before the end part so no start text carries into it.
                    Val = "";
                    // An end is written only when EndDegrees has this index and its value is not
                    // exactly zero, so a zero end degree is treated like a missing end and leaves
                    // the row open.
                    if (EndDegrees.Contains(i) && Math.Abs(Convert.ToDouble(EndDegrees[i])) > 0)
                    {
                        // If a start was written for this index, StDt already equals this date, so
                        // this heading appears only for an end with no start at its index and a
                        // different year.
                        if (StDt.Year != ((DtType)Dates[i]).Year)
                        {
                            if (Row > Header2Row)
                                AddVerticalSeparators(ref ChartGrid, Header2Row, Row, HrFont);

                            // Here a row is added before the heading, so the heading goes below
                            // the current row rather than into it.
                            ChartGrid.RowDefinitions.Add(new RowDefinition());
                            Row++;
                            AddHorizontalSeparatorsFrom(ref ChartGrid, Row, HrFont + 1, Row + 1);
                            Val = (GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources))[0] + " " + ((DtType)Dates[i]).Year + " " + (GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources))[1];

                            Txt = new TextBlock();
                            Grid.SetRow(Txt, Row);
                            Grid.SetColumn(Txt, 0);
                            Grid.SetColumnSpan(Txt, 4);
                            Txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            Txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                            Txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            Rn = new System.Windows.Documents.Run();
                            Rn.FontFamily = fontSettings.TextFamily25;
                            Rn.Text = "(";
                            Rn.FontSize = NumDayKalas;
                            Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            Txt.Inlines.Add(Rn);

                            Rn = new System.Windows.Documents.Run();
                            Rn.FontFamily = fontSettings.TextFamily23;
                            Rn.Text = (GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources))[0];
                            Rn.FontSize = fontSettings.TextSize23;
                            Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            Txt.Inlines.Add(Rn);

                            Rn = new System.Windows.Documents.Run();
                            Rn.FontFamily = fontSettings.TextFamily25;
                            Rn.Text = " " + ((DtType)Dates[i]).Year + " ";
                            Rn.FontSize = NumDayKalas;
                            Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            Txt.Inlines.Add(Rn);

                            Rn = new System.Windows.Documents.Run();
                            Rn.FontFamily = fontSettings.TextFamily23;
                            Rn.Text = (GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources))[1];
                            Rn.FontSize = fontSettings.TextSize23;
                            Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            Txt.Inlines.Add(Rn);

                            Rn = new System.Windows.Documents.Run();
                            Rn.FontFamily = fontSettings.TextFamily25;
                            Rn.Text = ")";
                            Rn.FontSize = NumDayKalas;
                            Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            Txt.Inlines.Add(Rn);

                            ChartGrid.Children.Add(Txt);

                            // After the heading, three tabs fill in for the empty start date, sign
                            // and degree, so the end fields stay in fields four to six.
                            ExportText.Append("\r\n" + Val + "\r\n\r\n\t\t\t");

                            ChartGrid.RowDefinitions.Add(new RowDefinition());
                            Row++;
                            AddHorizontalSeparatorsFrom(ref ChartGrid, Row, HrFont + 1, Row + 1);
                            Header2Row = Row;
                        }

                        StDt = (DtType)Dates[i];

                        // The end date goes to column 2 and the end degree to column 3, on the
                        // same row as any start written for this index.
                        Val = String.Format("{0:D2}", StDt.Day) + " " + MonthNames2[StDt.Month - 1];
                        Txt = new TextBlock();
                        Grid.SetRow(Txt, Row);
                        Grid.SetColumn(Txt, 2);
                        Txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        Txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        Txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        Rn = new System.Windows.Documents.Run();
                        Rn.FontFamily = fontSettings.TextFamily25;
                        Rn.Text = String.Format("{0:D2}", StDt.Day) + " ";
                        Rn.FontSize = NumDayKalas;
                        Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        Txt.Inlines.Add(Rn);

                        Rn = new System.Windows.Documents.Run();
                        Rn.FontFamily = fontSettings.TextFamily23;
                        Rn.Text = MonthNames2[StDt.Month - 1];
                        Rn.FontSize = fontSettings.TextSize23;
                        Rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        Txt.Inlines.Add(Rn);

                        ChartGrid.Children.Add(Txt);

                        ExportText.Append(Val + "\t");

                        // EndSignIndexes, not SignIndexes, chooses the sign name for the end part.
                        Val = SignNames2[Convert.ToInt32(EndSignIndexes[i])];
                        ExportText.Append(Val + "\t");
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(EndDegrees[i]), out Val);
                        Txt = new TextBlock();
                        Txt.FontSize = NumDayKalas;
                        Txt.FontFamily = fontSettings.TextFamily25;
                        Txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        Grid.SetRow(Txt, Row);
                        Grid.SetColumn(Txt, 3);
                        Txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        Txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        Txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        Txt.Text = Val;
                        ChartGrid.Children.Add(Txt);
                        // The trailing tab and line break close the six-field export line.
                        ExportText.Append(Val.Replace(":", TimeSeparator) + "\t\r\n");

                        // The row advances only after an end is written, so a start and its end at
                        // the same index share one grid row and one export line.
                        ChartGrid.RowDefinitions.Add(new RowDefinition());
                        Row++;
                        AddHorizontalSeparatorsFrom(ref ChartGrid, Row, HrFont + 1, Row + 1);
                    }

                }
            }
            // Closes the last year block with vertical separators down to Row + 1, so the row left
            // open after the final end is included.
            AddVerticalSeparators(ref ChartGrid, Header2Row, Row + 1, HrFont);
            // A final vertical separator at column 1 runs from row 0 through the whole table.
            AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 1 }, Row + 1);
        }
    }
}
