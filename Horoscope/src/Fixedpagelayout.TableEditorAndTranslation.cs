/*
 * Runs the table editor of the page-layout window: it lists a table's columns, shows the stored
 * entries of one column in a preview, switches the edit controls on and off, and rewrites every
 * entry when the table's font changes. LoadColumns2 fills columnCombo with the text-like columns
 * of table acve and then calls LoadTable. LoadTable reads the header rows labelled TableFont,
 * Encoding and Vars into their text boxes and combos, then renders each remaining row twice: as
 * coloured runs in previewTextBlock and as paragraphs in previewDocument. OnFontChanged compares
 * font categories and may call TranslateTable, which decodes each stored cell, remaps its symbols
 * through TranslateText and writes it back through GlobalFunction. The shared isUpdating flag is
 * raised around every selection set by code, so the selection handlers ignore changes that did not
 * come from the user.
 */
using DallaRa;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Media;
using System.Security.AccessControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Opens FrmTableCreate for the table selected in masterControl and fills its list with
        /// that table's columns, each written as "[name] type"; for example, a blob column Topic
        /// appears as "[Topic] blob".
        /// </summary>
        public void CreateTable()
        {
            FrmTableCreate FTC = new FrmTableCreate();
            FTC.DatabaseName = masterControl.cbe_Databases.SelectedItem.ToString();
            FTC.ButtonViewbox.Visibility = Visibility.Visible;
            FTC.FooterViewbox.Visibility = Visibility.Hidden;
            FTC.ScaleViewbox.Visibility = Visibility.Hidden;
            FTC.Width = 450;
            FTC.Height = 400;
            FTC.TableName = masterControl.cbe_Tables.SelectedItem.ToString();
            // acut is replaced with the column schema of the whole selected database; the
            // TABLE_NAME filter on the next line narrows it to the selected table. LoadColumns2
            // refreshes the same field.
            acut = DBModule.GetDataTableSchema("Columns", masterControl.cbe_Databases.SelectedItem.ToString(), true);
            DataRow[] dr = acut.Select("TABLE_NAME='" + masterControl.cbe_Tables.SelectedItem.ToString() + "'");
            FTC.lbx_column.Items.Clear();
            for (int i = 0; i < dr.Length; i++)
                FTC.lbx_column.Items.Add("[" + dr[i]["COLUMN_NAME"].ToString() + "] " + dr[i]["Data_Type"].ToString());
            // ShowDialog blocks until the dialog closes, so ResolveLanguageTable always runs after
            // any change made in it.
            FTC.ShowDialog();
               
            ResolveLanguageTable();
        }

        private void OnSourceChanged(object sender, SelectionChangedEventArgs e)
        {
            // isUpdating is set while code changes selections, so the page is rendered only for
            // changes made by the user.
            if (isUpdating)
                return;
            this.RenderPage();
        }


        /// <summary>
        /// Fills fontCombo with every system font name in sorted order and binds the encoding, vars
        /// and content combos to their lists, selecting the first item of each. isUpdating stays
        /// raised for the whole method, so OnFontChanged and the other selection handlers ignore
        /// these selections.
        /// </summary>
        private void LoadFontLists()
        {
            this.isUpdating = true;
            fontCombo.Items.Clear();
            ArrayList ItemList = new ArrayList();
            foreach (FontFamily font in Fonts.SystemFontFamilies)
            {
                ItemList.Add(font.ToString());
            }
            ItemList.Sort();
            foreach (string str in ItemList)
            {
                fontCombo.Items.Add(str);
            }
            fontCombo.SelectedIndex = 0;
            // ItemsSource is cleared before it is set again because assigning the same list
            // instance to a dependency property raises no change, so the combo would not refresh
            // its items.
            encodingCombo.ItemsSource = null;
            encodingCombo.ItemsSource = encodingList;
            encodingCombo.SelectedIndex =0;
            varsCombo.ItemsSource = null;
            varsCombo.ItemsSource = varsList;
            varsCombo.SelectedIndex = 0;
            contentCombo.ItemsSource = null;
            contentCombo.ItemsSource = extraList;
            contentCombo.SelectedIndex = 0;
            this.isUpdating = false;
        }

        private void OnPlaceholderClick(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Lists in columnCombo only the blob or text columns of table acve, leaving out the
        /// TableInfo column, which holds each row's label rather than content. It then loads the
        /// table for the first listed column. isUpdating keeps OnColumnSelectionChanged from
        /// loading the table a second time while the combo is filled and selected.
        /// </summary>
        private void LoadColumns2()
        {
            acut = DBModule.GetDataTableSchema("Columns", masterControl.cbe_Databases.SelectedItem.ToString(), true);
            this.isUpdating = true;
            columnCombo.Items.Clear();
           
            DataRow[] dr = acut.Select("TABLE_NAME='" + acve + "'");
            for (int i = 0; i < dr.Length; i++)
            {
                // The type check is lower-cased, so "BLOB" and "Text" are accepted as well.
                if (dr[i]["DATA_TYPE"].ToString().ToLower() == "blob" || dr[i]["DATA_TYPE"].ToString().ToLower() == "text")
                {
                    if (dr[i]["COLUMN_NAME"].ToString() != "TableInfo")
                        columnCombo.Items.Add(dr[i]["COLUMN_NAME"].ToString());
                }
            }
            columnCombo.SelectedIndex = 0;
            this.isUpdating = false;
            LoadTable(acve);
        }
         /// <summary>
         /// Reads every row of strtable and shows the cells of the column selected in columnCombo.
         /// The rows labelled TableFont, Encoding and Vars must exist, because dr[0] is read
         /// without a check. Each of these header values goes to its text box and, with isUpdating
         /// raised, to the matching combo, so no selection handler writes it back.
         /// </summary>
         private void LoadTable(string strtable)
        {
            query = "Select * from [" + strtable + "]";
            DataTable dt1 = DBModule.GetDataTable(query, masterControl.cbe_Databases.SelectedItem.ToString(), true);
            DataRow[] dr = dt1.Select("TableInfo='TableFont'");
            fontTextBox.Text = dr[0][columnCombo.SelectedItem.ToString()].ToString();
            this.isUpdating = true;
            fontCombo.SelectedItem = fontTextBox.Text;
            this.isUpdating = false;
            // The rich-text preview takes the font stored for this column, so entries typed in
            // edit mode use the table's own font.
            previewDocument.FontFamily = new FontFamily(fontTextBox.Text);
            
            dr = dt1.Select("TableInfo='Encoding'");
            encodingTextBox.Text = dr[0][columnCombo.SelectedItem.ToString()].ToString();
            this.isUpdating = true;
            encodingCombo.SelectedItem = encodingTextBox.Text;
            this.isUpdating = false;

            dr = dt1.Select("TableInfo='Vars'");
            varsTextBox.Text = dr[0][columnCombo.SelectedItem.ToString()].ToString();
            this.isUpdating = true;
            varsCombo.SelectedItem = varsTextBox.Text;
            this.isUpdating = false;

            // Every row that is not one of the three header rows is treated as an entry and
            // rendered in both previews.
            this.isUpdating = true;
            if (dt1.Rows.Count > 0)
            {
                previewDocument.Blocks.Clear();
                previewDocument.FontSize = acuz;
                previewRichTextBox.Focusable = true;
                previewRichTextBox.IsReadOnly = false;
                // Display mode starts with the read-only text block in contentBorder shown and the
                // editable rich text box hidden. ToggleContentEdit swaps the two.
                previewRichTextBox.Visibility = Visibility.Hidden;
                contentBorder.Visibility = Visibility.Visible;
                previewTextBlock.Inlines.Clear();
                previewTextBlock.FontSize = acuz;
                 for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    if (dt1.Rows[i]["TableInfo"].ToString() != "TableFont" && dt1.Rows[i]["TableInfo"].ToString() != "Encoding" && dt1.Rows[i]["TableInfo"].ToString() != "Vars")
                    {
                        Run r = new Run();
                        r.FontFamily = new FontFamily("LeoPalmEng01");
                        // Rows whose index is above 3 get a leading line break so consecutive
                        // entries are separated by a blank line. For example, row 4 labelled Sun
                        // renders as "\r\n#*Sun\r\n", while row 3 renders as "#*Sun\r\n".
                        if (i > 3)
                            r.Text = "\r\n#*" + dt1.Rows[i]["TableInfo"].ToString() + "\r\n";
                        else
                            r.Text = "#*" + dt1.Rows[i]["TableInfo"].ToString() + "\r\n";
                        r.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HexaDecimalTextColor);
                        previewTextBlock.Inlines.Add(r);
                        r = new Run();
                        r.FontFamily = new FontFamily("LeoPalmEng01");
                        r.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HexaDecimalTextColor);
                        // In the rich text the label gets no trailing line break, because each
                        // Paragraph already starts on its own line.
                        r.Text = "#*" + dt1.Rows[i]["TableInfo"].ToString();
                        previewDocument.Blocks.Add(new Paragraph(r));
                       
                        // The entry is found again by its label, and dr[0] is the first match. If
                        // two rows share a label, both show the first row's text.
                        dr = dt1.Select("TableInfo='" + dt1.Rows[i]["TableInfo"].ToString() + "'");
                        string s = dr[0][columnCombo.SelectedItem.ToString()].ToString();
                        // The text is split on single spaces, and each token becomes its own run:
                        // tokens wrapped in angle brackets use the LeoPalmEng01 font, and the rest
                        // use the table font. For example, "Sun <x> rises" gives the runs "Sun ",
                        // "<x> " and "rises"; the space is added back to every token except the
                        // last.
                        string[] svc = s.Split(' ');
                        string ss = "";
                        for (int j = 0; j < svc.Length; j++)
                        {
                           r = new Run();
                            if (svc[j].StartsWith("<") && svc[j].EndsWith(">"))
                            {
                                  r.FontFamily = new FontFamily("LeoPalmEng01");
                                 ss = svc[j];
                            }
                            else
                            {
                                 r.FontFamily = new FontFamily(fontTextBox.Text);
                                 ss = svc[j];
                            }
                            if(j<svc.Length-1)
                                 ss=ss+" ";
                            r.Text = ss;
                            r.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DescriptionTextColor);
                            previewTextBlock.Inlines.Add(r);
                        }
                        // The rich-text copy keeps the whole cell as one run in the table font, so
                        // editing it does not split the text into tokens.
                        r = new Run();
                        r.FontFamily = new FontFamily(fontTextBox.Text);
                        r.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DescriptionTextColor);
                        r.Text = dr[0][columnCombo.SelectedItem.ToString()].ToString();
                        previewDocument.Blocks.Add(new Paragraph(r));
                    }
                }
            }
            else
            {
                // With no rows at all, both previews are cleared so no text from the previous
                // table remains.
                previewDocument.Blocks.Clear();
                previewTextBlock.Inlines.Clear();
            }
            this.isUpdating = false;
            // ShowDisplayMode runs after every load, so any edit toggle left open is reset to
            // "Edit".
            ShowDisplayMode();
        }
        private void OnColumnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.isUpdating)
                return;
            // The table is reloaded for the newly selected column before the page is rendered, so
            // the render uses that column's font and text.
            this.LoadTable(acve);
            RenderPage();
        }
        private void OnSecondPlaceholderClick(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Puts every edit toggle back to display mode: each header text box is shown instead of
        /// its combo, each state counter goes to 0, and each button reads "Edit". It also disables
        /// content apply and shows the read-only preview text block. contentCombo itself stays
        /// visible.
        /// </summary>
        private void ShowDisplayMode()
        {
            fontTextBox.Visibility = Visibility.Visible;
            fontCombo.Visibility = Visibility.Hidden;
            fontEditState = 0;
            fontEditButton.Content = "Edit";
            
            encodingTextBox.Visibility = Visibility.Visible;
            encodingCombo.Visibility = Visibility.Hidden;
            encodingEditState = 0;
            encodingEditButton.Content = "Edit";

            varsTextBox.Visibility = Visibility.Visible;
            varsCombo.Visibility = Visibility.Hidden;
            varsEditState = 0;
            varsEditButton.Content = "Edit";
           
            contentCombo.Visibility = Visibility.Visible;
            contentApplyButton.IsEnabled = false;
            contentEditState = 0;
            contentEditButton.Content = "Edit";

            previewRichTextBox.Visibility = Visibility.Hidden;
            previewTextBlock.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Two-state toggle on varsEditState. At 0 it swaps the text box for the combo and
        /// preselects the stored value, or clears the selection when the text is empty. Otherwise
        /// it returns to the text box. isUpdating keeps the preselection from counting as a user
        /// change.
        /// </summary>
        private void ToggleVarsEdit(object sender, RoutedEventArgs e)
        { 
            if (varsEditState == 0)
            {
                varsTextBox.Visibility = Visibility.Hidden;
                varsCombo.Visibility = Visibility.Visible;
                varsEditState++;
                 varsEditButton.Content = "Back";
                this.isUpdating = true;
                if (varsTextBox.Text.Length > 0)
                    varsCombo.SelectedItem = varsTextBox.Text;
                else
                    varsCombo.SelectedIndex = -1;
                this.isUpdating = false;
            }
            else
            {
                varsTextBox.Visibility = Visibility.Visible;
                varsCombo.Visibility = Visibility.Hidden;
                varsEditState = 0;
                varsEditButton.Content = "Edit";
            }
        }
        /// <summary>
        /// Two-state toggle on contentEditState. At 0 it enables the apply button and shows the
        /// editable rich text box in place of the read-only border. Otherwise it disables apply and
        /// shows the border again.
        /// </summary>
        private void ToggleContentEdit(object sender, RoutedEventArgs e)
        {
            if (contentEditState == 0)
            {
                contentApplyButton.IsEnabled = true;
                contentEditState++;
                 contentEditButton.Content = "Back";
                previewRichTextBox.Visibility = Visibility.Visible;
                previewRichTextBox.Focusable = true;
                previewRichTextBox.IsReadOnly = false;
                 contentBorder.Visibility = Visibility.Hidden;
            }
            else
            {
                contentApplyButton.IsEnabled = false;
                contentEditState = 0;
                 contentEditButton.Content = "Edit";
                 previewRichTextBox.Visibility = Visibility.Hidden;
                 contentBorder.Visibility = Visibility.Visible;
            }
        }
       

        private void OnFontChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selections made by code, such as the revert below or the sync in LoadTable, are
            // ignored here.
            if (this.isUpdating)
                return;
            int Code1 = 0;
            int Code2 = 0;
           
           
            if (fontCombo.SelectedItem.ToString() != fontTextBox.Text)
            {
                
                // Looks up the category code of each font in FontCategoryMaster of the LeoMaster
                // database by searching FontList for the name wrapped in "*#*" delimiters. For
                // example, Arial is matched with the pattern '%*#*Arial*#*%'. If both codes are
                // equal, only the TableFont header cell is rewritten; if they differ, the user is
                // asked first and the entries are translated.
                query = "Select FontCode from [FontCategoryMaster] where FontList like '%*#*" + EscapeSqlLiteral(fontCombo.SelectedItem.ToString()) + "*#*%'";
                Code1 = Convert.ToInt32(DBModule.GetExecuteScalar(query, "LeoMaster", true));
                query = "Select FontCode from [FontCategoryMaster] where FontList like '%*#*" + EscapeSqlLiteral(fontTextBox.Text) + "*#*%'";
                Code2 = Convert.ToInt32(DBModule.GetExecuteScalar(query, "LeoMaster", true));
                if (Code1 != Code2)
                {
                    // fontTextBox must still hold the old font while TranslateTable runs, because
                    // TranslateText reads it as the source font. It is updated only after the
                    // header cell has been written.
                    if (MessageBox.Show("Font Change will Translate the entire table to New Font. Do you want to Continue?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    {
                        // The entry texts are translated from the stored font first, then the
                        // TableFont header cell of the selected column is updated.
                        TranslateTable();
                        query = "Update [" + acve + "] set [" + columnCombo.SelectedItem.ToString() + "]='" + EscapeSqlLiteral(fontCombo.SelectedItem.ToString()) + "' where TableInfo='TableFont'";
                        DBModule.GetExecuteNonQuery(query, masterControl.cbe_Databases.SelectedItem.ToString(), true);
                      
                        fontTextBox.Text = fontCombo.SelectedItem.ToString();
                    }
                    else
                    {
                        // On "No" the combo is set back to the stored font with isUpdating raised,
                        // so this handler does not run again for the revert.
                        this.isUpdating = true;
                        fontCombo.SelectedItem = fontTextBox.Text;
                        this.isUpdating = false;
                    }
                }
                else
                {
                    
                    query = "Update [" + acve + "] set [" + columnCombo.SelectedItem.ToString() + "]='" + EscapeSqlLiteral(fontCombo.SelectedItem.ToString()) + "' where TableInfo='TableFont'";
                    DBModule.GetExecuteNonQuery(query, masterControl.cbe_Databases.SelectedItem.ToString(), true);
                  
                    fontTextBox.Text = fontCombo.SelectedItem.ToString();
                }

            }

           
            // After a revert, SelectedItem equals the stored font, so the preview keeps showing
            // the old font.
            previewDocument.FontFamily = new FontFamily(fontCombo.SelectedItem.ToString());
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
        /// O'Neil becomes O''Neil. A null value is returned unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            if (value == null)
                return value;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Numeric values are written unquoted in invariant culture, so 1.5 stays "1.5" under any
        /// locale. Every other value is converted to text, escaped and quoted; DBNull converts to
        /// an empty string and becomes ''.
        /// </summary>
        private static string FormatSqlValue(object value)
        {
            if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return "'" + EscapeSqlLiteral(Convert.ToString(value)) + "'";
        }

        /// <summary>
        /// After a confirmation, visits every entry row and every column listed in columnCombo.
        /// Each cell is decoded according to that column's Encoding header value, its symbols are
        /// remapped from the stored font to the chosen font, and the result is written back. The
        /// row is identified by the values of all its non-blob columns. Any exception is caught and
        /// shown in a message box.
        /// </summary>
        private void TranslateTable()
        {
            string ConnKey = "";
            string topic = ""; string Database = ""; string Keyvalue = "";
            byte LanguageKey = 0;
            byte EncodingKey = 0;
            try
            {
                Database = masterControl.cbe_Databases.SelectedItem.ToString();
                // The language name is the database name without its first three characters. A
                // name shorter than three characters makes Substring throw, and the catch below
                // reports it.
                Keyvalue = Database.Substring(3);
                LanguageKey = GlobalState.LanguageNameToCode(Keyvalue);
                ConnKey = Keyvalue + "," + LanguageKey;
                string[] pos = new string[5];
                pos[0] = "Do you want to translate complete table from source font '";
                pos[1] = fontTextBox.Text.Trim();
                pos[2] = "' to destination font '";
                pos[3] = fontCombo.SelectedItem.ToString().Trim();
                pos[4] = "'?";
               
                if (MessageBox.Show(string.Concat(pos), "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    using (DisposableScope img = new DisposableScope())
                    {
                        DataTable dttable = DBModule.GetDataTableSchema("Columns", masterControl.cbe_Databases.SelectedItem.ToString(), true);
                        GlobalFunction.GetConnectionForTable(masterControl.cbe_Tables.SelectedItem.ToString(), Keyvalue);
                        DataRow[] dr = dttable.Select("TABLE_NAME='" + masterControl.cbe_Tables.SelectedItem.ToString() + "'");
                        string Exclude = "";
                        // Builds a comma list of the non-blob columns for ORDER BY and then drops
                        // the trailing comma. For example, TableInfo (text), Id (int) and Topic
                        // (blob) give " [TableInfo], [Id]". If every column is a blob, Substring
                        // receives -1 and throws.
                        for (int i = 0; i < dr.Length; i++)
                        {
                            if (dr[i]["Data_Type"].ToString().ToLower() != "blob")
                                Exclude += " [" + dr[i]["COLUMN_NAME"].ToString() + "],";
                        }
                        Exclude = Exclude.Substring(0, (Exclude.Length - 1));
                        string sqlstr = "Select * from " + masterControl.cbe_Tables.SelectedItem.ToString() + " order by " + Exclude;
                        DataTable dtTable = new DataTable();
                        dtTable = DBModule.GetDataTable(sqlstr, masterControl.cbe_Databases.SelectedItem.ToString(), true);
                        if (dtTable.Rows.Count == 0)
                            return;
                        Exclude = "";
                        // The encoding of each column is read from the Encoding row of
                        // GlobalFunction.dtHeaderTable, not from dtTable, so that table must have
                        // a value for every column in columnCombo.
                        DataRow[] dr1 = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                        
                        for (int j = 0; j < dtTable.Rows.Count; j++)
                        {
                            // The three header rows are skipped so their font, encoding and vars
                            // values are never translated.
                            if (dtTable.Rows[j]["TableInfo"].ToString() == "TableFont" || dtTable.Rows[j]["TableInfo"].ToString() == "Encoding" || dtTable.Rows[j]["TableInfo"].ToString() == "Vars")
                                continue;
                            for (int k = 0; k < columnCombo.Items.Count; k++)
                            {
                                // The cell is cast to a byte array, so a column holding a non-byte
                                // value throws, and the catch below reports it.
                                byte[] bbt = (byte[])dtTable.Rows[j][columnCombo.Items[k].ToString()];
                                // "Encoded" maps to EncodingKey 1, "Encoding+Compression" to 2,
                                // and anything else to 0 (plain ASCII). The key is passed to
                                // UpdatePrediction together with the text so the cell is stored in
                                // the same format it was read in.
                                if (dr1[0][columnCombo.Items[k].ToString()].ToString() == "Encoded")
                                {
                                    Exclude = GlobalState.DecodeBytesToString(bbt);
                                    EncodingKey = 1;
                                }
                                else if (dr1[0][columnCombo.Items[k].ToString()].ToString() == "Encoding+Compression")
                                {
                                    Exclude = GlobalState.DecompressEnglishString(bbt);
                                    EncodingKey = 2;
                                }
                                else
                                {
                                    Exclude = GlobalState.BytesToAsciiString(bbt);
                                    EncodingKey = 0;
                                }
                                topic = TranslateText(Exclude);
                                // Collapses double line breaks left by the translation into single
                                // ones.
                                topic = topic.Replace("\r\n\r\n", "\r\n");
                                // GlobalFunction.LanguageFontCode is global state: it is swapped
                                // to this database's language code only for the UpdatePrediction
                                // call and restored right after it.
                                byte bytelang = (byte)GlobalFunction.LanguageFontCode;
                                GlobalFunction.LanguageFontCode = LanguageKey;
                                Exclude = "";
                                // Builds the WHERE clause from every non-blob column of the
                                // current row. Cutting three characters removes "and" but keeps
                                // the space before it; for example, " [TableInfo]='Sun' and [Id]=5
                                // and" becomes " [TableInfo]='Sun' and [Id]=5 ".
                                for (int count = 0; count < dr.Length; count++)
                                {
                                    if (dr[count]["Data_Type"].ToString().ToLower() != "blob")
                                        Exclude += " [" + dr[count]["COLUMN_NAME"].ToString() + "]=" + FormatSqlValue(dtTable.Rows[j][dr[count]["COLUMN_NAME"].ToString()]) + " and";
                                }
                                Exclude = Exclude.Substring(0, (Exclude.Length - 3));
                                // The update is passed through
                                // GlobalFunction.PredictionUpdateQueryStr with @p1 standing for
                                // the cell value, and UpdatePrediction receives the translated
                                // text and EncodingKey separately.
                                GlobalFunction.PredictionUpdateQueryStr = "Update [" + masterControl.cbe_Tables.SelectedItem.ToString() + "] set " + columnCombo.Items[k].ToString() + "=@p1 where " + Exclude;
                                GlobalFunction.UpdatePrediction(topic, EncodingKey);
                                GlobalFunction.LanguageFontCode = bytelang;
                            }
                        }
                    }
                    // After all cells are written, the LinkedTable row in LeoMaster whose Tables
                    // value matches this table gets ConnKey in the column named by Keyvalue, for
                    // example "Xyz,3" when the language code is 3.
                    string Query1 = "update LinkedTable set " + Keyvalue + "='" + EscapeSqlLiteral(ConnKey) + "' where [Tables] like '" + EscapeSqlLiteral(masterControl.cbe_Tables.SelectedItem.ToString()) + "'";
                    DBModule.GetExecuteNonQuery(Query1, "LeoMaster", true);
                    MessageBox.Show("Translation Complete...");
                }
            }
            catch (Exception ex)
            {
                // Frame 0 of a new StackTrace is the method that creates it, so the message ends
                // with this method's name.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }

        /// <summary>
        /// Gets the font category of the stored font and of the chosen font and fetches the
        /// substitution list between them. Font_Subst is a "*#*"-separated list of alternating
        /// from/to strings, applied in order to the whole text. For example, "a*#*b*#*c*#*d"
        /// replaces a with b and then c with d in the result. Empty or null input returns an empty
        /// string.
        /// </summary>
        private string TranslateText(string text)
        {
            FontMapper.FontMapping mapping;
            string sourceCategory = translator.Get_Font_Name(fontTextBox.Text.Trim());
            string targetCategory = translator.Get_Font_Name(fontCombo.SelectedItem.ToString().Trim());
            mapping = translator.Fetch_Font(sourceCategory, targetCategory);
            string mapList = mapping.Font_Subst;
            string[] pairs = mapList.Split(new string[] { "*#*" }, StringSplitOptions.None);
            string result = "";
            string converted = text;
            if (!string.IsNullOrEmpty(converted))
            {
                // Pairs are applied one after another, so a later pair also sees text produced by
                // an earlier one. The list must have an even number of items, or pairs[i + 1] goes
                // past the end.
                for (int i = 0; i < pairs.Length; i += 2)
                {
                    string from = pairs[i];
                    string to = pairs[i + 1];
                    converted = translator.ReplaceFontSymbol(from, to, converted);
                }
                result = converted;
            }
            return result;
        }

        /// <summary>
        /// Rewrites every cell in every row of the selected table, header rows included, without
        /// asking and without font remapping. Each cell is decoded according to its column's
        /// Encoding header value and written back with the position selected in encodingCombo as
        /// the storage key. Rows are matched the same way as in TranslateTable, and
        /// LanguageFontCode is left unchanged.
        /// </summary>
        private void TranslateTableSilently()
        {
            string topic = ""; string Database = ""; string Keyvalue = "";
            try
            {
                Database = masterControl.cbe_Databases.SelectedItem.ToString();
                Keyvalue = Database.Substring(3);
                    using (DisposableScope img = new DisposableScope())
                    {
                        DataTable dttable = DBModule.GetDataTableSchema("Columns", masterControl.cbe_Databases.SelectedItem.ToString(), true);
                        GlobalFunction.GetConnectionForTable(masterControl.cbe_Tables.SelectedItem.ToString(), Keyvalue);
                        DataRow[] dr = dttable.Select("TABLE_NAME='" + masterControl.cbe_Tables.SelectedItem.ToString() + "'");
                        string Exclude = "";
                        for (int i = 0; i < dr.Length; i++)
                        {
                            if (dr[i]["Data_Type"].ToString().ToLower() != "blob")
                                Exclude += " [" + dr[i]["COLUMN_NAME"].ToString() + "],";
                        }
                        Exclude = Exclude.Substring(0, (Exclude.Length - 1));
                        string sqlstr = "Select * from " + masterControl.cbe_Tables.SelectedItem.ToString() + " order by " + Exclude;
                        DataTable dtTable = new DataTable();
                        dtTable = DBModule.GetDataTable(sqlstr, masterControl.cbe_Databases.SelectedItem.ToString(), true);
                        if (dtTable.Rows.Count == 0)
                            return;
                        Exclude = "";
                        DataRow[] dr1 = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                        for (int j = 0; j < dtTable.Rows.Count; j++)
                        {
                            for (int k = 0; k < columnCombo.Items.Count; k++)
                            {
                                byte[] bbt = (byte[])dtTable.Rows[j][columnCombo.Items[k].ToString()];
                                if (dr1[0][columnCombo.Items[k].ToString()].ToString() == "Encoded")
                                    topic = GlobalState.DecodeBytesToString(bbt);
                                else if (dr1[0][columnCombo.Items[k].ToString()].ToString() == "Encoding+Compression")
                                    topic = GlobalState.DecompressEnglishString(bbt);
                                else
                                    topic = GlobalState.BytesToAsciiString(bbt);
                                // The combo's selected index, not its text, is passed to
                                // UpdatePrediction as the storage key; an unselected combo gives
                                // -1, which Convert.ToByte rejects.
                                byte bCompress = System.Convert.ToByte(encodingCombo.SelectedIndex);
                                Exclude = "";
                                for (int count = 0; count < dr.Length; count++)
                                {
                                    if (dr[count]["Data_Type"].ToString().ToLower() != "blob")
                                        Exclude += " [" + dr[count]["COLUMN_NAME"].ToString() + "]=" + FormatSqlValue(dtTable.Rows[j][dr[count]["COLUMN_NAME"].ToString()]) + " and";
                                }
                                Exclude = Exclude.Substring(0, (Exclude.Length - 3));
                                GlobalFunction.PredictionUpdateQueryStr = "Update [" + masterControl.cbe_Tables.SelectedItem.ToString() + "] set " + columnCombo.Items[k].ToString() + "=@p1 where " + Exclude;
                                GlobalFunction.UpdatePrediction(topic, bCompress);
                            }
                        }
                    }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }


        /// <summary>
        /// Reports whether any cell in the selected table, header rows included, holds a
        /// space-separated token wrapped in angle brackets. It returns true at the first such
        /// token. It returns false when the table has no rows, when no token matches, or after an
        /// exception has been shown.
        /// </summary>
        private bool NeedsTranslation()
        {
            string topic = ""; string Database = ""; string Keyvalue = "";
            // Character 32 is the space character, so tokens are split the same way LoadTable
            // splits them.
            char delimiterChar = (char)32;
            try
            {
                Database = masterControl.cbe_Databases.SelectedItem.ToString();
                Keyvalue = Database.Substring(3);

                using (DisposableScope img = new DisposableScope())
                {
                    DataTable dttable = DBModule.GetDataTableSchema("Columns", masterControl.cbe_Databases.SelectedItem.ToString(), true);
                    GlobalFunction.GetConnectionForTable(masterControl.cbe_Tables.SelectedItem.ToString(), Keyvalue);
                    DataRow[] dr = dttable.Select("TABLE_NAME='" + masterControl.cbe_Tables.SelectedItem.ToString() + "'");
                    string Exclude = "";
                    for (int i = 0; i < dr.Length; i++)
                    {
                        if (dr[i]["Data_Type"].ToString().ToLower() != "blob")
                            Exclude += " [" + dr[i]["COLUMN_NAME"].ToString() + "],";
                    }
                    Exclude = Exclude.Substring(0, (Exclude.Length - 1));
                    string sqlstr = "Select * from " + masterControl.cbe_Tables.SelectedItem.ToString() + " order by " + Exclude;
                    DataTable dtTable = new DataTable();
                    dtTable = DBModule.GetDataTable(sqlstr, masterControl.cbe_Databases.SelectedItem.ToString(), true);
                    if (dtTable.Rows.Count == 0)
                        return false;
                    Exclude = "";
                    DataRow[] dr1 = GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");

                    for (int j = 0; j < dtTable.Rows.Count; j++)
                    {
                        for (int k = 0; k < columnCombo.Items.Count; k++)
                        {
                            byte[] bbt = (byte[])dtTable.Rows[j][columnCombo.Items[k].ToString()];
                            if (dr1[0][columnCombo.Items[k].ToString()].ToString() == "Encoded")
                                topic = GlobalState.DecodeBytesToString(bbt);
                            else if (dr1[0][columnCombo.Items[k].ToString()].ToString() == "Encoding+Compression")
                                topic = GlobalState.DecompressEnglishString(bbt);
                            else
                                topic = GlobalState.BytesToAsciiString(bbt);

                            string[] line = topic.Split(delimiterChar);
                            for (int count = 0; count < line.Length; count++)
                            {
                                // For example, "Sun <x> rises" yields the token "<x>", which is
                                // enough to return true.
                                if (line[count].StartsWith("<") && line[count].EndsWith(">"))
                                {                              
                                    return true;
                                }
                            }
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
            return false;
        }
        /// <summary>
        /// Opens the manual file from the install folder's Help\Manuals directory through the
        /// shell, so whichever program is registered for that file type shows it. Any failure, such
        /// as a missing file, is shown in a message box.
        /// </summary>
        private void OpenManual(object sender, RoutedEventArgs e)
        {
            ProcessStartInfo pi = null;
            try
            {
                ProcessStartInfo ProcInfo = new ProcessStartInfo();
                pi = ProcInfo;
                pi.UseShellExecute = true;
                pi.Verb = "Open";
                pi.CreateNoWindow = true;
                pi.WindowStyle = ProcessWindowStyle.Hidden;
                pi.FileName = GlobalState.InstallFolder + @"\Help\Manuals\PredictionCreator.xps";
                Process.Start(pi);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
            }
        }
    }
}
