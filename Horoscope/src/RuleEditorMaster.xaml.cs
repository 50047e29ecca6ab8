/*
 * Shows two lists in one control, and each is filled into a reused DataTable whose rows are
 * cleared before every fill. The rules list queries StatisticsRulesMaster for the group in
 * setGroup and keeps rows whose comma-separated SubGroupName contains setSubGroup, or every row
 * when it is "All". Its Result column is either empty or filled by a single FrmRuleEditor
 * resolving each RuleText against a set number. The chart list is built from
 * GlobalState.ServiceClient.ResultTable and shown by swapping panels. Clicking a rule opens the
 * editor and then reloads the rules, and double-clicking a chart hands its row to the enclosing
 * Fixedpagelayout.
 */
using DallaRa;
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for RuleEditorMaster.xaml
    /// </summary>
    public partial class RuleEditorMaster : UserControl
    {
        /// <summary>
        /// Backs RulesGrid through its DefaultView. The fill methods and CallProcessRules write
        /// into it by column name.
        /// </summary>
        DataTable dtable = new DataTable();

        /// <summary>
        /// Backs SubDirGrid. Its SNo column maps each row back to a ResultTable row.
        /// </summary>
        DataTable dtableUserDetails = new DataTable();
        string _subGroup;
        string _group;
        /// <summary>
        /// Set by CallProcessRules. FillGridWithProcess uses it to resolve rules, and OnSelectItem
        /// passes it to the editor as StartRuleIndex.
        /// </summary>
        public int _setNo;
        /// <summary>
        /// Applied as the DataView sort expression after FillGridWithProcess rebinds the grid.
        /// </summary>
        public string _sortOn;

        /// <summary>
        /// setGroup and setSubGroup should be assigned first, because the query and the filter read
        /// them. Results are left empty here.
        /// </summary>
        public void OnInitialisation()
        {
            SetControlsColor();
            GridRuleEditor_Initialized();
        }
        /// <summary>
        /// Applies the theme to both grids. Each fill method calls it again, so later theme changes
        /// are picked up.
        /// </summary>
        public void SetControlsColor()
        {
            RulesGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            RulesGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            RulesGrid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            RulesGrid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            RulesGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
            RulesGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
            SubDirGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            SubDirGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            SubDirGrid.ColumnHeaderStyle = LanguageHelpers.ControlStyle();
            SubDirGrid.RowHeaderStyle = LanguageHelpers.ControlStyle();
            SubDirGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
            SubDirGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
        }
        public RuleEditorMaster()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Matched with SQL LIKE, so % or _ in the value act as wildcards rather than literal
        /// characters.
        /// </summary>
        public string setGroup
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
            }
        }

        /// <summary>
        /// "All" disables subgroup filtering. Any other value must equal one comma-separated entry
        /// exactly, with no trimming, so "Yoga, Dhana" does not match "Dhana" because of the
        /// leading space.
        /// </summary>
        public string setSubGroup
        {
            get
            {
                return _subGroup;
            }
            set
            {
                _subGroup = value;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted literal; for example,
        /// O'Neil becomes O''Neil. A null value concatenates as nothing, which gives the query like
        /// ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void GridRuleEditor_Initialized()
        {
            char[] delimiterChars = { ',' };
            string selectStatement;
            selectStatement = "Select * from StatisticsRulesMaster ";
            selectStatement = selectStatement + "where GroupName like '";
            selectStatement = selectStatement + EscapeSqlLiteral(_group) + "' ";
            selectStatement = selectStatement + "order by RuleNo";
            var dt = DBModule.GetDataTable(selectStatement, "LeoStatistics", false);
            dtable.Rows.Clear();

            DataRow dr;
            string[] SubGrp = null;

            // Each source row is copied once under "All". Otherwise it is copied once for each
            // matching subgroup entry, so SubGroupName "Yoga,Dhana" with subgroup "Dhana" adds one
            // row, and "Dhana,Dhana" would add two.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (_subGroup == "All")
                {
                    dr = dtable.NewRow();
                    dr["RuleLanguage"] = dt.Rows[i]["RuleLanguage"];
                    dr["Shloka"] = dt.Rows[i]["Shloka"];
                    dr["EffectOfYoga"] = dt.Rows[i]["EffectOfYoga"];
                    dr["ModifyDate"] = dt.Rows[i]["ModifyDate"];
                    dr["RuleNo"] = dt.Rows[i]["RuleNo"];
                    dr["RuleText"] = dt.Rows[i]["RuleText"];                
                    dr["Remarks"] = dt.Rows[i]["Remarks"];
                    dr["Refs"] = dt.Rows[i]["Refs"];
                    dr["Result"] = "";                
                    dtable.Rows.Add(dr);
                }
                else
                {
                    SubGrp = dt.Rows[i]["SubGroupName"].ToString().Split(delimiterChars);
                    foreach (string st in SubGrp)
                    {
                        if (st == _subGroup)
                        {
                            dr = dtable.NewRow();                                 
                            dr["RuleLanguage"] = dt.Rows[i]["RuleLanguage"];
                            dr["Shloka"] = dt.Rows[i]["Shloka"];
                            dr["EffectOfYoga"] = dt.Rows[i]["EffectOfYoga"];
                            dr["ModifyDate"] = dt.Rows[i]["ModifyDate"];
                            dr["RuleNo"] = dt.Rows[i]["RuleNo"];
                            dr["RuleText"] = dt.Rows[i]["RuleText"];
                            dr["Remarks"] = dt.Rows[i]["Remarks"];
                            dr["Refs"] = dt.Rows[i]["Refs"];
                            dr["Result"] = "";
                            dtable.Rows.Add(dr);
                        }
                    }
                }
            }

            // Clearing ItemsSource first makes the grid rebind even though the same view object is
            // assigned again.
            RulesGrid.ItemsSource = null;
            RulesGrid.ItemsSource = (dtable.DefaultView);


        }
        /// <summary>
        /// One editor is reused, and RuleTextDraft is set before each resolve. Results are written
        /// to the underlying table in table order, whatever the view's sort. RecordName ends up
        /// holding the value from the last row, or "" if the grid has no rows. The grid must
        /// already be bound to a DataView.
        /// </summary>
        public void CallProcessRules(int SetNo, out string RecordName)
        {
            _setNo = SetNo;
            RecordName = "";
            DataView fD = (DataView)RulesGrid.ItemsSource;
            var vrp = new FrmRuleEditor();
            for (int recCnt = 0; recCnt < fD.Table.Rows.Count; recCnt++)
            {
                vrp.RuleTextDraft = fD.Table.Rows[recCnt]["RuleText"].ToString();
                fD.Table.Rows[recCnt]["Result"] = vrp.ResolveRuleText(SetNo, out RecordName);
            }
        }

        /// <summary>
        /// Same loop as the other overload, but each rule is resolved together with the event date
        /// string, and no record name is returned.
        /// </summary>
        public void CallProcessRules(int SetNo, string strEventDate)
        {

            _setNo = SetNo;        
            DataView fD = (DataView)RulesGrid.ItemsSource;
            var vrp = new FrmRuleEditor();
            for (int recCnt = 0; recCnt < fD.Table.Rows.Count; recCnt++)
            {
                vrp.RuleTextDraft = fD.Table.Rows[recCnt]["RuleText"].ToString();
                fD.Table.Rows[recCnt]["Result"] = vrp.ResolveRuleWithText(SetNo, strEventDate);
            }
        }

        /// <summary>
        /// Uses the same query and subgroup filter as GridRuleEditor_Initialized. Each kept row's
        /// RuleText is resolved with _setNo before the row is added, so a row copied twice is also
        /// resolved twice.
        /// </summary>
        public void FillGridWithProcess()
        {
            SetControlsColor();
            char[] delimiterChars = { ',' };
            string selectStatement;
            selectStatement = "Select * from StatisticsRulesMaster ";
            selectStatement = selectStatement + "where GroupName like '";
            selectStatement = selectStatement + EscapeSqlLiteral(_group) + "' ";
            selectStatement = selectStatement + "order by RuleNo";
            var dt = DBModule.GetDataTable(selectStatement, "LeoStatistics", false);
            dtable.Rows.Clear();

            DataRow dr;
            string[] SubGrp = null;

            string Result = "";
            string RecordName = "";
            FrmRuleEditor melakarta = new FrmRuleEditor();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (_subGroup == "All")
                {
                    melakarta.RuleTextDraft = dt.Rows[i]["RuleText"].ToString();
                    Result = melakarta.ResolveRuleText(_setNo, out RecordName);
                    dr = dtable.NewRow();
                    dr["RuleLanguage"] = dt.Rows[i]["RuleLanguage"];
                    dr["Shloka"] = dt.Rows[i]["Shloka"];
                    dr["EffectOfYoga"] = dt.Rows[i]["EffectOfYoga"];
                    dr["ModifyDate"] = dt.Rows[i]["ModifyDate"];
                    dr["RuleNo"] = dt.Rows[i]["RuleNo"];
                    dr["RuleText"] = dt.Rows[i]["RuleText"];
                    dr["Remarks"] = dt.Rows[i]["Remarks"];
                    dr["Refs"] = dt.Rows[i]["Refs"];
                    dr["Result"] = Result;
                    dtable.Rows.Add(dr);
                }
                else
                {
                    SubGrp = dt.Rows[i]["SubGroupName"].ToString().Split(delimiterChars);
                    foreach (string st in SubGrp)
                    {
                        if (st == _subGroup)
                        {
                            melakarta.RuleTextDraft = dt.Rows[i]["RuleText"].ToString();
                            Result = melakarta.ResolveRuleText(_setNo, out RecordName);
                            dr = dtable.NewRow();
                            dr["RuleLanguage"] = dt.Rows[i]["RuleLanguage"];
                            dr["Shloka"] = dt.Rows[i]["Shloka"];
                            dr["EffectOfYoga"] = dt.Rows[i]["EffectOfYoga"];
                            dr["ModifyDate"] = dt.Rows[i]["ModifyDate"];
                            dr["RuleNo"] = dt.Rows[i]["RuleNo"];
                            dr["RuleText"] = dt.Rows[i]["RuleText"];
                            dr["Remarks"] = dt.Rows[i]["Remarks"];
                            dr["Refs"] = dt.Rows[i]["Refs"];
                            dr["Result"] = Result;
                            dtable.Rows.Add(dr);
                        }
                    }
                }
            }

            RulesGrid.ItemsSource = null;
            RulesGrid.ItemsSource = (dtable.DefaultView);
            // The sort is set after rebinding, on the same DefaultView the grid now shows.
            dtable.DefaultView.Sort = _sortOn;
        }

 

        /// <summary>
        /// Fills the chart list from GlobalState.ServiceClient.ResultTable and swaps the panels. Old rows are
        /// cleared first, so a second call lists every chart once.
        /// </summary>
        public void FillDataTable()
        {
            // Shows the chart panel in place of the rules panel.
            SubDirPanel.Visibility = Visibility.Visible;
            RulesPanel.Visibility = Visibility.Collapsed;
            SetControlsColor();
            char[] delimiterChars = { ',' };
            DataRow dr;
            int n = GlobalState.ServiceClient.ResultTable.Rows.Count;
            int SNo;
            string[] StrVal = null;
            SNo = 0;
            dtableUserDetails.Rows.Clear();
            for (int i = 0; i < n; i++)
            {
                // SubDirDetail fields, by index: 0 is the sex flag, 1 is the birth date as
                // day/month/year, 2 is the time of birth, and 3 to 9 are place parts. For example,
                // "1,15/08/1990,10:30,…" gives Female and a DOBDisplay of 1990/08/15.
                StrVal = GlobalState.ServiceClient.ResultTable.Rows[i]["SubDirDetail"].ToString().Split(delimiterChars);
                DtType dtS = new DtType();
                // The event date comes from the column named by EventColumnName when one is set.
                if (GlobalState.ServiceClient.EventColumnName != "") { dtS.StrToDtType(GlobalState.ServiceClient.ResultTable.Rows[i][GlobalState.ServiceClient.EventColumnName].ToString()); }
                // If any date part is still zero, the birth date is used as the event date, which
                // gives an age of 0.
                if (dtS.Year == 0 || (dtS.Month == 0 || dtS.Day == 0))
                {
                    DateTime EventDate1 = new
                      DateTime(Convert.ToInt32(StrVal[1].Split('/')[2])
                      , Convert.ToInt32(StrVal[1].Split('/')[1])
                      , Convert.ToInt32(StrVal[1].Split('/')[0]));
                    dtS.Year = EventDate1.Year;
                    dtS.Month = EventDate1.Month;
                    dtS.Day = EventDate1.Day;
                }
                DateTime EventDate = new
                  DateTime(dtS.Year, dtS.Month, dtS.Day);
                // Birth date, used as the start for the age.
                DateTime dT = new DateTime(
                  Convert.ToInt32(StrVal[1].Split('/')[2])
                  , Convert.ToInt32(StrVal[1].Split('/')[1])
                  , Convert.ToInt32(StrVal[1].Split('/')[0]));

                // SNo counts from 1 in ResultTable order; the double-click handler relies on this.
                SNo = SNo + 1;
                dr = dtableUserDetails.NewRow();
                dr["SNo"] = SNo;
                dr["Name"] = GlobalState.ServiceClient.ResultTable.Rows[i]["SubDirName"].ToString();
                dr["DOB"] = StrVal[1];
                dr["DOBDisplay"] = String.Format("{0:D4}/{1:D2}/{2:D2}"
                  , Convert.ToInt32(StrVal[1].Split('/')[2])
                  , Convert.ToInt32(StrVal[1].Split('/')[1])
                  , Convert.ToInt32(StrVal[1].Split('/')[0]));
                dr["TOB"] = StrVal[2];
                // Any nonzero flag is shown as Female, and 0 as Male.
                dr["Sex"] = Convert.ToByte(StrVal[0]) != 0 ? "Female" : "Male";
                // Whole days divided by 365.25, rounded down. For example, a birth on 15/08/1990
                // and an event on 14/08/2020 are 10957 days apart, and 10957 / 365.25 ≈ 29.998, so
                // the age is 29.
                dr["Age"] = (int)Math.Floor(EventDate.Subtract(dT).Days / 365.25);
                dr["EventDate"] = dtS.DateToStr();
                dr["EventDateDisplay"] = String.Format("{0:D4}/{1:D2}/{2:D2}"
                  , EventDate.Year
                  , EventDate.Month
                  , EventDate.Day);
                // Rejoins fields 3 to 9 with commas, so the detail string needs at least ten
                // fields.
                dr["Place"] = StrVal[3] + "," + StrVal[4] + ","
                            + StrVal[5] + "," + StrVal[6] + "," + StrVal[7]
                            + "," + StrVal[8] + "," + StrVal[9];
                dtableUserDetails.Rows.Add(dr);
            }


            SubDirGrid.ItemsSource = null;
            SubDirGrid.ItemsSource = (dtableUserDetails.DefaultView);
        }

        private void dataGrid2_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (SubDirGrid.SelectedItem == null) return;
            DataRowView rV;
            rV = (DataRowView)(SubDirGrid.SelectedItem);
            // SNo counts from 1 in ResultTable order, so SNo - 1 maps back to the source row; this holds
            // only while ResultTable is unchanged since the fill.
            int pID = (Convert.ToInt32(rV.Row["SNo"])) - 1;
            // The name, the rule input from the column named by RuleInputColumn, and the full
            // SubDirDetail string are taken from ResultTable rather than from the grid row.
            string sHeader = GlobalState.ServiceClient.ResultTable.Rows[pID]["SubDirName"].ToString();
            string sInputString = GlobalState.ServiceClient.ResultTable.Rows[pID][GlobalState.ServiceClient.RuleInputColumn].ToString();
            string sEventDate = GlobalState.ServiceClient.ResultTable.Rows[pID]["SubDirDetail"].ToString();
            // Expects this control to sit inside both an FrmShow and a Fixedpagelayout. The page
            // number is read from the numeric content of Native1Button.
            FrmShow frmShow = ArrayHelpers.FindAncestor<FrmShow>(this);
            int PageNum = Convert.ToInt32(frmShow.Native1Button.Content);
            Fixedpagelayout mainPage = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
            mainPage.SaveSetData(sHeader, sInputString, sEventDate, PageNum);
        }

        /// <summary>
        /// Opens the editor modally in ResolveMode 1, filled with the selected rule's fields and
        /// the current group, subgroup and set number. After it closes, FillGridWithProcess reloads
        /// from the database, so saved edits show with freshly resolved results.
        /// </summary>
        private void OnSelectItem(object sender, MouseButtonEventArgs e)
        {
            if (RulesGrid.SelectedItem == null) return;
            DataRowView rV;
            rV = (DataRowView)(RulesGrid.SelectedItem);
            DataView fD = (DataView)RulesGrid.ItemsSource;
            var vrp = new FrmRuleEditor();
            vrp.ResolveMode = 1; vrp.SelectedGroup = _group; vrp.SelectedSubGroup = _subGroup;
            vrp.SelectedRuleNo = rV.Row["RuleNo"].ToString();
            vrp.RuleTextBox.Text = rV.Row["RuleText"].ToString();
            vrp.RemarksBox.Text = rV.Row["Remarks"].ToString();
            vrp.RefsBox.Text = rV.Row["Refs"].ToString();
            vrp.ShlokaBox.Text = rV.Row["Shloka"].ToString();
            vrp.RuleLanguageBox.Text = rV.Row["RuleLanguage"].ToString();
            vrp.EffectBox.Text = rV.Row["EffectOfYoga"].ToString();
            vrp.ModifyDateText.Text = rV.Row["ModifyDate"].ToString();
            vrp.StartRuleIndex = _setNo;
            vrp.RuleTextDraft = rV.Row["RuleText"].ToString();
            vrp.ShowDialog();
            FillGridWithProcess();
        }
    }
}
