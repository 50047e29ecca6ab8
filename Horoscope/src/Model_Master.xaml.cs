/*
 * Hosts a package selector, a model selector, a model text box and a result grid for browsing rows
 * of the ModelMaster table, and embeds a ModelEditing editor that it keeps in step. On load it
 * creates the editor, applies language, fonts and colors, lists the installed packages, loads the
 * models of the chosen package and fills the grid with each chosen model's stored value. Choosing
 * a package reloads the models and the editor's pages. Choosing models builds a comma-separated
 * list in the text box, and each listed model's value becomes one grid row. The isLoaded flag is
 * shared by the handlers so that programmatic combo changes don't re-run them, and ExchPackage
 * carries the current package number into the model queries.
 */
using System;
using System.Windows.Controls;
using System.Data;
using System.Linq;
using System.Resources;

namespace Horoscope
{
    public partial class Model_Master : UserControl
    {
        /// <summary>
        /// Passed to GlobalState.SetLanguageByIndex and to the editor. Codes 0 and 11 select the
        /// smaller font sizes in ApplyLanguage.
        /// </summary>
        public byte LanguageCode = 0;

        /// <summary>
        /// PackageStr holds localized package names and is filled in Set_Labels_Forms before
        /// fillPackageNo reads it. PackageValues is written only by Get_PackageName.
        /// </summary>
        private string[] PackageValues, PackageStr;
        /// <summary>
        /// FontHeightMet sizes the labels, combos and title (twice this value); FontHeightFix sizes
        /// modelCombo and the grid. Both are reset by ApplyLanguage.
        /// </summary>
        private int FontHeightMet = 20, FontHeightFix = 20;
        private ResourceManager rm;

        /// <summary>
        /// Re-entrancy guard: while true, the selection handlers return at once. Code sets it
        /// around programmatic combo changes and clears it afterwards.
        /// </summary>
        private bool isLoaded = false;

        /// <summary>
        /// Package number used in the ModelMaster queries. It is updated by LoadModels from the
        /// package combo and starts at 0x01.
        /// </summary>
        private byte ExchPackage = 0x01;
        /// <summary>
        /// Child editor, created lazily in Load_Modal_Master or modelTextBox_LostFocus.
        /// ApplyLanguage and most loaders dereference it, so it must exist before they run.
        /// </summary>
        private ModelEditing MdlEditing = null;

        public Model_Master()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // Frame 0 of a new StackTrace is the method that builds it, so the message names
                // the failing method. The exception is not rethrown, here or in the other catch
                // blocks, so callers carry on.
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }
        
