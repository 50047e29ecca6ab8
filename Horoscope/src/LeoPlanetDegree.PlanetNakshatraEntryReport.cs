/*
 * Builds a three-column table in ChartGrid from the parallel arrays DateStrings, SignIndexes2 and
 * ajle. Each row holds a name taken from NakshatraNames3, a day and month, and a time. The same
 * content is written to ExportText as tab-separated lines. Whenever the year changes, a year row
 * spanning all columns is inserted, and vertical separators are drawn for each year's block of
 * rows. When RowCount is zero, a single placeholder row for BirthDate's year is shown instead.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope;

public sealed partial class LeoPlanetDegree : UserControl, System.Windows.Markup.IComponentConnector
{
    private void RenderDegreeTable()
    {
        string text = "";
        // Everything is reset first so that calling this again rebuilds the table instead of
        // adding to the previous rows, children and export text.
        ExportText = new StringBuilder();
        ChartGrid.Children.Clear();
        ChartGrid.RowDefinitions.Clear();
        ChartGrid.ColumnDefinitions.Clear();
        for (int column = 0; column < 3; column++)
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

        // The counter starts at -1 because each new row is added by incrementing it, so the header
        // lands on row 0.
        int row = -1;
        // Labels are read at column + 1, so element 0 is skipped and at least four elements are
        // needed.
        HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRasi"), ref resources);
        // Only motionNames[0] is used, as the bracketed label on rows whose ajle value is zero.
        string[] motionNames = GlobalState.ExpandTemplateSegments(resources.GetString("RetroDirNm"), ref resources);

        ChartGrid.RowDefinitions.Add(new RowDefinition());
        row++;
        for (int column = 0; column < 3; column++)
        {
            TextBlock header = new TextBlock();
            header.FontSize = fontSettings.TextSize22;
            header.FontFamily = fontSettings.TextFamily22;
            header.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(header, row);
            Grid.SetColumn(header, column);
            header.HorizontalAlignment = HorizontalAlignment.Center;
            header.VerticalAlignment = VerticalAlignment.Center;
            header.Margin = new Thickness(marginLeft, 0d, marginRight, 0d);
            header.Text = HeaderLabels[column + 1];
            ChartGrid.Children.Add(header);
            ExportText.Append(HeaderLabels[column + 1] + "\t");
        }

        // previousDate starts at its default value, so the first data row is compared against that
        // default Year when deciding whether to insert a year row.
        DtType eventDate = default(DtType);
        DtType previousDate = default(DtType);
        TmType eventTime = default(TmType);

        // The first and last SignIndex values keep the full TextSize23 for TextFontSize. All others use 3
        // points less. TextFontSize sizes the digit and bracket runs.
        if (SignIndex == 0 || SignIndex == 11)
            TextFontSize = (int)fontSettings.TextSize23;
        else
            TextFontSize = (int)(fontSettings.TextSize23 - 3d);

        // Local helper that builds one styled Run. The cell helpers below use it to mix fonts and
        // sizes inside a single TextBlock.
        Run MakeRun(FontFamily family, double size, string content, Color color)
        {
            Run run = new Run();
            run.FontFamily = family;
            run.Text = content;
            run.FontSize = size;
            run.Foreground = new SolidColorBrush(color);
            return run;
        }

        TextBlock MakeCell(int cellRow, int column)
        {
            TextBlock cell = new TextBlock();
            Grid.SetRow(cell, cellRow);
            Grid.SetColumn(cell, column);
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(marginLeft, 0d, marginRight, 0d);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            return cell;
        }

        // The brackets and year digits use TextFamily25 at TextFontSize, and the label between
        // them uses TextFamily23. The cell spans all three columns.
        TextBlock MakeYearHeader(int cellRow, int year)
        {
            TextBlock cell = MakeCell(cellRow, 0);
            Grid.SetColumnSpan(cell, 3);
            Color color = GlobalState.FontScheme.ThemeColor03;
            cell.Inlines.Add(MakeRun(fontSettings.TextFamily25, TextFontSize, "(", color));
            cell.Inlines.Add(MakeRun(fontSettings.TextFamily23, fontSettings.TextSize23,
                GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0], color));
            cell.Inlines.Add(MakeRun(fontSettings.TextFamily25, TextFontSize, " " + year + ")", color));
            return cell;
        }

        TextBlock MakePlainCell(int cellRow, int column, string content)
        {
            TextBlock cell = MakeCell(cellRow, column);
            cell.FontSize = fontSettings.TextSize23;
            cell.FontFamily = fontSettings.TextFamily23;
            cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            cell.Text = content;
            return cell;
        }

        // Draws the separators around the header row. yearStartRow is 2 because the first year
        // block begins after the header row and the first year row.
        int lastColumn = 2;
        AddHorizontalSeparators(ref ChartGrid, new int[1], lastColumn + 1, 1);
        AddVerticalSeparators(ref ChartGrid, 0, 1, lastColumn);
        int yearStartRow = 2;

        // With no entries, one year row for BirthDate and one placeholder row are shown.
        // SignIndexes2[0] is still read here, so that array must not be empty.
        if (RowCount == 0)
        {
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + BirthDate.Year;
            TextBlock yearHeader = MakeYearHeader(row, BirthDate.Year);
            yearHeader.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            ChartGrid.Children.Add(yearHeader);
            ExportText.Append("\r\n" + text + "\r\n\r\n");

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            text = NakshatraNames3[Convert.ToInt32(SignIndexes2[0])];
            ChartGrid.Children.Add(MakePlainCell(row, 0, text));
            ExportText.Append(text + "\t");
            text = LabelSeparator + LabelSeparator;
            ChartGrid.Children.Add(MakePlainCell(row, 1, text));
            ExportText.Append(text + "\t");
            ChartGrid.Children.Add(MakePlainCell(row, 2, text));
            ExportText.Append(text + "\t");
        }

        for (int index = 0; index < RowCount; index++)
        {
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            ExportText.Append("\r\n");
            // One numeric value per entry supplies both the date here and the time further down.
            eventDate.NumToDateType(Convert.ToDouble(DateStrings[index]));
            AddHorizontalSeparatorsFrom(ref ChartGrid, row, lastColumn + 1, row + 1);

            // Example: if one row falls in 2023 and the next in 2024, the 2023 block is closed
            // with vertical separators. The year row takes the current row, and the entry moves
            // down to a new row that becomes yearStartRow.
            if (previousDate.Year != eventDate.Year)
            {
                // This skips drawing separators when the previous block has no rows, as happens on
                // the first year change.
                if (row > yearStartRow)
                    AddVerticalSeparators(ref ChartGrid, yearStartRow, row, lastColumn);
                text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + eventDate.Year;
                ChartGrid.Children.Add(MakeYearHeader(row, eventDate.Year));
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                AddHorizontalSeparatorsFrom(ref ChartGrid, row, lastColumn + 1, row + 1);
                yearStartRow = row;
                ExportText.Append("\r\n" + text + "\r\n\r\n");
            }
            previousDate = eventDate;

            Color rowColor = GlobalState.FontScheme.ThemeColor10;
            // When ajle is zero, the name comes from the preceding index, wrapped modulo 27. For
            // example, SignIndexes2 = 0 gives FloorRemainder(-1, 27) = 26.
            bool isRetrograde = Convert.ToInt32(ajle[index]) == 0;
            string mansionName = isRetrograde
                ? NakshatraNames3[Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(SignIndexes2[index]) - 1, 27f))]
                : NakshatraNames3[Convert.ToInt32(SignIndexes2[index])];

            TextBlock nameCell = MakeCell(row, 0);
            nameCell.Foreground = new SolidColorBrush(rowColor);
            nameCell.Inlines.Add(MakeRun(fontSettings.TextFamily23, fontSettings.TextSize23, mansionName, rowColor));
            if (isRetrograde)
            {
                nameCell.Inlines.Add(MakeRun(fontSettings.TextFamily25, TextFontSize, "(", rowColor));
                nameCell.Inlines.Add(MakeRun(fontSettings.TextFamily23, fontSettings.TextSize23, motionNames[0], rowColor));
                nameCell.Inlines.Add(MakeRun(fontSettings.TextFamily25, TextFontSize, ")", rowColor));
            }
            ChartGrid.Children.Add(nameCell);
            text = isRetrograde ? mansionName + "(" + motionNames[0] + ")" : mansionName;
            ExportText.Append(text + "\t");

            // The day is zero-padded to two digits. MonthNames2 is indexed from zero, so the month
            // is reduced by one.
            string day = string.Format("{0:D2}", eventDate.Day);
            string month = MonthNames2[eventDate.Month - 1];
            text = day + " " + month;
            TextBlock dateCell = MakeCell(row, 1);
            dateCell.Inlines.Add(MakeRun(fontSettings.TextFamily25, TextFontSize, day + " ", rowColor));
            dateCell.Inlines.Add(MakeRun(fontSettings.TextFamily23, fontSettings.TextSize23, month, rowColor));
            ChartGrid.Children.Add(dateCell);
            ExportText.Append(text + "\t");

            eventTime.NumToTimeType(Convert.ToDouble(DateStrings[index]));
            // GlobalFunction.OptCalculationMode chooses between the full and the short time
            // string.
            text = GlobalFunction.OptCalculationMode ? eventTime.TimeToStrFull() : eventTime.TimeToStr();
            TextBlock timeCell = MakeCell(row, 2);
            timeCell.FontSize = TextFontSize;
            timeCell.FontFamily = fontSettings.TextFamily25;
            timeCell.Foreground = new SolidColorBrush(rowColor);
            timeCell.Text = text;
            ChartGrid.Children.Add(timeCell);
            // Only the exported copy replaces ":" with TimeSeparator. The grid cell keeps the
            // colons.
            ExportText.Append(text.Replace(":", TimeSeparator) + "\t");
        }

        // Closes the last year block, using row + 1 so that the final data row is included.
        AddVerticalSeparators(ref ChartGrid, yearStartRow, row + 1, lastColumn);
    }
}
