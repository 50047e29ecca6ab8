/*
 * Runs a WPF dialog that a caller uses for one of several jobs: defining a table, creating it in a
 * language database and registering it in LeoMaster's LinkedTable and PredictionTableGroup;
 * rebuilding an existing table in a new column order; editing an '@'-joined list of numbered
 * entries that describe language, style, Dasa dates and a '$'-separated rule; or answering small
 * font, chart and hypothesis prompts. The caller reads query, Result and CreatedTableName after
 * Close. blnInit and datechange keep handlers quiet while code fills controls.
 * btnChangeCount_Click must stay in step with LoadCountValues and ApplyRule.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections;
using System.Data;
using System.Windows.Input;
using System.IO;
using System.Resources;
using System.Windows.Media;
using DallaRa;
using Microsoft.Win32;
using System.Diagnostics;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for FrmTableCreate.xaml
    /// </summary>
    public sealed partial class FrmTableCreate : Window
    {
        public FrmTableCreate()
        {
            // Builds the XAML-defined controls only. No list or combo is filled here, so the
            // caller has to run the loading methods, such as SetControlColors,
            // RefreshDatabaseFiles or LoadCountList, before the matching panel is used.
            InitializeComponent();
        }

        /// <summary>
        /// Carries the dialog's output back to the caller: the '@'-joined entry list, a "Font:..."
        /// or "Hyp:..." string, or empty after cancel. Several methods also use it for SQL text
        /// while they run, so its value means something only once the dialog has closed.
        /// </summary>
        public string query;
        /// <summary>
        /// Database that btnApply_Click, btnUpdateContents_Click and btnAddRule_Click work on.
        /// Nothing in this class assigns it. Its first three characters are cut off to name the
        /// LeoMaster column, so it must be at least three characters long.
        /// </summary>
        public string DatabaseName;
        /// <summary>
        /// Stays null unless a CREATE TABLE in btnApply_Click succeeds.
        /// </summary>
        internal string CreatedTableName;
        /// <summary>
        /// btnCompleteCount_Click sets OK and btnRuleCancel_Click sets Cancel. Every other path
        /// that closes the dialog leaves the enum's default value or whatever was set before.
        /// </summary>
        public System.Windows.Forms.DialogResult Result;
        /// <summary>
        /// Name of the existing table that btnAddRule_Click reorders. It is separate from the local
        /// TableName that btnApply_Click and btnUpdateContents_Click build from NameTextBox, which
        /// hides this field inside those methods.
        /// </summary>
        public string TableName;
        /// <summary>
        /// Set while the code fills or changes controls, so that guarded selection and check
        /// handlers return without acting.
        /// </summary>
        bool blnInit;
        /// <summary>
        /// Holds the last schema table fetched by LoadTables or LoadFields. Each call replaces it.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// Column schema of the selected database. LoadColumns and LoadHeaderColumns reload it
        /// before filtering it by TABLE_NAME.
        /// </summary>
        private DataTable dt1;
        /// <summary>
        /// The one list bound as the item source of every slot combo. LoadFields builds a new list,
        /// and combos bound earlier keep the old one until FillColumnCombo binds them again.
        /// </summary>
        ArrayList getTableNames;
        DataTable dtTableNames;
        /// <summary>
        /// Maps entry numbers, counted from 1, to coded entry strings. The numbering is kept
        /// contiguous so btnCompleteCount_Click can walk the keys 1..Count.
        /// </summary>
        private Hashtable countCollections;
        string fieldDelimiter;
        /// <summary>
        /// "Yes" or "No" texts that btnChangeCount_Click writes into the [Prediction Year] and
        /// [Page Index] fields. If never assigned they are null, and concatenation writes them as
        /// empty values.
        /// </summary>
        string PredictionYearStatus;
        string PageIndexStatus;
        /// <summary>
        /// DasaStatus and DasaEndStatus hold "Any", "DOB", "Current" or an empty string. DasaStart
        /// and DasaEnd hold a dd/MM/yyyy date picked or restored for the Any choice. The DOB and
        /// Current radio handlers do not clear them.
        /// </summary>
        string DasaStatus;
        string DasaStart;
        string DasaEndStatus;
        string DasaEnd;
        /// <summary>
        /// Set while a stored date is pushed into a picker, so the picker handlers do not overwrite
        /// DasaStart or DasaEnd.
        /// </summary>
        bool datechange;

        /// <summary>
        /// Fills FontComboBox with a fixed list whose positions btnUpdateContents_Click turns into
        /// stored font codes, so reordering the array changes the codes it writes. It then loads
        /// the group names.
        /// </summary>
        public void LoadFontNames()
        {
            string[] str = { "LeoPalmEng01", "LeoPalmHindi", "LeoPalmHindi01K010", "LeoPalmGuj01", "LeoPalmGuj", "LeoTamil", "LeoTelugu", "LeoBengali01", "LeoPunjabi", "LeoOrriya", "FMBindumathi x" };
            FontComboBox.ItemsSource = null;
            FontComboBox.ItemsSource = str;
            FontComboBox.SelectedIndex = 0;
            LoadFieldStyles();
        }

        /// <summary>
        /// Lists the *.db files in the install DataBase folder whose names start with "Leo" and end
        /// with one of the language names taken from LanguageStrDB in InstalledLanguageNameIndexes order. The
        /// names are sorted and shown without their extension.
        /// </summary>
        public void LoadDatabaseFiles()
        {
            // The returned paths keep the folder text as given, so the file name is taken after
            // the last backslash below.
            string[] langFiles, lang = Directory.GetFiles(GlobalState.InstallFolder + "/DataBase", "*.db");

            ArrayList tab = new ArrayList();
            string file;

            // resourceManager is passed by ref, so ExpandTemplateSegments is able to replace the
            // instance used afterwards.
            System.Resources.ResourceManager resourceManager = GlobalState.SetLanguageByIndex(0);
            String[] Language = GlobalState.ExpandTemplateSegments(resourceManager.GetString("LanguageStrDB"), ref resourceManager);

            string[] langs = new string[GlobalState.InstalledLanguageNameIndexes.Length];

            for (int i = 0; i < GlobalState.InstalledLanguageNameIndexes.Length; i++)
            {
                // InstalledLanguageNameIndexes chooses which entries of the expanded list count.
                // TrimStart removes leading spaces so that EndsWith compares against the bare
                // name.
                langs[i] = Language[GlobalState.InstalledLanguageNameIndexes[i]].TrimStart();
            }

            for (int x = 0; x < lang.Length; x++)
            {
                // Keeps only the file name before the first '.', so "C:\x\LeoHindi.db" becomes
                // "LeoHindi".
                langFiles = lang[x].Split('\\'); file = langFiles[langFiles.Length - 1].Split('.')[0];
                for (int i = 0; i < langs.Length; i++)
                {
                    // break stops at the first language that matches, so a file is listed once
                    // even when two names match its ending.
                    if (file.EndsWith(langs[i]) && file.StartsWith("Leo"))
                    {
                        tab.Add(file);
                        break;
                    }
                }
            }
            // After sorting, the first name in default string order becomes the selected database.
            tab.Sort();
            // blnInit is raised around the rebinding so that any selection handler guarded by it
            // ignores the transient changes.
            blnInit = true;
            DatabaseFileComboBox.ItemsSource = null;
            DatabaseFileComboBox.ItemsSource = tab;
            DatabaseFileComboBox.SelectedIndex = 0;
            blnInit = false;
            // Also fills the column type list, which does not depend on the chosen database.
            LoadGroupTableNames();
        }

        private void LoadGroupTableNames()
        {
            // Each type is appended after the bracketed column name in ColumnListBox, giving
            // "[name] TYPE". SequenceListBox items use the same form, and btnAddRule_Click splits
            // it on spaces.
            string[] types = { "INTEGER", "BLOB", "TEXT" };

            TypeComboBox.ItemsSource = null;
            TypeComboBox.ItemsSource = types;
            // No type is preselected, so btnAddField_Click refuses a column until the user picks a
            // type.
            TypeComboBox.SelectedIndex = -1;
        }

        private void LoadFieldStyles()
        {
            // The group chosen here is written into new PredictionTableGroup rows by
            // btnApply_Click. Existing rows keep their stored group.
            DataTable GroupNameList = DBModule.GetDataTable("Select Distinct GroupName From [PredictionTableGroup] order by GroupName", "LeoMaster", true);
            GroupComboBox.Items.Clear();
            for (int i = 0; i < GroupNameList.Rows.Count; i++)
            {
                GroupComboBox.Items.Add(GroupNameList.Rows[i]["GroupName"].ToString());
            }
            GroupComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Applies theme brushes panel by panel and also loads data. Midway it calls LoadFontNames
        /// and LoadDatabaseFiles, which fill FontComboBox, GroupComboBox, DatabaseFileComboBox and
        /// TypeComboBox. Those combos must be filled before btnApply_Click or
        /// btnUpdateContents_Click reads their selections.
        /// </summary>
        private void SetControlColors()
        {
            TitleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
            NameTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
            ColumnNameTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
            NameLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            ColumnNameLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            TypeLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            AddColumnButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            AddColumnButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            TypeComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            TypeComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            ColumnListBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            ColumnListBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            LinkedLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            ColumnLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            FontComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            FontComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            DatabaseFileComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            DatabaseFileComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            GroupLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            GroupComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            GroupComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            MoveUpButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            MoveUpButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            MoveDownButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            MoveDownButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            RemoveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            RemoveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            UpdateColumnButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            UpdateColumnButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            SaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            SaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            CancelButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            CancelButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            // LoadDatabaseFiles ends by calling LoadGroupTableNames, so the type list for new
            // columns is filled as well.
            LoadFontNames();
            LoadDatabaseFiles();

            // Brushes for the sequence panel, whose list btnAddRule_Click writes back as the
            // table's column order.
            SequenceLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
            SequenceListBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            SequenceListBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            SequenceUpButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            SequenceUpButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            SequenceDownButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            SequenceDownButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            SequenceSaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            SequenceSaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            SequenceCancelButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            SequenceCancelButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

            // Brushes for the rule-options panel used by the numbered entry list.
            OptionsLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
            DatabaseLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            DataTableLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Column1Label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Column2Label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Column3Label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Column4Label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Column5Label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Column6Label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            DatabaseComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            DatabaseComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            TableComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            TableComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column1ComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column1ComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column2ComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column2ComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column3ComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column3ComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column4ComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column4ComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column5ComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column5ComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column6ComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column6ComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column1TextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column1TextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column2TextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column2TextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column3TextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column3TextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column4TextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column4TextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column5TextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column5TextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            Column6TextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            Column6TextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            OkButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            OkButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            FooterCancelButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            FooterCancelButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

            // Brushes for the font and divider prompt that ParseFontSettings and
            // btnDividerAccept_Click work with.
            FontTitleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
            HyphenCaptionLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            PositionLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            ChartLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            FontNameTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            FontNameTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            PositionComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            PositionComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            ChartComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            ChartComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            ApplyChartButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            ApplyChartButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            HelpCancelButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            HelpCancelButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

            // Brushes for the hypothesis prompt that btnHypothesisOk_Click returns.
            HypLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
            HypCaptionLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            HypLinkTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            HypLinkTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            HypOkButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            HypOkButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            HypCancelButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            HypCancelButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

            // Brushes for the controls that pick and edit one numbered entry.
            FileLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            CountComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            CountComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            AddCountButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            AddCountButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            RemoveCountButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            RemoveCountButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            LanguageLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            LanguageComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            LanguageComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);

            HeaderRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            DataRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            PageBreakRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            AdLoopRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            NewParaRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            PredictionYearCheckBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            PageIndexCheckBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            DasaCheckBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);

            HeaderColumnLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            HeaderColumnComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            HeaderColumnComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            DataLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            DataColumnComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            DataColumnComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);

            AlignLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            AlignComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            AlignComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            BoldLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            BoldComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            BoldComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            ItalicLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            ItalicComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            ItalicComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            FontLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);

            // The date pickers take the label foreground rather than the drop-down colours used by
            // the other inputs.
            Date1Label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Date2Label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Date1AnyRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Date1DobRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Date1CurrentRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Date2AnyRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Date2DobRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Date2CurrentRadio.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Date1Picker.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            Date2Picker.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);

            FontTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            FontTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            TableLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            HeaderTableComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
            HeaderTableComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            ClearCountsButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            ClearCountsButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);

            // The six toggle buttons show "1" or "2", which BuildColumnRule stores as each slot's
            // first item.
            Column1ToggleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            Column1ToggleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            Column2ToggleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            Column2ToggleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            Column3ToggleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            Column3ToggleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            Column4ToggleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            Column4ToggleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            Column5ToggleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            Column5ToggleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            Column6ToggleButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
            Column6ToggleButton.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
        }

        /// <summary>
        /// Appends a definition to ColumnListBox. A name of "Sign" with TEXT becomes "[Sign] TEXT".
        /// Both a non-empty name and a chosen type are required; otherwise the click does nothing.
        /// </summary>
        private void btnAddField_Click(object sender, RoutedEventArgs e)
        {
            if (ColumnNameTextBox.Text != "" && TypeComboBox.SelectedItem != null)
            {
                ColumnListBox.Items.Add("[" + ColumnNameTextBox.Text + "] " + TypeComboBox.SelectedItem.ToString());
                // The name box is cleared and focused and the type reset, so the next column
                // starts blank.
                ColumnNameTextBox.Text = "";
                ColumnNameTextBox.Focus();
                TypeComboBox.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Moves the selected column one place up and keeps it selected. The first item does not
        /// move.
        /// </summary>
        private void btnMoveUp_Click(object sender, RoutedEventArgs e)
        {
            if (ColumnListBox.SelectedItem == null) { return; }
            string item = ColumnListBox.SelectedItem.ToString();
            // The target index is taken before removal. With item 3 selected, the item is removed
            // and inserted again at 2.
            int index = ColumnListBox.SelectedIndex - 1;
            if (ColumnListBox.SelectedIndex > 0)
            {
                ColumnListBox.Items.RemoveAt(ColumnListBox.SelectedIndex);
                ColumnListBox.Items.Insert(index, item);
                // Selecting by value finds the moved string again, and ScrollIntoView keeps it
                // visible in a long list.
                ColumnListBox.SelectedItem = item; ColumnListBox.ScrollIntoView(item);
            }
        }

        /// <summary>
        /// Mirror of btnMoveUp_Click, where the last item stays put. With items A B C D and B
        /// selected, removal leaves A C D and inserting at 2 gives A C B D.
        /// </summary>
        private void btnMoveDown_Click(object sender, RoutedEventArgs e)
        {
            if (ColumnListBox.SelectedItem == null) { return; }
            string item = ColumnListBox.SelectedItem.ToString();
            int index = ColumnListBox.SelectedIndex + 1;
            if (ColumnListBox.SelectedIndex < ColumnListBox.Items.Count - 1)
            {
                ColumnListBox.Items.RemoveAt(ColumnListBox.SelectedIndex);
                ColumnListBox.Items.Insert(index, item);
                ColumnListBox.SelectedItem = item; ColumnListBox.ScrollIntoView(item);
            }
        }

        /// <summary>
        /// Creates the typed table in DatabaseName and records it in LinkedTable and
        /// PredictionTableGroup in LeoMaster. Spaces and hyphens in the name become underscores, so
        /// "My-Table 1" becomes "My_Table_1".
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            string TableName = "";
            string ColumnName = "";
            string Value = "";

            if (NameTextBox.Text != "")
            {
                TableName = NameTextBox.Text.Replace(' ', '_').Replace('-', '_');
                // The LeoMaster column is the database name without its first three characters.
                // For example, "LeoHindi" gives "Hindi". The same rule is applied to the chosen
                // language file.
                ColumnName = DatabaseName.Substring(3).Trim();
                Value = DatabaseFileComboBox.SelectedItem.ToString().Substring(3).Trim();
                byte l = GlobalState.LanguageNameToCode(Value);
                // The stored link is "language,code", with the code taken from
                // GlobalState.LanguageNameToCode.
                Value = Value + "," + l.ToString();
                query = "Select count(*) from LinkedTable where [Tables] like '" + SqlText(TableName) + "'";
                // The count is converted with Convert.ToInt32. Zero means the table has no
                // LinkedTable row yet.
                if (Convert.ToInt32(DBModule.GetExecuteScalar(query, "LeoMaster", true)) == 0)
                {
                    // New LinkedTable and group rows are added only when there are columns to
                    // create. An existing row is updated regardless.
                    if (ColumnListBox.Items.Count > 0)
                    {
                        // The row is linked only through this database's column. Other language
                        // columns receive whatever defaults the table defines.
                        query = "insert into LinkedTable([Tables],[" + ColumnName + "]) values('" + SqlText(TableName) + "','" + SqlText(Value) + "')";
                        DBModule.GetExecuteNonQuery(query, "LeoMaster", true);
                    }
                }
                else
                {
                    // Only this database's column is changed, so a table linked from several
                    // databases keeps its other entries.
                    query = "update LinkedTable set " + ColumnName + "='" + SqlText(Value) + "' where [Tables] like '" + SqlText(TableName) + "'";
                    DBModule.GetExecuteNonQuery(query, "LeoMaster", true);
                }

                query = "Select count(*) from [PredictionTableGroup] where [Tables] like '" + SqlText(TableName) + "'";
                if (Convert.ToInt32(DBModule.GetExecuteScalar(query, "LeoMaster", true)) == 0)
                {
                    if (ColumnListBox.Items.Count > 0)
                    {
                        // A new group row marks this database's column 'Y' and stores the chosen
                        // group. LoadTables and LoadHeaderTables later list only tables whose
                        // column is 'Y'.
                        query = "insert into PredictionTableGroup([Tables],[" + ColumnName + "],GroupName) values('" + SqlText(TableName) + "','Y','" + SqlText(GroupComboBox.SelectedItem.ToString()) + "')";
                        DBModule.GetExecuteNonQuery(query, "LeoMaster", true);
                    }
                }
                else
                {
                    // An existing group row keeps its GroupName. Only the flag for this database
                    // is set.
                    query = "update PredictionTableGroup set " + ColumnName + "='Y' where [Tables] like '" + SqlText(TableName) + "'";
                    DBModule.GetExecuteNonQuery(query, "LeoMaster", true);
                }

                ColumnName = "";
                // The items are joined in the order shown, so the move buttons decide the physical
                // column order. "[A] TEXT" and "[B] INTEGER" give "[A] TEXT,[B] INTEGER,".
                for (int i = 0; i < ColumnListBox.Items.Count; i++)
                {
                    ColumnName = ColumnName + ColumnListBox.Items[i].ToString() + ",";
                }
                // Drops the trailing comma from the column list. An empty list stays empty, and
                // the CREATE below then fails and reports the error.
                if (ColumnName.Length > 0)
                {
                    ColumnName = ColumnName.Substring(0, ColumnName.Length - 1);
                }

                // For the example this yields CREATE TABLE [My_Table_1]([A] TEXT,[B] INTEGER). It
                // runs on DatabaseName, whereas the two registry writes above go to LeoMaster.
                query = "CREATE TABLE [" + TableName + "](" + ColumnName + ")";

                try
                {
                    // The LeoMaster rows are written before this CREATE runs, so they are in place
                    // even when the CREATE fails.
                    DBModule.GetExecuteNonQuery(query, DatabaseName, true);
                    System.Windows.MessageBox.Show("Table Created Successfully.");
                    // CreatedTableName is set only when the CREATE succeeds. The dialog closes
                    // either way.
                    CreatedTableName = TableName;
                }
                catch (Exception ex) { System.Windows.MessageBox.Show(ex.Message); }
                // query is emptied before closing, so a caller reading it after this path gets an
                // empty string.
                query = "";
                Close();
            }
            else
            {
                System.Windows.MessageBox.Show("Table Structure is not valid. TableName or ColumnName must not be null.");
            }
        }

        private void btnRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            // Clears only the list of pending columns. Nothing in the database changes.
            ColumnListBox.Items.Clear();
        }

        /// <summary>
        /// Double-clicking a column removes it from the list.
        /// </summary>
        private void lstFields_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (ColumnListBox.SelectedIndex >= 0)
            {
                if (ColumnListBox.Items.Count > 0)
                {
                    if (ColumnListBox.SelectedIndex <= ColumnListBox.Items.Count)
                    {
                        // Removes the selected column definition. Columns already created in a
                        // database are unaffected.
                        ColumnListBox.Items.RemoveAt(ColumnListBox.SelectedIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the LinkedTable entry for this table and database as "language,fontcode". Most
        /// font indexes map to themselves, but index 0 maps to 2, index 9 to 10 and index 10 to 13,
        /// matching the order of names in LoadFontNames.
        /// </summary>
        private void btnUpdateContents_Click(object sender, RoutedEventArgs e)
        {
            string TableName;
            string ColumnName;
            string Values;
            try
            {
                ColumnName = "";
                TableName = "";
                Values = "";

                // The same name conversion as btnApply_Click is used, so the update targets the
                // row that method registered.
                TableName = NameTextBox.Text.Replace(' ', '_').Replace('-', '_');
                ColumnName = DatabaseName.Substring(3).Trim();
                string Language = DatabaseFileComboBox.SelectedItem.ToString().Substring(3).Trim();

                // No branch matches SelectedIndex -1, so with no font selected Values stays empty.
                // It is then shown in the question and, if confirmed, written as an empty string.
                if (FontComboBox.SelectedIndex == 0)
                {
                    Values = Language + ",2";
                }
                else
                {
                    // Indexes 1 to 8 are all written as the index itself. They are only spread
                    // over several branches.
                    if (FontComboBox.SelectedIndex > 0 && FontComboBox.SelectedIndex < 3)
                    {
                        Values = Language + "," + FontComboBox.SelectedIndex.ToString();
                    }
                    else if (FontComboBox.SelectedIndex > 2 && FontComboBox.SelectedIndex < 5)
                    {
                        Values = Language + "," + FontComboBox.SelectedIndex.ToString();
                    }
                    else if (FontComboBox.SelectedIndex == 5)
                    {
                        Values = Language + "," + FontComboBox.SelectedIndex.ToString();
                    }
                    else if (FontComboBox.SelectedIndex == 6)
                    {
                        Values = Language + "," + FontComboBox.SelectedIndex.ToString();
                    }
                    else if (FontComboBox.SelectedIndex == 7)
                    {
                        Values = Language + "," + FontComboBox.SelectedIndex.ToString();
                    }
                    else if (FontComboBox.SelectedIndex == 8)
                    {
                        Values = Language + "," + FontComboBox.SelectedIndex.ToString();
                    }
                    else if (FontComboBox.SelectedIndex == 9)
                    {
                        Values = Language + ",10";
                    }
                    else if (FontComboBox.SelectedIndex == 10)
                    {
                        Values = Language + ",13";
                    }
                }
                // The update runs only after the user confirms the exact column, value and table
                // in a Yes/No box.
                if (System.Windows.MessageBox.Show("Do you want to update column '" + ColumnName + "' to value '" + Values + "' for table '" + TableName + "'", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Unlike btnApply_Click, this never inserts. If the table has no LinkedTable
                    // row, the update changes nothing.
                    query = "update LinkedTable set " + ColumnName + "='" + SqlText(Values) + "' where [Tables] like '" + SqlText(TableName) + "'";
                    DBModule.GetExecuteNonQuery(query, "LeoMaster", true);
                }
            }
            catch (Exception ex) { System.Windows.MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Same move logic as btnMoveUp_Click, applied to SequenceListBox, whose order
        /// btnAddRule_Click writes into the table.
        /// </summary>
        private void btnRuleMoveUp_Click(object sender, RoutedEventArgs e)
        {
            if (SequenceListBox.SelectedItem == null) { return; }
            string item = SequenceListBox.SelectedItem.ToString();
            int index = SequenceListBox.SelectedIndex - 1;
            if (SequenceListBox.SelectedIndex > 0)
            {
                SequenceListBox.Items.RemoveAt(SequenceListBox.SelectedIndex);
                SequenceListBox.Items.Insert(index, item);
                SequenceListBox.SelectedItem = item; SequenceListBox.ScrollIntoView(item);
            }
        }

        /// <summary>
        /// Same move logic as btnMoveDown_Click, applied to SequenceListBox.
        /// </summary>
        private void btnRuleMoveDown_Click(object sender, RoutedEventArgs e)
        {
            if (SequenceListBox.SelectedItem == null) { return; }
            string item = SequenceListBox.SelectedItem.ToString();
            int index = SequenceListBox.SelectedIndex + 1;
            if (SequenceListBox.SelectedIndex < SequenceListBox.Items.Count - 1)
            {
                SequenceListBox.Items.RemoveAt(SequenceListBox.SelectedIndex);
                SequenceListBox.Items.Insert(index, item);
                SequenceListBox.SelectedItem = item; SequenceListBox.ScrollIntoView(item);
            }
        }

        /// <summary>
        /// Rewrites the table so its physical column order matches SequenceListBox. It creates
        /// [Temp1] in the new order, copies every row across, renames the old table to TEMP and
        /// Temp1 to the table's name, then drops TEMP. The steps must run in this order: the old
        /// table has to be renamed out of the way before Temp1 can take its name.
        /// </summary>
        private void btnAddRule_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is first shown modally as a Yes/No question. Then it is reused: the
            // button panel is hidden and the group box with the progress bar is shown during the
            // copy.
            ProgressDialog2 f_AB = new ProgressDialog2();
            f_AB.groupBox.Visible = false;
            f_AB.buttonPanel.Visible = true;
            f_AB.SetLayoutMode(1);
            f_AB.ShowYesNoButtons();
            f_AB.Text = "Question"; f_AB.messageLabel.Text = "Change the sequence permanently?";
            if (f_AB.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    // Each SequenceListBox item is a column definition of the form "[Name] TYPE",
                    // so joining the items with commas gives the column list for CREATE TABLE.
                    string DelValues = "";
                    for (int i = 0; i < SequenceListBox.Items.Count; i++)
                    {
                        DelValues = DelValues + SequenceListBox.Items[i].ToString() + ",";
                    }
                    // Drops the trailing comma. An empty SequenceListBox leaves nothing to trim,
                    // so Substring throws and the catch below reports the message.
                    DelValues = DelValues.Substring(0, DelValues.Length - 1);
                    // [Temp1] is created in DatabaseName. If a table of that name already exists,
                    // this CREATE throws, the catch shows the message and nothing else runs.
                    string query1 = "Create Table [Temp1](" + DelValues + ")", query2;
                    DBModule.GetExecuteNonQuery(query1, DatabaseName, true);
                    // Every row of the table being reordered is read into memory before any
                    // insert.
                    query = "Select * from [" + TableName + "]";
                    DataTable dtValues = DBModule.GetDataTable(query, DatabaseName, true);
                    DelValues = "";
                    query1 = "";
                    query2 = "";
                    string dtCol = "";
                    f_AB.progressBar.Minimum = 0;
                    // A table with no rows skips the copy loop and goes straight to the renames.
                    f_AB.progressBar.Maximum = dtValues.Rows.Count;
                    f_AB.progressBar.Value = 0;
                    f_AB.Text = "Running Process..";
                    f_AB.buttonPanel.Visible = false;
                    f_AB.groupBox.Visible = true;
                    f_AB.SetLayoutMode(0);
                    f_AB.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    // Show is not modal, so the copy loop below runs while the progress window
                    // stays on screen.
                    f_AB.Show();
                    // Rows are copied one at a time through @p0..@pN parameters, so values of any
                    // type, including byte arrays, are never pasted into the SQL text.
                    for (int n = 0; n < dtValues.Rows.Count; n++)
                    {
                        query1 = "insert into [TEMP1](";
                        DelValues = ""; query2 = "";
                        for (int m = 0; m < SequenceListBox.Items.Count; m++)
                        {
                            // The first space-separated token is the bracketed column name. For
                            // "[Sign] TEXT" that is "[Sign]".
                            dtCol = SequenceListBox.Items[m].ToString().Split(' ')[0];
                            DelValues = DelValues + dtCol + ",";
                            // Parameter names follow slot order. For two items the statement is
                            // "insert into [TEMP1]( [Sign],[House]) values(@p0,@p1)".
                            query2 = query2 + "@p" + m.ToString() + ",";
                        }
                        DelValues = DelValues.Substring(0, DelValues.Length - 1);
                        query2 = query2.Substring(0, query2.Length - 1);
                        query1 = query1 + " " + DelValues + ") values(" + query2 + ")";
                        // Param[m] and PValues[m] are matched by position to @pm in the statement
                        // text.
                        string[] Param = new string[SequenceListBox.Items.Count];
                        for (int m = 0; m < SequenceListBox.Items.Count; m++)
                        {
                            dtCol = "@p" + m.ToString();
                            Param[m] = dtCol;
                        }
                        object[] PValues = new object[SequenceListBox.Items.Count];
                        for (int m = 0; m < SequenceListBox.Items.Count; m++)
                        {
                            // The brackets are stripped here because DataRow indexing takes the
                            // bare column name. For "[Sign] TEXT" that is "Sign".
                            dtCol = SequenceListBox.Items[m].ToString().Split(' ')[0].Replace("[", "").Replace("]", "");
                            // The second token is the declared type. BLOB columns are cast to
                            // byte[] so the parameter carries binary data.
                            if (SequenceListBox.Items[m].ToString().Split(' ')[1].ToLower() != "blob")
                            {
                                PValues[m] = dtValues.Rows[n][dtCol];
                            }
                            else
                            {
                                // DBNull is kept as is. Any other value is cast to byte[], and if
                                // the stored value is not binary the cast throws, which ends the
                                // copy through the outer catch.
                                PValues[m] = dtValues.Rows[n][dtCol] == DBNull.Value ? (object)DBNull.Value : (byte[])dtValues.Rows[n][dtCol];
                            }
                        }
                        // The parameterised overload of GetExecuteNonQuery takes the names and
                        // values as two parallel arrays.
                        DBModule.GetExecuteNonQuery(query1, Param, PValues, DatabaseName, true);
                        // The progress maximum equals the row count, so after the last row the
                        // value reaches the maximum exactly.
                        f_AB.progressBar.Value = n + 1;
                    }
                    // If an earlier insert throws, control jumps to the outer catch before these
                    // renames. In that case the original table keeps its name and [Temp1] is left
                    // in the database.
                    query = "ALTER TABLE [" + TableName + "] RENAME TO TEMP"; DBModule.GetExecuteNonQuery(query, DatabaseName, true);
                    query = "ALTER TABLE [TEMP1] RENAME TO [" + TableName + "]"; DBModule.GetExecuteNonQuery(query, DatabaseName, true);
                    // A failure to drop the renamed old table is ignored. The reordered copy
                    // already holds the table's name at this point.
                    try
                    {
                        query = "drop table [TEMP]"; DBModule.GetExecuteNonQuery(query, DatabaseName, true);
                    }
                    catch (Exception) { }
                    f_AB.Close();
                    f_AB.Dispose();
                    System.Windows.MessageBox.Show("Complete......");
                    // The form closes without setting Result, so Result keeps its earlier value.
                    this.Close();
                }
                catch (Exception ex) { System.Windows.MessageBox.Show(ex.Message); }
            }
        }

        /// <summary>
        /// Cancel path for the sequence panel. Result becomes Cancel and query is emptied, so the
        /// caller reads no output.
        /// </summary>
        private void btnRuleCancel_Click(object sender, RoutedEventArgs e)
        {
            Result = System.Windows.Forms.DialogResult.Cancel;
            query = "";
            Close();
        }

        /// <summary>
        /// Does the same file scan as LoadDatabaseFiles, but always reads the language names from
        /// the English resources. It then fills the options combos in a fixed order: the tables and
        /// header tables need DatabaseComboBox already selected.
        /// </summary>
        public void RefreshDatabaseFiles()
        {
            // The file scan repeats LoadDatabaseFiles line for line. Only the resource source of
            // the language names differs.
            string[] langFiles, lang = Directory.GetFiles(GlobalState.InstallFolder + "/DataBase", "*.db");

            ArrayList tab = new ArrayList();
            string file;

            // resourceManager is passed by ref below, so ExpandTemplateSegments is able to replace
            // this English instance.
            System.Resources.ResourceManager resourceManager = GlobalState.GetLanguageResourceManager("English");
            String[] Language = GlobalState.ExpandTemplateSegments(resourceManager.GetString("LanguageStrDB"), ref resourceManager);

            string[] langs = new string[GlobalState.InstalledLanguageNameIndexes.Length];

            for (int i = 0; i < GlobalState.InstalledLanguageNameIndexes.Length; i++)
            {
                langs[i] = Language[GlobalState.InstalledLanguageNameIndexes[i]].TrimStart();
            }

            for (int x = 0; x < lang.Length; x++)
            {
                langFiles = lang[x].Split('\\'); file = langFiles[langFiles.Length - 1].Split('.')[0];
                for (int i = 0; i < langs.Length; i++)
                {
                    if (file.EndsWith(langs[i]) && file.StartsWith("Leo"))
                    {
                        tab.Add(file);
                        break;
                    }
                }
            }
            tab.Sort();
            blnInit = true;
            DatabaseComboBox.ItemsSource = null;
            DatabaseComboBox.ItemsSource = tab;
            DatabaseComboBox.SelectedIndex = 0;
            blnInit = false;
            // The style combos are filled first. LoadFields must run before LoadTables, because
            // LoadTables reaches LoadColumns, which binds getTableNames into each visible slot.
            LoadBoldItalic();
            LoadAlignments();
            LoadName();
            LoadFields();
            LoadTables();
            // LoadHeaderTables runs last, once DatabaseComboBox has a selection, and loads its
            // header columns and data values itself.
            LoadHeaderTables();
        }

        /// <summary>
        /// Lists the tables whose PredictionTableGroup flag is 'Y' for the selected database. The
        /// flag column is the database name without its first three characters.
        /// </summary>
        private void LoadTables()
        {
            // dt receives the database's table schema. The list shown below comes from LeoMaster,
            // not from this schema.
            dt = DBModule.GetDataTableSchema("Tables", DatabaseComboBox.SelectedItem.ToString(), true);
            blnInit = true;
            ArrayList tables = new ArrayList();
            // For "LeoHindi" the query filters on column [Hindi]. The same Substring(3) rule is
            // used by btnApply_Click when it sets the flag.
            query = "Select [Tables] from [PredictionTableGroup] where [" + DatabaseComboBox.SelectedItem.ToString().Substring(3) + "]='Y' order by [Tables]";
            DataTable tableList = DBModule.GetDataTable(query, "LeoMaster", true);
            for (int i = 0; i < tableList.Rows.Count; i++)
            {
                tables.Add(tableList.Rows[i]["Tables"].ToString());
            }
            tables.Sort();
            TableComboBox.ItemsSource = null;
            TableComboBox.ItemsSource = tables;
            // blnInit is still true here, so TableComboBox_SelectionChanged ignores this change
            // and LoadColumns is called directly instead.
            TableComboBox.SelectedIndex = 0;
            LoadColumns();
            blnInit = false;
        }

        /// <summary>
        /// Header tables share the data tables' names plus a "_Header" suffix. ApplyRule uses that
        /// suffix to tell the two modes apart.
        /// </summary>
        private void LoadHeaderTables()
        {
            // blnInit keeps HeaderTableComboBox_SelectionChanged quiet while the list is replaced.
            // LoadHeaderColumns is then called directly, as in LoadTables.
            blnInit = true;
            query = "Select [Tables] from [PredictionTableGroup] where [" + DatabaseComboBox.SelectedItem.ToString().Substring(3) + "]='Y' order by [Tables]";
            DataTable tableList = DBModule.GetDataTable(query, "LeoMaster", true);
            ArrayList tables = new ArrayList();
            for (int i = 0; i < tableList.Rows.Count; i++)
            {
                // Data table "Rules" gives "Rules_Header". The names are built here and are not
                // checked against the database schema.
                tables.Add(tableList.Rows[i]["Tables"].ToString() + "_Header");
            }
            tables.Sort();
            HeaderTableComboBox.ItemsSource = null;
            HeaderTableComboBox.ItemsSource = tables;
            HeaderTableComboBox.SelectedIndex = 0;
            LoadHeaderColumns();
            blnInit = false;
        }

        /// <summary>
        /// The column-value choices are PlanetTypeNames followed by OutputFieldNames. Every slot
        /// combo shares this one list.
        /// </summary>
        private void LoadFields()
        {
            // dt is overwritten with LeoMaster's column schema. The slot choices themselves come
            // only from the two GlobalState arrays.
            dt = DBModule.GetDataTableSchema("Columns", "LeoMaster", true);
            getTableNames = new ArrayList();

            // An1 adds one name to the list. It is handed to ArrayHelpers.ForEachItem once for
            // each source array.
            Action<string> An1 = (str) =>
            {
                getTableNames.Add(str.ToString());
            };

            ArrayHelpers.ForEachItem(GlobalState.PlanetTypeNames, An1);
            // Planet type names come first, so index 0, which FillColumnCombo selects, is the
            // first entry of PlanetTypeNames.
            ArrayHelpers.ForEachItem(GlobalState.OutputFieldNames, An1);
        }

        private void TableComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A user change reloads the slots for the new table. Changes made while a list is
            // being filled are skipped through blnInit.
            if (blnInit == true) { return; }
            LoadColumns();
        }

        private void HeaderTableComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (blnInit == true) { return; }
            LoadHeaderColumns();
        }

        private void DatabaseComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (blnInit == true) { return; }
            // Both table lists depend on this database's flag column in PredictionTableGroup, so
            // both are rebuilt.
            LoadHeaderTables();
            LoadTables();
        }

        /// <summary>
        /// Shows one slot per column of the selected table that is neither blob nor text, in schema
        /// order. Only six slots exist, so any further columns get none.
        /// </summary>
        private void LoadColumns()
        {
            // The column schema is fetched again on every call and then filtered to the selected
            // table.
            dt1 = DBModule.GetDataTableSchema("Columns", DatabaseComboBox.SelectedItem.ToString(), true);
            int column = 0;
            // Without a TABLE_NAME column nothing is hidden or shown, so the slots from the
            // previous table stay as they were.
            if (dt1.Columns.Contains("TABLE_NAME"))
            {
                DataRow[] rows = dt1.Select("TABLE_NAME='" + TableComboBox.SelectedItem.ToString() + "'");
                // All slots are hidden first so that slots left over from a previously chosen
                // wider table do not stay visible.
                HideColumnControls();
                for (int i = 0; i < rows.Length; i++)
                {
                    // The comparison is exact and case-sensitive, so only types reported as
                    // lower-case "blob" or "text" are skipped.
                    if (rows[i]["DATA_TYPE"].ToString() != "blob" && rows[i]["DATA_TYPE"].ToString() != "text")
                    {
                        // column counts only the columns given a slot. For columns (id integer,
                        // note text, year integer), id takes slot 1 and year takes slot 2.
                        switch (column)
                        {
                            case 0:
                                Column1Label.Visibility = System.Windows.Visibility.Visible;
                                Column1ComboBox.Visibility = System.Windows.Visibility.Visible;
                                Column1ToggleButton.Visibility = System.Windows.Visibility.Visible;
                                Column1Label.Text = rows[i]["COLUMN_NAME"].ToString();
                                // FillColumnCombo leaves the slot's text box collapsed by
                                // HideColumnControls. It appears only after a later selection
                                // change made outside a fill.
                                FillColumnCombo(ref Column1ComboBox, ref Column1TextBox);
                                break;
                            case 1:
                                Column2Label.Visibility = System.Windows.Visibility.Visible;
                                Column2ComboBox.Visibility = System.Windows.Visibility.Visible;
                                Column2ToggleButton.Visibility = System.Windows.Visibility.Visible;
                                Column2Label.Text = rows[i]["COLUMN_NAME"].ToString();
                                FillColumnCombo(ref Column2ComboBox, ref Column2TextBox);
                                break;
                            case 2:
                                Column3Label.Visibility = System.Windows.Visibility.Visible;
                                Column3ComboBox.Visibility = System.Windows.Visibility.Visible;
                                Column3ToggleButton.Visibility = System.Windows.Visibility.Visible;
                                Column3Label.Text = rows[i]["COLUMN_NAME"].ToString();
                                FillColumnCombo(ref Column3ComboBox, ref Column3TextBox);
                                break;
                            case 3:
                                Column4Label.Visibility = System.Windows.Visibility.Visible;
                                Column4ComboBox.Visibility = System.Windows.Visibility.Visible;
                                Column4ToggleButton.Visibility = System.Windows.Visibility.Visible;
                                Column4Label.Text = rows[i]["COLUMN_NAME"].ToString();
                                FillColumnCombo(ref Column4ComboBox, ref Column4TextBox);
                                break;
                            case 4:
                                Column5Label.Visibility = System.Windows.Visibility.Visible;
                                Column5ComboBox.Visibility = System.Windows.Visibility.Visible;
                                Column5ToggleButton.Visibility = System.Windows.Visibility.Visible;
                                Column5Label.Text = rows[i]["COLUMN_NAME"].ToString();
                                FillColumnCombo(ref Column5ComboBox, ref Column5TextBox);
                                break;
                            case 5:
                                Column6Label.Visibility = System.Windows.Visibility.Visible;
                                Column6ComboBox.Visibility = System.Windows.Visibility.Visible;
                                Column6ToggleButton.Visibility = System.Windows.Visibility.Visible;
                                Column6Label.Text = rows[i]["COLUMN_NAME"].ToString();
                                FillColumnCombo(ref Column6ComboBox, ref Column6TextBox);
                                break;
                        }
                        column++;
                    }
                }
            }
        }

        /// <summary>
        /// Header columns exclude TableInfo. Data choices are the TableInfo values of the header
        /// table's rows, apart from the TableFont, Encoding and Vars rows.
        /// </summary>
        private void LoadHeaderColumns()
        {
            dt1 = DBModule.GetDataTableSchema("Columns", DatabaseComboBox.SelectedItem.ToString(), true);
            if (dt1.Columns.Contains("TABLE_NAME"))
            {
                // Header columns other than TableInfo become the choices of HeaderColumnComboBox.
                // blnInit keeps guarded handlers quiet while Items is cleared and refilled.
                blnInit = true;
                HeaderColumnComboBox.Items.Clear();
                DataRow[] rows = dt1.Select("TABLE_NAME='" + HeaderTableComboBox.SelectedItem.ToString() + "'");
                for (int i = 0; i < rows.Length; i++)
                {
                    if (rows[i]["COLUMN_NAME"].ToString() != "TableInfo")
                    {
                        HeaderColumnComboBox.Items.Add(rows[i]["COLUMN_NAME"].ToString());
                    }
                }
                HeaderColumnComboBox.SelectedIndex = 0;
                blnInit = false;
            }
            // This part runs even when the TABLE_NAME check above fails. It reads every row of the
            // header table from the selected database.
            query = "Select * from [" + HeaderTableComboBox.SelectedItem.ToString() + "]";
            DataTable headerValues = DBModule.GetDataTable(query, DatabaseComboBox.SelectedItem.ToString(), true);
            blnInit = true;
            DataColumnComboBox.Items.Clear();
            for (int i = 0; i < headerValues.Rows.Count; i++)
            {
                // Each header table is expected to have a TableInfo column, since every row is
                // read through it.
                if (headerValues.Rows[i]["TableInfo"].ToString() != "TableFont" && headerValues.Rows[i]["TableInfo"].ToString() != "Encoding" && headerValues.Rows[i]["TableInfo"].ToString() != "Vars")
                {
                    DataColumnComboBox.Items.Add(headerValues.Rows[i]["TableInfo"].ToString());
                }
            }
            DataColumnComboBox.SelectedIndex = 0;
            blnInit = false;
        }

        /// <summary>
        /// Collapsed also frees the layout space, unlike the Hidden state that the slot selection
        /// handlers give text boxes.
        /// </summary>
        private void HideColumnControls()
        {
            Column1ToggleButton.Visibility = Column2ToggleButton.Visibility = Column3ToggleButton.Visibility = Column4ToggleButton.Visibility = Column5ToggleButton.Visibility = Column6ToggleButton.Visibility = System.Windows.Visibility.Collapsed;
            Column1Label.Visibility = Column2Label.Visibility = Column3Label.Visibility = Column4Label.Visibility = Column5Label.Visibility = Column6Label.Visibility = System.Windows.Visibility.Collapsed;
            Column1ComboBox.Visibility = Column2ComboBox.Visibility = Column3ComboBox.Visibility = Column4ComboBox.Visibility = Column5ComboBox.Visibility = Column6ComboBox.Visibility = System.Windows.Visibility.Collapsed;
            Column1TextBox.Visibility = Column2TextBox.Visibility = Column3TextBox.Visibility = Column4TextBox.Visibility = Column5TextBox.Visibility = Column6TextBox.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// The slot starts on the first list item with its text cleared. blnInit keeps the
        /// selection handler from changing the text box's visibility during the fill.
        /// </summary>
        private void FillColumnCombo(ref ComboBox comboBox, ref TextBox textBox)
        {
            blnInit = true;
            comboBox.ItemsSource = null;
            comboBox.ItemsSource = getTableNames;
            // With ItemsSource bound, index 0 is the first planet type name from LoadFields.
            comboBox.SelectedIndex = 0;
            blnInit = false;
            textBox.Text = "";
        }

        /// <summary>
        /// Encodes each visible column slot as "toggle:[column]:field:text" and joins the slots
        /// with '$'. For example, "1:[Sign]:Sun:" followed by "$2:[House]:Moon:x". ApplyRule relies
        /// on the slots appearing in the order 1 to 6 and on the toggle being the first item.
        /// </summary>
        private string BuildColumnRule()
        {
            string str = "";
            if (Column1ComboBox.Visibility == System.Windows.Visibility.Visible)
            {
                // The toggle content is always "1" or "2", set by the ColumnNToggleButton_Click
                // handlers, so Convert.ToInt32 succeeds.
                str = Convert.ToInt32(Column1ToggleButton.Content.ToString()) + ":[" + Column1Label.Text + "]:" + Column1ComboBox.SelectedValue.ToString() + ":" + Column1TextBox.Text;
            }
            if (Column2ComboBox.Visibility == System.Windows.Visibility.Visible)
            {
                // LoadColumns makes slots visible from 1 upwards, so a visible later slot means
                // slot 1 is visible as well and the '$' separators never lead the string.
                str = str + "$" + Convert.ToInt32(Column2ToggleButton.Content.ToString()) + ":[" + Column2Label.Text + "]:" + Column2ComboBox.SelectedValue.ToString() + ":" + Column2TextBox.Text;
            }
            if (Column3ComboBox.Visibility == System.Windows.Visibility.Visible)
            {
                str = str + "$" + Convert.ToInt32(Column3ToggleButton.Content.ToString()) + ":[" + Column3Label.Text + "]:" + Column3ComboBox.SelectedValue.ToString() + ":" + Column3TextBox.Text;
            }
            if (Column4ComboBox.Visibility == System.Windows.Visibility.Visible)
            {
                str = str + "$" + Convert.ToInt32(Column4ToggleButton.Content.ToString()) + ":[" + Column4Label.Text + "]:" + Column4ComboBox.SelectedValue.ToString() + ":" + Column4TextBox.Text;
            }
            if (Column5ComboBox.Visibility == System.Windows.Visibility.Visible)
            {
                str = str + "$" + Convert.ToInt32(Column5ToggleButton.Content.ToString()) + ":[" + Column5Label.Text + "]:" + Column5ComboBox.SelectedValue.ToString() + ":" + Column5TextBox.Text;
            }
            if (Column6ComboBox.Visibility == System.Windows.Visibility.Visible)
            {
                str = str + "$" + Convert.ToInt32(Column6ToggleButton.Content.ToString()) + ":[" + Column6Label.Text + "]:" + Column6ComboBox.SelectedValue.ToString() + ":" + Column6TextBox.Text;
            }
            // With no visible slot the result is empty, and BuildRule then yields
            // "$table$database".
            return str;
        }

        /// <summary>
        /// Returns the rule for the chosen mode. Data mode gives the column slots followed by
        /// "$table$database". Header mode gives "data:headerColumn$headerTable$database". The other
        /// modes give a single marker token with no '$'.
        /// </summary>
        private string BuildRule()
        {
            string str = "";
            if (DataRadio.IsChecked.Value)
            {
                // Slot "1:[Sign]:Sun:" with table "Rules" in "LeoHindi" gives
                // "1:[Sign]:Sun:$Rules$LeoHindi".
                str = BuildColumnRule() + "$" + TableComboBox.SelectedItem.ToString() + "$" + DatabaseComboBox.SelectedItem.ToString();
            }
            else if (HeaderRadio.IsChecked.Value)
            {
                // Data "Title" with header column "Text1" gives
                // "Title:Text1$Rules_Header$LeoHindi". ApplyRule tests the "_Header" suffix that
                // LoadHeaderTables added.
                str = DataColumnComboBox.SelectedItem.ToString() + ":" + HeaderColumnComboBox.SelectedItem.ToString() + "$" + HeaderTableComboBox.SelectedItem.ToString() + "$" + DatabaseComboBox.SelectedItem.ToString();
            }
            else if (PageBreakRadio.IsChecked.Value)
            {
                str = "<PageBreak>";
            }
            else if (AdLoopRadio.IsChecked.Value)
            {
                str = "<ADLoop>";
            }
            else
            {
                // NewPara is the fallback when none of the other four radios is checked.
                str = "<NewPara>";
            }
            return str;
        }

        /// <summary>
        /// Reverses BuildRule(). The last '$' part is the database and the part before it is the table.
        /// A table name ending in "_Header" selects header mode; any other name selects data mode.
        /// A lone marker selects page break, AD loop or new paragraph.
        /// </summary>
        private void ApplyRule(string str)
        {
            string[] parts = str.Split('$');
            string[] items = null;
            if (parts.Length > 1)
            {
                // When the stored database differs from the current one, this raises
                // DatabaseComboBox_SelectionChanged, which reloads both table lists for that
                // database before a table is chosen below.
                DatabaseComboBox.SelectedItem = parts[parts.Length - 1];
                if (!parts[parts.Length - 2].EndsWith("_Header"))
                {
                    // If the rule's mode differs from the radio already checked, checking it here
                    // runs that mode's Checked handler, which resets the align, bold and italic
                    // choices.
                    DataRadio.IsChecked = true;
                }
                else
                {
                    HeaderRadio.IsChecked = true;
                }
            }
            else if (parts.Length == 1 && parts[0] == "<PageBreak>")
            {
                // A marker rule leaves the database, table and slot controls untouched.
                PageBreakRadio.IsChecked = true;
            }
            else if (parts.Length == 1 && parts[0] == "<ADLoop>")
            {
                AdLoopRadio.IsChecked = true;
            }
            else if (parts.Length == 1 && parts[0] == "<NewPara>")
            {
                NewParaRadio.IsChecked = true;
            }

            if (DataRadio.IsChecked.Value)
            {
                // The table must be selected and its columns reloaded before the slot values are
                // set. LoadColumns resets every combo to its first item and clears every text box.
                TableComboBox.SelectedItem = parts[parts.Length - 2];
                // LoadColumns is called directly because TableComboBox raises no change when the
                // stored table is already selected, and the slots still have to be reset.
                LoadColumns();
                // Every part before the table and database is one slot, so slot i takes parts[i].
                // Item 1, the column name, is skipped because LoadColumns has already set the
                // labels.
                for (int i = 0; i < parts.Length - 2; i++)
                {
                    // "1:[Sign]:Sun:" splits into "1", "[Sign]", "Sun" and "", so an empty stored
                    // text clears the box.
                    items = parts[i].Split(':');
                    switch (i)
                    {
                        case 0:
                            Column1ToggleButton.Content = items[0];
                            // SelectedItem is set with blnInit false, so the slot's selection
                            // handler runs and shows or hides the text box to match the restored
                            // field.
                            Column1ComboBox.SelectedItem = items[2];
                            Column1TextBox.Text = items[3];
                            break;
                        case 1:
                            Column2ToggleButton.Content = items[0];
                            Column2ComboBox.SelectedItem = items[2];
                            Column2TextBox.Text = items[3];
                            break;
                        case 2:
                            Column3ToggleButton.Content = items[0];
                            Column3ComboBox.SelectedItem = items[2];
                            Column3TextBox.Text = items[3];
                            break;
                        case 3:
                            Column4ToggleButton.Content = items[0];
                            Column4ComboBox.SelectedItem = items[2];
                            Column4TextBox.Text = items[3];
                            break;
                        case 4:
                            Column5ToggleButton.Content = items[0];
                            Column5ComboBox.SelectedItem = items[2];
                            Column5TextBox.Text = items[3];
                            break;
                        case 5:
                            Column6ToggleButton.Content = items[0];
                            Column6ComboBox.SelectedItem = items[2];
                            Column6TextBox.Text = items[3];
                            break;
                    }
                }
                // Returning here keeps the header block from also being run for a data rule.
                return;
            }
            if (HeaderRadio.IsChecked.Value)
            {
                // Setting the header table also raises its change handler when the table differs.
                // LoadHeaderColumns is called directly so the lists are fresh even when it does
                // not.
                HeaderTableComboBox.SelectedItem = parts[parts.Length - 2];
                LoadHeaderColumns();
                // A header rule has one leading part, "data:headerColumn". Only case 0 runs, so
                // it restores both items.
                for (int i = 0; i < parts.Length - 2; i++)
                {
                    items = parts[i].Split(':');
                    switch (i)
                    {
                        case 0:
                            // SelectedItem only matches items already present, so
                            // DataColumnComboBox had to be filled by LoadHeaderColumns first.
                            DataColumnComboBox.SelectedItem = items[0];
                            HeaderColumnComboBox.SelectedItem = items[1];
                            break;
                        case 1:
                            HeaderColumnComboBox.SelectedItem = items[1];
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for callers that open the dialog in header mode. Checking the radio raises
        /// its Checked event, handled by HeaderRadio_Checked, which hides the data panel and sets
        /// the header style defaults.
        /// </summary>
        public void SelectHeaderMode()
        {
            HeaderRadio.IsChecked = true;
            HeaderPanel.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Header mode defaults to Center alignment, Bold Yes and Italic No. These are indexes into
        /// the lists from LoadAlignments and LoadBoldItalic.
        /// </summary>
        private void HeaderRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (HeaderRadio.IsChecked.Value)
            {
                HeaderPanel.Visibility = System.Windows.Visibility.Visible;
                DataPanel.Visibility = System.Windows.Visibility.Collapsed;
                AlignComboBox.SelectedIndex = 2;
                BoldComboBox.SelectedIndex = 0;
                ItalicComboBox.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Data mode defaults to Justify alignment, Bold No and Italic No.
        /// </summary>
        private void DataRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (DataRadio.IsChecked.Value)
            {
                DataPanel.Visibility = System.Windows.Visibility.Visible;
                HeaderPanel.Visibility = System.Windows.Visibility.Collapsed;
                AlignComboBox.SelectedIndex = 3;
                BoldComboBox.SelectedIndex = 1;
                ItalicComboBox.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Marker modes need no table settings, so both panels are collapsed. The style combos keep
        /// their last values.
        /// </summary>
        private void PageBreakRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (PageBreakRadio.IsChecked.Value)
            {
                DataPanel.Visibility = System.Windows.Visibility.Collapsed;
                HeaderPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same as PageBreakRadio_Checked, for the AD loop marker.
        /// </summary>
        private void AdLoopRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (AdLoopRadio.IsChecked.Value)
            {
                DataPanel.Visibility = System.Windows.Visibility.Collapsed;
                HeaderPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same as PageBreakRadio_Checked, for the new paragraph marker.
        /// </summary>
        private void NewParaRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (NewParaRadio.IsChecked.Value)
            {
                DataPanel.Visibility = System.Windows.Visibility.Collapsed;
                HeaderPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void LoadAlignments()
        {
            // HeaderRadio_Checked selects index 2 (Center) and DataRadio_Checked index 3
            // (Justify), so reordering this array changes what those fixed indexes select.
            string[] aligns = { "Left", "Right", "Center", "Justify" };

            blnInit = true;
            AlignComboBox.ItemsSource = null;
            AlignComboBox.ItemsSource = aligns;
            AlignComboBox.SelectedIndex = 0;
            blnInit = false;
        }

        private void LoadBoldItalic()
        {
            // Index 0 is Yes and 1 is No in both combos, the positions that the mode handlers
            // select.
            string[] options = { "Yes", "No" };

            blnInit = true;
            BoldComboBox.Items.Clear();
            // Items are added one by one instead of through ItemsSource. Items.Clear throws while
            // an ItemsSource is bound, and this method clears the combos on each call.
            ArrayHelpers.ForEachItem(options, new Action<string>(AddBoldItem));
            BoldComboBox.SelectedIndex = 0;
            ItalicComboBox.Items.Clear();
            ArrayHelpers.ForEachItem(options, new Action<string>(AddItalicItem));
            ItalicComboBox.SelectedIndex = 0;
            blnInit = false;
        }

        private void LoadName()
        {
            // These texts are the values LoadCountValues assigns to LanguageComboBox.SelectedItem
            // from the first field of each entry.
            string[] types = { "All Language", "English Like", "Hindi Like" };

            blnInit = true;
            LanguageComboBox.Items.Clear();

            Action<string> An1 = (str) =>
            {
                LanguageComboBox.Items.Add(str);
            };

            ArrayHelpers.ForEachItem(types, An1);
            LanguageComboBox.SelectedIndex = 0;
            blnInit = false;
        }

        /// <summary>
        /// Splits the caller's coded string on '@' into numbered entries keyed from 1. For "a@b@c",
        /// the keys are 1→a, 2→b and 3→c. An empty input still yields one entry, keyed 1, holding
        /// an empty string.
        /// </summary>
        public void LoadCountList(string str)
        {
            char[] chrSplit = { '@' }; string[] strYearList = str.Split(chrSplit);
            blnInit = true;

            CountComboBox.Items.Clear();
            // A new Hashtable replaces any earlier list, so calling this again discards unsaved
            // edits.
            countCollections = new Hashtable();

            for (int i = 0; i < strYearList.Length; i++)
            {
                // Keys are stored as int, and every lookup converts to int first. A Hashtable
                // matches boxed keys only when they are of the same type and value.
                countCollections.Add((i + 1), strYearList[i]);
                // The combo lists the same numbers as items, so its SelectedItem converts straight
                // back to a key.
                CountComboBox.Items.Add((i + 1));
            }

            // Setting -1 while blnInit is true, then 0 after clearing it, makes the final change
            // reach cmbCountID_SelectionChanged so entry 1 is loaded into the controls.
            CountComboBox.SelectedIndex = -1;
            blnInit = false;
            CountComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills the controls from the stored entry at this number, using the field layout built in
        /// btnChangeCount_Click. Index 0 is the language, 1 is the mode, 2 to 6 are "label:value"
        /// pairs, 7 is the page index, 8 and 9 are the Dasa start and end, and the last field is
        /// the rule.
        /// </summary>
        private void LoadCountValues(int index)
        {
            // An unknown number is ignored, and the controls keep their current values.
            if (countCollections.Contains(index))
            {
                string c1 = countCollections[index].ToString();
                // StringSplitOptions.None keeps empty fields, so positions stay fixed even when,
                // for example, Font is blank.
                string[] s1 = c1.Split(new string[] { fieldDelimiter }, StringSplitOptions.None);
                // An entry with fewer than two fields is skipped. That includes the empty entry
                // LoadCountList makes from an empty string.
                if (s1.Length < 2) { return; }

                // blnInit stays true while fields are restored, so checkbox handlers that are
                // guarded by blnInit do not overwrite the status strings set here.
                blnInit = true;
                LanguageComboBox.SelectedItem = s1[0];
                // Mode 1 means header and any other number means data. The radio is set before the
                // style fields because its Checked handler resets align, bold and italic to mode
                // defaults, and the stored values below must win.
                if (Convert.ToInt32(s1[1]) == 1)
                {
                    HeaderRadio.IsChecked = true;
                }
                else
                {
                    DataRadio.IsChecked = true;
                }
                // Each style field is "label:value". For "Align:Center", index 1 gives "Center".
                AlignComboBox.SelectedItem = s1[2].Split(':')[1];
                BoldComboBox.SelectedItem = s1[3].Split(':')[1];
                ItalicComboBox.SelectedItem = s1[4].Split(':')[1];
                FontTextBox.Text = s1[5].Split(':')[1];

                c1 = s1[6].Split(':')[1];
                // Only the exact text "Yes" checks the box. Anything else, including an empty
                // value, counts as No.
                if (c1 == "Yes")
                {
                    PredictionYearCheckBox.IsChecked = true;
                    PredictionYearStatus = "Yes";
                }
                else
                {
                    PredictionYearCheckBox.IsChecked = false;
                    PredictionYearStatus = "No";
                }

                // Entries with seven fields or fewer carry no page-index field. In that case
                // PageIndexStatus and the checkbox are left as they were.
                if (s1.Length > 7)
                {
                    c1 = s1[7].Split(':')[1];
                    if (c1 == "Yes")
                    {
                        PageIndexCheckBox.IsChecked = true;
                        PageIndexStatus = "Yes";
                    }
                    else
                    {
                        PageIndexCheckBox.IsChecked = false;
                        PageIndexStatus = "No";
                    }
                }

                // The Dasa fields are read only when there are more than nine fields, meaning both
                // [DasaST] and [DasaEnd] are present ahead of the rule.
                if (s1.Length > 9)
                {
                    c1 = s1[8].Split(':')[1];
                    // Index 2 is the date after the status. For "[DasaST]:DOB:" it is empty and
                    // not used.
                    string date = s1[8].Split(':')[2];
                    // The checkbox is turned on before the status is read. blnInit keeps
                    // chkDasaStart_Checked from resetting both ends to Any and today's date.
                    DasaCheckBox.IsChecked = true;
                    DatePanel.Visibility = System.Windows.Visibility.Visible;
                    if (c1 == "Any")
                    {
                        DasaStatus = "Any";
                        // Stored dates are day/month/year. '-' and '.' are normalised to '/'
                        // first, so "05-03-2020" becomes day 5, month 3, year 2020.
                        date = date.Replace('-', '/').Replace('.', '/');
                        Date1Picker.IsEnabled = true;
                        // datechange suppresses the picker's SelectedDateChanged handler so it
                        // does not rewrite DasaStart while the stored value is being applied.
                        datechange = true;
                        Date1Picker.SelectedDate = new DateTime(Convert.ToInt32(date.Split('/')[2]), Convert.ToInt32(date.Split('/')[1]), Convert.ToInt32(date.Split('/')[0]));
                        datechange = false;
                        DasaStart = date;
                        // Checking the radio also runs radDasaAny_Checked, which is not guarded by
                        // blnInit. It sets the same status and enables the picker again.
                        Date1AnyRadio.IsChecked = true;
                    }
                    else if (c1 == "DOB")
                    {
                        DasaStatus = "DOB";
                        DasaStart = "";
                        Date1Picker.IsEnabled = false;
                        Date1DobRadio.IsChecked = true;
                    }
                    else if (c1 == "Current")
                    {
                        DasaStatus = "Current";
                        DasaStart = "";
                        Date1Picker.IsEnabled = false;
                        Date1CurrentRadio.IsChecked = true;
                    }
                    else
                    {
                        // An unknown or empty start status turns Dasa off and hides the panel, but
                        // the end field below is still read.
                        DasaStatus = "";
                        DasaStart = "";
                        Date1Picker.IsEnabled = false;
                        DasaCheckBox.IsChecked = false;
                        DatePanel.Visibility = System.Windows.Visibility.Collapsed;
                    }

                    // The end field is read the same way, into Date2Picker and the DasaEnd values.
                    c1 = s1[9].Split(':')[1];
                    date = s1[9].Split(':')[2];
                    if (c1 == "Any")
                    {
                        DasaEndStatus = "Any";
                        date = date.Replace('-', '/').Replace('.', '/');
                        Date2Picker.IsEnabled = true;
                        datechange = true;
                        Date2Picker.SelectedDate = new DateTime(Convert.ToInt32(date.Split('/')[2]), Convert.ToInt32(date.Split('/')[1]), Convert.ToInt32(date.Split('/')[0]));
                        datechange = false;
                        DasaEnd = date;
                        Date2AnyRadio.IsChecked = true;
                    }
                    else if (c1 == "DOB")
                    {
                        DasaEndStatus = "DOB";
                        DasaEnd = "";
                        Date2Picker.IsEnabled = false;
                        Date2DobRadio.IsChecked = true;
                    }
                    else if (c1 == "Current")
                    {
                        DasaEndStatus = "Current";
                        DasaEnd = "";
                        Date2Picker.IsEnabled = false;
                        Date2CurrentRadio.IsChecked = true;
                    }
                    else
                    {
                        // Unlike the start field, an unknown end status leaves the checkbox and
                        // the panel as they are.
                        DasaEndStatus = "";
                        DasaEnd = "";
                        Date2Picker.IsEnabled = false;
                    }
                }
                blnInit = false;
                // The rule is applied after blnInit is cleared, so the table and column reloads
                // that ApplyRule triggers run normally.
                ApplyRule(s1[s1.Length - 1]);
            }
        }

        /// <summary>
        /// Builds one entry from the current controls and stores it under the number typed in
        /// CountComboBox. An existing number is overwritten; any other number appends the entry as the next number. Field
        /// order: language, mode (1 = header, 2 = data), Align, Bold, Italic, Font, [Prediction
        /// Year], [Page Index], [DasaST], [DasaEnd], then the rule, all joined by fieldDelimiter.
        /// LoadCountValues reads the fields back by these positions, so the two methods must change
        /// together.
        /// </summary>
        private void btnChangeCount_Click(object sender, RoutedEventArgs e)
        {
            // A non-numeric entry in the editable CountComboBox makes Convert.ToInt32 throw.
            // Nothing here catches it.
            int index = Convert.ToInt32(CountComboBox.Text);
            // A language must be selected here, since its ToString is called directly.
            string str = LanguageComboBox.SelectedItem.ToString() + fieldDelimiter;
            // Header is written as 1 and every other mode, the marker modes included, as 2.
            // LoadCountValues maps anything but 1 back to data.
            if (HeaderRadio.IsChecked.Value)
            {
                str = str + "1" + fieldDelimiter;
            }
            else
            {
                str = str + "2" + fieldDelimiter;
            }
            str = str + "Align:" + AlignComboBox.SelectedItem.ToString() + fieldDelimiter;
            str = str + "Bold:" + BoldComboBox.SelectedItem.ToString() + fieldDelimiter;
            str = str + "Italic:" + ItalicComboBox.SelectedItem.ToString() + fieldDelimiter;
            str = str + "Font:" + FontTextBox.Text + fieldDelimiter;
            // PredictionYearStatus is refreshed from the checkbox here. PageIndexStatus is written
            // as last set by its handler or by LoadCountValues, and if never set it is null and
            // writes as an empty value.
            PredictionYearStatus = PredictionYearCheckBox.IsChecked.Value ? "Yes" : "No";
            str = str + "[Prediction Year]:" + PredictionYearStatus + fieldDelimiter;
            str = str + "[Page Index]:" + PageIndexStatus + fieldDelimiter;
            // The Dasa fields carry two values each, "status:date". For example,
            // "[DasaST]:Any:05/03/2020". With Dasa off, both values are empty, giving
            // "[DasaST]::".
            str = str + "[DasaST]:" + DasaStatus + ":" + DasaStart + fieldDelimiter;
            str = str + "[DasaEnd]:" + DasaEndStatus + ":" + DasaEnd + fieldDelimiter;
            // The rule comes last because it can contain its own '$' and ':' separators.
            // LoadCountValues always takes it from the final position.
            str = str + BuildRule();

            if (!countCollections.Contains(index))
            {
                // The typed number is not kept. With three entries, typing 7 stores the new entry
                // as 4, so the keys stay contiguous.
                index = countCollections.Count + 1;
                // The new number is added to the combo without being selected, so the controls are
                // not reloaded.
                CountComboBox.Items.Add(index);
                countCollections.Add(index, str);
                System.Windows.MessageBox.Show("Added.");
            }
            else
            {
                countCollections[index] = str;
                System.Windows.MessageBox.Show("Updated.");
            }
        }

        /// <summary>
        /// Removes the numbered entry and renumbers the rest so the keys stay contiguous from 1.
        /// btnCompleteCount_Click walks the keys 1..Count and relies on this. For example, removing
        /// 2 from {1,2,3} leaves {1→old 1, 2→old 3}.
        /// </summary>
        private void btnRemoveCount_Click(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("Are you sure to remove this item from list?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The number comes from the combo's text, so a typed number works as well as a
                // chosen one.
                int iRemove = Convert.ToInt32(CountComboBox.Text);

                if (countCollections.Contains(iRemove))
                {
                    // Surviving entries go into hashYears under new keys k counting from 1, then
                    // are copied back in that order.
                    Hashtable hashYears = new Hashtable();
                    int k = 0;
                    blnInit = true;
                    // Clearing the items leaves no selection, and cmbCountID_SelectionChanged
                    // returns on a null item, so the controls are not reloaded.
                    CountComboBox.Items.Clear();
                    // This walk assumes the keys are exactly 1..Count. A key missing in that range
                    // would make countCollections[i] null.
                    for (int i = 1; i <= countCollections.Count; i++)
                    {
                        if (iRemove != i)
                        {
                            k++;
                            hashYears.Add(k, countCollections[i].ToString());
                            CountComboBox.Items.Add(k);
                        }
                    }
                    countCollections.Clear();
                    for (int i = 1; i <= hashYears.Count; i++)
                    {
                        countCollections.Add(i, hashYears[i].ToString());
                    }
                    blnInit = false;
                }
            }
        }

        private void btnClearCount_Click(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("Are you sure to clear all the count list?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // A new empty table replaces the entries. btnCompleteCount_Click would then return
                // an empty query.
                countCollections = new Hashtable();
                CountComboBox.Text = "";
                CountComboBox.Items.Clear();
            }
        }

        /// <summary>
        /// Joins entries 1..Count with '@' into query, the reverse of LoadCountList. For example,
        /// entries a and b give "a@b". The caller reads query and Result once the dialog closes.
        /// </summary>
        private void btnCompleteCount_Click(object sender, RoutedEventArgs e)
        {
            query = "";
            for (int i = 1; i <= countCollections.Count; i++)
            {
                // Indexing directly by i depends on the keys 1..Count that btnChangeCount_Click
                // and btnRemoveCount_Click keep.
                query = query + countCollections[i].ToString() + "@";
            }
            // Removes the trailing '@'. For example, "a@" becomes "a". A result of two characters
            // or fewer keeps its trailing '@'.
            if (query.Length > 2) { query = query.Substring(0, query.Length - 1); }
            Result = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void cmbCountID_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared or reset combo raises this with no item, and the handler returns without
            // loading.
            if (CountComboBox.SelectedItem == null) { return; }
            // Items are the int keys added by LoadCountList and btnChangeCount_Click, so the
            // conversion gives back the same key.
            int index = Convert.ToInt32(CountComboBox.SelectedItem);

            LoadCountValues(index);
        }

        /// <summary>
        /// Only the Checked event is wired to this handler, so clearing the box leaves
        /// PredictionYearStatus at its last value until btnChangeCount_Click reads the box.
        /// </summary>
        private void chkCountYear_Checked(object sender, RoutedEventArgs e)
        {
            if (blnInit == true) { return; }
            // The status is reset to No first and raised to Yes only when the box is checked.
            PredictionYearStatus = "No";
            if (PredictionYearCheckBox.IsChecked.Value == true)
            {
                PredictionYearStatus = "Yes";
                // With Dasa off, checking this box also collapses the date panel.
                if (!DasaCheckBox.IsChecked.Value)
                {
                    DatePanel.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Only the Checked event is wired to this handler, so clearing the box leaves
        /// PageIndexStatus at its last value.
        /// </summary>
        private void chkPageIndexYesNo_Checked(object sender, RoutedEventArgs e)
        {
            if (blnInit == true) { return; }
            // Same pattern as chkCountYear_Checked, for PageIndexStatus.
            PageIndexStatus = "No";
            if (PageIndexCheckBox.IsChecked.Value == true)
            {
                PageIndexStatus = "Yes";
                if (!DasaCheckBox.IsChecked.Value)
                {
                    DatePanel.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The slot's text box is shown only when the chosen value is one of the OutputFieldNames.
        /// Otherwise it is hidden but still keeps its layout space.
        /// </summary>
        private void Column1ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (blnInit == true) { return; }
            bool found = false;
            for (int i = 0; i < GlobalState.OutputFieldNames.Length; i++)
            {
                // SelectedItem is read without a null check, so the combo is expected to hold a
                // selection whenever this fires outside a fill.
                if (Column1ComboBox.SelectedItem.ToString() == GlobalState.OutputFieldNames[i])
                {
                    found = true;
                }
            }
            if (found)
            {
                Column1TextBox.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            Column1TextBox.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Slot 2 version of Column1ComboBox_SelectionChanged.
        /// </summary>
        private void Column2ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (blnInit == true) { return; }
            bool found = false;
            for (int i = 0; i < GlobalState.OutputFieldNames.Length; i++)
            {
                if (Column2ComboBox.SelectedItem.ToString() == GlobalState.OutputFieldNames[i])
                {
                    found = true;
                }
            }
            if (found)
            {
                Column2TextBox.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            Column2TextBox.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Slot 3 version of Column1ComboBox_SelectionChanged.
        /// </summary>
        private void Column3ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (blnInit == true) { return; }
            bool found = false;
            for (int i = 0; i < GlobalState.OutputFieldNames.Length; i++)
            {
                if (Column3ComboBox.SelectedItem.ToString() == GlobalState.OutputFieldNames[i])
                {
                    found = true;
                }
            }
            if (found)
            {
                Column3TextBox.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            Column3TextBox.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Slot 4 version of Column1ComboBox_SelectionChanged.
        /// </summary>
        private void Column4ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (blnInit == true) { return; }
            bool found = false;
            for (int i = 0; i < GlobalState.OutputFieldNames.Length; i++)
            {
                if (Column4ComboBox.SelectedItem.ToString() == GlobalState.OutputFieldNames[i])
                {
                    found = true;
                }
            }
            if (found)
            {
                Column4TextBox.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            Column4TextBox.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Slot 5 version of Column1ComboBox_SelectionChanged.
        /// </summary>
        private void Column5ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (blnInit == true) { return; }
            bool found = false;
            for (int i = 0; i < GlobalState.OutputFieldNames.Length; i++)
            {
                if (Column5ComboBox.SelectedItem.ToString() == GlobalState.OutputFieldNames[i])
                {
                    found = true;
                }
            }
            if (found)
            {
                Column5TextBox.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            Column5TextBox.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Slot 6 version of Column1ComboBox_SelectionChanged.
        /// </summary>
        private void Column6ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (blnInit == true) { return; }
            bool found = false;
            for (int i = 0; i < GlobalState.OutputFieldNames.Length; i++)
            {
                if (Column6ComboBox.SelectedItem.ToString() == GlobalState.OutputFieldNames[i])
                {
                    found = true;
                }
            }
            if (found)
            {
                Column6TextBox.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            Column6TextBox.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Flips the slot's toggle between "1" and "2". Any other content becomes "1" on the next
        /// click. BuildColumnRule stores this value as the slot's first item.
        /// </summary>
        private void Column1ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            if (Column1ToggleButton.Content.ToString() == "1")
            {
                Column1ToggleButton.Content = "2";
            }
            else
            {
                Column1ToggleButton.Content = "1";
            }
        }

        /// <summary>
        /// Slot 2 version of Column1ToggleButton_Click.
        /// </summary>
        private void Column2ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            if (Column2ToggleButton.Content.ToString() == "1")
            {
                Column2ToggleButton.Content = "2";
            }
            else
            {
                Column2ToggleButton.Content = "1";
            }
        }

        /// <summary>
        /// Slot 3 version of Column1ToggleButton_Click.
        /// </summary>
        private void Column3ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            if (Column3ToggleButton.Content.ToString() == "1")
            {
                Column3ToggleButton.Content = "2";
            }
            else
            {
                Column3ToggleButton.Content = "1";
            }
        }

        /// <summary>
        /// Slot 4 version of Column1ToggleButton_Click.
        /// </summary>
        private void Column4ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            if (Column4ToggleButton.Content.ToString() == "1")
            {
                Column4ToggleButton.Content = "2";
            }
            else
            {
                Column4ToggleButton.Content = "1";
            }
        }

        /// <summary>
        /// Slot 5 version of Column1ToggleButton_Click.
        /// </summary>
        private void Column5ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            if (Column5ToggleButton.Content.ToString() == "1")
            {
                Column5ToggleButton.Content = "2";
            }
            else
            {
                Column5ToggleButton.Content = "1";
            }
        }

        /// <summary>
        /// Slot 6 version of Column1ToggleButton_Click.
        /// </summary>
        private void Column6ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            if (Column6ToggleButton.Content.ToString() == "1")
            {
                Column6ToggleButton.Content = "2";
            }
            else
            {
                Column6ToggleButton.Content = "1";
            }
        }

        #region DasaStart

        /// <summary>
        /// Turning Dasa on defaults both ends to Any, which enables both date pickers through their
        /// radio handlers.
        /// </summary>
        private void chkDasaStart_Checked(object sender, RoutedEventArgs e)
        {
            if (blnInit == true) { return; }
            if (DasaCheckBox.IsChecked.Value == true)
            {
                DatePanel.Visibility = System.Windows.Visibility.Visible;
                // Checking the Any radios runs their handlers, which enable both pickers and set
                // the statuses that the next line also assigns.
                Date1AnyRadio.IsChecked = true;
                Date2AnyRadio.IsChecked = true;
                DasaStatus = DasaEndStatus = "Any";
                // A date already chosen is kept. Only an empty picker falls back to today.
                Date1Picker.SelectedDate = Date1Picker.SelectedDate ?? DateTime.Today;
                // In a custom format, '/' stands for the current culture's date separator. That is
                // why LoadCountValues turns '-' and '.' back into '/' before splitting.
                DasaStart = Date1Picker.SelectedDate.Value.ToString("dd/MM/yyyy");
                Date2Picker.SelectedDate = Date2Picker.SelectedDate ?? DateTime.Today;
                DasaEnd = Date2Picker.SelectedDate.Value.ToString("dd/MM/yyyy");
            }
        }

        /// <summary>
        /// Turning Dasa off blanks all four Dasa values, so the saved entry carries empty [DasaST]
        /// and [DasaEnd] fields.
        /// </summary>
        private void chkDasaStart_Unchecked(object sender, RoutedEventArgs e)
        {
            if (blnInit == true) { return; }
            DatePanel.Visibility = System.Windows.Visibility.Collapsed;
            DasaStart = "";
            DasaStatus = "";
            DasaEndStatus = DasaEnd = "";
        }

        private void radDasaAny_Checked(object sender, RoutedEventArgs e)
        {
            // Not guarded by blnInit, so it also runs while LoadCountValues restores an entry. It
            // sets the same status that code assigns.
            if (Date1AnyRadio.IsChecked.Value == true)
            {
                DasaStatus = "Any";
                Date1Picker.IsEnabled = true;
            }
        }

        private void radDasaStartDOB_Checked(object sender, RoutedEventArgs e)
        {
            // DOB and Current keep DasaStart as it was. Only the status and the picker's enabled
            // state change.
            if (Date1DobRadio.IsChecked.Value == true)
            {
                DasaStatus = "DOB";
                Date1Picker.IsEnabled = false;
            }
        }

        private void radDasaStartCurrent_Checked(object sender, RoutedEventArgs e)
        {
            if (Date1CurrentRadio.IsChecked.Value == true)
            {
                DasaStatus = "Current";
                Date1Picker.IsEnabled = false;
            }
        }

        private void radDasaEndAny_Checked(object sender, RoutedEventArgs e)
        {
            // End-side counterpart of radDasaAny_Checked, for DasaEndStatus and Date2Picker.
            if (Date2AnyRadio.IsChecked.Value == true)
            {
                DasaEndStatus = "Any";
                Date2Picker.IsEnabled = true;
            }
        }

        private void radDasaEndDOB_Checked(object sender, RoutedEventArgs e)
        {
            // End-side counterpart of radDasaStartDOB_Checked, which leaves DasaEnd as it was.
            if (Date2DobRadio.IsChecked.Value == true)
            {
                DasaEndStatus = "DOB";
                Date2Picker.IsEnabled = false;
            }
        }

        private void radDasaEndCurrent_Checked(object sender, RoutedEventArgs e)
        {
            // End-side counterpart of radDasaStartCurrent_Checked.
            if (Date2CurrentRadio.IsChecked.Value == true)
            {
                DasaEndStatus = "Current";
                Date2Picker.IsEnabled = false;
            }
        }

        /// <summary>
        /// Stored as dd/MM/yyyy, the form LoadCountValues parses back as day/month/year.
        /// </summary>
        private void dtpDasaStartAnyDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (datechange) { return; }
            DasaStart = Date1Picker.SelectedDate.Value.ToString("dd/MM/yyyy");
        }

        private void dtpDasaEndAnyDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // End-date counterpart. LoadCountValues raises datechange around its own assignment of
            // the picker.
            if (datechange) { return; }
            DasaEnd = Date2Picker.SelectedDate.Value.ToString("dd/MM/yyyy");
        }

        #endregion

        /// <summary>
        /// Opens the manual through the shell with the Open verb, so the file's registered viewer
        /// handles it. A missing file or viewer is reported with the message and this method's
        /// name.
        /// </summary>
        private void btnOpenHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ProcessStartInfo Info = new ProcessStartInfo();
                Info.UseShellExecute = true;
                Info.Verb = "Open";
                Info.CreateNoWindow = true;
                Info.WindowStyle = ProcessWindowStyle.Hidden;
                Info.FileName = GlobalState.InstallFolder + "\\Help\\Manuals\\PredictionCreator.xps";
                System.Diagnostics.Process.Start(Info);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Shows the position choice in place of the chart choice. btnDividerAccept_Click writes
        /// the selected index, not its text, as the Table value.
        /// </summary>
        public void ShowPositionOptions()
        {
            ChartLabel.Visibility = System.Windows.Visibility.Collapsed;
            ChartComboBox.Visibility = System.Windows.Visibility.Collapsed;
            PositionLabel.Visibility = System.Windows.Visibility.Visible;
            PositionComboBox.Visibility = System.Windows.Visibility.Visible;

            string[] positions = { "Default", "Always", "Never" };
            PositionComboBox.ItemsSource = null;
            PositionComboBox.ItemsSource = positions;
            PositionComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Parses the format written by btnDividerAccept_Click, "Font:name$Table:n$Chart:n". A
        /// string without a '$' is ignored, and when the Chart part is missing the chart defaults
        /// to index 0.
        /// </summary>
        public void ParseFontSettings(string str)
        {
            string[] parts = str.Split('$');
            if (parts.Length > 1)
            {
                // For "Font:Arial$Table:2$Chart:1", the font box gets "Arial", the position index
                // 2 and the chart index 1.
                FontNameTextBox.Text = parts[0].Split(':')[1];
                // These indexes need filled combos. ShowPositionOptions and ShowChartOptions
                // rebind and reset their combo to 0, so calling either after this undoes the
                // parse.
                PositionComboBox.SelectedIndex = Convert.ToInt32(parts[1].Split(':')[1]);
                if (parts.Length > 2)
                {
                    ChartComboBox.SelectedIndex = Convert.ToInt32(parts[2].Split(':')[1]);
                }
                else
                {
                    ChartComboBox.SelectedIndex = 0;
                }
            }
        }

        #region Hypothesis

        public void SetHypText(string str)
        {
            // Prefills the hypothesis text, which btnHypothesisOk_Click returns with a "Hyp:"
            // prefix.
            HypLinkTextBox.Text = str;
        }

        #endregion

        /// <summary>
        /// Counterpart of ShowPositionOptions. The chart index chosen here is written as the Chart
        /// value.
        /// </summary>
        public void ShowChartOptions()
        {
            ChartLabel.Visibility = System.Windows.Visibility.Visible;
            ChartComboBox.Visibility = System.Windows.Visibility.Visible;
            PositionLabel.Visibility = System.Windows.Visibility.Collapsed;
            PositionComboBox.Visibility = System.Windows.Visibility.Collapsed;

            string[] Numbers = { "Default", "SouthIndian", "Bengali", "Oriya", "Western" };
            ChartComboBox.ItemsSource = null;
            ChartComboBox.ItemsSource = Numbers;
            ChartComboBox.SelectedIndex = 0;
        }

        private void btnHypothesisOk_Click(object sender, RoutedEventArgs e)
        {
            // Text "abc" gives "Hyp:abc". Result is not set on this path.
            query = "Hyp:" + HypLinkTextBox.Text;
            Close();
        }

        /// <summary>
        /// Returns the font name and the selected indexes, not their texts. ParseFontSettings
        /// restores them by index.
        /// </summary>
        private void btnDividerAccept_Click(object sender, RoutedEventArgs e)
        {
            // A combo with nothing selected has index -1 and is written as "-1". An example result
            // is "Font:Arial$Table:0$Chart:2".
            query = "Font:" + FontNameTextBox.Text + "$Table:" + PositionComboBox.SelectedIndex.ToString() + "$Chart:" + ChartComboBox.SelectedIndex.ToString();
            Close();
        }

        /// <summary>
        /// Callback that ArrayHelpers.ForEachItem gets from LoadBoldItalic.
        /// </summary>
        private void AddBoldItem(string str)
        {
            BoldComboBox.Items.Add(str);
        }

        /// <summary>
        /// Italic counterpart of AddBoldItem.
        /// </summary>
        private void AddItalicItem(string str)
        {
            ItalicComboBox.Items.Add(str);
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' SQL literal. Null becomes
        /// an empty string. Table and column names spliced in as identifiers do not pass through
        /// here.
        /// </summary>
        private static string SqlText(string value)
        {
            // For "it's" the result is "it''s", which reads back as one quote inside the literal.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}

namespace Horoscope
{
    /// <summary>
    /// Fixedpagelayout's name for the column list that the sequence mode shows (SequenceListBox:
    /// one "[name] type" item a column).
    /// </summary>
    public sealed partial class FrmTableCreate
    {
        /// <summary>
        /// Returns the SequenceListBox instance itself, so items added through this property are
        /// the ones btnAddRule_Click reads.
        /// </summary>
        internal ListBox lbx_column { get { return SequenceListBox; } }
    }
}
