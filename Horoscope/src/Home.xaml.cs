/*
 * Runs the research and statistics screen of FrmShow. It steps a dd/MM/yyyy statistics date by a
 * day, month or year, and keeps a start/end report range on two date pickers. It also saves or
 * drops research result tables, copies the LeoPalmData table into a new SQLite file, and draws
 * per-subgroup bar charts. Dates are kept in fields as dd/MM/yyyy strings and parsed back each
 * time by splitting on '/'. The isEventSaved and isLoading flags let code change a picker or list
 * without re-entering the handlers meant for user changes. optMain and optSub pick the
 * OnSaveClicked branch and whether charts read GlobalState.ReportCache or GlobalState.SqlCache.
 */
using System;
using System.Collections.Generic;
using DallaRa;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using CityDB;
using System.IO;
using System.Data.SQLite;
using System.Linq;

namespace Horoscope
{
    public partial class  FrmShow : UserControl
    {
		#region Research Statistics
		/// <summary>
		/// Reads the stored date by position (index 0 day, 1 month, 2 year), adds one day and
		/// writes it back in the same form, so 31/12/2023 becomes 01/01/2024. The title is updated
		/// and ApplyStatisticsRules is called. A string that does not split into three numeric
		/// parts throws from the indexer or Convert.ToInt32.
		/// </summary>
		private void AddDayClick(object sender, RoutedEventArgs e)
        {
            string[] strDateArray = _eventDateForStatistics.Split('/');
            int intYear = Convert.ToInt32(strDateArray[2]);
            int intMonth = Convert.ToInt32(_eventDateForStatistics.Split('/')[1]);
            int intDay = Convert.ToInt32(_eventDateForStatistics.Split('/')[0]);

            DateTime dt = new DateTime(intYear, intMonth, intDay);
            dt = dt.AddDays(1);

            _eventDateForStatistics = dt.ToString("dd/MM/yyyy");
            TitleLabel.Content = _eventDateForStatistics;
            ApplyStatisticsRules();
        }
        /// <summary>
        /// Same parse and write-back as AddDayClick, stepping one month. DateTime.AddMonths clamps
        /// to the last day of the target month, so 31/01/2024 becomes 29/02/2024, and a later click
        /// does not bring day 31 back.
        /// </summary>
        private void AddMonthClick(object sender, RoutedEventArgs e)
        {
            string[] strDateArray = _eventDateForStatistics.Split('/');
            int intYear = Convert.ToInt32(strDateArray[2]);
            int intMonth = Convert.ToInt32(_eventDateForStatistics.Split('/')[1]);
            int intDay = Convert.ToInt32(_eventDateForStatistics.Split('/')[0]);

            DateTime dt = new DateTime(intYear, intMonth, intDay);
            dt = dt.AddMonths(1);

            _eventDateForStatistics = dt.ToString("dd/MM/yyyy");
            TitleLabel.Content = _eventDateForStatistics;
            ApplyStatisticsRules();
        }

        /// <summary>
        /// Steps one year. AddYears turns 29/02/2024 into 28/02/2025 because the target year has no
        /// 29 February.
        /// </summary>
        private void AddYearClick(object sender, RoutedEventArgs e)
        {
            string[] strDateArray = _eventDateForStatistics.Split('/');
            int intYear = Convert.ToInt32(strDateArray[2]);
            int intMonth = Convert.ToInt32(_eventDateForStatistics.Split('/')[1]);
            int intDay = Convert.ToInt32(_eventDateForStatistics.Split('/')[0]);

            DateTime dt = new DateTime(intYear, intMonth, intDay);
            dt = dt.AddYears(1);

            _eventDateForStatistics = dt.ToString("dd/MM/yyyy");
            TitleLabel.Content = _eventDateForStatistics;
            ApplyStatisticsRules();
        }
        /// <summary>
        /// Resets the statistics date to the local current date, in the same dd/MM/yyyy form that
        /// the step buttons parse.
        /// </summary>
        private void SetTodayClick(object sender, RoutedEventArgs e)
        {
            DateTime dt = DateTime.Now;
            _eventDateForStatistics = dt.ToString("dd/MM/yyyy");
            TitleLabel.Content = _eventDateForStatistics;
            ApplyStatisticsRules();
        }
        /// <summary>
        /// Moves the whole report range. Here birthDate and birthTime hold the start and end dates
        /// as dd/MM/yyyy strings, and the end is shifted so the gap between them stays the same.
        /// For example, start 01/01/2020 and end 11/01/2020 give a gap of 10 days; picking
        /// 05/03/2020 as the start sets the end to 15/03/2020.
        /// </summary>
        private void StartDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // isEventSaved is true while this code itself is setting a picker, and returning here
            // keeps that change from being handled again. A cleared start picker (null) leaves the
            // range as it was.
            if (isEventSaved==true || ReportStartPicker.SelectedDate == null)
                return;

