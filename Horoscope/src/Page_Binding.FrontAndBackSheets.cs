/*
 * Fills two grids and derives a list of page labels from them. The front grid holds orientation
 * and margin rows; the back grid holds a direction and page number for each face cell. The front
 * and back sheets are either loaded from '#' and ',' delimited strings, or BuildBackSheet derives
 * the back sheet from the H and V counts in the front grid and from aqle's page count.
 * ApplyLayoutPattern then overwrites those page numbers from a fixed order array. GeneratePages
 * splits the page total into bunches, and BuildPageList expands the first aqle back-sheet rows
 * into labelEntries through ResolveSheetPage, so the back sheet must exist before pages are
 * generated.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;

using System.Diagnostics;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Horoscope
{
    public partial class Page_Binding : UserControl
    {
        /// <summary>
        /// Parses '#'-separated records with three or four comma fields: serial number,
        /// orientation, margin and an optional cut margin that becomes 0 when absent. Example:
        /// "1,H,5#2,V,5,3" gives two rows, the first with CutMargin 0. A record with fewer than
        /// three fields throws on the index.
        /// </summary>
        private void LoadFrontSheet(string sheetData)
        {
            FrontSheetGrid.ItemsSource = null;
            DataTable table = new DataTable();
            table.Columns.Add("SNO", typeof(int));
            table.Columns.Add("Orientation", typeof(string));
            table.Columns.Add("Margin", typeof(string));
            table.Columns.Add( "CutMargin",typeof( string));
            string[] entries = sheetData.Split('#');
            foreach (string entry in entries)
            {
                DataRow row = table.NewRow();
                row["SNO"] = Convert.ToInt32(entry.Split(',')[0]);
                row["Orientation"] = Convert.ToString(entry.Split(',')[1]);
                row["Margin"] = Convert.ToString(entry.Split(',')[2]);
                if (entry.Split(',').Length > 3)
                {
                    row["CutMargin"] = Convert.ToString(entry.Split(',')[3]);
                }
                else
                { row["CutMargin"] =0;

                }
                // Each record overwrites this box, so it ends up showing the margin of the last
                // record.
                DetailTextBox.Text = Convert.ToString(entry.Split(',')[2]);
                table.Rows.Add(row);
            }

            FrontSheetGrid.ItemsSource = table.DefaultView;
        }
        /// <summary>
        /// Same record format as the front sheet, but every record needs all five fields. The page
        /// fields must hold integer text, because the int columns convert them on assignment.
        /// </summary>
        private void LoadBackSheet(string sheetData)
        {
            BackSheetGrid.ItemsSource = null;
            DataTable table = new DataTable();
            table.Columns.Add("Page", typeof(int));
            table.Columns.Add("F_Dir", typeof(string));
            table.Columns.Add("F_Page", typeof(int));
            table.Columns.Add("B_Dir", typeof(string));
            table.Columns.Add("B_Page", typeof(int));
            string[] entries = sheetData.Split('#');
            foreach (string entry in entries)
            {
                DataRow row = table.NewRow();
                row["Page"] = Convert.ToInt32(entry.Split(',')[0]);
                row["F_Dir"] = Convert.ToString(entry.Split(',')[1]);
                row["F_Page"] = Convert.ToString(entry.Split(',')[2]);
                row["B_Dir"] = Convert.ToString(entry.Split(',')[3]);
                row["B_Page"] = Convert.ToString(entry.Split(',')[4]);
                table.Rows.Add(row);
            }

            BackSheetGrid.ItemsSource = table.DefaultView;
        }
        private void OnAutoFillChanged(object sender, EventArgs e)
        {
            // The back sheet is rebuilt from scratch only while the box is ticked; the layout is
            // reapplied in both cases.
            if (ApplyCheckBox.IsChecked == true && ApplyCheckBox.IsChecked.HasValue == true)
            {
                BuildBackSheet();
            }
            ApplyPageLayout();
        }
        private void OnRefreshClick(object sender, EventArgs e)
        {
            ApplyPageLayout();
        }
        /// <summary>
        /// Rewrites only the direction columns of the existing back-sheet rows and leaves the page
        /// numbers alone. Each V in the front grid doubles the row count and each H doubles the
        /// column count. For example, H,V,H gives 2 rows by 4 columns and consumes back rows 0 to 7
        /// in order, so the back grid needs at least that many rows.
        /// </summary>
        private void ApplyBackSides()
        {
            string pattern = "";
            int horizontalCount = 0;
            int verticalCount = 0;

            for (int index = 0; index < FrontSheetGrid.Items.Count; index++)
            {
                DataRowView frontRow = (DataRowView)FrontSheetGrid.Items[index];
                if (frontRow.Row[1].ToString() == "H")
                {
                    pattern += "H";
                    horizontalCount += 1;
                }
                else if (frontRow.Row[1].ToString() == "V")
                {
                    pattern += "V";
                    verticalCount += 1;
                }
            }

            int rowCount = (int)Math.Pow(2, verticalCount);
            int columnCount = (int)Math.Pow(2, horizontalCount);
            string[] directions = { "Left", "Right" };

            // AlignBox index 0 switches to top/bottom labels, or to bottom only when aqle index 1
            // is selected; any other index keeps left/right.
            if (AlignBox.SelectedIndex == 0)
            {
                string[] topBottom = { "Top", "Botom" };
                directions = topBottom;
                if (aqle.SelectedIndex == 1)
                {
                    string[] bottomOnly = { "Botom", "Botom" };
                    directions = bottomOnly;
                }
            }
            int side = 0, backIndex = 0;
            // Under AlignBox 0 the side restarts at 0 on every row and flips per column, giving
            // 0,1,0,1 across a row. Under AlignBox 1 it flips once per row and holds across that
            // row. Any other index leaves every cell on side 0.
            for (int row = 0; row < rowCount; row++)
            {
                if (AlignBox.SelectedIndex == 0) { side = 0; }
                if (AlignBox.SelectedIndex == 1 && row > 0)
                {
                    if (side == 0) { side = 1; }
                    else { side = 0; };
                }
                for (int column = 0; column < columnCount; column++)
                {
                    if (AlignBox.SelectedIndex == 0 && column > 0)
                    {
                        if (side == 0) { side = 1; } else { side = 0; };
                    }
                    DataRowView backRow;
                    backRow = (DataRowView)BackSheetGrid.Items[backIndex++];
                    backRow.Row[1] = directions[side];
                    backRow.Row[3] = directions[side];
                }
            }
        }
            /// <summary>
            /// Creates one back row per page in aqle's selection, numbered from 1, binds the table,
            /// and then sets directions by the same rules as ApplyBackSides. The cells are counted
            /// from the front grid, so 2 to the power of the H plus V count must not exceed aqle's
            /// page count, or the row lookup runs past the end.
            /// </summary>
            private void BuildBackSheet()
        {
            {
                int pageCount;
                int horizontalCount;
                int verticalCount;
                { int index, row, rowCount, columnCount; string pattern = ""; pageCount = Convert.ToInt32(aqle.SelectedItem); DataTable table = new DataTable(); table.Columns.Add("Page", typeof(int)); table.Columns.Add("F_Dir", typeof(string)); table.Columns.Add("F_Page", typeof(int)); table.Columns.Add("B_Dir", typeof(string)); table.Columns.Add("B_Page", typeof(int)); for (index = 0; index < pageCount; index++) { DataRow newRow = table.NewRow(); newRow["Page"] = index + 1; table.Rows.Add(newRow); } BackSheetGrid.ItemsSource = table.DefaultView; horizontalCount = 0; verticalCount = 0; for (index = 0; index < FrontSheetGrid.Items.Count; index++) { DataRowView frontRow = (DataRowView)FrontSheetGrid.Items[index]; if (frontRow.Row[1].ToString() == "H") { pattern += "H"; horizontalCount++; } else if (frontRow.Row[1].ToString() == "V") { pattern += "V"; verticalCount++; } } rowCount = (int)Math.Pow(2, verticalCount); columnCount = (int)Math.Pow(2, horizontalCount); string[] directions; int side;
                        int backIndex;
                        string[] leftRight = { "Left", "Right" };
                        directions = leftRight;
                        if (AlignBox.SelectedIndex == 0)
                        {
                            string[] topBottom = { "Top", "Botom" };
                            directions = topBottom;
                            if (aqle.SelectedIndex == 1)
                            {
                                string[] bottomOnly = { "Botom", "Botom" };
                                directions = bottomOnly;
                            }
                        }
                        side = 0; backIndex = 0; for (row = 0; row < rowCount; row++)
                        {
                            if (AlignBox.SelectedIndex == 0) { side = 0; }
                            if (AlignBox.SelectedIndex == 1 && row > 0)
                            {
                                if (side == 0) { side = 1; }
                                else { side = 0; };
                            }
                            for (int column = 0; column < columnCount; column++)
                            {
                                if (AlignBox.SelectedIndex == 0 && column > 0)
                                {
                                    if (side == 0) { side = 1; } else { side = 0; };
                                }
                                DataRowView backRow;
                                backRow = (DataRowView)BackSheetGrid.Items[backIndex++];
                                backRow.Row[1] = directions[side];
                                // backIndex has already been incremented, so the default numbering
                                // is 1-based. Example: aqle 4 with orientations H,V gives front
                                // pages 1 to 4 and back pages 5 to 8.
                                backRow.Row[2] = backIndex;
                                backRow.Row[3] = directions[side];
                                backRow.Row[4] = pageCount + backIndex;
                            }
                        }
                        // The orientations in front-grid order, such as "HV", pick the fixed page
                        // order that replaces the sequential defaults.
                        ApplyLayoutPattern(pattern);
                    }
                }
            }
        private void ApplyLayoutPattern(string pattern)
        {
            // "HH" and "VV" share one order array. Any other pattern, including an empty one,
            // leaves the page numbers written earlier untouched.
            int position = 0; DataRowView backRow; int[] order = null; if (pattern != null)
            { switch (pattern) { case "V": order = OrderVIndexes; break; case "H": order = OrderHIndexes; break; case "VH": order = OrderVHIndexes; break; case "HV": order = OrderHVIndexes; break; case "HH": case "VV": order = OrderHHVVIndexes; break; case "VHV": order = OrderVHVIndexes; break; case "HVH": order = OrderHVHIndexes; break; case "VHVH": order = OrderVHVHIndexes; break; case "HVHV": order = OrderHVHVIndexes; break; }
            }
            {
                int index; if (order != null)
                {
                    for (index = 0; index < BackSheetGrid.Items.Count; index++)
                    {
                        backRow = (DataRowView)BackSheetGrid.Items[index];
                        // The order array holds front pages in its first N entries and back pages
                        // in the next N, where N is the back-row count. Row i therefore takes
                        // order[i] as its front page and order[i + N] as its back page, and
                        // position advances only after both reads.
                        backRow[4] = order[position + BackSheetGrid.Items.Count];
                        backRow[2] = order[position++];
                    }
                }
            }
        }
        /// <summary>
        /// count is the copies choice (sheets per bunch) under Bunch, and the page-count box under All.
        /// Example under All: 10 pages with 4 per side gives bunchSize 80, bunchCount 0 and remainder 10.
        /// That is 1.25 sheets, rounded up to lastCount 2, which makes one bunch. It produces 16
        /// entries, so PageNumberCombo lists 2 sheets.
        /// </summary>
        private void GeneratePages()
        { if (pageCountBox.Text == "") { MessageBox.Show("Page No not blank"); return; } int count = Convert.ToInt32(CopiesCombo.SelectedItem); if (BunchBox.SelectedIndex == 1) { count = Convert.ToInt32(pageCountBox.Text); } int lastCount = count; int sheetPages = Convert.ToInt32(aqle.SelectedItem); int bunchSize = count * sheetPages * 2; int bunchCount = Convert.ToInt32(pageCountBox.Text) / bunchSize; int remainder = Convert.ToInt32(pageCountBox.Text) - bunchCount * bunchSize; double remainderSheets = remainder / (sheetPages * 2.0); lastCount = (int)remainderSheets; if (remainderSheets > lastCount) { lastCount += 1; }; if (lastCount > 0) { bunchCount += 1; }; int perBunch = count; BuildPageList(perBunch, bunchCount, bunchSize, lastCount); string[] entries = labelEntries; string[] filled = (from entry in entries where HasContent(entry) select entry).ToArray(); int pageTotal = filled.Length / (Convert.ToInt32(aqle.SelectedItem) * 2); isLoading = true; PageNumberCombo.Items.Clear(); for (int index = 0; index < pageTotal; index++) { PageNumberCombo.Items.Add((index + 1).ToString()); }; PageNumberCombo.SelectedIndex = 0; isLoading = false; }
        /// <summary>
        /// Writes "page,direction" strings into a new 1000-slot labelEntries array. For each sheet
        /// of each bunch it writes aqle front entries and then aqle back entries, so every sheet
        /// adds 2 × aqle entries. Totals above 1000 overflow the array, and unused slots stay null.
        /// </summary>
        private void BuildPageList(int count, int bunchCount, int bunchSize, int lastCount)
        {
            int offset = 0; int page = 0; labelEntries = new string[1000]; int entryIndex = 0; int sheetPages = Convert.ToInt32(aqle.SelectedItem); for (int bunch = 0; bunch < bunchCount; bunch++)
            {
                // offset moves each bunch past all earlier ones; with bunchSize 16, the second
                // bunch starts at page 17. Only the final bunch shrinks to lastCount sheets, and
                // only when there is a partial remainder.
                offset = bunchSize * bunch; if (bunch == bunchCount - 1 && lastCount > 0)
                {
                    count = lastCount;
                }
                for (int sheet = 1; sheet <= count; sheet++)
                {
                    DataRowView backRow = null; for (int front = 0; front < Convert.ToInt32(aqle.SelectedItem); front++)
                    {
                        // Both loops read back rows 0 through aqle−1 by index, so the back grid
                        // must hold at least aqle rows.
                        backRow = (DataRowView)BackSheetGrid.Items[front];
                        page = ResolveSheetPage(Convert.ToInt32(backRow[2]), sheet, count, sheetPages);
                        labelEntries[entryIndex++] = (page + offset) + "," + backRow[1]
                                ;
                    }
                    for (int back = 0; back < Convert.ToInt32(aqle.SelectedItem); back++)
                    { backRow = (DataRowView)BackSheetGrid.Items[back]; page = ResolveSheetPage(Convert.ToInt32(backRow[4]), sheet, count, sheetPages); labelEntries[entryIndex++] = (page + offset) + "," + backRow[3]; }
                }
            }
        }
        /// <summary>
        /// Splits the page into blocks of four; each earlier block adds (count − 1) × 4. The sheet
        /// and the half value from the helper then add a further offset. Example with half 0: page
        /// 1, sheet 2, count 3 gives group 0 and offset 0, so the result is 1 + (1 + 0) × 2 = 3.
        /// </summary>
        private int ComputeSheetIndex(int page, int sheet, int count) { int group, groupOffset, half, result; int sheetNo = sheet; int pageNo = page; int total = count; group = (pageNo - 1) / 4; groupOffset = group * (total - 1) * 4; half = (int)(CalculationHelpers.FloorRemainderFloat(pageNo - 1, 4) / 2f); result = pageNo + groupOffset + (sheetNo - 1 + half * 2 * (total - sheetNo)) * 2; return result; }
        /// <summary>
        /// Positions up to sheetPages count forward from the start of the bunch; higher positions
        /// count back from its end, so the outer sheet carries the first and last pages. Example
        /// with sheetPages 4 and count 2: position 3 gives 3 on sheet 1 and 7 on sheet 2. Position
        /// 6 gives 4 + 6 + 4 = 14 on sheet 1 and 0 + 6 + 4 = 10 on sheet 2.
        /// </summary>
        private int ResolveSheetPage(int position, int sheet, int count, int sheetPages) { int page; if (position <= sheetPages) { page = (sheet - 1) * sheetPages + position; } else { page = (count - sheet) * sheetPages + position + sheetPages * (count - 1); }; return page; }
        private void OnPageTextChanged(object sender, RoutedEventArgs e) {
            // isInitializing stops the nested TextChanged that fires when this handler rewrites
            // box.Text. Empty text becomes "0". A trailing '.' typed with any key but Backspace
            // gets "1" appended, so "2." becomes "2.1", and lastKey is reset. Errors are shown
            // together with the current method's name, taken from a new StackFrame.
            try { if (isInitializing) return; TextBox box = (TextBox)sender; isInitializing = true; if (string.IsNullOrEmpty(box.Text)) { box.Text = "0"; } else if ((box.Text[box.Text.Length - 1] == '.') && (lastKey != Key.Back)) { box.Text += "1"; lastKey = Key.None; }; isInitializing = false; ApplyPageLayout(); } catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
    }
}
