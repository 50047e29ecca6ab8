/*
 * Code-behind handlers for the prediction editing window. Edited text is saved from the rich-text
 * editor amys into the EditedPrediction table, and text is shown as Runs in the main and secondary
 * panes. The window also handles the page, serial-number, name and modify-date pickers, font size
 * and font family, and the two edit toggles. The pickers share the IsUpdating flag: each sets its
 * sibling pickers inside IsUpdating, so their handlers return early, then calls ShowPredictionText
 * once. SavePrediction writes ReportText, and RenderPrediction reads it. FontSizeLevel and
 * ImageSource carry the chosen size and font into every render and into the editor.
 */
using DallaRa;
using PdfSharp;
using PdfSharp.Drawing;
using System;
using System.Data;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Horoscope
    {
    public sealed partial class LeoPrintingEditingForm : Window
        {
        /// <summary>The theme colours that this screen reads as ChartData.ChartPalette: GlobalState.ThemeColors.</summary>
        private static class ChartData
        {
            /// <summary>
            /// Returned by reference, so every read goes to GlobalState.ThemeColors itself and not
            /// to a value captured when the class was first used.
            /// </summary>
            public static ref ThemePalette ChartPalette => ref GlobalState.ThemeColors;
        }
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, and turns
        /// null into an empty string; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeSqlText(string sValue)
            {
            return (sValue ?? "").Replace("'", "''");
            }

        /// <summary>
        /// Runs only after the user answers Yes. It joins the editor's blocks into one string and
        /// stores it in ReportText. It then inserts or updates the EditedPrediction row for the
        /// current page, language, index and name, reloads the list, takes both panes out of edit
        /// mode and renders the saved text.
        /// </summary>
        private void SavePrediction(object sender, RoutedEventArgs e)
            {
            if (MessageBox.Show("Do you want to save this prediction?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                String sParaData = "";
                for (int i = 0; i < amys.Blocks.Count; i++)
                    {
                    // The whole text of each block is read, including every Run of a paragraph
                    // and the content of non-paragraph blocks. Every block gets a trailing CRLF.
                    sParaData = sParaData + new System.Windows.Documents.TextRange(amys.Blocks.ElementAt(i).ContentStart, amys.Blocks.ElementAt(i).ContentEnd).Text + "\r\n";
                    }

                // Removes every trailing CRLF pair, not just the one added after the last block:
                // "abc\r\n\r\n" becomes "abc". A text ending in a lone "\n" keeps it, and an empty
                // editor gives an empty string.
                while (true)
                    {
                    if (sParaData.EndsWith("\r\n"))
                        {
                        sParaData = sParaData.Substring(0, sParaData.Length-2);
                        }
                    else
                        {
                        break;
                        }
                    }
                // ReportText is set before the database write, because RenderPrediction at the end
                // of this method reads it.
                ReportText = sParaData;
                // The wait cursor stays on across the query, the write and the list reload, and is
                // cleared only after RenderPrediction.
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                string sTableName = "EditedPrediction";
                // The existence check matches on the same five key columns that the UPDATE below
                // uses in its WHERE clause. The text values are quoted into the SQL here, while
                // the write itself uses parameters.
                CommandText = "Select count(*) from [" + sTableName + "] where SrNo=" + DasaOffset + " and PageName like '" + EscapeSqlText(PageName) + "' and LanguageCode=" + lxtLanguageCode + " and PageIndex=" + ItemIndex + " and Name like '" + EscapeSqlText(PredictionNameBlock.Text) + "'";
                // Despite its name, this is true when the count is zero, that is when no matching
                // row exists yet, and that case chooses the INSERT.
                bool bSrNoExists = Convert.ToInt32(DBModule.GetExecuteScalar(CommandText, ConnectionString, false)) == 0;
                if (bSrNoExists)
                    {
                    // The parameter names pair by position with the two arrays passed to
                    // GetExecuteNonQuery, so @p1 is DasaOffset and @p7 is the modify date.
                    CommandText = "Insert into [" + sTableName + "](SrNo,PageName,LanguageCode,PageIndex,Text,Name,ModifyDate) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7)";
                    }
                else
                    {
                    // Only the text and the modify date change; @p1 to @p4 and @p6 locate the row,
                    // the same key used in the count query.
                    CommandText = "Update [" + sTableName + "] set [Text]=@p5,[ModifyDate]=@p7 where SrNo=@p1 and PageName=@p2 and LanguageCode=@p3 and PageIndex=@p4 and Name=@p6";
                    }

                // The names array and the values array must stay the same length and order.
                // ModifyDate is whatever ModifyDateBlock shows, stored as text, not the current
                // time.
                DBModule.GetExecuteNonQuery(CommandText, new string[]
                {
                    "@p1",
                    "@p2",
                    "@p3",
                    "@p4",
                    "@p5",
                    "@p6",
                    "@p7"
                },
                new object[]
                {
                    DasaOffset,
                    PageName,
                    lxtLanguageCode,
                    ItemIndex,
                    sParaData,
                    PredictionNameBlock.Text,
                    ModifyDateBlock.Text
                }, ConnectionString, false);

                // Reloading the list lets the pickers show a row that was just inserted.
                LoadPredictionList();
                // These steps give the same view as the off branches of EditToggleButton_Click and
                // amyg_Click, so both panes return to read-only display.
                IsEditing = false;
                EditToggleButton.Content = "Edit ON";
                amyg.Content = "Edit ON";
                amyt.IsEnabled = false;
                amyp.Visibility = System.Windows.Visibility.Visible;
                amyo.Visibility = System.Windows.Visibility.Visible;
                amyr.Visibility = System.Windows.Visibility.Collapsed;

                SecondaryBorder.Visibility = System.Windows.Visibility.Visible;
                SecondaryScrollViewer.Visibility = System.Windows.Visibility.Visible;
                amyy.Visibility = System.Windows.Visibility.Collapsed;

                // Rebuilds the main pane from the ReportText saved above, using the current font
                // size and ImageSource.
                RenderPrediction();
                Mouse.OverrideCursor = null;
                }
            }

        private void CloseForm(object sender, RoutedEventArgs e)
            {
            Close();
            }

        private void OnPageSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
            {
            // Selections made in code while IsUpdating is set must not run a second refresh.
            if (IsUpdating)
                return;
            ItemIndex = 0;
            MonthOffset = 0;
            // A page entry may carry an index in brackets. For "Monthly[3]", PageName becomes
            // "Monthly" and MonthOffset and ItemIndex become 3; without brackets both stay 0.
            PageName = PageComboBox.SelectedItem.ToString().Trim();
            if (PageName.Contains("["))
                {
                string[] sPageString;
                sPageString = PageName.Split(new char[] { '[' });
                PageName = sPageString[0];
                // The last character is dropped as the closing bracket. If the text between the
                // brackets is not a number, Convert.ToInt32 throws.
                MonthOffset = Convert.ToInt32(sPageString[1].Substring(0, sPageString[1].Length-1));
                ItemIndex = MonthOffset;
                }
            // Both sign setters run with PredictionYear2 before RefreshPage, so the page is
            // rebuilt after the new PageName and offsets are in place.
            SetTransitSign(PredictionYear2);
            SetNatalSign(PredictionYear2);
            RefreshPage();
            }

        private void OnSerialNumberSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
            {
            if (IsUpdating)
                return;
            // BaseQuery must already end in a WHERE clause, since the filter is appended as " and
            // SrNo=...". The selected item is converted to an int, so it must hold a numeric
            // serial.
            String sTmpCmdId = BaseQuery + " and SrNo=" + Convert.ToInt32(SerialNumberComboBox.SelectedItem);
            DataTable sSrNodt = DBModule.GetDataTable(sTmpCmdId, ConnectionString, false);
            if (sSrNodt.Rows.Count > 0)
                {
                // With IsUpdating set, the two assignments below do not fire their own handlers'
                // queries. The flag is cleared before ShowPredictionText, so the text loads once.
                // If no row matches, the other pickers and the text stay as they were.
                IsUpdating = true;
                NameComboBox.SelectedItem = sSrNodt.Rows[0]["Name"].ToString();
                amym.SelectedItem = sSrNodt.Rows[0]["ModifyDate"].ToString();
                IsUpdating = false;
                ShowPredictionText();
                }
            }

        private void OnModifyDateSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs eventart)
            {
            if (IsUpdating)
                return;
            // Same pattern as the serial-number handler, filtered by the selected modify date and
            // quoted through EscapeSqlText. The first matching row decides the serial and the
            // name.
            String sTmpCmdId = BaseQuery + " and ModifyDate like '" + EscapeSqlText(amym.SelectedItem.ToString()) + "'";
            DataTable sModifyDatedt = DBModule.GetDataTable(sTmpCmdId, ConnectionString, false);
            if (sModifyDatedt.Rows.Count > 0)
                {
                IsUpdating = true;
                SerialNumberComboBox.SelectedItem = Convert.ToInt32(sModifyDatedt.Rows[0]["SrNo"]);
                NameComboBox.SelectedItem = sModifyDatedt.Rows[0]["Name"].ToString();
                IsUpdating = false;
                ShowPredictionText();
                }
            }

        /// <summary>
        /// Rebuilds the main pane from ReportText as a fresh TextBlock, one Run per space-separated
        /// token. A token that is entirely an angle-bracket marker, such as "&lt;if&gt;", uses the
        /// LeoPalmEng01 family; any other token uses the family named by ImageSource.
        /// </summary>
        private void RenderPrediction()
            {
            Run run1 = new Run();
            // The old block is detached before a new one is built. PredictionTextBlock is replaced
            // on every call, so the font handlers always act on the block currently shown.
            amyp.Child= null;

            PredictionTextBlock = new TextBlock();
            PredictionTextBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionTextBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionTextBlock.TextTrimming = System.Windows.TextTrimming.CharacterEllipsis;
            PredictionTextBlock.Margin = new Thickness(3, 0, 3, 0);
            PredictionTextBlock.FontSize = FontSizeLevel;
            PredictionTextBlock.Foreground = (System.Windows.Media.Brush) new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.yzs);
            // Splitting on single spaces keeps line breaks inside tokens, and the TextBlock shows
            // them. Two spaces in a row give an empty token, which becomes a Run holding just " ",
            // so the spacing survives.
            String[] sParentPara = ReportText.Split(new char[] { ' ' });
            String sMessageToPrint = "";
            for (int j = 0; j<sParentPara.Length; j++)
                {
                run1 = new Run();

                // Trim also strips tabs, so a token such as "\t<if>" counts as a marker through
                // the first test.
                if (sParentPara[j].Trim().StartsWith("<") && sParentPara[j].Trim().EndsWith(">") || (sParentPara[j].Trim().StartsWith("\t<") && sParentPara[j].Trim().EndsWith(">")) || (sParentPara[j].Trim().StartsWith("<") && sParentPara[j].Trim().EndsWith(">\t")) || (sParentPara[j].Trim().StartsWith("\t<") && sParentPara[j].Trim().EndsWith(">\t")))
                    {
                    run1.FontFamily = new System.Windows.Media.FontFamily("LeoPalmEng01");
                    sMessageToPrint = sParentPara[j];
                    }
                else if (sParentPara[j].ToLower().Contains("<else>"))
                    {
                    sParentPara[j] = sParentPara[j].Replace("<ELSE>", " <ELSE> ").Replace("<else>", " <else> ").Replace("<Else>", " <Else> ");
                    String[] sParaWords = sParentPara[j].Split(new char[] { ' ' });
                    for (int i2 = 0; i2 < sParaWords.Length; i2++)
                        {
                        var runfont = new Run();

                        if ((sParaWords[i2].Trim().StartsWith("<") && sParaWords[i2].Trim().EndsWith(">")) || (sParaWords[i2].Trim().StartsWith("\t<") && sParaWords[i2].Trim().EndsWith(">")) || (sParaWords[i2].Trim().StartsWith("<") && sParaWords[i2].Trim().EndsWith(">\t")) || (sParaWords[i2].Trim().StartsWith("\t<") && sParaWords[i2].Trim().EndsWith(">\t")))
                            {
                            runfont.FontFamily = new System.Windows.Media.FontFamily("LeoPalmEng01");
                            sMessageToPrint = sParaWords[i2];
                            }
                        else
                            {
                            runfont.FontFamily = new System.Windows.Media.FontFamily(ImageSource);
                            sMessageToPrint = sParaWords[i2];
                            }
                        runfont.Text = sMessageToPrint;

                        PredictionTextBlock.Inlines.Add(runfont);
                        }
                    // The pieces are already added, so run1 below carries only the separating
                    // space, or nothing for the last token.
                    sMessageToPrint = "";
                    }
                else if (sParentPara[j].ToLower().Contains("<endif>"))
                    {
                    // Same splitting as the <else> branch, for tokens containing an <endif>
                    // marker.
                    sParentPara[j] = sParentPara[j].Replace("<ENDIF>", " <ENDIF> ").Replace("<endif>", " <endif> ").Replace("<EndIf>", " <EndIf> ");
                    String[] sParaWords = sParentPara[j].Split(new char[] { ' ' });
                    for (int i2 = 0; i2 < sParaWords.Length; i2++)
                        {
                        var runfont = new Run();

                        if ((sParaWords[i2].Trim().StartsWith("<") && sParaWords[i2].Trim().EndsWith(">")) || (sParaWords[i2].Trim().StartsWith("\t<") && sParaWords[i2].Trim().EndsWith(">")) || (sParaWords[i2].Trim().StartsWith("<") && sParaWords[i2].Trim().EndsWith(">\t")) || (sParaWords[i2].Trim().StartsWith("\t<") && sParaWords[i2].Trim().EndsWith(">\t")))
                            {
                            runfont.FontFamily = new System.Windows.Media.FontFamily("LeoPalmEng01");
                            sMessageToPrint = sParaWords[i2];
                            }
                        else
                            {
                            runfont.FontFamily = new System.Windows.Media.FontFamily(ImageSource);
                            sMessageToPrint = sParaWords[i2];
                            }
                        runfont.Text = sMessageToPrint;

                        PredictionTextBlock.Inlines.Add(runfont);
                        }
                    sMessageToPrint = "";
                    }
                else
                    {

                    run1.FontFamily = new System.Windows.Media.FontFamily(ImageSource);
                    sMessageToPrint = sParentPara[j];
                    }
                // The space removed by Split is put back after every token but the last, so "a b"
                // gives the Runs "a " and "b".
                if (j < (sParentPara.Length - 1))
                    sMessageToPrint = sMessageToPrint + ' ';

                run1.Text = sMessageToPrint;
                PredictionTextBlock.Inlines.Add(run1);
                }

            // Only now is the finished block attached, so the pane never shows a half-built text.
            amyp.Child = PredictionTextBlock;
            }

        /// <summary>
        /// Uses the same token rules as RenderPrediction, but takes the text as an argument and
        /// fills SecondaryTextBlock and SecondaryBorder. A change to the marker rules has to be
        /// made in both methods to keep the panes alike.
        /// </summary>
        private void RenderTranslation(string sText)
            {
            Run run1 = new Run();
            // Detaching first lets the new SecondaryTextBlock be assigned as the border's only
            // child at the end.
            SecondaryBorder.Child = null;

            SecondaryTextBlock = new TextBlock();
            SecondaryTextBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            SecondaryTextBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            SecondaryTextBlock.TextTrimming = System.Windows.TextTrimming.CharacterEllipsis;
            SecondaryTextBlock.Margin = new Thickness(3, 0, 3, 0);
            SecondaryTextBlock.FontSize = FontSizeLevel;
            SecondaryTextBlock.Foreground = (System.Windows.Media.Brush) new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.yzs);
            // As in the main pane, only single spaces separate tokens, and line breaks stay inside
            // them.
            String[] sParentPara = sText.Split(new char[] { ' ' });
            String sMessageToPrint = "";
            for (int j = 0; j<sParentPara.Length; j++)
                {
                run1 = new Run();

                if (sParentPara[j].Trim().StartsWith("<") && sParentPara[j].Trim().EndsWith(">") || (sParentPara[j].Trim().StartsWith("\t<") && sParentPara[j].Trim().EndsWith(">")) || (sParentPara[j].Trim().StartsWith("<") && sParentPara[j].Trim().EndsWith(">\t")) || (sParentPara[j].Trim().StartsWith("\t<") && sParentPara[j].Trim().EndsWith(">\t")))
                    {
                    run1.FontFamily = new System.Windows.Media.FontFamily("LeoPalmEng01");
                    sMessageToPrint = sParentPara[j];
                    }
                else if (sParentPara[j].ToLower().Contains("<else>"))
                    {
                    // Pads glued <else> markers in the three listed casings so they split into
                    // their own Runs.
                    sParentPara[j] = sParentPara[j].Replace("<ELSE>", " <ELSE> ").Replace("<else>", " <else> ").Replace("<Else>", " <Else> ");
                    String[] sParaWords = sParentPara[j].Split(new char[] { ' ' });
                    for (int i2 = 0; i2 < sParaWords.Length; i2++)
                        {
                        var runfont = new Run();

                        if ((sParaWords[i2].Trim().StartsWith("<") && sParaWords[i2].Trim().EndsWith(">")) || (sParaWords[i2].Trim().StartsWith("\t<") && sParaWords[i2].Trim().EndsWith(">")) || (sParaWords[i2].Trim().StartsWith("<") && sParaWords[i2].Trim().EndsWith(">\t")) || (sParaWords[i2].Trim().StartsWith("\t<") && sParaWords[i2].Trim().EndsWith(">\t")))
                            {
                            runfont.FontFamily = new System.Windows.Media.FontFamily("LeoPalmEng01");
                            sMessageToPrint = sParaWords[i2];
                            }
                        else
                            {
                            runfont.FontFamily = new System.Windows.Media.FontFamily(ImageSource);
                            sMessageToPrint = sParaWords[i2];
                            }
                        runfont.Text = sMessageToPrint;

                        SecondaryTextBlock.Inlines.Add(runfont);
                        }
                    sMessageToPrint = "";
                    }
                else if (sParentPara[j].ToLower().Contains("<endif>"))
                    {
                    // Pads glued <endif> markers the same way.
                    sParentPara[j] = sParentPara[j].Replace("<ENDIF>", " <ENDIF> ").Replace("<endif>", " <endif> ").Replace("<EndIf>", " <EndIf> ");
                    String[] sParaWords = sParentPara[j].Split(new char[] { ' ' });
                    for (int i2 = 0; i2 < sParaWords.Length; i2++)
                        {
                        var runfont = new Run();

                        if ((sParaWords[i2].Trim().StartsWith("<") && sParaWords[i2].Trim().EndsWith(">")) || (sParaWords[i2].Trim().StartsWith("\t<") && sParaWords[i2].Trim().EndsWith(">")) || (sParaWords[i2].Trim().StartsWith("<") && sParaWords[i2].Trim().EndsWith(">\t")) || (sParaWords[i2].Trim().StartsWith("\t<") && sParaWords[i2].Trim().EndsWith(">\t")))
                            {
                            runfont.FontFamily = new System.Windows.Media.FontFamily("LeoPalmEng01");
                            sMessageToPrint = sParaWords[i2];
                            }
                        else
                            {
                            runfont.FontFamily = new System.Windows.Media.FontFamily(ImageSource);
                            sMessageToPrint = sParaWords[i2];
                            }
                        runfont.Text = sMessageToPrint;

                        SecondaryTextBlock.Inlines.Add(runfont);
                        }
                    sMessageToPrint = "";
                    }
                else
                    {

                    run1.FontFamily = new System.Windows.Media.FontFamily(ImageSource);
                    sMessageToPrint = sParentPara[j];
                    }
                // Restores the separating space, except after the last token.
                if (j < (sParentPara.Length - 1))
                    sMessageToPrint = sMessageToPrint + ' ';

                run1.Text = sMessageToPrint;
                SecondaryTextBlock.Inlines.Add(run1);
                }

            SecondaryBorder.Child = SecondaryTextBlock;
            }



        /// <summary>
        /// Tests a System.Drawing font family, not a WPF one, by name prefix; the comparison is
        /// case-sensitive, so "leo..." does not match.
        /// </summary>
        private static bool IsLeoFontFamily(System.Drawing.FontFamily sf)
            {
            return (sf.Name.StartsWith("Leo"));
            }

        /// <summary>
        /// Returns the family's Name property, the string that a WPF FontFamily can be built from,
        /// as ImageSource is.
        /// </summary>
        private static string GetFontFamilyName(System.Drawing.FontFamily ft)
            {
            return (ft.Name);
            }
            // Handlers that the decompiled Connect wired inline
        private void IncreaseFontButton_Click(object sender, RoutedEventArgs e)
        {
                            // There is no upper limit. FontSizeLevel grows before any target is
                            // touched. If a target is still null, the exception is shown in a
                            // message box, FontSizeLevel keeps its new value, and the targets
                            // after it keep the old size.
                            try
                                {
                                FontSizeLevel = FontSizeLevel + 1;
                                PredictionTextBlock.FontSize = FontSizeLevel;
                                amys.FontSize = FontSizeLevel;
                                PreviewDocument.FontSize = FontSizeLevel;
                                SecondaryTextBlock.FontSize = FontSizeLevel;
                                }
                            catch (Exception ex)
                                {
                                MessageBox.Show(ex.Message);
                                }
                        }
        private void DecreaseFontButton_Click(object sender, RoutedEventArgs e)
        {
                            try
                                {
                                // Values below 2 are clamped to 1, so the size never goes under 1:
                                // 5 becomes 4, 1 stays 1, and 0 or a negative value becomes 1.
                                if (FontSizeLevel<2)
                                    FontSizeLevel = 1;
                                else
                                    FontSizeLevel = FontSizeLevel-1;
                                PredictionTextBlock.FontSize = FontSizeLevel;
                                amys.FontSize = FontSizeLevel;
                                PreviewDocument.FontSize = FontSizeLevel;
                                SecondaryTextBlock.FontSize = FontSizeLevel;
                                }
                            catch (Exception ex)
                                {
                                MessageBox.Show(ex.Message);
                                }
                        }
        private void FontComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        
                        if (IsUpdating)
                            return;
                        // ImageSource holds a font family name taken from the picker. Each Run
                        // built by the render methods sets its own FontFamily, which takes
                        // precedence over this block-level value. The runs pick up the new name
                        // the next time RenderPrediction runs, and the editor picks it up the next
                        // time edit mode turns on.
                        ImageSource = FontComboBox.SelectedItem.ToString();
                        PredictionTextBlock.FontFamily = new System.Windows.Media.FontFamily(ImageSource);
                        }
        private void EditToggleButton_Click(object sender, RoutedEventArgs e)
        {
        
                        // Turning edit mode off only switches the panes back; nothing is saved,
                        // and ReportText changes only through SavePrediction. amyt is enabled only
                        // while editing.
                        IsEditing = !IsEditing;
                        if (IsEditing)
                            {
                            EditToggleButton.Content = "Edit OFF";
                            amyp.Visibility = System.Windows.Visibility.Collapsed;
                            amyo.Visibility = System.Windows.Visibility.Collapsed;
                            amyr.Visibility = System.Windows.Visibility.Visible;
                            amys.Blocks.Clear();
                            // The editor is reloaded from ReportText each time edit mode turns on, so
                            // unsaved edits from an earlier session are discarded. The whole text goes
                            // into one Run, and SavePrediction reads the text of every block back.
                            amys.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(ReportText)));
                            // The editor takes the current font, size and theme colours, so the
                            // text looks the same while it is being edited.
                            amys.FontFamily = new System.Windows.Media.FontFamily(ImageSource);
                            amys.FontSize = FontSizeLevel;
                            amys.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.yzs);
                            amys.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.ScreenBackground);
                            amyt.IsEnabled = true;
                            }
                        else
                            {
                            EditToggleButton.Content = "Edit ON";
                            amyp.Visibility = System.Windows.Visibility.Visible;
                            amyo.Visibility = System.Windows.Visibility.Visible;
                            amyr.Visibility = System.Windows.Visibility.Collapsed;
        
                            amyt.IsEnabled = false;
                            }
                        }
        private void amyg_Click(object sender, RoutedEventArgs e)
        {
        
                        // Switches the secondary pane between display and editing by visibility
                        // alone; no text is loaded into or read from amyy here.
                        IsEditingSecondary = !IsEditingSecondary;
                        if (IsEditingSecondary)
                            {
                            amyg.Content = "Edit OFF";
                            SecondaryBorder.Visibility = System.Windows.Visibility.Collapsed;
                            SecondaryScrollViewer.Visibility = System.Windows.Visibility.Collapsed;
                            amyy.Visibility = System.Windows.Visibility.Visible;
                            }
                        else
                            {
                            amyg.Content = "Edit ON";
                            SecondaryBorder.Visibility = System.Windows.Visibility.Visible;
                            SecondaryScrollViewer.Visibility = System.Windows.Visibility.Visible;
                            amyy.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
        private void NameComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        
                        if (IsUpdating)
                            return;
                        // Same pattern as the other picker handlers, filtered by the selected
                        // name. The first matching row sets the serial and the modify date, under
                        // IsUpdating.
                        String sTmpCmdId = BaseQuery + " and Name like '" + EscapeSqlText(NameComboBox.SelectedItem.ToString()) + "'";
                        DataTable sSrNodt = DBModule.GetDataTable(sTmpCmdId, ConnectionString, false);
                        if (sSrNodt.Rows.Count > 0)
                            {
                            IsUpdating = true;
                            SerialNumberComboBox.SelectedItem = Convert.ToInt32(sSrNodt.Rows[0]["SrNo"]);
                            amym.SelectedItem = sSrNodt.Rows[0]["ModifyDate"].ToString();
                            IsUpdating = false;
                            ShowPredictionText();
                            }
                        }
    }
    }
