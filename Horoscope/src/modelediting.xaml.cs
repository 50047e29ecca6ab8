#pragma warning disable 612, 618, 168, 169
using CityDB;
using DallaRa;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Horoscope
{
    public sealed partial class ModelEditing : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Selects the resource language in InitializeLayout and decides the font sizes there,
        /// since indexes 0 and 11 get smaller fonts than every other value; LanguageCode and
        /// _language read and write this same field.
        /// </summary>
        public byte LanguageIndex;
        /// <summary>Model_Master's name for LanguageIndex.</summary>
        public byte LanguageCode { get { return LanguageIndex; } set { LanguageIndex = value; } }
        /// <summary>PageList's name for LanguageIndex.</summary>
        public byte _language { get { return LanguageIndex; } set { LanguageIndex = value; } }
        /// <summary>
        /// Package display names that GetPageNames builds from the "PrnPackageNm3" resource, one
        /// per entry of GlobalState.InstalledPackageTypes and in the same order; null until
        /// GetPageNames first runs.
        /// </summary>
        private string[] packageNames = null;
        /// <summary>
        /// Localized package names indexed in step with GlobalState.InstalledPackageTypes, so the
        /// position of a name here gives its package number there; ApplyLanguage loads it, and
        /// LoadModel, Save, OK, Delete and the package selector all look names up in it, so it must
        /// be filled before any of them runs.
        /// </summary>
        private string[] packageTypeNames = null;
        /// <summary>
        /// Picks the Save branch: any value below 2 adds or overwrites the model, 2 renames
        /// previousModelName to the current name; ResetSaveMode sets it back to 0.
        /// </summary>
        private byte saveMode;
        private System.Resources.ResourceManager resourceManager;
        /// <summary>
        /// Set around every list or text change made in code so that the SelectionChanged,
        /// TextChanged and double-click handlers return at once instead of reacting to that change.
        /// </summary>
        private bool suppressEvents = false;
        /// <summary>
        /// Font size for labels, combo boxes, buttons and the caption; InitializeLayout replaces
        /// this default with 12 or 18.
        /// </summary>
        private int labelFontSize = 20;
        /// <summary>
        /// Font size for the two page lists, the subtitle and the item count; InitializeLayout
        /// replaces this default with 12 or 14.
        /// </summary>
        private int listFontSize = 20;
        private System.Windows.Media.FontFamily defaultFontFamily = new System.Windows.Media.FontFamily("LeopalmEng01");
        /// <summary>
        /// Old model name matched by the rename UPDATE in SaveButton_Click and stored as ModelName
        /// in the rename copy row.
        /// </summary>
        private string previousModelName = string.Empty;
        /// <summary>
        /// Package number found by LoadModel; it keeps its previous value, starting at 1, when
        /// selectedPackage matches no entry of packageTypeNames.
        /// </summary>
        private byte currentPackageNo = 1;
        /// <summary>
        /// Localized package name given to LoadModel or SetSelection and matched against
        /// packageTypeNames by Save, OK and Delete.
        /// </summary>
        private string selectedPackage = "";
        /// <summary>
        /// Model name or comma-separated list of names; LoadModel queries each part, and Save and
        /// OK turn a list into one "~"-prefixed name.
        /// </summary>
        private string selectedModel = "";
        /// <summary>
        /// 0 shows Close, Save and Delete for standalone editing; 1 shows OK and Cancel for use
        /// inside PageList; ApplyEditMode reads it.
        /// </summary>
        private byte editMode = 0;
        /// <summary>
        /// Only builds the XAML tree; captions, fonts and the package list stay empty until
        /// InitializeLayout runs after LanguageIndex has been set.
        /// </summary>
        public ModelEditing()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Prepares the control for the current language: resources first, then the global font
        /// scheme, then sizes, then ApplyLanguage, which fills captions, applies fonts and loads
        /// packages in turn. Any exception is shown in a message box together with the name of the
        /// failing method, and the same pattern runs through every handler here.
        /// </summary>
        internal void InitializeLayout()
        {
            try
            {
                // The returned ResourceManager is kept and used by ApplyLanguage and GetPageNames;
                // every later GetString call depends on it.
                resourceManager = GlobalState.SetLanguageByIndex((byte)LanguageIndex);
                GlobalState.BuildControlFontScheme();
                // Example: LanguageIndex 11 gives labels and lists 12; LanguageIndex 3 gives
                // labels 18 and lists 14.
                if (LanguageIndex == 0 || LanguageIndex == 11)
                {
                    labelFontSize = 12;
                    listFontSize = 12;
                }
                else
                {
                    labelFontSize = 18;
                    listFontSize = 14;
                }
                ApplyLanguage();
            }
            catch (Exception e) { MessageBox.Show(e.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Paints the control from GlobalState.FontScheme. The loop matches only direct children of
        /// ContentGrid, and only by exact type, because GetType() == typeof(...) does not match
        /// subclasses. A Viewbox is expected to hold a StackPanel, and each child of that panel is
        /// cast to Button.
        /// </summary>
        internal void ApplyColorScheme()
        {
            try
            {
                this.Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);
                foreach (UIElement element in ContentGrid.Children)
                {
                    if (element.GetType() == typeof(Label)) { Label aniLabel = (Label)element; aniLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground); aniLabel.Background = new SolidColorBrush(GlobalState.FontScheme.TextLabelBackground); }
                    else if (element.GetType() == typeof(TextBox)) { TextBox aniTextBox = (TextBox)element; aniTextBox.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryBackground); aniTextBox.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryForeground); }
                    else if (element.GetType() == typeof(ComboBox)) { ComboBox aniComboBox = (ComboBox)element; aniComboBox.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.DropDownBackground); aniComboBox.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.DropDownForeground); }
                    else if (element.GetType() == typeof(Button)) { Button aniButton = (Button)element; aniButton.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground); aniButton.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground); }
                    else if (element.GetType() == typeof(Viewbox)) { foreach (Button aniButton in (((((Viewbox)element)).Child as StackPanel)).Children) { aniButton.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground); aniButton.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground); } }
                    else if (element.GetType() == typeof(ListBox)) { ListBox aniListBox = (ListBox)element; aniListBox.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.DropDownForeground); aniListBox.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.DropDownBackground); }

                }               
                // The named controls after this call are painted one by one whether or not the
                // loop above already reached them, so later colours win.
                LanguageHelpers.ControlStyle();
                HeaderLabel.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
                HeaderLabel.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CaptionBackground);
                CaptionTextBox.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                CaptionTextBox.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextLabelBackground);
                MoveUpButton.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                MoveUpButton.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                MoveDownButton.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                MoveDownButton.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                IndexTextBox.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryForeground);
                IndexTextBox.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryBackground);
                ValueTextBox.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryForeground);
                ValueTextBox.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryBackground);
                SetStartPageButton.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                SetStartPageButton.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                SetValueButton.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                SetValueButton.Background = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                // In "MixMode" the control stays view-only: Save, Delete and OK are disabled, so
                // no ModelMaster write can be started from here.
                if (GlobalState.CalculationMode == "MixMode") { SaveButton.IsEnabled = false; DeleteButton.IsEnabled = false; OkButton.IsEnabled = false; }
            }
            catch (Exception e) { MessageBox.Show(e.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Fills PackageSelector with the installed packages that have at least one ModelMaster row
        /// and leaves nothing selected, so the available-pages list stays as it was until the user
        /// picks a package.
        /// </summary>
        private void LoadPackages()
        {
            try
            {
                string[] strmodels = GetAvailablePackages("ModelMaster", "PackageNo");
                // Replacing ItemsSource and resetting SelectedIndex would otherwise fire
                // PackageSelector_SelectionChanged, which with no selection would fail on
                // SelectedItem.ToString().
                suppressEvents = true;
                PackageSelector.ItemsSource = null;
                PackageSelector.ItemsSource = strmodels;
                PackageSelector.SelectedIndex = -1;
                suppressEvents = false;
            }
            catch (Exception e) { MessageBox.Show(e.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Returns localized names of installed packages that have rows in tableName. Example:
        /// installed types {1,3,5} produce "Select distinct PackageNo from [ModelMaster] where
        /// PackageNo in(1,3,5)"; if rows exist for 3 and 5, the result is packageTypeNames[1] and
        /// packageTypeNames[2]. Output follows the order of InstalledPackageTypes, not the database
        /// order. After an exception the names gathered so far, possibly none, are still returned.
        /// </summary>
        private string[] GetAvailablePackages(string tableName, string columnName)
        {
            ArrayList packages = new ArrayList();
            try
            {
                byte packIndex;
                string[] string_PackageNo = { "Select distinct ", columnName, " from [", tableName, "] where ", columnName, " in(", string.Join(",", GlobalState.InstalledPackageTypes.Select(s => s.ToString()).ToArray()), ")" };
                System.Data.DataTable table = DallaRa.DBModule.GetDataTable(string.Concat(string_PackageNo), "LeoMaster", true);
                for (packIndex = 0; packIndex < GlobalState.InstalledPackageTypes.Length; packIndex++)
                {
                    for (int row = 0; row < table.Rows.Count; row++)
                    {
                        // Each stored value is parsed with Convert.ToByte, and break stops after
                        // the first matching row, so each installed package is added at most once
                        // even when several rows hold the same value.
                        if (GlobalState.InstalledPackageTypes[packIndex] == Convert.ToByte(table.Rows[row][columnName].ToString())) { packages.Add(packageTypeNames[packIndex].Trim()); break; }
                    }
                }
            }
            catch (Exception e) { MessageBox.Show(e.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
            return packages.Cast<string>().ToArray();
        }
        /// <summary>
        /// Fills control captions from resource strings that ExpandTemplateSegments splits into
        /// arrays, indexed by fixed positions. The last three steps are ordered: fonts first, then
        /// packageTypeNames, and only then LoadPackages, because GetAvailablePackages reads
        /// packageTypeNames by index.
        /// </summary>
        private void ApplyLanguage()
        {
            try
            {
                string[] astring_Picker;
                // One "ModalMasterStr" array supplies the title, model caption, select label,
                // caption text, group header and button texts at positions 2, 4, 6, 7, 8 and 9.
                astring_Picker = GlobalState.ExpandTemplateSegments(resourceManager.GetString("ModalMasterStr"), ref resourceManager);
                TitleText.Text = astring_Picker[2];
                ModelCaptionText.Text = astring_Picker[4];
                InfoButton.Content = (GlobalState.ExpandTemplateSegments(resourceManager.GetString("ColorMasterLabels"), ref resourceManager))[12];
                SaveButton.Content = (GlobalState.ExpandTemplateSegments(resourceManager.GetString("Save"), ref resourceManager))[0];
                CloseButton.Content = (GlobalState.ExpandTemplateSegments(resourceManager.GetString("Close"), ref resourceManager))[0];
                DeleteButton.Content = (GlobalState.ExpandTemplateSegments(resourceManager.GetString("Delete"), ref resourceManager))[0];
                // SetStartPageButton and SetValueButton both take element 9, so the two buttons
                // show the same caption.
                SetStartPageButton.Content = astring_Picker[9];
                SetValueButton.Content = astring_Picker[9];
                SelectLabel.Content = astring_Picker[6];
                CaptionTextBox.Text = astring_Picker[7];
                NameGroup.Header = astring_Picker[8];
                OkButton.Content = (GlobalState.ExpandTemplateSegments(resourceManager.GetString("OK"), ref resourceManager))[0];
                CancelButton.Content = (GlobalState.ExpandTemplateSegments(resourceManager.GetString("Cancel"), ref resourceManager))[0];
                ApplyFonts();
                packageTypeNames = LanguageHelpers.LoadPackageTypeNames(resourceManager);
                LoadPackages();
            }
            catch (Exception before) { MessageBox.Show(before.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Applies GlobalState.FontScheme families with the sizes picked in InitializeLayout.
        /// Direct children of ContentGrid are matched by exact type, and named controls are then
        /// set one by one; the two page lists, the subtitle and the item count use listFontSize
        /// while everything else uses labelFontSize.
        /// </summary>
        private void ApplyFonts()
        {
            try
            {
                foreach (UIElement element in ContentGrid.Children)
                {
                    if (element.GetType() == typeof(Label)) { Label aniLabel = (Label)element; aniLabel.FontFamily = GlobalState.FontScheme.zbj; aniLabel.FontSize = labelFontSize; }
                    else if (element.GetType() == typeof(ComboBox)) { ComboBox aniComboBox = (ComboBox)element; aniComboBox.FontFamily = GlobalState.FontScheme.zct; aniComboBox.FontSize = labelFontSize; }
                    else if (element.GetType() == typeof(Viewbox)) { foreach (Button aniButton in (((((Viewbox)element)).Child as StackPanel)).Children) { aniButton.FontFamily = GlobalState.FontScheme.zct; aniButton.FontSize = labelFontSize; } }

                }               
                CaptionTextBox.FontFamily = GlobalState.FontScheme.zbj; CaptionTextBox.FontSize = labelFontSize;
                NameGroup.FontFamily = GlobalState.FontScheme.zct; NameGroup.FontSize = labelFontSize;
                IndexTextBox.FontFamily = GlobalState.FontScheme.zct; IndexTextBox.FontSize = labelFontSize;
                SetStartPageButton.FontFamily = GlobalState.FontScheme.zct; SetStartPageButton.FontSize = labelFontSize;
                SetValueButton.FontFamily = GlobalState.FontScheme.zct; SetValueButton.FontSize = labelFontSize;
                CancelButton.FontFamily = GlobalState.FontScheme.zct; CancelButton.FontSize = labelFontSize;
                OkButton.FontFamily = GlobalState.FontScheme.zct; OkButton.FontSize = labelFontSize;
                AvailablePagesList.FontFamily = GlobalState.FontScheme.zdx;
                AvailablePagesList.FontSize = listFontSize;
                ModelPagesList.FontFamily = GlobalState.FontScheme.zdx;
                ModelPagesList.FontSize = listFontSize;
                SubtitleText.FontFamily = GlobalState.FontScheme.zdx;
                SubtitleText.FontSize = listFontSize;
                ItemCountText.FontFamily = GlobalState.FontScheme.zdx;
                ItemCountText.FontSize = listFontSize;
            }
            catch (Exception e) { MessageBox.Show(e.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Puts Save back into add-or-overwrite mode; this is the only place in the shown code that
        /// assigns saveMode.
        /// </summary>
        private void ResetSaveMode(object sender, RoutedEventArgs e)
        {
            try { saveMode = 0; return; }
            catch (Exception e_iud) { MessageBox.Show(e_iud.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Shows an existing model in ModelPagesList. Every comma-separated part of modelName is
        /// looked up in ModelMaster, and their Value and StartPageNo strings are joined with ';'
        /// and then paired entry by entry. The first row is read without a check, so a part with no
        /// row throws; there is no try block here, so the exception goes to the caller.
        /// </summary>
        public void LoadModel(string packageName, string modelName)
        {
            selectedPackage = packageName;
            selectedModel = modelName;
            // Maps the localized package name to its number by position; with no match,
            // currentPackageNo keeps its earlier value.
            for (int packIndex = 0; packIndex < GlobalState.InstalledPackageTypes.Length; packIndex++)
            {
                if (packageTypeNames[packIndex].Trim() == selectedPackage) { currentPackageNo = GlobalState.InstalledPackageTypes[packIndex]; break; }
            }
            string value = "";
            string pageno = "";
            string[] astring_dotValuesString;
            astring_dotValuesString = selectedModel.Split(',');
            for (int index = 0; index < astring_dotValuesString.Length; index++)
            {
                string sqlText = "Select value,StartPageNo from [ModelMaster] where PackageNo=" + currentPackageNo + " and ModelName like '" + SqlText(astring_dotValuesString[index]) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                System.Data.DataTable dt = DallaRa.DBModule.GetDataTable(sqlText, "LeoMaster", true);
                // Example: part A with Value "P1;P2" and StartPageNo "3;" and part B with Value
                // "P3" and StartPageNo "" give value "P1;P2;P3;" and pageno "3;;;", which become
                // "P1;P2;P3" and "3;;" after the trailing ';' is removed below.
                value = value + dt.Rows[0]["Value"].ToString() + ";";
                pageno = pageno + dt.Rows[0]["StartPageNo"].ToString() + ";";
            }
            if (value.EndsWith(";")) value = value.Substring(0, value.Length - 1);
            if (pageno.EndsWith(";")) pageno = pageno.Substring(0, pageno.Length - 1);
            ModelPagesList.Items.Clear();
            string[] values = value.Split(';');
            string[] pageinfo = pageno.Split(';');
            // Start pages are used only when their count matches the page count; otherwise every
            // page is shown with no start page rather than pairing values with the wrong pages.
            if (pageinfo.Length != values.Length)
            {
                pageinfo = new string[values.Length];
                for (int i = 0; i < pageinfo.Length; i++) pageinfo[i] = "";
            }
            for (int r = 0; r < values.Length; r++)
            {
                // With the arrays from the example, the entries become "P1 - 3", "P2" and "P3"; "
                // - " is the separator that Save, OK and the edit handlers later split on.
                if (pageinfo[r] == "") ModelPagesList.Items.Add(values[r]);
                else ModelPagesList.Items.Add(values[r] + " - " + pageinfo[r]);
            }
            // Selecting the first entry fires ModelPagesList_SelectionChanged, which loads that
            // entry's index and start page into the text boxes and updates the item count.
            ModelPagesList.SelectedIndex = 0;
            SubtitleText.Text = " - " + selectedModel;
        }
        /// <summary>
        /// Stores the package and model without any query or list change; ApplyEditMode and the
        /// save paths read these fields later.
        /// </summary>
        public void SetSelection(string packageName, string modelName)
        {
            selectedPackage = packageName;
            selectedModel = modelName;
        }
        /// <summary>
        /// Writes the edited list to ModelMaster. The list is rebuilt into a Value string and a
        /// StartPageNo string, and the model name is normalized. Then, by saveMode, a new row is
        /// inserted, the existing row is overwritten after confirmation, or previousModelName is
        /// renamed. Each write is followed by a tagged copy through the "LeoUser" call, and after
        /// any successful write the enclosing Model_Master reloads.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            string result = string.Empty;
            string result1 = string.Empty;
            byte packNo = 0;
            System.Data.DataTable dt;
            try
            {
                if (ModelPagesList.Items.Count >= 1)
                {
                    for (int r = 0; r < GlobalState.InstalledPackageTypes.Length; r++)
                    {
                        if (packageTypeNames[r].Trim() == selectedPackage) { packNo = GlobalState.InstalledPackageTypes[r]; break; }
                    }
                    string tempvalue;
                    // A multi-model name loses its tildes and gets one leading "~", and its commas
                    // become colons. Example: "A,~B" becomes "~A:B", while the single name "A"
                    // stays "A".
                    if (selectedModel.Contains(",")) tempvalue = "~" + selectedModel.Replace("~", "");
                    else tempvalue = selectedModel;
                    tempvalue = tempvalue.Replace(',', ':');
                    int pos = 0;
                    // Splits each entry at its last " - ". Example: entries "P1 - 3" and "P2[1]"
                    // give result "P1;P2[1];" and result1 "3;;", which trim to "P1;P2[1]" and
                    // "3;". Bracket suffixes stay in Value, and entries without a start page keep
                    // an empty slot so the two strings keep the same count.
                    for (int i = 0; i < ModelPagesList.Items.Count; i++)
                    {
                        pos = ModelPagesList.Items[i].ToString().LastIndexOf(" - ");
                        // A position of 0 counts as no separator, so an entry that begins with " -
                        // " is stored whole as a page name.
                        if (pos > 0)
                        {
                            result += ModelPagesList.Items[i].ToString().Substring(0, pos) + ";";
                            result1 += ModelPagesList.Items[i].ToString().Substring(pos + 3) + ";";
                        }
                        else
                        {
                            result += ModelPagesList.Items[i].ToString() + ";";
                            result1 += ";";
                        }
                    }
                    // Dropping the last character is safe because the list has at least one entry,
                    // so each string ends with ';'.
                    result = result.Substring(0, result.Length - 1);
                    result1 = result1.Substring(0, result1.Length - 1);

                    string saveOrupdate = "";
                    Boolean Flag = false;
                    string modelname = "";
                    // The code treats a null result as the model not existing in this package;
                    // ModelName is matched with LIKE on the escaped name.
                    var modelvalue = DallaRa.DBModule.GetExecuteScalar("Select value from [ModelMaster] where PackageNo=" + packNo + " and ModelName like '" + SqlText(tempvalue) + "'", "LeoMaster", true);
                    // The parts are not zero-padded, so one-digit months, days, hours, minutes and
                    // seconds take one character in the stored text.
                    string modifydateTime = System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day + " " + System.DateTime.Now.Hour + ":" + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second;
                    // Called every time before the writes below.
                    DallaRa.DBModule.CreateTable("ModelMaster");
                    // Add-or-overwrite path; every saveMode value except 2, that is 0, 1 and 3 to
                    // 255, lands here.
                    if (saveMode < 2)
                    {
                        if (modelvalue == null)
                        {
                            saveOrupdate = "Add";
                            // The new ModelMaster row takes GlobalState.MinPrintFlag as its
                            // DisplayFlag, whereas LoadModel and GetPageNames filter on
                            // MinDisplayFlag.
                            string[] insertSQL6 = {"Insert into [ModelMaster](PackageNo,ModelName,Value,DisplayFlag,ModifyDate,StartPageNo) Values(",packNo.ToString(),",'",SqlText(tempvalue),"','",SqlText(result),"',",GlobalState.MinPrintFlag.ToString(),",'",modifydateTime,"','",SqlText(result1), "')" };
                            string inserrSQL2 = string.Concat(insertSQL6);
                            DallaRa.DBModule.GetExecuteNonQuery(inserrSQL2, "LeoMaster", true);
                            // The same values go through the "LeoUser" call with RecordType "Add"
                            // and an empty NewName, since modelname is still empty on this path.
                            string[] insertSQL = { "Insert into [ModelMaster](PackageNo,ModelName,Value,DisplayFlag,ModifyDate,RecordType,NewName,StartPageNo) Values(", packNo.ToString(), ",'", SqlText(tempvalue), "','", SqlText(result), "',", GlobalState.MinPrintFlag.ToString(), ",'", modifydateTime,"','", saveOrupdate, "','", SqlText(modelname), "','", SqlText(result1), "')" };
                            string insertSQL1 = string.Concat(insertSQL);
                            DallaRa.DBModule.GetExecuteNonQuery(insertSQL1, "LeoUser", true, "LeoStar");
                            MessageBox.Show("Record Saved");
                            Flag = !Flag;
                        }
                        else
                        {
                            // Answering No leaves Flag false, so nothing is written and nothing
                            // reloads.
                            if (MessageBox.Show("Already Exists, Overwrite it?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                saveOrupdate = "Upd";
                                string[] updateSQL6 = { "Update [ModelMaster] Set [value]='", SqlText(result), "',StartPageNo='", SqlText(result1),"',ModifyDate='", modifydateTime, "' where PackageNo=", packNo.ToString(), " and ModelName like '", SqlText(tempvalue), "'" };
                                string updateSQL2 = string.Concat(updateSQL6);
                                DallaRa.DBModule.GetExecuteNonQuery(updateSQL2, "LeoMaster", true);
                                // The updated row is read back so that the "Upd" copy carries the
                                // stored PackageNo, ModelName, DisplayFlag and the new Value and
                                // StartPageNo.
                                string[] updateSQL = { "Select * from ModelMaster where PackageNo=", packNo.ToString(), " and ModelName like '", SqlText(tempvalue), "'" };
                                string updateSQL1 = string.Concat(updateSQL);
                                dt = DallaRa.DBModule.GetDataTable(updateSQL1, "LeoMaster", true);
                                if (dt.Rows.Count > 0) 
                                {
                                    string[] insertSQL7 = { "Insert into [ModelMaster](PackageNo,ModelName,Value,DisplayFlag,ModifyDate,RecordType,NewName,StartPageNo) Values(", Convert.ToInt32(dt.Rows[0]["PackageNo"]).ToString(), ",'", SqlText(dt.Rows[0]["ModelName"]), "','", SqlText(dt.Rows[0]["Value"]), "',", dt.Rows[0]["DisplayFlag"].ToString(), ",'", modifydateTime, "','", saveOrupdate, "','", SqlText(modelname),"','", SqlText(dt.Rows[0]["StartPageNo"]), "')" };
                                    string insertSQL = string.Concat(insertSQL7);
                                    DallaRa.DBModule.GetExecuteNonQuery(insertSQL, "LeoUser", true, "LeoStar");                                                                        
                                }
                                Flag = !Flag;
                            }
                        }
                    }
                    else if (saveMode == 2)
                    {
                        if (modelvalue == null)
                        {
                            if (MessageBox.Show("You want to rename it?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                // For a rename, NewName in the copy row is the new name, while
                                // ModelName in that row is set below to previousModelName.
                                saveOrupdate = "Ren"; modelname = tempvalue;
                                string[] updateSQL = { "Update [ModelMaster] Set ModelName='", SqlText(tempvalue), "',ModifyDate='", modifydateTime, "' where PackageNo=", packNo.ToString(), " and ModelName like '", SqlText(previousModelName), "'" };
                                string updateSQL1 = string.Concat(updateSQL);
                                DallaRa.DBModule.GetExecuteNonQuery(updateSQL1, "LeoMaster", true);
                                string[] updateSQL2 = { "Select * from ModelMaster where PackageNo=", packNo.ToString(), " and ModelName like '", SqlText(tempvalue), "'" };
                                string updateSQL3 = string.Concat(updateSQL2);
                                dt = DallaRa.DBModule.GetDataTable(updateSQL3, "LeoMaster", true);
                                if (dt.Rows.Count > 0)
                                {
                                    string[] insertSQL8 = { "Insert into [ModelMaster](PackageNo,ModelName,Value,DisplayFlag,ModifyDate,RecordType,NewName,StartPageNo) Values(", Convert.ToInt32(dt.Rows[0]["PackageNo"]).ToString(), ",'", SqlText(previousModelName), "','", SqlText(dt.Rows[0]["Value"]), "',", dt.Rows[0]["DisplayFlag"].ToString(), ",'", modifydateTime, "','", saveOrupdate, "','", SqlText(modelname), "','", SqlText(dt.Rows[0]["StartPageNo"]), "')" };
                                    string insertSQL = string.Concat(insertSQL8);
                                    DallaRa.DBModule.GetExecuteNonQuery(insertSQL, "LeoUser", true, "LeoStar");
                                }
                                Flag = !Flag;
                            }
                        }
                        else
                        {
                            // Returns before Flag is checked, so the ancestor list is not
                            // refreshed after this message.
                            MessageBox.Show("Name Already exists. Please select a new name.", "Exists", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                    }
                    // Flag is true only if one of the three write paths ran; Flag = !Flag on a
                    // false value is what sets it.
                    if (Flag == true)
                    {
                        // Reselects the package with events suppressed, so the available-pages
                        // list is not refilled here.
                        suppressEvents = true; PackageSelector.SelectedItem = selectedPackage; suppressEvents = false;
                        // Reloads the enclosing Model_Master, which is expected to exist in this
                        // mode, and selects the saved name there; if there is none, the call
                        // throws and the catch below reports it.
                        Model_Master modelMaster = ArrayHelpers.FindAncestor<Model_Master>(this); modelMaster.LoadModels(tempvalue); modelMaster.LookupModelValues(tempvalue);
                    }
                }
                else { MessageBox.Show("Add atleast 1 Page in the Model"); }
            }
            catch (Exception ype) { MessageBox.Show(ype.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Deletes the selected model from ModelMaster after confirmation. The row is read before
        /// the delete, so the "Del" copy sent through the "LeoUser" call holds the values that were
        /// removed. Names here are matched with '=' rather than LIKE, and StartPageNo is not part
        /// of this copy.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            string act = "Del";
            // Empty NewName for the "Del" copy row.
            string itemweight = "";
            string[] arrItem = new string[11];
            // Builds the same unpadded date and time text as the save paths.
            arrItem[0] = System.DateTime.Now.Year.ToString();
            arrItem[1] = "/";
            arrItem[2] = System.DateTime.Now.Month.ToString();
            arrItem[3] = "/";
            arrItem[4] = System.DateTime.Now.Day.ToString();
            arrItem[5] = " ";
            arrItem[6] = System.DateTime.Now.Hour.ToString();
            arrItem[7] = ":";
            arrItem[8] = System.DateTime.Now.Minute.ToString();
            arrItem[9] = ":";
            arrItem[10] = System.DateTime.Now.Second.ToString();
            string modifydatetime = string.Concat(arrItem);
            byte packno = 0; byte packcnt;
            try
            {
                if (MessageBox.Show("Do you want to delete this model?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Maps selectedPackage to its number; with no match packno stays 0 and the
                    // delete matches no package.
                    for (packcnt = 0; packcnt < GlobalState.InstalledPackageTypes.Length; packcnt++)
                    {
                        if (packageTypeNames[packcnt].Trim() == selectedPackage) { packno = GlobalState.InstalledPackageTypes[packcnt]; break; }
                    }
                    string[] updateSQL = { "Select * from ModelMaster where ModelName='", SqlText(selectedModel), "' and PackageNo=", packno.ToString() };
                    string updateSQL1 = string.Concat(updateSQL);
                    System.Data.DataTable dt = DallaRa.DBModule.GetDataTable(updateSQL1, "LeoMaster", true);
                    string[] updateSQL2 = { "Delete from [ModelMaster] where ModelName='", SqlText(selectedModel), "' and PackageNo=", packno.ToString() };
                    string updateSQL3 = string.Concat(updateSQL2);
                    DallaRa.DBModule.GetExecuteNonQuery(updateSQL3, "LeoMaster", true);
                    DallaRa.DBModule.CreateTable("ModelMaster");
                    // If nothing was found before the delete, no copy row is written.
                    if (dt.Rows.Count > 0)
                    {
                        string[] insertSQL9 = { "Insert into [ModelMaster](PackageNo,ModelName,Value,DisplayFlag,ModifyDate,RecordType,NewName) Values(", Convert.ToInt32(dt.Rows[0]["PackageNo"]).ToString(), ",'", SqlText(dt.Rows[0]["ModelName"]), "','", SqlText(dt.Rows[0]["Value"]), "',", dt.Rows[0]["DisplayFlag"].ToString(), ",'", modifydatetime, "','", act, "','", itemweight, "')" };
                        string insertSQL = string.Concat(insertSQL9);
                        DallaRa.DBModule.GetExecuteNonQuery(insertSQL, "LeoUser", true, "LeoStar");
                    }
                    // Inside Model_Master the model list reloads with no selection, the available
                    // pages are refilled and the deleted name is looked up; otherwise the
                    // enclosing PageList is closed with _prtmode 2.
                    Model_Master aniUserControl = ArrayHelpers.FindAncestor<Model_Master>(this);
                    if (aniUserControl != null)
                    {
                        aniUserControl.LoadModels("");
                        FillAvailablePages(packno);
                        aniUserControl.LookupModelValues(selectedModel);
                    }
                    else { PageList aniUserControl1 = ArrayHelpers.FindAncestor<PageList>(this); aniUserControl1._prtmode = 2; aniUserControl1.CloseAndApply(); }
                }
            }
            catch (Exception ye) { MessageBox.Show(ye.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Clears every child of the enclosing Fixedpagelayout's contentGrid; if no such ancestor
        /// exists, the null access is caught and reported.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Fixedpagelayout pageLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                pageLayout.contentGrid.Children.Clear();
                return;
            }
            catch (Exception before) { MessageBox.Show(before.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Adds the highlighted available page below the current model selection, or at the end
        /// when nothing is selected. A page already present gets a bracket count so entries stay
        /// distinct: with "Chart", "Chart[1] - 2" and "Charts" in the list, adding "Chart" counts 2
        /// and inserts "Chart[2]"; "Charts" is not counted because the character after "Chart" is
        /// not '['.
        /// </summary>
        private void AddPage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (AvailablePagesList.SelectedItem == null) return;
                int count = 0; string text = AvailablePagesList.SelectedItem.ToString();
                int pos; int i;
                for (i = 0; i < ModelPagesList.Items.Count; i++)
                {
                    // Only the part before the last " - " is compared, so a start page does not
                    // affect the match.
                    pos = ModelPagesList.Items[i].ToString().LastIndexOf(" - ");
                    if (pos > 0)
                    {
                        if (ModelPagesList.Items[i].ToString().Substring(0, pos).StartsWith(text))
                        {
                            // && binds tighter than ||, so an entry counts when it equals the page
                            // name exactly, or when it is longer and has '[' right after the name.
                            if (ModelPagesList.Items[i].ToString().Substring(0, pos).Length == text.Length && ModelPagesList.Items[i].ToString().Substring(0, pos) == text || (ModelPagesList.Items[i].ToString().Substring(0, pos).Length > text.Length && ModelPagesList.Items[i].ToString().Substring(0, pos)[text.Length] == '[')) { count++; }
                        }
                    }
                    else
                    {
                        if (ModelPagesList.Items[i].ToString().StartsWith(text))
                        {
                            if (ModelPagesList.Items[i].ToString().Length == text.Length && ModelPagesList.Items[i].ToString() == text || (ModelPagesList.Items[i].ToString().Length > text.Length && ModelPagesList.Items[i].ToString()[text.Length] == '[')) { count++; }
                        }
                    }
                }

                if (count > 0) text = text + "[" + count + "]";
                ModelPagesList.Items.Insert(ModelPagesList.SelectedIndex == -1 ? ModelPagesList.Items.Count : ModelPagesList.SelectedIndex + 1, text);
                // After the insert the old selection keeps its index, so adding one selects the
                // new entry; with no prior selection the new last entry is selected.
                ModelPagesList.SelectedIndex = ModelPagesList.SelectedIndex == -1 ? ModelPagesList.Items.Count - 1 : ModelPagesList.SelectedIndex + 1;
                ModelPagesList.ScrollIntoView(ModelPagesList.SelectedItem);
            }
            catch (Exception e_iud) { MessageBox.Show(e_iud.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Removes the selected entry and selects a neighbour: the new first entry after removing
        /// the first, the new last after removing the last, and otherwise the entry that moved into
        /// the same index.
        /// </summary>
        private void RemovePage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ModelPagesList.SelectedItem != null)
                {
                    int selIndex = ModelPagesList.SelectedIndex;
                    if (selIndex == 0) { ModelPagesList.Items.RemoveAt(selIndex); ModelPagesList.SelectedIndex = 0; }
                    else
                    {
                        if (selIndex == ModelPagesList.Items.Count - 1) { ModelPagesList.Items.RemoveAt(selIndex); ModelPagesList.SelectedIndex = ModelPagesList.Items.Count - 1; }
                        else { ModelPagesList.Items.RemoveAt(selIndex); ModelPagesList.SelectedIndex = selIndex; }
                    }
                    ModelPagesList.ScrollIntoView(ModelPagesList.SelectedItem);
                }

            }
            catch (Exception e_iud) { MessageBox.Show(e_iud.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Swaps the selected entry with the one above it by removing and reinserting it, then
        /// selects it again by object; the first entry and no selection (-1) do nothing.
        /// </summary>
        private void MoveUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int currIndex = ModelPagesList.SelectedIndex;
                object item;
                if (currIndex > 0) { item = ModelPagesList.SelectedItem; ModelPagesList.Items.RemoveAt(currIndex); ModelPagesList.Items.Insert(currIndex - 1, item); ModelPagesList.SelectedItem = item; ModelPagesList.ScrollIntoView(ModelPagesList.SelectedItem); }
            }
            catch (Exception e_iud) { MessageBox.Show(e_iud.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Mirrors MoveUp_Click downward; the last entry and no selection are left unchanged.
        /// </summary>
        private void MoveDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int currIndex = ModelPagesList.SelectedIndex;
                object item;
                if (currIndex < ModelPagesList.Items.Count - 1 && currIndex > -1) { item = ModelPagesList.SelectedItem; ModelPagesList.Items.RemoveAt(currIndex); ModelPagesList.Items.Insert(currIndex + 1, item); ModelPagesList.SelectedItem = item; ModelPagesList.ScrollIntoView(ModelPagesList.SelectedItem); }
            }
            catch (Exception e_iud) { MessageBox.Show(e_iud.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Sets the bracket index of the selected entry from IndexTextBox and keeps its start page;
        /// text that is not an integer changes nothing. Example: "Chart[2] - 3" with 5 becomes
        /// "Chart[5] - 3", and with 0 becomes "Chart - 3"; a negative number is appended as typed,
        /// for example "Chart[-1]".
        /// </summary>
        private void ApplyIndex_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ModelPagesList.SelectedItem == null) { return; }
                int num = 0;
                if (int.TryParse(IndexTextBox.Text, out num) == false) return;
                string modeltext = ""; int pos;
                pos = ModelPagesList.SelectedItem.ToString().LastIndexOf(" - ");
                if (pos > 0) { modeltext = ModelPagesList.SelectedItem.ToString().Substring(pos); }
                else { pos = ModelPagesList.SelectedItem.ToString().Length; }
                // modeltext is the " - start" tail, or empty when pos is the full length;
                // modelname below is everything before it.
                modeltext = ModelPagesList.SelectedItem.ToString().Substring(pos);
                string modelname = ModelPagesList.SelectedItem.ToString().Substring(0, pos);
                // Cuts at the last '[' only when both brackets are present, so an existing index
                // is replaced rather than stacked.
                if (modelname.Contains("[") && modelname.Contains("]")) { modelname = modelname.Substring(0, modelname.LastIndexOf('[')); }
                if (Convert.ToInt32(IndexTextBox.Text) != 0) modelname += "[" + IndexTextBox.Text + "]";
                modelname += modeltext;
                int index = ModelPagesList.SelectedIndex;
                ModelPagesList.Items.RemoveAt(index);
                ModelPagesList.Items.Insert(index, modelname);
                ModelPagesList.SelectedIndex = index;
            }
            catch (Exception exp) { MessageBox.Show(exp.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Sets the start page of the selected entry from ValueTextBox and keeps the name and
        /// index. Example: "Chart[1] - 2" with 1 becomes "Chart[1] - 1". Only the exact text "0"
        /// removes the start page, so "00" is appended as "00".
        /// </summary>
        private void ApplyValue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ModelPagesList.SelectedItem == null) { return; }
                int num = 0;
                if (int.TryParse(ValueTextBox.Text, out num) == false) return;               
                int pos = ModelPagesList.SelectedItem.ToString().LastIndexOf(" - ");
                if (pos <= 0)
                {
                    int len = ModelPagesList.SelectedItem.ToString().Length;
                    pos = len;
                }
                string modelname = ModelPagesList.SelectedItem.ToString().Substring(0, pos);
                if (ValueTextBox.Text != "0") modelname += " - " + ValueTextBox.Text;
                int index = ModelPagesList.SelectedIndex;
                ModelPagesList.Items.RemoveAt(index);
                ModelPagesList.Items.Insert(index, modelname);
                ModelPagesList.SelectedIndex = index;
            }
            catch (Exception exp) { MessageBox.Show(exp.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Clears the box as soon as it holds an integer greater than 2, so typed values are
        /// limited to 2 or less. The clear itself raises TextChanged again, which suppressEvents
        /// makes this handler skip.
        /// </summary>
        private void ValueTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (suppressEvents == true) return;
            int enteredValue;
            if (int.TryParse(ValueTextBox.Text, out enteredValue) && enteredValue > 2) { suppressEvents = true; ValueTextBox.Text = ""; suppressEvents = false; }
        }
        /// <summary>
        /// Double-clicking an entry removes it, but only when AncestorTypeName reports the click's
        /// original source inside a ListBoxItem, so double-clicks elsewhere in the list do nothing.
        /// </summary>
        private void ModelPagesList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (ModelPagesList.SelectedItem == null) { return; }
                if (ArrayHelpers.AncestorTypeName<ListBoxItem>(e.OriginalSource as DependencyObject) == "ListBoxItem")
                {
                    RemovePage_Click((object)sender, (RoutedEventArgs)e);
                }
            }
            catch (Exception e_iud) { MessageBox.Show(e_iud.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Refills the available pages for the chosen package. A name found nowhere in
        /// packageTypeNames passes package number 0 to FillAvailablePages.
        /// </summary>
        private void PackageSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressEvents == true) return;
            byte imodel; byte packNo = 0;
            try
            {
                for (imodel = 0; imodel < GlobalState.InstalledPackageTypes.Length; imodel++)
                {
                    if (packageTypeNames[imodel].Trim() == PackageSelector.SelectedItem.ToString()) { packNo = GlobalState.InstalledPackageTypes[imodel]; break; }
                }
                FillAvailablePages(packNo);
            }
            catch (Exception e_iud) { MessageBox.Show(e_iud.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Returns the page names of one package joined with ',', or an empty string after an
        /// error. It first rebuilds packageNames from the "PrnPackageNm3" resource, which is
        /// indexed by package number minus one. Example: installed types {2,4} take results[1] and
        /// results[3], with leading blanks trimmed.
        /// </summary>
        private string GetPageNames(byte packNo)
        {
            try
            {
                string itemweight = string.Empty;
                string[] results = GlobalState.ExpandTemplateSegments(resourceManager.GetString("PrnPackageNm3"), ref resourceManager);
                string[] loopcount = new string[GlobalState.InstalledPackageTypes.Length];
                for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
                {
                    loopcount[i] = results[GlobalState.InstalledPackageTypes[i] - 1].TrimStart();
                }
                packageNames = loopcount;
                byte pa;
                for (pa = 0; pa < GlobalState.InstalledPackageTypes.Length; pa++)
                {
                    // The PageMaster query matches its PackageNo column against this package name
                    // text, not against the number; an uninstalled packNo leaves the name empty.
                    if (GlobalState.InstalledPackageTypes[pa] == packNo) { itemweight = packageNames[pa]; break; }
                }
                string strQuery = "";
                strQuery = "Select distinct [PageName] from [PageMaster] where PackageNo like '" + SqlText(itemweight) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
                DataRow[] dr = DallaRa.DBModule.GetDataTable(strQuery, "LeoMaster", true).Select();
                string sep = ",";
                // Joins the PageName values of every returned row; FillAvailablePages splits on
                // the same ',' character.
                string mod = string.Join<object>(sep, dr.Select(r => r["PageName"]));
                return mod;
            }
            catch (Exception e) { MessageBox.Show(e.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
            return string.Empty;
        }
        /// <summary>
        /// Replaces AvailablePagesList with the package's pages in query order and selects the
        /// first, so AddPage_Click has something to add right away.
        /// </summary>
        internal void FillAvailablePages(byte packNo)
        {
            try
            {
                AvailablePagesList.Items.Clear();
                string modyy = GetPageNames(packNo);
                Action<string> addPage = (pg) => { AvailablePagesList.Items.Add(pg); };
                Array.ForEach(modyy.Split(new char[] { ',' }), addPage);
                AvailablePagesList.SelectedIndex = 0;
            }
            catch (Exception e) { MessageBox.Show(e.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Saves the list for PageList use and then closes. It works like the add-or-overwrite part
        /// of SaveButton_Click, but the name always gets the "~" prefix (for example "A" becomes
        /// "~A" and "~A,B" becomes "~A:B"), an existing row is overwritten without asking, and no
        /// rename path exists. The final name is passed to the enclosing PageList, which is closed
        /// with _prtmode 1.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            string result = string.Empty;
            string result1 = string.Empty;
            byte packNo = 0;
            System.Data.DataTable dt;
            try
            {
                if (ModelPagesList.Items.Count >= 1)
                {
                    for (int r = 0; r < GlobalState.InstalledPackageTypes.Length; r++)
                    {
                        if (packageTypeNames[r].Trim() == selectedPackage) { packNo = GlobalState.InstalledPackageTypes[r]; break; }
                    }
                    string tempvalue;
                    // Unlike Save, the prefix is added even for a single model, so every model
                    // written here starts with "~".
                    tempvalue = "~" + selectedModel.Replace("~", "");
                    tempvalue = tempvalue.Replace(',', ':');
                    int pos = 0;
                    for (int i = 0; i < ModelPagesList.Items.Count; i++)
                    {
                        pos = ModelPagesList.Items[i].ToString().LastIndexOf(" - ");
                        if (pos > 0)
                        {
                            result += ModelPagesList.Items[i].ToString().Substring(0, pos) + ";";
                            result1 += ModelPagesList.Items[i].ToString().Substring(pos + 3) + ";";
                        }
                        else
                        {
                            result += ModelPagesList.Items[i].ToString() + ";";
                            result1 += ";";
                        }
                    }
                    result = result.Substring(0, result.Length - 1);
                    result1 = result1.Substring(0, result1.Length - 1);

                    string saveOrupdate = "";
                    string modelname = "";
                    var modelvalue = DallaRa.DBModule.GetExecuteScalar("Select value from [ModelMaster] where PackageNo=" + packNo + " and ModelName like '" + SqlText(tempvalue) + "'", "LeoMaster", true);
                    string modifydateTime = System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day + " " + System.DateTime.Now.Hour + ":" + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second;
                    DallaRa.DBModule.CreateTable("ModelMaster");
                    if (modelvalue == null)
                    {
                        saveOrupdate = "Add";
                        string[] insertSQL6 = { "Insert into [ModelMaster](PackageNo,ModelName,Value,DisplayFlag,ModifyDate,StartPageNo) Values(", packNo.ToString(), ",'", SqlText(tempvalue), "','", SqlText(result), "',", GlobalState.MinPrintFlag.ToString(), ",'", modifydateTime, "','", SqlText(result1), "')" };
                        string inserrSQL2 = string.Concat(insertSQL6);
                        DallaRa.DBModule.GetExecuteNonQuery(inserrSQL2, "LeoMaster", true);
                        string[] insertSQL = { "Insert into [ModelMaster](PackageNo,ModelName,Value,DisplayFlag,ModifyDate,RecordType,NewName,StartPageNo) Values(", packNo.ToString(), ",'", SqlText(tempvalue), "','", SqlText(result), "',", GlobalState.MinPrintFlag.ToString(), ",'", modifydateTime, "','", saveOrupdate, "','", SqlText(modelname), "','", SqlText(result1), "')" };
                        string insertSQL1 = string.Concat(insertSQL);
                        DallaRa.DBModule.GetExecuteNonQuery(insertSQL1, "LeoUser", true, "LeoStar");
                    }
                    else
                    {
                        saveOrupdate = "Upd";
                        string[] updateSQL6 = { "Update [ModelMaster] Set [value]='", SqlText(result), "',StartPageNo='", SqlText(result1), "',ModifyDate='", modifydateTime, "' where PackageNo=", packNo.ToString(), " and ModelName like '", SqlText(tempvalue), "'" };
                        string updateSQL2 = string.Concat(updateSQL6);
                        DallaRa.DBModule.GetExecuteNonQuery(updateSQL2, "LeoMaster", true);
                        string[] updateSQL = { "Select * from ModelMaster where PackageNo=", packNo.ToString(), " and ModelName like '", SqlText(tempvalue), "'" };
                        string updateSQL1 = string.Concat(updateSQL);
                        dt = DallaRa.DBModule.GetDataTable(updateSQL1, "LeoMaster", true);
                        if (dt.Rows.Count > 0)
                        {
                            string[] insertSQL7 = { "Insert into [ModelMaster](PackageNo,ModelName,Value,DisplayFlag,ModifyDate,RecordType,NewName,StartPageNo) Values(", Convert.ToInt32(dt.Rows[0]["PackageNo"]).ToString(), ",'", SqlText(dt.Rows[0]["ModelName"]), "','", SqlText(dt.Rows[0]["Value"]), "',", dt.Rows[0]["DisplayFlag"].ToString(), ",'", modifydateTime,"','", saveOrupdate, "','", SqlText(modelname), "','", SqlText(dt.Rows[0]["StartPageNo"]), "')" };
                            string insertSQL = string.Concat(insertSQL7);
                            DallaRa.DBModule.GetExecuteNonQuery(insertSQL, "LeoUser", true, "LeoStar");
                        }
                    }
                    // Runs after either write; the ancestor is used without a null check, so with
                    // no PageList ancestor the exception reaches the catch below.
                    PageList aniUserControl1 = ArrayHelpers.FindAncestor<PageList>(this);
                    aniUserControl1.SetModelName(tempvalue);
                    aniUserControl1._prtmode = 1;
                    aniUserControl1.CloseAndApply();
                }
                else { MessageBox.Show("Add atleast 1 Page in the Model"); }
            }
            catch (Exception ype) { MessageBox.Show(ype.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        public byte GetEditMode()
        {
            return editMode;
        }
        /// <summary>
        /// Stores the mode and applies button visibility immediately; selectedModel should already
        /// be set, because ApplyEditMode reads it in mode 1.
        /// </summary>
        public void SetEditMode(byte mode)
        {
            editMode = mode;
            ApplyEditMode();
        }
        /// <summary>
        /// Mode 0 shows Close, Save and Delete and hides OK and Cancel; mode 1 does the opposite,
        /// except that Delete shows only for names starting with "~". Any other mode leaves
        /// visibility as it is.
        /// </summary>
        private void ApplyEditMode()
        {
            try
            {
                if (editMode == 0)
                {
                    CloseButton.Visibility = System.Windows.Visibility.Visible;
                    SaveButton.Visibility = System.Windows.Visibility.Visible;
                    DeleteButton.Visibility = System.Windows.Visibility.Visible;
                    OkButton.Visibility = System.Windows.Visibility.Collapsed;
                    CancelButton.Visibility = System.Windows.Visibility.Collapsed;
                    return;
                }
                if (editMode == 1)
                {
                    CloseButton.Visibility = System.Windows.Visibility.Collapsed;
                    SaveButton.Visibility = System.Windows.Visibility.Collapsed;
                    if (selectedModel.StartsWith("~")) DeleteButton.Visibility = System.Windows.Visibility.Visible;
                    else DeleteButton.Visibility = System.Windows.Visibility.Collapsed;
                    OkButton.Visibility = System.Windows.Visibility.Visible;
                    CancelButton.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch (Exception e) { MessageBox.Show(e.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, for example
        /// "it's" becomes "it''s". Convert.ToString turns a null object into an empty string, which
        /// lets DataRow fields be passed directly.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
        /// <summary>
        /// Double-clicking an available page adds it as AddPage_Click does; the ListBoxItem check
        /// ignores double-clicks outside an entry.
        /// </summary>
        private void AvailablePagesList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (suppressEvents == true || AvailablePagesList.SelectedItem == null) return;
                if (ArrayHelpers.AncestorTypeName<ListBoxItem>(e.OriginalSource as DependencyObject) == "ListBoxItem")
                {
                    AddPage_Click((object)sender, (RoutedEventArgs)e);
                }
            }
            catch (Exception e_iud) { MessageBox.Show(e_iud.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Loads the selected entry's parts into the edit boxes. For "Chart[2] - 3", IndexTextBox
        /// gets 2 and ValueTextBox gets 3. The item count is refreshed here too, since every list
        /// change in this control ends with a selection change.
        /// </summary>
        private void ModelPagesList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (suppressEvents == true || ModelPagesList.SelectedItem == null) return;
                string text = ModelPagesList.SelectedItem.ToString();
                if (text.Contains("["))
                {
                    if (text.Contains("]"))
                    {
                        // Takes the text between the last '[' and the last ']'; if it is not an
                        // integer, IndexTextBox keeps its previous text.
                        string tempvalue = text.Substring(text.LastIndexOf('[') + 1, text.LastIndexOf(']') - text.LastIndexOf('[') - 1);
                        int number = 0;
                        if (int.TryParse(tempvalue, out number) == true)
                        {
                            suppressEvents = true; IndexTextBox.Text = number.ToString(); suppressEvents = false;
                        }
                    }
                    else { suppressEvents = true; IndexTextBox.Text = ""; suppressEvents = false; }
                }
                else { suppressEvents = true; IndexTextBox.Text = ""; suppressEvents = false; }
                text = ModelPagesList.SelectedItem.ToString();
                int pos = text.LastIndexOf(" - ");
                // Suppression here stops ValueTextBox_TextChanged from clearing stored start pages
                // above 2, so loaded values appear as stored.
                suppressEvents = true;
                if (pos > 0)
                {
                    ValueTextBox.Text = text.Substring(text.LastIndexOf(" - ") + 3);
                }
                else ValueTextBox.Text = "";
                suppressEvents = false;
                ItemCountText.Text = " (" + ModelPagesList.Items.Count.ToString() + ")";
            }
            catch (Exception e_iud) { MessageBox.Show(e_iud.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            return;
        }
        /// <summary>
        /// Closes the enclosing PageList with _prtmode 0 and writes nothing to ModelMaster.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try { PageList aniUserControl = ArrayHelpers.FindAncestor<PageList>(this);
                ((PageList)aniUserControl)._prtmode = 0;
                aniUserControl.CloseAndApply(); return;
            }
            catch (Exception ype) { MessageBox.Show(ype.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name); }
        }
        }
}
