/*
 * Turns the rows of MuhurtaTable into a four-column Grid stored in the listGrid field, beneath a
 * header row whose texts come from the MuhuratTableHeader resource. For each table row,
 * muhurtaProcess.CallFillTime returns time slices (start, end, percentage) and a byte code per
 * slice in bytGuna. A row whose last column is 1 becomes one summary grid row. Other rows become
 * one grid row per run of code-0 slices, or one fallback row built from the table's own columns.
 * Every data cell stores its source row index in Tag and routes presses to OnCellMouseDown, and
 * the dayIndex row is highlighted.
 */
using DallaRa;
using System;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Horoscope;
using System.Data;
using System.Printing;
using System.Drawing.Printing;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for MuhurtaControl.xaml
    /// </summary>
    public sealed partial class MuhurtaControl : UserControl
    {
        /// <summary>
        /// Rebuilds the whole table in one pass: the header row first, then the rows of
        /// MuhurtaTable in order. Grid row order therefore follows table order, and one table row
        /// may take several grid rows. It reads Category, dayIndex, LookupNames, fontSettings and
        /// resources, and writes the listGrid and CellFontSize fields.
        /// </summary>
        private void RenderTable()
        {
            // bytGuna is overwritten by each CallFillTime call. In the split branch below it is
            // read with the slice index, so it must hold at least as many entries as the returned
            // slice table has rows. Code 0 extends a run, code 1 closes one, and any other code
            // leaves the run as it is.
            byte[] bytGuna = null;
            int[] p = null;
            // A new Grid replaces whatever listGrid held before. The four ColumnDefinitions added
            // below carry WPF's default star width, so the columns share the available width
            // equally.
            listGrid = new Grid();
            string st = "";
            listGrid.Children.Clear();
            listGrid.RowDefinitions.Clear();
            listGrid.ColumnDefinitions.Clear();
            // Columns are used as: 0 the table row's first column, 1 the name looked up in
            // LookupNames, 2 the "start-end" time range, 3 the percentage.
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock tb;
            int intRowCount;
            // intRowCount always equals the index of the newest RowDefinition. It starts at -1 and
            // is bumped right after each RowDefinitions.Add, so the header lands in row 0 and the
            // first data row in row 1.
            intRowCount = -1;

            string[] strHeader;
            // ExpandTemplateSegments splits the header resource string into an array. The loop
            // below reads it at indices 0 to 3, so it must yield at least four segments.
            strHeader = GlobalState.ExpandTemplateSegments(this.resources.GetString("MuhuratTableHeader"), ref this.resources);

            listGrid.RowDefinitions.Add(new RowDefinition());
            intRowCount = intRowCount + 1;

            // Category 0 and 11 use TextSize22 as is. Every other category uses it 4 units
            // smaller, truncated to an int, e.g. 20.5 becomes 16. Here CellFontSize only sizes the
            // fourth heading; it is recomputed from TextSize23 before the data rows.
            if (Category == 0 || Category == 11)
            {
                CellFontSize = (int)fontSettings.TextSize22;
            }
            else
            {
                CellFontSize = (int)(fontSettings.TextSize22 - 4);
            }
            Border bd;
            int intColCount;
            //Add table headers for each table.
            for (intColCount = 0; intColCount < 4; intColCount++)
            {
                bd = new Border();
                // The header borders leave no line between columns 0 and 1, so the first two
                // headings read as one box. Column 0 draws left, top and bottom, and every later
                // column draws top, right and bottom, giving a single line between each later
                // pair.
                if (intColCount == 0)
                {
                    bd.BorderThickness = new Thickness(1, 1, 0, 1);
                }
                else if (intColCount == 1)
                {
                    bd.BorderThickness = new Thickness(0, 1, 1, 1);
                }
                else if (intColCount == 2)
                {
                    bd.BorderThickness = new Thickness(0, 1, 1, 1);
                }
                else
                {
                    bd.BorderThickness = new Thickness(0, 1, 1, 1);
                }
                bd.BorderBrush = Brushes.Blue;

                tb = new TextBlock();
                // Headings 0 to 2 use the fixed TextSize22 and TextFamily22. Only the fourth
                // heading follows the Category-dependent CellFontSize, with TextFamily25.
                if (intColCount < 3)
                {
                    tb.FontSize = fontSettings.TextSize22;
                    tb.FontFamily = fontSettings.TextFamily22;
                }
                else
                {
                    tb.FontSize = CellFontSize;
                    tb.FontFamily = fontSettings.TextFamily25;
                }
                // Header text takes ThemeColor03 from the global FontScheme, while data cells take
                // their colour from GetColorByCode.
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                Grid.SetRow(bd, intRowCount);
                Grid.SetColumn(bd, intColCount);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Text = strHeader[intColCount];
                bd.Child = tb;
                listGrid.Children.Add(bd);
            }
            //Add table headers for each table end

            listGrid.RowDefinitions.Add(new RowDefinition());
            intRowCount = intRowCount + 1;

            // boolFillTime marks an open run of code-0 slices, and boolFillEndTime marks that the
            // run's end text is set. Both are reset for each table row in the split branch.
            bool boolFillTime = false;
            bool boolFillEndTime = false;

            // stFillStart and stFillEnd hold the start text of the first slice and the end text of
            // the latest slice of the current run or summary. They are later joined as
            // "start-end".
            string stFillStart = "";
            string stFillEnd = "";

            // intOuterCount counts the grid rows already emitted for the current table row. The
            // first gets the column 0 and 1 texts, later ones get a blank spanning cell, and a
            // count of zero at the end triggers the fallback row.
            int intOuterCount = 0;

            // intPercent keeps the largest slice percentage seen in the current run or summary. It
            // starts from 0, so negative percentages show as 0%.
            int intPercent = 0;

            // Data cells switch CellFontSize to a TextSize23 basis with the same rule: full size
            // for Category 0 and 11, 4 units smaller otherwise.
            if (Category == 0 || Category == 11)
            {
                CellFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                CellFontSize = (int)(fontSettings.TextSize23 - 4);
            }

            DataTable dtComputeTime;
            // CallFillTime is called once per table row, with that row's index. The returned table
            // is read as column 0 slice start, column 1 slice end and column 2 slice percentage,
            // and bytGuna is refreshed alongside it.
            for (int intOuter = 0; intOuter < MuhurtaTable.Rows.Count; intOuter++)
            {
                dtComputeTime = muhurtaProcess.CallFillTime(intOuter, out bytGuna, out p);

                // The last column of MuhurtaTable decides the layout. Value 1 gives one summary
                // grid row covering all slices; any other value splits the slices into runs by
                // their bytGuna codes. Outside the fallback, the same value also picks the text
                // colour through GetColorByCode.
                if (Convert.ToInt32(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1]) == 1)
                {
                    // Each of the four cells of a grid row gets the same Tag and handler, so a
                    // press anywhere on the row passes the same table index to OnCellMouseDown.
                    bd = new Border();
                    bd.Tag = intOuter;        // For date selection                       
                    bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                    bd.Cursor = System.Windows.Input.Cursors.Hand;
                    // Column 0 draws only left and bottom, and column 1 only right and bottom, so
                    // together they form one box. The top line comes from the bottom edge of the
                    // row above.
                    bd.BorderThickness = new Thickness(1, 0, 0, 1);
                    bd.BorderBrush = Brushes.Blue;

                    tb = new TextBlock();
                    tb.FontSize = CellFontSize;
                    tb.FontFamily = fontSettings.TextFamily25;

                    // The row at dayIndex gets ThemeColor04 behind every one of its cells,
                    // including every run row of that table row in the split branch.
                    if (intOuter == dayIndex)
                    {
                        bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                    }

                    // In this branch the colour code is always 1, since the branch is entered only
                    // when the last column converts to 1.
                    tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                    Grid.SetRow(bd, intRowCount);
                    Grid.SetColumn(bd, 0);

                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    tb.Text = MuhurtaTable.Rows[intOuter][0].ToString();
                    bd.Child = tb;
                    listGrid.Children.Add(bd);

                    bd = new Border();
                    bd.Tag = intOuter;        // For date selection                       
                    bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                    bd.Cursor = System.Windows.Input.Cursors.Hand;
                    bd.BorderThickness = new Thickness(0, 0, 1, 1);
                    bd.BorderBrush = Brushes.Blue;

                    tb = new TextBlock();
                    // Column 1 always uses TextSize23 and TextFamily23, unaffected by the Category
                    // reduction applied to the other data cells.
                    tb.FontSize = fontSettings.TextSize23;
                    tb.FontFamily = fontSettings.TextFamily23;

                    if (intOuter == dayIndex)
                    {
                        bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                    }

                    tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                    Grid.SetRow(bd, intRowCount);
                    Grid.SetColumn(bd, 1);

                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    // Column 1 of MuhurtaTable holds an integer index into LookupNames, which must
                    // lie within that collection's range.
                    tb.Text = LookupNames[Convert.ToInt32(MuhurtaTable.Rows[intOuter][1])];
                    bd.Child = tb;
                    listGrid.Children.Add(bd);

                    // The summary spans from the first slice's start to the last slice's end and
                    // shows the highest slice percentage, whatever the bytGuna codes. E.g. slices
                    // 06:00-07:00 at 40, 07:00-08:00 at 75 and 08:00-09:00 at 50 give
                    // "06:00-09:00" and "75%".
                    intPercent = 0;
                    // Reading Rows[0] requires CallFillTime to return at least one slice for a row
                    // whose last column is 1.
                    stFillStart = dtComputeTime.Rows[0][0].ToString();
                    for (int intInner = 0; intInner < dtComputeTime.Rows.Count; intInner++)
                    {
                        st = dtComputeTime.Rows[intInner][1].ToString();
                        stFillEnd = st;
                        if (intPercent < Convert.ToInt32(dtComputeTime.Rows[intInner][2]))
                        {
                            intPercent = Convert.ToInt32(dtComputeTime.Rows[intInner][2]);
                        }
                    }

                    st = stFillStart + "-" + stFillEnd;

                    bd = new Border();
                    bd.Tag = intOuter;        // For date selection                       
                    bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                    bd.Cursor = System.Windows.Input.Cursors.Hand;
                    bd.BorderThickness = new Thickness(0, 0, 1, 1);
                    bd.BorderBrush = Brushes.Blue;

                    tb = new TextBlock();
                    tb.FontSize = CellFontSize;
                    tb.FontFamily = fontSettings.TextFamily25;

                    if (intOuter == dayIndex)
                    {
                        bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                    }

                    tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                    Grid.SetRow(bd, intRowCount);
                    Grid.SetColumn(bd, 2);

                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    tb.Text = st;
                    bd.Child = tb;
                    listGrid.Children.Add(bd);

                    st = intPercent.ToString() + "%";

                    bd = new Border();
                    bd.Tag = intOuter;        // For date selection                       
                    bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                    bd.Cursor = System.Windows.Input.Cursors.Hand;
                    bd.BorderThickness = new Thickness(0, 0, 1, 1);
                    bd.BorderBrush = Brushes.Blue;

                    tb = new TextBlock();
                    tb.FontSize = CellFontSize;
                    tb.FontFamily = fontSettings.TextFamily25;

                    if (intOuter == dayIndex)
                    {
                        bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                    }

                    tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                    Grid.SetRow(bd, intRowCount);
                    Grid.SetColumn(bd, 3);

                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    tb.Text = st;
                    bd.Child = tb;
                    listGrid.Children.Add(bd);
                    // Pre-allocates the next grid row and moves intRowCount onto it, ready for the
                    // next table row.
                    listGrid.RowDefinitions.Add(new RowDefinition());
                    intRowCount = intRowCount + 1;
                }
                else
                {
                    // Resets the run state for this table row. stFillStart and stFillEnd are
                    // always overwritten before a run is emitted, so they need no reset.
                    boolFillTime = false; boolFillEndTime = false; intOuterCount = 0;
                    intPercent = 0;
                    // Worked example: codes [1,0,0,1,0] on hourly slices from 06:00. The 06:00
                    // slice is skipped. A run opens at 07:00-08:00 and extends to 09:00. The
                    // code-1 slice closes it as "07:00-09:00" in a row with the column 0 and 1
                    // texts. Then 10:00-11:00 opens a new run, which the last-slice check flushes
                    // as a second row with a blank spanning cell.
                    for (int intInner = 0; intInner < dtComputeTime.Rows.Count; intInner++)
                    {
                        st = dtComputeTime.Rows[intInner][0].ToString();
                        if (bytGuna[intInner] == 0)
                        {
                            // The first code-0 slice at the start, or after a closed run, fixes
                            // the run's start; its own end and percentage count too.
                            if (boolFillTime == false)
                            {
                                stFillStart = st;
                                boolFillTime = true;
                                st = dtComputeTime.Rows[intInner][1].ToString();
                                stFillEnd = st;
                                boolFillEndTime = true;
                                if (intPercent < Convert.ToInt32(dtComputeTime.Rows[intInner][2]))
                                {
                                    intPercent = Convert.ToInt32(dtComputeTime.Rows[intInner][2]);
                                }
                            }
                            else
                            {
                                // Later code-0 slices only move the end forward and may raise the
                                // percentage; the start stays that of the first slice.
                                st = dtComputeTime.Rows[intInner][1].ToString();
                                stFillEnd = st;
                                boolFillEndTime = true;
                                if (intPercent < Convert.ToInt32(dtComputeTime.Rows[intInner][2]))
                                {
                                    intPercent = Convert.ToInt32(dtComputeTime.Rows[intInner][2]);
                                }
                            }
                        }
                        else if (bytGuna[intInner] == 1)
                        {
                            // A code-1 slice closes an open run and is skipped when no run is
                            // open. The closing slice's own times and percentage are not taken
                            // into the run.
                            if (boolFillTime == true)
                            {
                                if (boolFillEndTime == true)
                                {
                                    st = stFillStart + "-" + stFillEnd;

                                    intOuterCount = intOuterCount + 1;

                                    // Only the first emitted run of a table row repeats the column
                                    // 0 and 1 texts. E.g. the third run of a row has intOuterCount
                                    // 3 and gets the blank cell instead.
                                    if (intOuterCount == 1)
                                    {
                                        bd = new Border();
                                        bd.Tag = intOuter;        // For date selection                       
                                        bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                                        bd.Cursor = System.Windows.Input.Cursors.Hand;
                                        bd.BorderThickness = new Thickness(1, 0, 0, 1);
                                        bd.BorderBrush = Brushes.Blue;

                                        tb = new TextBlock();
                                        tb.FontSize = CellFontSize;
                                        tb.FontFamily = fontSettings.TextFamily25;

                                        if (intOuter == dayIndex)
                                        {
                                            bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                                        }

                                        tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                                        Grid.SetRow(bd, intRowCount);
                                        Grid.SetColumn(bd, 0);

                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                        tb.Text = MuhurtaTable.Rows[intOuter][0].ToString();
                                        bd.Child = tb;
                                        listGrid.Children.Add(bd);

                                        bd = new Border();
                                        bd.Tag = intOuter;        // For date selection                                                                                       
                                        bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                                        bd.Cursor = System.Windows.Input.Cursors.Hand;
                                        bd.BorderThickness = new Thickness(0, 0, 1, 1);
                                        bd.BorderBrush = Brushes.Blue;

                                        tb = new TextBlock();
                                        tb.FontSize = fontSettings.TextSize23;
                                        tb.FontFamily = fontSettings.TextFamily23;

                                        if (intOuter == dayIndex)
                                        {
                                            bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                                        }

                                        tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                                        Grid.SetRow(bd, intRowCount);
                                        Grid.SetColumn(bd, 1);

                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                        tb.Text = LookupNames[Convert.ToInt32(MuhurtaTable.Rows[intOuter][1])];
                                        bd.Child = tb;
                                        listGrid.Children.Add(bd);
                                    }
                                    else
                                    {
                                        // Continuation rows get one empty Border spanning columns
                                        // 0 and 1, drawn left, right and bottom. The row still has
                                        // an outline and still reports the table index when
                                        // clicked.
                                        bd = new Border();
                                        bd.Tag = intOuter;        // For date selection                                                                                        
                                        bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                                        bd.Cursor = System.Windows.Input.Cursors.Hand;
                                        bd.BorderThickness = new Thickness(1, 0, 1, 1);
                                        bd.BorderBrush = Brushes.Blue;

                                        Grid.SetRow(bd, intRowCount);
                                        Grid.SetColumn(bd, 0);
                                        Grid.SetColumnSpan(bd, 2);

                                        if (intOuter == dayIndex)
                                        {
                                            bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                                        }

                                        listGrid.Children.Add(bd);
                                    }

                                    // Column 2 shows the run as "start-end", built from its first
                                    // slice's start and its latest code-0 slice's end.
                                    bd = new Border();
                                    bd.Tag = intOuter;        // For date selection                       
                                    bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                                    bd.Cursor = System.Windows.Input.Cursors.Hand;
                                    bd.BorderThickness = new Thickness(0, 0, 1, 1);
                                    bd.BorderBrush = Brushes.Blue;

                                    tb = new TextBlock();
                                    tb.FontSize = CellFontSize;
                                    tb.FontFamily = fontSettings.TextFamily25;

                                    if (intOuter == dayIndex)
                                    {
                                        bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                                    }

                                    tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                                    Grid.SetRow(bd, intRowCount);
                                    Grid.SetColumn(bd, 2);

                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    tb.Text = st;
                                    bd.Child = tb;
                                    listGrid.Children.Add(bd);

                                    // Column 3 shows the highest percentage met in the run, e.g.
                                    // run slices at 30 and 60 give "60%".
                                    st = intPercent.ToString() + "%";

                                    bd = new Border();
                                    bd.Tag = intOuter;        // For date selection                       
                                    bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                                    bd.Cursor = System.Windows.Input.Cursors.Hand;
                                    bd.BorderThickness = new Thickness(0, 0, 1, 1);
                                    bd.BorderBrush = Brushes.Blue;

                                    tb = new TextBlock();
                                    tb.FontSize = CellFontSize;
                                    tb.FontFamily = fontSettings.TextFamily25;

                                    if (intOuter == dayIndex)
                                    {
                                        bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                                    }

                                    tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                                    Grid.SetRow(bd, intRowCount);
                                    Grid.SetColumn(bd, 3);

                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    tb.Text = st;
                                    bd.Child = tb;
                                    listGrid.Children.Add(bd);
                                    // Moves to a fresh grid row for the next run or table row.
                                    listGrid.RowDefinitions.Add(new RowDefinition());
                                    intRowCount = intRowCount + 1;

                                    // Clearing the flags and the percentage makes the next code-0
                                    // slice open a new run, whose percentage is measured from 0
                                    // again.
                                    boolFillTime = false;
                                    boolFillEndTime = false;
                                    intPercent = 0;
                                }
                            }
                        }

                        // After the last slice is processed, a run still open is emitted here, so
                        // runs reaching the end of the slice table are shown. If the last slice
                        // had code 1, the branch above already closed the run and reset
                        // boolFillTime, so it is not emitted twice.
                        if (intInner == dtComputeTime.Rows.Count - 1)
                        {
                            if (boolFillTime == true)
                            {
                                if (boolFillEndTime == true)
                                {
                                    st = stFillStart + "-" + stFillEnd;
                                    intOuterCount = intOuterCount + 1;
                                    // Applies the same first-versus-continuation rule as for runs
                                    // closed by a code-1 slice, using the running intOuterCount.
                                    if (intOuterCount == 1)
                                    {
                                        bd = new Border();
                                        bd.Tag = intOuter;        // For date selection                       
                                        bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                                        bd.Cursor = System.Windows.Input.Cursors.Hand;
                                        bd.BorderThickness = new Thickness(1, 0, 0, 1);
                                        bd.BorderBrush = Brushes.Blue;

                                        tb = new TextBlock();
                                        tb.FontSize = CellFontSize;
                                        tb.FontFamily = fontSettings.TextFamily25;

                                        if (intOuter == dayIndex)
                                        {
                                            bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                                        }

                                        tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                                        Grid.SetRow(bd, intRowCount);
                                        Grid.SetColumn(bd, 0);

                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                        tb.Text = MuhurtaTable.Rows[intOuter][0].ToString();
                                        bd.Child = tb;
                                        listGrid.Children.Add(bd);

                                        bd = new Border();
                                        bd.Tag = intOuter;        // For date selection                       
                                        bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                                        bd.Cursor = System.Windows.Input.Cursors.Hand;
                                        bd.BorderThickness = new Thickness(0, 0, 1, 1);
                                        bd.BorderBrush = Brushes.Blue;

                                        tb = new TextBlock();
                                        tb.FontSize = fontSettings.TextSize23;
                                        tb.FontFamily = fontSettings.TextFamily23;

                                        if (intOuter == dayIndex)
                                        {
                                            bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                                        }

                                        tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                                        Grid.SetRow(bd, intRowCount);
                                        Grid.SetColumn(bd, 1);

                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                        tb.Text = LookupNames[Convert.ToInt32(MuhurtaTable.Rows[intOuter][1])];
                                        bd.Child = tb;
                                        listGrid.Children.Add(bd);
                                    }
                                    else
                                    {
                                        bd = new Border();
                                        bd.Tag = intOuter;        // For date selection                       
                                        bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                                        bd.Cursor = System.Windows.Input.Cursors.Hand;
                                        bd.BorderThickness = new Thickness(1, 0, 1, 1);
                                        bd.BorderBrush = Brushes.Blue;

                                        Grid.SetRow(bd, intRowCount);
                                        Grid.SetColumn(bd, 0);
                                        Grid.SetColumnSpan(bd, 2);
                                        if (intOuter == dayIndex)
                                        {
                                            bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                                        }

                                        listGrid.Children.Add(bd);
                                    }
                                    bd = new Border();
                                    bd.Tag = intOuter;        // For date selection                       
                                    bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                                    bd.Cursor = System.Windows.Input.Cursors.Hand;
                                    bd.BorderThickness = new Thickness(0, 0, 1, 1);
                                    bd.BorderBrush = Brushes.Blue;

                                    tb = new TextBlock();
                                    tb.FontSize = CellFontSize;
                                    tb.FontFamily = fontSettings.TextFamily25;

                                    if (intOuter == dayIndex)
                                    {
                                        bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                                    }

                                    tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                                    Grid.SetRow(bd, intRowCount);
                                    Grid.SetColumn(bd, 2);

                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    tb.Text = st;
                                    bd.Child = tb;
                                    listGrid.Children.Add(bd);

                                    st = intPercent.ToString() + "%";

                                    bd = new Border();
                                    bd.Tag = intOuter;        // For date selection                       
                                    bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                                    bd.Cursor = System.Windows.Input.Cursors.Hand;
                                    bd.BorderThickness = new Thickness(0, 0, 1, 1);
                                    bd.BorderBrush = Brushes.Blue;

                                    tb = new TextBlock();
                                    tb.FontSize = CellFontSize;
                                    tb.FontFamily = fontSettings.TextFamily25;

                                    if (intOuter == dayIndex)
                                    {
                                        bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                                    }
                                    tb.Foreground = new SolidColorBrush(GetColorByCode(Convert.ToByte(MuhurtaTable.Rows[intOuter][MuhurtaTable.Columns.Count - 1])));
                                    Grid.SetRow(bd, intRowCount);
                                    Grid.SetColumn(bd, 3);

                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    tb.Text = st;
                                    bd.Child = tb;
                                    listGrid.Children.Add(bd);
                                    listGrid.RowDefinitions.Add(new RowDefinition());
                                    intRowCount = intRowCount + 1;
                                    // Resets the run state but keeps intOuterCount, which the
                                    // fallback check after the loop needs.
                                    boolFillTime = false;
                                    boolFillEndTime = false;
                                    intPercent = 0;
                                }
                            }
                        }

                    }
                    // Runs when no run was emitted for this table row, for example when every
                    // slice has code 1 or the slice table has no rows. One row is then built from
                    // MuhurtaTable itself: columns 2 and 3 as the time range and column 4 as the
                    // percentage.
                    if (intOuterCount == 0)
                    {
                        bd = new Border();
                        bd.Tag = intOuter;        // For date selection                       
                        bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                        bd.Cursor = System.Windows.Input.Cursors.Hand;
                        bd.BorderThickness = new Thickness(1, 0, 0, 1);
                        bd.BorderBrush = Brushes.Blue;

                        tb = new TextBlock();
                        tb.FontSize = CellFontSize;
                        tb.FontFamily = fontSettings.TextFamily25;

                        if (intOuter == dayIndex)
                        {
                            bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                        }

                        // Fallback cells use colour code 3 regardless of the table row's last
                        // column.
                        tb.Foreground = new SolidColorBrush(GetColorByCode(3));
                        Grid.SetRow(bd, intRowCount);
                        Grid.SetColumn(bd, 0);

                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        tb.Text = MuhurtaTable.Rows[intOuter][0].ToString();
                        bd.Child = tb;
                        listGrid.Children.Add(bd);

                        bd = new Border();
                        bd.Tag = intOuter;        // For date selection                       
                        bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                        bd.Cursor = System.Windows.Input.Cursors.Hand;
                        bd.BorderThickness = new Thickness(0, 0, 1, 1);
                        bd.BorderBrush = Brushes.Blue;

                        tb = new TextBlock();
                        tb.FontSize = fontSettings.TextSize23;
                        tb.FontFamily = fontSettings.TextFamily23;

                        if (intOuter == dayIndex)
                        {
                            bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                        }

                        tb.Foreground = new SolidColorBrush(GetColorByCode(3));
                        Grid.SetRow(bd, intRowCount);
                        Grid.SetColumn(bd, 1);

                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        tb.Text = LookupNames[Convert.ToInt32(MuhurtaTable.Rows[intOuter][1])];
                        bd.Child = tb;
                        listGrid.Children.Add(bd);

                        bd = new Border();
                        bd.Tag = intOuter;        // For date selection                       
                        bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                        bd.Cursor = System.Windows.Input.Cursors.Hand;
                        bd.BorderThickness = new Thickness(0, 0, 1, 1);
                        bd.BorderBrush = Brushes.Blue;

                        tb = new TextBlock();
                        tb.FontSize = CellFontSize;
                        tb.FontFamily = fontSettings.TextFamily25;

                        if (intOuter == dayIndex)
                        {
                            bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                        }

                        tb.Foreground = new SolidColorBrush(GetColorByCode(3));
                        Grid.SetRow(bd, intRowCount);
                        Grid.SetColumn(bd, 2);

                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        // The range here comes from the table row's columns 2 and 3 rather than
                        // from any slice.
                        tb.Text = MuhurtaTable.Rows[intOuter][2].ToString() + "-" + MuhurtaTable.Rows[intOuter][3].ToString();
                        bd.Child = tb;
                        listGrid.Children.Add(bd);

                        // Column 4 goes through Convert.ToInt32 before "%" is appended, so it must
                        // hold a value convertible to int.
                        st = Convert.ToInt32(MuhurtaTable.Rows[intOuter][4]) + "%";
                        bd = new Border();
                        bd.Tag = intOuter;        // For date selection                       
                        bd.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(OnCellMouseDown);
                        bd.Cursor = System.Windows.Input.Cursors.Hand;
                        bd.BorderThickness = new Thickness(0, 0, 1, 1);
                        bd.BorderBrush = Brushes.Blue;

                        tb = new TextBlock();
                        tb.FontSize = CellFontSize;
                        tb.FontFamily = fontSettings.TextFamily25;

                        if (intOuter == dayIndex)
                        {
                            bd.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
                        }

                        tb.Foreground = new SolidColorBrush(GetColorByCode(3));
                        Grid.SetRow(bd, intRowCount);
                        Grid.SetColumn(bd, 3);

                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        tb.Text = st;
                        bd.Child = tb;
                        listGrid.Children.Add(bd);
                        // The fallback row also pre-allocates the next grid row, like the other
                        // two paths.
                        listGrid.RowDefinitions.Add(new RowDefinition());
                        intRowCount = intRowCount + 1;
                    }
                }
            }
            // After all rows are drawn, CallFillTime runs once more with dayIndex, making it the
            // last index this method passes to muhurtaProcess.
            dtComputeTime = muhurtaProcess.CallFillTime(dayIndex, out bytGuna, out p);
        }
    }
}
