/*
 * Copies rows of the ChartPopMaster table in the ChartMaster SQLite database from one population
 * name to another, and drives label generation and filter toggles for this population control.
 * GeneratePopulationData reads the table's column schema, selects rows by source name and
 * language, optionally narrowed by population and house number, then reinserts each row with the
 * target name and, when filtered, a new house number. The filter handlers set the ignorePopulation
 * and ignoreHouseNo flags that GeneratePopulationData reads, so they must be set before it runs.
 * ToggleGenerate renders and saves each population page in turn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace ChartMaster
{
    /// <summary>
    /// Interaction logic for ChartPopulation.xaml
    /// </summary>
    public sealed partial class ChartPopulation : UserControl
    {
        /// <summary>
        /// Flips isGenerating and works only on the transition to true; toggling off leaves the
        /// button in the Brush/Font colours set at the top.
        /// </summary>
        private void ToggleGenerate(object sender, RoutedEventArgs e)
        {
            generateButton.Background = new SolidColorBrush(ButtonColors.ChartColors.Brush);
            generateButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.Font);
            isGenerating = !isGenerating;
            if (isGenerating)
            {
                // Runs SelectedIndex + 1 pages, so index 2 gives pages 1, 2 and 3; with no
                // selection (index -1) the loop does not run.
                for (int PopulationCount = 1; PopulationCount <= PopulationCombo.SelectedIndex + 1; PopulationCount++)
                {
                    // Each page gets its own page number and fresh X bounds before it is rendered,
                    // and its label row and grid are saved before the next page starts.
                    activePageNumber = PopulationCount;
                    minX = 0;
                    maxX = 0;
                    RenderLabel(PopulationCount);
                    SaveLabelRow(PopulationCount);
                    SaveGridChanges();
                }
                generateButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBrush);
                generateButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonFont);
            }
        }
        private void GeneratePopulationData(object sender, RoutedEventArgs e)
        {
            string cmdText = "ChartPopMaster";
            string strHouseNo = houseNoFromTextBox.Text;
            string strAllotedHouseNo = descriptionTextBox.Text;
            DataTable dtTableStructure = new DataTable();
            dtTableStructure = DallaRa.DBModule.GetDataTableSchema("Columns", "ChartMaster", false);
            DataTable dtColumnList = new DataTable();
            DataColumnCollection dcc = dtColumnList.Columns;
            DataColumn[] keys1 = new DataColumn[2];
            keys1[0] = new DataColumn("Data_Type", typeof(string));
            keys1[1] = new DataColumn("Column_Name", typeof(string));
            dcc.AddRange(keys1);
            // Without a TABLE_NAME column the column list stays empty.
            if (dtTableStructure.Columns.Contains("TABLE_NAME"))
            {
                DataRow[] dtRows = dtTableStructure.Select("TABLE_NAME='" + cmdText + "'");
                for (int i = 0; i < dtRows.Length; i++)
                {
                    DataRow dr = dtColumnList.NewRow();
                    dr["Data_Type"] = dtRows[i]["Data_Type"].ToString().ToUpper();
                    // DataRow column lookup ignores case, so "COLUMN_NAME" resolves to the
                    // Column_Name column added above.
                    dr["COLUMN_NAME"] = dtRows[i]["COLUMN_NAME"];
                    dtColumnList.Rows.Add(dr);
                }
            }

            // The source name has single quotes doubled to stay inside the SQL literal;
            // languageCode is appended unquoted.
            string strCommandText = "select * from [" + cmdText + "]  where PopulationName like '" + fromComboBox.SelectedItem.ToString().Replace("'", "''") + "' and LanguageCode=" + this.languageCode;
            // The population number is the combo index plus one, matching the page numbering in
            // ToggleGenerate.
            if (!ignorePopulation) strCommandText += " and Population=" + (populationComboBox.SelectedIndex + 1);
            // Convert.ToInt32 throws FormatException if the house number text is empty or not
            // numeric.
            if (!ignoreHouseNo) strCommandText += " and HouseNo=" + Convert.ToInt32(strHouseNo);
            DataTable dtTable = DBModule.GetDataTable(strCommandText, "ChartMaster", false);
            string strCommandTextINSUP = "";
            string strCommandTextINS = "", strCommandTextVAL = "";
            byte[] strImage = null;
            string strParamName = "", strRefreshedData = "";
            string strWhichDB = "Data Source =" + GlobalFunction.SetDBPath + "\\ChartMaster.db;Version=3;New=False;Compress=True;";
            // One command and connection serve every copied row; the connection is opened and
            // closed once per row.
            SQLiteCommand MyCommand = new SQLiteCommand("", new SQLiteConnection(strWhichDB));
            for (int i = 0; i < dtTable.Rows.Count; i++)
            {
                // Builds e.g. "insert into [ChartPopMaster]( [A],[B]) values(@p0,@p1)", with @pk
                // bound to the k-th schema column.
                strCommandTextINS = "insert into [" + cmdText + "](";
                strCommandTextINSUP = "";
                strCommandTextVAL = "";
                for (int k = 0; k < dtColumnList.Rows.Count; k++)
                {
                    strCommandTextINSUP = strCommandTextINSUP + "[" + dtColumnList.Rows[k]["Column_Name"].ToString() + "],";
                    strCommandTextVAL = strCommandTextVAL + "@p" + k.ToString() + ",";
                }
                // Drops the trailing comma left by the loop above.
                strCommandTextINSUP = strCommandTextINSUP.Substring(0, strCommandTextINSUP.Length - 1);
                strCommandTextVAL = strCommandTextVAL.Substring(0, strCommandTextVAL.Length - 1);
                strCommandTextINS = strCommandTextINS + " " + strCommandTextINSUP + ") values(" + strCommandTextVAL + ")";
                MyCommand.CommandText = strCommandTextINS;
                for (int k = 0; k < dtColumnList.Rows.Count; k++)
                {
                    System.Data.DbType _mydbtype;
                    strParamName = "@p" + k.ToString();
                    // Type suffix "int" maps to Int32, "BLOB" to Binary, anything else to String.
                    if (dtColumnList.Rows[k]["Data_Type"].ToString().EndsWith("int")) _mydbtype = System.Data.DbType.Int32;
                    else if (dtColumnList.Rows[k]["Data_Type"].ToString().EndsWith("BLOB")) _mydbtype = System.Data.DbType.Binary;
                    else _mydbtype = System.Data.DbType.String;
                    MyCommand.Parameters.Add(strParamName, _mydbtype);
                }
                MyCommand.Connection.Open();
                for (int k = 0; k < dtColumnList.Rows.Count; k++)
                {
                    if (dtColumnList.Rows[k]["Data_Type"].ToString().ToLower().Trim() != "blob")
                    {
                        // Non-blob values are copied as text; any column whose value equals the
                        // source name, not only PopulationName, is replaced by the target name.
                        strRefreshedData = dtTable.Rows[i][dtColumnList.Rows[k]["Column_Name"].ToString()].ToString();
                        if (strRefreshedData == fromComboBox.SelectedItem.ToString())
                        {
                            strRefreshedData = targetNameComboBox.SelectedItem.ToString();
                        }
                        // The house number is swapped for the description text only when the house
                        // filter is active and the value equals the entered number.
                        if (dtColumnList.Rows[k]["Column_Name"].ToString() ==
                         "HouseNo" && !ignoreHouseNo && strRefreshedData == strHouseNo)
                        {
                            strRefreshedData = strAllotedHouseNo;
                        }
                        MyCommand.Parameters["@p" + k.ToString()].Value = strRefreshedData;
                    }
                    else if (dtColumnList.Rows[k]["Data_Type"].ToString().ToLower().Trim() == "blob")
                    {
                        strParamName = "";
                        // A DBNull blob converts to an empty string, so null or empty images are
                        // stored as a one-byte array.
                        if (dtTable.Rows[i][dtColumnList.Rows[k]["Column_Name"].ToString()].ToString() != "")
                        {
                            strImage = (byte[])((dtTable.Rows[i][dtColumnList.Rows[k]["Column_Name"].ToString()]));
                        }
                        else
                        {
                            strImage = new byte[1];
                        }
                        MyCommand.Parameters["@p" + k.ToString()].Value = strImage;
                    }
                }
                // Parameters are cleared after each insert because the next row adds them again
                // under the same names.
                MyCommand.ExecuteNonQuery();
                MyCommand.Parameters.Clear();
                MyCommand.Connection.Close();
            }
            // Shown even when no rows matched.
            MessageBox.Show("Done...");
        }
        private void ShowResultGrid(object sender, RoutedEventArgs e)
        {
            overlayBorder.Visibility = Visibility.Collapsed;
            mainGrid.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Sets the flag that stops GeneratePopulationData adding the Population condition.
        /// </summary>
        private void DisablePopulationFilter(object sender, RoutedEventArgs e)
        {
            ignorePopulation = true;
            populationComboBox.IsEnabled = false;
        }
        /// <summary>
        /// Sets the flag that drops the HouseNo condition and house number substitution, and
        /// disables both inputs.
        /// </summary>
        private void DisableHouseNoFilter(object sender, RoutedEventArgs e)
        {
            ignoreHouseNo = true;
            houseNoFromTextBox.IsEnabled = false;
            descriptionTextBox.IsEnabled = false;
        }
        /// <summary>
        /// Restores the HouseNo condition and substitution used by GeneratePopulationData.
        /// </summary>
        private void EnableHouseNoFilter(object sender, RoutedEventArgs e)
        {
            ignoreHouseNo = false;
            houseNoFromTextBox.IsEnabled = true;
            descriptionTextBox.IsEnabled = true;
        }
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        private void ReturnToMainWindow(object sender, RoutedEventArgs e)
        {
            // Hides this control's host grid in the owning MainWindow, records the main window's
            // selected population name and reloads its name list.
            MainWindow m = GeneralExtensions.FindLogicalAncestor<MainWindow>(this);
            m.PopulationHostGrid.Visibility = Visibility.Collapsed;
            m.MainPanel.Visibility = Visibility.Visible;
            m.PopulationName = m.PopulationComboBox.SelectedItem.ToString();
            m.LoadPopulationNames();
        }
    }
}
