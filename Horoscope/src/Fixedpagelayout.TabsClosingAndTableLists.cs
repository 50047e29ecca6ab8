/*
 * Drives the window's page tabs, saves the open tab list when the window closes, and runs the
 * prediction-table browser hosted in masterControl. Clicking a tab finds its grid and syncs the
 * package and template combos from a "package/template" header. It loads the grid if it is empty
 * and refreshes chart settings when the tab's htSelected flag is 1; ResetPageFlags sets that flag
 * on the other tabs. The browser is a chain: database files give a language, the language gives
 * group names, the group gives table names, and the table gives column filter combos and ordered
 * rows. isUpdating is raised around programmatic combo changes so that handlers checking it return
 * early.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using DallaRa;
using Microsoft.Win32;
using System.Windows.Ink;
using System.Printing;
using Microsoft.Windows.Controls.Ribbon;
using System.Windows.Controls.Primitives;
using Image = System.Drawing.Image;
using System.Management;
using System.ComponentModel;
using System.Windows.Xps;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Handles a click on a page tab: makes it SourceTab, finds its grid, syncs the combos when
        /// its header names a template, and then loads or refreshes the page. The grid lookup and
        /// the htSelected flag both use the number after the underscore in the tab name.
        /// </summary>
        private void OnPageTabClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CloseableTabItem tab = (CloseableTabItem)sender;
            SourceTab = tab;
            this.CurrentGrid = null;
            // The tab name must contain an underscore. For example, a tab named "Tab_3" resolves
            // to the logical child "Grd_3", and its refresh flag is htSelected key 3.
            this.CurrentGrid = (Grid)System.Windows.LogicalTreeHelper.FindLogicalNode(tab, "Grd_" + tab.Name.Split('_')[1]);
            try
            {
                // Only a header with exactly one slash, such as "1/Basic", triggers the sync. It
                // also needs a non-empty name box and m_isChecked false; headers like "Blank" skip
                // this block.
                if (this.NameTextBox.Text != "" && !this.m_isChecked && tab.Header.ToString().Split('/').Length == 2)
                {
                    // Both flags stay raised while the combos below are repopulated, so handlers
                    // that check them return early instead of reacting to each programmatic
                    // selection.
                    this.isUpdating = true;
                    this.m_AddControlsAtRunTime = true;
                    // The tab's Tag holds the package code. A linear search finds its position in
                    // TemplatePackage, and the same position in TemplateName gives the display
                    // name; if no code matches, value stays empty.
                    byte packagetype = Convert.ToByte(tab.Tag);
                    string value ="";
                    for (int k=0;k<TemplatePackage.Length;k++)
                    {
                        if (packagetype == TemplatePackage[k])
                        {
                            value = TemplateName[k].ToString();
                            break;
                        }
                    }
                    this.cbo_packagename.SelectedItem= value;
                    this.StyleFilterCombo.SelectedItem = value;
                    this.FontComboBox.SelectedItem = value;
                    // The package code is read back through cbo_packagename.SelectedIndex, so it
                    // depends on the combo having accepted value. If the name is not among its
                    // items, the index is -1, the array access throws, and control goes to the
                    // catch block.
                    this.TemplatePackageType = this.TemplatePackage[this.cbo_packagename.SelectedIndex];
                    this.packagecode = this.TemplatePackageType;
                    string strsql = "";
                    // Lists the distinct user template names for this package whose DisplayFlag is
                    // at least GlobalState.MinDisplayFlag, sorted by name.
                    strsql = "select distinct templatename from usertemplate where package=" + this.TemplatePackageType + " and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by TemplateName";

                    DataTable dtuserTemplate = new DataTable();
                    dtuserTemplate = DBModule.GetDataTable(strsql, "LeoMaster",true );
                    // The three template combos are cleared and refilled with the same list so
                    // they stay in step.
                    this.cbo_userTemplateName.Items.Clear();
                    this.StyleCombo.Items.Clear();
                    this.cboutl.Items.Clear();
                    int m;
                    for (m = 0; m < dtuserTemplate.Rows.Count; m++)
                    {
                        this.cbo_userTemplateName.Items.Add(dtuserTemplate.Rows[m][0]);
                        this.StyleCombo.Items.Add(dtuserTemplate.Rows[m][0]);
                        this.cboutl.Items.Add(dtuserTemplate.Rows[m][0]);
                    }
                    // The text after the slash is selected and shown in all three template
                    // combo/text pairs. For example, header "1/Basic" puts "Basic" in each.
                    this.cbo_userTemplateName.SelectedItem=tab.Header.ToString().Split('/')[1];
                    this.NameTextBox.Text=tab.Header.ToString().Split('/')[1];
                    this.StyleCombo.SelectedItem=tab.Header.ToString().Split('/')[1];
                    this.StyleText.Text=tab.Header.ToString().Split('/')[1];
                    this.cboutl.SelectedItem=tab.Header.ToString().Split('/')[1];
                    this.txtoth.Text=tab.Header.ToString().Split('/')[1];
                    this.m_AddControlsAtRunTime = false;
                    this.isUpdating = false;
                }
            }
            catch (Exception ex)
            {
                // Both flags are lowered here too, so a failure part-way through does not leave
                // later selection handling suppressed.
                this.m_AddControlsAtRunTime = false;
                this.isUpdating = false;
                MessageBox.Show(ex.Message);
            }
            // Runs whether or not the sync succeeded. The template grid is built only for an empty
            // grid on a tab not titled "Blank", so revisiting a filled tab does not rebuild it.
            if (this.CurrentGrid.Children.Count <= 0 && SourceTab.Header.ToString() != "Blank")
            {
                this.LoadTemplateGrid();
            }
            // A flag of 1 marks the tab as stale. After the chart settings and scheme colours are
            // reapplied, the flag is set to 0, so later clicks skip this until ResetPageFlags
            // marks the tab again.
            if (Convert.ToInt32(htSelected[Convert.ToInt32(tab.Name.Split('_')[1])]) == 1)
            {
                this.RefreshChartSettings();
                this.ApplySchemeColors();
                htSelected[Convert.ToInt32(tab.Name.Split('_')[1])] = 0;

            }
        }


        /// <summary>
        /// Marks every page key from 1 to btnClickCount that already exists in htSelected as
        /// needing a refresh. It then clears the flag of SourceTab, which is the page currently
        /// shown, and reapplies the tab font.
        /// </summary>
        public void ResetPageFlags()
        {
            // Keys missing from htSelected are skipped, so the loop never creates entries for
            // numbers without a page.
            for (int i = 1; i <= btnClickCount; i++)
            {
                if (htSelected.ContainsKey(i))
                {
                    htSelected[i] = 1;
                }
                else
                    continue;
            }
            htSelected[Convert.ToInt32(SourceTab.Name.Split('_')[1])] = 0;
            this.ApplyFontToTabs();

        }
        /// <summary>
        /// Sets every item in ChartTabControl to Fonts.TextFamily25. Each item is cast to TabItem,
        /// so the control must hold only TabItems.
        /// </summary>
        private void ApplyFontToTabs()
        {
            foreach (TabItem d in ChartTabControl.Items)
            {
                d.FontFamily = Fonts.TextFamily25;
            }
        }
        /// <summary>
        /// Replaces the whole TabData table. It deletes all rows, then inserts one row per tab
        /// header from ChartTabControl, tabview2 and tabview3. All rows share the current
        /// LanguageCode and PageLanguage, and each row takes its package type from the tab's Tag.
        /// </summary>
        private void SaveTabData()
        {
            String sql;
            TabItem tempchild = new TabItem();
            sql = "delete from TabData";
            DBModule.GetExecuteNonQuery(sql, "LeoMaster",true );
            // The bound is Count - 1, so the last item of each tab control is not written. Tabs
            // headed "Blank" are skipped as well.
            for (int i = 0; i < this.ChartTabControl.Items.Count - 1; i++)
            {
                tempchild = (TabItem)ChartTabControl.Items[i];
                if (tempchild.Header.ToString() != "Blank")
                {
                    // Single quotes in the header are doubled so the header stays one SQL string
                    // literal; for example, Ram's becomes Ram''s.
                    sql = "insert into TabData(TemplateName,HeaderLanguage,PageLanguage,PackageType) values('" + tempchild.Header.ToString().Replace("'", "''") + "'," + this.LanguageCode + "," + this.PageLanguage + "," + tempchild.Tag + ")";
                    DBModule.GetExecuteNonQuery(sql, "LeoMaster",true );
                }
            }

            for (int i = 0; i < tabview2.Items.Count - 1; i++)
            {
                tempchild = (TabItem)tabview2.Items[i];
                if (tempchild.Header.ToString() != "Blank")
                {
                    sql = "insert into TabData(TemplateName,HeaderLanguage,PageLanguage,PackageType) values('" + tempchild.Header.ToString().Replace("'", "''") + "'," + this.LanguageCode + "," + this.PageLanguage + "," + tempchild.Tag + ")";
                    DBModule.GetExecuteNonQuery(sql, "LeoMaster",true );
                }


            }
            // With zero items the loop bound would be -1 and the loop would not run anyway, so
            // this check only guards the loop.
            if (tabview3.Items.Count > 0)
            {
                for (int i = 0; i < tabview3.Items.Count - 1; i++)
                {
                    tempchild = (TabItem)tabview3.Items[i];
                    if (tempchild.Header.ToString() != "Blank")
                    {
                        sql = "insert into TabData(TemplateName,HeaderLanguage,PageLanguage,PackageType) values('" + tempchild.Header.ToString().Replace("'", "''") + "'," + this.LanguageCode + "," + this.PageLanguage + "," + tempchild.Tag + ")";
                        DBModule.GetExecuteNonQuery(sql, "LeoMaster",true );
                    }
                }


            }
        }

        /// <summary>
        /// Saves only when m_Modified is set: first the tab list, then the set details and the
        /// statistics rule, and then it shuts the application down. When nothing was modified,
        /// e.Cancel is left alone and the window closes without saving.
        /// </summary>
        private void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            if (m_Modified)
            {
                this.SaveTabData();
                this.SaveSetDetails();
                this.SaveStatisticsRule();
                System.Windows.Application.Current.Shutdown();
            }


        }
        private void SelectHomeTab(object obj1, RoutedEventArgs e1)
        {
            this.HomeTab.IsSelected = true;
        }
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e1)
        {
            if (this.isUpdating == true)
            {
                return;

            }
        }
        /// <summary>
        /// Turns off the listed matching models and their pages and screen, but only if at least
        /// one of those models currently has DisplayFlag 1. It then does the same check for package
        /// 2 user templates other than the three named matching templates. Finally it hides the
        /// four master tabs and sets the window title.
        /// </summary>
        private void ResetDisplayFlags()
        {
            string strsql;
            int DisplayFlag1 = 0;
            strsql = "Select DisplayFlag from ModelMaster where ModelName in('M2','M-M2','MilanPhal','MP1')";
            DataTable dt1 = new DataTable();
            dt1 = DBModule.GetDataTable(strsql, "LeoMaster",true );
            DisplayFlag1 = 0;
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                // The first row with flag 1 triggers all three updates and then breaks, so the
                // updates run at most once whatever the row count. If no row has flag 1, nothing
                // is written.
                DisplayFlag1 = Convert.ToInt32(dt1.Rows[i]["DisplayFlag"]);
                if (DisplayFlag1 == 1)
                {
                    strsql = "Update ModelMaster set DisplayFlag=0 where ModelName in('M2','M-M2','MilanPhal','MP1')";
                    DBModule.GetExecuteNonQuery(strsql, "LeoMaster",true );
                    strsql = "Update PageMaster set DisplayFlag=0 where PageName in('M2','M-M2','MilanPhal','MP1')";
                    DBModule.GetExecuteNonQuery(strsql, "LeoMaster",true );
                    strsql = "Update ScreenMaster set DisplayFlag=0 where Screens in('MatchingPrediction')";
                    DBModule.GetExecuteNonQuery(strsql, "LeoMaster",true );
                    break;

                }

            }
            // Same pattern for package 2 templates: a single UPDATE clears the flag on all of them
            // as soon as any distinct flag value equals 1.
            strsql = "Select distinct DisplayFlag from UserTemplate where Package=2 and templatename Not IN('Matching','Matching Basic','Basic Matching')";
            dt1 = new DataTable();
            dt1 = DBModule.GetDataTable(strsql, "LeoMaster",true );
            DisplayFlag1 = 0;
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                DisplayFlag1 = Convert.ToInt32(dt1.Rows[i]["DisplayFlag"]);
                if (DisplayFlag1 == 1)
                {
                    strsql = "Update UserTemplate set DisplayFlag=0 where Package=2 and templatename NOT IN('Matching','Matching Basic','Basic Matching')";
                    DBModule.GetExecuteNonQuery(strsql, "LeoMaster",true );
                    break;

                }

            }
            this.TabMastersettings.Visibility = Visibility.Collapsed;
            this.TabMastertemplates.Visibility = Visibility.Collapsed;
            this.TabMasterAddTemplates.Visibility = Visibility.Collapsed;
            this.TabMasterPredictions.Visibility = Visibility.Collapsed;
             this.Title = "LeoStar Home Version-A Contoso Creation";



        }
        /// <summary>
        /// Builds the list of language databases. It fills the font combos first, then keeps each
        /// .db file in InstallFolder/DataBase whose base name starts with "Leo" and ends with an
        /// installed language name. The sorted list is bound to masterControl.FontName, the first
        /// entry is selected, and that entry's groups are loaded.
        /// </summary>
        private void LoadDatabaseList()
        {
            this.PopulateLanguages();
            string dpath = GlobalState.InstallFolder + "/DataBase";
            string[] fileEntries = System.IO.Directory.GetFiles(dpath, "*.db");
            ArrayList list = new ArrayList();
            System.Resources.ResourceManager rb11 = GlobalState.GetLanguageResourceManager("English");
            string[] ssee = GlobalState.ExpandTemplateSegments(rb11.GetString("LanguageStrDB"), ref rb11);
            string[] g = new string[GlobalState.InstalledLanguageNameIndexes.Length];
            for (int k = 0; k < GlobalState.InstalledLanguageNameIndexes.Length; k++)
            {
                // Language names are read from the English resources and picked in
                // InstalledLanguageNameIndexes order, so the names matched against file names do not depend on
                // the current UI language.
                g[k] = ssee[GlobalState.InstalledLanguageNameIndexes[k]].TrimStart(new char[] { });
            }
            for (int i = 0; i < fileEntries.Length; i++)
            {
                string p = fileEntries[i];
                // The path is split on backslashes to get the file name, which is then cut at its
                // first dot. For example, "...\DataBase\LeoHindi.db" gives "LeoHindi", which is
                // kept if some installed language name is "Hindi".
                string[] pp = p.Split(new char[] { '\\' });
                string j = pp[pp.Length - 1];
                string jh = j.Split(new char[] { '.' })[0];
                for (int k = 0; k < g.Length; k++)
                {
                    
                    if (jh.EndsWith(g[k]) && jh.StartsWith("Leo"))
                    {
                        list.Add(jh);
                        break;
                    }
                }
            }
            list.Sort();
            // The source is bound and the first item selected while isUpdating is raised, so
            // FontName selection handlers that check it do nothing yet.
            isUpdating = true;
            this.masterControl.FontName.ItemsSource = null;
            this.masterControl.FontName.ItemsSource = list;
            this.masterControl.FontName.SelectedIndex = 0;
            
            isUpdating = false;
            // This needs at least one matching file, because SelectedItem is used directly.
            // Substring(3) removes the "Leo" prefix, so "LeoHindi" passes "Hindi", which
            // LoadGroupNames uses as a column name.
            this.LoadGroupNames(this.masterControl.FontName.SelectedItem.ToString().Substring(3));


        }
        /// <summary>
        /// Fills PredictionFontCombo with a fixed list of font names, selects the first, fills the
        /// size combo, and then calls LoadFontLists after isUpdating is lowered.
        /// </summary>
        public void PopulateLanguages()
        {
            string[] fontNames = new string[] { "LeoPalmEng01", "LeoPalmHindi", "LeoPalmHindi01K010", "LeoPalmGuj01", "LeoPalmGuj", "LeoPunjabi", "LeoBengali", "LeoBengali01", "LeoTelugu", "LeoOrriya", "LeoTamil", "FMBindumathi x" };
            isUpdating = true;
            this.PredictionFontCombo.Items.Clear();
            foreach (string fontName in fontNames)
            {
                this.PredictionFontCombo.Items.Add(fontName.ToString());
            }
            this.PredictionFontCombo.SelectedIndex = 0;
            // PopulateFontSizes raises and lowers isUpdating itself, so isUpdating is already
            // false when it returns; the next line sets the same value again.
            this.PopulateFontSizes();
            isUpdating = false;
            this.LoadFontLists();
        }
        /// <summary>
        /// Loads sixteen fixed point sizes from 8 to 72 as strings. It selects "20" and stores it
        /// as the integer tablesizeid, 20, with isUpdating raised so size handlers that check it
        /// ignore the change.
        /// </summary>
        private void PopulateFontSizes()
        {
            isUpdating = true;
            this.FontSizeCombo.Items.Clear();
            this.FontSizeCombo.Items.Add("8");
            this.FontSizeCombo.Items.Add("9");
            this.FontSizeCombo.Items.Add("10");
            this.FontSizeCombo.Items.Add("11");
            this.FontSizeCombo.Items.Add("12");
            this.FontSizeCombo.Items.Add("14");
            this.FontSizeCombo.Items.Add("16");
            this.FontSizeCombo.Items.Add("18");
            this.FontSizeCombo.Items.Add("20");
            this.FontSizeCombo.Items.Add("22");
            this.FontSizeCombo.Items.Add("24");
            this.FontSizeCombo.Items.Add("26");
            this.FontSizeCombo.Items.Add("28");
            this.FontSizeCombo.Items.Add("36");
            this.FontSizeCombo.Items.Add("48");
            this.FontSizeCombo.Items.Add("72");
            this.FontSizeCombo.SelectedItem ="20";
            this.tablesizeid = Convert.ToInt32(FontSizeCombo.SelectedItem);
            isUpdating = false;
        }
        /// <summary>
        /// Picks the prediction font from the language suffix of the selected database and loads
        /// that database's table schema. It then lists the tables that the selected group enables
        /// for this language. Marathi reuses the Hindi font, and a suffix with no match leaves
        /// predSelections as it was.
        /// </summary>
        private void ResolveLanguageTable()
        {
            if (this.masterControl.FontName.SelectedItem.ToString().EndsWith("English"))
            {
                this.predSelections = "LeoPalmEng01";
            }
            else if (this.masterControl.FontName.SelectedItem.ToString().EndsWith("Hindi"))
            {
                this.predSelections = "LeoPalmHindi01K010";
            }
            else if (this.masterControl.FontName.SelectedItem.ToString().EndsWith("Gujarati"))
            {
                this.predSelections = "LeoPalmGuj01";
            }
            else if (this.masterControl.FontName.SelectedItem.ToString().EndsWith("Marathi"))
            {
                this.predSelections = "LeoPalmHindi01K010";
            }
            else if (this.masterControl.FontName.SelectedItem.ToString().EndsWith("Bengali"))
            {
                this.predSelections = "LeoBengali01";
            }
            else if (this.masterControl.FontName.SelectedItem.ToString().EndsWith("Punjabi"))
            {
                this.predSelections = "LeoPunjabi";
            }
            else if (this.masterControl.FontName.SelectedItem.ToString().EndsWith("Oriya"))
            {
                this.predSelections = "LeoOrriya";
            }
            else if (this.masterControl.FontName.SelectedItem.ToString().EndsWith("Tamil"))
            {
                this.predSelections = "LeoTamil";
            }
            else if (this.masterControl.FontName.SelectedItem.ToString().EndsWith("Telugu"))
            {
                this.predSelections = "LeoTelugu";
            }
            else if (this.masterControl.FontName.SelectedItem.ToString().EndsWith("Sinhala"))
            {
                this.predSelections = "FMBindumathi x";
            }
            // dtpredsource receives the "Tables" schema of the selected language database rather
            // than of LeoMaster.
            this.dtpredsource = DBModule.GetDataTableSchema("Tables", masterControl.FontName.SelectedItem.ToString(), DataBase:true);
            isUpdating = true;
            ArrayList listn = new ArrayList();
            DataTable dtv;
            // The language part of the database name, such as "Hindi", is the column that must
            // hold 'Y'. The group name is matched as a literal with its quotes doubled, and the
            // table names are returned sorted.
            string pstr2 = "Select [Tables] from [PredictionTableGroup] where " + this.masterControl.FontName.SelectedItem.ToString().Substring(3) + "='Y' and GroupName='"+this.masterControl.GroupNames.SelectedItem.ToString().Replace("'", "''")+"' order by [Tables]";
            dtv = DBModule.GetDataTable(pstr2, "LeoMaster",true );
            for (int i = 0; i < dtv.Rows.Count; i++)
            {
                listn.Add(dtv.Rows[i]["Tables"]);
            }
            listn.Sort();
            this.masterControl.TableName.ItemsSource = null;
            this.masterControl.TableName.ItemsSource = listn;
            // isUpdating is lowered before OnTableSelectionChanged is called explicitly, because
            // handlers that checked the flag ignored the selection made while it was raised.
            this.masterControl.TableName.SelectedIndex = 0;
            isUpdating = false;
            this.masterControl.OnTableSelectionChanged(null, null);

        }

        /// <summary>
        /// Builds the filter panel for the selected table. It sets predstr to the table name plus
        /// "_Header", calls LoadColumns2, then reads the column schema of the language database.
        /// Each usable column gets one label/combo pair, and the table's rows are loaded in column
        /// order. It does nothing while isUpdating is raised or when no table is selected.
        /// </summary>
        public void LoadColumns()
        {
            if (this.isUpdating == true)
                return;
            if (this.masterControl.TableName.SelectedItem == null)
            {
                return;
            }
           
            predstr = this.masterControl.TableName.SelectedItem.ToString() + "_Header";
            LoadColumns2();
            dtpredcolumns = DBModule.GetDataTableSchema("Columns", this.masterControl.FontName.SelectedItem.ToString(), DataBase: true);
            int predcount = 0;
            if (dtpredcolumns.Columns.Contains("TABLE_NAME"))
            { 
                
                // The schema rows are filtered to the selected table with a DataTable expression,
                // and all six pairs are collapsed first so that pairs from a previously shown
                // table do not stay visible.
                DataRow[] daynewest = dtpredcolumns.Select("TABLE_NAME='" + this.masterControl.TableName.SelectedItem.ToString() + "'");
                HideColumnLabels();
                for (int i = 0; i < daynewest.Length; i++)
                {
                    // blob and text columns are skipped and use no slot. Only the first six other
                    // columns get a pair; later ones still increase predcount but match no case.
                    if (daynewest[i]["DATA_TYPE"].ToString()!="blob" && daynewest[i]["DATA_TYPE"].ToString()!="text")
                    {
                    switch (predcount)
                    {
                        case 0:
                            this.masterControl.pred_Label_1.Visibility = Visibility.Visible;
                            this.masterControl.SeventhCombo.Visibility = Visibility.Visible;
                            this.masterControl.pred_Label_1.Content= daynewest[i]["COLUMN_NAME"].ToString();
                            this.LoadColumnValues(ref this.masterControl.SeventhCombo, this.masterControl.pred_Label_1.Content.ToString());
                            // The first slot restarts orderByExpr and each later slot appends to
                            // it. For example, columns Sign and House give "[Sign],[House]". If no
                            // column qualifies, the previous value is kept.
                            this.orderByExpr = "[" + this.masterControl.pred_Label_1.Content +"]"; 
                            break;
                        case 1:
                            this.masterControl.pred_Label_2.Visibility = Visibility.Visible;
                            this.masterControl.EighthCombo.Visibility = Visibility.Visible;
                            this.masterControl.pred_Label_2.Content = daynewest[i]["COLUMN_NAME"].ToString();
                            this.LoadColumnValues(ref this.masterControl.EighthCombo, this.masterControl.pred_Label_2.Content.ToString());
                            this.orderByExpr = this.orderByExpr +  ",[" + this.masterControl.pred_Label_2.Content + "]"; 
                            break;
                        case 2:
                            this.masterControl.NinthLabel.Visibility = Visibility.Visible;
                            this.masterControl.pred_Combo_3.Visibility = Visibility.Visible;
                            this.masterControl.NinthLabel.Content = daynewest[i]["COLUMN_NAME"].ToString();
                            this.LoadColumnValues(ref this.masterControl.pred_Combo_3, this.masterControl.NinthLabel.Content.ToString());
                            this.orderByExpr = this.orderByExpr + ",[" + this.masterControl.NinthLabel.Content + "]";
                            break;
                        case 3:
                            this.masterControl.pred_Label_4.Visibility = Visibility.Visible;
                            this.masterControl.TenthCombo.Visibility = Visibility.Visible;
                            this.masterControl.pred_Label_4.Content = daynewest[i]["COLUMN_NAME"].ToString();
                            this.LoadColumnValues(ref this.masterControl.TenthCombo, this.masterControl.pred_Label_4.Content.ToString());
                            this.orderByExpr = this.orderByExpr + ",[" + this.masterControl.pred_Label_4.Content + "]";
                            break;
                        case 4:
                            this.masterControl.pred_Label_5.Visibility = Visibility.Visible;
                            this.masterControl.EleventhCombo.Visibility = Visibility.Visible;
                            this.masterControl.pred_Label_5.Content = daynewest[i]["COLUMN_NAME"].ToString();
                            this.LoadColumnValues(ref this.masterControl.EleventhCombo, this.masterControl.pred_Label_5.Content.ToString());
                            this.orderByExpr = this.orderByExpr + ",[" + this.masterControl.pred_Label_5.Content + "]";
                            break;
                        case 5:
                            this.masterControl.pred_Label_6.Visibility = Visibility.Visible;
                            this.masterControl.TwelfthCombo.Visibility = Visibility.Visible;
                            this.masterControl.pred_Label_6.Content = daynewest[i]["COLUMN_NAME"].ToString();
                            this.LoadColumnValues(ref this.masterControl.TwelfthCombo, this.masterControl.pred_Label_6.Content.ToString());
                            this.orderByExpr = this.orderByExpr + ",[" + this.masterControl.pred_Label_6.Content + "]";
                            break;
                    }
                    predcount++;
                    }
                }
                // Row navigation restarts at index 0. The total count and the 1-based position "1"
                // are shown even when the table has no rows.
                this.currentRow = 0;
                string sqlst = "Select * from " + this.masterControl.TableName.SelectedItem.ToString() + " order by "+this.orderByExpr;
                this.pageRows = new DataTable();
                this.pageRows = DBModule.GetDataTable(sqlst, this.masterControl.FontName.SelectedItem.ToString(), DataBase: true);
                this.masterControl.SixthLabel.Content = this.pageRows.Rows.Count;
                this.masterControl.CurrentRec.Content = (this.currentRow + 1).ToString();
                // The current row and the matching font are shown only when rows exist. The font
                // selection is made with isUpdating raised so the font combo's handlers that check
                // it do not react.
                if (pageRows.Rows.Count > 0)
                {
                    this.ShowCurrentRow();
                    this.isUpdating = true;
                    this.PredictionFontCombo.SelectedItem=this.GetFontForLanguage();
                    this.isUpdating = false;
                }
                
            }

        }
        /// <summary>
        /// Fontlanguage is used as a column name in PredictionTableGroup, so only groups marked 'Y'
        /// for that language are listed. When at least one group exists, the first is selected and
        /// its tables are loaded. With no groups, the combo is left empty and the table list is not
        /// touched.
        /// </summary>
        private void LoadGroupNames(string Fontlanguage)
        {
            DataTable sa = null;
            sa = DBModule.GetDataTable("Select Distinct GroupName from PredictionTableGroup where "+Fontlanguage+"='Y' order by GroupName", "LeoMaster",true );
            if (GlobalState.ShowGrid || GlobalState.CompactMode)
            {
            sa = DBModule.GetDataTable("Select Distinct GroupName from PredictionTableGroup where "+Fontlanguage+"='Y' order by GroupName", "LeoMaster",true );
            }
            this.isUpdating = true;
            this.masterControl.GroupNames.Items.Clear();
            if (sa.Rows.Count > 0)
            {
                for (int i = 0; i < sa.Rows.Count; i++)
                {
                    this.masterControl.GroupNames.Items.Add(sa.Rows[i]["GroupName"].ToString());
                }
                this.masterControl.GroupNames.SelectedIndex = 0;
                // ResolveLanguageTable raises and lowers isUpdating itself and triggers the
                // table-selection handler once isUpdating is false again. The reset below then
                // only repeats that value.
                this.ResolveLanguageTable();
            }
            this.isUpdating = false;
        }
        /// <summary>
        /// Reloads the table list for the current group, unless a programmatic update is in
        /// progress.
        /// </summary>
        public void RefreshTableSelection()
        {
            if (this.isUpdating == true)
            {
                return;
            }
            this.ResolveLanguageTable();
        }
        /// <summary>
        /// Reloads groups and tables for the current database and makes ResultBox focusable and
        /// editable. It does nothing while isUpdating is raised.
        /// </summary>
        public void EnableEditing()
        {
            if (this.isUpdating == true) return;
            this.LoadGroupNames(this.masterControl.FontName.SelectedItem.ToString().Substring(3));
            ResultBox.Focusable = true;
            ResultBox.IsReadOnly = false;
        }
        /// <summary>
        /// Fills cbo with the distinct sorted values of column Name from the selected table. The
        /// DataView is bound with both the display and value paths set to that column, and the
        /// first value is selected while isUpdating is raised.
        /// </summary>
        private void LoadColumnValues(ref ComboBox cbo, string Name)
        {
            string strsql = "Select distinct [" + Name + "] from " + this.masterControl.TableName.SelectedItem.ToString() + " order by [" + Name + "]";
            DataTable dtpr = new DataTable();
            dtpr = DBModule.GetDataTable(strsql, this.masterControl.FontName.SelectedItem.ToString(), DataBase: true);
            isUpdating = true;

            // The source is cleared before the paths change, so the old rows are never shown
            // through the new column's paths.
            cbo.ItemsSource = null;
            cbo.DisplayMemberPath = Name;
            cbo.SelectedValuePath = Name;
            cbo.ItemsSource = dtpr.DefaultView;
            cbo.SelectedIndex = 0;
            isUpdating = false;
        }
        
        


        /// <summary>
        /// Collapses all six label/combo pairs in masterControl so that LoadColumns can reveal only
        /// the pairs the current table needs.
        /// </summary>
        private void HideColumnLabels()
        {
            Visibility cvis,cvis1,cvis2,cvis3,cvis4,cvis5;
            cvis = cvis1 = cvis2 = cvis3 = cvis4= cvis5 = Visibility.Visible;
            Label lbl = masterControl.pred_Label_1;
            Label lbl1 = masterControl.pred_Label_2;
            Label lbl2 = masterControl.NinthLabel;
            Label lbl3 = masterControl.pred_Label_4;
            Label lbl4 = masterControl.pred_Label_5;
            Label lbl5 = masterControl.pred_Label_6;
            lbl5.Visibility = cvis5 = Visibility.Collapsed;
            lbl.Visibility = lbl1.Visibility = lbl2.Visibility = lbl3.Visibility = lbl4.Visibility=cvis = cvis1 = cvis2 = cvis3 = cvis4 = Visibility.Collapsed;
            ComboBox cbo = masterControl.SeventhCombo;
            ComboBox cbo1 = masterControl.EighthCombo;
            ComboBox cbo2 = masterControl.pred_Combo_3;
            ComboBox cbo3 = masterControl.TenthCombo;
            ComboBox cbo4 = masterControl.EleventhCombo;
            ComboBox cbo5 = masterControl.TwelfthCombo;
            cbo5.Visibility = cbo.Visibility = cbo1.Visibility = cbo2.Visibility = cbo3.Visibility = cbo4.Visibility= cvis = cvis1 = cvis2 = cvis3 = cvis4 = Visibility.Collapsed;
        }
      
    }
}
