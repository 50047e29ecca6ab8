/*
 * Handles two selection changes on the parent window and feeds the results into the research
 * layout through GlobalState.SqlCache. ApplySelectedItem takes the StateComboBox choice, zeroes
 * twelve count labels and builds a string list of filter entries. The source of that list depends
 * on the selected index, and the list is handed to ApplyLayout. HandleViewChanged takes the
 * DayComboBox choice, sets or clears the event column and the view mode, and can reset
 * StateComboBox and rerun ApplySelectedItem. It then counts matching rows and calls
 * BuildFilteredRows and ApplySelections. Both methods share the SuppressEvents flag, the query
 * field and the SqlCache state.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using DallaRa;
using PdfSharp.Pdf.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Windows.Xps.Packaging;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Reads the grouping choice from StateComboBox and rebuilds the filter entries; the chosen
        /// index sets CategoryMode (index 0 gives 3, index 1 gives 0, index 2 gives 1, higher
        /// indexes give 2).
        /// </summary>
        public void ApplySelectedItem()
        {
            // Returns at once while SuppressEvents is set, so a programmatic index change does not
            // rerun this logic, and when nothing is selected.
            if (SuppressEvents || _frmParent.StateComboBox.SelectedItem == null) return;
            GlobalState.SqlCache.GroupName = _frmParent.StateComboBox.SelectedItem.ToString();
            // ColumnNameList is read by the combo box index, so it must have at least as many entries as
            // StateComboBox has items.
            GlobalState.SqlCache.ColumnName = GlobalState.SqlCache.ColumnNameList[_frmParent.StateComboBox.SelectedIndex];

            // These are local aliases for the twelve Planet and House labels on the parent window,
            // so they can all be reset in a few lines.
            Label grid_label1 = _frmParent.PlanetTwoLabel, grid_label2 = _frmParent.PlanetFourLabel, grid_label3 = _frmParent.PlanetSixLabel, grid_label4=_frmParent.PlanetEightLabel,
                 grid_label5 = _frmParent.PlanetTenLabel, grid_label6 = _frmParent.PlanetTwelveLabel, grid_label7 = _frmParent.HouseTwoLabel, grid_label8 = _frmParent.HouseFourLabel,
                 grid_label9 = _frmParent.HouseSixLabel, grid_label10 = _frmParent.HouseEightLabel, grid_label11 = _frmParent.HouseTenLabel, grid_label12 = _frmParent.HouseTwelveLabel;
            // Every one of the twelve labels shows "0" after this block, whichever branch runs
            // next.
            string Grid_label9 = "0", Grid_label12 = "0";
            grid_label9.Content = Grid_label9;
            grid_label12.Content = Grid_label12;
            grid_label11.Content = grid_label8.Content = grid_label5.Content = grid_label2.Content = grid_label1.Content = Grid_label9;
            grid_label7.Content = grid_label4.Content = grid_label3.Content = grid_label10.Content = grid_label6.Content = Grid_label12;

            // Index 3 and up fills the list from the distinct stored values of the ColumnName column.
            // Index 2 uses subdirectory names, index 1 uses SignNames, and index 0 resets to the
            // "Full" view.
            if (_frmParent.StateComboBox.SelectedIndex > 2)
            {
                GlobalState.SqlCache.CategoryMode = 2;
                DataTable dt1 = new DataTable();
                // A positive SelectedDirectory limits the distinct values to that directory and
                // its subdirectories; otherwise the whole table is searched.
                if (SelectedDirectory > 0)
                {
                    query = "Select DirNo,SubDirName,SubDirNo from LeoPalmData where DirNo=" + SelectedDirectory + " and subDirNo>0 order by SubDirName";
                    dt1 = DBModule.GetDataTable(query, @"Data\" + chartKey, false);
                    // Builds an IN list from the directory and its subdirectory numbers, e.g.
                    // directory 5 with subdirectories 7 and 9 gives "5,7,9," and the trailing
                    // comma is cut off below.
                    string subdirno = SelectedDirectory + ",";
                    if (dt1.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            subdirno += dt1.Rows[i]["SubDirNo"] + ",";
                        }
                    }
                    // Always drops the last comma; with no subdirectory rows "5," becomes "5", so
                    // the IN list is never empty.
                    subdirno = subdirno.Substring(0, subdirno.Length - 1);

                    // ColumnName is put into the SQL as a column name, so it must name a column of
                    // LeoPalmData. Rows with an empty subdirdetail or an empty or null value are
                    // left out.
                    query = "Select Distinct " + GlobalState.SqlCache.ColumnName + " from LeoPalmData  where DirNo in (" + subdirno + ")" + " and subdirdetail<>'' and " + GlobalState.SqlCache.ColumnName + " IS NOT NULL and " + GlobalState.SqlCache.ColumnName + " <>'' order by " + GlobalState.SqlCache.ColumnName;
                    dt1 = DBModule.GetDataTable(query, @"Data\" + chartKey, false);
                }
                else
                {
                    dt1 = DBModule.GetDataTable("Select Distinct " + GlobalState.SqlCache.ColumnName + " from LeoPalmData  where subdirdetail<>'' and " + GlobalState.SqlCache.ColumnName + " IS NOT NULL and " + GlobalState.SqlCache.ColumnName + " <>'' order by " + GlobalState.SqlCache.ColumnName, @"Data\" + chartKey, false);
                }
                // With no distinct values, ApplyLayout is not called and the previous layout stays
                // on screen.
                if (dt1.Rows.Count > 0)
                {
                    // One extra slot holds "All" as the last entry, e.g. three distinct values
                    // give an array of length 4.
                    string[] str = new string[dt1.Rows.Count + 1];
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        str[i] = dt1.Rows[i][GlobalState.SqlCache.ColumnName].ToString();
                    }
                    str[dt1.Rows.Count] = "All";
                    ApplyLayout(str.Length, str);
                }
            }
            else if (_frmParent.StateComboBox.SelectedIndex == 2)
            {
                // Both subgroup lists are replaced with empty lists before this mode is used.
                GlobalState.SqlCache.SubGroupFolderNos = new ArrayList();
                GlobalState.SqlCache.SubGroupFolderLists = new ArrayList();
                GlobalState.SqlCache.CategoryMode = 1;
                ArrayList SubDirNames = new ArrayList();
                query = "Select * from LeoPalmData where DirNo=" + SelectedDirectory + " order by SubDirName";
                DataTable dt2 = DBModule.GetDataTable(query, @"Data\" + chartKey, false);
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    // Only subdirectory names that start with a backslash are kept, with every
                    // backslash removed, e.g. "\Career" becomes "Career".
                    if (dt2.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
                        SubDirNames.Add(dt2.Rows[i]["SubDirName"].ToString().Replace("\\", ""));
                }
                string[] str = new string[SubDirNames.Count + 1];
                for (int i = 0; i < SubDirNames.Count; i++)
                {
                    str[i] = SubDirNames[i].ToString();
                }
                str[SubDirNames.Count] = "All";
                ApplyLayout(str.Length, str);

            }
            else if (_frmParent.StateComboBox.SelectedIndex == 1)
            {
                GlobalState.SqlCache.CategoryMode = 0;
                // The sign names are passed as they stand, with 3 as the first argument instead of
                // a count taken from the array.
                ApplyLayout(3, GlobalState.SqlCache.SignNames);
            }
            else
            {
                // Index 0 is the "Full" view: it lays out a single "Full" entry and assigns a
                // subgroup to every research record.
                GlobalState.SqlCache.CategoryMode = 3;
                string[] str = new string[1];
                str[0] = "Full";
                ApplyLayout(0, str);
                // The calculator is created only when first needed here and reused on later calls.
                if (calculator == null)
                    calculator = new ChartDataBuilder();
                // ResearchRecords is passed by reference, so AssignSubGroupToAll can change it;
                // the returned number is shown in ResultLabel below.
                int CompositeSubChakraOptions = calculator.AssignSubGroupToAll(ref GlobalState.SqlCache.ResearchRecords);
                GlobalState.SqlCache.SubGroupNames = new ArrayList();
                GlobalState.SqlCache.SubGroupNumbers = new ArrayList();
                // Subgroup names, numbers and the current name are cleared before
                // RecordFilterChoice fills the lists again through the ref parameters.
                GlobalState.SqlCache.SubGroupName = "";
                calculator.RecordFilterChoice(1, CompositeSubChakraOptions, "Full", ref GlobalState.SqlCache.SubGroupNames, ref GlobalState.SqlCache.SubGroupNumbers);
                _frmParent.ResultLabel.Content = CompositeSubChakraOptions;
            }            
        }


        /// <summary>
        /// Reads the event choice from DayComboBox, updates the event filter and view mode, and
        /// refreshes the counts and filtered rows.
        /// </summary>
        public void HandleViewChanged()
        {
            if (SuppressEvents || _frmParent.DayComboBox.SelectedItem == null) return;
            // The foreground is set to blue first; the index 0 branch below may change it to
            // black.
            _frmParent.DayComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.blueclr);
            // Index 0 clears the event filter and turns the view mode off.
            if (_frmParent.DayComboBox.SelectedIndex == 0)
            {
                GlobalState.SqlCache.EventName = GlobalState.SqlCache.EventColumnName = "";
                GlobalState.ReportCache.ViewMode = DisplayMode.Off;
                // The combo text turns black only when FirstComboBox is at index 1 or 2.
                if (_frmParent.FirstComboBox.SelectedIndex == 1 || _frmParent.FirstComboBox.SelectedIndex == 2)                
                    _frmParent.DayComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.black);                
                else
                    _frmParent.DayComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.blueclr);
            }
            else
            {
                GlobalState.SqlCache.EventName = _frmParent.DayComboBox.SelectedItem.ToString();
                // EventColumnList is indexed the same way by DayComboBox, so the two must stay the same
                // length.
                GlobalState.SqlCache.EventColumnName = GlobalState.SqlCache.EventColumnList[_frmParent.DayComboBox.SelectedIndex];
                // Choosing an event turns the view on and forces the grouping back to the "Full"
                // view at StateComboBox index 0.
                GlobalState.ReportCache.ViewMode = DisplayMode.On;
                SuppressEvents = true;
                _frmParent.StateComboBox.SelectedIndex = 0;
                // SuppressEvents stays set only while the index is changed, so the selection
                // handler does not run from that change; it is then called once below, after
                // EventName and EventColumnName are set.
                SuppressEvents = false;
                ApplySelectedItem();
            }
            // An empty filter makes DataTable.Select return every row, so when EventColumnName is empty
            // ItemLabel shows the full row count of ResultTableOne.
            string strWhereCondition = "";
            // When an event column is set, only rows with a non-null, non-empty value in it are
            // counted, e.g. 40 rows with 12 blanks give 28.
            if (GlobalState.SqlCache.EventColumnName.Length > 0)
                 strWhereCondition = "(" + GlobalState.SqlCache.EventColumnName + " IS NOT NULL and " + GlobalState.SqlCache.EventColumnName + "<>'' )";
            DataRow[] rw1 = GlobalState.SqlCache.ResultTableOne.Select(strWhereCondition);
            _frmParent.ItemLabel.Content = (rw1).Length;
            // The filtered rows are rebuilt after the event column and grouping are set, and the
            // selections are applied after that.
            BuildFilteredRows();
            ApplySelections();
        }
    }
}
