/*
 * Edits the rule rows of the StatisticsRulesMaster table in the LeoStatistics database. Each rule
 * belongs to one group and to any number of subgroups, stored as a comma-separated SubGroupName
 * list. Setting setGroupName loads every rule of the group into dtEnglish for RulesGrid. Setting
 * setSubGroupName rebuilds the subgroup combo, and its selection copies the matching rules into
 * both dtFilter and dtRules for SubGroupRulesGrid. dtRules is the working set: the add and remove
 * buttons change it in memory, and the save, rename, copy and delete-group handlers write back
 * only the rules it holds, while the move buttons swap RuleNo values pairwise. Most SQL is built
 * by concatenation with single quotes doubled by SqlText, and group lists on the hosting
 * Fixedpagelayout are refreshed after each change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;
using System.Drawing.Printing;
using DallaRa;
using System.Data.SqlTypes;
using System.Data.Odbc;

using System.Management;
using System.Windows.Interop;
using System.Reflection;
using System.Xml.Xsl;
using System.Xml.XPath;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Windows.Media.Animation;

namespace Horoscope

{
    /// <summary>
    /// Interaction logic for YogaMaster.xaml
    /// </summary>
    public partial class YogaMaster : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Every rule of the current group, filled by FillEnglish and FillEnglishSorted and shown
        /// in RulesGrid. It must already exist with the nine copied columns (SubGroupName through
        /// Refs) before either fill runs, since both call Rows.Clear and NewRow on it; btnAdd_Click
        /// reads RulesGrid rows backed by this table.
        /// </summary>
        DataTable dtEnglish;
        /// <summary>
        /// Rules of the selected subgroup as last loaded by FilterIndYogas. cmdRefresh_Click
        /// rebinds SubGroupRulesGrid to it, so it holds the subgroup as loaded, untouched by the
        /// add and remove buttons.
        /// </summary>
        DataTable dtFilter;
        /// <summary>
        /// Working copy of the subgroup's rules. FilterIndYogas fills it with the same rows as
        /// dtFilter, and btnAdd_Click and cmdInd_Click add and remove rows. The save, rename, copy
        /// and delete-group handlers act on exactly the RuleNo values it holds, so its contents
        /// decide which database rows those handlers touch.
        /// </summary>
        DataTable dtRules;

        /// <summary>
        /// Group that every query filters on. It is set through setGroupName, which also reloads,
        /// or assigned directly by cmdAdd_Click and cmdGroupCopy_Click, which leave the grids as
        /// they were.
        /// </summary>
        string g_GroupName;
        /// <summary>
        /// Subgroup name that FillSubGroup tries to preselect in the combo; when it is not among
        /// the items, the combo falls back to index 0, "All". The rule editor's reported subgroup
        /// and FillLastEdit also write it.
        /// </summary>
        string g_SubGroup;

        /// <summary>
        /// True while FillSubGroup rebuilds the combo, so SelectionChanged events raised while the
        /// items are cleared and the selection is set are ignored. FillSubGroup then runs the
        /// handler once itself after clearing the flag.
        /// </summary>
        bool bFilling;

        /// <summary>
        /// Distinct subgroup names found in the group's SubGroupName lists, sorted. The combo's
        /// leading "All" entry is added separately and is not stored here. cmdIndClr_Click uses
        /// membership here to tell a typed new name from an existing one.
        /// </summary>
        ArrayList arrSubGroup = new ArrayList();
        /// <summary>
        /// Combo selection as last seen by cmbSubGroup_SelectionChanged, which FilterIndYogas
        /// matches against. cmdSubGroupDel_Click and cmdIndClr_Click declare a local of the same
        /// name holding the combo's text. The rename branch of cmdIndClr_Click reads this field
        /// through this.selectedSub to get the previous name.
        /// </summary>
        string selectedSub;
        /// <summary>
        /// Sort expression copied from RulesGrid's view by the move buttons and reapplied by
        /// FillEnglishSorted, so a column sort the user chose survives the reload.
        /// </summary>
        string sorted;

        /// <summary>
        /// Changing the group restyles the controls and reloads RulesGrid. It does not rebuild the
        /// subgroup combo or SubGroupRulesGrid; that happens through setSubGroupName.
        /// </summary>
        public string setGroupName
        {
            get
            {
                return g_GroupName;
            }
            set
            {
                g_GroupName = value;
                SetControlsColor();
                FillEnglish();
            }
        }
        /// <summary>
        /// Stores the preferred subgroup and rebuilds the combo. FillSubGroup ends by filtering, so
        /// dtFilter and dtRules are reloaded from the database and unsaved changes to dtRules are
        /// dropped. g_GroupName should be set first, since the filter queries by it.
        /// </summary>
        public string setSubGroupName
        {
            get
            {
                return g_SubGroup;
            }
            set
            {
                g_SubGroup = value;
                FillSubGroup();
            }
        }

        public YogaMaster()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal: Raja's becomes
        /// Raja''s. Null passes through, and concatenating null into the command yields the empty
        /// literal ''. Percent and underscore are left as they are, so in the LIKE comparisons
        /// below they keep their wildcard meaning.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Applies the current GlobalState.ThemeColors to the buttons, labels, combo and both
        /// grids, creating a fresh brush for each property. Calling it again after a theme change
        /// picks up the new colors; it runs on every setGroupName assignment.
        /// </summary>
        public void SetControlsColor()
        {
            DeleteGroupButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            NewGroupButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            RenameGroupButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            CopyGroupButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            DeleteSubGroupButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            SaveSubGroupButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            RefreshButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            ReloadButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            RemoveRuleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            AddRuleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            DeleteRuleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            MoveUpButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);
            MoveDownButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputText);

            TitleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputLabel);
            GroupCaptionLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputLabel);
            SubGroupCaptionLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputLabel);
            SubGroupLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputLabel);
            SelectedRulesLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputLabel);
            SubGroupComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputCBForeground);
            GroupLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputLabel);

            DeleteGroupButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            NewGroupButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            RenameGroupButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            CopyGroupButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            DeleteSubGroupButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            SaveSubGroupButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            RefreshButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            ReloadButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            RemoveRuleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            AddRuleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            DeleteRuleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            MoveUpButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);
            MoveDownButton.Background = new SolidColorBrush(GlobalState.ThemeColors.InputPanelBack);

            TitleLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.InputLabelBack);
            GroupCaptionLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.InputLabelBack);
            SubGroupCaptionLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.InputLabelBack);
            SubGroupLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.InputLabelBack);
            SelectedRulesLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.InputLabelBack);
            SubGroupComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.InputCBBack);
            GroupLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.InputLabelBack);

            RulesGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputCBForeground);
            RulesGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.InputCBBack);
            RulesGrid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            RulesGrid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            RulesGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.InputGrid);
            RulesGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.InputGrid);

            SubGroupRulesGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputCBForeground);
            SubGroupRulesGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.InputCBBack);
            SubGroupRulesGrid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            SubGroupRulesGrid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            SubGroupRulesGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.InputGrid);
            SubGroupRulesGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.InputGrid);
        }
        private void FillEnglish()
        {
            string sqlCmd;
            DataTable dtGroup;
            try
            {
                // Exact match on the group name, ordered by RuleNo so the grid starts in rule
                // order.
                sqlCmd = "Select * from StatisticsRulesMaster where GroupName = '" + SqlText(g_GroupName) + "' order by RuleNo";
                dtGroup = DBModule.GetDataTable(sqlCmd, "LeoStatistics", false);
                // Clearing and copying keeps dtEnglish as the same table object with its own
                // columns; only the nine listed columns are carried over from the query result.
                dtEnglish.Rows.Clear();
                for (int i = 0; i < dtGroup.Rows.Count; i++)
                {
                    DataRow rRow = dtEnglish.NewRow();
                    rRow["SubGroupName"] = dtGroup.Rows[i]["SubGroupName"];
                    rRow["RuleLanguage"] = dtGroup.Rows[i]["RuleLanguage"];
                    rRow["Shloka"] = dtGroup.Rows[i]["Shloka"];
                    rRow["EffectOfYoga"] = dtGroup.Rows[i]["EffectOfYoga"];
                    rRow["ModifyDate"] = dtGroup.Rows[i]["ModifyDate"];
                    rRow["RuleNo"] = dtGroup.Rows[i]["RuleNo"];
                    rRow["RuleText"] = dtGroup.Rows[i]["RuleText"];
                    rRow["Remarks"] = dtGroup.Rows[i]["Remarks"];
                    rRow["Refs"] = dtGroup.Rows[i]["Refs"];
                    dtEnglish.Rows.Add(rRow);
                }

                // Setting ItemsSource to null first makes the grid rebind, because assigning the
                // same DefaultView object again would not count as a change.
                RulesGrid.ItemsSource = null;
                RulesGrid.ItemsSource = dtEnglish.DefaultView;
                // Only when this control sits inside a Fixedpagelayout is the page told the
                // current group and subgroup; otherwise this step is skipped.
                var root = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                if (root != null)
                {
                    root.LoadGroupNamesWithSub(g_GroupName, g_SubGroup);
                }
            }
            catch (Exception ecReport)
            {
                // Errors are shown in a message box with the current stack frame's method name
                // appended, and the method returns with whatever rows were already copied.
                System.Windows.MessageBox.Show(ecReport.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Same load as FillEnglish, but after binding it applies the saved sort string to the view
        /// and does not notify the Fixedpagelayout ancestor. It is used after rule moves and
        /// deletes so the user's column sort survives; for example, sorted = "RuleNo DESC" keeps
        /// the grid in descending rule order.
        /// </summary>
        private void FillEnglishSorted()
        {
            string sqlCmd;
            DataTable dtGroup;
            try
            {
                sqlCmd = "Select * from StatisticsRulesMaster where GroupName = '" + SqlText(g_GroupName) + "' order by RuleNo";
                dtGroup = DBModule.GetDataTable(sqlCmd, "LeoStatistics", false);
                dtEnglish.Rows.Clear();
                for (int i = 0; i < dtGroup.Rows.Count; i++)
                {
                    DataRow rRow = dtEnglish.NewRow();
                    rRow["SubGroupName"] = dtGroup.Rows[i]["SubGroupName"];
                    rRow["RuleLanguage"] = dtGroup.Rows[i]["RuleLanguage"];
                    rRow["Shloka"] = dtGroup.Rows[i]["Shloka"];
                    rRow["EffectOfYoga"] = dtGroup.Rows[i]["EffectOfYoga"];
                    rRow["ModifyDate"] = dtGroup.Rows[i]["ModifyDate"];
                    rRow["RuleNo"] = dtGroup.Rows[i]["RuleNo"];
                    rRow["RuleText"] = dtGroup.Rows[i]["RuleText"];
                    rRow["Remarks"] = dtGroup.Rows[i]["Remarks"];
                    rRow["Refs"] = dtGroup.Rows[i]["Refs"];
                    dtEnglish.Rows.Add(rRow);
                }

                RulesGrid.ItemsSource = null;
                RulesGrid.ItemsSource = dtEnglish.DefaultView;
                // The sort is set after binding, and the bound grid follows the view's new order.
                dtEnglish.DefaultView.Sort = sorted;
            }
            catch (Exception ecReport)
            {
                System.Windows.MessageBox.Show(ecReport.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Rebuilds the combo from every comma-separated SubGroupName in the group. Rows "A,B",
        /// "B,C" and "" give the distinct list A, B, C, shown after a leading "All". Entries are
        /// compared as written and not trimmed, so "A, B" yields " B" as a separate name.
        /// </summary>
        private void FillSubGroup()
        {
            string sqlCmd;
            DataTable dtGroup = new DataTable();
            string[] strSub;
            try
            {
                sqlCmd = "Select [SubGroupName] From StatisticsRulesMaster where GroupName like '" + SqlText(g_GroupName) + "' order by RuleNo";
                dtGroup = DBModule.GetDataTable(sqlCmd, "LeoStatistics", false);
                // Set only after the query, so a failing query leaves the combo and arrSubGroup as
                // they were.
                bFilling = true;
                SubGroupComboBox.Items.Clear();
                strSub = null;
                arrSubGroup.Clear();

                for (int i = 0; i < dtGroup.Rows.Count; i++)
                {
                    if (dtGroup.Rows[i]["SubGroupName"].ToString().Length > 0)
                    {
                        strSub = dtGroup.Rows[i]["SubGroupName"].ToString().Split(',');
                        for (int j = 0; j < strSub.Length; j++)
                        {
                            if (!(arrSubGroup.Contains(strSub[j])))
                            {
                                arrSubGroup.Add(strSub[j]);
                            }
                        }
                    }
                }

                // ArrayList.Sort uses the default comparer, so the names appear in
                // culture-sensitive string order rather than rule order.
                arrSubGroup.Sort();
                SubGroupComboBox.Items.Add("All");
                for (int i = 0; i < arrSubGroup.Count; i++)
                {
                    SubGroupComboBox.Items.Add(arrSubGroup[i].ToString());
                }

                if (SubGroupComboBox.Items.Count > 0)
                {
                    // SelectedItem matches by string equality. A subgroup that is no longer listed
                    // leaves it null, and the combo falls back to "All" at index 0.
                    SubGroupComboBox.SelectedItem = g_SubGroup;
                    if (SubGroupComboBox.SelectedItem == null)
                    {
                        SubGroupComboBox.SelectedIndex = 0;
                    }
                }
                bFilling = false;
                // The handler is called directly with null arguments after bFilling is cleared, so
                // the filter runs once per rebuild, whatever selection events fired during the
                // fill.
                cmbSubGroup_SelectionChanged(null, null);
            }
            catch (Exception ecReport)
            {
                System.Windows.MessageBox.Show(ecReport.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Copies the RulesGrid selection into the dtRules working set unless a row with the same
        /// RuleNo is already there, then shows dtRules in SubGroupRulesGrid. Nothing is written to
        /// the database until a save handler runs.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (RulesGrid.SelectedItem == null)
            {
                return;
            }
            try
            {
                DataRowView selectedItem;
                bool exist = false;

                selectedItem = (DataRowView)(RulesGrid.SelectedItem);

                for (int i = 0; i < dtRules.Rows.Count; i++)
                {
                    // RuleNo identifies a rule within the working set, so adding the same rule
                    // twice leaves a single row.
                    if ((Convert.ToInt32(dtRules.Rows[i]["RuleNo"]) == Convert.ToInt32(selectedItem.Row["RuleNo"])))
                    {
                        exist = true;
                        break;
                    }
                }
                if (!(exist))
                {
                    DataRow rRow = dtRules.NewRow();
                    rRow["SubGroupName"] = selectedItem.Row["SubGroupName"];
                    rRow["RuleLanguage"] = selectedItem.Row["RuleLanguage"];
                    rRow["Shloka"] = selectedItem.Row["Shloka"];
                    rRow["EffectOfYoga"] = selectedItem.Row["EffectOfYoga"];
                    rRow["ModifyDate"] = selectedItem.Row["ModifyDate"];
                    rRow["RuleNo"] = selectedItem.Row["RuleNo"];
                    rRow["RuleText"] = selectedItem.Row["RuleText"];
                    rRow["Remarks"] = selectedItem.Row["Remarks"];
                    rRow["Refs"] = selectedItem.Row["Refs"];
                    dtRules.Rows.Add(rRow);
                }

                // From here SubGroupRulesGrid shows dtRules instead of dtFilter; cmdRefresh_Click
                // switches it back.
                SubGroupRulesGrid.ItemsSource = null;
                SubGroupRulesGrid.ItemsSource = dtRules.DefaultView;
            }
            catch (Exception ecReport)
            {
                System.Windows.MessageBox.Show(ecReport.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Removes the selected SubGroupRulesGrid rows from dtRules by RuleNo. The selection is
        /// copied into an array first, because when the grid is bound to dtRules, removing rows
        /// changes SelectedItems while it is being read.
        /// </summary>
        private void cmdInd_Click(object sender, RoutedEventArgs e)
        {
            DataRowView[] selectedItem;
            try
            {
                selectedItem = new DataRowView[SubGroupRulesGrid.SelectedItems.Count];
                for (int i = 0; i < SubGroupRulesGrid.SelectedItems.Count; i++)
                {
                    selectedItem[i] = (DataRowView)(SubGroupRulesGrid.SelectedItems[i]);
                }

                for (int j = 0; j < selectedItem.Length; j++)
                {
                    DataRow[] filteredRows;
                    // The grid may be showing dtFilter, so the matching dtRules row is looked up
                    // by rule number. Select returns an empty array when dtRules lacks that
                    // number; indexing [0] then throws into the catch, and earlier removals stay
                    // in place.
                    filteredRows = dtRules.Select("RuleNo=" + Convert.ToInt32(selectedItem[j].Row["RuleNo"]));
                    dtRules.Rows.Remove(filteredRows[0]);
                }

                SubGroupRulesGrid.ItemsSource = null;
                SubGroupRulesGrid.ItemsSource = dtRules.DefaultView;
            }
            catch (Exception ecReport)
            {
                System.Windows.MessageBox.Show(ecReport.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Ignored while FillSubGroup is refilling. Otherwise it records the selection and reloads
        /// the subgroup's rules, replacing dtFilter and dtRules.
        /// </summary>
        private void cmbSubGroup_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (bFilling)
            {
                return;
            }
            selectedSub = SubGroupComboBox.SelectedItem.ToString();
            FilterIndYogas();
        }
        /// <summary>
        /// Reloads the group from the database and keeps the rows whose comma list contains
        /// selectedSub exactly: with "B", the list "A,B" matches, while "AB" and "A, B" do not. For
        /// "All", each row's list is replaced by {"All"}, so every row matches. Each match is
        /// copied into both dtFilter and dtRules as separate row objects, so later edits to dtRules
        /// leave dtFilter untouched.
        /// </summary>
        private void FilterIndYogas()
        {
            string sqlCmd;
            DataTable dtGroup;
            string[] strSubGrps;
            string[] strPossible = {"All"};
            try
            {
                sqlCmd = "Select * from StatisticsRulesMaster where GroupName like '" + SqlText(g_GroupName) + "' order by RuleNo";
                dtGroup = DBModule.GetDataTable(sqlCmd, "LeoStatistics", false);
                dtFilter.Rows.Clear();
                dtRules.Rows.Clear();
                for (int i = 0; i < dtGroup.Rows.Count; i++)
                {
                    strSubGrps = dtGroup.Rows[i]["SubGroupName"].ToString().Split(',');
                    if (selectedSub == "All")
                    {
                        strSubGrps = strPossible;
                    }
                    for (int j = 0; j < strSubGrps.Length; j++)
                    {
                        if (strSubGrps[j] == selectedSub)
                        {
                            DataRow rRow = dtFilter.NewRow();
                            rRow["SubGroupName"] = dtGroup.Rows[i]["SubGroupName"];
                            rRow["RuleLanguage"] = dtGroup.Rows[i]["RuleLanguage"];
                            rRow["Shloka"] = dtGroup.Rows[i]["Shloka"];
                            rRow["EffectOfYoga"] = dtGroup.Rows[i]["EffectOfYoga"];
                            rRow["ModifyDate"] = dtGroup.Rows[i]["ModifyDate"];
                            rRow["RuleNo"] = dtGroup.Rows[i]["RuleNo"];
                            rRow["RuleText"] = dtGroup.Rows[i]["RuleText"];
                            rRow["Remarks"] = dtGroup.Rows[i]["Remarks"];
                            rRow["Refs"] = dtGroup.Rows[i]["Refs"];
                            dtFilter.Rows.Add(rRow);

                            rRow = dtRules.NewRow();
                            rRow["SubGroupName"] = dtGroup.Rows[i]["SubGroupName"];
                            rRow["RuleLanguage"] = dtGroup.Rows[i]["RuleLanguage"];
                            rRow["Shloka"] = dtGroup.Rows[i]["Shloka"];
                            rRow["EffectOfYoga"] = dtGroup.Rows[i]["EffectOfYoga"];
                            rRow["ModifyDate"] = dtGroup.Rows[i]["ModifyDate"];
                            rRow["RuleNo"] = dtGroup.Rows[i]["RuleNo"];
                            rRow["RuleText"] = dtGroup.Rows[i]["RuleText"];
                            rRow["Remarks"] = dtGroup.Rows[i]["Remarks"];
                            rRow["Refs"] = dtGroup.Rows[i]["Refs"];
                            dtRules.Rows.Add(rRow);
                        }
                    }
                }
                SubGroupRulesGrid.ItemsSource = null;
                // The grid shows dtFilter. dtRules starts equal to it and diverges as rules are
                // added or removed.
                SubGroupRulesGrid.ItemsSource = dtFilter.DefaultView;
            }
            catch (Exception ecReport)
            {
                System.Windows.MessageBox.Show(ecReport.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Opens the rule editor modally on the double-clicked RulesGrid row, with the subgroup
        /// preset to "All". After the dialog closes, the subgroup the editor reports becomes
        /// g_SubGroup and RulesGrid is reloaded; the subgroup combo and SubGroupRulesGrid are not
        /// rebuilt here.
        /// </summary>
        private void RulesGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataRowView selectedItem;
            FrmRuleEditor frmRule;
            if (RulesGrid.SelectedItem == null)
            {
                return;
            }
            try
            {
                selectedItem = (DataRowView)(RulesGrid.SelectedItem);
                DataView dtView = (DataView)(RulesGrid.ItemsSource);

                frmRule = new FrmRuleEditor();
                frmRule.ResolveMode = 2;
                frmRule.SelectedGroup = g_GroupName;
                frmRule.SelectedSubGroup = "All";
                frmRule.RuleLanguageBox.Text = selectedItem.Row["RuleLanguage"].ToString();
                frmRule.EffectBox.Text = selectedItem.Row["EffectOfYoga"].ToString();
                frmRule.ShlokaBox.Text = selectedItem.Row["Shloka"].ToString();
                frmRule.ModifyDateText.Text = selectedItem.Row["ModifyDate"].ToString();
                frmRule.SelectedRuleNo = selectedItem.Row["RuleNo"].ToString();
                frmRule.RuleTextBox.Text = selectedItem.Row["RuleText"].ToString();
                frmRule.RemarksBox.Text = selectedItem.Row["Remarks"].ToString();
                frmRule.RefsBox.Text = selectedItem.Row["Refs"].ToString();
                frmRule.RuleTextDraft = selectedItem.Row["RuleText"].ToString();
                // ShowDialog blocks until the editor closes, so the reads below see its final
                // state.
                frmRule.ShowDialog();
                g_SubGroup = frmRule.SelectedSubGroup;
                FillEnglish();
            }
            catch (Exception ecReport)
            {
                System.Windows.MessageBox.Show(ecReport.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Same editor flow for a SubGroupRulesGrid row, except that the editor starts on the
        /// combo's current subgroup. The handler takes MouseButtonEventArgs, so it is wired to a
        /// mouse event rather than a button click.
        /// </summary>
        private void cmdEdit_Click(object sender, MouseButtonEventArgs e)
        {
            DataRowView selectedItem;
            FrmRuleEditor frmRule;
            if (SubGroupRulesGrid.SelectedItem == null)
            {
                return;
            }
            try
            {
                selectedItem = (DataRowView)(SubGroupRulesGrid.SelectedItem);
                DataView dtView = (DataView)(SubGroupRulesGrid.ItemsSource);

                frmRule = new FrmRuleEditor();
                frmRule.ResolveMode = 2;
                frmRule.SelectedGroup = g_GroupName;
                frmRule.SelectedSubGroup = SubGroupComboBox.SelectedItem.ToString();
                frmRule.RuleLanguageBox.Text = selectedItem.Row["RuleLanguage"].ToString();
                frmRule.EffectBox.Text = selectedItem.Row["EffectOfYoga"].ToString();
                frmRule.ShlokaBox.Text = selectedItem.Row["Shloka"].ToString();
                frmRule.ModifyDateText.Text = selectedItem.Row["ModifyDate"].ToString();
                frmRule.SelectedRuleNo = selectedItem.Row["RuleNo"].ToString();
                frmRule.RuleTextBox.Text = selectedItem.Row["RuleText"].ToString();
                frmRule.RemarksBox.Text = selectedItem.Row["Remarks"].ToString();
                frmRule.RefsBox.Text = selectedItem.Row["Refs"].ToString();
                frmRule.RuleTextDraft = selectedItem.Row["RuleText"].ToString();
                frmRule.ShowDialog();
                g_SubGroup = frmRule.SelectedSubGroup;
                FillEnglish();
            }
            catch (Exception ecReport)
            {
                System.Windows.MessageBox.Show(ecReport.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Removes the combo's subgroup name from every rule of the group; "All" is refused. Each
        /// rule's list is rebuilt without that name: "A,B,C" becomes "A,C" and "B" becomes "".
        /// Every row of the group is rewritten and stamped with the new ModifyDate, including rows
        /// that never listed the name.
        /// </summary>
        private void cmdSubGroupDel_Click(object sender, RoutedEventArgs e)
        {
            string selectedSub;
            string sqlCmd;
            string modifiedDate;
            DataTable dtGroup;
            string[] strSub;

            try
            {
                selectedSub = SubGroupComboBox.Text;
                modifiedDate = "";
                // Built without zero padding: hour 9, minute 5 and second 7 give 9:5:7, with
                // year/month/day before it in the same style.
                modifiedDate = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + " " +
                                DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;

                if (selectedSub == "All")
                {
                    // Shown with Yes and No buttons, but the answer is not read; the handler
                    // returns either way.
                    System.Windows.MessageBox.Show("This group is default group. You can't delete this group.", "Information",
                                                   MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                    return;
                }

                if (System.Windows.MessageBox.Show("Delete Group??", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    sqlCmd = "Select * from StatisticsRulesMaster where GroupName like '" + SqlText(g_GroupName) + "' order by RuleNo";
                    dtGroup = DBModule.GetDataTable(sqlCmd, "LeoStatistics", false);
                    strSub = null;
                    for (int i = 0; i < dtGroup.Rows.Count; i++)
                    {
                        strSub = dtGroup.Rows[i]["SubGroupName"].ToString().Split(',');
                        string str1 = "";
                        for (int j = 0; j < strSub.Length; j++)
                        {
                            if (strSub[j] != selectedSub)
                            {
                                str1 = str1 + strSub[j] + ",";
                            }
                        }

                        if (str1.Length > 0)
                        {
                            // Drops the trailing comma added after each kept entry.
                            str1 = str1.Substring(0, str1.Length - 1);
                        }

                        sqlCmd = "Update [StatisticsRulesMaster] Set [SubGroupName]='" + SqlText(str1) +
                                 "',ModifyDate='" + modifiedDate +
                                 "' where [GroupName] like '" + SqlText(g_GroupName) + "' and RuleNo=" + Convert.ToInt32(dtGroup.Rows[i]["RuleNo"]);
                        DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                    }
                    // An empty name makes FillLastEdit keep the current g_SubGroup. If that was
                    // the deleted name, it is no longer in the combo, which then falls back to
                    // "All".
                    FillLastEdit("");
                }
            }
            catch (Exception ecReport)
            {
                System.Windows.MessageBox.Show(ecReport.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Reloads everything after a subgroup change: RulesGrid first, then the combo (which also
        /// reloads dtFilter and dtRules), then it clears the wait cursor set by cmdIndClr_Click. A
        /// non-empty name becomes g_SubGroup before the combo is rebuilt, and this order matters
        /// because FillSubGroup reads g_SubGroup to preselect.
        /// </summary>
        private void FillLastEdit(string subGrpName)
        {
            FillEnglish();

            if (subGrpName != "")
            {
                g_SubGroup = subGrpName;
            }
            FillSubGroup();

            System.Windows.Input.Mouse.OverrideCursor = null;

            if (subGrpName != "")
            {
                SubGroupComboBox.SelectedItem = subGrpName;
            }

            var root = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            if (root == null)
            {
                return;
            }

            // The ancestor receives subGrpName as passed, which is empty after a subgroup delete.
            root.LoadSubGroupNames(g_GroupName, subGrpName);
        }
        /// <summary>
        /// Saves the dtRules working set as a subgroup named by the combo's text. A name not in
        /// arrSubGroup asks whether to add it as a new subgroup (Yes) or rename the previous
        /// selection to it (No). An existing name replaces that subgroup's membership with exactly
        /// the rules in dtRules. Every answer, Cancel included, ends in FillLastEdit with the typed
        /// name.
        /// </summary>
        private void cmdIndClr_Click(object sender, RoutedEventArgs e)
        {
            string selectedSub;
            string sqlCmd;
            DataTable dtGroup;
            string[] strSub;
            string modifiedDate;

            // The wait cursor is cleared by FillLastEdit, which each branch calls at its end.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                selectedSub = SubGroupComboBox.Text;
                strSub = null;
                modifiedDate = "";
                modifiedDate = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + " " +
                                DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;

                if (!(arrSubGroup.Contains(selectedSub)))
                {
                    MessageBoxResult mbr = System.Windows.MessageBox.Show("Press 'YES' to save this group as NEW GROUP.\r\n" +
                                                                          "Press 'NO' to RENAME the existing group.", "Confirmation",
                                                                          MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                    if (mbr == MessageBoxResult.No)
                    {
                        // Rename: in each dtRules row, the entry equal to the field
                        // this.selectedSub (the selection before the name was typed) is replaced
                        // by the typed name, and a row with an empty list gets the typed name.
                        // With old "B" and typed "D", "A,B" becomes "A,D". Rows without the old
                        // name are not updated, so when the old selection was "All", only
                        // empty-list rows change.
                        for (int i = 0; i < dtRules.Rows.Count; i++)
                        {
                            strSub = dtRules.Rows[i]["SubGroupName"].ToString().Split(',');
                            bool bFound = false;
                            string str1 = "";
                            if (dtRules.Rows[i]["SubGroupName"].ToString().Length > 0)
                            {
                                for (int j = 0; j < strSub.Length; j++)
                                {
                                    if (strSub[j] == this.selectedSub)
                                    {
                                        bFound = true;
                                        str1 = str1 + selectedSub + ",";
                                    }
                                    else
                                    {
                                        str1 = str1 + strSub[j] + ",";
                                    }
                                }
                            }
                            else
                            {
                                bFound = true;
                                str1 = str1 + selectedSub + ",";
                            }

                            if (bFound)
                            {
                                // Removes the trailing comma; bFound guarantees that str1 holds at
                                // least one entry here.
                                str1 = str1.Substring(0, str1.Length - 1);
                                sqlCmd = "Update [StatisticsRulesMaster] Set [SubGroupName]='" + SqlText(str1) +
                                         "',ModifyDate='" + modifiedDate +
                                         "' where [GroupName] like '" + SqlText(g_GroupName) + "' and RuleNo=" + Convert.ToInt32(dtRules.Rows[i]["RuleNo"]);
                                DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                            }
                        }
                    }
                    // New subgroup: the typed name is appended to each dtRules row that lacks it
                    // ("A" becomes "A,D", "" becomes "D"). Every dtRules row is written back, even
                    // when its list already held the name.
                    if (mbr == MessageBoxResult.Yes)
                    {
                        for (int i = 0; i < dtRules.Rows.Count; i++)
                        {
                            strSub = dtRules.Rows[i]["SubGroupName"].ToString().Split(',');
                            bool bFound = false;
                            string str1 = "";
                            if (dtRules.Rows[i]["SubGroupName"].ToString().Length > 0)
                            {
                                for (int j = 0; j < strSub.Length; j++)
                                {
                                    if (strSub[j] == selectedSub)
                                    {
                                        bFound = true;
                                    }
                                }

                                if (!(bFound))
                                {
                                    str1 = str1 + dtRules.Rows[i]["SubGroupName"].ToString() + "," + selectedSub;
                                }
                                else
                                {
                                    str1 += dtRules.Rows[i]["SubGroupName"].ToString();
                                }
                            }
                            else
                            {
                                str1 = selectedSub;
                            }

                            sqlCmd = "Update [StatisticsRulesMaster] Set [SubGroupName]='" + SqlText(str1) +
                                     "',ModifyDate='" + modifiedDate +
                                     "' where [GroupName] like '" + SqlText(g_GroupName) + "' and RuleNo=" + Convert.ToInt32(dtRules.Rows[i]["RuleNo"]);
                            DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                        }
                    }
                    FillLastEdit(selectedSub);
                }
                else
                {
                    // Existing name: it is first stripped from every rule of the group in the
                    // database, then appended to each dtRules row. The second loop builds from
                    // dtRules' loaded values, so a row that already listed the name is written
                    // back unchanged. Example for B: rows 1 "A,B", 2 "B" and 3 "C", with dtRules
                    // holding rows 2 and 3, end as 1 "A", 2 "B" and 3 "C,B".
                    sqlCmd = "Select * from StatisticsRulesMaster where GroupName like '" + SqlText(g_GroupName) + "' order by RuleNo";
                    dtGroup = DBModule.GetDataTable(sqlCmd, "LeoStatistics", false);

                    for (int i = 0; i < dtGroup.Rows.Count; i++)
                    {
                        strSub = dtGroup.Rows[i]["SubGroupName"].ToString().Split(',');
                        string str1 = "";
                        for (int j = 0; j < strSub.Length; j++)
                        {
                            if (strSub[j] != selectedSub)
                            {
                                str1 = str1 + strSub[j] + ",";
                            }
                        }

                        if (str1.Length > 0)
                        {
                            str1 = str1.Substring(0, str1.Length - 1);
                        }

                        sqlCmd = "Update [StatisticsRulesMaster] Set [SubGroupName]='" + SqlText(str1) +
                                 "',ModifyDate='" + modifiedDate +
                                 "' where [GroupName] like '" + SqlText(g_GroupName) + "' and RuleNo=" + Convert.ToInt32(dtGroup.Rows[i]["RuleNo"]);
                        DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                    }

                    for (int j = 0; j < dtRules.Rows.Count; j++)
                    {
                        strSub = dtRules.Rows[j]["SubGroupName"].ToString().Split(',');
                        bool bFound = false;
                        string str1 = "";
                        if (dtRules.Rows[j]["SubGroupName"].ToString().Length > 0)
                        {
                            for (int k = 0; k < strSub.Length; k++)
                            {
                                if (strSub[k] == selectedSub)
                                {
                                    bFound = true;
                                }
                            }

                            if (!(bFound))
                            {
                                str1 = str1 + dtRules.Rows[j]["SubGroupName"].ToString() + "," + selectedSub;
                            }
                            else
                            {
                                str1 += dtRules.Rows[j]["SubGroupName"].ToString();
                            }
                        }
                        else
                        {
                            str1 = selectedSub;
                        }

                        sqlCmd = "Update [StatisticsRulesMaster] Set [SubGroupName]='" + SqlText(str1) +
                                 "',ModifyDate='" + modifiedDate +
                                 "' where [GroupName] like '" + SqlText(g_GroupName) + "' and RuleNo=" + Convert.ToInt32(dtRules.Rows[j]["RuleNo"]);
                        DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                    }
                    FillLastEdit(selectedSub);
                }
            }
            catch (Exception ecReport)
            {
                System.Windows.MessageBox.Show(ecReport.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Opens the YogaConstants.docx manual under the install folder's Help\Manuals path; a
        /// failure to open it is shown in a message box.
        /// </summary>
        private void cmdChartHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string fileName;
                fileName = GlobalState.InstallFolder + "\\Help\\Manuals\\YogaConstants.docx";
                this.OpenFile(fileName);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                return;
            }
        }
        /// <summary>
        /// With UseShellExecute, the file is handed to the shell, which opens it with the
        /// application associated with its extension. Process.Start throws when the file or its
        /// association is missing, and this method leaves that to the caller.
        /// </summary>
        internal void OpenFile(string fileName)
        {
            ProcessStartInfo pInfo = new ProcessStartInfo();
            pInfo.UseShellExecute = true;
            pInfo.Verb = "Open";
            pInfo.CreateNoWindow = true;
            pInfo.WindowStyle = ProcessWindowStyle.Hidden;
            pInfo.FileName = fileName;
            Process.Start(pInfo);
        }


        /// <summary>
        /// Prompts for a new group name, suggesting the current name with "-1" appended, and
        /// repeats the prompt until the name is unused or the dialog returns anything but OK. The
        /// group is created by inserting one placeholder rule, RuleNo 1 with empty texts and an
        /// empty subgroup list, because groups are read only from rule rows.
        /// </summary>
        private void cmdAdd_Click(object sender, RoutedEventArgs e)
        {
            DialogOutcome groupName;

            groupName = InputDialog.Prompt("Enter the name of the new Group that you want to create." +
                                             "\r\nPressing 'OK' will automatically create your new Group",
                                             "New Group", g_GroupName + "-1" );
            while (groupName.Result == System.Windows.MessageBoxResult.OK)
            {
                DtType dtNow = default(DtType);
                TmType tmNow = default(TmType);

                dtNow.Day = (Byte)(System.DateTime.Now.Day);
                dtNow.Month = (Byte)(System.DateTime.Now.Month);
                dtNow.Year = System.DateTime.Now.Year;

                tmNow.Hour = System.DateTime.Now.Hour;
                tmNow.Minute = System.DateTime.Now.Minute;
                tmNow.Second = System.DateTime.Now.Second;

                string sDate = dtNow.Year + "/" + dtNow.Month + "/" + dtNow.Day + " " + tmNow.TimeToStrFull();
                string newGroup = groupName.Message;
                string mainGroup = "";
                // count(*) with LIKE; zero means no rule row carries the name.
                string sqlCmd = "Select count(*) from StatisticsRulesMaster where GroupName like '" + SqlText(newGroup) + "'";
                int iResult = Convert.ToInt32(DBModule.GetExecuteScalar(sqlCmd, "LeoStatistics", false));

                if (iResult == 0)
                {
                    // Assigned directly rather than through setGroupName, so the grids are not
                    // reloaded here; the ancestor's LoadGroupNames2 receives the new name.
                    g_GroupName = newGroup;
                    sqlCmd = "insert into StatisticsRulesMaster(RuleNo,RuleText,Remarks,Refs,GroupName,SubGroupName,Shloka,RuleLanguage,EffectOfYoga,ModifyDate)" +
                                                      " values(1" + ", '', '','','" + SqlText(g_GroupName) + "','" + mainGroup + "','','','','" + sDate + "')";
                    DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);

                    var root = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                    if (root == null)
                    {
                        // break ends the prompt loop whether or not an ancestor was found.
                        break;
                    }
                    root.LoadGroupNames2(g_GroupName);
                    break;
                }
                else
                {
                    System.Windows.MessageBox.Show("Name already exists. Give new name.");
                    groupName = InputDialog.Prompt("Enter the name of the new Group that you want to create." +
                                                       "\r\nPressing 'OK' will automatically create your new Group",
                                                       "New Group", g_GroupName + "-1");
                }
            }
        }
        /// <summary>
        /// Moves the rules in dtRules, not necessarily the whole group, to a new group name after
        /// checking that the name is unused. The update is parameterised, and each row is matched
        /// by the old group name with = and by its RuleNo. g_GroupName is left at the old name.
        /// </summary>
        private void cmdGroupRename_Click(object sender, RoutedEventArgs e)
        {

            DialogOutcome groupName;
            DtType dtNow;
            TmType tmNow;
            string sDate;
            string newGroup;
            string sqlCmd;
            int iResult;

            object[] param;
            string[] parPos = { "@p2", "@p3", "@p4" };

            groupName = InputDialog.Prompt("Enter the name of your Group with SubGroup Selection that you want to Rename." +
                                             "\r\nPressing 'OK' will automatically Renamed your Old Group" +
                                             "\r\nwith same SubGroup",
                                             "Rename Group", g_GroupName + "-1");
            while (groupName.Result == System.Windows.MessageBoxResult.OK)
            {
                dtNow = default(DtType);
                tmNow = default(TmType);

                dtNow.Day = (Byte)(System.DateTime.Now.Day);
                dtNow.Month = (Byte)(System.DateTime.Now.Month);
                dtNow.Year = System.DateTime.Now.Year;

                tmNow.Hour = (Byte)(System.DateTime.Now.Hour);
                tmNow.Minute = (Byte)(System.DateTime.Now.Minute);
                tmNow.Second = (Byte)(System.DateTime.Now.Second);

                sDate = dtNow.Year + "/" + dtNow.Month + "/" + dtNow.Day + " " + tmNow.TimeToStrFull();
                newGroup = groupName.Message;

                param = new object[parPos.Length];
                // Rewrites the initial @p2..@p4 to @p1, @p2, @p3 before use, matching the
                // placeholders in the UPDATE and the order of param[0..2]: new name, date, old
                // name.
                for (int x = 0; x < parPos.Length; x++)
                {
                    parPos[x] = "@p" + (x + 1);
                }

                sqlCmd = "Select count(*) from StatisticsRulesMaster where GroupName like '" + SqlText(newGroup) + "'";
                iResult = Convert.ToInt32(DBModule.GetExecuteScalar(sqlCmd, "LeoStatistics", false));

                if (iResult == 0)
                {
                    for (int j = 0; j < dtRules.Rows.Count; j++)
                    {
                        sqlCmd = "Update [StatisticsRulesMaster] Set [GroupName]=@p1,[ModifyDate]=@p2" +
                                  " where [GroupName]=@p3 " +
                                  "and RuleNo=" + Convert.ToInt32(dtRules.Rows[j]["RuleNo"]);

                        param[0] = newGroup;
                        param[1] = sDate;
                        param[2] = g_GroupName;

                        DBModule.GetExecuteNonQuery(sqlCmd, parPos, param, "LeoStatistics", false);
                        // The ancestor reload runs once per moved row. With an empty dtRules
                        // nothing is updated and no reload happens, but the loop still ends.
                        var root = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                        if (root != null)
                        {
                            root.LoadGroupNames2(newGroup);
                        }
                    }
                    break;
                }
                else
                {
                    System.Windows.MessageBox.Show("Name already exists. Give new name.");
                    groupName = InputDialog.Prompt("Enter the name of your Group with SubGroup Selection that you want to Rename." +
                                             "\r\nPressing 'OK' will automatically Renamed your Old Group" +
                                             "\r\nwith same SubGroup",
                                             "Rename Group", g_GroupName + "-1");
                }
            }
        }
        /// <summary>
        /// After two confirmations, deletes from the database only the rules held in dtRules,
        /// matched by exact group name and RuleNo; rules of the group outside the working set stay.
        /// The ancestor is then told to reload with an empty group name.
        /// </summary>
        private void cmdGroupDel_Click(object sender, RoutedEventArgs e)
        {
            int i;
            string sqlCmd;
            Fixedpagelayout root;

            // The first dialog returns only on No; the second proceeds only on Yes.
            if (System.Windows.MessageBox.Show("Do you want to delete this Group '" + g_GroupName + "' with SubGroup '" + g_SubGroup + "'?",
                                       "Confirm",
                                       MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            if (System.Windows.MessageBox.Show("Deleting this group may delete your rules also.\r\n" +
                                       "Still you want to continue?", "Confirm",
                                       MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                for (i = 0; i < dtRules.Rows.Count; i++)
                {
                    sqlCmd = "Delete from StatisticsRulesMaster where GroupName='" + SqlText(g_GroupName) + "' and RuleNo=" + Convert.ToInt32(dtRules.Rows[i]["RuleNo"]);
                    DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                }
                root = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                if (root == null)
                {
                    return;
                }
                root.LoadGroupNames2("");
            }
        }

        /// <summary>
        /// Swaps the selected rule's RuleNo with that of the rule after it in the view's sort
        /// order, reloads with that sort kept and selects index + 1. The grid's SelectedIndex
        /// indexes rows from dtView.Table.Select, so this holds while the grid shows the table in
        /// that same order and every RuleNo is positive.
        /// </summary>
        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            DataView dtView;
            DataRowView selectedItem;
            int index;
            string sqlCmd;
            DataRow[] filteredRows;
            int r1, r2;

            selectedItem = (DataRowView)(RulesGrid.SelectedItem);
            dtView = (DataView)(RulesGrid.ItemsSource);
            index = RulesGrid.SelectedIndex;

            if (selectedItem != null)
            {
                filteredRows = dtView.Table.Select("RuleNo>0", dtView.Sort);
                // There must be a following row: with 5 rows, index 4 is the last and nothing is
                // swapped.
                if (index >= 0 && index + 1 < filteredRows.Length)
                {
                    r1 = Convert.ToInt32(filteredRows[index]["RuleNo"]);
                    r2 = Convert.ToInt32(filteredRows[index+1]["RuleNo"]);
                    // Parks r1 at -1 so the second update can hand r1 to the r2 rule without two
                    // rows briefly sharing a number; the third update then moves the parked row to
                    // r2. Example: r1=3, r2=4 gives 3→-1, 4→3, -1→4. The updates are limited
                    // to this group by GroupName.
                    sqlCmd = "Update StatisticsRulesMaster set RuleNo=-1 where RuleNo=" + r1 + " and GroupName='" + SqlText(g_GroupName) + "'";
                    DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                    sqlCmd = "Update StatisticsRulesMaster set RuleNo=" + r1 + " where RuleNo=" + r2 + " and GroupName='" + SqlText(g_GroupName) + "'";
                    DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                    sqlCmd = "Update StatisticsRulesMaster set RuleNo=" + r2 + " where RuleNo=-1 and GroupName='" + SqlText(g_GroupName) + "'";
                    DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                }
            }
            // Runs even when nothing was selected or swapped, so the grid is reloaded in every
            // case.
            sorted = dtView.Sort;
            FillEnglishSorted();
            RulesGrid.SelectedIndex = index + 1;

        }
        /// <summary>
        /// After confirmation, deletes the selected rule by RuleNo and exact group name, leaving a
        /// gap in the numbering (deleting 3 of 1..5 leaves 1, 2, 4, 5). RulesGrid reloads with its
        /// sort kept, and FilterIndYogas rebuilds dtFilter and dtRules, discarding unsaved changes
        /// to the working set.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            DataRowView selectedItem;
            string sqlCmd;

            if (RulesGrid.SelectedItem == null)
            {
                return;
            }

            if (System.Windows.MessageBox.Show("Are you sure to delete this Rule?", "Confirm", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) ==
                                System.Windows.MessageBoxResult.Yes)
            {
                selectedItem = (DataRowView)(RulesGrid.SelectedItem);

                sqlCmd = "Delete from StatisticsRulesMaster where RuleNo=" + Convert.ToInt32(selectedItem.Row["RuleNo"]) + " and GroupName='" + SqlText(g_GroupName) + "'";
                DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);

                FillEnglishSorted();
                FilterIndYogas();
            }
        }
        /// <summary>
        /// Mirror of btnUp_Click: swaps the selected rule's RuleNo with the rule before it in the
        /// view's order and selects index - 1; index 0 has no predecessor and swaps nothing. With
        /// r1 = 5 at the selection and r2 = 4 before it, the same parking through -1 gives 5→-1,
        /// 4→5, -1→4.
        /// </summary>
        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            DataView dtView;
            DataRowView selectedItem;
            int index;
            string sqlCmd;
            DataRow[] filteredRows;
            int r1, r2;

            selectedItem = (DataRowView)(RulesGrid.SelectedItem);
            dtView = (DataView)(RulesGrid.ItemsSource);
            index = RulesGrid.SelectedIndex;

            if (selectedItem != null)
            {
                filteredRows = dtView.Table.Select("RuleNo>0", dtView.Sort);
                if (index > 0 && index < filteredRows.Length)
                {
                    r1 = Convert.ToInt32(filteredRows[index]["RuleNo"]);
                    r2 = Convert.ToInt32(filteredRows[index-1]["RuleNo"]);
                    sqlCmd = "Update StatisticsRulesMaster set RuleNo=-1 where RuleNo=" + r1 + " and GroupName='" + SqlText(g_GroupName) + "'";
                    DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                    sqlCmd = "Update StatisticsRulesMaster set RuleNo=" + r1 + " where RuleNo=" + r2 + " and GroupName='" + SqlText(g_GroupName) + "'";
                    DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                    sqlCmd = "Update StatisticsRulesMaster set RuleNo=" + r2 + " where RuleNo=-1 and GroupName='" + SqlText(g_GroupName) + "'";
                    DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                }
            }
            sorted = dtView.Sort;
            FillEnglishSorted();
            RulesGrid.SelectedIndex = index - 1;
        }

        /// <summary>
        /// Inserts a copy of each dtRules row under a new, unused group name, keeping its RuleNo,
        /// texts and subgroup list but stamping the current date. Only the working set is copied,
        /// not every rule of the source group. Afterwards g_GroupName points at the copy, assigned
        /// directly without reloading the grids.
        /// </summary>
        private void cmdGroupCopy_Click(object sender, RoutedEventArgs e)
        {
            DialogOutcome groupName;
            DtType dtNow;
            TmType tmNow;
            string sDate;
            string newGroup;
            string sqlCmd;
            int iResult;

            groupName = InputDialog.Prompt("Enter the name of your New Group." +
                                             "\r\nPressing 'OK' will automatically create a copy of your '" + g_GroupName + "' Group" +
                                             "\r\n with SubGroup '" + g_SubGroup + "'",
                                             "Copy Group", g_GroupName + "-1");
            while (groupName.Result == System.Windows.MessageBoxResult.OK)
            {
                dtNow = default(DtType);
                tmNow = default(TmType);

                dtNow.Day = (Byte)(System.DateTime.Now.Day);
                dtNow.Month = (Byte)(System.DateTime.Now.Month);
                dtNow.Year = System.DateTime.Now.Year;

                tmNow.Hour = (Byte)(System.DateTime.Now.Hour);
                tmNow.Minute = (Byte)(System.DateTime.Now.Minute);
                tmNow.Second = (Byte)(System.DateTime.Now.Second);

                sDate = dtNow.Year + "/" + dtNow.Month + "/" + dtNow.Day + " " + tmNow.TimeToStrFull();
                newGroup = groupName.Message;

                sqlCmd = "Select count(*) from StatisticsRulesMaster where GroupName like '" + SqlText(newGroup) + "'";
                iResult = Convert.ToInt32(DBModule.GetExecuteScalar(sqlCmd, "LeoStatistics", false));

                if (iResult == 0)
                {
                    for (int i = 0; i < dtRules.Rows.Count; i++)
                    {
                        // Text values go through SqlText, while RuleNo is inserted as an integer
                        // from Convert.ToInt32.
                        sqlCmd = "insert into StatisticsRulesMaster(RuleNo,RuleText,Remarks,Refs,GroupName,SubGroupName,Shloka,RuleLanguage,EffectOfYoga,ModifyDate)" +
                                                          " values(" + Convert.ToInt32(dtRules.Rows[i]["RuleNo"]) + ", '" + SqlText(dtRules.Rows[i]["RuleText"].ToString()) +
                                                          "', '" + SqlText(dtRules.Rows[i]["Remarks"].ToString()) + "','" + SqlText(dtRules.Rows[i]["Refs"].ToString()) +
                                                          "','" + SqlText(newGroup) + "','" + SqlText(dtRules.Rows[i]["SubGroupName"].ToString()) + "','" + SqlText(dtRules.Rows[i]["Shloka"].ToString()) + "','" +
                                                          SqlText(dtRules.Rows[i]["RuleLanguage"].ToString()) + "','" + SqlText(dtRules.Rows[i]["EffectOfYoga"].ToString()) + "','" + sDate + "')";
                        DBModule.GetExecuteNonQuery(sqlCmd, "LeoStatistics", false);
                    }
                    g_GroupName = newGroup;
                    var root = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                    if (root != null)
                    {
                        root.LoadGroupNames2(newGroup);
                    }
                    break;
                }
                else
                {
                    System.Windows.MessageBox.Show("Name already exists. Give new name.");
                    groupName = InputDialog.Prompt("Enter the name of your New Group." +
                             "\r\nPressing 'OK' will automatically create a copy of your '" + g_GroupName + "' Group" +
                             "\r\n with SubGroup '" + g_SubGroup + "'",
                             "Copy Group", g_GroupName + "-1");
                }
            }
        }

        /// <summary>
        /// Shows dtFilter again, the subgroup as loaded. dtRules keeps any added or removed rows,
        /// and the save, copy, rename and delete handlers still act on it.
        /// </summary>
        private void cmdRefresh_Click(object sender, RoutedEventArgs e)
        {
            SubGroupRulesGrid.ItemsSource = null;
            SubGroupRulesGrid.ItemsSource = dtFilter.DefaultView;
        }

        /// <summary>
        /// Asks the Fixedpagelayout ancestor to show its chart view. Without such an ancestor, root
        /// is null, the call throws and the catch reports it.
        /// </summary>
        private void cmdReload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Fixedpagelayout root = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                root.ShowChartView();
            }
            catch (Exception ecReport)
            {
                System.Windows.MessageBox.Show(ecReport.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
    }
}
