/*
 * Loads one text record from a database table, chosen by the selector combos on masterControl, and
 * shows it two ways: as the editable notesDocument behind ResultBox and as a run-per-word view in
 * tableTextBlock. BuildFilterClause turns the visible selectors into a WHERE clause, and
 * ReadPageContent uses it to fetch the text, turning stored bytes into a string according to the
 * language table's Encoding setting. The Move methods change currentRow within pageRows, and
 * ShowCurrentRow copies that row's key values into the combos under the isUpdating flag before
 * calling RenderPage once. SyncCurrentRowFromSelectors goes the other way, finding the row that
 * matches the combos, and ToggleEditMode swaps which of the two views is visible.
 */
#region Using Directives

using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Data;
using DallaRa;
using System.Windows.Xps;
using System.Diagnostics;

#endregion

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Returns the first matching row's first column as text, or "" when no row matches, and
        /// sets fonttype from the acve table's 'TableFont' row. TableName is both the DBModule
        /// table key and, minus its first three characters, the connection key. LangName is the
        /// column that is read. RenderPage passes the selected language as TableName and a column
        /// name as LangName.
        /// </summary>
        private string ReadPageContent(string TableName, string LangName, out string fonttype)
        {
            string str = "";
            string cond = str;
            fonttype = "";
            try
            {
                cond = BuildFilterClause();
                // Substring(3) strips a three-character prefix, e.g. "LeoSinhala" becomes
                // "Sinhala". A name shorter than three characters throws here and is handled by
                // the catch block.
                GlobalFunction.GetConnectionForTable(masterControl.cmbTableName.SelectedItem.ToString(), TableName.Substring(3));
                // Builds "Select [LangName] from <table> where <cond>". For example, column Text,
                // table T and cond " [Rasi]=3" give "Select [Text] from T where  [Rasi]=3".
                string[] strArray = new string[6];
                strArray[0] = "Select [";
                strArray[1] = LangName;
                strArray[2] = "] from ";
                strArray[3] = masterControl.cmbTableName.SelectedItem.ToString();
                strArray[4] = " where ";
                strArray[5] = cond;
                string selQuerry = string.Concat(strArray);
                DataTable dtContText = new DataTable();
                dtContText = DBModule.GetDataTable(selQuerry, TableName, true);
                // Only row 0 is used, even if the filter matches several rows.
                if (dtContText.Rows.Count > 0)
                {
                    cond = "";
                    // Sinhala text is stored as a plain string, so it is returned unchanged. Only
                    // the font is looked up, and no Encoding setting is read.
                    if (TableName == "LeoSinhala")
                    {
                        cond = dtContText.Rows[0][0].ToString();
                        selQuerry = "Select * from [" + acve + "]";
                        DataTable dtLangFontInfo = DBModule.GetDataTable(selQuerry, masterControl.cmbLangName.SelectedItem.ToString(), true);
                        // drFontInfo[0] throws if there is no 'TableFont' row; the catch block
                        // handles that.
                        DataRow[] drFontInfo = dtLangFontInfo.Select(@"TableInfo=" + "'TableFont'");
                        fonttype = drFontInfo[0][LangName].ToString();
                        return cond;
                    }
                    // Every other language stores the cell as a byte array. Any other cell type
                    // fails this cast and goes to the catch block.
                    byte[] tmpdata = (byte[])dtContText.Rows[0][0];
                    selQuerry = "Select * from [" + acve + "]";
                    DataTable dtLangFont = DBModule.GetDataTable(selQuerry, masterControl.cmbLangName.SelectedItem.ToString(), true);
                    DataRow[] dr = dtLangFont.Select(@"TableInfo=" + "'TableFont'");
                    fonttype = dr[0][LangName].ToString();
                    // The language's 'Encoding' row selects the decoder. "Encoded" and
                    // "Encoding+Compression" each have their own path, and any other value,
                    // including an empty one, falls through to the ASCII conversion.
                    dr = dtLangFont.Select(@"TableInfo=" + "'Encoding'");
                    string encodeionType = dr[0][LangName].ToString();
                    if (encodeionType == "Encoded")
                    {
                        cond = GlobalState.DecodeBytesToString(tmpdata);
                        return cond;
                    }
                    if (encodeionType == "Encoding+Compression")
                    {
                        cond = GlobalState.DecompressEnglishString(tmpdata);
                        return cond;
                    }
                    cond = GlobalState.BytesToAsciiString(tmpdata);
                    return cond;
                }
                return "";
            }
            catch (Exception exp)
            {
                // Shows the error and returns whatever cond held when the exception was thrown.
                MessageBox.Show(exp.Message + "ChartsTypeSelection()");
                return cond;
            }
        }

        /// <summary>
        /// Rebuilds both views of the current record: notesDocument backs the editable ResultBox, and tableTextBlock
        /// is the read-only highlighted view. Every call resets to view mode (acva = 0, ResultBox
        /// hidden). Always returns an empty string.
        /// </summary>
        private string RenderPage()
        {
            string result = "";
            try
            {
                string fontType = "";
                ResultBox.Visibility = Visibility.Collapsed;
                masterControl.FifthButton.Visibility = Visibility.Collapsed;
                masterControl.FourthButton.Visibility = Visibility.Visible;
                tableTextBlock.Visibility = Visibility.Visible;
                masterControl.SecondButton.Label = "EditOn";
                acva = 0;
                // With a single column, its text fills one paragraph in the document's font. With
                // several columns, each column gets a heading paragraph followed by its own text
                // paragraph.
                if (columnCombo.Items.Count == 1)
                {
                    // acuy keeps the most recently loaded text. In the loop below it is
                    // overwritten on each pass, so it ends up holding the last column's text.
                    acuy = ReadPageContent(masterControl.cmbLangName.SelectedItem.ToString(), columnCombo.Items[0].ToString(), out fontType);
                    notesDocument.Blocks.Clear();
                    notesDocument.FontFamily = new FontFamily(fontType);
                    notesDocument.FontSize = acuz;
                    notesDocument.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
                    notesDocument.Background = new SolidColorBrush(GlobalState.ThemeColors.BackgroundColor);
                    notesDocument.Blocks.Add(new Paragraph(new Run(acuy)));
                    ResultBox.Focusable = true;
                    ResultBox.IsReadOnly = false;
                    tableTextBlock.Inlines.Clear();
                    tableTextBlock.FontSize = acuz;
                    tableTextBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
                    // Fills the read-only view word by word so tag words can get a different font
                    // from the body text.
                    AppendWords(acuy, fontType);
                }
                else
                {
                    // The document-wide font family is not set in this branch because every run
                    // below carries its own font.
                    notesDocument.Blocks.Clear();
                    notesDocument.FontSize = acuz;
                    ResultBox.Focusable = true;
                    ResultBox.IsReadOnly = false;
                    tableTextBlock.Inlines.Clear();
                    tableTextBlock.FontSize = acuz;
                    for (int col = 0; col < columnCombo.Items.Count; col++)
                    {
                        string columnName = columnCombo.Items[col].ToString();
                        acuy = ReadPageContent(masterControl.cmbLangName.SelectedItem.ToString(), columnName, out fontType);
                        notesDocument.Blocks.Add(new Paragraph(CreateRun("#*" + columnName, "LeoPalmEng01", GlobalState.ThemeColors.HeadingColor)));
                        notesDocument.Blocks.Add(new Paragraph(CreateRun(acuy, fontType, GlobalState.ThemeColors.TextColor)));
                        // Only headings after the first get a leading line break, so each one
                        // starts a new line after the previous column's words. For columns A and B
                        // the view holds "#*A\r\n", A's words, then "\r\n#*B\r\n" and B's words.
                        string heading = col > 0 ? "\r\n#*" + columnName + "\r\n" : "#*" + columnName + "\r\n";
                        tableTextBlock.Inlines.Add(CreateRun(heading, "LeoPalmEng01", GlobalState.ThemeColors.HeadingColor));
                        AppendWords(acuy, fontType);
                    }
                }
            }
            catch (Exception exp)
            {
                // The StackFrame is created inside RenderPage, so the message names this method.
                MessageBox.Show(exp.Message + " " + new StackFrame().GetMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// Every run gets the theme background, whatever foreground the caller passes.
        /// </summary>
        private Run CreateRun(string text, string fontName, Color foreground)
        {
            Run run = new Run();
            run.Text = text;
            run.FontFamily = new FontFamily(fontName);
            run.Foreground = new SolidColorBrush(foreground);
            run.Background = new SolidColorBrush(GlobalState.ThemeColors.BackgroundColor);
            return run;
        }

        /// <summary>
        /// A word counts as a tag when it opens with "&lt;" (optionally after a tab) and closes
        /// with "&gt;" (optionally before a tab). "&lt;IF&gt;" and "\t&lt;ELSE&gt;\t" qualify, but
        /// "x&lt;ELSE&gt;" does not.
        /// </summary>
        private static bool IsTagWord(string word)
        {
            return (word.StartsWith("<") || word.StartsWith("\t<")) && (word.EndsWith(">") || word.EndsWith(">\t"));
        }

        /// <summary>
        /// Splits on single spaces and adds a space after every word except the last, so "a b c"
        /// becomes runs "a ", "b ", "c". Runs of several spaces give empty words, and each becomes
        /// a run of one space, which keeps the original spacing.
        /// </summary>
        private void AppendWords(string content, string fontType)
        {
            string[] words = content.Split(' ');
            for (int i = 0; i < words.Length; i++)
            {
                AppendWord(words[i], i < words.Length - 1, fontType);
            }
        }

        /// <summary>
        /// Appends one word to tableTextBlock, giving tag words the fixed tag font and everything
        /// else fontType.
        /// </summary>
        private void AppendWord(string word, bool addSpace, string fontType)
        {
            string text = "";
            Run run = new Run();
            if (IsTagWord(word))
            {
                run.FontFamily = new FontFamily("LeoPalmEng01");
                text = word;
            }
            else if (word.ToLower().Contains("<else>"))
            {
                AppendSplitWord(word.Replace("<ELSE>", " <ELSE> ").Replace("<else>", " <else> ").Replace("<Else>", " <Else> "), fontType);
            }
            else if (word.ToLower().Contains("<endif>"))
            {
                AppendSplitWord(word.Replace("<ENDIF>", " <ENDIF> ").Replace("<endif>", " <endif> ").Replace("<EndIf>", " <EndIf> "), fontType);
            }
            else
            {
                run.FontFamily = new FontFamily(fontType);
                text = word;
            }
            // In the split branches text is still empty here, so the run added below carries only
            // the trailing space and inherits the TextBlock's font.
            if (addSpace)
            {
                text += " ";
            }
            run.Text = text;
            tableTextBlock.Inlines.Add(run);
        }

        /// <summary>
        /// Adds one run per space-separated part without adding spaces back, so "abc",
        /// "&lt;ELSE&gt;" and "def" display side by side. A tag at either end of the word leaves an
        /// empty part, which adds an empty run.
        /// </summary>
        private void AppendSplitWord(string word, string fontType)
        {
            foreach (string part in word.Split(' '))
            {
                Run run = new Run();
                run.FontFamily = new FontFamily(IsTagWord(part) ? "LeoPalmEng01" : fontType);
                run.Text = part;
                tableTextBlock.Inlines.Add(run);
            }
        }

        /// <summary>
        /// Builds the WHERE body as "[label]=value" for each visible selector. Values are inserted
        /// as their ToString text without quoting. For example, Rasi=3 and House=5 give " [Rasi]=3
        /// and [House]=5". Every part after the first is prefixed with " and ".
        /// </summary>
        private string BuildFilterClause()
        {
            string cond = "";
            // The Yoga_Popular table is filtered by the first selector alone, even if other
            // selectors are visible.
            if (masterControl.cmbTableName.SelectedItem.ToString() == "Yoga_Popular")
            {
                if (masterControl.SeventhCombo.Visibility == Visibility.Visible)
                {
                    object[] values = new object[4]
                    {
                        " [",
                        masterControl.lblCol1.Content,
                        "]=",
                        masterControl.SeventhCombo.SelectedValue.ToString()
                    };
                    cond = string.Concat(values);
                }
                return cond;
            }
            if (masterControl.SeventhCombo.Visibility == Visibility.Visible)
            {
                object[] values1 = new object[4]
                {
                    " [",
                    masterControl.lblCol1.Content,
                    "]=",
                    masterControl.SeventhCombo.SelectedValue.ToString()
                };
                cond = string.Concat(values1);
            }
            if (masterControl.EighthCombo.Visibility == Visibility.Visible)
            {
                object[] values2 = new object[5]
                {
                    cond,
                    " and [",
                    masterControl.lblCol2.Content,
                    "]=",
                    masterControl.EighthCombo.SelectedValue.ToString()
                };
                cond = string.Concat(values2);
            }
            if (masterControl.cmbCol3.Visibility == Visibility.Visible)
            {
                object[] values3 = new object[5]
                {
                    cond,
                    " and [",
                    masterControl.NinthLabel.Content,
                    "]=",
                    masterControl.cmbCol3.SelectedValue.ToString()
                };
                cond = string.Concat(values3);
            }
            if (masterControl.TenthCombo.Visibility == Visibility.Visible)
            {
                object[] values4 = new object[5]
                {
                    cond,
                    " and [",
                    masterControl.lblCol4.Content,
                    "]=",
                    masterControl.TenthCombo.SelectedValue.ToString()
                };
                cond = string.Concat(values4);
            }
            if (masterControl.EleventhCombo.Visibility == Visibility.Visible)
            {
                object[] values5 = new object[5]
                {
                    cond,
                    " and [",
                    masterControl.lblCol5.Content,
                    "]=",
                    masterControl.EleventhCombo.SelectedValue.ToString()
                };
                cond = string.Concat(values5);
            }
            if (masterControl.TwelfthCombo.Visibility == Visibility.Visible)
            {
                object[] values6 = new object[5]
                {
                    cond,
                    " and [",
                    masterControl.lblCol6.Content,
                    "]=",
                    masterControl.TwelfthCombo.SelectedValue.ToString()
                };
                cond = string.Concat(values6);
            }
            return cond;
        }

        /// <summary>
        /// Maps the global table language and LanguageFontCode pair to a font name. Any pair not
        /// listed below returns "".
        /// </summary>
        private string GetFontForLanguage()
        {
            string fontName = "";
            if (GlobalFunction.TableLangName == "English")
            {
                if (GlobalFunction.LanguageFontCode == 2)
                {
                    fontName = "LeoPalmEng01";
                }
            }
            else if (GlobalFunction.TableLangName == "Hindi" || GlobalFunction.TableLangName == "Nepali")
            {
                // Hindi, Nepali, Marathi and Punjabi share the same fonts for codes 1 and 2.
                if (GlobalFunction.LanguageFontCode == 1)
                {
                    fontName = "LeoPalmHindi";
                }
                else if (GlobalFunction.LanguageFontCode == 2)
                {
                    fontName = "LeoPalmHindi01K010";
                }
            }
            else if (GlobalFunction.TableLangName == "Gujarati")
            {
                if (GlobalFunction.LanguageFontCode == 3)
                {
                    fontName = "LeoPalmGuj01";
                }
                else if (GlobalFunction.LanguageFontCode == 4)
                {
                    fontName = "LeoPalmGuj";
                }
            }
            else if (GlobalFunction.TableLangName == "Marathi")
            {
                if (GlobalFunction.LanguageFontCode == 1)
                {
                    fontName = "LeoPalmHindi";
                }
                else if (GlobalFunction.LanguageFontCode == 2)
                {
                    fontName = "LeoPalmHindi01K010";
                }
            }
            else if (GlobalFunction.TableLangName == "Punjabi")
            {
                if (GlobalFunction.LanguageFontCode == 1)
                {
                    fontName = "LeoPalmHindi";
                }
                else if (GlobalFunction.LanguageFontCode == 2)
                {
                    fontName = "LeoPalmHindi01K010";
                }
                else if (GlobalFunction.LanguageFontCode == 8)
                {
                    fontName = "LeoPunjabi";
                }
            }
            else if (GlobalFunction.TableLangName == "Bengali")
            {
                if (GlobalFunction.LanguageFontCode == 7)
                {
                    fontName = "LeoBengali";
                }
            }
            else if (GlobalFunction.TableLangName == "Tamil")
            {
                if (GlobalFunction.LanguageFontCode == 5)
                {
                    fontName = "LeoTamil";
                }
            }
            else if (GlobalFunction.TableLangName == "Telugu")
            {
                if (GlobalFunction.LanguageFontCode == 6)
                {
                    fontName = "LeoTelugu";
                }
            }
            else if (GlobalFunction.TableLangName == "Oriya")
            {
                if (GlobalFunction.LanguageFontCode == 10)
                {
                    fontName = "LeoOrriya";
                }
            }
            else if (GlobalFunction.TableLangName == "Sinhala" && GlobalFunction.LanguageFontCode == 13)
            {
                fontName = "FMBindumathi x";
            }
            return fontName;
        }

        public void MoveFirst()
        {
            // default(int) is 0. ShowCurrentRow then reads row 0, so pageRows must have at least
            // one row.
            currentRow = default(int);
            ShowCurrentRow();
        }

        public void MovePrevious()
        {
            // Decrementing from row 0 gives -1, which the check below resets to 0, so the record
            // stays on the first row.
            currentRow--;
            if (currentRow <= 0)
            {
                currentRow = default(int);
            }
            ShowCurrentRow();
        }

        public void MoveNext()
        {
            // Clamped to the last row. With 5 rows, moving from index 4 gives 5, which is reset to
            // 4.
            currentRow++;
            if (currentRow >= pageRows.Rows.Count)
            {
                currentRow = pageRows.Rows.Count - 1;
            }
            ShowCurrentRow();
        }

        public void MoveLast()
        {
            currentRow = pageRows.Rows.Count - 1;
            ShowCurrentRow();
        }

        /// <summary>
        /// Finds the first row of pageRows whose key columns equal the visible selectors' values
        /// (compared as strings), then shows it. It does nothing while ShowCurrentRow is updating
        /// the combos.
        /// </summary>
        public void SyncCurrentRowFromSelectors()
        {
            if (!isUpdating)
            {
                // Starts at 1 because SeventhCombo is always counted. Each other visible selector
                // adds one, so the count is how many columns must match.
                int numberOfChoice = 1;
                if (masterControl.EighthCombo.Visibility == Visibility.Visible)
                {
                    numberOfChoice++;
                }
                if (masterControl.cmbCol3.Visibility == Visibility.Visible)
                {
                    numberOfChoice++;
                }
                if (masterControl.TenthCombo.Visibility == Visibility.Visible)
                {
                    numberOfChoice++;
                }
                if (masterControl.EleventhCombo.Visibility == Visibility.Visible)
                {
                    numberOfChoice++;
                }
                if (masterControl.TwelfthCombo.Visibility == Visibility.Visible)
                {
                    numberOfChoice++;
                }
                // If no row matches, index stays 0 and the first row is shown.
                int index = 0;
                if (masterControl.cmbTableName.SelectedItem.ToString() == "Yoga_Popular")
                {
                    for (int i = 0; i < pageRows.Rows.Count; i++)
                    {
                        if (masterControl.SeventhCombo.Visibility == Visibility.Visible && pageRows.Rows[i][masterControl.lblCol1.Content.ToString()].ToString() == masterControl.SeventhCombo.SelectedValue.ToString())
                        {
                            index = i;
                            break;
                        }
                    }
                }
                else
                {
                    // Each nested level checks one more selector in a fixed order. A match at
                    // depth n is accepted only when n equals numberOfChoice, so a match needs the
                    // first n selectors to be visible. The break exits the for loop, because the
                    // enclosing blocks are ifs, not loops.
                    for (int j = 0; j < pageRows.Rows.Count; j++)
                    {
                        if (masterControl.SeventhCombo.Visibility == Visibility.Visible && pageRows.Rows[j][masterControl.lblCol1.Content.ToString()].ToString() == masterControl.SeventhCombo.SelectedValue.ToString())
                        {
                            if (numberOfChoice == 1)
                            {
                                index = j;
                                break;
                            }
                            if (masterControl.EighthCombo.Visibility == Visibility.Visible && pageRows.Rows[j][masterControl.lblCol2.Content.ToString()].ToString() == masterControl.EighthCombo.SelectedValue.ToString())
                            {
                                if (numberOfChoice == 2)
                                {
                                    index = j;
                                    break;
                                }
                                if (masterControl.cmbCol3.Visibility == Visibility.Visible && pageRows.Rows[j][masterControl.NinthLabel.Content.ToString()].ToString() == masterControl.cmbCol3.SelectedValue.ToString())
                                {
                                    if (numberOfChoice == 3)
                                    {
                                        index = j;
                                        break;
                                    }
                                    if (masterControl.TenthCombo.Visibility == Visibility.Visible && pageRows.Rows[j][masterControl.lblCol4.Content.ToString()].ToString() == masterControl.TenthCombo.SelectedValue.ToString())
                                    {
                                        if (numberOfChoice == 4)
                                        {
                                            index = j;
                                            break;
                                        }
                                        if (masterControl.EleventhCombo.Visibility == Visibility.Visible && pageRows.Rows[j][masterControl.lblCol5.Content.ToString()].ToString() == masterControl.EleventhCombo.SelectedValue.ToString())
                                        {
                                            if (numberOfChoice == 5)
                                            {
                                                index = j;
                                                break;
                                            }
                                            if (masterControl.TwelfthCombo.Visibility == Visibility.Visible && pageRows.Rows[j][masterControl.lblCol6.Content.ToString()].ToString() == masterControl.TwelfthCombo.SelectedValue.ToString())
                                            {
                                                index = j;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                currentRow = index;
                ShowCurrentRow();
                return;
            }
        }

        /// <summary>
        /// Skipped while ShowCurrentRow sets SelectedValue, so moving to a row renders once rather
        /// than once per combo. RenderPage reads the combos through BuildFilterClause rather than
        /// using currentRow. The other selector handlers below follow the same rule.
        /// </summary>
        private void OnSelectorOneChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
            {
                return;
            }
            RenderPage();
        }

        private void OnSelectorTwoChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
            {
                return;
            }
            RenderPage();
        }

        private void OnSelectorThreeChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
            {
                return;
            }
            RenderPage();
        }

        private void OnSelectorFourChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
            {
                return;
            }
            RenderPage();
        }

        private void OnSelectorFiveChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
            {
                return;
            }
            RenderPage();
        }

        /// <summary>
        /// currentRow must index a row of pageRows, because an empty table gives -1 from MoveLast.
        /// The counter shows a 1-based position, e.g. index 0 is shown as "1".
        /// </summary>
        public void ShowCurrentRow()
        {
            masterControl.lblCounter.Content = (currentRow + 1).ToString();
            isUpdating = true;
            // SeventhCombo is set whether or not it is visible. The other combos are set only when
            // visible, each wrapped in isUpdating so their selection handlers return early.
            masterControl.SeventhCombo.SelectedValue = pageRows.Rows[currentRow][masterControl.lblCol1.Content.ToString()];
            isUpdating = false;
            if (masterControl.EighthCombo.Visibility == Visibility.Visible)
            {
                isUpdating = true;
                masterControl.EighthCombo.SelectedValue = pageRows.Rows[currentRow][masterControl.lblCol2.Content.ToString()];
                isUpdating = false;
            }
            if (masterControl.cmbCol3.Visibility == Visibility.Visible)
            {
                isUpdating = true;
                masterControl.cmbCol3.SelectedValue = pageRows.Rows[currentRow][masterControl.NinthLabel.Content.ToString()];
                isUpdating = false;
            }
            if (masterControl.TenthCombo.Visibility == Visibility.Visible)
            {
                isUpdating = true;
                masterControl.TenthCombo.SelectedValue = pageRows.Rows[currentRow][masterControl.lblCol4.Content.ToString()];
                isUpdating = false;
            }
            if (masterControl.EleventhCombo.Visibility == Visibility.Visible)
            {
                isUpdating = true;
                masterControl.EleventhCombo.SelectedValue = pageRows.Rows[currentRow][masterControl.lblCol5.Content.ToString()];
                isUpdating = false;
            }
            if (masterControl.TwelfthCombo.Visibility == Visibility.Visible)
            {
                isUpdating = true;
                masterControl.TwelfthCombo.SelectedValue = pageRows.Rows[currentRow][masterControl.lblCol6.Content.ToString()];
                isUpdating = false;
            }
            // Must run after every combo is set, because the filter clause that picks the text is
            // built from the combo values.
            RenderPage();
        }

        /// <summary>
        /// acva is 0 in view mode and 1 in edit mode. RenderPage resets it to 0, so the first
        /// toggle after any navigation always opens the editable ResultBox.
        /// </summary>
        public void ToggleEditMode()
        {
            if (acva == 0)
            {
                acva = 1;
                masterControl.SecondButton.Label = "EditOFF";
                ResultBox.Visibility = Visibility.Visible;
                tableTextBlock.Visibility = Visibility.Collapsed;
            }
            else
            {
                acva = 0;
                masterControl.SecondButton.Label = "EditON";
                ResultBox.Visibility = Visibility.Collapsed;
                tableTextBlock.Visibility = Visibility.Visible;
            }
        }
    }
}
