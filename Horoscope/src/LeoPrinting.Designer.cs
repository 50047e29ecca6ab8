namespace Horoscope
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using DallaRa;
    using System.Data;

    public sealed partial class LeoPrinting
    {
        private void BuildFestivalPage(double left, double right, double top, double bottom, double width, double height)
        {
            System.Collections.Hashtable festivalNames = null, festivalDates = null, festivalExtra1 = null, festivalExtra2 = null, weekdayIndexes = null;
            int columnCount;
            LoadDtTypes();
            DtType fromDate = new DtType();
            DtType toDate = new DtType();
            fromDate.Day = FromDate.Day;
            fromDate.Month = FromDate.Month;
            fromDate.Year = FromDate.Year;
            toDate.Day = ToDate.Day;
            toDate.Month = ToDate.Month;
            toDate.Year = ToDate.Year;
            Panchang panchang = new Panchang();
            DataTable festivalTable = new DataTable();
            DataColumnCollection columns = festivalTable.Columns;
            string title;
            int rowCount, currentMonth;
            DataRow row;
            int rowsInColumn1, rowsInColumn2, rowsInColumn3, rowsInColumn4, festivalType;
            TextBlock titleBlock, cellText;
            System.Windows.Documents.Run run;
            Border cell;
            DataColumn[] tableColumns = new DataColumn[7];
            tableColumns[0] = new DataColumn("SNo", typeof(int));
            tableColumns[1] = new DataColumn("FestivalType", typeof(int));
            tableColumns[2] = new DataColumn("Date", typeof(int));
            tableColumns[3] = new DataColumn("MonthNo", typeof(int));
            tableColumns[4] = new DataColumn("Year", typeof(int));
            tableColumns[5] = new DataColumn("FestivalValue", typeof(string));
            tableColumns[6] = new DataColumn("Vaar", typeof(string));
            columns.AddRange(tableColumns);
            new CalculationHelpers();
            title = "";
            rowCount = currentMonth = 0;
            row = null;
            rowsInColumn1 = rowsInColumn2 = rowsInColumn3 = rowsInColumn4 = festivalType = 0;
            columnCount = 4;
            panchang.FillSubEventFlag = false;
            festivalType = 1;
            string reportKey = "Festival-FP";
            int festivalCount;
            festivalCount = panchang.PanchangYearlyFestivalReport_FP(fromDate, toDate, reportKey, out festivalNames, out festivalDates, out festivalExtra1, out festivalExtra2, out weekdayIndexes, ChartType);
            for (int i = 0; i < festivalCount; i++)
            {
                if (currentMonth != Convert.ToInt32(festivalDates[i].ToString().Split('/')[1]))
                {
                    currentMonth = Convert.ToInt32(festivalDates[i].ToString().Split('/')[1]);
                    rowCount++;
                    row = festivalTable.NewRow();
                    row["SNo"] = rowCount;
                    row["FestivalType"] = festivalType;
                    row["Date"] = 0;
                    row["MonthNo"] = currentMonth;
                    row["Year"] = Convert.ToInt32(festivalDates[i].ToString().Split('/')[2]);
                    row["Vaar"] = 0;
                    row["FestivalValue"] = "";
                    festivalTable.Rows.Add(row);
                }
                rowCount++;
                row = festivalTable.NewRow();
                row["SNo"] = rowCount;
                row["FestivalType"] = festivalType;
                row["Date"] = Convert.ToInt32(festivalDates[i].ToString().Split('/')[0]);
                row["MonthNo"] = Convert.ToInt32(festivalDates[i].ToString().Split('/')[1]);
                row["Year"] = Convert.ToInt32(festivalDates[i].ToString().Split('/')[2]);
                row["Vaar"] = Convert.ToInt32(weekdayIndexes[i]);
                row["FestivalValue"] = festivalNames[i].ToString();
                festivalTable.Rows.Add(row);
            }
            rowCount = festivalTable.Rows.Count;
            double totalRows = rowCount;
            int rowsPerColumn = (int)Math.Floor(totalRows / columnCount);
            if (totalRows == rowsPerColumn * columnCount)
            {
                rowsInColumn4 = rowsPerColumn;
                rowsInColumn3 = rowsPerColumn;
                rowsInColumn2 = rowsPerColumn;
                rowsInColumn1 = rowsPerColumn;
            }
            else
            {
                rowsInColumn4 = rowsPerColumn;
                rowsInColumn3 = rowsPerColumn;
                rowsInColumn2 = rowsPerColumn;
                rowsInColumn1 = rowsPerColumn;
                if (totalRows - rowsPerColumn * columnCount > 0)
                {
                    rowsInColumn1++;
                }
                if (totalRows - (rowsPerColumn * columnCount + 1) > 0)
                {
                    rowsInColumn2++;
                }
                if (totalRows - (rowsPerColumn * columnCount + 2) > 0)
                {
                    rowsInColumn3++;
                }
                if (totalRows - (rowsPerColumn * columnCount + 3) > 0)
                {
                    rowsInColumn4++;
                }
            }
            double marginLeft = left, marginRight = right, marginBottom = bottom;
            StartPage();
            BaseOffset = 0;
            ComputePageScale(width, height);
            double scaledLeft, scaledTop, fontScale;
            scaledLeft = ScaleHorizontal(marginLeft);
            scaledTop = ScaleVertical(top);
            fontScale = ColumnScale;
            if (ColumnScale > RowScale)
                fontScale = RowScale;
            if ((ChartType != 0) && (ChartType != 11))
            {
                SmallFontSize2 = (int)((BaseSize - 2 + Padding) * fontScale);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize + Padding) * fontScale);
                CellFontSize = (int)((BaseSize - 6 + Padding) * fontScale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                TitleFontSize = (int)((TitleBaseSize - 1 + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * fontScale);
            }
            Grid table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(160 * ColumnScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(160 * ColumnScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(160 * ColumnScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(160 * ColumnScale);
            table.ColumnDefinitions.Add(column);
            int rowIndex = -1;
            Grid pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            pageGrid.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
            pageGrid.Width = width * WidthScale;
            pageGrid.Height = height * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            table.RowDefinitions[rowIndex].Height = new GridLength(18 * RowScale);
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            table.RowDefinitions[rowIndex].Height = new GridLength(18 * RowScale);
            title = "Vrat, Parv and Jayanti";
            if ((ChartType != 0) && (ChartType != 11))
            {
                title = "ozr] ioZ ,oa t;afr;ka";
            }
            if ((ChartType != 0) && (ChartType != 11))
            {
                titleBlock = new TextBlock();
                titleBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(titleBlock, rowIndex - 1);
                Grid.SetRowSpan(titleBlock, 2);
                Grid.SetColumn(titleBlock, 0);
                Grid.SetColumnSpan(titleBlock, columnCount);
                titleBlock.HorizontalAlignment = HorizontalAlignment.Center;
                titleBlock.VerticalAlignment = VerticalAlignment.Center;
                run = new System.Windows.Documents.Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.TextFamily11;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.FontWeight = FontWeights.Bold;
                run.Text = title;
                titleBlock.Inlines.Add(run);
                run = new System.Windows.Documents.Run();
                run.FontSize = TitleFontSize - 4;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.FontWeight = FontWeights.Bold;
                run.Text = " (";
                titleBlock.Inlines.Add(run);
                run = new System.Windows.Documents.Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.TextFamily11;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.FontWeight = FontWeights.Bold;
                run.Text = fromDate.Year + Separator + (toDate.Year - 2000);
                titleBlock.Inlines.Add(run);
                run = new System.Windows.Documents.Run();
                run.FontSize = TitleFontSize - 4;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.FontWeight = FontWeights.Bold;
                run.Text = ")";
                titleBlock.Inlines.Add(run);
                table.Children.Add(titleBlock);
            }
            else
            {
                titleBlock = new TextBlock();
                titleBlock.FontSize = TitleFontSize;
                titleBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                titleBlock.FontFamily = Fonts.TextFamily25;
                titleBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(titleBlock, rowIndex - 1);
                Grid.SetRowSpan(titleBlock, 2);
                Grid.SetColumn(titleBlock, 0);
                Grid.SetColumnSpan(titleBlock, columnCount);
                titleBlock.HorizontalAlignment = HorizontalAlignment.Center;
                titleBlock.VerticalAlignment = VerticalAlignment.Center;
                titleBlock.Text = title + " (" + fromDate.Year + "-" + (toDate.Year - 2000) + ")";
                table.Children.Add(titleBlock);
            }
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            ColumnDefinition subColumn;
            Grid column1Grid = new Grid();
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(20 * ColumnScale);
            column1Grid.ColumnDefinitions.Add(subColumn);
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(30 * ColumnScale);
            column1Grid.ColumnDefinitions.Add(subColumn);
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(110 * ColumnScale);
            column1Grid.ColumnDefinitions.Add(subColumn);
            for (int r = 0; r < rowsInColumn1; r++)
            {
                column1Grid.RowDefinitions.Add(new RowDefinition());
            }
            Grid column2Grid = new Grid();
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(20 * ColumnScale);
            column2Grid.ColumnDefinitions.Add(subColumn);
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(30 * ColumnScale);
            column2Grid.ColumnDefinitions.Add(subColumn);
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(110 * ColumnScale);
            column2Grid.ColumnDefinitions.Add(subColumn);
            for (int r = 0; r < rowsInColumn2; r++)
            {
                column2Grid.RowDefinitions.Add(new RowDefinition());
            }
            Grid column3Grid = new Grid();
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(20 * ColumnScale);
            column3Grid.ColumnDefinitions.Add(subColumn);
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(30 * ColumnScale);
            column3Grid.ColumnDefinitions.Add(subColumn);
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(110 * ColumnScale);
            column3Grid.ColumnDefinitions.Add(subColumn);
            for (int r = 0; r < rowsInColumn3; r++)
            {
                column3Grid.RowDefinitions.Add(new RowDefinition());
            }
            Grid column4Grid = new Grid();
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(20 * ColumnScale);
            column4Grid.ColumnDefinitions.Add(subColumn);
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(30 * ColumnScale);
            column4Grid.ColumnDefinitions.Add(subColumn);
            subColumn = new ColumnDefinition();
            subColumn.Width = new GridLength(110 * ColumnScale);
            column4Grid.ColumnDefinitions.Add(subColumn);
            for (int r = 0; r < rowsInColumn4; r++)
            {
                column4Grid.RowDefinitions.Add(new RowDefinition());
            }
            Grid.SetRow(column1Grid, rowIndex);
            Grid.SetColumn(column1Grid, 0);
            Grid.SetRow(column2Grid, rowIndex);
            Grid.SetColumn(column2Grid, 1);
            Grid.SetRow(column3Grid, rowIndex);
            Grid.SetColumn(column3Grid, 2);
            Grid.SetRow(column4Grid, rowIndex);
            Grid.SetColumn(column4Grid, 3);
            int columnIndex = 0;
            int previousDate = 0;
            int subRow = 0;
            currentMonth = 0;
            for (int i = 0; i < festivalTable.Rows.Count; i++)
            {
                if (currentMonth != Convert.ToInt32(festivalTable.Rows[i]["MonthNo"]))
                {
                    currentMonth = Convert.ToInt32(festivalTable.Rows[i]["MonthNo"]);
                    previousDate = 0;
                    cell = new Border();
                    cell.BorderThickness = new Thickness(0, 0.25, 0, 0.25);
                    cell.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                    cellText = new TextBlock();
                    cellText.FontSize = SmallFontSize2;
                    cellText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    cellText.FontFamily = Fonts.TextFamily11;
                    cellText.FontWeight = FontWeights.Bold;
                    cellText.HorizontalAlignment = HorizontalAlignment.Center;
                    cellText.VerticalAlignment = VerticalAlignment.Center;
                    cellText.Text = MonthNames[currentMonth - 1] + " " + Convert.ToInt32(festivalTable.Rows[i]["Year"]);
                    cell.Child = cellText;
                    Grid.SetColumn(cell, 0);
                    Grid.SetRow(cell, subRow);
                    Grid.SetColumnSpan(cell, 3);
                    if (columnIndex == 0)
                    {
                        column1Grid.RowDefinitions[subRow].Height = new GridLength(16 * RowScale);
                        column1Grid.Children.Add(cell);
                    }
                    else if (columnIndex == 1)
                    {
                        column2Grid.RowDefinitions[subRow].Height = new GridLength(16 * RowScale);
                        column2Grid.Children.Add(cell);
                    }
                    else if (columnIndex == 2)
                    {
                        column3Grid.RowDefinitions[subRow].Height = new GridLength(16 * RowScale);
                        column3Grid.Children.Add(cell);
                    }
                    else if (columnIndex == 3)
                    {
                        column4Grid.RowDefinitions[subRow].Height = new GridLength(16 * RowScale);
                        column4Grid.Children.Add(cell);
                    }
                    subRow++;
                    if (columnIndex == 0)
                    {
                        if (subRow >= rowsInColumn1)
                        {
                            subRow = 0;
                            columnIndex++;
                            table.Children.Add(column1Grid);
                        }
                    }
                    else if (columnIndex == 1)
                    {
                        if (subRow >= rowsInColumn2)
                        {
                            subRow = 0;
                            columnIndex++;
                            table.Children.Add(column2Grid);
                        }
                    }
                    else if (columnIndex == 2)
                    {
                        if (subRow >= rowsInColumn3)
                        {
                            subRow = 0;
                            columnIndex++;
                            table.Children.Add(column3Grid);
                        }
                    }
                    else if (columnIndex == 3)
                    {
                        if (subRow >= rowsInColumn4)
                        {
                            subRow = 0;
                            columnIndex++;
                            table.Children.Add(column4Grid);
                        }
                    }
                }
                else
                {
                    if (previousDate != Convert.ToInt32(festivalTable.Rows[i]["Date"]))
                    {
                        cell = new Border();
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        cellText = new TextBlock();
                        cellText.FontSize = CellFontSize;
                        cellText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        cellText.FontFamily = Fonts.TextFamily25;
                        cellText.Margin = new Thickness(5, 0, 0, 0);
                        cellText.HorizontalAlignment = HorizontalAlignment.Left;
                        cellText.VerticalAlignment = VerticalAlignment.Center;
                        cellText.Text = string.Format("{0:D2}", Convert.ToInt32(festivalTable.Rows[i]["Date"]));
                        cell.Child = cellText;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, subRow);
                        if (columnIndex == 0)
                        {
                            column1Grid.Children.Add(cell);
                        }
                        else if (columnIndex == 1)
                        {
                            column2Grid.Children.Add(cell);
                        }
                        else if (columnIndex == 2)
                        {
                            column3Grid.Children.Add(cell);
                        }
                        else if (columnIndex == 3)
                        {
                            column4Grid.Children.Add(cell);
                        }
                        cell = new Border();
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        cellText = new TextBlock();
                        cellText.FontSize = SmallFontSize2;
                        cellText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        cellText.FontFamily = Fonts.TextFamily11;
                        cellText.HorizontalAlignment = HorizontalAlignment.Center;
                        cellText.VerticalAlignment = VerticalAlignment.Center;
                        cellText.Text = WeekdayNames[Convert.ToInt32(festivalTable.Rows[i]["Vaar"])];
                        cell.Child = cellText;
                        Grid.SetColumn(cell, 1);
                        Grid.SetRow(cell, subRow);
                        if (columnIndex == 0)
                        {
                            column1Grid.Children.Add(cell);
                        }
                        else if (columnIndex == 1)
                        {
                            column2Grid.Children.Add(cell);
                        }
                        else if (columnIndex == 2)
                        {
                            column3Grid.Children.Add(cell);
                        }
                        else if (columnIndex == 3)
                        {
                            column4Grid.Children.Add(cell);
                        }
                    }
                    previousDate = Convert.ToInt32(festivalTable.Rows[i]["Date"]);
                    cell = new Border();
                    cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                    cellText = new TextBlock();
                    cellText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    cellText.Margin = new Thickness(2, 0, 0, 0);
                    cellText.HorizontalAlignment = HorizontalAlignment.Left;
                    cellText.VerticalAlignment = VerticalAlignment.Center;
                    run = new System.Windows.Documents.Run();
                    run.Text = festivalTable.Rows[i]["FestivalValue"].ToString();
                    run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = SmallFontSize2;
                    cellText.Inlines.Add(run);
                    cell.Child = cellText;
                    Grid.SetColumn(cell, 2);
                    Grid.SetRow(cell, subRow);
                    if (columnIndex == 0)
                    {
                        column1Grid.Children.Add(cell);
                    }
                    else if (columnIndex == 1)
                    {
                        column2Grid.Children.Add(cell);
                    }
                    else if (columnIndex == 2)
                    {
                        column3Grid.Children.Add(cell);
                    }
                    else if (columnIndex == 3)
                    {
                        column4Grid.Children.Add(cell);
                    }
                    subRow++;
                    if (columnIndex == 0)
                    {
                        if (subRow >= rowsInColumn1)
                        {
                            subRow = 0;
                            columnIndex++;
                            table.Children.Add(column1Grid);
                        }
                    }
                    else if (columnIndex == 1)
                    {
                        if (subRow >= rowsInColumn2)
                        {
                            subRow = 0;
                            columnIndex++;
                            table.Children.Add(column2Grid);
                        }
                    }
                    else if (columnIndex == 2)
                    {
                        if (subRow >= rowsInColumn3)
                        {
                            subRow = 0;
                            columnIndex++;
                            table.Children.Add(column3Grid);
                        }
                    }
                    else if (columnIndex == 3)
                    {
                        if (subRow >= rowsInColumn4)
                        {
                            subRow = 0;
                            columnIndex++;
                            table.Children.Add(column4Grid);
                        }
                    }
                }
            }
            Border line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(FrameCornerRadius);
            line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, columnCount);
            table.Children.Add(line);
            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(FrameCornerRadius);
            line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, rowIndex - 1);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, columnCount);
            table.Children.Add(line);
            int[] ruleColumns = new int[4] {
                    0,
                    1,
                    2,
                    3
                    };
            for (int k = 0; k < ruleColumns.Length; k++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, ruleColumns[k]);
                Grid.SetRowSpan(line, rowIndex - 1);
                table.Children.Add(line);
            }
            if (!UseFrame)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 5);
                Grid.SetRowSpan(line, rowIndex + 1);
                table.Children.Add(line);
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                line.HorizontalAlignment = HorizontalAlignment.Left;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 0);
                Grid.SetRowSpan(line, rowIndex + 1);
                table.Children.Add(line);
                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 1);
                line.CornerRadius = new CornerRadius(FrameCornerRadius);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, rowIndex);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, columnCount);
                table.Children.Add(line);
            }
            Border frame = new Border();
            if (UseFrame)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(FrameCornerRadius);
            }
            int ruleStart = 1;
            AddRangeRowRules(ref table, 2, ruleStart + 1, rowIndex);
            int ruleRow = 1;
            int[] verticalRuleColumns = new int[3];
            verticalRuleColumns[1] = 2;
            verticalRuleColumns[2] = 4;
            AddVerticalRulesAt(ref table, ruleRow, verticalRuleColumns, rowIndex);
            frame.Child = table;
            viewbox.Child = frame;
            pageGrid.Children.Add(viewbox);
            Page.Children.Add(pageGrid);
            DallaRa.GlobalFunction.ActiveSet = null;
        }
    }
}
