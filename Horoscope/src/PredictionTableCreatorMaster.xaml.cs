/*
 * Drives a screen for browsing and editing prediction tables kept in per-language databases whose
 * file names start with "Leo". InitializeControls applies the theme, fills the font and option
 * lists, then loads languages. The chain continues through LoadDbTables and
 * tableComboBox_SelectionChanged. loadHeaders and getRecord read the companion "<table>_Header"
 * table, whose rows are keyed by TableInfo and hold, per content column, the font, encoding, vars
 * flag and notes. loadHeaderColumn turns up to six key columns into combo boxes and loads every
 * row into dtRow; showRow and showConvert3 then decode and render the content blob for the current
 * key values. The isFormLoaded flag is shared by all handlers and silences SelectionChanged events
 * while code changes selections. TableId, dtRow and txtHeaderTable carry the current position
 * between calls.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing.Text;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for PredictionTableCreatorMaster.xaml
    /// </summary>
    public sealed partial class PredictionTableCreatorMaster : UserControl
    {
        /// <summary>
        /// Only builds the XAML tree; the database-driven setup happens in InitializeControls,
        /// which the owner calls separately once the control exists.
        /// </summary>
        public PredictionTableCreatorMaster()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Guard flag set around programmatic changes to ItemsSource, SelectedItem or
        /// SelectedValue, so that the SelectionChanged handlers return at once instead of
        /// re-querying or writing to the database.
        /// </summary>
        bool isFormLoaded;
        /// <summary>
        /// Default font name for the selected language, chosen by LoadDbTables from the database
        /// name's suffix and written into the new TableFont row by CreateHeaderTable.
        /// </summary>
        string txtTableName;

        /// <summary>
        /// Rows of the "Tables" schema for the current database; LoadDbTables reads their
        /// Table_Name column.
        /// </summary>
        DataTable dtLanguages;
        /// <summary>
        /// Column-schema rows for the current database, with TABLE_NAME, COLUMN_NAME and DATA_TYPE;
        /// several methods reload it before filtering by table name.
        /// </summary>
        DataTable dtHeaderTable;
        /// <summary>
        /// Zero-based index into dtRow of the record on screen; the record label shows TableId + 1.
        /// </summary>
        int TableId;
        /// <summary>
        /// Name of the companion header table, the selected table name plus "_Header"; every header
        /// read and write targets it.
        /// </summary>
        string txtHeaderTable;
        string txtTrans;
        /// <summary>
        /// Comma-separated bracketed key column names built by loadHeaderColumn and used as its
        /// ORDER BY list, for example "[Sign],[House]".
        /// </summary>
        string txtWhere;
        string txtContent;
        /// <summary>
        /// Every row of the selected table, sorted by the key columns; the navigation buttons and
        /// InitCompute index into it by TableId.
        /// </summary>
        DataTable dtRow;
        /// <summary>
        /// Font size shared by the content box, the note box and both previews; the shrink button
        /// keeps it at 3 or more.
        /// </summary>
        int numLen;

        /// <summary>
        /// Option lists bound to the encoding, vars and note type combo boxes; their positions
        /// carry meaning, as getFontOfPreview picks a decoder by encoding index and
        /// varsComboBox_SelectionChanged skips the check for vars index 2.
        /// </summary>
        string[] sCIncoding;
        string[] sCVars;
        string[] sCNoteTypes;

        /// <summary>
        /// Edit-mode toggles for the font, encoding, vars and note rows: 0 shows the read-only text
        /// box, 1 shows the combo box; ResetEditModes sets all four back to 0.
        /// </summary>
        int fontIndex;
        int encodeIndex;
        int varIndex;
        int noteIndex;

        FontMapper fontMapper;

        /// <summary>
        /// The order matters: initLittleStar must fill tableFontComboBox before loadLanguages,
        /// because that call chains into getRecord, which selects the stored font in that list and
        /// reads SelectedItem.ToString() from it.
        /// </summary>
        public void InitializeControls()
        {
            fontMapper = new FontMapper();
            initLittleStar();
            LoadFontPreviewList();
            loadLanguages();
            LoadHeaderPrefernces();
        }

        /// <summary>
        /// Reads GlobalState.ThemeColors once and builds new brushes; a later theme change reaches
        /// these controls only if this method runs again.
        /// </summary>
        private void LoadHeaderPrefernces()
        {
            Background = new SolidColorBrush(GlobalState.ThemeColors.BackColor);
            languageLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TitleForeColor);
            databaseLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            tableLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            columnLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            columnCaptionLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            encodingLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            varsLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            noteLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            currentRecordLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            recordLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            recordCountLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            keyLabel1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            keyLabel2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            keyLabel3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            keyLabel4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            keyLabel5.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            keyLabel6.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            matchLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            matchLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeColor);
            languageComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            languageComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            tableComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            tableComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            columnComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            columnComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            tableFontComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            tableFontComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            tableFontTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            tableFontTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            encodingComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            encodingComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            encodingTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            encodingTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            varsComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            varsComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            varsTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            varsTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            noteComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            noteComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            noteTypeComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            noteTypeComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            noteTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            noteTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            // The two content boxes take only the preview foreground colour and keep their own
            // background.
            noteContentTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.PreviewForeColor);
            contentTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.PreviewForeColor);
            keyComboBox1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            keyComboBox1.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            keyComboBox2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            keyComboBox2.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            keyComboBox3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            keyComboBox3.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            keyComboBox4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            keyComboBox4.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            keyComboBox5.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            keyComboBox5.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            keyComboBox6.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            keyComboBox6.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            previewFontComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.FieldForeColor);
            previewFontComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.FieldBackColor);
            // Buttons use the button colour pair, separate from the field colour pair used for
            // combo boxes and text boxes above.
            addTableButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            addTableButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            deleteTableButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            deleteTableButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            tableFontEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            tableFontEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            encodingEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            encodingEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            varsEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            varsEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            noteEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            noteEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            fontGrowButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            fontGrowButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            fontShrinkButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            fontShrinkButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            saveNoteButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            saveNoteButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            deleteRecordButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            deleteRecordButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            updateButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            updateButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            editContentButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            editContentButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            cancelEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            cancelEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
            findReplaceButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeColor);
            findReplaceButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackColor);
        }

        /// <summary>
        /// The flag is raised for the whole method so that setting SelectedIndex to 0 on the font,
        /// encoding and vars lists does not fire their handlers, which would otherwise write the
        /// first entry into the header table.
        /// </summary>
        public void initLittleStar()
        {
            isFormLoaded = true;
            // Clearing ItemsSource first drops the previous binding before the new sequence is
            // assigned.
            tableFontComboBox.ItemsSource = null;
            // Installed families come from GDI+, filtered to names beginning with "Leo"; items are
            // plain strings, so later code matches them to stored header values by string
            // equality.
            var allFonts = new InstalledFontCollection().Families
                .Where(f => f.Name.StartsWith("Leo"))
                .Select(f => f.Name);
            tableFontComboBox.ItemsSource = allFonts;
            tableFontComboBox.SelectedIndex = 0;
            encodingComboBox.ItemsSource = null;
            encodingComboBox.ItemsSource = sCIncoding;
            encodingComboBox.SelectedIndex = 0;
            varsComboBox.ItemsSource = null;
            varsComboBox.ItemsSource = sCVars;
            varsComboBox.SelectedIndex = 0;
            noteTypeComboBox.ItemsSource = null;
            // The note type list gets no selection here; noteEditButton_Click chooses index 0 or 1
            // when edit mode starts.
            noteTypeComboBox.ItemsSource = sCNoteTypes;
            isFormLoaded = false;
        }

        /// <summary>
        /// Fills the preview font list with the same "Leo" font filter; the flag stops
        /// previewFontComboBox_SelectionChanged from reacting to the initial selection.
        /// </summary>
        public void LoadFontPreviewList()
        {
            isFormLoaded = true;
            previewFontComboBox.ItemsSource = null;
            var allFonts = new InstalledFontCollection().Families
                .Where(f => f.Name.StartsWith("Leo"))
                .Select(f => f.Name);
            previewFontComboBox.ItemsSource = allFonts;
            previewFontComboBox.SelectedIndex = 0;
            isFormLoaded = false;
        }

        private void loadLanguages()
        {
            // Database files live in the "DataBase" folder under the install folder; only files
            // with the .db extension are considered.
            string dbPath = GlobalState.InstallFolder + "/DataBase";
            string[] files1 = System.IO.Directory.GetFiles(dbPath, "*.db");
            ArrayList arrLanguages = new ArrayList();
            string[] files;
            string fileName = "";
            ResourceManager langRes = GlobalState.GetLanguageResourceManager("English");
            // The language names come from the English resource, then are reordered through
            // InstalledLanguageNameIndexes, each code picking the index into the expanded list.
            string[] languages = GlobalState.ExpandTemplateSegments(langRes.GetString("LanguageStrDB"), ref langRes);
            // Example: if InstalledLanguageNameIndexes holds 0 and 3, newLanguages becomes the
            // expanded names at positions 0 and 3, each with leading spaces trimmed so the
            // EndsWith test below matches.
            var newLanguages = new string[GlobalState.InstalledLanguageNameIndexes.Length];
            for (int i = 0; i < GlobalState.InstalledLanguageNameIndexes.Length; i++)
            {
                newLanguages[i] = languages[(int)GlobalState.InstalledLanguageNameIndexes[i]].TrimStart();
            }
            for (int i = 0; i < files1.Length; i++)
            {
                // The file name is taken after the last backslash, and the part before the first
                // dot becomes the database name, so "LeoXEnglish.db" yields "LeoXEnglish".
                files = files1[i].Split(new[] { '\\' });
                fileName = files[files.Length - 1].Split(new[] { '.' })[0];

                int it;
                for (it = 0; it < newLanguages.Length; it++)
                {
                    // A file is kept only if it starts with "Leo" and ends with one installed
                    // language name; the break adds it once even when more than one name matches.
                    if (fileName.EndsWith(newLanguages[it]) && fileName.StartsWith("Leo"))
                    {
                        arrLanguages.Add(fileName);
                        break;
                    }
                }
            }
            // Sorted alphabetically, so index 0 below is the first name in that order.
            // LoadDbTables then reads SelectedItem without a null check, so at least one matching
            // database has to exist.
            arrLanguages.Sort();
            // The flag keeps languageComboBox_SelectionChanged from running LoadDbTables during
            // the rebinding; it is called once, explicitly, at the end.
            isFormLoaded = true;
            languageComboBox.ItemsSource = null;
            languageComboBox.ItemsSource = arrLanguages;
            languageComboBox.SelectedIndex = 0;
            isFormLoaded = false;
            LoadDbTables();
        }

        /// <summary>
        /// Picks a default font name from the database name's suffix, then lists the user tables
        /// and selects the first. When no suffix matches, txtTableName keeps whatever value it held
        /// before.
        /// </summary>
        private void LoadDbTables()
        {
            if (languageComboBox.SelectedItem.ToString().EndsWith("English"))
            {
                txtTableName = "LeoPalmEng01";
            }
            else if (languageComboBox.SelectedItem.ToString().EndsWith("Hindi"))
            {
                txtTableName = "LeoPalmHindi01K010";
            }
            else if (languageComboBox.SelectedItem.ToString().EndsWith("Gujarati"))
            {
                txtTableName = "LeoPalmGuj01";
            }
            else if (languageComboBox.SelectedItem.ToString().EndsWith("Marathi"))
            {
                txtTableName = "LeoPalmHindi01K010";
            }
            else if (languageComboBox.SelectedItem.ToString().EndsWith("Bengali"))
            {
                txtTableName = "LeoBengali01";
            }
            else if (languageComboBox.SelectedItem.ToString().EndsWith("Punjabi"))
            {
                txtTableName = "LeoPunjabi";
            }
            else if (languageComboBox.SelectedItem.ToString().EndsWith("Oriya"))
            {
                txtTableName = "LeoOrriya";
            }
            else if (languageComboBox.SelectedItem.ToString().EndsWith("Tamil"))
            {
                txtTableName = "LeoTamil";
            }
            else if (languageComboBox.SelectedItem.ToString().EndsWith("Telugu"))
            {
                txtTableName = "LeoTelugu";
            }

            // Reads table metadata for the selected database; the trailing true is passed the same
            // way to every DBModule call in this class.
            dtLanguages = DBModule.GetDataTableSchema("Tables",
                languageComboBox.SelectedItem.ToString(), true);
            isFormLoaded = true;
            var arrTables = new ArrayList();
            foreach (DataRow t in dtLanguages.Rows)
            {
                // Drops helper and companion tables: names starting "LinkedTable",
                // "FindRepCompress" or "Translate", names ending "_header" in any case, and
                // printable chart tables. For example, "Sign_Header" and "LinkedTable2" are both
                // excluded.
                if (!t["Table_Name"].ToString().StartsWith("LinkedTable")
                    && !t["Table_Name"].ToString().StartsWith("FindRepCompress")
                    && !t["Table_Name"].ToString().StartsWith("Translate")
                    && !t["Table_Name"].ToString().ToLower().EndsWith("_header")
                    && !GlobalState.PrintableChartNames.Contains(t["Table_Name"].ToString().ToLower())
                    )
                {
                    arrTables.Add(t["Table_Name"]);
                }
            }

            arrTables.Sort();
            tableComboBox.ItemsSource = null;
            tableComboBox.ItemsSource = arrTables;
            // Selecting index 0 while the flag is raised does not fire the table handler, so it is
            // invoked directly below with null arguments, which it never reads.
            tableComboBox.SelectedIndex = 0;
            isFormLoaded = false;
            tableComboBox_SelectionChanged(null, null);
        }

        private void btnFirstRecord_Click(object sender, RoutedEventArgs e)
        {
            // Jumps to the first row of dtRow; showRow then re-selects the key values and
            // re-renders the content.
            TableId = 0;
            showRow();
        }

        private void btnPreviousRecord_Click(object sender, RoutedEventArgs e)
        {
            // Steps back one record and clamps at zero; for example, TableId 0 becomes -1 and then
            // 0 again, so the first record is redrawn.
            TableId -= 1;
            if (TableId <= 0)
            {
                TableId = 0;
            }
            showRow();
        }

        /// <summary>
        /// Clamps at the last record; on an empty table it does nothing.
        /// </summary>
        private void btnNextRecord_Click(object sender, RoutedEventArgs e)
        {
            if (dtRow.Rows.Count == 0) return;
            // Example: with 5 rows and TableId 4, the index becomes 5 and is clamped back to 4, so
            // the last record stays on screen.
            TableId += 1;
            if (TableId >= dtRow.Rows.Count)
            {
                TableId = dtRow.Rows.Count - 1;
            }
            showRow();
        }

        private void btnLastRecord_Click(object sender, RoutedEventArgs e)
        {
            if (dtRow.Rows.Count == 0) return;
            // The last record is Count - 1, so a 5-row table lands on index 4 and the label shows
            // 5.
            TableId = dtRow.Rows.Count - 1;
            showRow();
        }

        /// <summary>
        /// Builds the "&lt;table&gt;_Header" companion for a newly created table: a TableInfo text
        /// column plus one TEXT column for each column whose type is neither integer nor numeric.
        /// It then seeds the three rows TableFont, Encoding and Vars that getRecord later reads by
        /// index 0.
        /// </summary>
        private void CreateHeaderTable(string tableName)
        {
            string columns = "";
            string columnType = "";
            string columnName = "";
            string emptyValues = "";
            int columnCount = 0;
            dtHeaderTable = DBModule.GetDataTableSchema("Columns", languageComboBox.SelectedItem.ToString(), true);
            // The schema rows are filtered with a DataTable expression on TABLE_NAME to get the
            // new table's columns.
            DataRow[] drs = dtHeaderTable.Select("TABLE_NAME='" + tableName + "'");
            columnType = "TEXT";
            columns = columns + "[TableInfo] " + columnType + ",";
            for (int i = 0; i < drs.Length; i++)
            {
                // The type name is lowered before comparing, so "INTEGER" and "Numeric" count as
                // key types too and get no header column.
                if (drs[i]["DATA_TYPE"].ToString().ToLower() != "integer" && drs[i]["DATA_TYPE"].ToString().ToLower() != "numeric")
                {
                    columnType = "TEXT";
                    columnName = drs[i]["Column_Name"].ToString();
                    columns = columns + "[" + columnName + "] " + columnType + ",";
                }
            }
            // Removes the trailing comma; the TableInfo entry guarantees the string is never empty
            // at this point.
            columns = columns.Substring(0, columns.Length - 1);
            // "if not exists" keeps CREATE from failing when the header table is already there,
            // but the three inserts below still run in that case.
            txtTrans = "Create Table if not exists [" + tableName + "_Header](" + columns + ")";
            DBModule.GetExecuteNonQuery(txtTrans, languageComboBox.SelectedItem.ToString(), true);

            columns = "";
            columns += "[TableInfo],";
            // Counts TableInfo as the first column; each seed row gives two values, so columnCount
            // - 2 placeholders pad the rest, each '' below standing for the row's value. Example:
            // TableInfo plus three text columns gives 4, so ",'',''" is built.
            columnCount = 1;
            for (int i = 0; i < drs.Length; i++)
            {
                if (drs[i]["DATA_TYPE"].ToString().ToLower() != "integer" && drs[i]["DATA_TYPE"].ToString().ToLower() != "numeric")
                {
                    columnName = drs[i]["Column_Name"].ToString();
                    columns = columns + "[" + columnName + "],";
                    columnCount++;
                }
            }
            columns = columns.Substring(0, columns.Length - 1);
            emptyValues = "";
            // With columnCount 2 (TableInfo plus one text column), no padding is needed: the row
            // is just ('TableFont','<font>'), filling both columns.
            if (columnCount > 2)
            {
                emptyValues = "";
                for (int i = 2; i < columnCount; i++)
                {
                    emptyValues += ",''";
                }
            }

            // The same value goes into every text column.
            string[] fontFields = { "Insert Into [", tableName, "_Header](", columns, ") values('TableFont','", txtTableName, "'", emptyValues.Replace("''", "'" + txtTableName + "'"), ")" };
            // Replace turns each '' placeholder into the quoted font name; with four columns
            // ",'',''" becomes ",'F','F'", so the row reads ('TableFont','F','F','F').
            txtTrans = string.Concat(fontFields);
            DBModule.GetExecuteNonQuery(txtTrans, languageComboBox.SelectedItem.ToString(), true);

            // The Encoding row is seeded with the third entry of sCIncoding in every content
            // column.
            string[] encodingFields = { "Insert Into [", tableName, "_Header](", columns, ") values('Encoding','", sCIncoding[2], "'", emptyValues.Replace("''", "'" + sCIncoding[2] + "'"), ")" };
            txtTrans = string.Concat(encodingFields);
            DBModule.GetExecuteNonQuery(txtTrans, languageComboBox.SelectedItem.ToString(), true);

            // The Vars row is seeded with 'No' in every content column.
            string[] varsFields = { "Insert Into [", tableName, "_Header](", columns, ") values('Vars','No'", emptyValues.Replace("''", "'No'"), ")" };
            txtTrans = string.Concat(varsFields);
            DBModule.GetExecuteNonQuery(txtTrans, languageComboBox.SelectedItem.ToString(), true);
        }

        /// <summary>
        /// A language picked by the user reloads the table list for that database; while code is
        /// rebinding the list the flag makes this a no-op.
        /// </summary>
        private void languageComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFormLoaded)
            {
                return;
            }
            LoadDbTables();
        }

        /// <summary>
        /// Called by WPF and directly by LoadDbTables. loadHeaders must run before
        /// loadHeaderColumn, because the latter ends in showConvert3, which reads columnComboBox,
        /// the encoding selection and tableFontTextBox, all of which loadHeaders and getRecord
        /// fill.
        /// </summary>
        private void tableComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFormLoaded)
            {
                return;
            }
            // SelectedItem is null while the list is being rebound or when the database has no
            // user tables.
            if (tableComboBox.SelectedItem == null)
            {
                return;
            }
            txtHeaderTable = tableComboBox.SelectedItem + "_Header";
            loadHeaders();
            loadHeaderColumn();
        }

        /// <summary>
        /// Key columns are those whose DATA_TYPE is neither "blob" nor "text". The test here is
        /// case-sensitive, unlike the lowered tests elsewhere. Keys fill the six label and combo
        /// slots in schema order; a seventh key still advances coll but gets no control. Example:
        /// Sign integer, House integer, Text blob gives keyLabel1 "Sign", keyLabel2 "House" and
        /// txtWhere "[Sign],[House]".
        /// </summary>
        private void loadHeaderColumn()
        {
            string tableName = tableComboBox.SelectedItem.ToString();
            dtHeaderTable = DBModule.GetDataTableSchema("Columns", languageComboBox.SelectedItem.ToString(), true);
            isFormLoaded = true;

            int coll = 0;
            if (dtHeaderTable.Columns.Contains("TABLE_NAME"))
            {
                DataRow[] drs = dtHeaderTable.Select("TABLE_NAME='" + tableName + "'");

                // Hides all six key slots first, so a table with fewer keys does not keep the
                // extra controls visible from the previous table.
                InitializeLabels();

                for (int i = 0; i < drs.Length; i++)
                {
                    if (drs[i]["DATA_TYPE"].ToString() != "blob" && drs[i]["DATA_TYPE"].ToString() != "text")
                    {
                        switch (coll)
                        {
                            case 0:
                                keyLabel1.Visibility = Visibility.Visible;
                                keyComboBox1.Visibility = Visibility.Visible;
                                keyLabel1.Content = drs[i]["COLUMN_NAME"].ToString();
                                // Each key combo is filled with that column's distinct values
                                // before the first record is shown, so showRow can select the
                                // record's values in it.
                                getCol2Values(ref keyComboBox1, keyLabel1.Content.ToString(), tableName);
                                txtWhere = "[" + keyLabel1.Content + "]";
                                break;
                            case 1:
                                keyLabel2.Visibility = Visibility.Visible;
                                keyComboBox2.Visibility = Visibility.Visible;
                                keyLabel2.Content = drs[i]["COLUMN_NAME"].ToString();
                                getCol2Values(ref keyComboBox2, keyLabel2.Content.ToString(), tableName);
                                txtWhere = txtWhere + ",[" + keyLabel2.Content + "]";
                                break;
                            case 2:
                                keyLabel3.Visibility = Visibility.Visible;
                                keyComboBox3.Visibility = Visibility.Visible;
                                keyLabel3.Content = drs[i]["COLUMN_NAME"].ToString();
                                getCol2Values(ref keyComboBox3, keyLabel3.Content.ToString(), tableName);
                                txtWhere = txtWhere + ",[" + keyLabel3.Content + "]";
                                break;
                            case 3:
                                keyLabel4.Visibility = Visibility.Visible;
                                keyComboBox4.Visibility = Visibility.Visible;
                                keyLabel4.Content = drs[i]["COLUMN_NAME"].ToString();
                                getCol2Values(ref keyComboBox4, keyLabel4.Content.ToString(), tableName);
                                txtWhere = txtWhere + ",[" + keyLabel4.Content + "]";
                                break;
                            case 4:
                                keyLabel5.Visibility = Visibility.Visible;
                                keyComboBox5.Visibility = Visibility.Visible;
                                keyLabel5.Content = drs[i]["COLUMN_NAME"].ToString();
                                getCol2Values(ref keyComboBox5, keyLabel5.Content.ToString(), tableName);
                                txtWhere = txtWhere + ",[" + keyLabel5.Content + "]";
                                break;
                            case 5:
                                keyLabel6.Visibility = Visibility.Visible;
                                keyComboBox6.Visibility = Visibility.Visible;
                                keyLabel6.Content = drs[i]["COLUMN_NAME"].ToString();
                                getCol2Values(ref keyComboBox6, keyLabel6.Content.ToString(), tableName);
                                txtWhere = txtWhere + ",[" + keyLabel6.Content + "]";
                                break;
                        }
                        coll++;
                    }
                }

                // A table change always starts at the first record.
                TableId = 0;
                // Sorting by the keys in slot order fixes the row order used by the navigation
                // buttons and by InitCompute's first-match search.
                string strSql = "Select * from " + tableName + " order by " + txtWhere;
                dtRow = new DataTable();
                dtRow = DBModule.GetDataTable(strSql, languageComboBox.SelectedItem.ToString(), true);
                // The count label shows the real row count, while the current-record label shows 1
                // even for an empty table.
                recordCountLabel.Content = dtRow.Rows.Count;
                currentRecordLabel.Content = (TableId + 1).ToString();
                if (dtRow.Rows.Count > 0)
                {
                    showRow();
                    // Keeps the preview font list in step with the font stored in the header for
                    // the selected column.
                    previewFontComboBox.SelectedItem = tableFontTextBox.Text;
                }
            }
            isFormLoaded = false;
        }

        /// <summary>
        /// Binds the combo to a DataView of the column's distinct values in ascending order.
        /// DisplayMemberPath and SelectedValuePath are the column name, so SelectedValue yields the
        /// raw column value that showRow sets and getWhereClause reads. SelectedIndex 0 picks the
        /// smallest value.
        /// </summary>
        private void getCol2Values(ref ComboBox d, string sCol, string sTable)
        {
            string[] fieldsName = { "Select distinct [", sCol, "] from ", sTable, " order by [", sCol, "]" };
            string strSql = string.Concat(fieldsName);
            var dtValue = new DataTable();
            dtValue = DBModule.GetDataTable(strSql, languageComboBox.SelectedItem.ToString(), true);
            isFormLoaded = true;

            d.ItemsSource = null;
            d.DisplayMemberPath = sCol;
            d.SelectedValuePath = sCol;
            d.ItemsSource = dtValue.DefaultView;
            d.SelectedIndex = 0;
            isFormLoaded = false;
        }

        /// <summary>
        /// Collapses every key label and combo. Visibility is how the rest of the class knows which
        /// key slots are in use: showRow, getWhereClause, InitCompute and btnInsertRecord_Click all
        /// test it.
        /// </summary>
        private void InitializeLabels()
        {
            Visibility none = Visibility.Collapsed;

            keyLabel1.Visibility = none;
            keyLabel2.Visibility = none;
            keyLabel3.Visibility = none;
            keyLabel4.Visibility = none;
            keyLabel5.Visibility = none;
            keyLabel6.Visibility = none;

            keyComboBox1.Visibility = none;
            keyComboBox2.Visibility = none;
            keyComboBox3.Visibility = none;
            keyComboBox4.Visibility = none;
            keyComboBox5.Visibility = none;
            keyComboBox6.Visibility = none;
        }

        /// <summary>
        /// Sets each visible key combo to the current row's value, so the key controls always
        /// describe the record on screen. Each assignment is wrapped in the flag, because otherwise
        /// keyComboBox_SelectionChanged would call InitCompute, which calls showRow again. Slot 1
        /// is set unconditionally, so at least one key column is expected.
        /// </summary>
        private void showRow()
        {
            currentRecordLabel.Content = (TableId + 1).ToString();
            isFormLoaded = true;
            keyComboBox1.SelectedValue = dtRow.Rows[TableId][keyLabel1.Content.ToString()];
            isFormLoaded = false;
            if (keyComboBox2.Visibility == Visibility.Visible)
            {
                isFormLoaded = true;
                keyComboBox2.SelectedValue = dtRow.Rows[TableId][keyLabel2.Content.ToString()];
                isFormLoaded = false;
            }
            if (keyComboBox3.Visibility == Visibility.Visible)
            {
                isFormLoaded = true;
                keyComboBox3.SelectedValue = dtRow.Rows[TableId][keyLabel3.Content.ToString()];
                isFormLoaded = false;
            }
            if (keyComboBox4.Visibility == Visibility.Visible)
            {
                isFormLoaded = true;
                keyComboBox4.SelectedValue = dtRow.Rows[TableId][keyLabel4.Content.ToString()];
                isFormLoaded = false;
            }
            if (keyComboBox5.Visibility == Visibility.Visible)
            {
                isFormLoaded = true;
                keyComboBox5.SelectedValue = dtRow.Rows[TableId][keyLabel5.Content.ToString()];
                isFormLoaded = false;
            }
            if (keyComboBox6.Visibility == Visibility.Visible)
            {
                isFormLoaded = true;
                keyComboBox6.SelectedValue = dtRow.Rows[TableId][keyLabel6.Content.ToString()];
                isFormLoaded = false;
            }

            // Rendering comes last because getFontOfPreview builds its WHERE clause from the
            // SelectedValue of the key combos set just above.
            showConvert3();
        }

        /// <summary>
        /// Maps GlobalFunction.TableLangName and GlobalFunction.LanguageFontCode to a font name,
        /// returning "" for any pair not listed. For example, "Punjabi" with code 8 gives
        /// "LeoPunjabi", and "Bengali" with code 1 gives "".
        /// </summary>
        private string SetFontDesign()
        {
            string strPFont = "";
            if (GlobalFunction.TableLangName == "English")
            {
                if (GlobalFunction.LanguageFontCode == 2)
                {
                    strPFont = "LeoPalmEng01";
                }
            }
            else
            {
                if (GlobalFunction.TableLangName == "Hindi" || GlobalFunction.TableLangName == "Nepali")
                {
                    if (GlobalFunction.LanguageFontCode == 1)
                    {
                        strPFont = "LeoPalmHindi";
                    }
                    else if (GlobalFunction.LanguageFontCode == 2)
                    {
                        strPFont = "LeoPalmHindi01K010";
                    }
                }
                else if (GlobalFunction.TableLangName == "Gujarati")
                {
                    if (GlobalFunction.LanguageFontCode == 3)
                    {
                        strPFont = "LeoPalmGuj01";
                    }
                    else if (GlobalFunction.LanguageFontCode == 4)
                    {
                        strPFont = "LeoPalmGuj";
                    }
                }
                else if (GlobalFunction.TableLangName == "Marathi")
                {
                    if (GlobalFunction.LanguageFontCode == 1)
                    {
                        strPFont = "LeoPalmHindi";
                    }
                    else if (GlobalFunction.LanguageFontCode == 2)
                    {
                        strPFont = "LeoPalmHindi01K010";
                    }
                }
                else if (GlobalFunction.TableLangName == "Punjabi")
                {
                    if (GlobalFunction.LanguageFontCode == 1)
                    {
                        strPFont = "LeoPalmHindi";
                    }
                    else if (GlobalFunction.LanguageFontCode == 2)
                    {
                        strPFont = "LeoPalmHindi01K010";
                    }
                    else if (GlobalFunction.LanguageFontCode == 8)
                    {
                        strPFont = "LeoPunjabi";
                    }
                }
                else if (GlobalFunction.TableLangName == "Bengali")
                {
                    if (GlobalFunction.LanguageFontCode == 7)
                    {
                        strPFont = "LeoBengali01";
                    }
                }
                else if (GlobalFunction.TableLangName == "Tamil")
                {
                    if (GlobalFunction.LanguageFontCode == 5)
                    {
                        strPFont = "LeoTamil";
                    }
                }
                else if (GlobalFunction.TableLangName == "Telugu")
                {
                    if (GlobalFunction.LanguageFontCode == 6)
                    {
                        strPFont = "LeoTelugu";
                    }
                }
                else if (GlobalFunction.TableLangName == "Oriya" && GlobalFunction.LanguageFontCode == 10)
                {
                    strPFont = "LeoOrriya";
                }
            }
            return strPFont;
        }

        /// <summary>
        /// Fetches the decoded content and the table font, fills the hidden edit box, then rebuilds
        /// translatedPreview as a sequence of Runs. Tokens wrapped in angle brackets are drawn in
        /// "LeoPalmEng01" and all other text in the table font.
        /// </summary>
        private void showConvert3()
        {
            string strFontName = "";
            txtContent = getFontOfPreview(languageComboBox.SelectedItem.ToString(), out strFontName);
            contentTextBox.Text = txtContent;
            contentTextBox.FontFamily = new FontFamily(strFontName);
            contentTextBox.FontSize = numLen;
            // The edit box stays collapsed until editContentButton_Click shows it in place of the
            // preview.
            contentTextBox.Visibility = Visibility.Collapsed;

            Run run = new Run();
            translatedPreview.Inlines.Clear();
            translatedPreview.FontSize = numLen;
            translatedPreview.Foreground = new SolidColorBrush(GlobalState.ThemeColors.PreviewForeColor);
            // Splitting on single spaces keeps empty tokens for repeated spaces, and each becomes
            // a run holding just the re-added space, so the original spacing is reproduced.
            string[] sCount = txtContent.Split(new[] { ' ' });
            string[] sParts = null;
            string sChar = "";

            for (int ic = 0; ic < sCount.Length; ic++)
            {
                sChar = "";
                run = new Run();
                // A whole token such as "<VAR>" is treated as a tag; "<VAR>," does not end with
                // ">" and falls through to the checks below or to plain text.
                if (sCount[ic].StartsWith("<") && sCount[ic].EndsWith(">"))
                {
                    run.FontFamily = new FontFamily("LeoPalmEng01");
                    sChar = sCount[ic];
                }
                else if (sCount[ic].ToLower().Contains("<else>"))
                {
                    // Only the upper, lower and "Else" spellings are padded with spaces, though
                    // the Contains test accepts any casing. Example: "abc<ELSE>def" becomes "abc
                    // <ELSE> def", giving parts "abc", "<ELSE>" and "def", each added as its own
                    // run.
                    sCount[ic] = sCount[ic].Replace("<ELSE>", " <ELSE> ").Replace("<else>", " <else> ").Replace("<Else>", " <Else> ");
                    sParts = sCount[ic].Split(new[] { ' ' });
                    for (int ip = 0; ip < sParts.Length; ip++)
                    {
                        Run partRun = new Run();
                        if (sParts[ip].StartsWith("<") && sParts[ip].EndsWith(">"))
                        {
                            partRun.FontFamily = new FontFamily("LeoPalmEng01");
                            sChar = sParts[ip];
                        }
                        else
                        {
                            partRun.FontFamily = new FontFamily(strFontName);
                            sChar = sParts[ip];
                        }
                        partRun.Text = sChar;
                        translatedPreview.Inlines.Add(partRun);
                    }
                    // The parts were already added as separate runs, so the outer run below
                    // carries only the separator space, and it has no FontFamily of its own.
                    sChar = "";
                }
                else if (sCount[ic].ToLower().Contains("<endif>"))
                {
                    // Same splitting as the else case for "<ENDIF>", "<endif>" and "<EndIf>"; for
                    // example, "x<endif>" gives parts "x", "<endif>" and an empty string.
                    sCount[ic] = sCount[ic].Replace("<ENDIF>", " <ENDIF> ").Replace("<endif>", " <endif> ").Replace("<EndIf>", " <EndIf> ");
                    sParts = sCount[ic].Split(new[] { ' ' });
                    for (int ip = 0; ip < sParts.Length; ip++)
                    {
                        Run partRun = new Run();
                        if (sParts[ip].StartsWith("<") && sParts[ip].EndsWith(">"))
                        {
                            partRun.FontFamily = new FontFamily("LeoPalmEng01");
                            sChar = sParts[ip];
                        }
                        else
                        {
                            partRun.FontFamily = new FontFamily(strFontName);
                            sChar = sParts[ip];
                        }
                        partRun.Text = sChar;
                        translatedPreview.Inlines.Add(partRun);
                    }
                    sChar = "";
                }
                else
                {
                    run.FontFamily = new FontFamily(strFontName);
                    sChar = sCount[ic];
                }
                // A space follows each token except the last, restoring the separators removed by
                // Split.
                if (ic < sCount.Length - 1)
                {
                    sChar = sChar + " ";
                }
                run.Text = sChar;
                translatedPreview.Inlines.Add(run);
            }
        }

        /// <summary>
        /// Builds " [k1]=v1 and [k2]=v2 ..." from the visible key slots in order. Values are
        /// inserted unquoted, so the clause fits numeric keys. Example: Sign 3 and House 7 give "
        /// [Sign]=3 and [House]=7".
        /// </summary>
        private string getWhereClause()
        {
            string strW = "";
            if (keyComboBox1.Visibility == Visibility.Visible)
            {
                strW = " [" + keyLabel1.Content + "]=" + keyComboBox1.SelectedValue.ToString();
            }
            if (keyComboBox2.Visibility == Visibility.Visible)
            {
                strW += " and [" + keyLabel2.Content + "]=" + keyComboBox2.SelectedValue.ToString();
            }
            if (keyComboBox3.Visibility == Visibility.Visible)
            {
                strW += " and [" + keyLabel3.Content + "]=" + keyComboBox3.SelectedValue.ToString();
            }
            if (keyComboBox4.Visibility == Visibility.Visible)
            {
                strW += " and [" + keyLabel4.Content + "]=" + keyComboBox4.SelectedValue.ToString();
            }
            if (keyComboBox5.Visibility == Visibility.Visible)
            {
                strW += " and [" + keyLabel5.Content + "]=" + keyComboBox5.SelectedValue.ToString();
            }
            if (keyComboBox6.Visibility == Visibility.Visible)
            {
                strW += " and [" + keyLabel6.Content + "]=" + keyComboBox6.SelectedValue.ToString();
            }
            return strW;
        }

        /// <summary>
        /// Despite its name, returns the decoded content of the selected column for the current key
        /// values, and passes the table font name back through strPreview. It returns "" with an
        /// empty font name when no row matches.
        /// </summary>
        private string getFontOfPreview(string language, out string strPreview)
        {
            string strValue;
            strPreview = "";
            string where = getWhereClause();

            // The database names all start with "Leo" (loadLanguages keeps no others), so
            // Substring(3) drops that prefix, for example turning "LeoEnglish" into "English".
            GlobalFunction.GetConnectionForTable(tableComboBox.SelectedItem.ToString(), language.Substring(3));
            string[] strFields = { "Select [", columnComboBox.SelectedItem.ToString(), "] from ", tableComboBox.SelectedItem.ToString(), " where ", where };
            string strSql = string.Concat(strFields);
            DataTable dtTable = new DataTable();
            dtTable = DBModule.GetDataTable(strSql, language, true);
            if (dtTable.Rows.Count == 0)
            {
                return "";
            }
            strValue = "";
            // The column value is cast to a byte array, so the selected content column must hold
            // binary data in the first matching row.
            byte[] chrValue = (byte[])dtTable.Rows[0][0];
            // The decoder is chosen by the encoding combo's position, not its text, while
            // btnUpdate_Click chooses the encoder by the header text "Encoded" or
            // "Encoding+Compression". For the two to agree, sCIncoding must hold those names at
            // indexes 1 and 2.
            if (encodingComboBox.SelectedIndex == 1)
            {
                strValue = GlobalState.DecodeBytesToString(chrValue);
            }
            else if (encodingComboBox.SelectedIndex == 2)
            {
                strValue = GlobalState.DecompressEnglishString(chrValue);
            }
            else
            {
                strValue = GlobalState.BytesToAsciiString(chrValue);
            }
            strPreview = tableFontTextBox.Text;
            isFormLoaded = true;
            // The flag keeps previewFontComboBox_SelectionChanged from overriding the fonts that
            // showConvert3 is about to set.
            previewFontComboBox.SelectedItem = tableFontTextBox.Text;
            isFormLoaded = false;
            return strValue;
        }

        /// <summary>
        /// Lists the header table's blob and text columns, apart from TableInfo, as the content
        /// columns that can be previewed and edited. It selects the first and loads that column's
        /// header values.
        /// </summary>
        private void loadHeaders()
        {
            dtHeaderTable = DBModule.GetDataTableSchema("Columns", languageComboBox.SelectedItem.ToString(), true);
            isFormLoaded = true;
            // Items are added directly rather than through ItemsSource, so Items.Clear is the
            // right reset here.
            columnComboBox.Items.Clear();
            DataRow[] drs = dtHeaderTable.Select("TABLE_NAME='" + txtHeaderTable + "'");
            foreach (DataRow t in drs)
            {
                if (t["DATA_TYPE"].ToString().ToLower() == "blob" || t["DATA_TYPE"].ToString().ToLower() == "text")
                {
                    if (t["COLUMN_NAME"].ToString() != "TableInfo")
                    {
                        columnComboBox.Items.Add(t["COLUMN_NAME"].ToString());
                    }
                }
            }

            columnComboBox.SelectedIndex = 0;
            isFormLoaded = false;
            getRecord(txtHeaderTable);
        }

        /// <summary>
        /// Reads the whole header table and takes the selected column's value from the TableFont,
        /// Encoding and Vars rows, each via index 0, so all three rows must exist. Those values go
        /// into the read-only text boxes, and the combos are synced under the flag. Every other row
        /// is listed as a note, and the first row whose TableInfo starts with "Heading" is
        /// previewed.
        /// </summary>
        private void getRecord(string hTable)
        {
            txtTrans = "Select * from [" + hTable + "]";
            DataTable dt1 = DBModule.GetDataTable(txtTrans, languageComboBox.SelectedItem.ToString(), true);
            DataRow[] dtR1 = dt1.Select("TableInfo='TableFont'");
            tableFontTextBox.Text = dtR1[0][columnComboBox.SelectedItem.ToString()].ToString();
            isFormLoaded = true;
            tableFontComboBox.SelectedItem = tableFontTextBox.Text;
            isFormLoaded = false;
            // The note editor uses the table font, so stored note text is shown in the same glyph
            // set as the content.
            noteContentTextBox.FontFamily = new FontFamily(tableFontComboBox.SelectedItem.ToString());

            dtR1 = dt1.Select("TableInfo='Encoding'");
            encodingTextBox.Text = dtR1[0][columnComboBox.SelectedItem.ToString()].ToString();
            isFormLoaded = true;
            encodingComboBox.SelectedItem = encodingTextBox.Text;
            isFormLoaded = false;

            dtR1 = dt1.Select("TableInfo='Vars'");
            varsTextBox.Text = dtR1[0][columnComboBox.SelectedItem.ToString()].ToString();
            isFormLoaded = true;
            varsComboBox.SelectedItem = varsTextBox.Text;
            isFormLoaded = false;

            isFormLoaded = true;
            noteComboBox.Items.Clear();
            // TableFont, Encoding and Vars are settings rather than notes, so only the remaining
            // TableInfo keys, such as headings and notes, go into the note list.
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                if (dt1.Rows[i]["TableInfo"].ToString() != "TableFont"
                    && dt1.Rows[i]["TableInfo"].ToString() != "Encoding"
                    && dt1.Rows[i]["TableInfo"].ToString() != "Vars")
                {
                    noteComboBox.Items.Add(dt1.Rows[i]["TableInfo"].ToString());
                }
            }
            noteComboBox.SelectedIndex = 0;
            // LIKE 'Heading%' is a prefix match in the DataTable expression; if several rows
            // match, the first in table order is shown.
            dtR1 = dt1.Select("TableInfo like 'Heading%'");
            if (dtR1.Length > 0)
            {
                noteContentTextBox.Text = dtR1[0][columnComboBox.SelectedItem.ToString()].ToString();
                string strHead = dtR1[0][columnComboBox.SelectedItem.ToString()].ToString();
                string[] sCount = strHead.Split(new[] { ' ' });
                string sChar = "";
                notePreview.Inlines.Clear();
                notePreview.FontSize = numLen;
                notePreview.Foreground = new SolidColorBrush(GlobalState.ThemeColors.PreviewForeColor);
                // Same token rule as showConvert3: bracketed tags in "LeoPalmEng01", everything
                // else in the table font. Here there is no extra splitting of <else> or <endif>.
                for (int ic = 0; ic < sCount.Length; ic++)
                {
                    Run run = new Run();

                    if (sCount[ic].StartsWith("<") && sCount[ic].EndsWith(">"))
                    {
                        run.FontFamily = new FontFamily("LeoPalmEng01");
                        sChar = sCount[ic];
                    }
                    else
                    {
                        run.FontFamily = new FontFamily(tableFontComboBox.SelectedItem.ToString());
                        sChar = sCount[ic];
                    }
                    if (ic < sCount.Length - 1)
                    {
                        sChar = sChar + " ";
                    }
                    run.Text = sChar;
                    notePreview.Inlines.Add(run);
                }
            }
            else
            {
                noteContentTextBox.Text = "";
                notePreview.Inlines.Clear();
            }

            isFormLoaded = false;
            // Any table or column change ends all edit modes, so the text boxes shown afterwards
            // always hold the freshly read values.
            ResetEditModes();
        }

        private void increaseFontSize_Click(object sender, RoutedEventArgs e)
        {
            // Grows the shared size by one point and applies it to both edit boxes and both
            // previews through the TextElement.FontSize attached property.
            numLen++;
            TextElement.SetFontSize(contentTextBox, numLen);
            TextElement.SetFontSize(noteContentTextBox, numLen);
            TextElement.SetFontSize(translatedPreview, numLen);
            TextElement.SetFontSize(notePreview, numLen);
        }

        private void decreaseFontSize_Click(object sender, RoutedEventArgs e)
        {
            // Example: at size 3 the value drops to 2 and is clamped back to 3, so the size never
            // falls below 3.
            numLen--;
            if (numLen < 3)
            {
                numLen = 3;
            }
            TextElement.SetFontSize(contentTextBox, numLen);
            TextElement.SetFontSize(noteContentTextBox, numLen);
            TextElement.SetFontSize(translatedPreview, numLen);
            TextElement.SetFontSize(notePreview, numLen);
        }

        /// <summary>
        /// Finds the first row of dtRow whose visible key columns all equal the selected key
        /// values, and shows it. lrCount counts the visible slots; since loadHeaderColumn fills
        /// slots in order, the visible slots are 1 through lrCount. Example: two keys with Sign 3
        /// and House 7 give lrCount 2, and the scan stops at the first row having Sign "3" and
        /// House "7". If no row matches, rLimit stays 0 and the first record is shown.
        /// </summary>
        private void InitCompute()
        {
            int lrCount = 1;
            if (keyComboBox2.Visibility == Visibility.Visible)
            {
                lrCount += 1;
            }
            if (keyComboBox3.Visibility == Visibility.Visible)
            {
                lrCount += 1;
            }
            if (keyComboBox4.Visibility == Visibility.Visible)
            {
                lrCount += 1;
            }
            if (keyComboBox5.Visibility == Visibility.Visible)
            {
                lrCount += 1;
            }
            if (keyComboBox6.Visibility == Visibility.Visible)
            {
                lrCount += 1;
            }
            int rLimit = 0;
            for (var i = 0; i < dtRow.Rows.Count; i++)
            {
                // Both sides are compared as strings, so a stored 3 matches a selected 3 whatever
                // boxed numeric type each carries.
                if (keyComboBox1.Visibility == Visibility.Visible && dtRow.Rows[i][keyLabel1.Content.ToString()].ToString() == keyComboBox1.SelectedValue.ToString())
                {
                    if (lrCount == 1)
                    {
                        rLimit = i;
                        break;
                    }
                    if (keyComboBox2.Visibility == Visibility.Visible && dtRow.Rows[i][keyLabel2.Content.ToString()].ToString() == keyComboBox2.SelectedValue.ToString())
                    {
                        if (lrCount == 2)
                        {
                            rLimit = i;
                            break;
                        }
                        if (keyComboBox3.Visibility == Visibility.Visible && dtRow.Rows[i][keyLabel3.Content.ToString()].ToString() == keyComboBox3.SelectedValue.ToString())
                        {
                            if (lrCount == 3)
                            {
                                rLimit = i;
                                break;
                            }
                            if (keyComboBox4.Visibility == Visibility.Visible && dtRow.Rows[i][keyLabel4.Content.ToString()].ToString() == keyComboBox4.SelectedValue.ToString())
                            {
                                if (lrCount == 4)
                                {
                                    rLimit = i;
                                    break;
                                }
                                if (keyComboBox5.Visibility == Visibility.Visible && dtRow.Rows[i][keyLabel5.Content.ToString()].ToString() == keyComboBox5.SelectedValue.ToString())
                                {
                                    if (lrCount == 5)
                                    {
                                        rLimit = i;
                                        break;
                                    }
                                    // Reaching this level means all six slots are visible, so the
                                    // count test used at the other levels is not needed.
                                    if (keyComboBox6.Visibility == Visibility.Visible && dtRow.Rows[i][keyLabel6.Content.ToString()].ToString() == keyComboBox6.SelectedValue.ToString())
                                    {
                                        rLimit = i;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            TableId = rLimit;
            showRow();
        }

        /// <summary>
        /// A key value picked by the user jumps to the first matching record; when showRow sets
        /// keys in code, the flag blocks this.
        /// </summary>
        private void keyComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFormLoaded)
            {
                return;
            }
            InitCompute();
        }

        /// <summary>
        /// A different content column has its own font, encoding and vars values, so the header is
        /// re-read before the content is re-rendered.
        /// </summary>
        private void columnComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFormLoaded)
            {
                return;
            }
            getRecord(txtHeaderTable);
            showConvert3();
        }

        /// <summary>
        /// Saves the note editor's text into the selected column. The TableInfo key is the note
        /// type followed by the trimmed note name, so type "Notes" with name " 12 " gives
        /// "Notes12". The existence check doubles single quotes inside its literal, while the
        /// insert and update pass both values as parameters.
        /// </summary>
        private void btnOffServo_Click(object sender, RoutedEventArgs e)
        {
            string[] strParam = new string[2];
            object[] strValues = new object[2];
            if (MessageBox.Show("Do you want to save this?", "Confirm", MessageBoxButton.YesNo,
                MessageBoxImage.Asterisk) != MessageBoxResult.Yes) return;

            string[] strSql = { "Select count(*) from [", txtHeaderTable, "] where TableInfo='",
                (noteTypeComboBox.SelectedItem.ToString() + noteTextBox.Text.Trim()).Replace("'", "''"), "'" };

            txtTrans = string.Concat(strSql);
            int iComp = Convert.ToInt32(DBModule.GetExecuteScalar(txtTrans, languageComboBox.SelectedItem.ToString(), true));

            // A new note row gets only TableInfo and the current column; its other content columns
            // are left to their defaults.
            if (iComp == 0)
            {
                string[] fields = {"Insert into [", txtHeaderTable,
                    "](TableInfo,", columnComboBox.SelectedItem.ToString(),
                    ") values(@p1,@p2)"
                };

                txtTrans = string.Concat(fields);
                strParam[0] = "@p1";
                strParam[1] = "@p2";
                strValues[0] = noteTypeComboBox.SelectedItem.ToString() + noteTextBox.Text.Trim();
                strValues[1] = noteContentTextBox.Text;

                DBModule.GetExecuteNonQuery(txtTrans, strParam, strValues, languageComboBox.SelectedItem.ToString(), true);
            }
            else
            {
                string[] fields = { "Update [", txtHeaderTable, "] set [", columnComboBox.SelectedItem.ToString(),
                    "]=@p2 where TableInfo=@p1" };
                txtTrans = string.Concat(fields);
                strParam[0] = "@p1";
                strParam[1] = "@p2";
                strValues[0] = noteTypeComboBox.SelectedItem.ToString() + noteTextBox.Text.Trim();
                strValues[1] = noteContentTextBox.Text;

                DBModule.GetExecuteNonQuery(txtTrans, strParam, strValues, languageComboBox.SelectedItem.ToString(), true);
            }
            // Reloading the header refreshes the note list and preview, and ends edit mode through
            // ResetEditModes.
            getRecord(txtHeaderTable);
        }

        /// <summary>
        /// Returns every header row to view mode: text boxes shown, combos hidden, toggles at 0,
        /// buttons labelled "Edit". Note save and delete are disabled, and the note preview
        /// replaces the note editor.
        /// </summary>
        private void ResetEditModes()
        {
            tableFontTextBox.Visibility = Visibility.Visible;
            tableFontComboBox.Visibility = Visibility.Collapsed;
            fontIndex = 0;
            tableFontEditButton.Content = "Edit";
            encodingTextBox.Visibility = Visibility.Visible;
            encodingComboBox.Visibility = Visibility.Collapsed;
            encodeIndex = 0;
            encodingEditButton.Content = "Edit";
            varsTextBox.Visibility = Visibility.Visible;
            varsComboBox.Visibility = Visibility.Collapsed;
            varIndex = 0;
            varsEditButton.Content = "Edit";
            noteComboBox.Visibility = Visibility.Visible;
            noteTypeComboBox.Visibility = Visibility.Collapsed;
            noteTextBox.Visibility = Visibility.Collapsed;
            saveNoteButton.IsEnabled = false;
            deleteRecordButton.IsEnabled = false;
            noteIndex = 0;
            noteEditButton.Content = "Edit";
            noteContentTextBox.Visibility = Visibility.Collapsed;
            notePreview.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The first click shows the font list with the stored font pre-selected under the flag, so
        /// no write happens; an empty stored value clears the selection. The second click only
        /// switches back, because the change was already saved by
        /// tableFontComboBox_SelectionChanged when it was picked.
        /// </summary>
        private void tableFontEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (fontIndex == 0)
            {
                tableFontTextBox.Visibility = Visibility.Collapsed;
                tableFontComboBox.Visibility = Visibility.Visible;
                fontIndex++;
                tableFontEditButton.Content = "Back";
                isFormLoaded = true;
                if (tableFontTextBox.Text.Length > 0)
                {
                    tableFontComboBox.SelectedItem = tableFontTextBox.Text;
                }
                else
                {
                    tableFontComboBox.SelectedIndex = -1;
                }
                isFormLoaded = false;
                return;
            }
            tableFontTextBox.Visibility = Visibility.Visible;
            tableFontComboBox.Visibility = Visibility.Collapsed;
            fontIndex = 0;
            tableFontEditButton.Content = "Edit";
        }

        /// <summary>
        /// Same toggle for the encoding row; picking a value in edit mode is handled, and saved, by
        /// cbLgEditFontList_SelectionChanged.
        /// </summary>
        private void encodingEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (encodeIndex == 0)
            {
                encodingTextBox.Visibility = Visibility.Collapsed;
                encodingComboBox.Visibility = Visibility.Visible;
                encodeIndex++;
                encodingEditButton.Content = "Back";
                isFormLoaded = true;
                if (encodingTextBox.Text.Length > 0)
                {
                    encodingComboBox.SelectedItem = encodingTextBox.Text;
                }
                else
                {
                    encodingComboBox.SelectedIndex = -1;
                }
                isFormLoaded = false;
                return;
            }
            encodingTextBox.Visibility = Visibility.Visible;
            encodingComboBox.Visibility = Visibility.Collapsed;
            encodeIndex = 0;
            encodingEditButton.Content = "Edit";
        }

        /// <summary>
        /// Same toggle for the vars row; saving happens in varsComboBox_SelectionChanged.
        /// </summary>
        private void varsEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (varIndex == 0)
            {
                varsTextBox.Visibility = Visibility.Collapsed;
                varsComboBox.Visibility = Visibility.Visible;
                varIndex++;
                varsEditButton.Content = "Back";
                isFormLoaded = true;
                if (varsTextBox.Text.Length > 0)
                {
                    varsComboBox.SelectedItem = varsTextBox.Text;
                }
                else
                {
                    varsComboBox.SelectedIndex = -1;
                }
                isFormLoaded = false;
                return;
            }
            varsTextBox.Visibility = Visibility.Visible;
            varsComboBox.Visibility = Visibility.Collapsed;
            varIndex = 0;
            varsEditButton.Content = "Edit";
        }

        /// <summary>
        /// Enters note edit mode, showing the type list and name box and enabling save and delete.
        /// A selected note whose key starts with "Notes" gets type index 1, any other gets index 0.
        /// The type text is then removed from the key to fill the name box; if entry 1 is "Notes",
        /// "Notes12" gives "12".
        /// </summary>
        private void noteEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (noteIndex == 0)
            {
                noteComboBox.Visibility = Visibility.Collapsed;
                noteTypeComboBox.Visibility = Visibility.Visible;
                noteTextBox.Visibility = Visibility.Visible;
                saveNoteButton.IsEnabled = true;
                deleteRecordButton.IsEnabled = true;
                noteIndex++;
                noteEditButton.Content = "Back";
                isFormLoaded = true;
                if (noteComboBox.SelectedItem != null)
                {
                    if (noteComboBox.SelectedItem.ToString().StartsWith("Notes"))
                    {
                        noteTypeComboBox.SelectedIndex = 1;
                    }
                    else
                    {
                        noteTypeComboBox.SelectedIndex = 0;
                    }
                    // Replace removes every occurrence of the type text, not only the leading one.
                    noteTextBox.Text = noteComboBox.SelectedItem.ToString().Replace(noteTypeComboBox.SelectedItem.ToString(), "").Trim();
                }
                isFormLoaded = false;
                noteContentTextBox.Visibility = Visibility.Visible;
                notePreview.Visibility = Visibility.Collapsed;
                return;
            }
            noteComboBox.Visibility = Visibility.Visible;
            noteTypeComboBox.Visibility = Visibility.Collapsed;
            noteTextBox.Visibility = Visibility.Collapsed;
            saveNoteButton.IsEnabled = false;
            deleteRecordButton.IsEnabled = false;
            noteIndex = 0;
            noteEditButton.Content = "Edit";
            noteContentTextBox.Visibility = Visibility.Collapsed;
            notePreview.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Handles a new pick in the encoding list. After confirmation, it writes the encoding name
        /// into the Encoding row for the selected column. Only this header value changes here; the
        /// stored blobs are not rewritten by this method. Declining restores the stored value under
        /// the flag.
        /// </summary>
        private void cbLgEditFontList_SelectionChanged(object sender,
            SelectionChangedEventArgs e)
        {
            if (isFormLoaded)
            {
                return;
            }

            // Re-selecting the value already stored is a no-op.
            if (encodingComboBox.SelectedItem.ToString() == encodingTextBox.Text) return;

            if (MessageBox.Show("This Process may take few seconds. Do you want to continue?", "Confirm",
                MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
            {
                string[] fields = { "Update [", txtHeaderTable, "] set [",
                    columnComboBox.SelectedItem.ToString(), "]='",
                    encodingComboBox.SelectedItem.ToString(),
                    "' where TableInfo='Encoding'"
                };

                txtTrans = string.Concat(fields);
                DBModule.GetExecuteNonQuery(txtTrans, languageComboBox.SelectedItem.ToString(), true);
                encodingTextBox.Text = encodingComboBox.SelectedItem.ToString();
                return;
            }

            isFormLoaded = true;
            encodingComboBox.SelectedItem = encodingTextBox.Text;
            isFormLoaded = false;
        }

        /// <summary>
        /// Compares the FontCode of the new and the old font in the FontCategoryMaster table of the
        /// "LeoMaster" database. Fonts with the same code are saved without asking; a different
        /// code needs confirmation, and declining restores the stored font under the flag.
        /// </summary>
        private void tableFontComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFormLoaded)
            {
                return;
            }
            int iCompLang = 0;
            int iCompPrev = 0;
            if (tableFontComboBox.SelectedItem.ToString() != tableFontTextBox.Text)
            {
                // FontList holds names wrapped in "*#*" markers, so the LIKE pattern matches whole
                // names: "*#*A*#*B*#*" matches A but not a name that merely contains A.
                txtTrans = "Select FontCode from [FontCategoryMaster] where FontList like '%*#*" + tableFontComboBox.SelectedItem + "*#*%'";
                // Convert.ToInt32 turns a null scalar into 0, so two fonts missing from every
                // category compare as equal.
                iCompLang = Convert.ToInt32(DBModule.GetExecuteScalar(txtTrans, "LeoMaster", true));
                txtTrans = "Select FontCode from [FontCategoryMaster] where FontList like '%*#*" + tableFontTextBox.Text + "*#*%'";
                iCompPrev = Convert.ToInt32(DBModule.GetExecuteScalar(txtTrans, "LeoMaster", true));

                if (iCompLang != iCompPrev)
                {
                    if (MessageBox.Show("Font Change will Translate the entire table to New Font. Do you want to Continue?", "Question",
                        MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                    {
                        string[] fields = { "Update [", txtHeaderTable, "] set [", columnComboBox.SelectedItem.ToString(), "]='",
                            tableFontComboBox.SelectedItem.ToString(), "' where TableInfo='TableFont'" };
                        txtTrans = string.Concat(fields);
                        DBModule.GetExecuteNonQuery(txtTrans, languageComboBox.SelectedItem.ToString(), true);
                        tableFontTextBox.Text = tableFontComboBox.SelectedItem.ToString();
                    }
                    else
                    {
                        isFormLoaded = true;
                        tableFontComboBox.SelectedItem = tableFontTextBox.Text;
                        isFormLoaded = false;
                    }
                }
                else
                {
                    string[] fields = { "Update [", txtHeaderTable, "] set [", columnComboBox.SelectedItem.ToString(), "]='",
                        tableFontComboBox.SelectedItem.ToString(), "' where TableInfo='TableFont'" };
                    txtTrans = string.Concat(fields);
                    DBModule.GetExecuteNonQuery(txtTrans, languageComboBox.SelectedItem.ToString(), true);
                    tableFontTextBox.Text = tableFontComboBox.SelectedItem.ToString();
                }
            }
            // Runs whether the font was saved or reverted, so the note editor always uses the font
            // now selected in the list.
            noteContentTextBox.FontFamily = new FontFamily(tableFontComboBox.SelectedItem.ToString());
        }

        /// <summary>
        /// Saving a new vars value other than index 2 offers three choices. Yes scans the table
        /// with HasVarCharacters and saves only after a second confirmation, reverting if no tag is
        /// found. No saves without scanning. Cancel reverts. The same value, or index 2, is saved
        /// directly.
        /// </summary>
        private void varsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFormLoaded)
            {
                return;
            }

            if (varsComboBox.SelectedItem.ToString() != varsTextBox.Text && varsComboBox.SelectedIndex != 2)
            {
                // YesNoCancel is used because No means "save without checking", not "abandon the
                // change".
                var msgRes = MessageBox.Show("It may take some time To check Vars are Available or Not. Do you want to check it?", "Confirm",
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
                if (msgRes == MessageBoxResult.Yes)
                {
                    if (HasVarCharacters())
                    {
                        if (MessageBox.Show("Vars are available. Do you want to Update it?", "Question",
                            MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            string[] fields = { "Update [", txtHeaderTable, "] set [",
                                columnComboBox.SelectedItem.ToString(), "]='",
                                varsComboBox.SelectedItem.ToString(), "' where TableInfo='Vars'" };

                            txtTrans = string.Concat(fields);

                            DBModule.GetExecuteNonQuery(txtTrans, languageComboBox.SelectedItem.ToString(), true);
                            varsTextBox.Text = varsComboBox.SelectedItem.ToString();
                        }
                    }
                    else
                    {
                        // With no tags found, the stored value is restored under the flag so that
                        // no second prompt appears.
                        MessageBox.Show("Vars are not available");
                        isFormLoaded = true;
                        varsComboBox.SelectedItem = varsTextBox.Text;
                        isFormLoaded = false;
                    }
                }
                else if (msgRes == MessageBoxResult.No)
                {
                    string[] sFields = { "Update [", txtHeaderTable, "] set [",
                        columnComboBox.SelectedItem.ToString(), "]='",
                        varsComboBox.SelectedItem.ToString(), "' where TableInfo='Vars'" };

                    txtTrans = string.Concat(sFields);

                    DBModule.GetExecuteNonQuery(txtTrans, languageComboBox.SelectedItem.ToString(), true);
                    varsTextBox.Text = varsComboBox.SelectedItem.ToString();
                }
                else
                {
                    isFormLoaded = true;
                    varsComboBox.SelectedItem = varsTextBox.Text;
                    isFormLoaded = false;
                }
            }
            else
            {
                string[] fields = { "Update [", txtHeaderTable, "] set [",
                    columnComboBox.SelectedItem.ToString(), "]='",
                    varsComboBox.SelectedItem.ToString(), "' where TableInfo='Vars'" };
                txtTrans = string.Concat(fields);

                DBModule.GetExecuteNonQuery(txtTrans, languageComboBox.SelectedItem.ToString(), true);
                varsTextBox.Text = varsComboBox.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Returns true at the first space-separated token wrapped in angle brackets in any content
        /// column of any row, decoding each column according to its own Encoding entry. An empty
        /// table returns false. For example, text "you gain &lt;VAR1&gt; today" returns true.
        /// </summary>
        private bool HasVarCharacters()
        {
            string strValue = string.Empty;
            string strColumns;
            string strLanguage = languageComboBox.SelectedItem.ToString();
            string strLang = strLanguage.Substring(3);
            string[] sCount = null;
            char sChar = ' ';
            using (new DisposableScope())
            {
                DataTable dtHeaderTableM = DBModule.GetDataTableSchema("Columns",
                    languageComboBox.SelectedItem.ToString(), true);
                // GlobalFunction.dtHeaderTable is read below, after this call has been made for
                // the selected table and language.
                GlobalFunction.GetConnectionForTable(tableComboBox.SelectedItem.ToString(), strLang);
                DataRow[] drCol = dtHeaderTableM.Select("TABLE_NAME='" + tableComboBox.SelectedItem + "'");
                strColumns = "";
                for (var j = 0; j < drCol.Length; j++)
                {
                    // Every non-blob column goes into the ORDER BY list, and the trailing comma is
                    // cut off below.
                    if (drCol[j]["Data_Type"].ToString().ToLower() != "blob")
                    {
                        strColumns = strColumns + " [" + drCol[j]["COLUMN_NAME"] + "],";
                    }
                }
                strColumns = strColumns.Substring(0, strColumns.Length - 1);
                string strSql = "Select * from " + tableComboBox.SelectedItem + " order by " + strColumns;
                DataTable dtRowM = DBModule.GetDataTable(strSql, languageComboBox.SelectedItem.ToString(), true);
                if (dtRowM.Rows.Count == 0)
                {
                    return false;
                }

                DataRow[] drr = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                for (var i = 0; i < dtRowM.Rows.Count; i++)
                {
                    // The content columns are taken from columnComboBox, so the scan covers the
                    // blob and text columns listed by loadHeaders.
                    for (var k = 0; k < columnComboBox.Items.Count; k++)
                    {
                        string column = columnComboBox.Items[k].ToString();
                        byte[] bMessage = (byte[])dtRowM.Rows[i][column];
                        // The Encoding row is matched by its text here, unlike getFontOfPreview,
                        // which uses the combo index.
                        if (drr[0][column].ToString() == "Encoded")
                        {
                            strValue = GlobalState.DecodeBytesToString(bMessage);
                        }
                        else if (drr[0][column].ToString() == "Encoding+Compression")
                        {
                            strValue = GlobalState.DecompressEnglishString(bMessage);
                        }
                        else
                        {
                            strValue = GlobalState.BytesToAsciiString(bMessage);
                        }

                        sCount = strValue.Split(new[] { sChar });
                        for (var ic = 0; ic < sCount.Length; ic++)
                        {
                            if (sCount[ic].StartsWith("<") && sCount[ic].EndsWith(">"))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Do you want to Update Changes?", "Confirm",
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                string strValue = contentTextBox.Text;
                string where = getWhereClause();
                byte bVar = 0;

                string[] fields = { "Update [", tableComboBox.SelectedItem.ToString(), "] set [", columnComboBox.SelectedItem.ToString(), "]=@p1 where ", where };

                // The query string must be set before UpdatePrediction, which takes its target
                // from this shared value.
                GlobalFunction.PredictionUpdateQueryStr = string.Concat(fields);

                GlobalFunction.GetConnectionForTable(tableComboBox.SelectedItem.ToString(),
                    languageComboBox.SelectedItem.ToString().Substring(3));
                // Mode byte from the header Encoding row: "Encoded" gives 1,
                // "Encoding+Compression" gives 2, anything else gives 0.
                var dr = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                if (dr[0][columnComboBox.SelectedItem.ToString()].ToString() == "Encoded")
                {
                    bVar = 1;
                }
                else if (dr[0][columnComboBox.SelectedItem.ToString()].ToString() == "Encoding+Compression")
                {
                    bVar = 2;
                }
                else
                {
                    bVar = 0;
                }
                GlobalFunction.UpdatePrediction(strValue, bVar);
                // InitCompute re-finds the record for the current keys, and showRow re-queries it,
                // so the preview shows the value as stored; the edit box is then hidden again.
                InitCompute();
                cancelEditButton_Click(null, null);
            }
        }

        /// <summary>
        /// Loads the picked note row and renders it with the same tag and font rule as the heading
        /// preview in getRecord.
        /// </summary>
        private void noteComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFormLoaded)
            {
                return;
            }
            string strPreview;
            // Adding "" turns a null selection into an empty key, and single quotes are doubled so
            // they stay inside the SQL literal.
            txtTrans = "Select * from [" + txtHeaderTable + "] where TableInfo='" + (noteComboBox.SelectedItem + "").Replace("'", "''") + "'";
            DataTable dtTab = DBModule.GetDataTable(txtTrans, languageComboBox.SelectedItem.ToString(), true);
            if (dtTab.Rows.Count > 0)
            {
                noteContentTextBox.Text = dtTab.Rows[0][columnComboBox.SelectedItem.ToString()].ToString();
                string stMTD = dtTab.Rows[0][columnComboBox.SelectedItem.ToString()].ToString();
                string[] sCount = stMTD.Split(new[] { ' ' });
                strPreview = "";
                notePreview.Inlines.Clear();
                notePreview.FontSize = numLen;
                notePreview.Foreground = new SolidColorBrush(GlobalState.ThemeColors.PreviewForeColor);
                for (var ic = 0; ic < sCount.Length; ic++)
                {
                    Run run = new Run();
                    if (sCount[ic].StartsWith("<") && sCount[ic].EndsWith(">"))
                    {
                        run.FontFamily = new FontFamily("LeoPalmEng01");
                        strPreview = sCount[ic];
                    }
                    else
                    {
                        run.FontFamily = new FontFamily(tableFontComboBox.SelectedItem.ToString());
                        strPreview = sCount[ic];
                    }
                    if (ic < sCount.Length - 1)
                    {
                        strPreview = strPreview + " ";
                    }
                    run.Text = strPreview;
                    notePreview.Inlines.Add(run);
                }
                // An empty result clears the note editor and the preview instead of showing stale
                // text.
                return;
            }
            noteContentTextBox.Text = "";
            notePreview.Inlines.Clear();
        }

        /// <summary>
        /// Swaps the rendered preview for the editable text box and enables Update;
        /// cancelEditButton_Click reverses every change made here.
        /// </summary>
        private void editContentButton_Click(object sender, RoutedEventArgs e)
        {
            cancelEditButton.Visibility = Visibility.Visible;
            editContentButton.Visibility = Visibility.Collapsed;
            updateButton.IsEnabled = true;
            contentTextBox.Visibility = Visibility.Visible;
            previewBorder.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Also called by btnUpdate_Click after a save, with null arguments, which it never reads.
        /// </summary>
        private void cancelEditButton_Click(object sender, RoutedEventArgs e)
        {
            cancelEditButton.Visibility = Visibility.Collapsed;
            editContentButton.Visibility = Visibility.Visible;
            updateButton.IsEnabled = false;
            contentTextBox.Visibility = Visibility.Collapsed;
            previewBorder.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Replaces every occurrence of PredictionEditor.SubstituteFrom with
        /// PredictionEditor.SubstituteTo, both read when the method is called.
        /// </summary>
        private string CleanStr(string txt)
        {
            return txt.Replace(PredictionEditor.SubstituteFrom, PredictionEditor.SubstituteTo);
        }

        /// <summary>
        /// Runs the substitution over the selected column of every row, writing each row back by
        /// all its non-blob columns used as quoted keys, with the same encoding mode as
        /// btnUpdate_Click.
        /// </summary>
        private void btnFReplace_Click(object sender, RoutedEventArgs e)
        {
            // The dialog runs in prediction mode, and only an OK result continues to the
            // table-wide confirmation.
            FindReplaceDialog dialog = new FindReplaceDialog();
            dialog.isPredictionMode = true;
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            string strValue = string.Empty;
            string where = "";
            string language = languageComboBox.SelectedItem.ToString();
            // Drops the "Leo" prefix of the database name, as in getFontOfPreview.
            string strLang = language.Substring(3);
            byte bVar = 0;
            if (MessageBox.Show("Do you want to Find and Replace in complete table ?", "Confirm",
                MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;

            using (new DisposableScope())
            {
                DataTable dtColumns = DBModule.GetDataTableSchema("Columns", language, true);
                GlobalFunction.GetConnectionForTable(tableComboBox.SelectedItem.ToString(), strLang);
                DataRow[] drCol = dtColumns.Select("TABLE_NAME='" + tableComboBox.SelectedItem + "'");
                where = "";
                // The local named where is reused three times: first as the ORDER BY list of
                // integer and numeric columns, then to hold each row's decoded text, and finally
                // as that row's WHERE clause.
                for (int j = 0; j < drCol.Length; j++)
                {
                    if (drCol[j]["DATA_TYPE"].ToString().ToLower().StartsWith("integer") || drCol[j]["DATA_TYPE"].ToString().ToLower().StartsWith("numeric"))
                    {
                        where = where + " [" + drCol[j]["COLUMN_NAME"] + "],";
                    }
                }
                where = where.Substring(0, where.Length - 1);
                string strSql = "Select * from " + tableComboBox.SelectedItem + " order by " + where;
                DataTable dtRows = DBModule.GetDataTable(strSql, language, true);
                if (dtRows.Rows.Count == 0)
                {
                    return;
                }
                where = "";
                // The Encoding header row decides, per row, both the decoder and the bVar mode
                // passed back to UpdatePrediction, so each value is re-stored in the form it was
                // read.
                DataRow[] drr = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                for (int i = 0; i < dtRows.Rows.Count; i++)
                {
                    byte[] bMessage = (byte[])dtRows.Rows[i][columnComboBox.SelectedItem.ToString()];
                    if (drr[0][columnComboBox.SelectedItem.ToString()].ToString() == "Encoded")
                    {
                        where = GlobalState.DecodeBytesToString(bMessage);
                        bVar = 1;
                    }
                    else if (drr[0][columnComboBox.SelectedItem.ToString()].ToString() == "Encoding+Compression")
                    {
                        where = GlobalState.DecompressEnglishString(bMessage);
                        bVar = 2;
                    }
                    else
                    {
                        where = GlobalState.BytesToAsciiString(bMessage);
                        bVar = 0;
                    }
                    // The substitution runs on the decoded text, before the row's WHERE clause
                    // replaces it in where.
                    strValue = CleanStr(where);
                    where = PredictionEditor.BuildRowWhereClause(drCol, dtRows.Rows[i]);
                    string[] fields = { "Update [", tableComboBox.SelectedItem.ToString(), "] set ", columnComboBox.SelectedItem.ToString(), "=@p1 where ", where };
                    GlobalFunction.PredictionUpdateQueryStr = string.Concat(fields);
                    GlobalFunction.UpdatePrediction(strValue, bVar);
                }
            }
            // Shown once after every row has been rewritten; an empty table returns earlier
            // without this message.
            MessageBox.Show("Done...");
        }

        /// <summary>
        /// Opens FrmTableCreate in create mode, with the scale panel shown and the button and
        /// footer panels hidden. A non-empty CreatedTableName means a table was made and its header
        /// table is built; the table list is reloaded in either case.
        /// </summary>
        private void addTableButton_Click(object sender, RoutedEventArgs e)
        {
            FrmTableCreate frm = new FrmTableCreate();
            frm.DatabaseName = languageComboBox.SelectedItem.ToString();
            frm.ButtonViewbox.Visibility = Visibility.Collapsed;
            frm.FooterViewbox.Visibility = Visibility.Collapsed;
            frm.ScaleViewbox.Visibility = Visibility.Visible;
            frm.Width = 450d;
            frm.Height = 400d;
            frm.ShowDialog();
            if (frm.CreatedTableName != "")
            {
                CreateHeaderTable(frm.CreatedTableName);
            }
            LoadDbTables();
        }

        private void deleteTableButton_Click(object sender, RoutedEventArgs e)
        {
            // Two confirmations, both defaulting to No, are required before anything is dropped.
            if (MessageBox.Show("Do you want to delete '" + tableComboBox.SelectedItem + "' Table?", "Question",
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes
                && MessageBox.Show("'" + tableComboBox.SelectedItem + "' Table and it's data will permanently be removed.\r\nDo you still want to delete this Table?", "Question",
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                // The data table and its "_Header" companion are dropped in that order, and the
                // list reload then selects the first remaining table.
                string strSql = "drop table [" + tableComboBox.SelectedItem + "]";
                DBModule.GetExecuteNonQuery(strSql, languageComboBox.SelectedItem.ToString(), true);
                strSql = "drop table [" + tableComboBox.SelectedItem + "_Header]";
                DBModule.GetExecuteNonQuery(strSql, languageComboBox.SelectedItem.ToString(), true);
                LoadDbTables();
            }
        }

        /// <summary>
        /// Opens FrmTableCreate in record mode, passing the table and the names of the visible key
        /// columns. Example: keys Sign and House are joined to "Sign,House" and split back into two
        /// combo items. The tables are reloaded after the dialog closes.
        /// </summary>
        private void btnInsertRecord_Click(object sender, RoutedEventArgs e)
        {
            FrmTableCreate frm = new FrmTableCreate();
            frm.DatabaseName = languageComboBox.SelectedItem.ToString();
            frm.ButtonViewbox.Visibility = Visibility.Visible;
            frm.FooterViewbox.Visibility = Visibility.Collapsed;
            frm.ScaleViewbox.Visibility = Visibility.Collapsed;
            frm.Width = 450d;
            frm.Height = 400d;
            string strCols = "";
            frm.TableName = tableComboBox.SelectedItem.ToString();
            if (keyComboBox1.Visibility == Visibility.Visible)
            {
                strCols = keyLabel1.Content.ToString();
            }
            if (keyComboBox2.Visibility == Visibility.Visible)
            {
                strCols = strCols + "," + keyLabel2.Content;
            }
            if (keyComboBox3.Visibility == Visibility.Visible)
            {
                strCols = strCols + "," + keyLabel3.Content;
            }
            if (keyComboBox4.Visibility == Visibility.Visible)
            {
                strCols = strCols + "," + keyLabel4.Content;
            }
            if (keyComboBox5.Visibility == Visibility.Visible)
            {
                strCols = strCols + "," + keyLabel5.Content;
            }
            if (keyComboBox6.Visibility == Visibility.Visible)
            {
                strCols = strCols + "," + keyLabel6.Content;
            }
            var strArray = strCols.Split(new[] { ',' });
            frm.KeyColumnsComboBox.Items.Clear();
            for (var i = 0; i < strArray.Length; i++)
            {
                frm.KeyColumnsComboBox.Items.Add(strArray[i]);
            }
            frm.ShowDialog();
            LoadDbTables();
        }

        /// <summary>
        /// Applies the picked font to the edit box and the preview paragraph. Runs built by
        /// showConvert3 carry their own FontFamily, which takes precedence over the value inherited
        /// from translatedPreview.
        /// </summary>
        private void previewFontComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFormLoaded)
            {
                return;
            }
            contentTextBox.FontFamily = new FontFamily(previewFontComboBox.SelectedItem.ToString());
            translatedPreview.FontFamily = new FontFamily(previewFontComboBox.SelectedItem.ToString());
        }

        private void deleteRecordButton_Click(object sender, RoutedEventArgs e)
        {
            // The note to delete is named by the type list and name box of note edit mode, not by
            // the note list.
            if (MessageBox.Show("Do you want to 'DELETE' this record?", "Confirm",
                MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;

            string[] fields = { "delete from [", txtHeaderTable, "] where TableInfo='",
                (noteTypeComboBox.SelectedItem.ToString() + noteTextBox.Text.Trim()).Replace("'", "''"), "'" };
            txtTrans = string.Concat(fields);
            // The DELETE is sent through GetExecuteScalar, and its return value is ignored;
            // getRecord then reloads the notes and leaves edit mode.
            DBModule.GetExecuteScalar(txtTrans, languageComboBox.SelectedItem.ToString(), true);
            getRecord(txtHeaderTable);
        }
    }
}
