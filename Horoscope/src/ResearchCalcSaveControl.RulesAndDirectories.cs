/*
 * Saves, loads and navigates the rules kept in the rule table at ruleDatabasePath. SaveRule
 * gathers the form's state and either inserts a new row or updates an existing one with
 * parameterized SQL. LoadRule reads one row back and drives the directory, group, event, sub-group
 * and option controls from it. Directory browsing keeps pathName, pathArray (a comma list of
 * directory numbers starting at 0), directoryNumber (the last entry of pathArray) and databaseName
 * in step. The isUpdating flag is raised whenever lists are rebound in code, so the guarded
 * selection handlers return at once instead of reacting to those changes.
 */
namespace Horoscope
{
    using DallaRa;
    using System;
    using System.Collections;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;

    public sealed partial class ResearchCalcSaveControl : Window
    {
        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, for example
        /// it's becomes it''s. A null input gives null, which string.Concat then treats as empty.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds every column value from the form and the directory fields, then asks for
        /// confirmation. A new rule name inserts a row. An existing name and number is either
        /// updated in place or, if the user declines to replace it, may be saved as a new row under
        /// the next free rule number. The lists are refreshed only when the first prompt is
        /// answered Yes.
        /// </summary>
        private void SaveRule()
        {
            string sql;
            string filter, filterOption, sex, degree, chartType;
            // The next serial number is max(Sno)+1 across the whole table, not per rule. It is
            // worked out before any prompt but is written only by the insert path, as SNo.
            object scalar = DallaRa.DBModule.GetExecuteScalar(("select (max(Sno)+1) from [" + this.RuleTableName) + "]", this.ruleDatabasePath, false);
            int serialNumber = 1;
            if (scalar != null)
            {
                serialNumber = System.Convert.ToInt32(scalar);
            }
            // BuildSelectionString returns the calculation options and, through its out
            // parameters, the filter, filter option, sex, degree and chart type. The same locals
            // feed both the update and the insert, so the two paths store the same values.
            string subGroupSelection = this.BuildFilterSummary();
            string calculationOptions = this.BuildSelectionString(this.researchTypeComboBox.SelectedItem.ToString(), out filter, out filterOption, out sex, out degree, out chartType);
            bool createNew = false;
            // FixedArray is one '#'-separated string. It holds the enabled flag, then ten comma
            // pairs from the twenty fixed-value boxes, then the three option flags. With the
            // feature enabled, every box holding 5 and the options off/off/on, the result is
            // 1#5,5#5,5#5,5#5,5#5,5#5,5#5,5#5,5#5,5#5,5#0#0#1.
            string fixedArray = "0#";
            string pv;
            if (this.fixedEnabledCheckBox.IsChecked.Value)
            {
                fixedArray = "1#";
            }
            // The first batch covers boxes 01 to 10 as five pairs and ends with '#', so the second
            // batch can append its first pair directly.
            string[] firstParts = new string[21];
            firstParts[0] = fixedArray;
            firstParts[1] = this.fixedValueTextBox01.Text;
            firstParts[2] = ",";
            firstParts[3] = this.fixedValueTextBox02.Text;
            firstParts[4] = "#";
            firstParts[5] = this.fixedValueTextBox03.Text;
            firstParts[6] = ",";
            firstParts[7] = this.fixedValueTextBox04.Text;
            firstParts[8] = "#";
            firstParts[9] = this.fixedValueTextBox05.Text;
            firstParts[10] = ",";
            firstParts[11] = this.fixedValueTextBox06.Text;
            firstParts[12] = "#";
            firstParts[13] = this.fixedValueTextBox07.Text;
            firstParts[14] = ",";
            firstParts[15] = this.fixedValueTextBox08.Text;
            firstParts[16] = "#";
            firstParts[17] = this.fixedValueTextBox09.Text;
            firstParts[18] = ",";
            firstParts[19] = this.fixedValueTextBox10.Text;
            firstParts[20] = "#";
            fixedArray = string.Concat(firstParts);
            // The second batch covers boxes 11 to 20 and has no trailing '#', because each option
            // flag below brings its own leading separator.
            string[] secondParts = new string[20];
            secondParts[0] = fixedArray;
            secondParts[1] = this.fixedValueTextBox11.Text;
            secondParts[2] = ",";
            secondParts[3] = this.fixedValueTextBox12.Text;
            secondParts[4] = "#";
            secondParts[5] = this.fixedValueTextBox13.Text;
            secondParts[6] = ",";
            secondParts[7] = this.fixedValueTextBox14.Text;
            secondParts[8] = "#";
            secondParts[9] = this.fixedValueTextBox15.Text;
            secondParts[10] = ",";
            secondParts[11] = this.fixedValueTextBox16.Text;
            secondParts[12] = "#";
            secondParts[13] = this.fixedValueTextBox17.Text;
            secondParts[14] = ",";
            secondParts[15] = this.fixedValueTextBox18.Text;
            secondParts[16] = "#";
            secondParts[17] = this.fixedValueTextBox19.Text;
            secondParts[18] = ",";
            secondParts[19] = this.fixedValueTextBox20.Text;
            fixedArray = string.Concat(secondParts);
            // Each option checkbox adds #1 when checked and #0 otherwise, always in the order 1,
            // 2, 3. Any reader of FixedArray depends on that fixed position.
            if (this.fixedOptionCheckBox1.IsChecked.Value)
            {
                fixedArray += "#1";
            }
            else
            {
                fixedArray += "#0";
            }
            if (this.fixedOptionCheckBox2.IsChecked.Value)
            {
                fixedArray += "#1";
            }
            else
            {
                fixedArray += "#0";
            }
            if (this.fixedOptionCheckBox3.IsChecked.Value)
            {
                fixedArray += "#1";
            }
            else
            {
                fixedArray += "#0";
            }
            // PV is saved exactly as typed, with no parsing or validation here.
            pv = this.pvTextBox.Text;
            // Nothing is written unless this prompt is answered Yes. The values above are built
            // first so both write paths use one snapshot of the form.
            if (MessageBox.Show("Do you want to save the rule?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The lookup uses both the rule name and the selected rule number, so the same
                // name with a different number counts as a separate rule.
                if (!this.RuleExists(this.ruleNameTextBox.Text, System.Convert.ToInt32(this.ruleNumberComboBox.SelectedItem)))
                {
                    createNew = true;
                }
                else if (MessageBox.Show("Rule is already exist. Replace it?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Replace path: the row is overwritten in two statements, and createNew stays
                    // false, so no insert follows.
                    byte databaseOption = this.databaseOptionCheckBox.IsChecked.Value ? (byte)1 : (byte)0;
                    // This first statement matches on RuleName alone. It therefore rewrites the
                    // database and path columns of every row that shares the name, whatever its
                    // rule number.
                    sql = ("Update [" + this.RuleTableName) + "] set DataBaseName=@p1,PathName=@p2,PathArray=@p3,DataBaseOption=@p4 where RuleName=@p5";
                    string[] optionNames = new string[] { "@p1", "@p2", "@p3", "@p4", "@p5" };
                    object[] optionValues = new object[] { this.databaseName, this.pathName, this.pathArray, databaseOption, this.ruleNameTextBox.Text };
                    DallaRa.DBModule.GetExecuteNonQuery(sql, optionNames, optionValues, this.ruleDatabasePath, false);
                    // This second statement rewrites the remaining columns for the one row with
                    // this name and number. The parameter names are generated as @p1 to @p22 in
                    // array order, so each value's index must match the placeholder it fills.
                    sql = ("Update [" + this.RuleTableName) + "] set Filter=@p3 ,Sex=@p4 ,ChartType=@p5,ResearchType=@p6,CalculationOptions=@p7 ,Comments=@p8,DataBaseName=@p9,PathName=@p10,PathArray=@p11,EventName=@p12,EventColumnName=@p13,DataBaseOption=@p14,GroupName=@p15,GroupColumnName=@p16,SubGroupName=@p17,FilterOption=@p18,Degree=@p19,GroupIndex=@p20,FixedArray=@p21,PV=@p22 where RuleNo=@p2 and RuleName=@p1";
                    string[] names = new string[22];
                    for (int index = 0; index < names.Length; index++)
                    {
                        names[index] = "@p" + (index + 1);
                    }
                    object[] values = new object[22];
                    values[0] = this.ruleNameTextBox.Text;
                    // The selected item itself is bound, not a converted integer. The row is
                    // located by whatever value the combo box holds.
                    values[1] = this.ruleNumberComboBox.SelectedItem;
                    values[2] = filter;
                    values[3] = sex;
                    values[4] = chartType;
                    values[5] = this.researchTypeComboBox.SelectedItem;
                    values[6] = calculationOptions;
                    values[7] = this.commentsTextBox.Text;
                    values[8] = this.databaseName;
                    values[9] = this.pathName;
                    values[10] = this.pathArray;
                    values[11] = this.eventName;
                    values[12] = this.eventColumnName;
                    // The database option is stored as 1 or 0, matching the byte form used in the
                    // first update and the parsing in LoadRule.
                    values[13] = this.databaseOptionCheckBox.IsChecked.Value ? 1 : 0;
                    values[14] = this.groupName;
                    values[15] = this.groupColumnName;
                    values[16] = subGroupSelection;
                    values[17] = filterOption;
                    values[18] = degree;
                    values[19] = this.groupIndex;
                    values[20] = fixedArray;
                    values[21] = pv;
                    DallaRa.DBModule.GetExecuteNonQuery(sql, names, values, this.ruleDatabasePath, false);
                    MessageBox.Show("Updated.");
                    // Answering No to the replace prompt leads to a second question instead. A Yes
                    // there falls through to the insert below.
                    createNew = false;
                }
                else if (MessageBox.Show("Create new record?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The user chose to keep the existing row, so the same name is saved again
                    // with a new rule number.
                    createNew = true;
                }
                // Insert path, reached for an unknown rule name or after the user declines to
                // replace.
                if (createNew)
                {
                    // The rule number is max(RuleNo)+1 among rows with this name. For example, if
                    // numbers 1 and 2 already exist for the name, the new row gets 3. The name is
                    // escaped because it is spliced into the SQL text.
                    string[] ruleNumberQuery = new string[5];
                    ruleNumberQuery[0] = "select (max(RuleNo)+1) from [";
                    ruleNumberQuery[1] = this.RuleTableName;
                    ruleNumberQuery[2] = "] where RuleName='";
                    ruleNumberQuery[3] = EscapeSqlText(this.ruleNameTextBox.Text);
                    ruleNumberQuery[4] = "'";
                    scalar = DallaRa.DBModule.GetExecuteScalar(string.Concat(ruleNumberQuery), this.ruleDatabasePath, false);
                    // Starts at 1, and stays 1 when the scalar query returns null.
                    int ruleNumber = 1;
                    if (scalar != null)
                    {
                        ruleNumber = System.Convert.ToInt32(scalar);
                    }
                    // The insert lists 23 columns, one more than the row update because SNo is set
                    // only here. The values array must follow the column list exactly.
                    sql = ("Insert into [" + this.RuleTableName) + "](RuleName,RuleNo,Filter,Sex,ChartType,ResearchType,CalculationOptions,SNo,Comments,DataBaseName,PathName,PathArray,EventName,EventColumnName,DataBaseOption,GroupName,GroupColumnName,SubGroupName,FilterOption,Degree,GroupIndex,FixedArray,PV) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22,@p23)";
                    string[] names = new string[23];
                    for (int index = 0; index < names.Length; index++)
                    {
                        names[index] = "@p" + (index + 1);
                    }
                    object[] values = new object[23];
                    values[0] = this.ruleNameTextBox.Text;
                    values[1] = ruleNumber;
                    values[2] = filter;
                    values[3] = sex;
                    values[4] = chartType;
                    values[5] = this.researchTypeComboBox.SelectedItem;
                    values[6] = calculationOptions;
                    // The serial number computed at the top of the method, stored only when a new
                    // row is created.
                    values[7] = serialNumber;
                    values[8] = this.commentsTextBox.Text;
                    values[9] = this.databaseName;
                    values[10] = this.pathName;
                    values[11] = this.pathArray;
                    values[12] = this.eventName;
                    values[13] = this.eventColumnName;
                    values[14] = this.databaseOptionCheckBox.IsChecked.Value ? 1 : 0;
                    values[15] = this.groupName;
                    values[16] = this.groupColumnName;
                    values[17] = subGroupSelection;
                    values[18] = filterOption;
                    values[19] = degree;
                    values[20] = this.groupIndex;
                    values[21] = fixedArray;
                    values[22] = pv;
                    DallaRa.DBModule.GetExecuteNonQuery(sql, names, values, this.ruleDatabasePath, false);
                    MessageBox.Show("Saved.");
                }
                // Refreshes the lists after an update, an insert, or a declined save, once the
                // first prompt was accepted.
                this.RefreshLists();
            }
        }
        /// <summary>
        /// Handles a rule picked from RuleComboBox. It copies the name into the text box, loads
        /// that rule's numbers, selects the first one and then loads that row.
        /// </summary>
        private void OnRuleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores the selection changes caused by rebinding lists in code while isUpdating is
            // set.
            if (this.isUpdating)
            {
                return;
            }
            ArrayList ruleNumbers = new System.Collections.ArrayList();
            this.ruleNameTextBox.Text = this.RuleComboBox.SelectedItem.ToString();
            // Remembers the chosen name in savedRuleName, the same field ReloadRules sets before
            // it refreshes the lists.
            this.savedRuleName = this.ruleNameTextBox.Text;
            ruleNumbers = this.researchData.GetRuleNumbers(this.RuleComboBox.SelectedItem.ToString(), this.ruleDatabasePath);
            // The number list is rebound under isUpdating, so choosing index 0 here does not set
            // off another load through a guarded handler. LoadRule is called once, explicitly,
            // afterwards.
            this.isUpdating = true;
            // Clearing ItemsSource first makes the combo box drop its old items before the new
            // list is assigned.
            this.ruleNumberComboBox.ItemsSource = null;
            this.ruleNumberComboBox.ItemsSource = ruleNumbers;
            this.ruleNumberComboBox.SelectedIndex = 0;
            this.isUpdating = false;
            this.LoadRule();
        }
        /// <summary>
        /// Resets savedRuleName to the default rule name from the rule database, then rebuilds the
        /// lists.
        /// </summary>
        private void ReloadRules(object sender, RoutedEventArgs e)
        {
            this.savedRuleName = this.researchData.GetDefaultRuleName(this.ruleDatabasePath);
            this.RefreshLists();
        }
        /// <summary>
        /// Loads the row for the name in the text box and the selected number into the form. The
        /// order matters: the directory state comes first, then the group and event choices, then
        /// the sub-groups, and finally the chart and option controls.
        /// </summary>
        private void LoadRule()
        {
            object[] query = new object[6];
            query[0] = "Select * from [";
            query[1] = this.RuleTableName;
            query[2] = "] where RuleName='";
            query[3] = EscapeSqlText(this.ruleNameTextBox.Text);
            query[4] = "' and RuleNo=";
            query[5] = System.Convert.ToInt32(this.ruleNumberComboBox.SelectedItem);
            string sql = string.Concat(query);
            System.Data.DataTable table = DallaRa.DBModule.GetDataTable(sql, this.ruleDatabasePath, false);
            // The name and number are expected to match a row, and the first matching row supplies
            // every field below.
            this.pathArray = table.Rows[0]["PathArray"].ToString();
            this.pathName = table.Rows[0]["PathName"].ToString();
            this.databaseName = table.Rows[0]["DataBaseName"].ToString();
            // The current directory is the last entry of PathArray. For example, 0,4,9 gives
            // directory 9, and 0 alone gives the database root.
            string[] pathParts = this.pathArray.Split(new char[] { ',' });
            this.directoryNumber = System.Convert.ToInt32(pathParts[pathParts.Length - 1]);
            // Rebinds the directory list and the group and event lists for the restored directory,
            // before the saved group and event are selected.
            this.RefreshDirectoryList();
            // DatabaseOption is stored as text such as 1 or 0, converted to a byte and then to a
            // bool. Any nonzero byte checks the box.
            this.databaseOptionCheckBox.IsChecked = new bool?(System.Convert.ToBoolean(System.Convert.ToByte(table.Rows[0]["DatabaseOption"].ToString())));
            // The saved group and event are selected under isUpdating, so guarded handlers do not
            // react to each assignment separately.
            this.isUpdating = true;
            this.groupComboBox.SelectedItem = table.Rows[0]["GroupName"].ToString();
            this.eventComboBox.SelectedItem = table.Rows[0]["EventName"].ToString();
            this.isUpdating = false;
            // These two handlers then run once, directly, with null sender and args, after both
            // selections are in place.
            this.OnTechniqueSelectionChanged(null, null);
            this.OnPeriodSelectionChanged(null, null);
            // SubGroupName is a comma list. An empty value leaves the sub-group boxes untouched.
            this.subGroupNames = table.Rows[0]["SubGroupName"].ToString();
            if (this.subGroupNames.Length > 0)
            {
                string[] subGroups = this.subGroupNames.Split(new char[] { ',' });
                if (subGroups.Length > 0)
                {
                    // With n names (1 to 12), the first n boxes get them in order. For example,
                    // A,B,C fills boxes 1 to 3. Boxes past n keep their current selection, and a
                    // list of more than 12 names sets none.
                    if (subGroups.Length == 1)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                    }
                    else if (subGroups.Length == 2)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                        this.subGroupComboBox2.SelectedItem = subGroups[1];
                    }
                    else if (subGroups.Length == 3)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                        this.subGroupComboBox2.SelectedItem = subGroups[1];
                        this.subGroupComboBox3.SelectedItem = subGroups[2];
                    }
                    else if (subGroups.Length == 4)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                        this.subGroupComboBox2.SelectedItem = subGroups[1];
                        this.subGroupComboBox3.SelectedItem = subGroups[2];
                        this.subGroupComboBox4.SelectedItem = subGroups[3];
                    }
                    else if (subGroups.Length == 5)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                        this.subGroupComboBox2.SelectedItem = subGroups[1];
                        this.subGroupComboBox3.SelectedItem = subGroups[2];
                        this.subGroupComboBox4.SelectedItem = subGroups[3];
                        this.subGroupComboBox5.SelectedItem = subGroups[4];
                    }
                    else if (subGroups.Length == 6)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                        this.subGroupComboBox2.SelectedItem = subGroups[1];
                        this.subGroupComboBox3.SelectedItem = subGroups[2];
                        this.subGroupComboBox4.SelectedItem = subGroups[3];
                        this.subGroupComboBox5.SelectedItem = subGroups[4];
                        this.subGroupComboBox6.SelectedItem = subGroups[5];
                    }
                    else if (subGroups.Length == 7)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                        this.subGroupComboBox2.SelectedItem = subGroups[1];
                        this.subGroupComboBox3.SelectedItem = subGroups[2];
                        this.subGroupComboBox4.SelectedItem = subGroups[3];
                        this.subGroupComboBox5.SelectedItem = subGroups[4];
                        this.subGroupComboBox6.SelectedItem = subGroups[5];
                        this.subGroupComboBox7.SelectedItem = subGroups[6];
                    }
                    else if (subGroups.Length == 8)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                        this.subGroupComboBox2.SelectedItem = subGroups[1];
                        this.subGroupComboBox3.SelectedItem = subGroups[2];
                        this.subGroupComboBox4.SelectedItem = subGroups[3];
                        this.subGroupComboBox5.SelectedItem = subGroups[4];
                        this.subGroupComboBox6.SelectedItem = subGroups[5];
                        this.subGroupComboBox7.SelectedItem = subGroups[6];
                        this.subGroupComboBox8.SelectedItem = subGroups[7];
                    }
                    else if (subGroups.Length == 9)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                        this.subGroupComboBox2.SelectedItem = subGroups[1];
                        this.subGroupComboBox3.SelectedItem = subGroups[2];
                        this.subGroupComboBox4.SelectedItem = subGroups[3];
                        this.subGroupComboBox5.SelectedItem = subGroups[4];
                        this.subGroupComboBox6.SelectedItem = subGroups[5];
                        this.subGroupComboBox7.SelectedItem = subGroups[6];
                        this.subGroupComboBox8.SelectedItem = subGroups[7];
                        this.subGroupComboBox9.SelectedItem = subGroups[8];
                    }
                    else if (subGroups.Length == 10)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                        this.subGroupComboBox2.SelectedItem = subGroups[1];
                        this.subGroupComboBox3.SelectedItem = subGroups[2];
                        this.subGroupComboBox4.SelectedItem = subGroups[3];
                        this.subGroupComboBox5.SelectedItem = subGroups[4];
                        this.subGroupComboBox6.SelectedItem = subGroups[5];
                        this.subGroupComboBox7.SelectedItem = subGroups[6];
                        this.subGroupComboBox8.SelectedItem = subGroups[7];
                        this.subGroupComboBox9.SelectedItem = subGroups[8];
                        this.subGroupComboBox10.SelectedItem = subGroups[9];
                    }
                    else if (subGroups.Length == 11)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                        this.subGroupComboBox2.SelectedItem = subGroups[1];
                        this.subGroupComboBox3.SelectedItem = subGroups[2];
                        this.subGroupComboBox4.SelectedItem = subGroups[3];
                        this.subGroupComboBox5.SelectedItem = subGroups[4];
                        this.subGroupComboBox6.SelectedItem = subGroups[5];
                        this.subGroupComboBox7.SelectedItem = subGroups[6];
                        this.subGroupComboBox8.SelectedItem = subGroups[7];
                        this.subGroupComboBox9.SelectedItem = subGroups[8];
                        this.subGroupComboBox10.SelectedItem = subGroups[9];
                        this.subGroupComboBox11.SelectedItem = subGroups[10];
                    }
                    else if (subGroups.Length == 12)
                    {
                        this.subGroupComboBox1.SelectedItem = subGroups[0];
                        this.subGroupComboBox2.SelectedItem = subGroups[1];
                        this.subGroupComboBox3.SelectedItem = subGroups[2];
                        this.subGroupComboBox4.SelectedItem = subGroups[3];
                        this.subGroupComboBox5.SelectedItem = subGroups[4];
                        this.subGroupComboBox6.SelectedItem = subGroups[5];
                        this.subGroupComboBox7.SelectedItem = subGroups[6];
                        this.subGroupComboBox8.SelectedItem = subGroups[7];
                        this.subGroupComboBox9.SelectedItem = subGroups[8];
                        this.subGroupComboBox10.SelectedItem = subGroups[9];
                        this.subGroupComboBox11.SelectedItem = subGroups[10];
                        this.subGroupComboBox12.SelectedItem = subGroups[11];
                    }
                }
            }
            // Passes the remaining eleven saved columns to PopulateChartChecks, which restores the
            // chart and option controls.
            this.PopulateChartChecks(table.Rows[0]["ResearchType"].ToString(), table.Rows[0]["Filter"].ToString(), table.Rows[0]["FilterOption"].ToString(), table.Rows[0]["Sex"].ToString(), table.Rows[0]["Degree"].ToString(), table.Rows[0]["ChartType"].ToString(), table.Rows[0]["Comments"].ToString(), table.Rows[0]["CalculationOptions"].ToString(), table.Rows[0]["EventColumnName"].ToString(), table.Rows[0]["FixedArray"].ToString(), table.Rows[0]["PV"].ToString());
        }
        /// <summary>
        /// Enables all six boxes of the first set but ticks only box 1, leaving exactly one default
        /// choice.
        /// </summary>
        private void EnableFirstCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = true;
            bool isChecked = true;
            this.firstSetCheckBox1.IsEnabled = enabled;
            this.firstSetCheckBox1.IsChecked = new bool?(isChecked);
            this.firstSetCheckBox2.IsEnabled = enabled;
            this.firstSetCheckBox2.IsChecked = new bool?(false);
            this.firstSetCheckBox3.IsEnabled = enabled;
            this.firstSetCheckBox3.IsChecked = new bool?(false);
            this.firstSetCheckBox4.IsEnabled = enabled;
            this.firstSetCheckBox4.IsChecked = new bool?(false);
            this.firstSetCheckBox5.IsEnabled = enabled;
            this.firstSetCheckBox5.IsChecked = new bool?(false);
            this.firstSetCheckBox6.IsEnabled = enabled;
            this.firstSetCheckBox6.IsChecked = new bool?(false);
        }
        /// <summary>
        /// Disables and unticks all six boxes of the first set.
        /// </summary>
        private void DisableFirstCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = false;
            bool isChecked = false;
            this.firstSetCheckBox1.IsEnabled = enabled;
            this.firstSetCheckBox1.IsChecked = new bool?(isChecked);
            this.firstSetCheckBox2.IsEnabled = enabled;
            this.firstSetCheckBox2.IsChecked = new bool?(false);
            this.firstSetCheckBox3.IsEnabled = enabled;
            this.firstSetCheckBox3.IsChecked = new bool?(false);
            this.firstSetCheckBox4.IsEnabled = enabled;
            this.firstSetCheckBox4.IsChecked = new bool?(false);
            this.firstSetCheckBox5.IsEnabled = enabled;
            this.firstSetCheckBox5.IsChecked = new bool?(false);
            this.firstSetCheckBox6.IsEnabled = enabled;
            this.firstSetCheckBox6.IsChecked = new bool?(false);
        }
        /// <summary>
        /// Resets the form through ResetOptions.
        /// </summary>
        private void ResetRuleForm(object sender, RoutedEventArgs e)
        {
            this.ResetOptions();
        }
        /// <summary>
        /// Enables all ten boxes of the second set, ticking box 1 and unticking boxes 2 to 10.
        /// </summary>
        private void EnableSecondCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = true;
            bool isChecked = true;
            this.secondSetCheckBox1.IsEnabled = enabled;
            this.secondSetCheckBox1.IsChecked = new bool?(isChecked);
            this.secondSetCheckBox2.IsEnabled = enabled;
            this.secondSetCheckBox2.IsChecked = new bool?(false);
            this.secondSetCheckBox3.IsEnabled = enabled;
            this.secondSetCheckBox3.IsChecked = new bool?(false);
            this.secondSetCheckBox4.IsEnabled = enabled;
            this.secondSetCheckBox4.IsChecked = new bool?(false);
            this.secondSetCheckBox5.IsEnabled = enabled;
            this.secondSetCheckBox5.IsChecked = new bool?(false);
            this.secondSetCheckBox6.IsEnabled = enabled;
            this.secondSetCheckBox6.IsChecked = new bool?(false);
            this.secondSetCheckBox7.IsEnabled = enabled;
            this.secondSetCheckBox7.IsChecked = new bool?(false);
            this.secondSetCheckBox8.IsEnabled = enabled;
            this.secondSetCheckBox8.IsChecked = new bool?(false);
            this.secondSetCheckBox9.IsEnabled = enabled;
            this.secondSetCheckBox9.IsChecked = new bool?(false);
            this.secondSetCheckBox10.IsEnabled = enabled;
            this.secondSetCheckBox10.IsChecked = new bool?(false);
        }
        /// <summary>
        /// Disables and unticks all ten boxes of the second set.
        /// </summary>
        private void DisableSecondCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = false;
            bool isChecked = false;
            this.secondSetCheckBox1.IsEnabled = enabled;
            this.secondSetCheckBox1.IsChecked = new bool?(isChecked);
            this.secondSetCheckBox2.IsEnabled = enabled;
            this.secondSetCheckBox2.IsChecked = new bool?(false);
            this.secondSetCheckBox3.IsEnabled = enabled;
            this.secondSetCheckBox3.IsChecked = new bool?(false);
            this.secondSetCheckBox4.IsEnabled = enabled;
            this.secondSetCheckBox4.IsChecked = new bool?(false);
            this.secondSetCheckBox5.IsEnabled = enabled;
            this.secondSetCheckBox5.IsChecked = new bool?(false);
            this.secondSetCheckBox6.IsEnabled = enabled;
            this.secondSetCheckBox6.IsChecked = new bool?(false);
            this.secondSetCheckBox7.IsEnabled = enabled;
            this.secondSetCheckBox7.IsChecked = new bool?(false);
            this.secondSetCheckBox8.IsEnabled = enabled;
            this.secondSetCheckBox8.IsChecked = new bool?(false);
            this.secondSetCheckBox9.IsEnabled = enabled;
            this.secondSetCheckBox9.IsChecked = new bool?(false);
            this.secondSetCheckBox10.IsEnabled = enabled;
            this.secondSetCheckBox10.IsChecked = new bool?(false);
        }
        /// <summary>
        /// Unlike the first two sets, enabling the third set ticks all ten boxes.
        /// </summary>
        private void EnableThirdCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = true;
            bool isChecked = true;
            this.thirdSetCheckBox1.IsEnabled = enabled;
            this.thirdSetCheckBox1.IsChecked = new bool?(isChecked);
            this.thirdSetCheckBox2.IsEnabled = enabled;
            this.thirdSetCheckBox2.IsChecked = new bool?(isChecked);
            this.thirdSetCheckBox3.IsEnabled = enabled;
            this.thirdSetCheckBox3.IsChecked = new bool?(isChecked);
            this.thirdSetCheckBox4.IsEnabled = enabled;
            this.thirdSetCheckBox4.IsChecked = new bool?(isChecked);
            this.thirdSetCheckBox5.IsEnabled = enabled;
            this.thirdSetCheckBox5.IsChecked = new bool?(isChecked);
            this.thirdSetCheckBox6.IsEnabled = enabled;
            this.thirdSetCheckBox6.IsChecked = new bool?(isChecked);
            this.thirdSetCheckBox7.IsEnabled = enabled;
            this.thirdSetCheckBox7.IsChecked = new bool?(isChecked);
            this.thirdSetCheckBox8.IsEnabled = enabled;
            this.thirdSetCheckBox8.IsChecked = new bool?(isChecked);
            this.thirdSetCheckBox9.IsEnabled = enabled;
            this.thirdSetCheckBox9.IsChecked = new bool?(isChecked);
            this.thirdSetCheckBox10.IsEnabled = enabled;
            this.thirdSetCheckBox10.IsChecked = new bool?(isChecked);
        }
        /// <summary>
        /// Enables and ticks all ten boxes of the fourth set.
        /// </summary>
        private void EnableFourthCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = true;
            bool isChecked = true;
            this.fourthSetCheckBox1.IsEnabled = enabled;
            this.fourthSetCheckBox1.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox2.IsEnabled = enabled;
            this.fourthSetCheckBox2.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox3.IsEnabled = enabled;
            this.fourthSetCheckBox3.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox4.IsEnabled = enabled;
            this.fourthSetCheckBox4.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox5.IsEnabled = enabled;
            this.fourthSetCheckBox5.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox6.IsEnabled = enabled;
            this.fourthSetCheckBox6.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox7.IsEnabled = enabled;
            this.fourthSetCheckBox7.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox8.IsEnabled = enabled;
            this.fourthSetCheckBox8.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox9.IsEnabled = enabled;
            this.fourthSetCheckBox9.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox10.IsEnabled = enabled;
            this.fourthSetCheckBox10.IsChecked = new bool?(isChecked);
        }
        /// <summary>
        /// Disables and unticks all ten boxes of the fourth set.
        /// </summary>
        private void DisableFourthCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = false;
            bool isChecked = false;
            this.fourthSetCheckBox1.IsEnabled = enabled;
            this.fourthSetCheckBox1.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox2.IsEnabled = enabled;
            this.fourthSetCheckBox2.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox3.IsEnabled = enabled;
            this.fourthSetCheckBox3.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox4.IsEnabled = enabled;
            this.fourthSetCheckBox4.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox5.IsEnabled = enabled;
            this.fourthSetCheckBox5.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox6.IsEnabled = enabled;
            this.fourthSetCheckBox6.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox7.IsEnabled = enabled;
            this.fourthSetCheckBox7.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox8.IsEnabled = enabled;
            this.fourthSetCheckBox8.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox9.IsEnabled = enabled;
            this.fourthSetCheckBox9.IsChecked = new bool?(isChecked);
            this.fourthSetCheckBox10.IsEnabled = enabled;
            this.fourthSetCheckBox10.IsChecked = new bool?(isChecked);
        }
        /// <summary>
        /// Disables and unticks all ten boxes of the fifth set.
        /// </summary>
        private void DisableFifthCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = false;
            bool isChecked = false;
            this.fifthSetCheckBox1.IsEnabled = enabled;
            this.fifthSetCheckBox1.IsChecked = new bool?(isChecked);
            this.fifthSetCheckBox2.IsEnabled = enabled;
            this.fifthSetCheckBox2.IsChecked = new bool?(isChecked);
            this.fifthSetCheckBox3.IsEnabled = enabled;
            this.fifthSetCheckBox3.IsChecked = new bool?(isChecked);
            this.fifthSetCheckBox4.IsEnabled = enabled;
            this.fifthSetCheckBox4.IsChecked = new bool?(isChecked);
            this.fifthSetCheckBox5.IsEnabled = enabled;
            this.fifthSetCheckBox5.IsChecked = new bool?(isChecked);
            this.fifthSetCheckBox6.IsEnabled = enabled;
            this.fifthSetCheckBox6.IsChecked = new bool?(isChecked);
            this.fifthSetCheckBox7.IsEnabled = enabled;
            this.fifthSetCheckBox7.IsChecked = new bool?(isChecked);
            this.fifthSetCheckBox8.IsEnabled = enabled;
            this.fifthSetCheckBox8.IsChecked = new bool?(isChecked);
            this.fifthSetCheckBox9.IsEnabled = enabled;
            this.fifthSetCheckBox9.IsChecked = new bool?(isChecked);
            this.fifthSetCheckBox10.IsEnabled = enabled;
            this.fifthSetCheckBox10.IsChecked = new bool?(isChecked);
        }
        /// <summary>
        /// Disables and unticks all seven boxes of the sixth set.
        /// </summary>
        private void DisableSixthCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = false;
            bool isChecked = false;
            this.sixthSetCheckBox1.IsEnabled = enabled;
            this.sixthSetCheckBox1.IsChecked = new bool?(isChecked);
            this.sixthSetCheckBox2.IsEnabled = enabled;
            this.sixthSetCheckBox2.IsChecked = new bool?(isChecked);
            this.sixthSetCheckBox3.IsEnabled = enabled;
            this.sixthSetCheckBox3.IsChecked = new bool?(isChecked);
            this.sixthSetCheckBox4.IsEnabled = enabled;
            this.sixthSetCheckBox4.IsChecked = new bool?(isChecked);
            this.sixthSetCheckBox5.IsEnabled = enabled;
            this.sixthSetCheckBox5.IsChecked = new bool?(isChecked);
            this.sixthSetCheckBox6.IsEnabled = enabled;
            this.sixthSetCheckBox6.IsChecked = new bool?(isChecked);
            this.sixthSetCheckBox7.IsEnabled = enabled;
            this.sixthSetCheckBox7.IsChecked = new bool?(isChecked);
        }
        /// <summary>
        /// Disables and unticks all seven boxes of the seventh set.
        /// </summary>
        private void DisableSeventhCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = false;
            bool isChecked = false;
            this.seventhSetCheckBox1.IsEnabled = enabled;
            this.seventhSetCheckBox1.IsChecked = new bool?(isChecked);
            this.seventhSetCheckBox2.IsEnabled = enabled;
            this.seventhSetCheckBox2.IsChecked = new bool?(isChecked);
            this.seventhSetCheckBox3.IsEnabled = enabled;
            this.seventhSetCheckBox3.IsChecked = new bool?(isChecked);
            this.seventhSetCheckBox4.IsEnabled = enabled;
            this.seventhSetCheckBox4.IsChecked = new bool?(isChecked);
            this.seventhSetCheckBox5.IsEnabled = enabled;
            this.seventhSetCheckBox5.IsChecked = new bool?(isChecked);
            this.seventhSetCheckBox6.IsEnabled = enabled;
            this.seventhSetCheckBox6.IsChecked = new bool?(isChecked);
            this.seventhSetCheckBox7.IsEnabled = enabled;
            this.seventhSetCheckBox7.IsChecked = new bool?(isChecked);
        }
        /// <summary>
        /// Enables and ticks all twelve boxes of the eighth set.
        /// </summary>
        private void EnableEighthCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = true;
            bool isChecked = true;
            this.eighthSetCheckBox1.IsEnabled = enabled;
            this.eighthSetCheckBox1.IsChecked = new bool?(isChecked);
            this.eighthSetCheckBox2.IsEnabled = enabled;
            this.eighthSetCheckBox2.IsChecked = new bool?(isChecked);
            this.eighthSetCheckBox3.IsEnabled = enabled;
            this.eighthSetCheckBox3.IsChecked = new bool?(isChecked);
            this.eighthSetCheckBox4.IsEnabled = enabled;
            this.eighthSetCheckBox4.IsChecked = new bool?(isChecked);
            this.eighthSetCheckBox5.IsEnabled = enabled;
            this.eighthSetCheckBox5.IsChecked = new bool?(isChecked);
            this.eighthSetCheckBox6.IsEnabled = enabled;
            this.eighthSetCheckBox6.IsChecked = new bool?(isChecked);
            this.eighthSetCheckBox7.IsEnabled = enabled;
            this.eighthSetCheckBox7.IsChecked = new bool?(isChecked);
            this.eighthSetCheckBox8.IsEnabled = enabled;
            this.eighthSetCheckBox8.IsChecked = new bool?(isChecked);
            this.eighthSetCheckBox9.IsEnabled = enabled;
            this.eighthSetCheckBox9.IsChecked = new bool?(isChecked);
            this.eighthSetCheckBox10.IsEnabled = enabled;
            this.eighthSetCheckBox10.IsChecked = new bool?(isChecked);
            this.eighthSetCheckBox11.IsEnabled = enabled;
            this.eighthSetCheckBox11.IsChecked = new bool?(isChecked);
            this.eighthSetCheckBox12.IsEnabled = enabled;
            this.eighthSetCheckBox12.IsChecked = new bool?(isChecked);
        }
        /// <summary>
        /// Disables and unticks all twelve boxes of the ninth set.
        /// </summary>
        private void DisableNinthCheckSet(object sender, RoutedEventArgs e)
        {
            bool enabled = false;
            bool isChecked = false;
            this.ninthSetCheckBox1.IsEnabled = enabled;
            this.ninthSetCheckBox1.IsChecked = new bool?(isChecked);
            this.ninthSetCheckBox2.IsEnabled = enabled;
            this.ninthSetCheckBox2.IsChecked = new bool?(isChecked);
            this.ninthSetCheckBox3.IsEnabled = enabled;
            this.ninthSetCheckBox3.IsChecked = new bool?(isChecked);
            this.ninthSetCheckBox4.IsEnabled = enabled;
            this.ninthSetCheckBox4.IsChecked = new bool?(isChecked);
            this.ninthSetCheckBox5.IsEnabled = enabled;
            this.ninthSetCheckBox5.IsChecked = new bool?(isChecked);
            this.ninthSetCheckBox6.IsEnabled = enabled;
            this.ninthSetCheckBox6.IsChecked = new bool?(isChecked);
            this.ninthSetCheckBox7.IsEnabled = enabled;
            this.ninthSetCheckBox7.IsChecked = new bool?(isChecked);
            this.ninthSetCheckBox8.IsEnabled = enabled;
            this.ninthSetCheckBox8.IsChecked = new bool?(isChecked);
            this.ninthSetCheckBox9.IsEnabled = enabled;
            this.ninthSetCheckBox9.IsChecked = new bool?(isChecked);
            this.ninthSetCheckBox10.IsEnabled = enabled;
            this.ninthSetCheckBox10.IsChecked = new bool?(isChecked);
            this.ninthSetCheckBox11.IsEnabled = enabled;
            this.ninthSetCheckBox11.IsChecked = new bool?(isChecked);
            this.ninthSetCheckBox12.IsEnabled = enabled;
            this.ninthSetCheckBox12.IsChecked = new bool?(isChecked);
        }
        private void OnReservedClickOne(object sender, RoutedEventArgs e)
        {
        }
        private void OnReservedClickTwo(object sender, RoutedEventArgs e)
        {
        }
        private void OnReservedClickThree(object sender, RoutedEventArgs e)
        {
        }
        private void OnReservedClickFour(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Moves one level down when an entry is picked in the directory list. At the top level the
        /// entry chooses a database. Below that, the entry names a subdirectory whose number is
        /// looked up and appended to the path.
        /// </summary>
        private void OnDirectorySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.isUpdating)
            {
                return;
            }
            // The text box shows * only after GoToParentDirectory has climbed above a database's
            // root, so here the list holds database names.
            if (this.filterTextBox.Text == "*")
            {
                this.directoryNumber = 0;
                // The database name is the entry with its backslashes removed and surrounding
                // spaces trimmed. The raw entry becomes the start of pathName.
                this.databaseName = this.filterComboBox.SelectedItem.ToString().Replace("\\", "").Trim();
                this.pathName = this.filterComboBox.SelectedItem.ToString();
                // A newly chosen database restarts the number path at its root directory, 0.
                this.pathArray = "0";
            }
            else
            {
                // Below the top level, the entry is a subdirectory of the current directoryNumber.
                string subDirectoryName = this.filterComboBox.SelectedItem.ToString();
                string sql = string.Concat(new object[]
                {
                    "Select SubDirNo from LeoPalmData where DirNo=",
                    this.directoryNumber,
                    " and SubDirName like '",
                    EscapeSqlText(subDirectoryName),
                    "'"
                });
                // The subdirectory's number is read from LeoPalmData in the database file under
                // the Data folder, and becomes the new current directory.
                this.directoryNumber = System.Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(sql, "Data\\" + this.databaseName, false));
                this.pathName += subDirectoryName;
                // The new number is appended to the path. For example, 0,4 with a result of 9
                // becomes 0,4,9. GoToParentDirectory removes it again from the end.
                this.pathArray = string.Concat(new object[]
                {
                    this.pathArray,
                    ",",
                    this.directoryNumber
                });
            }
            // Shows the new path and reloads the subdirectory, group and event lists for it.
            this.RefreshDirectoryList();
        }
        /// <summary>
        /// Shows pathName, lists the subdirectories of directoryNumber in databaseName, then
        /// rebuilds the group and event lists. Callers must set all three fields first.
        /// </summary>
        private void RefreshDirectoryList()
        {
            this.filterTextBox.Text = this.pathName;
            ArrayList directories = this.researchData.GetSubDirectories(this.directoryNumber, this.databaseName);
            // Rebinding under isUpdating makes OnDirectorySelectionChanged return at once, so
            // refilling the list does not step into a directory.
            this.isUpdating = true;
            this.filterComboBox.ItemsSource = null;
            this.filterComboBox.ItemsSource = directories;
            this.isUpdating = false;
            // Groups and events belong to the current directory, so they are rebuilt after every
            // directory change.
            this.RefreshGroupLists();
        }
        /// <summary>
        /// Fetches the groups and events of the current directory and stores their column lists in
        /// groupColumns and eventColumns. It then selects the first group and the first event.
        /// </summary>
        private void RefreshGroupLists()
        {
            string[] groups;
            string[] events;
            // The column arrays go straight into fields through out parameters. The group and
            // event names only feed the combo boxes.
            this.researchData.GetGroupsAndEvents(this.directoryNumber, this.databaseName, out groups, out events, out this.groupColumns, out this.eventColumns);
            this.isUpdating = true;
            this.groupComboBox.ItemsSource = null;
            this.groupComboBox.ItemsSource = groups;
            // Index 0 is selected under isUpdating, so guarded handlers ignore it. LoadRule
            // overrides these defaults afterwards when restoring a rule.
            this.groupComboBox.SelectedIndex = 0;
            this.eventComboBox.ItemsSource = null;
            this.eventComboBox.ItemsSource = events;
            this.eventComboBox.SelectedIndex = 0;
            this.isUpdating = false;
        }
        /// <summary>
        /// Moves one level up. Inside a database it removes the last path segment and the last
        /// directory number. At a database root it returns to the list of databases.
        /// </summary>
        private void GoToParentDirectory(object sender, RoutedEventArgs e)
        {
            ArrayList directories;
            // For example, 0,4,9 becomes 0,4 with directory 4. From 0,4 it becomes 0, with
            // directory 0 and that root's subdirectories listed.
            if (this.directoryNumber > 0)
            {
                // pathName is cut at its last backslash, which keeps it in step with the shortened
                // pathArray.
                this.pathName = this.pathName.Substring(0, this.pathName.LastIndexOf("\\"));
                this.pathArray = this.pathArray.Substring(0, this.pathArray.LastIndexOf(","));
                string[] pathParts = this.pathArray.Split(new char[] { ',' });
                this.directoryNumber = System.Convert.ToInt32(pathParts[pathParts.Length - 1]);
                directories = this.researchData.GetSubDirectories(this.directoryNumber, this.databaseName);
            }
            else
            {
                // At the root, pathName becomes *. That is the marker OnDirectorySelectionChanged
                // checks to treat the next pick as a database name.
                this.pathName = "*";
                directories = this.researchData.GetDatabaseList();
                this.pathArray = "0";
            }
            // The list is bound here rather than through RefreshDirectoryList, because that method
            // always lists subdirectories, while this branch may need the database list.
            this.filterTextBox.Text = this.pathName;
            this.isUpdating = true;
            this.filterComboBox.ItemsSource = null;
            this.filterComboBox.ItemsSource = directories;
            this.isUpdating = false;
            // Rebuilds the group and event lists for the directory number now current.
            this.RefreshGroupLists();
        }
    }
}
