/*
 * Moves prediction-table text between the database, the notesDocument rich-text editor and Unicode
 * text files for the Fixedpagelayout window. ExportTableToText writes each row of pageRows as a
 * "#*" key line followed by "##*column" sections holding the blob columns. ImportTextFile reads
 * that format in two passes: the first builds SourceTable's columns and the second fills its rows
 * and a read-only preview, leaving an Upload button for the insert. UpdateRecord writes edited
 * "#*"-headed sections back one column at a time through UpdatePrediction. CreateNewTable runs the
 * table-creation dialog and then CreateHeaderTable builds the companion "_Header" table. The
 * methods share the fields acuy, acut, currentRow and isUpdating.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Splits the editor text into sections, one per "#*" heading block, and sends each
        /// section's body to UpdatePrediction as the value of the column named by its heading. For
        /// example, the blocks "#*A", "x", "y", "#*B", "z" write "x\r\ny" to column A and "z" to
        /// column B.
        /// </summary>
        public void UpdateRecord() //updateContent
        {
            string s = "";

            // acva must be positive for any write to happen; otherwise only the "Edit Mode is OFF"
            // message is shown.
            if (acva > 0)
            {
                if (MessageBox.Show("Update this record?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                {
                    // t is the target table name used in every UPDATE built below.
                    string t = masterControl.PredictionTableComboBox.SelectedItem.ToString();
                    byte z;

                    string gg = "";
                    DataRow[] drr;
                    DataRow[] drrr;

                    // Block text is read through a TextRange. A block that does not start with
                    // "#*" is appended to gg with "\r\n", so gg gathers the current section's body
                    // line by line.
                    for (int i = 0; i < notesDocument.Blocks.Count; i++)
                    {
                        if (new TextRange(notesDocument.Blocks.ElementAt(i).ContentStart, notesDocument.Blocks.ElementAt(i).ContentEnd).Text.StartsWith("#*"))
                        {
                            // Reaching a new heading flushes the previous section. A heading
                            // directly followed by another heading is written with an empty body.
                            if (s.Length > 0)
                            {

                                z = 0;
                                // The body travels as parameter @p1, not inside the SQL text. The
                                // table and column names are bracketed, and the row is picked by
                                // BuildFilterClause().
                                DallaRa.GlobalFunction.PredictionUpdateQueryStr = "Update [" + t + "] set [" + s + "]=@p1 where " + BuildFilterClause();
                                DallaRa.GlobalFunction.GetConnectionForTable(t, masterControl.PredictionTableTypeComboBox.SelectedItem.ToString().Substring(3));
                                // The header table's 'Encoding' row holds, for each column, how
                                // its text is stored. "Encoded" maps to mode 1,
                                // "Encoding+Compression" to mode 2, and any other value to mode 0.
                                drr = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");

                                if (drr[0][s].ToString() == "Encoded")
                                { z = 1; }
                                else if (drr[0][s].ToString() == "Encoding+Compression")
                                { z = 2; }
                                else { z = 0; }
                                
                                // Trailing line breaks are removed in "\r\n" pairs, so
                                // "x\r\ny\r\n\r\n" becomes "x\r\ny".
                                while (gg.EndsWith("\r\n"))
                                { gg = gg.Substring(0, gg.Length - 2); }
                                DallaRa.GlobalFunction.UpdatePrediction(gg, z);
                            }

                            // The heading text minus its "#*" and surrounding spaces becomes the
                            // next column name, e.g. "#* Prediction" gives "Prediction".
                            s = new TextRange(notesDocument.Blocks.ElementAt(i).ContentStart, notesDocument.Blocks.ElementAt(i).ContentEnd).Text.Substring(2).Trim();
                            gg = "";
                        }
                        else
                            gg += new TextRange(notesDocument.Blocks.ElementAt(i).ContentStart, notesDocument.Blocks.ElementAt(i).ContentEnd).Text + "\r\n";
                    }

                    // The last section is written only if its body is non-empty, unlike sections
                    // flushed inside the loop.
                    if (s.Length > 0 && gg.Length > 0)
                    {
                        z = 0;
                        DallaRa.GlobalFunction.PredictionUpdateQueryStr = "Update [" + t + "] set [" + s + "]=@p1 where " + BuildFilterClause();
                        DallaRa.GlobalFunction.GetConnectionForTable(t, masterControl.PredictionTableTypeComboBox.SelectedItem.ToString().Substring(3));
                        drrr = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                        if (drrr[0][s].ToString() == "Encoded")
                        { z = 1; }
                        else if (drrr[0][s].ToString() == "Encoding+Compression")
                        { z = 2; }
                        else { z = 0; }
                        while (gg.EndsWith("\r\n"))
                        { gg = gg.Substring(0, gg.Length - 2); }
                        DallaRa.GlobalFunction.UpdatePrediction(gg, z);
                    }
                    else if (gg.Length > 0)
                    {
                        // With no "#*" heading at all, the whole text goes to the column chosen in
                        // columnCombo, and that column's entry in the 'Encoding' row picks the
                        // mode.
                        z = 0;
                        DallaRa.GlobalFunction.PredictionUpdateQueryStr = "Update [" + t + "] set [" + columnCombo.SelectedItem.ToString() + "]=@p1 where " + BuildFilterClause();
                        DallaRa.GlobalFunction.GetConnectionForTable(t, masterControl.PredictionTableTypeComboBox.SelectedItem.ToString().Substring(3));
                        drr = DallaRa.GlobalFunction.dtHeaderTable.Select("TableInfo='Encoding'");
                        if (drr[0][columnCombo.SelectedItem.ToString()].ToString() == "Encoded")
                        { z = 1; }
                        else if (drr[0][columnCombo.SelectedItem.ToString()].ToString() == "Encoding+Compression")
                        { z = 2; }
                        else { z = 0; }
                        while (gg.EndsWith("\r\n"))
                        { gg = gg.Substring(0, gg.Length - 2); }
                        DallaRa.GlobalFunction.UpdatePrediction(gg, z);
                    }

                    // ToggleEditMode runs once after all confirmed writes.
                    ToggleEditMode();
                }
            }
            else
            {
                MessageBox.Show("Edit Mode is OFF..");
            }
        }

        /// <summary>
        /// Writes every row of pageRows, with its key values and blob column contents, to
        /// "&lt;InstallFolder&gt;\DataBase\&lt;table&gt;.txt" in the layout ImportTextFile reads
        /// back.
        /// </summary>
        public void ExportTableToText() //Save in FileTextFromDatabase
        {

            string s = "";
            string g;
            StringBuilder sb = new StringBuilder();

            if (MessageBox.Show("Do you want to write a Text(.txt) file of this table?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                // currentRow is reset here and advanced once per pass, so it keeps step with the
                // loop index i.
                currentRow = 0;

                // The first line is the table name, followed by one empty line. ImportTextFile
                // skips that second line.
                sb.Append(masterControl.PredictionTableComboBox.SelectedItem.ToString() + "\r\n\r\n");
                Mouse.OverrideCursor = Cursors.AppStarting;
                // acut is the column schema table that CreateHeaderTable also fills. Only this
                // table's columns are kept.
                DataRow[] drr = acut.Select("TABLE_NAME='" + masterControl.PredictionTableComboBox.SelectedItem.ToString() + "'");


                for (int i = 0; i < pageRows.Rows.Count; i++)
                {
                    // Shows the row number counted from one, so the first row shows "1".
                    masterControl.FourthLabel.Content = (currentRow + 1).ToString();
                    isUpdating = true;
                    // Each combo selection is set with isUpdating raised and lowered around it, so
                    // the flag is true only during the assignment.
                    masterControl.SeventhCombo.SelectedValue = pageRows.Rows[currentRow][masterControl.SeventhLabel.Content.ToString()];
                    isUpdating = false;

                    // The Eighth to Twelfth combos are optional key fields. Only visible ones are
                    // synchronised and written.
                    if (masterControl.EighthCombo.Visibility == Visibility.Visible)
                    {
                        isUpdating = true;
                        masterControl.EighthCombo.SelectedValue = pageRows.Rows[currentRow][masterControl.EighthLabel.Content.ToString()];
                        isUpdating = false;
                    }
                    if (masterControl.NinthCombo.Visibility == Visibility.Visible)
                    {
                        isUpdating = true;
                        masterControl.NinthCombo.SelectedValue = pageRows.Rows[currentRow][masterControl.NinthLabel.Content.ToString()];
                        isUpdating = false;
                    }
                    if (masterControl.TenthCombo.Visibility == Visibility.Visible)
                    {
                        isUpdating = true;
                        masterControl.TenthCombo.SelectedValue = pageRows.Rows[currentRow][masterControl.TenthLabel.Content.ToString()];
                        isUpdating = false;
                    }
                    if (masterControl.EleventhCombo.Visibility == Visibility.Visible)
                    {
                        isUpdating = true;
                        masterControl.EleventhCombo.SelectedValue = pageRows.Rows[currentRow][masterControl.EleventhLabel.Content.ToString()];
                        isUpdating = false;
                    }
                    if (masterControl.TwelfthCombo.Visibility == Visibility.Visible)
                    {
                        isUpdating = true;
                        masterControl.TwelfthCombo.SelectedValue = pageRows.Rows[currentRow][masterControl.TwelfthLabel.Content.ToString()];
                        isUpdating = false;
                    }

                    // Builds the key line from the visible label/value pairs, e.g. "
                    // Sign=3,House=7". ImportTextFile reads this comma form back.
                    if (masterControl.SeventhCombo.Visibility == Visibility.Visible)
                        s = " " + masterControl.SeventhLabel.Content + "=" + masterControl.SeventhCombo.SelectedValue.ToString();

                    if (masterControl.EighthCombo.Visibility == Visibility.Visible) s += "," + masterControl.EighthLabel.Content + "=" + masterControl.EighthCombo.SelectedValue.ToString();
                    if (masterControl.NinthCombo.Visibility == Visibility.Visible) s += "," + masterControl.NinthLabel.Content + "=" + masterControl.NinthCombo.SelectedValue.ToString();
                    if (masterControl.TenthCombo.Visibility == Visibility.Visible) s += "," + masterControl.TenthLabel.Content + "=" + masterControl.TenthCombo.SelectedValue.ToString();
                    if (masterControl.EleventhCombo.Visibility == Visibility.Visible) s += "," + masterControl.EleventhLabel.Content + "=" + masterControl.EleventhCombo.SelectedValue.ToString();
                    if (masterControl.TwelfthCombo.Visibility == Visibility.Visible) s += "," + masterControl.TwelfthLabel.Content + "=" + masterControl.TwelfthCombo.SelectedValue.ToString();

                    // "#*" opens a record; the import treats every line starting with it as a new
                    // row.
                    sb.Append("#*" + s + "\r\n");

                    // s is reused to collect the record's column sections.
                    s = "";
                    for (int j = 0; j < drr.Length; j++)
                    {
                        // Only columns whose DATA_TYPE starts with "blob" (in any case) are
                        // exported. Integer and other columns appear only through the key line.
                        if (drr[j]["DATA_TYPE"].ToString().ToLower().StartsWith("blob"))
                        {
                            // ReadPageContent returns the column's text for the current selection.
                            // Its out value g is not used here.
                            acuy = ReadPageContent(masterControl.PredictionTableTypeComboBox.SelectedItem.ToString(), drr[j]["COLUMN_NAME"].ToString(), out g);
                            // Each section is "##*" plus the column name on its own line, then the
                            // content.
                            s += "##*" + drr[j]["COLUMN_NAME"].ToString() + "\r\n" + acuy + "\r\n";
                        }
                    }

                    // An empty line ends each record; the import strips such trailing breaks
                    // again.
                    sb.Append(s + "\r\n");
                    currentRow++;
                }

                // acuy ends up holding the whole export text.
                acuy = sb.ToString();

                // Write the string to a file.
                System.IO.StreamWriter file = new System.IO.StreamWriter(GlobalState.InstallFolder + @"\DataBase\" + masterControl.PredictionTableComboBox.SelectedItem.ToString() + ".txt", false, Encoding.Unicode);
                // The file is overwritten, not appended, and written as UTF-16 (Encoding.Unicode),
                // which is the encoding ImportTextFile reads with. WriteLine adds one more line
                // break at the end.
                file.WriteLine(sb);
                file.Close();
                // Restores the default cursor set to AppStarting at the start of the export.
                Mouse.OverrideCursor = null;
                MessageBox.Show(GlobalState.InstallFolder + @"\DataBase\" + masterControl.PredictionTableComboBox.SelectedItem.ToString() + ".txt file is completed!!!!");
            }
        }

        /// <summary>
        /// Reads a text file in the export layout into SourceTable and previews it read-only in
        /// notesDocument. A first pass derives the columns and a second pass fills the rows.
        /// </summary>
        public void ImportTextFile() //CreateBlankTableFromFileText
        {
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();

            // Set filter for file extension and default file extension 
            openFileDialog1.Filter = "Text Files (*.txt)|*.txt";

            // Display OpenFileDialog by calling ShowDialog method 
            if (openFileDialog1.ShowDialog().Value == true)
            {
                // TableName and SourceTable start fresh for each import.
                TableName = "";
                SourceTable = new DataTable();
                string[] sarr = null;

                // boo1 marks that the column scan has stopped, so no more columns are added. boo2
                // marks that a "##*" column heading was seen.
                bool boo1 = false;
                bool boo2 = false;

                // Open the selected file to read.
                StreamReader sr = new StreamReader(openFileDialog1.FileName, Encoding.Unicode);
                acuy = "";

                // The preview is rebuilt from scratch, starting with the table name paragraph.
                notesDocument.Blocks.Clear();
                DataRow dr = null;
                Run r = new Run();
                string fldname = "";

                // The first line is the table name.
                acuy = sr.ReadLine();
                TableName = acuy.Trim();
                r = new Run();
                r.FontFamily = new FontFamily("LeoPalmEng01");
                r.Text = acuy;
                notesDocument.FontSize = acuz;
                notesDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.yzs);
                notesDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);
                notesDocument.Blocks.Add(new Paragraph(r));

                // Skips the second line, the empty line the export writes after the name.
                acuy = sr.ReadLine();
                bool textLineFound = false;
                // First pass. Columns come only from the first record: the scan stops at the first
                // "#*" line that follows any plain line.
                while (!sr.EndOfStream)
                {
                    acuy = sr.ReadLine();

                    if (acuy.StartsWith("#*"))
                    {
                        // A second record has started, so the column set is complete. "Text" is
                        // added only when no "##*" sections exist.
                        if (textLineFound)
                        {
                            if (!boo2)
                            {
                                SourceTable.Columns.Add("Text", typeof(String));
                            }
                            boo1 = true;
                            // ReadToEnd consumes the rest of the stream, so the while condition
                            // ends the pass.
                            sr.ReadToEnd();
                        }
                        else
                        {
                            acuy = acuy.Substring(2).Trim();
                            sarr = acuy.Split(',');

                            // A single part without "=" means the space form, e.g. "Sign 3 House
                            // 7" gives the pairs (Sign,3) and (House,7). Otherwise the comma form
                            // "Sign=3,House=7" is used.
                            if (sarr.Length < 2 && !acuy.Contains("="))
                            {
                                spaceDelimited = true;
                                sarr = acuy.Split(' ');
                            }
                            else
                                spaceDelimited = false;

                            if (!boo1)
                            {
                                if (!spaceDelimited)
                                {
                                    // In the comma form each "name=value" part contributes its
                                    // name as an int column.
                                    for (int i = 0; i < sarr.Length; i++)
                                        SourceTable.Columns.Add(sarr[i].Split('=')[0], typeof(int));
                                }
                                else
                                {
                                    // In the space form, even positions hold names, so "Sign 3
                                    // House 7" gives the columns Sign and House.
                                    for (int j = 0; j < sarr.Length / 2; j++)
                                        SourceTable.Columns.Add(sarr[j * 2], typeof(int));
                                }
                            }
                        }
                    }
                    else if (acuy.StartsWith("##*"))
                    {
                        // A "##*" heading names a string column. A "##*" line never matches the
                        // "#*" test above, because its second character is '#'.
                        fldname = acuy.Substring(3).Trim();
                        if (!boo1) SourceTable.Columns.Add(fldname, typeof(String));
                        boo2 = true;
                    }
                    else
                    { textLineFound = true; }
                }

                // A file with plain lines but no "##*" headings gets a single "Text" column for
                // the body.
                if (textLineFound && !boo1 && !boo2)
                    SourceTable.Columns.Add("Text", typeof(String));

                sr.Close();

                // Open the selected file to read.
                sr = new StreamReader(openFileDialog1.FileName, Encoding.Unicode);

                // Second pass over the same file. The name line is read again and the empty line
                // skipped.
                acuy = sr.ReadLine();
                TableName = acuy.Trim();

                acuy = sr.ReadLine();

                // boo2 is cleared so it now tracks whether the current file uses "##*" headings
                // during the fill.
                boo2 = false;

                while (!sr.EndOfStream)
                {
                    acuy = sr.ReadLine();

                    if (acuy.StartsWith("#*"))
                    {
                        // A new "#*" line completes the pending row. Its last field is trimmed,
                        // the row is added and that field's text is previewed.
                        if (dr != null && dr.ItemArray.Length > 0)
                        {
                            boo1 = true;
                            r = new Run();
                            r.FontFamily = new FontFamily(previewFontCombo.SelectedItem.ToString());
                            // fldname still names the previous record's last column, so only that
                            // field is trimmed here. Earlier fields were trimmed when the next
                            // "##*" heading arrived.
                            while (dr[fldname].ToString().EndsWith("\r\n"))
                                dr[fldname] = dr[fldname].ToString().Substring(0, dr[fldname].ToString().Length - 2);
                            // The preview shows only the last field of each record.
                            r.Text = dr[fldname].ToString();
                            SourceTable.Rows.Add(dr);
                            notesDocument.FontSize = acuz;
                            notesDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.yzs);
                            notesDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);
                            notesDocument.Blocks.Add(new Paragraph(r));
                        }

                        // The raw "#*" key line is shown in LeoPalmEng01, ahead of the record's
                        // text.
                        r = new Run();
                        r.FontFamily = new FontFamily("LeoPalmEng01");
                        r.Text = acuy;
                        notesDocument.FontSize = acuz;
                        notesDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.yzs);
                        notesDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);
                        notesDocument.Blocks.Add(new Paragraph(r));

                        acuy = acuy.Substring(2).Trim();

                        sarr = acuy.Split(',');
                        if (sarr.Length < 2 && !acuy.Contains("="))
                        {
                            spaceDelimited = true;
                            sarr = acuy.Split(' ');
                        }
                        else
                            spaceDelimited = false;


                        // Key values are parsed in the same two forms as in the first pass and
                        // assigned as strings to the int columns built then.
                        dr = SourceTable.NewRow();
                        if (!spaceDelimited)
                        {
                            for (int i = 0; i < sarr.Length; i++)
                            {
                                dr[sarr[i].Split('=')[0]] = sarr[i].Split('=')[1];
                            }
                        }
                        else
                        {
                            for (int j = 0; j < sarr.Length / 2; j++)
                            {
                                dr[sarr[j * 2]] = sarr[(j * 2) + 1];
                            }
                        }
                    }
                    else if (acuy.StartsWith("##*"))
                    {
                        // Before switching fields, the field just finished loses its trailing
                        // breaks. fldname still holds the last column name from the first pass, so
                        // the column looked up here exists even at the first heading.
                        while (dr[fldname].ToString().EndsWith("\r\n"))
                            dr[fldname] = dr[fldname].ToString().Substring(0, dr[fldname].ToString().Length - 2);
                        fldname = acuy.Substring(3).Trim();
                        boo2 = true;
                    }
                    else
                    {
                        // Without "##*" headings, every body line goes to the "Text" column.
                        if (!boo2) { fldname = "Text"; }
                        // The first append starts from DBNull, whose text is empty, so the field
                        // becomes "line\r\n".
                        dr[fldname] += acuy + "\r\n";
                    }
                }

                // The last record has no following "#*" line, so it is trimmed, added and
                // previewed here.
                while (dr[fldname].ToString().EndsWith("\r\n"))
                    dr[fldname] = dr[fldname].ToString().Substring(0, dr[fldname].ToString().Length - 2);
                acuy = dr[fldname].ToString();
                SourceTable.Rows.Add(dr);
                r = new Run();
                r.FontFamily = new FontFamily(previewFontCombo.SelectedItem.ToString());
                r.Text = acuy;
                // Swaps the table view for the read-only result box that holds the preview.
                tableTextBlock.Visibility = Visibility.Collapsed;
                ResultBox.Visibility = Visibility.Visible;
                notesDocument.FontSize = acuz;
                notesDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.yzs);
                notesDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);
                notesDocument.Blocks.Add(new Paragraph(r));
                ResultBox.Focusable = false;
                ResultBox.IsReadOnly = true;
                // The Fifth button replaces the Fourth one, matching the message's "Upload"
                // instruction.
                masterControl.FifthButton.Visibility = Visibility.Visible;
                masterControl.FourthButton.Visibility = Visibility.Collapsed;

                MessageBox.Show("File Read successfully.\r\nClick on 'Upload' button to insert file's data.");
                sr.Close();
            }
        }

        /// <summary>
        /// Creates "&lt;table&gt;_Header", which has a TableInfo column plus one TEXT column for
        /// each non-integer, non-numeric column of the table. It then inserts the rows 'TableFont',
        /// 'Encoding' and 'Vars', each filling every such column with the same value.
        /// </summary>
        private void CreateHeaderTable(string tableName) //BlankTableInsert
        {
            string s, t, c;
            s = "";

            #region [TableHeader]

            // acut is refreshed with the column schema of the selected database, and
            // ExportTableToText later reads it.
            acut = DallaRa.DBModule.GetDataTableSchema("Columns", masterControl.PredictionTableTypeComboBox.SelectedItem.ToString(), true);
            DataRow[] drr = acut.Select("TABLE_NAME='" + tableName + "'");
            t = "TEXT";
            // TableInfo comes first; it holds the row labels that UpdateRecord looks up, such as
            // 'Encoding'.
            s = s + "[TableInfo] " + t + ",";

            for (int i = 0; i < drr.Length; i++)
            {
                // Integer and numeric columns are left out, so the header describes only text-like
                // columns.
                if (drr[i]["DATA_TYPE"].ToString().ToLower() != "integer" && drr[i]["DATA_TYPE"].ToString().ToLower() != "numeric")
                {
                    t = "TEXT";
                    c = drr[i]["Column_Name"].ToString();
                    s = s + "[" + c + "] " + t + ",";
                }
            }
            // Drops the trailing comma of the column list.
            s = s.Substring(0, s.Length - 1);
            // "if not exists" keeps an existing header table and its rows' structure as they are.
            query = "Create Table if not exists [" + tableName + "_Header](" + s + ")";
            DallaRa.DBModule.GetExecuteNonQuery(query, masterControl.PredictionTableTypeComboBox.SelectedItem.ToString(), true);

            #endregion

            #region [HeaderInserted]

            //header Data Insert
            s = "";
            s += "[TableInfo],";
            // take counts the insert columns, starting at one for TableInfo.
            int take = 1;

            for (int i = 0; i < drr.Length; i++)
            {
                if (drr[i]["DATA_TYPE"].ToString().ToLower() != "integer" && drr[i]["DATA_TYPE"].ToString().ToLower() != "numeric")
                {
                    t = drr[i]["Column_Name"].ToString();
                    s = s + "[" + t + "],";
                    take++;
                }
            }
            s = s.Substring(0, s.Length - 1);
            string sssss = "";

            // Each row gives TableInfo and the first text column a value, so the remaining take -
            // 2 columns are padded, each '' below standing for the row's value. For example,
            // three text columns give take = 4 and the padding ",'',''".
            if (take > 2)
            {
                sssss = "";
                for (int i = 2; i < take; i++)
                {
                    sssss += ",''";
                }
            }

            // Single quotes are doubled so the font name stays inside its SQL string literal.
            // The same value goes into every text column.
            query = "Insert Into [" + tableName + "_Header](" + s + ") values('TableFont','" + (acuv ?? "").Replace("'", "''") + "'" + sssss.Replace("''", "'" + (acuv ?? "").Replace("'", "''") + "'") + ")";
            DallaRa.DBModule.GetExecuteNonQuery(query, masterControl.PredictionTableTypeComboBox.SelectedItem.ToString(), true);

            // Only the first entry of encodingList is stored, for every text column.
            query = "Insert Into [" + tableName + "_Header](" + s + ") values('Encoding','" + (encodingList[0] ?? "").Replace("'", "''") + "'" + sssss.Replace("''", "'" + (encodingList[0] ?? "").Replace("'", "''") + "'") + ")";
            DallaRa.DBModule.GetExecuteNonQuery(query, masterControl.PredictionTableTypeComboBox.SelectedItem.ToString(), true);

            // Every text column gets 'No' in the Vars row.
            query = "Insert Into [" + tableName + "_Header](" + s + ") values('Vars','No'" + sssss.Replace("''", "'No'") + ")";
            DallaRa.DBModule.GetExecuteNonQuery(query, masterControl.PredictionTableTypeComboBox.SelectedItem.ToString(), true);

            #endregion

        }

        /// <summary>
        /// Opens the table-creation dialog for the selected database, adds a header table for the
        /// new table, and then refreshes the group names and language table.
        /// </summary>
        public void CreateNewTable() //CreateBlankTableStructure
        {
            FrmTableCreate F = new FrmTableCreate();
            F.DatabaseName = masterControl.PredictionTableTypeComboBox.SelectedItem.ToString();
            F.ButtonViewbox.Visibility = Visibility.Collapsed;
            F.FooterViewbox.Visibility = Visibility.Collapsed;
            F.ScaleViewbox.Visibility = Visibility.Visible;
            F.Width = 450;
            F.Height = 400;
            // ShowDialog blocks until the dialog closes, so CreatedTableName is final when it is
            // read below.
            F.ShowDialog();
            // An empty CreatedTableName means no table was made, so no header is created.
            if (F.CreatedTableName != "")
            {
                CreateHeaderTable(F.CreatedTableName);
            }

            // The group list is reloaded whether or not a table was created.
            LoadGroupNames(masterControl.PredictionTableTypeComboBox.SelectedItem.ToString().Substring(3));
            ResolveLanguageTable();
        }
    }
}