            int i1 = Convert.ToInt32(birthDate.Split('/')[2]);
            int i2 = Convert.ToInt32(birthDate.Split('/')[1]);
            int i3 = Convert.ToInt32(birthDate.Split('/')[0]);
            DateTime dt1 = new DateTime(i1, i2, i3);

            int j1 = Convert.ToInt32(birthTime.Split('/')[2]);
            int j2 = Convert.ToInt32(birthTime.Split('/')[1]);
            int j3 = Convert.ToInt32(birthTime.Split('/')[0]);
            DateTime dt2 = new DateTime(j1, j2, j3);

            // ts.Days is the whole-day gap, end minus start; it is negative only if the stored end
            // lies before the stored start.
            TimeSpan ts = dt2.Subtract(dt1);

            int DaysDiff = ts.Days;
            birthDate = ReportStartPicker.SelectedDate.Value.ToString("dd/MM/yyyy");
            // The flag is raised around the assignment to ToDatePicker, so EndDateChanged, if
            // raised by that assignment, returns at once instead of checking a half-updated range.
            // It is lowered again before GetPackageOnSelection runs.
            isEventSaved = true;
            ToDatePicker.SelectedDate = ReportStartPicker.SelectedDate.Value.AddDays(DaysDiff);
            birthTime = ToDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
            isEventSaved = false;
            GetPackageOnSelection();
        }
        /// <summary>
        /// Takes a new end date only if it is not earlier than the stored start date. Otherwise it
        /// warns the user and puts the previous end date back on the picker.
        /// </summary>
        private void EndDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isEventSaved == true)
                return;

            int i1 = Convert.ToInt32(birthDate.Split('/')[2]);
            int i2 = Convert.ToInt32(birthDate.Split('/')[1]);
            int i3 = Convert.ToInt32(birthDate.Split('/')[0]);
            DateTime dt1 = new DateTime(i1, i2, i3);

            int j1 = Convert.ToInt32(birthTime.Split('/')[2]);
            int j2 = Convert.ToInt32(birthTime.Split('/')[1]);
            int j3 = Convert.ToInt32(birthTime.Split('/')[0]);
            DateTime dt2 = new DateTime(j1, j2, j3);

            TimeSpan ts = dt2.Subtract(dt1);

            int DaysDiff = ts.Days;
            // birthTime is overwritten before the check. The rejected branch sets it again from
            // the restored picker value, so on both paths it ends equal to the picker.
            birthTime = ToDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
            int k1 = Convert.ToInt32(birthTime.Split('/')[2]);
            int k2 = Convert.ToInt32(birthTime.Split('/')[1]);
            int k3 = Convert.ToInt32(birthTime.Split('/')[0]);
            DateTime dt3 = new DateTime(k1, k2, k3);
            // CompareTo below zero means the new end is earlier than the start. An end equal to
            // the start is accepted.
            if (dt3.CompareTo(dt1) < 0)
            {
                System.Windows.MessageBox.Show("End Date must not be less than Start Date.");
                // Raising isEventSaved makes the selection change caused by restoring dt2 return
                // at the top of this handler instead of running the check again.
                isEventSaved = true;
                ToDatePicker.SelectedDate = dt2;

                birthTime = ToDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
                isEventSaved = false;
                return;
            }
            GetPackageOnSelection();
        }
        /// <summary>
        /// Runs one of three save actions chosen by optMain and optSub: store the selected rule's
        /// results in a new or emptied table of Research\FormulaDB; drop a chosen FormulaDB table;
        /// or copy LeoPalmData into a new SQLite file. Pairs matched by no branch, such as optMain
        /// 5 with optSub 0, do nothing.
        /// </summary>
        private void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            // The parent Research_Control is only checked by the LeoPalmData copy, which does
            // nothing when this control has no such ancestor.
            Research_Control parentControl = PageFinder.FindParent<Research_Control>(this);
            if (optMain == 1 && optSub == 1 || optMain == 5 && optSub == 1 || optMain == 6 && optSub == 0)
            {
                // Index 0 is the "Select" placeholder that the Fill methods put at the top, not a
                // rule.
                if (ResearchTableList.SelectedIndex == 0)
                {
                    System.Windows.MessageBox.Show("Select Rule First.");
                    return;
                }
                string dbPath = "Research\\FormulaDB";

                // The default table name is the rule name with "_1" appended, so a rule X gives
                // X_1.
                string str = ResearchTableList.SelectedItem.ToString() + "_" + 1;

                var box = InputDialog.Prompt(new[] { "Enter the name of the 'Table' that you want to Create.", "Create Table", str });
                // Only an OK result replaces the default. Any other result keeps the default name,
                // and the save still goes ahead with it.
                if (box.Result == System.Windows.MessageBoxResult.OK) str = box.Message;

                
                // Existence is found by an exact, case-sensitive match against the TABLE_NAME
                // column of the schema's table list.
                DataTable dtTable = DBModule.GetDataTableSchema("Tables", dbPath);
                Boolean indb = false;
                for (int i = 0; i < dtTable.Rows.Count; i++)
                {
                    if (dtTable.Rows[i]["TABLE_NAME"].ToString() == str)
                    {
                        indb = true;
                        break;
                    }
                }

                if (indb)
                {
                    if (System.Windows.MessageBox.Show("Table already exists. Do you want to overwrite data?", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    {
                        // Overwriting removes the rows but keeps the table and its columns, which
                        // is why the CREATE below runs only when the table was not found.
                        String str1 = "Delete from " + QuoteIdentifier(str);
                        DBModule.GetExecuteNonQuery(str1, dbPath);
                    }
                    else
                    {
                        return;
                    }
                }
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                if (!indb) //new table to be created
                {
                    // SNo, Filter, Chart, Graph, Sex, GraphValues
                    string createQuery = "CREATE TABLE " + QuoteIdentifier(str) + " ([SNo]\t[INTEGER],[Filter]\t[TEXT],[Chart]\t[TEXT],[Graph]\t[TEXT],[Sex]\t[TEXT],[GraphValues]\t[TEXT],[ResearchType]\t[TEXT],[RuleNo]\t[INTEGER],[CalcOpt]\t[INTEGER],[FilterIndex]\t[INTEGER],[FilterOption]\t[INTEGER],[SexOpt]\t[INTEGER],[CalculationOptions]\t[TEXT],[ProbPlus]  [TEXT],[ProbMinus] [TEXT],[Age] [TEXT],[SubGroupNo] [INTEGER],[Weight] [TEXT])";
                    DBModule.GetExecuteNonQuery(createQuery, dbPath);
                }
                // Rules under optMain 1 or 6 go through BuildResearchTable and those under optMain
                // 5 through BuildResearchTable2. Both get the rule name, the Research\LeoResearch
                // path and the chosen table name.
                ChartDataBuilder lr = new ChartDataBuilder();
                if (optMain == 1 || optMain == 6)
                {
                    lr.BuildResearchTable(ResearchTableList.SelectedItem.ToString(), "Research\\LeoResearch", true, str);
                }
                else
                {
                    lr.BuildResearchTable2(ResearchTableList.SelectedItem.ToString(), "Research\\LeoResearch", true, str);
                }

                System.Windows.MessageBox.Show("Saved");
                // The wait cursor is cleared only after the Saved box has been dismissed.
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            else if (optMain == 1 && optSub == 8 || optMain == 6 && optSub == 5)
            {
                // Index 0 of DeleteTableList is treated as no choice.
                if (DeleteTableList.SelectedIndex == 0)
                {
                    System.Windows.MessageBox.Show("Select TableName");
                    return;
                }
                
                string str = DeleteTableList.SelectedItem.ToString();
                string dbp = "Research\\FormulaDB";

                if (System.Windows.MessageBox.Show("Do you want to Delete this Table?", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    String str1 = "Drop table " + QuoteIdentifier(str);
                    DBModule.GetExecuteNonQuery(str1, dbp);
                
                    
                    // The list of FormulaDB tables is refilled only when a table was dropped.
                    FillResearchDBTables();
                }
            }
            else if (optMain == 1 || optMain == 6)
            {                
                // dt supplies only the column names and the non-empty check. The rows actually
                // copied come from dtSource, which is a cached schema table.
                DataTable dt = new DataTable();
                DataTable dtSource = new DataTable();
                if (parentControl != null)
                {
                    // The default name is the report database name plus "_1". The file goes into a
                    // Data folder under the install folder's DataBase folder, so entering Test
                    // gives InstallFolder\DataBase\Data\Test.db.
                    string FileName = GlobalState.ReportCache.DbName + "_" + 1;
                    var box = InputDialog.Prompt(new[] { "Enter the name of the 'Database' that you want to Create.", "Create DataBase", FileName });
                    // Unlike the table save above, any result other than OK ends the action here.
                    if (box.Result == System.Windows.MessageBoxResult.OK)
                    {
                        FileName = "Data\\" + box.Message;

                        string strPath = GlobalState.InstallFolder + "\\DataBase\\" + FileName + ".db";
                        // An existing file is reused, not replaced; only its LeoPalmData table is
                        // checked further down.
                        if (!File.Exists(strPath))
                        {
                            DBModule.CreateSqLiteDB(strPath);
                        }

                        string strTableQuery = "Select * from " + "LeoPalmData" + " order by SubDirName";
                        // optSub 3 (optMain 1) or 2 (optMain 6) reads the report cache's database,
                        // and optSub 7 or 4 reads the SQL cache's. With any other optSub, dt stays
                        // empty and nothing more happens after the file is created.
                        if (optMain == 1 && optSub == 3 || optMain == 6 && optSub == 2)
                        {
                            dt = DBModule.GetDataTable(strTableQuery, "Data\\" + GlobalState.ReportCache.DbName);
                        }
                        else if (optMain == 1 && optSub == 7 || optMain == 6 && optSub == 4)
                        {
                            dt = DBModule.GetDataTable(strTableQuery, "Data\\" + GlobalState.SqlCache.DbName);
                        }
                        if (dt.Rows.Count > 0)
                        {
                            List<string> list_ColName = dt.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();

                            string createTableQuery = "";
                            string col_name = "", val_name = "";
                            string col_par = "";


                            object[] sourceFields = new object[list_ColName.Count];
                            string[] DestinationParams = new string[list_ColName.Count];
                            // Builds three comma lists in step: column definitions for CREATE,
                            // parameter names for VALUES, and column names for the INSERT list.
                            // BufferImg and ModifyDate get fixed types by name. Other columns take
                            // their type from the cache's schema table: string becomes TEXT,
                            // decimal becomes NUMERIC, and a column of any other type is left out
                            // of all three lists.
                            for (int k = 0; k < list_ColName.Count; k++)
                            {
                                Type type1 = null;
                                if (optMain == 1 && optSub == 3 || optMain == 6 && optSub == 2)
                                {
                                    type1 = GlobalState.ReportCache.LongTableSchema.Columns[list_ColName[k].ToString()].DataType;
                                }
                                else if (optMain == 1 && optSub == 7 || optMain == 6 && optSub == 4)
                                {
                                    type1 = GlobalState.SqlCache.ShortTableSchema.Columns[list_ColName[k].ToString()].DataType;
                                }
                                if (list_ColName[k].ToString() == "BufferImg") //Binary
                                {
                                    createTableQuery = createTableQuery + "[" + list_ColName[k].ToString() + "] [BLOB],";
                                    // Parameter names use the column's position plus one. If the
                                    // second column is left out, the names run @p1,@p3 and
                                    // DestinationParams[1] stays null.
                                    col_name = col_name + "@p" + (k + 1) + ",";
                                    col_par = col_par + list_ColName[k].ToString() + ",";
                                    DestinationParams[k] = "@p" + (k + 1);
                                }
                                else if (list_ColName[k].ToString() == "ModifyDate") //Text
                                {
                                    createTableQuery = createTableQuery + "[" + list_ColName[k].ToString() + "] [TEXT],";
                                    col_name = col_name + "@p" + (k + 1) + ",";
                                    col_par = col_par + list_ColName[k].ToString() + ",";
                                    DestinationParams[k] = "@p" + (k + 1);
                                }
                                else if (type1 == typeof(String)) //Text
                                {
                                    createTableQuery = createTableQuery + "[" + list_ColName[k].ToString() + "] [TEXT],";
                                    col_name = col_name + "@p" + (k + 1) + ",";
                                    col_par = col_par + list_ColName[k].ToString() + ",";
                                    DestinationParams[k] = "@p" + (k + 1);
                                }
                                else if (type1 == typeof(decimal)) //Numeric
                                {
                                    createTableQuery = createTableQuery + "[" + list_ColName[k].ToString() + "] [NUMERIC],";
                                    col_name = col_name + "@p" + (k + 1) + ",";
                                    col_par = col_par + list_ColName[k].ToString() + ",";
                                    DestinationParams[k] = "@p" + (k + 1);
                                }
                            }
                            // Removes the trailing comma that each list picked up in the loop.
                            createTableQuery = createTableQuery.Substring(0, createTableQuery.Length - 1);
                            col_name = col_name.Substring(0, col_name.Length - 1);
                            col_par = col_par.Substring(0, col_par.Length - 1);

                            DBModule.GetDataTableSchema("Tables", FileName);

                            // When the target file already has a LeoPalmData table, for example
                            // when an existing database name is entered again, it is dropped after
                            // confirmation so it can be created afresh.
                            if (DBModule.CheckTableExist("LeoPalmData", FileName))
                            {
                                if (System.Windows.MessageBox.Show("Table already exists. Do you want to overwrite data?", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                                {
                                    DBModule.GetExecuteNonQuery("Drop table [" + "LeoPalmData" + "]", FileName);
                                }
                                else
                                {
                                    return;
                                }
                            }
                            // The CREATE runs after the possible DROP, so the new table takes
                            // exactly the columns just collected.
                            createTableQuery = "CREATE TABLE [" + "LeoPalmData" + "](" + createTableQuery + ")";

                            DBModule.GetExecuteNonQuery(createTableQuery, FileName);
                            string insertTableQuery = "Insert into [" + "LeoPalmData" + "](" + col_par + ") values(" + col_name + ")";

                            if (optMain == 1 && optSub == 3 || optMain == 6 && optSub == 2)
                            {
                                ChartDataBuilder lr = new ChartDataBuilder();
                                // With the placeholder selected, dtSource stays an empty new table
                                // and the loop below inserts no rows. LoadFormulaSettings is
                                // called before LongTableSchema is read.
                                if (!ResearchTableList.SelectedItem.ToString().Equals("Select"))
                                {
                                    lr.LoadFormulaSettings(ResearchTableList.SelectedItem.ToString(), "Research\\LeoResearch");
                                    dtSource = GlobalState.ReportCache.LongTableSchema;
                                }
                            }
                            else if (optMain == 1 && optSub == 7 || optMain == 6 && optSub == 4)
                            {
                                dtSource = GlobalState.SqlCache.ShortTableSchema;
                            }

                            // A Windows Forms progress dialog whose bar runs from 0 to the number
                            // of source rows. The wait cursor is dropped before it appears.
                            ProgressDialog2 obj = new ProgressDialog2();
                            System.Windows.Input.Mouse.OverrideCursor = null;

                            obj.progressBar.Minimum = 0;
                            obj.progressBar.Maximum = dtSource.Rows.Count;
                            obj.progressBar.Value = 0;
                            for (int j = 0; j < dtSource.Rows.Count; j++)
                            {

                                // sourceFields is reused for every row, and each pass rewrites
                                // every slot except BufferImg and ModifyDate. Those two are never
                                // assigned, so their parameters get null on every row.
                                for (int k = 0; k < list_ColName.Count; k++)
                                {
                                    if (list_ColName[k].ToString() == "BufferImg" || list_ColName[k].ToString() == "ModifyDate")
                                    {
                                        continue;
                                    }
                                    sourceFields[k] = dtSource.Rows[j][list_ColName[k].ToString()];
                                }
                                // One INSERT per source row, each a separate call into DBModule
                                // with the same parameter names.
                                DBModule.GetExecuteNonQuery(insertTableQuery, DestinationParams, sourceFields, FileName, false);

                                obj.Text = "Process may take few seconds...";
                                obj.buttonPanel.Visible = false;
                                obj.groupBox.Visible = true;
                                obj.SetLayoutMode(0);
                                obj.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                                // Show is called on every pass. The bar then moves to j + 1 and
                                // reaches Maximum after the last row.
                                obj.Show();

                                obj.progressBar.Value = j + 1;
                            }
                            // The dialog is closed and disposed once the loop ends, and the
                            // message shows the full file path.
                            obj.Close();
                            obj.Dispose();
                            System.Windows.MessageBox.Show("Saved in location \r\n" + strPath);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Wraps a name in square brackets after removing every ], so a ] inside the name cannot
        /// end the bracketed identifier early. For example, a]b becomes [ab], and null becomes [].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", string.Empty) + "]";
        }
        /// <summary>
        /// Refills ResearchTableList from the names returned by GetYogaRuleNames, with "Select" at
        /// index 0 so real names start at 1. isLoading stays true during the rebuild, so
        /// OnResearchSelectionChanged ignores the selection changes the refill causes.
        /// </summary>
        public void FillResearchTables()
        {
            isLoading = true;
            ArrayList ar = new ArrayList();
            ChartDataBuilder lr = new ChartDataBuilder();
            ar = lr.GetYogaRuleNames("Research\\LeoResearch");

            string[] tables = new string[ar.Count + 1];
            tables[0] = "Select";
            for (int i = 0; i < ar.Count; i++)
            {
                tables[i + 1] = ar[i].ToString();
            }
            // The earlier index is restored by position after the list is rebuilt. If the list has
            // become shorter, the index may point at a different item, and an index out of range
            // falls back to 0.
            int indx = ResearchTableList.SelectedIndex;
            ResearchTableList.ItemsSource = null;
            ResearchTableList.ItemsSource = tables;
            if (indx == -1 || indx >= tables.Length)
            { ResearchTableList.SelectedIndex = 0; }
            else
            { ResearchTableList.SelectedIndex = indx; }

            isLoading = false;
        }
        /// <summary>
        /// Same rebuild as FillResearchTables, listing the names from GetTransitDashaRuleNames,
        /// with the same placeholder and isLoading guard.
        /// </summary>
        public void FillResearchTablesForTiming()
        {
            isLoading = true;
            ArrayList ar = new ArrayList();
            ChartDataBuilder lr = new ChartDataBuilder();
            ar = lr.GetTransitDashaRuleNames("Research\\LeoResearch");

            string[] tables = new string[ar.Count+1];
            tables[0] = "Select";
            for (int i = 0; i < ar.Count; i++)
            {
                tables[i+1] = ar[i].ToString();
            }
            // As in FillResearchTables, the old index is kept by position, or reset to 0 when it
            // is -1 or past the end of the new list.
            int indx = ResearchTableList.SelectedIndex;
            ResearchTableList.ItemsSource = null;
            ResearchTableList.ItemsSource = tables;
            if (indx == -1 || indx >= tables.Length)
            { ResearchTableList.SelectedIndex =0; }
            else
            { ResearchTableList.SelectedIndex = indx; }

            isLoading = false;
        }
        /// <summary>
        /// Same rebuild again, using the names from GetMatchRuleNames.
        /// </summary>
        public void FillResearchTablesForMatch()
        {
            isLoading = true;
            ArrayList ar = new ArrayList();
            ChartDataBuilder lr = new ChartDataBuilder();
            ar = lr.GetMatchRuleNames("Research\\LeoResearch");

            string[] tables = new string[ar.Count + 1];
            tables[0] = "Select";
            for (int i = 0; i < ar.Count; i++)
            {
                tables[i + 1] = ar[i].ToString();
            }
            int indx = ResearchTableList.SelectedIndex;
            ResearchTableList.ItemsSource = null;
            ResearchTableList.ItemsSource = tables;
            if (indx == -1 || indx >= tables.Length)
            { ResearchTableList.SelectedIndex = 0; }
            else
            { ResearchTableList.SelectedIndex = indx; }

            isLoading = false;
        }
        /// <summary>
        /// Ignores changes made while a Fill method is rebuilding the list. Every other selection
        /// change calls ShowResearchModule.
        /// </summary>
        private void OnResearchSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isLoading == true)
                return;

            ShowResearchModule();
        }
        /// <summary>
        /// Drops the selected table from Research\LeoResearch after confirmation. The count check
        /// needs more than one item, meaning the placeholder plus at least one name. The list is
        /// then rebuilt with FillResearchTables.
        /// </summary>
        private void DeleteTableClick(object sender, RoutedEventArgs e)
        {
            if (ResearchTableList.Items.Count > 1)
            {

                if (System.Windows.MessageBox.Show("Do you want to delete the table '" + ResearchTableList.SelectedItem.ToString() + "'?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    String str = "Drop table " + QuoteIdentifier(ResearchTableList.SelectedItem.ToString());
                    DBModule.GetExecuteNonQuery(str, "Research\\LeoResearch");
                    FillResearchTables();

                }
            }
            else
            {
                System.Windows.MessageBox.Show("There should be atleast one table in the list.");
            }
        }
        /// <summary>
        /// Builds a fresh Research_Control, fills dataTable through ComputeResultOnRecords for the
        /// selected rule and month, then charts it. The X range is 1..200 in large-range mode and
        /// otherwise 1..row count, so 37 rows give 1..37. With the placeholder selected, an empty
        /// chart is shown and the caption is cleared.
        /// </summary>
        private void ShowRecordChart(int month)
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            chartControl = new Research_Control();
            chartControl.LoadGraph();
            chartControl.SetLocalLanguage = LanguageCode;
            chartControl.SetXTicks = 1;
            chartControl.SetLineBarGraphType = 1;
            chartControl.FillColor = GlobalState.SqlCache.FillColor;

            dataTable = new System.Data.DataTable();
            int[] pnoindex = new int[1];
            int[] pnovalues = new int[1];


            string strMsg = string.Empty;
            if (ResearchTableList.SelectedItem.ToString() != "Select")
            {
                // dataTable is passed by ref and filled by this call; totalRows and the range end
                // are read from it afterwards.
                pnovalues = chartControl.ComputeResultOnRecords(ref dataTable, ResearchTableList.SelectedItem.ToString(), month, out pnoindex);

                if (isLargeRange == true)
                {
                    rangeStart = 1; rangeEnd = 200;
                }
                else
                {
                    rangeStart = 1; rangeEnd = dataTable.Rows.Count;
                }


                totalRows = dataTable.Rows.Count;
                BuildChart(ref chartControl, rangeStart, rangeEnd, false, false);

                // Each comma-separated name in ReportCache.SubGroupName is translated into
                // LanguageCode, and the results are joined with ", " for the caption.
                string[] strData = GlobalState.ReportCache.SubGroupName.Split(',').Select(d => DallaRa.WordTranslator.TranslateLanguageToSelectedLanguage(d, LanguageCode)).ToArray();
                strMsg = string.Join(", ", strData);
            }
            // Both hosts are cleared so that only the new chart is shown.
            ContentGrid.Children.Clear();
            ContentPanel.Children.Clear();

            ContentPanel.Children.Add(chartControl);

            CaptionText.Text = strMsg;
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Turns dataTable into ResultMatrix, one array per subgroup, each as long as the table,
        /// and then draws it. The subgroup count comes from the report cache for optSub 3 / 2 and
        /// from the SQL cache otherwise.
        /// </summary>
        private void BuildChart(ref Research_Control researchControl, int intStartRange, int intEndRange, bool istrue, bool isLineChart)
        {
            // With no rows, nothing is drawn and ResultMatrix keeps its earlier contents.
            if (dataTable.Rows.Count == 0)
                return;

            if (optMain == 1 && optSub == 3 || optMain == 6 && optSub == 2)
                ResultMatrix = Enumerable.Range(0, GlobalState.ReportCache.SubGroups.Count).Select(index => new double[dataTable.Rows.Count]).ToArray();
            else
                ResultMatrix = Enumerable.Range(0, GlobalState.SqlCache.SubGroups.Count).Select(index => new double[dataTable.Rows.Count]).ToArray();

            if (isLineChart)
            {
                // For a line chart the rows are first sorted ascending by valueColumn, so position
                // i is the row's rank rather than its table order.
                arr = dataTable.Select("", valueColumn + " ASC");
                for (int i = 0; i < arr.Length; i++)
                {
                    // SubGroupNo is 1-based, so subgroup 1 fills ResultMatrix[0].
                    ResultMatrix[Convert.ToInt32(arr[i]["SubGroupNo"]) - 1][i] = Convert.ToDouble(arr[i][valueColumn].ToString());
                }
            }
            else
            {
                // Each row sets only its own subgroup's slot at position i, and the other arrays
                // keep 0 there. Rows with SubGroupNo 1,2,1 and values 5,7,3 give [5,0,3] and
                // [0,7,0].
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    ResultMatrix[Convert.ToInt32(dataTable.Rows[i]["SubGroupNo"]) - 1][i] = Convert.ToDouble(dataTable.Rows[i][valueColumn].ToString());
                }
            }
            // The label is always Grand Total; istrue decides which draw call DrawResultMatrix
            // makes.
            DrawResultMatrix(ref researchControl, intStartRange, intEndRange, istrue, "Grand Total");
        }

        /// <summary>Hands ResultMatrix to the chart with its Y scale and X labels (start..end), and draws
        /// the bars of the named column unless every value rounds to 0.</summary>
        private void DrawResultMatrix(ref Research_Control researchControl, int intStartRange, int intEndRange, bool istrue, string label)
        {
            researchControl.SetDataArray = ResultMatrix;

            // Max is the largest rounded value across all subgroup arrays. It sets both the Y step
            // and the rounded Y maximum.
            int Max = 0;
            for (int i = 0; i < ResultMatrix.Length; i++)
            {
                if (CalculationHelpers.MaxRoundedValue(ResultMatrix[i]) > Max) Max = CalculationHelpers.MaxRoundedValue(ResultMatrix[i]);
            }

            researchControl.SetYTicks = CalculationHelpers.GetRoundingStep(Max);
            researchControl.SetYMax = CalculationHelpers.RoundToStep(Max);
            researchControl.SetXTicks = 1;
            // One label per X position from start to end inclusive, so 1..200 gives "1" to "200".
            // SetXStart gets start minus 1, which is 0 for a range beginning at 1.
            string[] s = Enumerable.Range(intStartRange, intEndRange - intStartRange + 1).Select(n => n.ToString()).ToArray();
            researchControl.SetXLabelArray = s;
            researchControl.SetXLabelToolTipArray = s;
            researchControl.SetXMax = intEndRange;
            researchControl.SetXStart = intStartRange - 1;
            researchControl.Gridheight = TemplateHeight;

            if (isLargeRange == true)
                researchControl.SetXMultiple = 10;
            else
                researchControl.SetXMultiple = 50;

            // istrue chooses CallDrawBarChartGrandTotal1 over CallDrawBarChartGrandTotal.
            if (Max != 0)
            {
                if (istrue)
                    researchControl.CallDrawBarChartGrandTotal1(label);
                else
                    researchControl.CallDrawBarChartGrandTotal(label);
            }
        }
        /// <summary>
        /// Same flow as ShowRecordChart, with three differences: dataTable is filled by
        /// ComputeResultOnRecords and then passed again to ComputeResultOnTestRecords; the chart is
        /// drawn with DrawSeriesChart; and the caption uses SqlCache.SubGroupName instead of
        /// ReportCache.
        /// </summary>
        private void ShowTestRecordChart(int month)
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            chartControl = new Research_Control();
            chartControl.LoadGraph();
            chartControl.SetLocalLanguage = LanguageCode;
            chartControl.SetXTicks = 1;
            chartControl.SetLineBarGraphType = 1;
            chartControl.FillColor = GlobalState.SqlCache.FillColor;

            dataTable = new System.Data.DataTable();
            int[] pnoindex = new int[1];
            int[] pnovalues = new int[1];


            string strMsg = string.Empty;
            if (ResearchTableList.SelectedItem.ToString() != "Select")
            {
                // Both calls run in this order on the same ref dataTable, and pnoindex from the
                // first call is replaced by the second's.
                chartControl.ComputeResultOnRecords(ref dataTable, ResearchTableList.SelectedItem.ToString(), month, out pnoindex);
                pnovalues = chartControl.ComputeResultOnTestRecords(ref dataTable, ResearchTableList.SelectedItem.ToString(), month, out pnoindex);

                if (isLargeRange == true)
                {
                    rangeStart = 1; rangeEnd = 200;
                }
                else
                {
                    rangeStart = 1; rangeEnd = dataTable.Rows.Count;
                }


                totalRows = dataTable.Rows.Count;
                DrawSeriesChart(ref chartControl, rangeStart, rangeEnd, false, false);

                string[] strData = GlobalState.SqlCache.SubGroupName.Split(',').Select(d => DallaRa.WordTranslator.TranslateLanguageToSelectedLanguage(d, LanguageCode)).ToArray();
                strMsg = string.Join(", ", strData);

            }
            ContentGrid.Children.Clear();
            ContentPanel.Children.Clear();

            ContentPanel.Children.Add(chartControl);

            CaptionText.Text = strMsg;
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
        #endregion
    }
}
