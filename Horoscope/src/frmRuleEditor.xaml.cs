/*
 * Edits the rows of the StatisticsRulesMaster table in the LeoStatistics database through a WPF
 * window, and runs a rule's text through a YogaOnParticulars parser to show its tokens, parse
 * output and resolved result. LoadRules copies the table into rulesTable. FillComboBoxes and the
 * selection handlers filter that copy to build the group, sub-group and rule-number lists, and
 * picking a rule number loads that rule's fields into the text boxes. Save and delete write to the
 * database, then reload rulesTable and rebuild the lists from the Selected* fields. The isUpdating
 * flag is set around list rebuilds so the SelectionChanged handlers ignore them. RuleTextDraft
 * tracks the rule text box and is the input for all four parser entry points.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class FrmRuleEditor : Window 
    {
        public FrmRuleEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// In-memory copy of StatisticsRulesMaster, filled by LoadRules. Every list filter and
        /// field lookup uses DataTable.Select on this copy rather than querying the database again,
        /// so it must be reloaded after any write.
        /// </summary>
        private DataTable rulesTable;
        /// <summary>
        /// Chooses how FillComboBoxes builds the sub-group list; only 1 and 2 are handled, and any
        /// other value leaves that list untouched.
        /// </summary>
        public int ResolveMode = 1;
        /// <summary>
        /// SelectedGroup, SelectedSubGroup and SelectedRuleNo are the selections FillComboBoxes
        /// restores, and the save and delete paths write them before each rebuild. SelectedSubGroup
        /// "All" matches every rule in the group.
        /// </summary>
        public string SelectedGroup;
        public string SelectedSubGroup;
        public string SelectedRuleNo;
        /// <summary>
        /// Mirrors RuleTextBox through RuleText_TextChanged, including text set by code when a rule
        /// is loaded, and is the rule text handed to the parser.
        /// </summary>
        public string RuleTextDraft;
        public int StartRuleIndex;
        /// <summary>
        /// Row count of the service client's ResultTable, used as the bound for the index buttons;
        /// currentIndex is the index they move.
        /// </summary>
        private int ruleCount;
        private int currentIndex;
        /// <summary>
        /// Set to true while code clears or refills a list or sets its selection, so the
        /// SelectionChanged handlers return at once instead of reacting to those changes and
        /// overwriting selections or fields.
        /// </summary>
        private bool isUpdating;
        /// <summary>
        /// Created on first use and then kept, so parser state carries over between calls; each
        /// entry point resets only the members it clears itself.
        /// </summary>
        private YogaOnParticulars yogaParser;
        
        /// <summary>
        /// Startup order matters: LoadRules fills rulesTable before FillComboBoxes filters it.
        /// ruleCount is read from ResultTable first so the index buttons have an upper bound. currentIndex
        /// starts at StartRuleIndex, so a caller sets StartRuleIndex before the window loads.
        /// </summary>
        private void Window_Loaded(object b, RoutedEventArgs e)
        {
            ApplyColorScheme();
            ruleCount = GlobalState.ServiceClient.ResultTable.Rows.Count;
            LoadRules();
            FillComboBoxes();
            // ResolveButton_Click reads its index from this label, not from currentIndex, so the
            // label has to hold the start index before the first resolve.
            RuleIndexLabel.Content = StartRuleIndex.ToString();
            currentIndex = StartRuleIndex;
            // The help manual is opened read-only from InstallFolder\Help\Manuals\YogaRules.xps;
            // if the file cannot be opened, the exception is raised inside this Loaded handler.
            string path1 = Path.Combine(GlobalState.InstallFolder, "Help", "Manuals");
            HelpViewer.Document = new System.Windows.Xps.Packaging.XpsDocument(Path.Combine(path1, "YogaRules.xps"),
                System.IO.FileAccess.Read).GetFixedDocumentSequence();
        }

        /// <summary>
        /// Makes a new SolidColorBrush from GlobalState.ThemeColors for each control, in three
        /// groups: command buttons, caption and field labels, and the input boxes and lists. It is
        /// public, so it can be called again to repaint the window.
        /// </summary>
        public void ApplyColorScheme()
        {
            Background = new SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
            PrevRuleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            NextRuleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            SaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            DeleteButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            NewRuleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            ResolveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            FirstRuleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            PreviousIndexButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            NextIndexButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            LastRuleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            CloseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);

            PrevRuleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            NextRuleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            SaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            DeleteButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            NewRuleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            ResolveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            FirstRuleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            PreviousIndexButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            NextIndexButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            LastRuleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            CloseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            // The caption takes CaptionForeground, and each field label takes TextLabelForeground.
            TitleText.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
            GroupLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            SubGroupLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            RuleNoLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            RuleTextLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            LogLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            ResultLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            RuleLanguageLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            RemarksLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            RefsLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            ShlokaLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            EffectLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            ModifyDateLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);

            // Combo boxes, text boxes, the debug log, the result box and the index label all share
            // the drop-down colours.
            GroupComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            SubGroupComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            RuleNoComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            RuleTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            DebugLog.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            ResultText.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            RuleLanguageBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            RemarksBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            RefsBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            ShlokaBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            EffectBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            ModifyDateText.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            RuleIndexLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

            GroupComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            SubGroupComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            RuleNoComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            RuleTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            DebugLog.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            ResultText.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            RuleLanguageBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            RemarksBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            RefsBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            ShlokaBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            EffectBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            ModifyDateText.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            RuleIndexLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted literal, in both SQL text
        /// and DataTable.Select filters; for example O'Neil becomes O''Neil. A null value becomes
        /// an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Rebuilds the three lists from the database group names and rulesTable, then restores the
        /// Selected* values. Setting SelectedItem while isUpdating is true keeps
        /// GroupComboBox_SelectionChanged from rebuilding sub-groups and
        /// RuleNoComboBox_SelectionChanged from reloading the text boxes. As a result, typed-in
        /// field text survives the rebuild after a save.
        /// </summary>
        private void FillComboBoxes()
        {
            const string cmdtxt = "select distinct GroupName from StatisticsRulesMaster order by GroupName";
            DataTable dt1 = DBModule.GetDataTable(cmdtxt, "LeoStatistics", false);
            isUpdating = true;
            GroupComboBox.Items.Clear();
            for (int q = 0; q < dt1.Rows.Count; q++)
            {
                GroupComboBox.Items.Add(dt1.Rows[q]["GroupName"].ToString());
            }

            GroupComboBox.SelectedItem = SelectedGroup;
            isUpdating = false;
            // Filters on GroupComboBox.Text, which takes the value set by SelectedItem above; if
            // SelectedGroup is not in the list, the text stays empty and no rules match.
            DataRow[] dr = rulesTable.Select("GroupName='" + SqlText(GroupComboBox.Text) + "'", "RuleNo ASC");
            isUpdating = true;
            RuleNoComboBox.Items.Clear();
            string[] mm = null;
            // Rule numbers are chosen by the stored SelectedSubGroup, not by the sub-group list,
            // because that list is only rebuilt further down. For example, a rule whose
            // SubGroupName is "A,B" is listed when SelectedSubGroup is "A" or "B". Contains stops
            // a rule that matches twice from being added twice.
            for (int k = 0; k < dr.Length; k++)
            {
                string aa = dr[k]["SubGroupName"].ToString();
                mm = aa.Split(',');
                // With "All", each rule's sub-group list is replaced by the single entry "All", so
                // every rule in the group matches.
                if (SelectedSubGroup == "All")
                {
                    string[] g = new string[] {"All"};
                    mm = g;
                }

                for (int h1 = 0; h1 < mm.Length; h1++)
                {
                    if (mm[h1] == SelectedSubGroup)
                    {
                        if (!RuleNoComboBox.Items.Contains(dr[k]["RuleNo"].ToString()))
                        {
                            RuleNoComboBox.Items.Add(dr[k]["RuleNo"].ToString());
                        }
                    }
                }
            }

            RuleNoComboBox.SelectedItem = SelectedRuleNo;
            isUpdating = false;
            // ResolveMode 1 fills sub-groups from the service client's SubGroupNames list. Mode 2 rebuilds
            // them from the rules of the current group. The save paths switch to mode 2 so a new
            // sub-group shows up after saving.
            if (ResolveMode == 1)
            {
                isUpdating = true;
                SubGroupComboBox.Items.Clear();
                for (int i = 0; i < GlobalState.ServiceClient.SubGroupNames.Count; i++)
                {
                    SubGroupComboBox.Items.Add(GlobalState.ServiceClient.SubGroupNames[i].ToString());
                }

                SubGroupComboBox.SelectedItem = SelectedSubGroup;
                isUpdating = false;
            }
            else if (ResolveMode == 2)
            {
                isUpdating = true;
                SubGroupComboBox.Items.Clear();
                // Rows with an empty SubGroupName are skipped, and each comma-separated name is
                // kept once. The sorted names follow a leading "All" entry, so "B,A" and "A" give
                // All, A, B.
                dr = rulesTable.Select("GroupName='" + SqlText(GroupComboBox.Text) + "'", "RuleNo ASC");
                var s = new ArrayList();
                for (int k = 0; k < dr.Length; k++)
                {
                    if (dr[k]["SubGroupName"].ToString().Length != 0)
                    {
                        string aa = dr[k]["SubGroupName"].ToString();
                        mm = aa.Split(',');
                        for (int h = 0; h < mm.Length; h++)
                        {
                            if (!s.Contains(mm[h]))
                            {
                                s.Add(mm[h]);
                            }
                        }
                    }
                }

                s.Sort();
                SubGroupComboBox.Items.Add("All");
                for (int i = 0; i < s.Count; i++)
                {
                    SubGroupComboBox.Items.Add(s[i].ToString());
                }

                SubGroupComboBox.SelectedItem = SelectedSubGroup;
                isUpdating = false;
            }
        }

        /// <summary>
        /// Clears rulesTable and copies ten named columns from every row, in group-then-rule-number
        /// order. rulesTable's schema must define each of these columns, because NewRow and the
        /// column indexers look them up by name.
        /// </summary>
        private void LoadRules()
        {
            const string cmdtxt = "Select * from StatisticsRulesMaster  order by GroupName,RuleNo";
            DataTable dt1 = DBModule.GetDataTable(cmdtxt, "LeoStatistics", false);
            rulesTable.Rows.Clear();
            for (int l = 0; l < dt1.Rows.Count; l++)
            {
                DataRow dr = rulesTable.NewRow();
                dr["GroupName"] = dt1.Rows[l]["GroupName"];
                dr["SubGroupName"] = dt1.Rows[l]["SubGroupName"];
                dr["RuleLanguage"] = dt1.Rows[l]["RuleLanguage"];
                dr["Shloka"] = dt1.Rows[l]["Shloka"];
                dr["EffectOfYoga"] = dt1.Rows[l]["EffectOfYoga"];
                dr["ModifyDate"] = dt1.Rows[l]["ModifyDate"];

                dr["RuleNo"] = dt1.Rows[l]["RuleNo"];
                dr["RuleText"] = dt1.Rows[l]["RuleText"];
                dr["Remarks"] = dt1.Rows[l]["Remarks"];
                dr["Refs"] = dt1.Rows[l]["Refs"];
                rulesTable.Rows.Add(dr);
            }
        }

        private void CloseButton_Click(object b, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saves the rule in the text boxes, keyed by group name and rule number. An existing pair
        /// is updated after confirmation, otherwise a new row is inserted after confirmation. Both
        /// paths then switch ResolveMode to 2, reload rulesTable and rebuild the lists. The
        /// rule-number text must parse as an integer, or Convert.ToInt32 throws before any query
        /// runs.
        /// </summary>
        private void SaveButton_Click(object b, RoutedEventArgs e)
        {
            DtType p = new DtType();
            TmType t = new TmType();
            p.Day = DateTime.Now.Day;
            p.Month = DateTime.Now.Month;
            p.Year = DateTime.Now.Year;
            t.Hour = DateTime.Now.Hour;
            t.Minute = DateTime.Now.Minute;
            t.Second = DateTime.Now.Second;
            // ModifyDate is built as year/month/day from plain integers, so there is no zero
            // padding, followed by the time string from TimeToStrFull.
            string strLmd = p.Year + "/" + p.Month + "/" + p.Day + " " + t.TimeToStrFull();
            // A count above zero for this rule number in this group chooses the update path; zero
            // chooses the insert path.
            if (Convert.ToInt32(DBModule.GetExecuteScalar(
                "Select Count(*) from StatisticsRulesMaster where RuleNo=" + Convert.ToInt32(RuleNoComboBox.Text) +
                " and GroupName='" + SqlText(GroupComboBox.Text) + "'", "LeoStatistics", false)) > 0)
            {
                if (MessageBox.Show("Rule No already exists in the same group. Do you want to update the rule?", "Question",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Update values go by name: ta[i] fills @p(i+1). @p1 (rule number) and @p5
                    // (group) form the WHERE key, and the other eight fill the SET list.
                    object[] ta = new object[10];
                    var tstr = new string[10];
                    for (int i = 0; i < 10; i++)
                    {
                        tstr[i] = "@p" + (i + 1);
                    }

                    string aa;
                    // This lookup uses GroupComboBox.SelectedItem, so a group must be selected
                    // from the list. A null result is treated as an empty sub-group list.
                    object b1 = DBModule.GetExecuteScalar(
                        "Select SubGroupName from [StatisticsRulesMaster] where Groupname='" +
                        SqlText(GroupComboBox.SelectedItem.ToString()) + "' and RuleNo=" + Convert.ToInt32(RuleNoComboBox.Text), "LeoStatistics",
                        false);
                    if (b1 == null)
                    {
                        aa = "";
                    }
                    else
                    {
                        aa = b1.ToString();
                    }

                    // Merges the selected sub-group into the stored list instead of replacing it.
                    // For example, stored "A" plus selected "B" gives "A,B". With "All" or no
                    // sub-group selected the list is left as it is.
                    var bb = aa.Split(',');
                    bool f = false;
                    string sel = Convert.ToString(SubGroupComboBox.SelectedItem);
                    if (sel == "All" || sel == "")
                    {
                        var c = new string[] {sel};
                        bb = c;
                    }

                    for (int i = 0; i < bb.Length; i++)
                    {
                        if (bb[i] == sel)
                        {
                            f = true;
                        }
                    }

                    if (f == false)
                    {
                        aa = aa + "," + sel;
                    }
                    
                    const string str04 =
                        "Update [StatisticsRulesMaster] Set [RuleText]=@p2,[Remarks]=@p3,[Refs]=@p4,[SubGroupName]=@p6,[Shloka]=@p7,[RuleLanguage]=@p8,[EffectOfYoga]=@p9,[ModifyDate]=@p10 where [RuleNo]=@p1 and [GroupName]=@p5";
                    ta[0] = Convert.ToInt32(RuleNoComboBox.Text);
                    ta[1] = RuleTextBox.Text;
                    ta[2] = RemarksBox.Text;
                    ta[3] = RefsBox.Text;
                    ta[4] = GroupComboBox.Text;
                    // aa carries the merged sub-group list from the step above, not just the
                    // current selection.
                    ta[5] = aa;
                    ta[6] = ShlokaBox.Text;
                    ta[7] = RuleLanguageBox.Text;
                    ta[8] = EffectBox.Text;
                    ta[9] = strLmd;
                    DBModule.GetExecuteNonQuery(str04, tstr, ta, "LeoStatistics", false);
                    SelectedGroup = GroupComboBox.Text;
                    // SelectedSubGroup becomes the sub-group chosen in the list. The stored row
                    // keeps the merged list, so the rule can still be found under its other
                    // sub-groups.
                    SelectedSubGroup = sel;
                    SelectedRuleNo = RuleNoComboBox.Text;
                    ResolveMode = 2;
                    LoadRules();
                    FillComboBoxes();
                }
            }
            else
            {
                if (MessageBox.Show("Do you want to save this rule?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                    MessageBoxResult.Yes)
                {
                    // On insert, "All" is stored as an empty SubGroupName. SelectedSubGroup below
                    // still takes "All", which makes the rebuilt rule list show every rule in the
                    // group.
                    string bb = Convert.ToString(SubGroupComboBox.SelectedItem);
                    if (bb == "All")
                    {
                        bb = "";
                    }

                    var names = new string[] {"@p1", "@p2", "@p3", "@p4", "@p5", "@p6", "@p7", "@p8", "@p9", "@p10"};
                    var values = new object[]
                    {
                        Convert.ToInt32(RuleNoComboBox.Text), RuleTextBox.Text, RemarksBox.Text, RefsBox.Text, GroupComboBox.Text, bb,
                        ShlokaBox.Text, RuleLanguageBox.Text, EffectBox.Text, strLmd
                    };
                    DBModule.GetExecuteNonQuery(
                        "insert into StatisticsRulesMaster(RuleNo,RuleText,Remarks,Refs,GroupName,SubGroupName,Shloka,RuleLanguage,EffectOfYoga,ModifyDate) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)",
                        names, values, "LeoStatistics", false);
                    SelectedGroup = GroupComboBox.Text;
                    SelectedSubGroup = Convert.ToString(SubGroupComboBox.SelectedItem);
                    SelectedRuleNo = RuleNoComboBox.Text;
                    ResolveMode = 2;
                    LoadRules();
                    FillComboBoxes();
                }
            }
        }

        /// <summary>
        /// Deletes the row matching the selected rule number and group text after confirmation,
        /// then reloads and rebuilds the lists. The rule number must come from the list, since
        /// SelectedItem is read and converted.
        /// </summary>
        private void DeleteButton_Click(object b, RoutedEventArgs e)
        {
            if (MessageBox.Show("Are you sure to delete this Rule?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                MessageBoxResult.Yes)
            {
                DBModule.GetExecuteNonQuery("Delete from StatisticsRulesMaster where RuleNo=@p1 and GroupName=@p2",
                    new string[] {"@p1", "@p2"},
                    new object[] {Convert.ToInt32(RuleNoComboBox.SelectedItem.ToString()), GroupComboBox.Text},
                    "LeoStatistics", false);
                // SelectedRuleNo is left at the deleted number, which is no longer in rulesTable,
                // so the rule fields are filled by the lookup below instead.
                SelectedGroup = GroupComboBox.SelectedItem.ToString();
                SelectedSubGroup = SubGroupComboBox.SelectedItem.ToString();
                LoadRules();
                FillComboBoxes();
                // LIKE with '%' on both sides matches anywhere in the comma-separated text, so
                // sub-group "A" also matches a row listing "AB". The first matching row fills rule
                // number, text, remarks and refs; with no match those four boxes are cleared.
                var str3 = new string[] {"GroupName like '", SqlText(SelectedGroup), "' and SubGroupName like '%", SelectedSubGroup, "%'"};
                DataRow[] dr = rulesTable.Select(string.Concat(str3));
                // isUpdating stops the RuleNoComboBox handler from reacting to the text set here.
                isUpdating = true;
                if (dr.Length > 0)
                {
                    RuleNoComboBox.Text = dr[0]["RuleNo"].ToString();
                    RuleTextBox.Text = dr[0]["RuleText"].ToString();
                    RemarksBox.Text = dr[0]["Remarks"].ToString();
                    RefsBox.Text = dr[0]["Refs"].ToString();
                }
                else
                {
                    RuleNoComboBox.Text = "";
                    RuleTextBox.Text = "";
                    RemarksBox.Text = "";
                    RefsBox.Text = "";
                }

                isUpdating = false;
            }
        }

        /// <summary>
        /// Suggests the next free number as the group's largest rule number plus one; for example,
        /// rules 1, 2 and 5 give 6. It also clears rule text, remarks and refs. Nothing is written
        /// until Save.
        /// </summary>
        private void NewRuleButton_Click(object b, RoutedEventArgs e)
        {
            int n = Convert.ToInt32(DBModule.GetExecuteScalar(
                "Select Max(RuleNo) + 1 from StatisticsRulesMaster where GroupName='" + SqlText(GroupComboBox.Text) + "'", "LeoStatistics",
                false));
            // A result that converts to 0, as a null scalar does, is treated as a group with no
            // rules: numbering starts at 1, and the sub-group list moves to its first entry, which
            // is "All" after a group change.
            if (n == 0)
            {
                n++;
                isUpdating = true;
                SubGroupComboBox.SelectedIndex = 0;
                isUpdating = false;
            }

            isUpdating = true;
            RuleNoComboBox.Text = n.ToString();
            RuleTextBox.Text = "";
            RemarksBox.Text = "";
            RefsBox.Text = "";
            isUpdating = false;
        }

        /// <summary>
        /// Runs the whole parser sequence on RuleTextDraft and writes each stage to DebugLog. It
        /// also runs with null arguments from the index buttons, since neither argument is read.
        /// </summary>
        private void ResolveButton_Click(object b, RoutedEventArgs e)
        {
            if (yogaParser == null)
            {
                yogaParser = new YogaOnParticulars();
            }

            yogaParser.axyq = RuleTextDraft;
            // axys is cleared before ayby, and a non-empty axys after ayby or aybb stops the run
            // with that text as the last log line.
            yogaParser.axys = "";
            yogaParser.ayby();
            DebugLog.Text = "";
            DebugLog.Text += "Token String : ";
            // Each of the axyp token entries is logged as three values joined by '-' and ended by
            // '#'.
            for (int n = 0; n < yogaParser.axyp; n++)
            {
                DebugLog.Text += yogaParser.axym[n].ToString() + "-" + yogaParser.axyn[n].ToString() + "-" + yogaParser.axyo[n].ToString() + "#";
            }

            if (yogaParser.axys != "")
            {
                DebugLog.Text += "\r\n" + yogaParser.axys;
                return;
            }

            DebugLog.Text += "\r\nParse String : ";
            // The axyw parse entries are logged the same way; the same three arrays and count then
            // go to aybb.
            for (int n = 0; n < yogaParser.axyw; n++)
            {
                DebugLog.Text += yogaParser.axyt[n].ToString() + "-" + yogaParser.axyu[n].ToString() + "-" + yogaParser.axyv[n].ToString() + "#";
            }

            yogaParser.axyk = "";
            // The index comes from RuleIndexLabel, which the index buttons update before calling
            // here. Content must convert to an integer.
            yogaParser.ayau(Convert.ToInt32(RuleIndexLabel.Content));
            DebugLog.Text += "\r\nResolve String : ";
            string[] astr, bstr, Cstr, Dstr;
            int[] Aint, Bint;
            yogaParser.aybb(yogaParser.axyt, yogaParser.axyu, yogaParser.axyv, yogaParser.axyw, out astr, out bstr, out Cstr, out Dstr, out Aint, out Bint);
            if (yogaParser.axys != "")
            {
                DebugLog.Text += "\r\n" + yogaParser.axys;
                return;
            }

            // Each astr value is logged with the bstr value at the same position, and each Cstr
            // value with its Dstr value, so each pair of arrays must have matching lengths.
            for (int n = 0; n < astr.Length; n++)
            {
                DebugLog.Text += astr[n] + "-" + bstr[n] + "#";
            }

            for (int n = 0; n < Cstr.Length; n++)
            {
                DebugLog.Text += Cstr[n] + "-" + Dstr[n] + "#";
            }

            // Aint[0] picks the final step: 22 runs aybd and 23 runs ayba, and each writes its
            // return value to ResultText. Any other value leaves ResultText unchanged. Note that
            // aybd takes Bint before Aint, while ayba takes them the other way round.
            if (Aint[0] == 22)
            {
                ResultText.Text = yogaParser.aybd(astr, bstr, Cstr, Dstr, Bint, Aint);
            }
            else if (Aint[0] == 23)
            {
                // ayba's extra output array is logged after the result, with each entry ended by
                // '#'.
                string[] strA = null;
                ResultText.Text = yogaParser.ayba(astr, bstr, Cstr, Dstr, Aint, Bint, out strA);
                DebugLog.Text += "\r\nFinal String : ";
                for (int n = 0; n < strA.Length; n++)
                {
                    DebugLog.Text += strA[n] + "#";
                }
            }
        }

        /// <summary>
        /// Public entry point that resolves RuleTextDraft for index c without the window. Unlike
        /// the button, it calls ayau before tokenizing. It returns axyj, read straight after ayau,
        /// through s. It does not check axys, so the caller gets ayaz's output whatever the parser
        /// reports.
        /// </summary>
        public string ResolveRuleText(int c, out string s)
        {
            if (yogaParser == null)
            {
                yogaParser = new YogaOnParticulars();
            }

            yogaParser.axys = "";
            yogaParser.axyk = "";
            yogaParser.ayau(c);
            s = yogaParser.axyj;
            yogaParser.axyq = RuleTextDraft;
            yogaParser.ayby();
            string g = yogaParser.ayaz(yogaParser.axyt, yogaParser.axyu, yogaParser.axyv, yogaParser.axyw);
            return g;
        }

        /// <summary>
        /// Same sequence as ResolveRuleText, except axyk is set to the caller's s instead of being
        /// cleared, and ayaw(c) runs in place of ayau(c).
        /// </summary>
        public string ResolveRuleWithText(int c, string s)
        {
            if (yogaParser == null)
            {
                yogaParser = new YogaOnParticulars();
            }

            yogaParser.axys = "";
            yogaParser.axyk = s;
            yogaParser.ayaw(c);
            yogaParser.axyq = RuleTextDraft;
            yogaParser.ayby();
            string g = yogaParser.ayaz(yogaParser.axyt, yogaParser.axyu, yogaParser.axyv, yogaParser.axyw);
            return g;
        }

        /// <summary>
        /// The index buttons set currentIndex, show it in RuleIndexLabel and resolve again with
        /// that index.
        /// </summary>
        private void FirstRuleButton_Click(object b, RoutedEventArgs e)
        {
            currentIndex = 1;
            RuleIndexLabel.Content = currentIndex.ToString();
            ResolveButton_Click(null, null);
        }

        private void PreviousIndexButton_Click(object b, RoutedEventArgs e)
        {
            // Stops at 1, which is the value FirstRuleButton sets.
            if (currentIndex > 1)
            {
                currentIndex--;
            }

            RuleIndexLabel.Content = currentIndex.ToString();
            ResolveButton_Click(null, null);
        }

        private void NextIndexButton_Click(object b, RoutedEventArgs e)
        {
            // The upper stop is ruleCount - 1; for example, with 10 rows in ResultTable, repeated
            // presses stop at 9.
            if (currentIndex < ruleCount - 1)
            {
                currentIndex++;
            }

            RuleIndexLabel.Content = currentIndex.ToString();
            ResolveButton_Click(null, null);
        }

        private void LastRuleButton_Click(object b, RoutedEventArgs e)
        {
            // Jumps to ruleCount itself, so 10 with the example above.
            currentIndex = ruleCount;
            RuleIndexLabel.Content = currentIndex.ToString();
            ResolveButton_Click(null, null);
        }

        /// <summary>
        /// Tokenizes and parses RuleTextDraft and lists only the parse entries, one per line. It
        /// does not clear axys or show it.
        /// </summary>
        private void ParseButton_Click(object b, RoutedEventArgs e)
        {
            if (yogaParser == null)
            {
                yogaParser = new YogaOnParticulars();
            }

            yogaParser.axyq = RuleTextDraft;
            yogaParser.ayby();
            DebugLog.Text = "";
            for (int n = 0; n < yogaParser.axyw; n++)
            {
                DebugLog.Text += yogaParser.axyt[n].ToString() + "-" + yogaParser.axyu[n].ToString() + "-" + yogaParser.axyv[n].ToString() + "\r\n";
            }
        }

        private void RuleText_TextChanged(object b, TextChangedEventArgs e)
        {
            RuleTextDraft = RuleTextBox.Text;
        }

        /// <summary>
        /// Rebuilds the sub-group list for the chosen group from a fresh query, not from
        /// rulesTable. "All" comes first, then the sorted distinct names, with no selection. The
        /// rule-number list is left as it was until a sub-group is picked.
        /// </summary>
        private void GroupComboBox_SelectionChanged(object b, SelectionChangedEventArgs e)
        {
            if (isUpdating)
            {
                return;
            }

            isUpdating = true;
            SubGroupComboBox.Items.Clear();
            // LIKE without wildcards acts as an equality match here, except that a % or _ in the
            // group name is taken as a pattern character.
            string cmdText = "Select [SubGroupName] From StatisticsRulesMaster where GroupName like '" + SqlText(GroupComboBox.SelectedItem.ToString()) +
                             "'";
            DataTable dtT = new DataTable();
            dtT = DBModule.GetDataTable(cmdText, "LeoStatistics", false);
            var g = new ArrayList();
            for (int m = 0; m < dtT.Rows.Count; m++)
            {
                if (dtT.Rows[m]["SubGroupName"].ToString().Length != 0)
                {
                    string ss = dtT.Rows[m]["SubGroupName"].ToString();
                    var tt = ss.Split(',');
                    for (int h = 0; h < tt.Length; h++)
                    {
                        if (!g.Contains(tt[h]))
                        {
                            g.Add(tt[h]);
                        }
                    }
                }
            }

            g.Sort();
            SubGroupComboBox.Items.Add("All");
            for (int i = 0; i < g.Count; i++)
            {
                SubGroupComboBox.Items.Add(g[i].ToString());
            }

            // This clears the selection while isUpdating is true. The sub-group handler depends on
            // that guard, because it calls SelectedItem.ToString(), which would fail on the null
            // this produces.
            SubGroupComboBox.SelectedIndex = -1;
            isUpdating = false;
        }

        /// <summary>
        /// Rebuilds the rule-number list for the chosen sub-group using the same split-and-match
        /// rule as FillComboBoxes, but without removing duplicates. It then selects the first entry
        /// outside isUpdating, so RuleNoComboBox_SelectionChanged loads that rule's fields.
        /// </summary>
        private void SubGroupComboBox_SelectionChanged(object b, SelectionChangedEventArgs e)
        {
            if (isUpdating)
            {
                return;
            }

            DataRow[] dr = rulesTable.Select("GroupName='" + SqlText(GroupComboBox.Text) + "'", "RuleNo ASC");
            isUpdating = true;
            RuleNoComboBox.Items.Clear();
            string[] mm = null;
            for (int k = 0; k < dr.Length; k++)
            {
                string aa = dr[k]["SubGroupName"].ToString();
                mm = aa.Split(',');
                if (SubGroupComboBox.SelectedItem.ToString() == "All")
                {
                    mm = new string[] {"All"};
                }

                for (int h = 0; h < mm.Length; h++)
                {
                    if (mm[h] == SubGroupComboBox.SelectedItem.ToString())
                    {
                        RuleNoComboBox.Items.Add(dr[k]["RuleNo"].ToString());
                    }
                }
            }

            isUpdating = false;
            RuleNoComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Steps to the closest lower rule number in the group that exists in rulesTable, skipping
        /// gaps. For example, with rules 1, 2 and 5 and 5 selected, it tries 4, then 3, then 2 and
        /// selects 2. The search covers the whole group, not just the current sub-group list.
        /// </summary>
        private void PrevRuleButton_Click(object b, RoutedEventArgs e)
        {
            if (RuleNoComboBox.SelectedItem == null)
            {
                return;
            }

            int ruleNo = Convert.ToInt32(RuleNoComboBox.SelectedItem.ToString()) - 1;
            int minRuleNo = Convert.ToInt32(DBModule.GetExecuteScalar(
                "Select Min(RuleNo) from StatisticsRulesMaster where GroupName='" + SqlText(GroupComboBox.SelectedItem.ToString()) + "'",
                "LeoStatistics", false));
            // A minimum that converts to 0, such as a null scalar for an empty result, is raised
            // to 1 so the loop has a floor.
            if (minRuleNo == 0)
            {
                minRuleNo++;
            }

            DataRow[] dr = rulesTable.Select("GroupName like '" + SqlText(GroupComboBox.SelectedItem.ToString()) + "' and RuleNo=" + ruleNo);
            while (dr.Length == 0 && ruleNo > minRuleNo)
            {
                ruleNo--;
                dr = rulesTable.Select("GroupName like '" + SqlText(GroupComboBox.SelectedItem.ToString()) + "' and RuleNo=" + ruleNo);
            }

            // The loop also stops at the minimum when no row is found, and that number is then
            // selected. Selecting it runs RuleNoComboBox_SelectionChanged to fill the fields.
            RuleNoComboBox.SelectedItem = ruleNo.ToString();
        }

        /// <summary>
        /// Mirror of PrevRuleButton_Click, searching upward. From 2 with rules 1, 2 and 5, the
        /// bound is Max + 1 = 6, and it tries 3, then 4, then 5 and selects 5.
        /// </summary>
        private void NextRuleButton_Click(object b, RoutedEventArgs e)
        {
            if (RuleNoComboBox.SelectedItem == null)
            {
                return;
            }

            int ruleNo = Convert.ToInt32(RuleNoComboBox.SelectedItem.ToString()) + 1;
            int maxRuleNo = Convert.ToInt32(DBModule.GetExecuteScalar(
                "Select Max(RuleNo) + 1 from StatisticsRulesMaster where GroupName='" + SqlText(GroupComboBox.SelectedItem.ToString()) + "'",
                "LeoStatistics", false));
            if (maxRuleNo == 0)
            {
                maxRuleNo++;
            }

            DataRow[] dr = rulesTable.Select("GroupName like '" + SqlText(GroupComboBox.SelectedItem.ToString()) + "' and RuleNo=" + ruleNo);
            while (dr.Length == 0 && ruleNo < maxRuleNo)
            {
                ruleNo++;
                dr = rulesTable.Select("GroupName like '" + SqlText(GroupComboBox.SelectedItem.ToString()) + "' and RuleNo=" + ruleNo);
            }

            RuleNoComboBox.SelectedItem = ruleNo.ToString();
        }

        /// <summary>
        /// Loads the fields of the selected rule number in the selected group from rulesTable. If
        /// several rows match, the last one wins; if none match, the boxes keep their text. Setting
        /// RuleTextBox also updates RuleTextDraft through RuleText_TextChanged.
        /// </summary>
        private void RuleNoComboBox_SelectionChanged(object b, SelectionChangedEventArgs e)
        {
            if (isUpdating || RuleNoComboBox.SelectedItem == null)
            {
                return;
            }

            var str3 = new string[] {"GroupName like '", SqlText(GroupComboBox.SelectedItem.ToString()), "' and RuleNo=",
                Convert.ToInt32(RuleNoComboBox.SelectedItem.ToString()).ToString()};
            DataRow[] aa = rulesTable.Select(string.Concat(str3));
            for (int rw = 0; rw < aa.Length; rw++)
            {
                RuleTextBox.Text = aa[rw]["RuleText"].ToString();
                RemarksBox.Text = aa[rw]["Remarks"].ToString();
                RefsBox.Text = aa[rw]["Refs"].ToString();
                ShlokaBox.Text = aa[rw]["Shloka"].ToString();
                RuleLanguageBox.Text = aa[rw]["RuleLanguage"].ToString();
                EffectBox.Text = aa[rw]["EffectOfYoga"].ToString();
                ModifyDateText.Text = aa[rw]["ModifyDate"].ToString();
            }

        }
    }
}
