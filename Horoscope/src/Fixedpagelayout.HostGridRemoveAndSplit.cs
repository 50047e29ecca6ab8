/*
 * Removes a row or column from a grid of chart cells, or splits one row off a tall chart, keeping
 * the grid consistent. Each cell is a FrmShow chart with two GridSplitter lines, a "row" one along
 * its bottom edge and a "col" one along its right edge, and the code finds them by names of the
 * form prefix_a_b. RemoveRow and RemoveColumn first change the span of elements that cross the
 * removed track, move later ones back by one, and queue those that start on it. They then delete
 * the queued elements, strip a temporary "N" name prefix, drop the definition, decrement RR or RC
 * and call ResizeTrack. ResizeTrack resets the star sizes and then calls RefreshIndexItems, which
 * refills the row and column combo boxes that RemoveRow, RemoveColumn and InsertChart read their
 * indices from.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout: Window
    {
        /// <summary>
        /// Deletes the grid row chosen in cmbDelRow. Charts and splitters that span it lose one row
        /// of span, those below it move up one row, and those that start on it are removed. Their
        /// names are renumbered to match.
        /// </summary>
        private void RemoveRow()
        {
            int _selectedRow=0;
            // The combo box holds RR+1 entries (see RefreshIndexItems), so its last index equals
            // RR. It is clamped to RR-1, the last real row.
            _selectedRow = cmbDelRow.SelectedIndex;
            if (_selectedRow >= RR)
            {
                _selectedRow = RR - 1;
            }            

            #region section to split inner elements

            // _ichartHT and _ichartVT are the two numbers parsed from an element's name, and
            // _ichartHS is its row span. RemoveRow lowers the first number and InsertChart names
            // new cells with row+rowspan-1, so the first number is treated as the chart's bottom
            // row and the second as its column.
            int _ichartHT =0;
            int _ichartVT = 0;
            int _ichartHS = 0;
            int _ichartCol = 0;
            int _ichartRow = 0;
          
            string _ElementName = "";
            string _Name = "";
            string _Colname = "";
            string _Rowname = "";
            // Queue of elements to delete after the scan. Only Name, Row and Col are later joined
            // into the name to match. Lookups such as "colspan", "row" and "col" resolve to
            // "Colspan", "Row" and "Col" because DataColumnCollection falls back to a
            // case-insensitive match.
            DataTable dttbl = new DataTable();
            DataColumnCollection dtaColl = dttbl.Columns;
            dtaColl.AddRange(new DataColumn[]
                {
                    new DataColumn("Name",typeof(string)),
                    new DataColumn("Row",typeof(int)),
                    new DataColumn("Col",typeof(int)),
                    new DataColumn("rowspan",typeof(int)),
                    new DataColumn("Colspan",typeof(int))
                });
            if (_selectedRow < RR)
            {
             // First pass. Every FrmShow is checked against the removed row, and its two splitters
             // are handled together with it.
             for (int i = 0; i < _Grid.Children.Count; i++)
                {
                    if (_Grid.Children[i].GetType() == typeof(FrmShow))
                    {
                        _ElementName = ((FrmShow)_Grid.Children[i]).Name;
                        // Each FrmShow name must have at least three '_' parts with numbers in the
                        // second and third. Otherwise the indexing or Convert.ToInt32 throws.
                        string[] _names = _ElementName.Split('_');

                        _ichartHT = Convert.ToInt32(_names[1]);
                        _ichartVT = Convert.ToInt32(_names[2]);

                        _Name = _names[0].ToString();
                        _ichartRow = Grid.GetRow(_Grid.Children[i]);
                        _ichartCol = Grid.GetColumn(_Grid.Children[i]);

                        Grid.GetColumnSpan(_Grid.Children[i]);
                        _ichartHS = Grid.GetRowSpan(_Grid.Children[i]);
                        // Charts that start above the removed row and whose first name number is
                        // below it sit fully above the row and are left as they are.
                        if (_ichartRow >= _selectedRow || _ichartHT >= _selectedRow)
                        {
                            // The chart starts at or above the removed row and reaches down to or
                            // past it, so it shrinks instead of moving. Example: a chart at row 1
                            // named Chart_3_0 with rowspan 3, and row 2 removed: the rowspan
                            // becomes 2 and the name becomes NChart_2_0.
                            if (_ichartRow <= _selectedRow && _ichartHT >= _selectedRow && _ichartHS > 1)
                            {
                                // The "N" prefix marks an element as already renumbered. Without
                                // it, the new name Chart_2_0 could be matched again later in this
                                // same pass as if it were the original element with that name.
                                Grid.SetRowSpan(_Grid.Children[i], _ichartHS - 1);
                                ((FrmShow)_Grid.Children[i]).Name =  "NChart" + '_' + (_ichartHT - 1).ToString() + "_" + (_ichartVT).ToString();

                                // The splitter names use the chart's old numbers, since the
                                // splitters have not been renamed yet.
                                _Colname = "col" + '_' + (_ichartHT).ToString() + '_' + _ichartVT.ToString();
                                _Rowname = "row" + '_' + (_ichartHT).ToString() + '_' + _ichartVT.ToString();
                               for (int j = 0; j < _Grid.Children.Count; j++)
                                {
                                    if (_Grid.Children[j].GetType() == typeof(GridSplitter))
                                    {
                                        // The row splitter sits on the chart's bottom row. That
                                        // row moves up by one, so the splitter moves with it.
                                        if (((GridSplitter)_Grid.Children[j]).Name == _Rowname)
                                        {                                    
                                            int _iRow = Grid.GetRow(_Grid.Children[j]);
                                            Grid.SetRow(_Grid.Children[j], _iRow - 1);
                                            ((GridSplitter)_Grid.Children[j]).Name = "Nrow_" + (_ichartHT - 1).ToString() + "_" + (_ichartVT).ToString();
                                        }
                                        // The col splitter covers the chart's full height, so its
                                        // row span shrinks just like the chart's.
                                        if (((GridSplitter)_Grid.Children[j]).Name == _Colname)
                                        {                                          
                                            Grid.SetRowSpan(_Grid.Children[j], _ichartHS - 1);
                                            ((GridSplitter)_Grid.Children[j]).Name = "Ncol" + '_' + (_ichartHT - 1).ToString() + "_" + (_ichartVT).ToString();
                                        }
                                    }
                                }
                                }
                            else
                            {
                                // A chart whose top row is the removed row is queued for deletion.
                                // Any other chart here lies below the row and moves up one row.
                                if (_ichartRow == _selectedRow)
                                {
                                     // Deletion is put off to a later loop because removing a
                                     // child now would shift _Grid.Children under the running
                                     // index i.
                                     DataRow row = dttbl.NewRow();
                                    row["Name"] = "Chart";
                                    row["Row"] = _ichartRow;
                                    row["Col"] = _ichartVT;
                                    row["rowspan"] = Grid.GetRowSpan(_Grid.Children[i]);
                                    row["colspan"] = Grid.GetColumnSpan(_Grid.Children[i]);
                                    dttbl.Rows.Add(row);
                                    
                                }
                                else
                                {
                                    Grid.SetRow(_Grid.Children[i], _ichartRow - 1);
                                   ((FrmShow)_Grid.Children[i]).Name = "NChart" + '_' + (_ichartHT - 1).ToString() + "_" + (_ichartVT).ToString();
                                }
                                // The chart's splitters follow the same rule as the chart. Those
                                // on the removed row are queued, and the rest move up and get an
                                // "N" name.
                                _Colname = "col" + '_' + (_ichartHT).ToString() + '_' + _ichartVT.ToString();
                                _Rowname = "row" + '_' + (_ichartHT).ToString() + '_' + _ichartVT.ToString();
                                for (int j = 0; j < _Grid.Children.Count; j++)
                                {
                                    if (_Grid.Children[j].GetType() == typeof(GridSplitter))
                                    {
                                        if (((GridSplitter)_Grid.Children[j]).Name == _Rowname)
                                        {                                          
                                            int _iRow = Grid.GetRow(_Grid.Children[j]);

                                            // The splitter's own grid row is compared, not the
                                            // chart's top row. A splitter on the removed row is
                                            // queued under its row index and the chart's column
                                            // number.
                                            if (_iRow == _selectedRow)
                                            {
                                                DataRow row = dttbl.NewRow();
                                                row["Name"] = "row";
                                                row["Row"] = _iRow;
                                                row["Col"] = _ichartVT;
                                                row["rowspan"] = Grid.GetRowSpan(_Grid.Children[j]);
                                                row["colspan"] = Grid.GetColumnSpan(_Grid.Children[j]);
                                                dttbl.Rows.Add(row);
                                            }
                                            else
                                            {
                                                Grid.SetRow(_Grid.Children[j], _iRow - 1);
                                                ((GridSplitter)_Grid.Children[j]).Name = "Nrow_" + (_ichartHT - 1).ToString() + "_" + (_ichartVT).ToString();
                                            }
                                        }
                                        if (((GridSplitter)_Grid.Children[j]).Name == _Colname)
                                        {                                        

                                            int _iRow = Grid.GetRow(_Grid.Children[j]);
                                            if (_iRow == _selectedRow)
                                            {
                                                DataRow row = dttbl.NewRow();
                                                row["Name"] = "col";
                                                row["Row"] = _iRow;
                                                row["Col"] = _ichartVT;
                                                row["rowspan"] = Grid.GetRowSpan(_Grid.Children[j]);
                                                row["colspan"] = Grid.GetColumnSpan(_Grid.Children[j]);
                                                dttbl.Rows.Add(row);
                                            }
                                            else
                                            {
                                                Grid.SetRow(_Grid.Children[j], _iRow - 1);
                                                ((GridSplitter)_Grid.Children[j]).Name = "Ncol" + '_' + (_ichartHT - 1).ToString() + "_" + (_ichartVT).ToString();
                                            }

                                            
                                        
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                 // Second pass. Each queued entry becomes a name "Name_Row_Col", for example
                 // "Chart_2_0", and the first FrmShow or GridSplitter with that exact name is
                 // removed.
                 for (int i = 0; i < dttbl.Rows.Count; i++)
                    {                                                                                                                            
                            string[] arrays = new string[5];
                            arrays[0] = dttbl.Rows[i]["Name"].ToString();
                            arrays[1] = "_";
                            arrays[2] = dttbl.Rows[i]["row"].ToString();
                            arrays[3] = "_";
                            arrays[4] = dttbl.Rows[i]["col"].ToString();
                            string ss = string.Concat(arrays);
                            for (int j = 0; j < _Grid.Children.Count; j++)
                            {
                                if (_Grid.Children[j].GetType() == typeof(FrmShow))
                                {
                                    if (((FrmShow)_Grid.Children[j]).Name == ss)
                                    {
                                        // break ends the inner loop right after the removal. This
                                        // deletes at most one element per entry and stops j from
                                        // going on over the collection that just shrank.
                                        _Grid.Children.Remove(_Grid.Children[j]);
                                        break;
                                    }
                                }
                                else if (_Grid.Children[j].GetType() == typeof(GridSplitter))
                                {
                                    if (((GridSplitter)_Grid.Children[j]).Name == ss)
                                    {
                                        _Grid.Children.Remove(_Grid.Children[j]);
                                        break;
                                    }
                                }
                            }
                        }

                        #region rename the grid splitters

                 // Third pass. The "N" prefix is stripped from everything renumbered above, which
                 // gives the final names. Every FrmShow and GridSplitter name is parsed again
                 // here, so all of them must still have the prefix_a_b form.
                 for (int j = 0; j < _Grid.Children.Count; j++)
                        {
                            if (_Grid.Children[j].GetType() == typeof(FrmShow))
                            {
                                _ElementName = ((FrmShow)_Grid.Children[j]).Name;
                                string[] _names = _ElementName.Split('_');                                
                                _ichartHT = Convert.ToInt32(_names[1]);
                                _ichartVT = Convert.ToInt32(_names[2]);
                                _Name = _names[0].ToString();
                                // A renamed chart always gets the fixed prefix "Chart" back, while
                                // a splitter keeps the rest of its own prefix, so "Nrow" becomes
                                // "row".
                                if (_Name.StartsWith("N"))
                                {
                                    ((FrmShow)_Grid.Children[j]).Name = "Chart" + '_' + _ichartHT.ToString() + '_' + _ichartVT.ToString();
                                }                                
                            }
                            else if (_Grid.Children[j].GetType() == typeof(GridSplitter))
                            {
                                _ElementName = ((GridSplitter)_Grid.Children[j]).Name;
                                string[] _names = _ElementName.Split('_');
                                _ichartHT = Convert.ToInt32(_names[1]);
                                _ichartVT = Convert.ToInt32(_names[2]);
                                _Name = _names[0].ToString();
                                if (_Name.StartsWith("N"))
                                {
                                    ((GridSplitter)_Grid.Children[j]).Name = _Name.Substring(1) + '_' + _ichartHT.ToString() + '_' + _ichartVT.ToString();
                                }                               
                            }
                        }
                    
                 #endregion


            }
            #endregion

            // The row definition is removed only after all children are re-indexed and renamed, so
            // no child is left pointing past the new row count during the passes.
            _Grid.RowDefinitions.RemoveAt(_selectedRow);
            // RR is kept by hand as the row count. ResizeTrack and RefreshIndexItems read the
            // lowered value.
            RR -= 1;
            // Star heights are rebuilt so the remaining rows share the freed space in proportion
            // to their current sizes.
            ResizeTrack("row",10);
        }

        /// <summary>
        /// Column version of RemoveRow. Spans, shifts, splitter moves and the second name number
        /// all work on columns instead of rows.
        /// </summary>
        private void RemoveColumn()
        {
            int _selectedRow = 0;
            // Despite its name, _selectedRow holds the column index chosen in ColumnComboBox. It
            // is clamped to RC-1 because that list has RC+1 entries.
            _selectedRow = ColumnComboBox.SelectedIndex;
            if (_selectedRow >= RC)
            {
                _selectedRow = RC - 1;
            }

            #region section to split inner elements

            int _ichartHT = 0;
            int _ichartVT = 0;
            // _ichartVS is the chart's column span. _ichartVT, the second name number, is treated
            // as its right-most column.
            int _ichartVS = 0;
            int _ichartCol = 0;
            int _ichartRow = 0;
            
            string _ElementName = "";
            string _Name = "";
            string _Colname = "";
            string _Rowname = "";

            DataTable dttbl = new DataTable();

            DataColumnCollection dtaColl = dttbl.Columns;
            dtaColl.AddRange(new DataColumn[]
                {
                    new DataColumn("Name",typeof(string)),
                    new DataColumn("Row",typeof(int)),
                    new DataColumn("Col",typeof(int)),
                    new DataColumn("rowspan",typeof(int)),
                    new DataColumn("Colspan",typeof(int))
                });

            if (_selectedRow < RC)
            {
                for (int i = 0; i < _Grid.Children.Count; i++)
                {
                    if (_Grid.Children[i].GetType() == typeof(FrmShow))
                    {
                        _ElementName = ((FrmShow)_Grid.Children[i]).Name;
                        string[] _names = _ElementName.Split('_');

                        _ichartHT = Convert.ToInt32(_names[1]);
                        _ichartVT = Convert.ToInt32(_names[2]);

                        _Name = _names[0].ToString();
                        _ichartRow = Grid.GetRow(_Grid.Children[i]);
                        _ichartCol = Grid.GetColumn(_Grid.Children[i]);

                        _ichartVS = Grid.GetColumnSpan(_Grid.Children[i]);
                        Grid.GetRowSpan(_Grid.Children[i]);

                        // Charts that start left of the removed column and whose right-most column
                        // is left of it are not touched.
                        if (_ichartCol >= _selectedRow || _ichartVT >= _selectedRow)
                        {
                            // The chart covers the removed column from the left and is more than
                            // one column wide, so its column span drops by one. Example: Chart_0_3
                            // at column 1 with colspan 3, and column 2 removed, becomes colspan 2
                            // and NChart_0_2.
                            if (_ichartCol <= _selectedRow && _ichartVT >= _selectedRow && _ichartVS > 1)
                            {
                                Grid.SetColumnSpan(_Grid.Children[i], _ichartVS - 1);

                                ((FrmShow)_Grid.Children[i]).Name = "NChart" + '_' + (_ichartHT).ToString() + "_" + (_ichartVT - 1).ToString();
                                _Colname = "col" + '_' + (_ichartHT).ToString() + '_' + _ichartVT.ToString();
                                _Rowname = "row" + '_' + (_ichartHT).ToString() + '_' + _ichartVT.ToString();
                                for (int j = 0; j < _Grid.Children.Count; j++)
                                {
                                    if (_Grid.Children[j].GetType() == typeof(GridSplitter))
                                    {
                                        // The col splitter sits on the chart's right-most column,
                                        // so it moves one column left with that edge.
                                        if (((GridSplitter)_Grid.Children[j]).Name == _Colname)
                                        {                                           
                                            int _iCol = Grid.GetColumn(_Grid.Children[j]);
                                            Grid.SetColumn(_Grid.Children[j], _iCol - 1);
                                            ((GridSplitter)_Grid.Children[j]).Name = "Ncol" + '_' + (_ichartHT).ToString() + "_" + (_ichartVT - 1).ToString();
                                        }
                                        // The row splitter runs the full width of the chart, so
                                        // its column span shrinks with the chart's.
                                        if (((GridSplitter)_Grid.Children[j]).Name == _Rowname)
                                        {
                                            Grid.SetColumnSpan(_Grid.Children[j], _ichartVS - 1);
                                            ((GridSplitter)_Grid.Children[j]).Name = "Nrow" + '_' + (_ichartHT).ToString() + "_" + (_ichartVT - 1).ToString();
                                        }
                                    }
                                }
                            }

                            else
                            {
                                // A chart whose left column is the removed column is queued with
                                // its first name number as Row and the removed column as Col.
                                // Charts further right move one column left.
                                if (_ichartCol == _selectedRow)
                                {
                                    DataRow row = dttbl.NewRow();
                                    row["Name"] = "Chart";
                                    row["Row"] = _ichartHT;
                                    row["Col"] = _selectedRow;
                                    row["rowspan"] = Grid.GetRowSpan(_Grid.Children[i]);
                                    row["colspan"] = Grid.GetColumnSpan(_Grid.Children[i]);
                                    dttbl.Rows.Add(row);
                                    
                                }
                                else
                                {
                                    Grid.SetColumn(_Grid.Children[i], _ichartCol - 1);
                                    ((FrmShow)_Grid.Children[i]).Name = "NChart" + '_' + (_ichartHT).ToString() + "_" + (_ichartVT - 1).ToString();
                                }
                                _Colname = "col" + '_' + (_ichartHT).ToString() + '_' + _ichartVT.ToString();
                                _Rowname = "row" + '_' + (_ichartHT).ToString() + '_' + _ichartVT.ToString();
                                for (int j = 0; j < _Grid.Children.Count; j++)
                                {
                                    if (_Grid.Children[j].GetType() == typeof(GridSplitter))
                                    {
                                        if (((GridSplitter)_Grid.Children[j]).Name == _Colname)
                                        {                                           

                                            int _iCol = Grid.GetColumn(_Grid.Children[j]);
                                            // A splitter on the removed column is queued.
                                            // Otherwise it moves left one column and gets an "N"
                                            // name so this same pass does not match it again.
                                            if (_iCol == _selectedRow)
                                            {
                                                DataRow row = dttbl.NewRow();
                                                row["Name"] = "col";
                                                row["Row"] = _ichartHT;
                                                row["Col"] = _iCol;
                                                row["rowspan"] = Grid.GetRowSpan(_Grid.Children[i]);
                                                row["colspan"] = Grid.GetColumnSpan(_Grid.Children[i]);
                                                dttbl.Rows.Add(row);
                                            }
                                            else
                                            {
                                                Grid.SetColumn(_Grid.Children[j], _iCol - 1);
                                                ((GridSplitter)_Grid.Children[j]).Name = "Ncol" + '_' + (_ichartHT).ToString() + "_" + (_ichartVT - 1).ToString();
                                            }
                                        }
                                        if (((GridSplitter)_Grid.Children[j]).Name == _Rowname)
                                        {                                           

                                            int _iCol = Grid.GetColumn(_Grid.Children[j]);
                                            if (_iCol == _selectedRow)
                                            {
                                                DataRow row = dttbl.NewRow();

                                                row["Name"] = "row";
                                                row["Row"] = _ichartHT;
                                                row["Col"] = _iCol;
                                                row["rowspan"] = Grid.GetRowSpan(_Grid.Children[i]);
                                                row["colspan"] = Grid.GetColumnSpan(_Grid.Children[i]);
                                                dttbl.Rows.Add(row);
                                            }
                                            else
                                            {
                                                Grid.SetColumn(_Grid.Children[j], _iCol - 1);
                                                ((GridSplitter)_Grid.Children[j]).Name = "Nrow" + '_' + (_ichartHT).ToString() + "_" + (_ichartVT - 1).ToString();
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                 // Queued entries are matched by their "Name_Row_Col" string, and one element is
                 // removed for each. break stops the scan right after a removal, just as in
                 // RemoveRow.
                 for (int i = 0; i < dttbl.Rows.Count; i++)
                    {
                        string[] arrays = new string[5];
                        arrays[0] = dttbl.Rows[i]["Name"].ToString();
                        arrays[1] = "_";
                        arrays[2] = dttbl.Rows[i]["row"].ToString();
                        arrays[3] = "_";
                        arrays[4] = dttbl.Rows[i]["col"].ToString();
                        string ss = string.Concat(arrays);
                        for (int j = 0; j < _Grid.Children.Count; j++)
                        {
                            if (_Grid.Children[j].GetType() == typeof(FrmShow))
                            {
                                if (((FrmShow)_Grid.Children[j]).Name == ss)
                                {
                                    _Grid.Children.Remove(_Grid.Children[j]);
                                    break;
                                }
                            }
                            else if (_Grid.Children[j].GetType() == typeof(GridSplitter))
                            {
                                if (((GridSplitter)_Grid.Children[j]).Name == ss)
                                {
                                    _Grid.Children.Remove(_Grid.Children[j]);
                                    break;
                                }
                            }
                        }
                    }


                 // Strips the temporary "N" prefix from every renumbered chart and splitter. All
                 // of their names are parsed again, so each one must have the prefix_a_b form.
                 for (int j = 0; j < _Grid.Children.Count; j++)
                    {
                        if (_Grid.Children[j].GetType() == typeof(FrmShow))
                        {
                            _ElementName = ((FrmShow)_Grid.Children[j]).Name;
                            string[] _names = _ElementName.Split('_');
                            _ichartHT = Convert.ToInt32(_names[1]);
                            _ichartVT = Convert.ToInt32(_names[2]);
                            _Name = _names[0].ToString();
                            if (_Name.StartsWith("N"))
                            {
                                ((FrmShow)_Grid.Children[j]).Name = "Chart" + '_' + _ichartHT.ToString() + '_' + _ichartVT.ToString();
                            }
                        }
                        else if (_Grid.Children[j].GetType() == typeof(GridSplitter))
                        {
                            _ElementName = ((GridSplitter)_Grid.Children[j]).Name;
                            string[] _names = _ElementName.Split('_');
                            _ichartHT = Convert.ToInt32(_names[1]);
                            _ichartVT = Convert.ToInt32(_names[2]);
                            _Name = _names[0].ToString();
                            if (_Name.StartsWith("N"))
                            {
                                ((GridSplitter)_Grid.Children[j]).Name = _Name.Substring(1) + '_' + _ichartHT.ToString() + '_' + _ichartVT.ToString();
                            }                            
                        }
                    }
                }
            #endregion

             // The column definition is dropped after the children are renumbered. RC is then
             // lowered, and the widths are rebuilt.
             _Grid.ColumnDefinitions.RemoveAt(_selectedRow);
            RC -= 1;
            ResizeTrack("col", 10);
        }

        /// <summary>
        /// Turns every row or column of _Grid into a star size equal to its current pixel size plus
        /// _SplitterSize. Any other value of _RowOrCol changes nothing but still refreshes the
        /// combo boxes.
        /// </summary>
        private void ResizeTrack(string _RowOrCol, double _SplitterSize)
        {
            int rCount = 0; int cCount = 0;
            try
            {
                if (_RowOrCol == "row")
                {
                    for (rCount = 0; rCount < RR; rCount++)
                    {
                        // ActualHeight is from the last layout pass. Example: rows of 100 and 300
                        // pixels become 110* and 310*, so the grid shares its height in about that
                        // ratio and fills the space of the removed row.
                        _Grid.RowDefinitions[rCount].Height = new GridLength(_Grid.RowDefinitions[rCount].ActualHeight + _SplitterSize, GridUnitType.Star);
                    }
                }
                if (_RowOrCol == "col")
                {
                    for (cCount = 0; cCount < RC; cCount++)
                    {
                        _Grid.ColumnDefinitions[cCount].Width = new GridLength(_Grid.ColumnDefinitions[cCount].ActualWidth + _SplitterSize, GridUnitType.Star);
                    }
                }
                // The combo boxes are refilled only when the resize succeeds. An exception skips
                // this call and is shown in a message box instead.
                RefreshIndexItems();
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }
        }
        /// <summary>
        /// Refills both index combo boxes with one-based labels. Each entry's zero-based
        /// SelectedIndex is the grid index used by RemoveRow, RemoveColumn and InsertChart.
        /// </summary>
        private void RefreshIndexItems()
        {
            ColumnComboBox.Items.Clear();
            cmbDelRow.Items.Clear();
            // There are RR+1 labels. For example, RR=3 gives "1" to "4" with indices 0 to 3, and
            // index 3 is the one that RemoveRow clamps.
            for (int i = 1; i <= RR + 1; i++)
            {
                cmbDelRow.Items.Add(i.ToString());
            }
            for (int j = 1; j <= RC + 1; j++)
            {
                ColumnComboBox.Items.Add(j.ToString());
            }
            // Resetting both selections to index 0 means the next action targets the first row and
            // column unless the user picks again.
            cmbDelRow.SelectedIndex = 0;
            ColumnComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Takes the chart whose top-left cell is the selected row and column and frees its bottom
        /// row. One new single-cell chart with its own two splitters is placed in each column of
        /// that row.
        /// </summary>
        private void InsertChart()
        {
            #region Variables Declaration

            int _ichartRow = 0;
            int _ichartCol=0;
            int _ichartHT=0;
            int _ichartVT=0;
            int _ichartHS = 0;
            int _ichartVS=0;
            string _ElementName="";
            string _FindName = "Chart";

            #endregion

            int _selectedRow=0;
            int _selectedColumn=0;
            #region Selected Row and selected Column

            _selectedRow = cmbDelRow.SelectedIndex;
            _selectedColumn = ColumnComboBox.SelectedIndex;

            #endregion

            #region finding the chart element and reduce the row span

            for (int i = 0; i < _Grid.Children.Count; i++)
            {
                if (_Grid.Children[i].GetType() == typeof(FrmShow))
                {
                    // Only a chart that starts exactly at the selected cell and is more than one
                    // row tall qualifies. The first match is taken, and the break below stops the
                    // search.
                    if (Grid.GetRow(_Grid.Children[i]) == _selectedRow && Grid.GetColumn(_Grid.Children[i]) == _selectedColumn && Grid.GetRowSpan(_Grid.Children[i])>1)                      
                    {
                        _ElementName = ((FrmShow)_Grid.Children[i]).Name;
                        string[] _names = _ElementName.Split('_');

                        _ichartHT = Convert.ToInt32(_names[1]);
                        _ichartVT = Convert.ToInt32(_names[2]);

                       
                        _ichartRow = Grid.GetRow(_Grid.Children[i]);
                        _ichartCol = Grid.GetColumn(_Grid.Children[i]);

                       
                        _ichartVS = Grid.GetColumnSpan(_Grid.Children[i]);
                        _ichartHS = Grid.GetRowSpan(_Grid.Children[i]);
                        // The chart gives up its bottom row. It is renamed straight away with its
                        // first number lowered, with no "N" step, because only this one chart is
                        // renumbered.
                        Grid.SetRowSpan(_Grid.Children[i], _ichartHS - 1);

                        ((FrmShow)_Grid.Children[i]).Name =_FindName + '_' + (_ichartHT - 1).ToString() + "_" + (_ichartVT).ToString();

                        string _name1 = "col" + '_' + (_ichartHT).ToString() + '_' +  _ichartVT.ToString() ;
                        string _name2 = "row" + '_' + (_ichartHT ).ToString() + '_' + _ichartVT.ToString();
                        for (int j = 0; j < _Grid.Children.Count; j++)
                        {
                            if (_Grid.Children[j].GetType() == typeof(GridSplitter))
                            {
                                // The chart's row splitter moves up onto what is now its bottom
                                // row. The col splitter's row span shrinks to the new height.
                                if (((GridSplitter)_Grid.Children[j]).Name ==_name2 )
                                {                                  
                                    int _iRow = Grid.GetRow(_Grid.Children[j]);
                                    Grid.SetRow(_Grid.Children[j], _iRow - 1);
                                    ((GridSplitter)_Grid.Children[j]).Name = "row" + '_' + (_ichartHT - 1).ToString() + '_' + (_ichartVT).ToString();
                                    
                                }
                                if (((GridSplitter)_Grid.Children[j]).Name == _name1)
                                {                                                                      
                                    Grid.SetRowSpan(_Grid.Children[j], _ichartHS - 1);
                                    ((GridSplitter)_Grid.Children[j]).Name = "col" + '_' + (_ichartHT - 1).ToString() + '_' + (_ichartVT).ToString();
                                }
                            }
                        }
                                              
                        break;
                    }
                }
            }

            #endregion


            #region Inserting the new splitters

            // rr is the row the chart just gave up. Example: a chart at row 1 with rowspan 3 gives
            // rr = 1+3-1 = 3.
            int rr = _ichartRow + _ichartHS - 1;

            // One new cell is made for each column the chart covered. If no chart qualified,
            // _ichartVS is still 0 and nothing is inserted.
            for (int i = 0; i < _ichartVS; i++)
                {
                   #region add the splitter for row to underlie from chart

                    // The horizontal line is _GridLine high and stretches across the cell's bottom
                    // edge. Its name, row_rr_column, fits the lookups in RemoveRow and
                    // RemoveColumn.
                    GridSplitter _hgridSplit = new GridSplitter();
                    _hgridSplit.Name = "row" + '_' + rr.ToString() + "_" + (_ichartCol + i).ToString();
                    // Double-click and the shared context menu are set up the same way on both new
                    // splitters.
                    _hgridSplit.MouseDoubleClick += this.MergeSpanClick;
                    _hgridSplit.ContextMenu = SplitterContextMenu;
                    _hgridSplit.Height = _GridLine;
                    _hgridSplit.HorizontalAlignment = HorizontalAlignment.Stretch;
                    _hgridSplit.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    _hgridSplit.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                    Grid.SetRow(_hgridSplit, rr);
                    Grid.SetColumn(_hgridSplit, _ichartCol + i);
                    _Grid.Children.Add(_hgridSplit);

                    #endregion

                   #region add the splitter for Column to underlie from chart
                    // The vertical line is _GridLine wide and sits on the cell's right edge, named
                    // col_rr_column.
                    GridSplitter _vgridSplit = new GridSplitter();
                    _vgridSplit.Name = "col" + '_' + rr.ToString() + "_" + (_ichartCol + i).ToString();
                    _vgridSplit.MouseDoubleClick += this.MergeSpanClick;
                    _vgridSplit.ContextMenu = SplitterContextMenu;
                    _vgridSplit.Width = _GridLine;
                    _vgridSplit.HorizontalAlignment = HorizontalAlignment.Right;
                    _vgridSplit.VerticalAlignment = VerticalAlignment.Stretch; ;
                    _vgridSplit.Background= new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                    Grid.SetRow(_vgridSplit, rr);
                    Grid.SetColumn(_vgridSplit, (_ichartCol + i));
                    _Grid.Children.Add(_vgridSplit);

                    #endregion

                  #region Adding the Chart to the below Row
                    // The new chart is named Chart_rr_column, so its bottom row and column are
                    // both rr and its own column, which a one-cell chart needs.
                    FrmShow _Chart = new FrmShow();
                    _Chart.Name = "Chart" + '_' + rr.ToString() + "_" + (_ichartCol + i).ToString();
                    _Chart.SetLanguageCode = this._LanguageCode;
                    // The right and bottom margins of _GridLine keep the chart from covering the
                    // two splitter lines in its cell.
                    _Chart.Margin = new Thickness(0, 0, _GridLine, _GridLine);
                    Grid.SetRow(_Chart, rr);
                    Grid.SetColumn(_Chart, (_ichartCol + i));
                    // The new chart gets the same mouse handlers, OnChartMouseDown and
                    // SwapChartWithSelected, that this window uses for chart selection and
                    // swapping.
                    _Chart.MouseLeftButtonDown += new MouseButtonEventHandler(OnChartMouseDown);
                    _Chart.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SwapChartWithSelected);
                    _Grid.Children.Add(_Chart);
                    #endregion
               
                }
          #endregion

        }
      

    }
}
