/*
 * A WPF panel for browsing prediction records in a source and a target database table, converting
 * their text between font encodings, and writing the results back. SetupEditor fills the font
 * lists and database combos. Picking a database loads its tables, and picking a table loads its
 * columns: up to six key columns become filter combos, and the remaining columns become choices
 * for the value column. The filters build the WHERE clause that reads one blob, which is decoded
 * according to the table's header row. The suppressEvents flag, the shared schema tables and
 * orderByColumns tie the load steps together, so the order of calls matters. When the target table
 * matches the source table, moving through target rows also moves the source.
 */
using System;
using DallaRa;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class PredictionEditor : UserControl
    {
        /// <summary>
        /// Read by ApplySubstitution during the whole-table find and replace. Each decoded value
        /// gets every occurrence of SubstituteFrom replaced with SubstituteTo.
        /// </summary>
        public static string SubstituteFrom = "";
        public static string SubstituteTo = "";

        /// <summary>
        /// Set around programmatic changes to combos so their SelectionChanged handlers return
        /// early. It is a single bool, so any inner method that resets it to false also ends
        /// suppression for the caller that set it.
        /// </summary>
        private bool suppressEvents;
        /// <summary>
        /// Zero-based index into sourceRows. The row labels show it plus one.
        /// </summary>
        private int sourceRowIndex;
        private int targetRowIndex;
        /// <summary>
        /// Created in SetupEditor before any font list is built. It supplies font chains, font
        /// mappings and the substitution pairs used by every conversion.
        /// </summary>
        private FontMapper fontMapper;
        /// <summary>
        /// True while a translate button fills EditorTextBox. This stops EditorTextBox_TextChanged
        /// from converting the text straight back into the target box.
        /// </summary>
        private bool isTranslating;
        /// <summary>
        /// Overwritten by both LoadSourceTables and LoadTargetTables, so GetEditableTables reads
        /// whichever database's schema was loaded last.
        /// </summary>
        private DataTable tablesSchema = new DataTable();
        /// <summary>
        /// Holds the column schema of the database loaded most recently.
        /// TargetTableCombo_SelectionChanged compares it with the source schema.
        /// </summary>
        private DataTable columnsSchema = new DataTable();
        private DataTable sourceRows = new DataTable();
        private DataTable targetRows = new DataTable();
        /// <summary>
        /// Bracketed key column list built by ShowKeyColumns, for example "[Sign],[House]". It is
        /// shared, so each source or target column load replaces the other's value.
        /// </summary>
        private string orderByColumns = "";
        private string sourceText = "";
        private string targetText = "";
        /// <summary>
        /// Set only when the target table has the same column names and row count as the same-named
        /// source table. While it is set, the source filters and navigation are disabled and the
        /// source follows the target row index.
        /// </summary>
        private bool tablesLinked = true;
        /// <summary>
        /// Size applied to all three text boxes. The buttons change it by 1, and it never drops
        /// below 1.
        /// </summary>
        private int editorFontSize = 16;

        public PredictionEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call returns a new array of the six slots in order. Index i here pairs with index i
        /// in SourceFilterCombos, and the where clause and row search rely on that pairing.
        /// </summary>
        private Label[] SourceFilterLabels
        {
            get { return new[] { SourceFilterLabel1, SourceFilterLabel2, SourceFilterLabel3, SourceFilterLabel4, SourceFilterLabel5, SourceFilterLabel6 }; }
        }

        private ComboBox[] SourceFilterCombos
        {
            get { return new[] { SourceFilterCombo1, SourceFilterCombo2, SourceFilterCombo3, SourceFilterCombo4, SourceFilterCombo5, SourceFilterCombo6 }; }
        }

        /// <summary>
        /// Target counterpart of the source filter arrays, with the same slot-by-slot pairing of
        /// label and combo.
        /// </summary>
        private Label[] TargetFilterLabels
        {
            get { return new[] { TargetFilterLabel1, TargetFilterLabel2, TargetFilterLabel3, TargetFilterLabel4, TargetFilterLabel5, TargetFilterLabel6 }; }
        }

        private ComboBox[] TargetFilterCombos
        {
            get { return new[] { TargetFilterCombo1, TargetFilterCombo2, TargetFilterCombo3, TargetFilterCombo4, TargetFilterCombo5, TargetFilterCombo6 }; }
        }

        /// <summary>
        /// Must run after construction, because the constructor only builds the XAML. fontMapper
        /// has to exist before LoadEditorFonts splits font chains, and LoadTargetFonts reads the
        /// editor font that LoadEditorFonts selects. LoadDatabases then loads tables, columns and
        /// the first rows of both sides.
        /// </summary>
        public void SetupEditor()
        {
            fontMapper = new FontMapper();
            LoadEditorFonts();
            LoadTargetFonts();
            LoadDatabases();
            LoadFontList();
            ApplyTheme();
        }

        /// <summary>
        /// Gives every caption, combo, button and text box a new brush from
        /// GlobalState.ThemeColors, including the filter controls that are currently collapsed.
        /// </summary>
        private void ApplyTheme()
        {
            Background = new SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
            SourceDatabaseLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);

            Label[] labels =
            {
                SourceFontLabel, SourceTableLabel, SourceColumnLabel, SourceTextFontLabel, EditorTextLabel, TargetEditorLabel,
                TargetDatabaseLabel, TargetTableLabel, TargetColumnLabel, SourceRowNumberLabel, SourceSlashLabel, SourceRowCountLabel,
                TargetRowNumberLabel, TargetSlashLabel, TargetRowCountLabel
            };
            foreach (Label label in labels.Concat(SourceFilterLabels).Concat(TargetFilterLabels))
            {
                label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
            }

            ComboBox[] combos =
            {
                SourceDatabaseCombo, SourceTableCombo, SourceColumnCombo, SourceTextFontCombo, TargetDatabaseCombo, TargetTableCombo,
                TargetColumnCombo, TargetTextFontCombo, EditorFontCombo, FontListCombo
            };
            foreach (ComboBox combo in combos.Concat(SourceFilterCombos).Concat(TargetFilterCombos))
            {
                combo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
                combo.Background = new SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
            }

            Control[] buttons =
            {
                TranslateButton, TranslateTargetButton, IncreaseFontButton, DecreaseFontButton, UpdateRecordButton, ApplyRecordButton,
                TranslateTableButton, FindReplaceButton
            };
            foreach (Control button in buttons)
            {
                button.Foreground = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);
                button.Background = new SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
            }

            // The three text boxes get only a foreground brush, so their background stays at the
            // XAML value.
            foreach (TextBox textBox in new[] { SourceTextBox, EditorTextBox, TargetTextBox })
            {
                textBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzs);
            }
        }

        /// <summary>
        /// Lists the .db files in the install folder's DataBase directory. It keeps those whose
        /// name has the fixed prefix and ends with the name of an installed language, then binds
        /// the same sorted list to both database combos.
        /// </summary>
        private void LoadDatabases()
        {
            LoadSourceFontNames();
            string folder = GlobalState.InstallFolder + "/DataBase";
            string[] files = Directory.GetFiles(folder, "*.db");
            ArrayList databases = new ArrayList();

            ResourceManager resources = GlobalState.GetLanguageResourceManager("English");
            // Each InstalledLanguageNameIndexes value is cast to an int and used as an index into this
            // language list. Leading blanks are trimmed so the suffix match is against the bare
            // language name.
            string[] languages = GlobalState.ExpandTemplateSegments(resources.GetString("LanguageStrDB"), ref resources);
            // One suffix per installed language. Each index picks an entry from the English
            // language list.
            string[] suffixes = new string[GlobalState.InstalledLanguageNameIndexes.Length];
            for (int i = 0; i < suffixes.Length; i++)
            {
                suffixes[i] = languages[(int)GlobalState.InstalledLanguageNameIndexes[i]].TrimStart();
            }

            foreach (string file in files)
            {
                // The path is split on backslashes and the last piece is cut at its first dot. For
                // example, "...DataBase\LeoHindi.db" gives "LeoHindi", and "LeoHindi.v2.db" would
                // also give "LeoHindi".
                string[] parts = file.Split('\\');
                string name = parts[parts.Length - 1].Split('.')[0];
                foreach (string suffix in suffixes)
                {
                    // Both checks are case-sensitive. The break stops a name that ends with two
                    // suffixes from being added twice.
                    if (name.EndsWith(suffix) && name.StartsWith("Leo"))
                    {
                        databases.Add(name);
                        break;
                    }
                }
            }
            databases.Sort();

            // Both combos get the same list and select index 0 with their handlers silenced. The
            // tables are then loaded explicitly, source first, because loading the target can
            // relink and reload the source.
            suppressEvents = true;
            SourceDatabaseCombo.ItemsSource = null;
            SourceDatabaseCombo.ItemsSource = databases;
            TargetDatabaseCombo.ItemsSource = null;
            TargetDatabaseCombo.ItemsSource = databases;
            SourceDatabaseCombo.SelectedIndex = 0;
            TargetDatabaseCombo.SelectedIndex = 0;
            suppressEvents = false;

            LoadSourceTables();
            LoadTargetTables();
        }

        /// <summary>
        /// Replaces the source font choices with a fixed list of ten names and selects the first,
        /// without firing the combo's handler.
        /// </summary>
        public void LoadSourceFontNames()
        {
            string[] fonts =
            {
                "LeoPalmEng01", "LeoPalmHindi", "LeoPalmHindi01K010", "LeoPalmGuj01", "LeoPalmGuj",
                "LeoPunjabi", "LeoBengali01", "LeoTelugu", "LeoOrriya", "LeoTamil"
            };
            suppressEvents = true;
            SourceTextFontCombo.Items.Clear();
            foreach (string font in fonts)
            {
                SourceTextFontCombo.Items.Add(font);
            }
            SourceTextFontCombo.SelectedIndex = 0;
            suppressEvents = false;
        }

        /// <summary>
        /// Same ten names as LoadSourceFontNames in a different order. It is bound as an
        /// ItemsSource, and its selection is not wrapped in suppressEvents.
        /// </summary>
        private void LoadFontList()
        {
            string[] fonts =
            {
                "LeoPalmEng01", "LeoPalmHindi", "LeoPalmHindi01K010", "LeoPalmGuj01", "LeoPalmGuj",
                "LeoTamil", "LeoTelugu", "LeoBengali01", "LeoPunjabi", "LeoOrriya"
            };
            FontListCombo.ItemsSource = null;
            FontListCombo.ItemsSource = fonts;
            FontListCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Filters tablesSchema down to the tables that hold predictions. It drops header,
        /// LinkedTable, FindRepCompress and Translate tables, plus any name whose lower-case form
        /// is in PrintableChartNames. The result is sorted.
        /// </summary>
        private ArrayList GetEditableTables()
        {
            ArrayList tables = new ArrayList();
            foreach (DataRow row in tablesSchema.Rows)
            {
                string name = row["Table_Name"].ToString();
                if (!name.EndsWith("_Header") && !name.StartsWith("LinkedTable") && !name.StartsWith("FindRepCompress")
                    && !name.StartsWith("Translate") && !GlobalState.PrintableChartNames.Contains(name.ToLower()))
                {
                    // Adds the raw cell object, so the combos later call ToString on it to get the
                    // table name.
                    tables.Add(row["Table_Name"]);
                }
            }
            tables.Sort();
            return tables;
        }

        /// <summary>
        /// Reloads the table schema for the chosen source database and selects its first table
        /// silently. It then calls the table handler directly, because the suppressed selection
        /// change did not run it.
        /// </summary>
        private void LoadSourceTables()
        {
            tablesSchema = DallaRa.DBModule.GetDataTableSchema("Tables", SourceDatabaseCombo.SelectedItem.ToString(), true);
            suppressEvents = true;
            ArrayList tables = GetEditableTables();
            SourceTableCombo.ItemsSource = null;
            SourceTableCombo.ItemsSource = tables;
            SourceTableCombo.SelectedIndex = 0;
            suppressEvents = false;
            SourceTableCombo_SelectionChanged(null, null);
        }

        /// <summary>
        /// Target counterpart of LoadSourceTables. The direct handler call can end by relinking and
        /// reloading the source side.
        /// </summary>
        private void LoadTargetTables()
        {
            tablesSchema = DallaRa.DBModule.GetDataTableSchema("Tables", TargetDatabaseCombo.SelectedItem.ToString(), true);
            suppressEvents = true;
            ArrayList tables = GetEditableTables();
            TargetTableCombo.ItemsSource = null;
            TargetTableCombo.ItemsSource = tables;
            TargetTableCombo.SelectedIndex = 0;
            suppressEvents = false;
            TargetTableCombo_SelectionChanged(null, null);
        }

        private void SourceDatabaseCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressEvents)
            {
                return;
            }
            LoadSourceTables();
        }

        private void TargetDatabaseCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressEvents)
            {
                return;
            }
            LoadTargetTables();
        }

        /// <summary>
        /// Choosing a source table by hand always unlinks the two sides before its columns load.
        /// </summary>
        private void SourceTableCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressEvents)
            {
                return;
            }
            if (SourceTableCombo.SelectedItem == null)
            {
                return;
            }
            tablesLinked = false;
            LoadSourceColumns();
        }

        /// <summary>
        /// Walks the table's columns in schema order. Any column whose DATA_TYPE is neither "blob"
        /// nor "text" takes the next free filter slot and joins orderByColumns, and the rest go to
        /// the value column combo. For example, Sign integer, House integer and Text blob give
        /// filters Sign and House, order "[Sign],[House]", and value column Text.
        /// </summary>
        private void ShowKeyColumns(DataRow[] columns, Label[] labels, ComboBox[] combos, ComboBox valueColumnCombo, string table, string database)
        {
            int keyIndex = 0;
            foreach (DataRow column in columns)
            {
                string name = column["COLUMN_NAME"].ToString();
                if (column["DATA_TYPE"].ToString() != "blob" && column["DATA_TYPE"].ToString() != "text")
                {
                    // A key column beyond the sixth is still counted, but it gets no slot, is not
                    // added to the ordering and is not offered as a value column.
                    if (keyIndex < labels.Length)
                    {
                        labels[keyIndex].Visibility = Visibility.Visible;
                        combos[keyIndex].Visibility = Visibility.Visible;
                        labels[keyIndex].Content = name;
                        FillFilterCombo(combos[keyIndex], labels[keyIndex].Content.ToString(), table, database);
                        if (keyIndex == 0)
                        {
                            orderByColumns = "[" + labels[keyIndex].Content + "]";
                        }
                        else
                        {
                            orderByColumns = orderByColumns + ",[" + labels[keyIndex].Content + "]";
                        }
                    }
                    keyIndex++;
                }
                else
                {
                    valueColumnCombo.Items.Add(name);
                }
            }
        }

        /// <summary>
        /// Rebuilds the source side for the chosen table. It collapses the filters, shows the key
        /// filters, loads every row ordered by the keys and shows row 1. GetTableFontName is read
        /// only after ShowSourceRow has read the row's prediction.
        /// </summary>
        private void LoadSourceColumns()
        {
            string table = SourceTableCombo.SelectedItem.ToString();
            string database = SourceDatabaseCombo.SelectedItem.ToString();
            columnsSchema = DallaRa.DBModule.GetDataTableSchema("Columns", database, true);
            suppressEvents = true;
            SourceColumnCombo.Items.Clear();
            if (columnsSchema.Columns.Contains("TABLE_NAME"))
            {
                // Picks this table's rows from the database-wide column schema. The table name is
                // placed inside quotes in the filter expression.
                DataRow[] columns = columnsSchema.Select("TABLE_NAME='" + table + "'");
                HideSourceFilters();
                ShowKeyColumns(columns, SourceFilterLabels, SourceFilterCombos, SourceColumnCombo, table, database);

                sourceRowIndex = 0;
                string query = "Select * from " + table + " order by " + orderByColumns;
                sourceRows = DallaRa.DBModule.GetDataTable(query, database, true);
                SourceRowCountLabel.Content = sourceRows.Rows.Count;
                // The row number reads 1 even when the count is 0. Nothing is read from the table
                // in that case.
                SourceRowNumberLabel.Content = (sourceRowIndex + 1).ToString();
                if (sourceRows.Rows.Count > 0)
                {
                    SourceColumnCombo.SelectedIndex = 0;
                    ShowSourceRow();
                    SourceTextFontCombo.SelectedItem = GetTableFontName();
                }
            }
            suppressEvents = false;
        }

        /// <summary>
        /// Loads the target side the same way as LoadSourceColumns. It then tests whether the
        /// source database has a table with this name, the same number of columns, the same column
        /// names and the same row count. If it does, the source combo is switched to that table and
        /// reloaded, and the two sides move together.
        /// </summary>
        private void TargetTableCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressEvents)
            {
                return;
            }
            if (TargetTableCombo.SelectedItem == null)
            {
                return;
            }
            string table = TargetTableCombo.SelectedItem.ToString();
            string database = TargetDatabaseCombo.SelectedItem.ToString();
            columnsSchema = DallaRa.DBModule.GetDataTableSchema("Columns", database, true);
            suppressEvents = true;
            TargetColumnCombo.Items.Clear();
            if (columnsSchema.Columns.Contains("TABLE_NAME"))
            {
                DataRow[] columns = columnsSchema.Select("TABLE_NAME='" + table + "'");
                HideTargetFilters();
                ShowKeyColumns(columns, TargetFilterLabels, TargetFilterCombos, TargetColumnCombo, table, database);

                targetRowIndex = 0;
                string query = "Select * from " + table + " order by " + orderByColumns;
                targetRows = DallaRa.DBModule.GetDataTable(query, database, true);
                TargetRowCountLabel.Content = targetRows.Rows.Count;
                TargetRowNumberLabel.Content = (targetRowIndex + 1).ToString();
                if (targetRows.Rows.Count > 0)
                {
                    TargetColumnCombo.SelectedIndex = 0;
                    ShowTargetRow();
                    TargetTextFontCombo.SelectedItem = GetTableFontName();
                }

                DataTable sourceSchema = DallaRa.DBModule.GetDataTableSchema("Columns", SourceDatabaseCombo.SelectedItem.ToString(), true);
                if (sourceSchema.Columns.Contains("TABLE_NAME"))
                {
                    DataRow[] sourceColumns = sourceSchema.Select("TABLE_NAME='" + table + "'");
                    tablesLinked = false;
                    if (sourceColumns.Length > 0)
                    {
                        DataRow[] targetColumns = columnsSchema.Select("TABLE_NAME='" + table + "'");
                        if (targetColumns.Length == sourceColumns.Length)
                        {
                            // Counts equal-name pairs across both lists. Because names are unique
                            // within a table, the count equals the column count only when every
                            // name matches. For example, A,B,C against A,B,D gives 2, not 3, so
                            // the sides stay unlinked.
                            int matches = 0;
                            foreach (DataRow sourceColumn in sourceColumns)
                            {
                                foreach (DataRow targetColumn in targetColumns)
                                {
                                    if (sourceColumn["COLUMN_NAME"].ToString() == targetColumn["COLUMN_NAME"].ToString())
                                    {
                                        matches++;
                                    }
                                }
                            }
                            if (matches == targetColumns.Length)
                            {
                                // The same count query, including the target's ORDER BY, runs
                                // against both databases. Only equal counts link the tables.
                                query = "Select Count(*) from " + table + " order by " + orderByColumns;
                                int sourceCount = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, SourceDatabaseCombo.SelectedItem.ToString(), true));
                                int targetCount = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, database, true));
                                if (sourceCount == targetCount)
                                {
                                    tablesLinked = true;
                                }
                            }
                        }
                    }
                }
            }
            suppressEvents = false;

            if (tablesLinked)
            {
                // The source combo changes silently. LoadSourceColumns then calls
                // HideSourceFilters, which disables the source filters and navigation while
                // tablesLinked is true.
                suppressEvents = true;
                SourceTableCombo.SelectedItem = TargetTableCombo.SelectedItem;
                suppressEvents = false;
                LoadSourceColumns();
                return;
            }
            // Unlinked: the source side gets its own filters and navigation buttons back.
            SetSourceFiltersEnabled(true);
        }

        /// <summary>
        /// Shows the current row's key values in the visible filter combos. SelectedValue matches
        /// them because FillFilterCombo set SelectedValuePath to the column name. Slot 0 is set
        /// even when hidden. Each set is suppressed so the filter handler does not search for a row
        /// again.
        /// </summary>
        private void ShowFilterValues(DataTable rows, int rowIndex, Label[] labels, ComboBox[] combos)
        {
            for (int i = 0; i < combos.Length; i++)
            {
                if (i > 0 && combos[i].Visibility != Visibility.Visible)
                {
                    continue;
                }
                suppressEvents = true;
                combos[i].SelectedValue = rows.Rows[rowIndex][labels[i].Content.ToString()];
                suppressEvents = false;
            }
        }

        /// <summary>
        /// Updates the filters before reading the text, because ShowSourceText builds its WHERE
        /// clause from the filter combos.
        /// </summary>
        private void ShowSourceRow()
        {
            SourceRowNumberLabel.Content = (sourceRowIndex + 1).ToString();
            ShowFilterValues(sourceRows, sourceRowIndex, SourceFilterLabels, SourceFilterCombos);
            ShowSourceText();
        }

        private void ShowTargetRow()
        {
            TargetRowNumberLabel.Content = (targetRowIndex + 1).ToString();
            ShowFilterValues(targetRows, targetRowIndex, TargetFilterLabels, TargetFilterCombos);
            ShowTargetText();
        }

        /// <summary>
        /// Collapsed removes the controls from the layout. BuildWhereClause and FindMatchingRow
        /// treat only visible slots as active, so every slot must be collapsed before
        /// ShowKeyColumns shows the ones in use.
        /// </summary>
        private static void CollapseFilters(Label[] labels, ComboBox[] combos)
        {
            foreach (Label label in labels)
            {
                label.Visibility = Visibility.Collapsed;
            }
            foreach (ComboBox combo in combos)
            {
                combo.Visibility = Visibility.Collapsed;
            }
        }

        private void SetSourceFiltersEnabled(bool enabled)
        {
            foreach (ComboBox combo in SourceFilterCombos)
            {
                combo.IsEnabled = enabled;
            }
            SourceFirstButton.IsEnabled = SourcePreviousButton.IsEnabled = SourceNextButton.IsEnabled = SourceLastButton.IsEnabled = enabled;
        }

        /// <summary>
        /// Besides collapsing the filters, it disables the source filters and navigation buttons
        /// while the tables are linked, because the source then follows the target.
        /// </summary>
        private void HideSourceFilters()
        {
            CollapseFilters(SourceFilterLabels, SourceFilterCombos);
            SetSourceFiltersEnabled(!tablesLinked);
        }

        private void HideTargetFilters()
        {
            CollapseFilters(TargetFilterLabels, TargetFilterCombos);
        }

        /// <summary>
        /// Binds the combo to the sorted distinct values of one key column. The display path and
        /// value path are both the column name, so SelectedValue returns the raw key value.
        /// </summary>
        private void FillFilterCombo(ComboBox combo, string column, string table, string database)
        {
            string query = "Select distinct [" + column + "] from " + table + " order by [" + column + "]";
            DataTable values = DallaRa.DBModule.GetDataTable(query, database, true);
            suppressEvents = true;
            combo.ItemsSource = null;
            combo.DisplayMemberPath = column;
            combo.SelectedValuePath = column;
            combo.ItemsSource = values.DefaultView;
            combo.SelectedIndex = 0;
            suppressEvents = false;
        }

        /// <summary>
        /// Turns the header table's encoding text for a column into the code used for decoding and
        /// for UpdatePrediction: 1 for "Encoded", 2 for "Encoding+Compression", and 0 for anything
        /// else.
        /// </summary>
        private static byte GetEncodingCode(string encoding)
        {
            if (encoding == "Encoded")
            {
                return 1;
            }
            if (encoding == "Encoding+Compression")
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Code 1 decodes the bytes, code 2 decompresses them, and any other code reads them as
        /// plain ASCII.
        /// </summary>
        private static string DecodePrediction(byte[] data, byte encodingCode)
        {
            if (encodingCode == 1)
            {
                return GlobalState.DecodeBytesToString(data);
            }
            if (encodingCode == 2)
            {
                return GlobalState.DecompressEnglishString(data);
            }
            return GlobalState.BytesToAsciiString(data);
        }

        /// <summary>
        /// Reads one value cell, picked by a WHERE clause, and decodes it.
        /// GlobalFunction.dtHeaderTable supplies two things: the encoding, from the row whose
        /// TableInfo is Encoding, and the font, from the row whose TableInfo is TableFont, both
        /// taken from the cell under this column. With no matching row it returns "". If a failure
        /// happens before the query returns rows, text still holds the WHERE clause and that is
        /// returned.
        /// </summary>
        private string ReadPrediction(string database, string table, string column, string where, out string font)
        {
            string text = where;
            font = "";
            try
            {
                // The names reaching here come from LoadDatabases and start with its
                // three-character prefix. Substring(3) therefore passes only the language part,
                // for example "Hindi".
                DallaRa.GlobalFunction.GetConnectionForTable(table, database.Substring(3));
                string query = "Select [" + column + "] from " + table + " where " + where;
                DataTable result = DallaRa.DBModule.GetDataTable(query, database, true);
                if (result.Rows.Count == 0)
                {
                    return "";
                }
                text = "";
                DataRow[] header = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                // The cast expects a blob. A null or non-binary cell throws and ends in the
                // message box below.
                byte[] data = (byte[])result.Rows[0][column];
                text = DecodePrediction(data, GetEncodingCode(header[0][column].ToString()));
                header = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='TableFont'");
                font = header[0][column].ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "ChartsTypeSelection()");
            }
            return text;
        }

        /// <summary>
        /// Builds the WHERE clause from the source filters and reads the selected source value
        /// column. If building or reading throws before ReadPrediction handles it, the clause text
        /// is returned instead of a prediction.
        /// </summary>
        private string ReadSourcePrediction(string database, out string font)
        {
            font = "";
            string where = "";
            try
            {
                where = BuildSourceWhereClause();
                return ReadPrediction(database, SourceTableCombo.SelectedItem.ToString(), SourceColumnCombo.SelectedItem.ToString(), where, out font);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "ChartsTypeSelection()");
            }
            return where;
        }

        private string ReadTargetPrediction(string database, out string font)
        {
            font = "";
            string where = "";
            try
            {
                where = BuildTargetWhereClause();
                return ReadPrediction(database, TargetTableCombo.SelectedItem.ToString(), TargetColumnCombo.SelectedItem.ToString(), where, out font);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "ChartsTypeSelection()");
            }
            return where;
        }

        /// <summary>
        /// Joins the visible filters as " [col]=value" pieces separated by " and ", with values
        /// left unquoted. For example, Sign 3 and House 7 give " [Sign]=3 and [House]=7". The first
        /// piece has no "and" only when slot 0 is visible, and ShowKeyColumns ensures this by
        /// filling slots from 0.
        /// </summary>
        private static string BuildWhereClause(Label[] labels, ComboBox[] combos)
        {
            string where = "";
            for (int i = 0; i < combos.Length; i++)
            {
                if (combos[i].Visibility != Visibility.Visible)
                {
                    continue;
                }
                where = where + (i == 0 ? " [" : " and [") + labels[i].Content + "]=" + combos[i].SelectedValue.ToString();
            }
            return where;
        }

        private string BuildSourceWhereClause()
        {
            return BuildWhereClause(SourceFilterLabels, SourceFilterCombos);
        }

        private string BuildTargetWhereClause()
        {
            return BuildWhereClause(TargetFilterLabels, TargetFilterCombos);
        }

        /// <summary>
        /// Matches one row on every non-blob column, not just the first six keys, each value
        /// quoted and a NULL matched by "is null". The Substring removes the trailing "and" and
        /// keeps the space before it. Example: " [A]='1' and [B]='2' and" becomes " [A]='1' and
        /// [B]='2' ".
        /// </summary>
        internal static string BuildRowWhereClause(DataRow[] columns, DataRow row)
        {
            string where = "";
            foreach (DataRow column in columns)
            {
                // Unlike ShowKeyColumns, only blob is excluded here and the type is compared in
                // lower case, so text columns also take part in the match.
                if (column["Data_Type"].ToString().ToLower() != "blob")
                {
                    string name = column["COLUMN_NAME"].ToString();
                    object value = row[name];
                    where = where + " [" + name + "]" + (value == DBNull.Value ? " is null" : "='" + value.ToString().Replace("'", "''") + "'") + " and";
                }
            }
            return where.Substring(0, where.Length - 3);
        }

        /// <summary>
        /// Maps GlobalFunction.TableLangName and LanguageFontCode to one of the fixed font names,
        /// and gives "" when the pair is not listed. For example, Gujarati with code 4 gives
        /// LeoPalmGuj. Punjabi accepts the Hindi fonts for codes 1 and 2 as well as its own for
        /// code 8.
        /// </summary>
        private string GetTableFontName()
        {
            string font = "";
            string language = DallaRa.GlobalFunction.TableLangName;
            int code = DallaRa.GlobalFunction.LanguageFontCode;
            if (language == "English")
            {
                if (code == 2)
                {
                    font = "LeoPalmEng01";
                }
            }
            else if (language == "Hindi" || language == "Nepali" || language == "Marathi")
            {
                if (code == 1)
                {
                    font = "LeoPalmHindi";
                }
                else if (code == 2)
                {
                    font = "LeoPalmHindi01K010";
                }
            }
            else if (language == "Gujarati")
            {
                if (code == 3)
                {
                    font = "LeoPalmGuj01";
                }
                else if (code == 4)
                {
                    font = "LeoPalmGuj";
                }
            }
            else if (language == "Punjabi")
            {
                if (code == 1)
                {
                    font = "LeoPalmHindi";
                }
                else if (code == 2)
                {
                    font = "LeoPalmHindi01K010";
                }
                else if (code == 8)
                {
                    font = "LeoPunjabi";
                }
            }
            else if (language == "Bengali")
            {
                if (code == 7)
                {
                    font = "LeoBengali01";
                }
            }
            else if (language == "Tamil")
            {
                if (code == 5)
                {
                    font = "LeoTamil";
                }
            }
            else if (language == "Telugu")
            {
                if (code == 6)
                {
                    font = "LeoTelugu";
                }
            }
            else if (language == "Oriya" && code == 10)
            {
                font = "LeoOrriya";
            }
            return font;
        }

        /// <summary>
        /// The source box is always read-only, while the target box stays editable. Setting
        /// SelectedItem also runs SourceTextFontCombo_SelectionChanged, which applies the combo's
        /// font when the name is in its list.
        /// </summary>
        private void ShowSourceText()
        {
            string font;
            sourceText = ReadSourcePrediction(SourceDatabaseCombo.SelectedItem.ToString(), out font);
            SourceTextBox.Text = sourceText;
            SourceTextBox.FontFamily = new FontFamily(font);
            SourceTextBox.FontSize = editorFontSize;
            SourceTextBox.IsReadOnly = true;
            SourceTextFontCombo.SelectedItem = font;
        }

        private void ShowTargetText()
        {
            string font;
            targetText = ReadTargetPrediction(TargetDatabaseCombo.SelectedItem.ToString(), out font);
            TargetTextBox.Text = targetText;
            TargetTextBox.FontFamily = new FontFamily(font);
            TargetTextBox.FontSize = editorFontSize;
            TargetTextFontCombo.SelectedItem = font;
        }

        /// <summary>
        /// Collects the source and destination font names from the Translation table in the master
        /// database, splits each into its chain of family names, and adds only families installed
        /// on the system. Items are FontFamily objects, not strings, so EditorFontCombo.Text and
        /// SelectedItem.ToString give the family source name.
        /// </summary>
        private void LoadEditorFonts()
        {
            try
            {
                suppressEvents = true;
                EditorFontCombo.Items.Clear();
                // The target font list is cleared here as well. LoadTargetFonts refills it
                // afterwards from the selected editor font.
                TargetTextFontCombo.Items.Clear();
                // The UNION result takes its column name from the first SELECT, which is why every
                // row is read through Source_font_name.
                DataTable fonts = DallaRa.DBModule.GetDataTable("select Source_font_name from Translation Union select destination_font_name  from Translation order by Source_font_name", "LeoMaster", true);
                for (int i = 0; i < fonts.Rows.Count; i++)
                {
                    string fontName = Convert.ToString(fonts.Rows[i]["Source_font_name"]);
                    foreach (string familyName in fontMapper.Split_Font_Chain(fontName))
                    {
                        foreach (FontFamily family in Fonts.SystemFontFamilies.OrderBy(f => f.Source))
                        {
                            if (family.Source == familyName && !EditorFontCombo.Items.Contains(family))
                            {
                                EditorFontCombo.Items.Add(family);
                            }
                        }
                    }
                }
                if (EditorFontCombo.Items.Count > 0)
                {
                    EditorFontCombo.SelectedIndex = 0;
                }
                suppressEvents = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Lists the installed families reachable from the fonts mapped to the selected editor
        /// font, as strings. It then appends whichever of the ten fixed names are missing. When no
        /// font maps to the editor font, the list stays empty and nothing is selected.
        /// </summary>
        private void LoadTargetFonts()
        {
            try
            {
                TargetTextFontCombo.Items.Clear();
                string mappedFont = fontMapper.Get_Font_Name(EditorFontCombo.SelectedItem.ToString());
                string[] sourceFonts = fontMapper.Get_Mapped_Font(mappedFont);
                if (sourceFonts.Length > 0)
                {
                    foreach (string sourceFont in sourceFonts)
                    {
                        foreach (string familyName in fontMapper.Split_Font_Chain(sourceFont))
                        {
                            foreach (FontFamily family in Fonts.SystemFontFamilies.OrderBy(f => f.Source))
                            {
                                if (family.Source == familyName && !TargetTextFontCombo.Items.Contains(family.Source))
                                {
                                    TargetTextFontCombo.Items.Add(family.Source);
                                }
                            }
                        }
                    }

                    string[] fonts =
                    {
                        "LeoPalmEng01", "LeoPalmHindi", "LeoPalmHindi01K010", "LeoPalmGuj01", "LeoPalmGuj",
                        "LeoPunjabi", "LeoBengali01", "LeoTelugu", "LeoOrriya", "LeoTamil"
                    };
                    suppressEvents = true;
                    foreach (string font in fonts)
                    {
                        if (!TargetTextFontCombo.Items.Contains(font))
                        {
                            TargetTextFontCombo.Items.Add(font);
                        }
                    }
                    suppressEvents = false;
                }
                if (TargetTextFontCombo.Items.Count > 0)
                {
                    TargetTextFontCombo.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Returns the index of the first row whose values, compared as strings, equal the
        /// SelectedValue of every visible filter, or 0 if no row matches. Slot 0 always counts. For
        /// example, visible filters Sign 3 and House 7 give visibleCount 2, and a row holding "3"
        /// and "7" is returned once i reaches 1. The scan stops at the first hidden slot, so
        /// visible slots must be contiguous from 0.
        /// </summary>
        private static int FindMatchingRow(DataTable rows, Label[] labels, ComboBox[] combos)
        {
            int visibleCount = 1;
            for (int i = 1; i < combos.Length; i++)
            {
                if (combos[i].Visibility == Visibility.Visible)
                {
                    visibleCount++;
                }
            }
            for (int row = 0; row < rows.Rows.Count; row++)
            {
                for (int i = 0; i < combos.Length; i++)
                {
                    if (combos[i].Visibility != Visibility.Visible
                        || rows.Rows[row][labels[i].Content.ToString()].ToString() != combos[i].SelectedValue.ToString())
                    {
                        break;
                    }
                    if (i + 1 == visibleCount)
                    {
                        return row;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// A filter picked by hand jumps to the first row matching all the filters and reloads that
        /// row's text.
        /// </summary>
        private void SourceFilterCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressEvents)
            {
                return;
            }
            sourceRowIndex = FindMatchingRow(sourceRows, SourceFilterLabels, SourceFilterCombos);
            ShowSourceRow();
        }

        /// <summary>
        /// A different value column re-reads the text for the same row, using the current filter
        /// values.
        /// </summary>
        private void SourceColumnCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressEvents)
            {
                return;
            }
            ShowSourceText();
        }

        private void TargetColumnCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressEvents)
            {
                return;
            }
            ShowTargetText();
        }

        private void SourceFirstButton_Click(object sender, RoutedEventArgs e)
        {
            sourceRowIndex = 0;
            ShowSourceRow();
        }

        /// <summary>
        /// Clamps at the first row instead of wrapping around.
        /// </summary>
        private void SourcePreviousButton_Click(object sender, RoutedEventArgs e)
        {
            sourceRowIndex--;
            if (sourceRowIndex <= 0)
            {
                sourceRowIndex = 0;
            }
            ShowSourceRow();
        }

        /// <summary>
        /// Clamps at the last row. Pressing Next on the last row shows that row again.
        /// </summary>
        private void SourceNextButton_Click(object sender, RoutedEventArgs e)
        {
            sourceRowIndex++;
            if (sourceRowIndex >= sourceRows.Rows.Count)
            {
                sourceRowIndex = sourceRows.Rows.Count - 1;
            }
            ShowSourceRow();
        }

        private void SourceLastButton_Click(object sender, RoutedEventArgs e)
        {
            sourceRowIndex = sourceRows.Rows.Count - 1;
            ShowSourceRow();
        }

        /// <summary>
        /// TextElement.SetFontSize sets the same inherited FontSize property that TextBox uses, so
        /// the new size shows on all three boxes at once.
        /// </summary>
        private void IncreaseFontButton_Click(object sender, RoutedEventArgs e)
        {
            editorFontSize++;
            TextElement.SetFontSize(SourceTextBox, editorFontSize);
            TextElement.SetFontSize(EditorTextBox, editorFontSize);
            TextElement.SetFontSize(TargetTextBox, editorFontSize);
        }

        /// <summary>
        /// The size stops at 1, but it is reapplied even when it did not change.
        /// </summary>
        private void DecreaseFontButton_Click(object sender, RoutedEventArgs e)
        {
            if (editorFontSize > 1)
            {
                editorFontSize--;
            }
            TextElement.SetFontSize(SourceTextBox, editorFontSize);
            TextElement.SetFontSize(EditorTextBox, editorFontSize);
            TextElement.SetFontSize(TargetTextBox, editorFontSize);
        }

        /// <summary>
        /// Closes the editor by removing it from the Panel that ArrayHelpers.FindAncestor returns
        /// for it.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void TargetFilterCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressEvents)
            {
                return;
            }
            FindTargetRow();
        }

        /// <summary>
        /// Linking requires equal column names and row counts, and both sides sort by the same key
        /// columns. The same index therefore points at the matching source record.
        /// </summary>
        private void ShowLinkedSourceRow()
        {
            if (tablesLinked)
            {
                sourceRowIndex = targetRowIndex;
                ShowSourceRow();
            }
        }

        /// <summary>
        /// Used both by the target filters and after a record update, so the row, its text and any
        /// linked source row are all refreshed.
        /// </summary>
        private void FindTargetRow()
        {
            targetRowIndex = FindMatchingRow(targetRows, TargetFilterLabels, TargetFilterCombos);
            ShowTargetRow();
            ShowLinkedSourceRow();
        }

        private void TargetFirstButton_Click(object sender, RoutedEventArgs e)
        {
            targetRowIndex = 0;
            ShowTargetRow();
            ShowLinkedSourceRow();
        }

        /// <summary>
        /// Clamps at the first target row, then mirrors the move on the source when linked.
        /// </summary>
        private void TargetPreviousButton_Click(object sender, RoutedEventArgs e)
        {
            targetRowIndex--;
            if (targetRowIndex <= 0)
            {
                targetRowIndex = 0;
            }
            ShowTargetRow();
            ShowLinkedSourceRow();
        }

        /// <summary>
        /// Clamps at the last target row, then mirrors the move on the source when linked.
        /// </summary>
        private void TargetNextButton_Click(object sender, RoutedEventArgs e)
        {
            targetRowIndex++;
            if (targetRowIndex >= targetRows.Rows.Count)
            {
                targetRowIndex = targetRows.Rows.Count - 1;
            }
            ShowTargetRow();
            ShowLinkedSourceRow();
        }

        private void TargetLastButton_Click(object sender, RoutedEventArgs e)
        {
            targetRowIndex = targetRows.Rows.Count - 1;
            ShowTargetRow();
            ShowLinkedSourceRow();
        }

        /// <summary>
        /// Applies the chosen name as the source box's font. HasItems keeps the handler from acting
        /// while the list is being cleared.
        /// </summary>
        private void SourceTextFontCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (SourceTextFontCombo.HasItems)
                {
                    SourceTextBox.FontFamily = new FontFamily(SourceTextFontCombo.SelectedItem.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// The editor combo holds FontFamily objects, so the item is used directly. A
        /// non-FontFamily item would set null.
        /// </summary>
        private void EditorFontCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (EditorFontCombo.HasItems)
                {
                    EditorTextBox.FontFamily = EditorFontCombo.SelectedItem as FontFamily;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void TargetTextFontCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (TargetTextFontCombo.HasItems)
                {
                    TargetTextBox.FontFamily = new FontFamily(TargetTextFontCombo.SelectedItem.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Looks up the mapping between the two fonts' mapped names and splits its substitution
        /// string on "*#*" into a flat list of alternating from and to pieces. For example,
        /// "a*#*b*#*c*#*d" gives a→b, then c→d.
        /// </summary>
        private string[] GetConversionPairs(string fromFont, string toFont)
        {
            FontMapper.FontMapping mapping = fontMapper.Fetch_Font(fontMapper.Get_Font_Name(fromFont), fontMapper.Get_Font_Name(toFont));
            return mapping.Font_Subst.Split(new[] { "*#*" }, StringSplitOptions.None);
        }

        /// <summary>
        /// Applies the pairs in list order, so a later pair also sees the output of earlier ones.
        /// The list must have an even count, because each step reads pairs[i + 1]. Null or empty
        /// text returns "".
        /// </summary>
        private string ConvertText(string[] pairs, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            for (int i = 0; i < pairs.Length; i += 2)
            {
                text = fontMapper.ReplaceFontSymbol(pairs[i], pairs[i + 1], text);
            }
            return text;
        }

        /// <summary>
        /// Converts the read-only source text from its font into the editor font and shows it in
        /// the editor. isTranslating stays set while the editor box changes, so TextChanged does
        /// not write the result straight into the target box.
        /// </summary>
        private void TranslateButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                isTranslating = true;
                string[] pairs = GetConversionPairs(SourceTextFontCombo.Text.Trim(), EditorFontCombo.Text.Trim());
                string converted;
                using (new DisposableScope())
                {
                    converted = ConvertText(pairs, SourceTextBox.Text);
                }
                EditorTextBox.Text = converted;
                isTranslating = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Same as the source translation, except the text comes from the target box and is
        /// converted from the target font.
        /// </summary>
        private void TranslateTargetButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                isTranslating = true;
                string[] pairs = GetConversionPairs(TargetTextFontCombo.Text.Trim(), EditorFontCombo.Text.Trim());
                string converted;
                using (new DisposableScope())
                {
                    converted = ConvertText(pairs, TargetTextBox.Text);
                }
                EditorTextBox.Text = converted;
                isTranslating = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Reverse direction: converts the editor text from the editor font into the target font
        /// and puts it in the target box. Nothing is saved until UpdateRecordButton_Click.
        /// </summary>
        private void ApplyRecordButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                isTranslating = false;
                string[] pairs = GetConversionPairs(EditorFontCombo.Text.Trim(), TargetTextFontCombo.Text.Trim());
                string converted;
                using (new DisposableScope())
                {
                    converted = ConvertText(pairs, EditorTextBox.Text);
                }
                TargetTextBox.Text = converted;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Same direction as TranslateTargetButton_Click, but on a given string with no UI change.
        /// TranslateTableButton_Click calls it once for every cell.
        /// </summary>
        private string TranslateText(string text)
        {
            isTranslating = false;
            string[] pairs = GetConversionPairs(TargetTextFontCombo.Text.Trim(), EditorFontCombo.Text.Trim());
            return ConvertText(pairs, text);
        }

        /// <summary>
        /// Each edit a user makes in the editor converts the whole editor text again and replaces
        /// the target box with it.
        /// </summary>
        private void EditorTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (isTranslating)
            {
                return;
            }
            ApplyRecordButton_Click(null, null);
        }

        /// <summary>
        /// GlobalState.IsEditMode acts as a gate, so a second dialog is not opened while it is set.
        /// The dialog is bound to the given text box by reference.
        /// </summary>
        private TextBox OpenFindReplace(ref TextBox textBox)
        {
            if (!GlobalState.IsEditMode)
            {
                GlobalState.IsEditMode = true;
                FindReplaceDialog dialog = new FindReplaceDialog();
                dialog.BindTextBox(ref textBox);
                dialog.Show();
            }
            return textBox;
        }

        /// <summary>
        /// Replaces the target text with DBModule.EncodeString's output, in the box only, not in
        /// the database.
        /// </summary>
        private void EncodeButton_Click(object sender, RoutedEventArgs e)
        {
            TargetTextBox.Text = DallaRa.DBModule.EncodeString(TargetTextBox.Text);
        }

        private void EditorTextLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OpenFindReplace(ref EditorTextBox);
        }

        private void TargetEditorLabel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OpenFindReplace(ref TargetTextBox);
        }

        private string ApplySubstitution(string text)
        {
            return text.Replace(SubstituteFrom, SubstituteTo);
        }

        private void UpdateRecordButton_Click(object sender, RoutedEventArgs e)
        {
            string text = TargetTextBox.Text;
            string where = BuildTargetWhereClause();
            if (MessageBox.Show("Update this record?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                string table = TargetTableCombo.SelectedItem.ToString();
                string valueColumn = TargetColumnCombo.SelectedItem.ToString();
                DallaRa.GlobalFunction.PredictionUpdateQueryStr = "Update [" + table + "] set [" + valueColumn + "]=@p1 where " + where;
                DallaRa.GlobalFunction.GetConnectionForTable(table, TargetDatabaseCombo.SelectedItem.ToString().Substring(3));
                DataRow[] encodings = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                byte encodingCode = GetEncodingCode(encodings[0][valueColumn].ToString());
                DallaRa.GlobalFunction.UpdatePrediction(text, encodingCode);
                FindTargetRow();
            }
        }

        /// <summary>
        /// After an OK from the prediction-mode dialog and a confirmation, it rewrites the selected
        /// value column of every row in the target table. Each value is decoded, gets
        /// ApplySubstitution, and is saved with the column's encoding. Each row is identified by
        /// BuildRowWhereClause over all its non-blob columns, and it is written even when nothing
        /// changed.
        /// </summary>
        private void FindReplaceButton_Click(object sender, RoutedEventArgs e)
        {
            FindReplaceDialog dialog = new FindReplaceDialog();
            dialog.isPredictionMode = true;
            System.Windows.Forms.DialogResult result = dialog.ShowDialog();
            try
            {
                if (result != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                string database = TargetDatabaseCombo.SelectedItem.ToString();
                string code = database.Substring(3);
                if (MessageBox.Show("Do you want to Find and Replace in complete table ?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return;
                }
                using (new DisposableScope())
                {
                    DataTable schema = DallaRa.DBModule.GetDataTableSchema("Columns", database, true);
                    string table = TargetTableCombo.SelectedItem.ToString();
                    DallaRa.GlobalFunction.GetConnectionForTable(table, code);
                    DataRow[] columns = schema.Select("TABLE_NAME='" + table + "'");
                    string orderBy = "";
                    foreach (DataRow column in columns)
                    {
                        string type = column["DATA_TYPE"].ToString().ToLower();
                        // StartsWith lets types such as "integer(4)" count as well. Only integer
                        // and numeric columns set the read order.
                        if (type.StartsWith("integer") || type.StartsWith("numeric"))
                        {
                            orderBy = orderBy + " [" + column["COLUMN_NAME"].ToString() + "],";
                        }
                    }
                    // Drops the trailing comma. For example, " [Sign], [House]," becomes " [Sign],
                    // [House]".
                    orderBy = orderBy.Substring(0, orderBy.Length - 1);
                    string query = "Select * from " + table + " order by " + orderBy;
                    DataTable rows = DallaRa.DBModule.GetDataTable(query, database, true);
                    if (rows.Rows.Count == 0)
                    {
                        return;
                    }
                    DataRow[] encodings = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                    foreach (DataRow row in rows.Rows)
                    {
                        string valueColumn = TargetColumnCombo.SelectedItem.ToString();
                        byte encodingCode = GetEncodingCode(encodings[0][valueColumn].ToString());
                        string text = DecodePrediction((byte[])row[valueColumn], encodingCode);
                        string replaced = ApplySubstitution(text);
                        DallaRa.GlobalFunction.PredictionUpdateQueryStr = "Update [" + table + "] set " + valueColumn + "=@p1 where " + BuildRowWhereClause(columns, row);
                        DallaRa.GlobalFunction.UpdatePrediction(replaced, encodingCode);
                    }
                }
                MessageBox.Show("Done...");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Converts every value column in TargetColumnCombo, for every row of the target table,
        /// from the target font to the editor font, and writes each cell back with its own
        /// encoding. It then records the language suffix and its font code in the master
        /// LinkedTable row for this table.
        /// </summary>
        private void TranslateTableButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string database = TargetDatabaseCombo.SelectedItem.ToString();
                string code = database.Substring(3);
                byte fontCode = GlobalState.LanguageNameToCode(code);
                // For example, suffix "Hindi" with font code 2 gives "Hindi,2". This text is
                // stored in the LinkedTable column named after the suffix.
                string linkCode = code + "," + fontCode;
                string question = "Do you want to translate complete table from source font '" + TargetTextFontCombo.Text.Trim()
                    + "' to destination font '" + EditorFontCombo.Text.Trim() + "' and LinkedTable code is '" + linkCode + "'?";
                if (MessageBox.Show(question, "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return;
                }
                string table;
                using (new DisposableScope())
                {
                    DataTable schema = DallaRa.DBModule.GetDataTableSchema("Columns", database, true);
                    table = TargetTableCombo.SelectedItem.ToString();
                    DallaRa.GlobalFunction.GetConnectionForTable(table, code);
                    DataRow[] columns = schema.Select("TABLE_NAME='" + table + "'");
                    string orderBy = "";
                    foreach (DataRow column in columns)
                    {
                        if (column["Data_Type"].ToString().ToLower() != "blob")
                        {
                            orderBy = orderBy + " [" + column["COLUMN_NAME"].ToString() + "],";
                        }
                    }
                    orderBy = orderBy.Substring(0, orderBy.Length - 1);
                    string query = "Select * from " + table + " order by " + orderBy;
                    DataTable rows = DallaRa.DBModule.GetDataTable(query, database, true);
                    if (rows.Rows.Count == 0)
                    {
                        return;
                    }
                    DataRow[] encodings = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                    foreach (DataRow row in rows.Rows)
                    {
                        foreach (object item in TargetColumnCombo.Items)
                        {
                            string valueColumn = item.ToString();
                            byte encodingCode = GetEncodingCode(encodings[0][valueColumn].ToString());
                            string text = DecodePrediction((byte[])row[valueColumn], encodingCode);
                            string translated = TranslateText(text);
                            // One non-overlapping pass, so runs of line breaks shrink but may not
                            // reach one. For example, four CRLFs become two, and three become two.
                            translated = translated.Replace("\r\n\r\n", "\r\n");
                            // LanguageFontCode is switched to this database's code only for the
                            // UpdatePrediction call, then restored before the next cell.
                            byte previousFontCode = (byte)DallaRa.GlobalFunction.LanguageFontCode;
                            DallaRa.GlobalFunction.LanguageFontCode = fontCode;
                            DallaRa.GlobalFunction.PredictionUpdateQueryStr = "Update [" + table + "] set " + valueColumn + "=@p1 where " + BuildRowWhereClause(columns, row);
                            DallaRa.GlobalFunction.UpdatePrediction(translated, encodingCode);
                            DallaRa.GlobalFunction.LanguageFontCode = previousFontCode;
                        }
                    }
                }
                // Quotes in the stored code and in the table name are doubled for the SQL string
                // literals.
                string update = "update LinkedTable set " + code + "='" + linkCode.Replace("'", "''")
                    + "' where [Tables] like '" + table.Replace("'", "''") + "'";
                DallaRa.DBModule.GetExecuteNonQuery(update, "LeoMaster", true);
                MessageBox.Show("Translation Complete...");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
    }
}