        internal void ApplyLanguage()
        {
            try
            {
                // rm must be set first: Set_Labels_Forms reads header and package strings from it.
                rm = GlobalState.SetLanguageByIndex(LanguageCode);
                GlobalState.BuildControlFontScheme();
                // Codes 0 and 11 use 12 for both sizes, so the title becomes 24. Every other code
                // uses 18 and 14, giving a title of 36.
                if (LanguageCode == 0 || LanguageCode == 11)
                    FontHeightMet = FontHeightFix = 12;
                else
                {
                    FontHeightMet = 18;
                    FontHeightFix = 14;
                }
                Set_Labels_Forms();
                // Throws if MdlEditing has not been created yet; the catch then reports it after
                // the labels have already been set.
                MdlEditing.LanguageCode = LanguageCode;
                MdlEditing.InitializeLayout();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Each control gets a fresh brush built from the current GlobalState.FontScheme, so
        /// calling this again after a scheme change repaints everything.
        /// </summary>
        internal void ApplyColors()
        {
            try
            {
                this.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ModelMasterBackground);
                titleLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.gbxBaseFieldBackground);
                titleLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.gbxBaseFieldForeground);
                System.Windows.UIElement ctrBaseField = null;
                Label lblBaseField = null;
                ComboBox cmbBaseField = null;
                ListBox ltbBaseField = null;
                foreach (System.Windows.UIElement tmpCtr in labelGrid.Children)
                {
                    ctrBaseField = tmpCtr;
                    // The exact type test means subclasses of Label, ComboBox or ListBox in
                    // labelGrid are left uncolored.
                    if (ctrBaseField.GetType() == typeof(Label))
                    {
                        lblBaseField = (Label)ctrBaseField;
                        lblBaseField.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.lblBaseFieldForeground);
                        lblBaseField.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.lblBaseFieldBackground);
                    }
                    else if (ctrBaseField.GetType() == typeof(ComboBox))
                    {
                        cmbBaseField = (ComboBox)ctrBaseField;
                        cmbBaseField.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.cmbBaseFieldBackground);
                        cmbBaseField.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.cmbBaseFieldForeground);
                    }
                    else if (ctrBaseField.GetType() == typeof(ListBox))
                    {
                        ltbBaseField = (ListBox)ctrBaseField;
                        // ListBoxes reuse the combo box colors; the scheme has no separate list
                        // entries.
                        ltbBaseField.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.cmbBaseFieldForeground);
                        ltbBaseField.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.cmbBaseFieldBackground);
                    }
                }

                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.GridSplitterBackground);

                var GridStyle = LanguageHelpers.ControlStyle();
                resultGrid.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.dgEditFieldBackground);
                resultGrid.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.dgEditFieldForeground);
                resultGrid.HorizontalGridLinesBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.dgEditFieldRowLine);
                resultGrid.VerticalGridLinesBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.dgEditFieldRowLine);
                resultGrid.RowBackground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.dgEditFieldBackground);
                resultGrid.ColumnHeaderStyle = GridStyle;
                resultGrid.RowHeaderStyle = GridStyle;
                modelTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.cmbBaseFieldBackground);
                modelTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.cmbBaseFieldForeground);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Despite its name, strSQL is a ';'-separated list of model values. Each piece becomes one
        /// row of a one-column table, e.g. "x;y" gives rows "x" and "y". An empty string still
        /// yields one empty row.
        /// </summary>
        private void Fill_dgEditField(string strSQL)
        {
            try
            {
                DataTable dt_Edit = new DataTable();
                // The column header is the text of the selected model; if nothing is selected this
                // throws and the catch shows the message.
                dt_Edit.Columns.Add(new DataColumn(modelCombo.SelectedItem.ToString(), typeof(string)));

                string[] RecArray = strSQL.Split(';');
                for (int i = 0; i < RecArray.Length; i++)
                {
                    DataRow dr = dt_Edit.NewRow();
                    dr[0] = RecArray[i];
                    dt_Edit.Rows.Add(dr);
                }
                resultGrid.ItemsSource = dt_Edit.DefaultView;
            }

            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// strModel names the model to select. An empty string selects the first real model at
        /// index 1, because index 0 is the "Clear" entry.
        /// </summary>
        internal void LoadModels(string strModel)
        {
            try
            {
                for (byte i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
                {
                    // Package names in PackageStr are matched by position against
                    // InstalledPackageTypes, so both arrays must share one order. If no name matches,
                    // ExchPackage keeps its previous value, which starts at 0x01.
                    if (PackageStr[i].Trim() == packageCombo.SelectedItem.ToString())
                    {
                        ExchPackage = GlobalState.InstalledPackageTypes[i];
                        break;
                    }
                }
                string SQLStr = "Select ModelName from [ModelMaster] where PackageNo=" +
                    ExchPackage + " and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by ModelName";
                DataTable dt = DallaRa.DBModule.GetDataTable(SQLStr, "LeoMaster", true);
                // With no models for the package, the combo, text box and editor keep their
                // previous contents.
                if (dt.Rows.Count > 0)
                {
                    // The guard stops modelCombo_SelectionChanged from appending names while the
                    // combo is cleared, refilled and selected here.
                    isLoaded = true;
                    modelCombo.Items.Clear();
                    modelCombo.Items.Add("Clear");
                    for (int row = 0; row < dt.Rows.Count; row++)
                    {
                        modelCombo.Items.Add(dt.Rows[row]["ModelName"]);
                    }
                    if (strModel == "")
                        modelCombo.SelectedIndex = 1;
                    else
                        modelCombo.SelectedItem = strModel;
                    modelTextBox.Text = modelCombo.SelectedItem.ToString();
                    // The guard is lifted before the editor call, so any combo change raised by
                    // the editor is handled normally.
                    isLoaded = false;
                    MdlEditing.LoadModel(packageCombo.SelectedItem.ToString(), modelTextBox.Text);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }
        
        /// <summary>
        /// The guard keeps packageCombo_SelectionChanged from loading models while the item source
        /// is swapped and index 0 is selected. Load_Modal_Master does that loading explicitly
        /// afterwards.
        /// </summary>
        private void fillPackageNo()
        {
            try
            {
                var res = Array_Of_Packages("ModelMaster", "PackageNo");
                isLoaded = true;
                packageCombo.ItemsSource = null;
                packageCombo.ItemsSource = res;
                packageCombo.SelectedIndex = 0;
                isLoaded = false;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }
        /// <summary>
        /// Returns the localized names of installed packages that have at least one row in tblName.
        /// On an error it returns whatever names were gathered before the failure, possibly none.
        /// </summary>
        private string[] Array_Of_Packages(string tblName, string Col)
        {
            System.Collections.ArrayList tmpPackage = new System.Collections.ArrayList();
            try
            {
                // The IN list is built from InstalledPackageTypes, so only packages in that sequence
                // can be returned.
                string SQLStr = "Select distinct " + Col + " from [" + tblName + "] where " + Col +
                    " in(" + string.Join(",", GlobalState.InstalledPackageTypes.Select(p => p.ToString()).ToArray()) + ")";
                DataTable dtTmp = DallaRa.DBModule.GetDataTable(SQLStr, "LeoMaster", true);
                // The outer loop runs over InstalledPackageTypes, so the combo follows the sequence
                // order, not the order the rows come back in. Line 321 copies the index into the
                // editor's selector and so relies on both lists sharing this order.
                for (byte i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
                {
                    for (int row = 0; row < dtTmp.Rows.Count; row++)
                    {
                        // Example: with InstalledPackageTypes {3,1} and rows {1,3}, the result is
                        // PackageStr[0] (for 3) then PackageStr[1] (for 1). A value that
                        // Convert.ToByte cannot parse throws and ends the loop early.
                        if (GlobalState.InstalledPackageTypes[i] == Convert.ToByte(dtTmp.Rows[row][Col].ToString()))
                        {
                            tmpPackage.Add(PackageStr[i].Trim());
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
            return tmpPackage.Cast<string>().ToArray();
        }
        /// <summary>
        /// Builds the localized names of the installed packages into PackageValues, then returns
        /// the distinct PageName values, joined by commas, for the name that matches PackageNo. On
        /// an error it returns an empty string.
        /// </summary>
        private string Get_PackageName(byte PackageNo)
        {
            string StrPageName = String.Empty;
            string[] PackageNames;
            string tmpStr = string.Empty;
            try
            {
                PackageNames = GlobalState.ExpandTemplateSegments(rm.GetString("PrnPackageNm3"), ref rm);
                string[] tmpValues = new string[GlobalState.InstalledPackageTypes.Length];
                for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
                {
                    // Package numbers are treated as 1-based here: type 3 reads PackageNames[2].
                    tmpValues[i] = PackageNames[GlobalState.InstalledPackageTypes[i] - 1].TrimStart();
                }
                PackageValues = tmpValues;
                for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
                {
                    if (GlobalState.InstalledPackageTypes[i] == PackageNo)
                    {
                        // If PackageNo is not installed, tmpStr stays empty and the query compares
                        // against an empty pattern.
                        tmpStr = PackageValues[i];
                        break;
                    }
                }
                string strPrnPage = "Select distinct [PageName] from [PageMaster] where PackageNo like '"
                    + tmpStr.Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                StrPageName = string.Join(",", DallaRa.DBModule.GetDataTable(strPrnPage, "LeoMaster", true).Select().Select(x => x["PageName"]));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
            return StrPageName;
        }

        /// <summary>
        /// strModel is the comma list built in the text box; each name is looked up under the
        /// current ExchPackage. Only the first matching row's Value is used, and names with no row
        /// are skipped silently. Example: "A,B" with values "x" and "y" gives "x;y", and the grid
        /// shows two rows. A name listed twice gives two rows.
        /// </summary>
        internal void LookupModelValues(string strModel)
        {
            try
            {
                string ExchCode = string.Empty;
                string[] ModelArray = strModel.Split(',');
                for (int i = 0; i < ModelArray.Length; i++)
                {
                    string SQLStr = "Select value,StartPageNo from [ModelMaster] where PackageNo=" +
                        ExchPackage + " and ModelName like '" + ModelArray[i].Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                    DataTable dt = DallaRa.DBModule.GetDataTable(SQLStr, "LeoMaster", true);
                    if (dt.Rows.Count > 0)
                    {
                        ExchCode += dt.Rows[0]["Value"].ToString() + ";";
                    }
                }
                // Drops the trailing separator so Fill_dgEditField doesn't add an empty last row.
                if (ExchCode.EndsWith(";")) ExchCode = ExchCode.Substring(0, ExchCode.Length - 1);
                // The editor is reloaded before the grid is filled, so both show the same
                // selection.
                fill_cmbModel_SelectionChanged();
                Fill_dgEditField(ExchCode);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void packageCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Skipped while fillPackageNo or this handler changes package selections in code.
                if (isLoaded == true) return;
                // LoadModels must run first: it sets ExchPackage, which FillAvailablePages and
                // LookupModelValues then use.
                LoadModels("");
                MdlEditing.FillAvailablePages(ExchPackage);
                LookupModelValues(modelTextBox.Text);
                isLoaded = true;
                // Copies the position rather than the name, which relies on both selectors listing
                // the packages in the same order.
                MdlEditing.PackageSelector.SelectedIndex = packageCombo.SelectedIndex;
                isLoaded = false;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Despite its name, this is not an event handler; LookupModelValues calls it. It has no
        /// try block, so exceptions reach the caller's catch.
        /// </summary>
        private void fill_cmbModel_SelectionChanged()
        {
            MdlEditing.LoadModel(packageCombo.SelectedItem.ToString(), modelTextBox.Text);
            // Matches the editor's selector by the package's display text.
            MdlEditing.PackageSelector.SelectedItem = (object)packageCombo.SelectedItem.ToString();
            return;
        }

        private void Set_Labels_Forms()
        {
            try
            {
                var strHdr = GlobalState.ExpandTemplateSegments(rm.GetString("ModalMasterStr"), ref rm);
                titleLabel.Content = strHdr[0];
                secondLabel.Content = strHdr[1];
                thirdLabel.Content = strHdr[2];

                // Fonts depend on the FontHeight values set in ApplyLanguage before this call.
                Set_ComboBox_Ctrl_Field_Names();
                // PackageStr must be loaded before fillPackageNo, because Array_Of_Packages reads
                // names from it by position.
                PackageStr = LanguageHelpers.LoadPackageTypeNames(rm);
                fillPackageNo();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void Set_ComboBox_Ctrl_Field_Names()
        {
            try
            {
                System.Windows.UIElement ctrBaseField = null;
                Label lblBaseField = null;
                ComboBox cmbBaseField = null;

                foreach (System.Windows.UIElement tmpCtr in labelGrid.Children)
                {
                    ctrBaseField = tmpCtr;
                    if (ctrBaseField.GetType() == typeof(Label))
                    {
                        lblBaseField = (Label)ctrBaseField;
                        lblBaseField.FontFamily = GlobalState.FontScheme.RptHeadingFont;
                        lblBaseField.FontSize = FontHeightMet;
                    }
                    else if (ctrBaseField.GetType() == typeof(ComboBox))
                    {
                        cmbBaseField = (ComboBox)ctrBaseField;
                        // modelCombo is skipped because it gets its own font and the fixed size
                        // after the loop.
                        if (cmbBaseField.Name != ("modelCombo"))
                        {
                            cmbBaseField.FontFamily = GlobalState.FontScheme.TxtFontEn;
                            cmbBaseField.FontSize = FontHeightMet;
                        }
                    }
                }
                titleLabel.FontFamily = GlobalState.FontScheme.MainHeadingFont;
                titleLabel.FontSize = 2 * FontHeightMet;
                modelCombo.FontFamily = GlobalState.FontScheme.LsFontMtl;
                modelCombo.FontSize = FontHeightFix;
                resultGrid.FontFamily = GlobalState.FontScheme.LsFontMtl;
                resultGrid.FontSize = FontHeightFix;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void modelTextBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only clears the list; the grid keeps its rows until the next lookup.
            modelTextBox.Text = "";
        }

        private void modelTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (MdlEditing == null) MdlEditing = new ModelEditing();
            // Without a selected package there is nothing to pass to the editor.
            if (packageCombo.SelectedItem == null) return;
            MdlEditing.SetSelection(packageCombo.SelectedItem.ToString(), modelTextBox.Text);
        }

        private void modelCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (isLoaded == true) return;
                // Index 0 is "Clear" and empties the list without a lookup. Other picks start or
                // extend the comma list: "" then A gives "A", then B gives "A,B".
                if (modelCombo.SelectedIndex == 0)
                    modelTextBox.Text = "";
                else if (modelTextBox.Text == "" && modelCombo.SelectedIndex > 0)
                    modelTextBox.Text = modelCombo.SelectedItem.ToString();
                else
                    modelTextBox.Text += "," + modelCombo.SelectedItem.ToString();

                // After "Clear" the grid keeps its previous rows, because no lookup runs.
                if (modelCombo.SelectedIndex > 0)
                {
                    LookupModelValues(modelTextBox.Text);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        private void Load_Modal_Master(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The editor is created and placed in editorHost before ApplyLanguage, because
                // ApplyLanguage calls MdlEditing.InitializeLayout.
                if (MdlEditing == null)
                    MdlEditing = new ModelEditing();
                Grid.SetRow(MdlEditing, 1);
                Grid.SetColumn(MdlEditing, 1);
                editorHost.Children.Add(MdlEditing);

                ApplyLanguage();
                ApplyColors();
                MdlEditing.ApplyColorScheme();

                // These three calls follow the same order as packageCombo_SelectionChanged,
                // because ExchPackage must be set before pages and values are loaded.
                LoadModels("");
                MdlEditing.FillAvailablePages(ExchPackage);
                LookupModelValues(modelTextBox.Text);

                // Syncs the editor's selector by package name. This is done last so the editor
                // already holds the loaded model.
                MdlEditing.PackageSelector.SelectedItem = (object)packageCombo.SelectedItem.ToString();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
                return;
            }
        }
    }
}
