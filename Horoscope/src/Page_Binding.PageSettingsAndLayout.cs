/*
 * Loads a named page type's stored settings into the page-setup controls, saves add, edit and
 * rename changes to the LeoMaster and LeoUser databases, and turns the margin and gap values into
 * a grid of cell origins. LoadPageSettings splits the semicolon-separated "value" column and
 * converts length entries according to Unit. It then fills text boxes and combo selections and
 * shows or hides the sheet grids. The numeric boxes share the isInitializing flag with their key
 * and text handlers, which skip their own logic while it is set. Valid edits reach ApplyPageLayout
 * through HandleNumericTextChanged. ComputeLayout reads the boxes and FrontSheetGrid to fill
 * baseCoordinates, CellWidth and CellHeight.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Data;
using DallaRa;
using System.Windows.Automation;
using Horoscope;
using Microsoft.Win32;
using System.Diagnostics;

namespace Horoscope
{
    /// <summary>
    /// Page_Binding.xaml の相互作用ロジック
    /// </summary>
    public partial class Page_Binding : System.Windows.Controls.UserControl
    {
        #region 編碼

        /// <summary>
        /// Reads the first matching row's value, Margin and Orientation columns for the page type.
        /// The match uses LIKE, so % or _ in p_pagetype act as wildcards, and rows below
        /// GlobalState.MinDisplayFlag are skipped. If no row matches, Rows[0] throws and the catch
        /// only shows the message.
        /// </summary>
        private void LoadPageSettings(string p_pagetype)
        {
             try
            {
                DataTable loDataTable = new DataTable(); string msgString;

                loDataTable = DallaRa.DBModule.GetDataTable("Select value,Margin,orientation from Page_Binding where pagetype like '" + EscapeSqlText(p_pagetype) +
                     "' and DisplayFlag>=" + GlobalState.MinDisplayFlag, "LeoMaster", true);

                // Index 0 of this list is the unit, 1 to 6 are page size and margins, 7 to 19 and
                // 24 to 26 are selections, and 20 to 23 are offsets. Entries past 26 are ignored.
                msgString = loDataTable.Rows[0]["value"].ToString();

                // Blank offset boxes are set to "0" first, so a stored list shorter than 24
                // entries still leaves a number in them.
                if (leftOffsetBox.Text == "") { leftOffsetBox.Text = "0"; }
                if (BleedTopBox.Text == "") { BleedTopBox.Text = "0"; }
                if (BleedRightBox.Text == "") { BleedRightBox.Text = "0"; }
                if (bottomOffsetBox.Text == "") { bottomOffsetBox.Text = "0"; }

                // Resets the colour selection so that a record without entry 26 ends up on the
                // first item.
                isLoading = true;
                ColorCombo.SelectedIndex = 0;
                isLoading = false;


                if (msgString.Length >= 0)
                {
                    // An empty value column splits into one empty string, and Convert.ToByte then
                    // throws, which ends the load in the catch.
                    string[] strArr = msgString.Split(';');
                    // Only the length entries 1 to 6 and 20 to 23 are converted according to the
                    // unit. Indices and names are used as stored.
                    Unit = Convert.ToByte(strArr[0]);//method選的項目
                    // isInitializing stays set for the whole load, so the numeric handlers ignore
                    // the Text assignments below. It is cleared on success and also in the catch
                    // if an exception occurs.
                    isInitializing = true;
                    for (int i = 1; i < strArr.Length; i++)
                    {

                        // The if governs only the unit switch; the field switch below runs for
                        // every index. Unit 0 converts through TwipsToRatio, unit 1 through
                        // TwipsToInches, and any other unit keeps the stored text as written.
                        if (i <= 6 || (i >= 20 && i <= 23))
                        switch (Unit)
                        {
                            case 0:
                                strArr[i] = TwipsToRatio(Convert.ToDouble(strArr[i])).ToString();
                                break;
                            case 1:
                                strArr[i] = TwipsToInches(Convert.ToDouble(strArr[i])).ToString();
                                break;
                        }
                        switch (i)
                        {
                            case 1:
                                PageWidthBox.Text = strArr[i];
                                break;
                            case 2:
                                PageHeightBox.Text = strArr[i];
                                break;
                            case 3:
                                LeftMarginBox.Text = strArr[i];
                                break;
                            case 4:
                                RightMarginBox.Text = strArr[i];
                                break;
                            case 5:
                                TopMarginBox.Text = strArr[i];
                                break;
                            case 6:
                                BottomMarginBox.Text = strArr[i];
                                break;
                            case 7:
                                isLoading = true;
                                OrientationCombo.SelectedItem = strArr[i];
                                isLoading = false;
                                break;
                            case 8:
                                isLoading = true;
                                CategoryBox.SelectedIndex = Convert.ToInt32(strArr[i]);
                                isLoading = false;
                                break;
                            case 9:
                                isLoading = true;
                                ModeCombo.SelectedIndex = Convert.ToInt32(strArr[i]);
                                isLoading = false;
                                break;
                            case 10:
                                isLoading = true;
                                // Text "0" selects the first item (Bunch, from FillBunchItems) and
                                // any other text selects the second (All).
                                if (strArr[i] == "0") { BunchBox.SelectedIndex = 0; } else { BunchBox.SelectedIndex = 1; }
                                isLoading = false;
                                break;
                            case 11:
                                isLoading = true;
                                GridCombo.SelectedItem = strArr[i];
                                isLoading = false;
                                break;
                            case 12:
                                isLoading = true;
                                CopiesCombo.SelectedItem = strArr[i].ToString();
                                isLoading = false;
                                break;
                            case 13:
                                isLoading = true;
                                AlignBox.SelectedIndex = Convert.ToInt32(strArr[i]);
                                isLoading = false;
                                break;
                            case 14:
                                isLoading = true;
                                FontCombo.SelectedIndex = Convert.ToInt32(strArr[i]);
                                // showCellBorders is true only when index 0 is selected. Entries
                                // 15, 16 and 24 set drawCenterLine, showLabels and
                                // isFirstOptionSet the same way.
                                if (FontCombo.SelectedIndex == 0) { showCellBorders = true; }
                                else { showCellBorders = false; }
                                isLoading = false;
                                break;
                            case 15:
                                isLoading = true;
                                AlignCombo.SelectedIndex = Convert.ToInt32(strArr[i]);
                                if (AlignCombo.SelectedIndex == 0) { drawCenterLine = true; }
                                else { drawCenterLine = false; }
                                isLoading = false;
                                break;
                            case 16:
                                isLoading = true;
                                CaptionBox.SelectedIndex = Convert.ToInt32(strArr[i]);
                                if (CaptionBox.SelectedIndex == 0) { showLabels = true; }
                                else { showLabels = false; }
                                isLoading = false;
                                break;
                            case 17:
                                isLoading = true;
                                BorderColorCombo.SelectedIndex = Convert.ToInt32(strArr[i]);
                                isLoading = false;
                                break;
                            case 18:
                                isLoading = true;
                                JustifyCombo.SelectedIndex = Convert.ToInt32(strArr[i]);
                                isLoading = false;
                                break;
                            case 19:
                                isLoading = true;
                                BorderBox.SelectedIndex = Convert.ToInt32(strArr[i]);
                                isLoading = false;
                                break;
                            case 20:
                                leftOffsetBox.Text = strArr[i];
                                break;
                            case 21:
                                BleedTopBox.Text = strArr[i];
                                break;
                            case 22:
                                BleedRightBox.Text = strArr[i];
                                break;
                            case 23:
                                bottomOffsetBox.Text = strArr[i];
                                break;
                            case 24:
                                isLoading = true;
                                FirstOptionComboBox.SelectedIndex = Convert.ToInt32(strArr[i]);
                                if (FirstOptionComboBox.SelectedIndex == 0) { isFirstOptionSet = true; }
                                else { isFirstOptionSet = false; }
                                isLoading = false;
                                break;
                            case 25:
                                isLoading = true;
                                AltColorCombo.SelectedIndex = Convert.ToInt32(strArr[i]);
                                isLoading = false;
                                break;
                            case 26:
                                isLoading = true;
                                ColorCombo.SelectedIndex = Convert.ToInt32(strArr[i]);
                                isLoading = false;
                                break;
                        }
                    }
                    // The category panel shows only for category index 1 combined with mode index
                    // 0 or no mode selection (-1).
                    if (CategoryBox.SelectedIndex == 1 && ModeCombo.SelectedIndex <= 0)
                    {
                        CategoryPanel.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        CategoryPanel.Visibility = Visibility.Collapsed;
                    }
                    // A grid choice above index 0 reveals the front and back sheet grids. It fills
                    // them from the row's Margin and Orientation columns, so those columns carry
                    // grid data as well as their own meaning.
                    if (GridCombo.SelectedIndex > 0)
                    {
                        CellLabel.Visibility = Visibility.Visible;
                        FrontSheetGrid.Visibility = Visibility.Visible;
                        LoadFrontSheet(loDataTable.Rows[0]["Margin"].ToString());
                        MarginHeaderLabel.Visibility = Visibility.Visible;
                        BackSheetGrid.Visibility = Visibility.Visible;
                        AlignBox.Visibility = Visibility.Visible;
                        AlignLabel.Visibility = Visibility.Visible;
                        ApplyCheckBox.Visibility = Visibility.Visible;
                        LoadBackSheet(loDataTable.Rows[0]["Orientation"].ToString());
                    }
                    else
                    {
                        CellLabel.Visibility = Visibility.Collapsed;
                        CellLabel.Visibility = Visibility.Collapsed;
                        FrontSheetGrid.Visibility = Visibility.Collapsed;
                        MarginHeaderLabel.Visibility = Visibility.Collapsed;
                        BackSheetGrid.Visibility = Visibility.Collapsed;
                        AlignBox.Visibility = Visibility.Collapsed;
                        AlignLabel.Visibility = Visibility.Collapsed;
                        ApplyCheckBox.Visibility = Visibility.Collapsed;
                    }
                    // Cleared only after the sheet grids are loaded, so text changes raised while
                    // filling them are also skipped by the numeric handlers.
                    isInitializing = false;
                    // Unit indexes UnitLabels directly, so a stored unit outside that array throws
                    // here and is reported by the catch.
                    AddButton.Content = UnitLabels[Unit];
                }
            }
            catch (Exception ex) {
                isInitializing = false;
                // StackFrame().GetMethod().Name appends the current method's name to the message;
                // every catch in this class does the same.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Sets fonts only on direct children of ChildGrid, matched by exact type, so subclasses of
        /// Label, TextBox, ComboBox or Button are left alone. Labels and buttons get headerHeight
        /// and input controls get fontSize.
        /// </summary>
        private void ApplyFonts()
        {
           try
            {
                foreach (UIElement element in ChildGrid.Children)
                {

                    if (element.GetType() == typeof(Label))
                    {
                        Label l = (Label)element;
                        l.FontFamily = GlobalState.FontScheme.zdl;
                        l.FontSize = headerHeight;
                    }
                    else if (element.GetType() == typeof(TextBox))
                    {
                        TextBox t = (TextBox)element;
                        t.FontFamily = GlobalState.FontScheme.zdx;
                        t.FontSize = fontSize;
                    }
                    else if (element.GetType() == typeof(ComboBox))
                    {
                        ComboBox t = (ComboBox)element;
                        t.FontFamily = GlobalState.FontScheme.zdx;
                        t.FontSize = fontSize;
                    }
                    else if (element.GetType() == typeof(System.Windows.Controls.Button))
                    {
                        System.Windows.Controls.Button t = (System.Windows.Controls.Button)element;
                        t.FontFamily = GlobalState.FontScheme.zct;
                        t.FontSize = headerHeight;
                    }
                    else if (element.GetType() == typeof(Viewbox))
                    {
                        // Each Viewbox is cast to hold a StackPanel of Buttons only. Any other
                        // child throws InvalidCastException, which stops the loop and leaves the
                        // remaining elements and the named labels below unchanged.
                        foreach (System.Windows.Controls.Button Sv in ((System.Windows.Controls.StackPanel)((Viewbox)element).Child).Children)
                        {
                            Sv.FontFamily = GlobalState.FontScheme.zct;
                            Sv.FontSize = headerHeight;
                        }
                    }
                }
                ListLabel.FontFamily = GlobalState.FontScheme.zcb;
                ListLabel.FontSize = headerHeight;
                OrientationLabel.FontFamily = GlobalState.FontScheme.zdx;
                OrientationLabel.FontSize = fontSize;
                // FooterLabel receives only a font family, so its size stays as set elsewhere.
                FooterLabel.FontFamily = GlobalState.FontScheme.zdx;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Filters keys for the numeric boxes and lets Up and Down step the value. It does nothing
        /// while isInitializing is set, so programmatic loads and steps are not filtered.
        /// </summary>
        private void HandleNumericKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (isInitializing == true)
                    return;
                TextBox txtbox = (TextBox)sender;
                // The step size depends on Unit: 0.01 for unit 0, 0.1 for unit 1 and 1 otherwise.
                // For example, "0.05" with Down in unit 1 gives -0.05, which is clamped to "0"
                // below.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    int add = 1;
                    if (e.Key == Key.Down) add = -1;
                    // The flag is set so that HandleNumericTextChanged returns early for the
                    // stepped text, and ApplyPageLayout is not run from that handler for arrow
                    // steps.
                    isInitializing = true;
                    if (Unit == 0)
                    {
                        txtbox.Text = (Convert.ToDouble(txtbox.Text) + add * 0.01).ToString();
                    }
                    else
                    {
                        if (Unit == 1)
                            txtbox.Text = (Convert.ToDouble(txtbox.Text) + add * 0.1).ToString();
                        else
                            txtbox.Text = (Convert.ToSingle(txtbox.Text) + add).ToString();
                    }
                    if (Convert.ToDouble(txtbox.Text) < 0)
                    {
                        txtbox.Text = "0";
                    }
                    isInitializing = false;
                }
                else if (e.Key == Key.OemPeriod || e.Key == Key.Decimal)
                {
                    // Rejects a second decimal point while typing; pasted text is not checked
                    // here. Resetting lastKey re-enables the trailing-dot completion in
                    // HandleNumericTextChanged.
                    if (txtbox.Text.Contains<char>('.'))
                        e.Handled = true;
                    lastKey = Key.None;
                }
                else if (e.Key == Key.Back)//刪除
                {
                    // Remembering Back stops HandleNumericTextChanged from appending "1" when a
                    // deletion leaves the text ending in a dot.
                    lastKey = e.Key;
                }
                else if (((e.Key == Key.Right || e.Key == Key.Left) || (e.Key == Key.Home || e.Key == Key.End)) || e.Key == Key.Delete)
                {
                    e.Handled = false;
                }
                else
                {
                    // Any key that ArrayHelpers.IsNonDigitKey reports is swallowed; the navigation
                    // and delete keys above are let through first.
                    if (ArrayHelpers.IsNonDigitKey(e))
                        e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // Reached when the current text cannot be converted during a step, for example "-"
                // or "abc". The last character is trimmed and isInitializing is cleared, since it
                // may have been set before the throw.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
                TextBox txtbox = (TextBox)sender;
                if (txtbox.Text.Length > 0)
                    txtbox.Text = txtbox.Text.Substring(0, txtbox.Text.Length - 1);
                isInitializing = false;
            }
            
        }

        /// <summary>
        /// Normalises the edited text and then refreshes the layout. Its own assignments raise
        /// TextChanged again, and the isInitializing guard stops that recursion.
        /// </summary>
        private void HandleNumericTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                if (isInitializing == true)
                    return;
                TextBox txtbox = (TextBox)sender;
                isInitializing = true;
                // An emptied box becomes "0". Text ending in a dot after a non-Back key gets "1"
                // appended, so typing "2." yields "2.1".
                if (string.IsNullOrEmpty(txtbox.Text))
                {
                    txtbox.Text = "0";
                }
                else if ((txtbox.Text[txtbox.Text.Length - 1] == '.') && (lastKey != Key.Back))
                {
                    txtbox.Text = txtbox.Text + "1";
                    lastKey = Key.None;
                }
                isInitializing = false;
                // ApplyPageLayout runs after the flag is cleared, so it sees the corrected text.
                ApplyPageLayout();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

        }

        /// <summary>
        /// Asks the nearest LeoPrintingOpt ancestor, found through ArrayHelpers.FindAncestor, to
        /// reload its page types; nothing happens if there is none.
        /// </summary>
        private void ApplyPrintingOptions()
        {
            try
            {
                LeoPrintingOpt loLeoPrinting = ArrayHelpers.FindAncestor<LeoPrintingOpt>(this);
                
                if (loLeoPrinting != null) loLeoPrinting.LoadPageTypes();
            } catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }


    
        /// <summary>
        /// mb selects the action: 0 adds, 1 updates and 2 renames from currentPageType to
        /// p_pagetype; other values only call CreateTable. Every branch changes LeoMaster first and
        /// then inserts a row into LeoUser. These are separate calls, so if the second fails, the
        /// first has already run. The table name is bracketed but not escaped.
        /// </summary>
        private void SavePageSettings(byte mb, string tb, string p_pagetype, string v_contect, string v_margin, string v_oriention)
        {
            string msgString = string.Empty;


            try
            {
                string v_editFlag = "Add", v_stringnew = "";
                string v_pagetype = "";

                DateTime now;
                now = DateTime.Now;
                // The modify stamp is built from the current local time without zero padding, so
                // one-digit months, hours or minutes appear as a single digit.
                v_pagetype = now.Year + "/" + now.Month + "/" + now.Day + " " + now.Hour + ":" + now.Minute + ":" + now.Second;

                DallaRa.DBModule.CreateTable(tb);
                switch (mb)
                {
                    case 0: //Add
                        msgString = "Insert into [" + tb + "](pagetype,value,Modifydate,DisplayFlag,Margin,Orientation) Values('" +
                                   EscapeSqlText(p_pagetype) + "','" + EscapeSqlText(v_contect) + "','" + v_pagetype + "'," + GlobalState.MinPrintFlag + ",'" + EscapeSqlText(v_margin) + "','" + EscapeSqlText(v_oriention) + "')";
                        DallaRa.DBModule.GetExecuteNonQuery(msgString, "LeoMaster", true);

                        // The LeoUser row repeats the master insert and adds RecordType "Add" and
                        // an empty NewName.
                        msgString = "Insert into [" + tb + "](pagetype,value,Modifydate,DisplayFlag,RecordType,NewName,margin,orientation) Values('" +
                                  EscapeSqlText(p_pagetype) + "','" + EscapeSqlText(v_contect) + "','" + v_pagetype + "'," + GlobalState.MinPrintFlag + ",'" + v_editFlag + "','" + EscapeSqlText(v_stringnew) + "','" + EscapeSqlText(v_margin) + "','" + EscapeSqlText(v_oriention) + "')";
                        DallaRa.DBModule.GetExecuteNonQuery(msgString, "LeoUser", true, "LeoStar");
                        break;
                    case 1://Edit
                        v_editFlag = "Upd";
                        // Matches pagetype exactly here, unlike the LIKE used when loading.
                        msgString = "Update [" + tb + "] Set value='" + EscapeSqlText(v_contect) + "',ModifyDate='" + v_pagetype + "',margin='" + EscapeSqlText(v_margin) + "',orientation='" + EscapeSqlText(v_oriention) + "' where pagetype='" + EscapeSqlText(p_pagetype) + "'";

                        DallaRa.DBModule.GetExecuteNonQuery(msgString, "LeoMaster", true);

                        msgString = "Select * from [" + tb + "]  where pagetype='" + EscapeSqlText(p_pagetype) + "'";
                        DataTable l_dt;
                        l_dt = DallaRa.DBModule.GetDataTable(msgString, "LeoMaster", true);

                        // Only the first re-read row is copied. Its stored pagetype, value and
                        // DisplayFlag are used with the new margin and orientation arguments, and
                        // RecordType "Upd".
                        if (l_dt.Rows.Count > 0)
                        {
                            msgString = "Insert into [" + tb + "](pagetype,value,Modifydate,DisplayFlag,RecordType,NewName,margin,orientation) Values('" +
                                      EscapeSqlText(l_dt.Rows[0]["pagetype"]) + "','" + EscapeSqlText(l_dt.Rows[0]["value"]) + "','" + v_pagetype + "'," + l_dt.Rows[0]["DisplayFlag"] + ",'" + v_editFlag + "','" + EscapeSqlText(v_stringnew) + "','" + EscapeSqlText(v_margin) + "','" + EscapeSqlText(v_oriention) + "')";
                            DallaRa.DBModule.GetExecuteNonQuery(msgString, "LeoUser", true, "LeoStar");
                        }
                        break;
                    case 2: //new rename
                        v_editFlag = "Ren";
                        v_stringnew = p_pagetype;

                        // Every row named currentPageType is renamed to p_pagetype, and the
                        // re-read below finds those rows under the new name.
                        msgString = "Update [" + tb + "] Set pagetype='" + EscapeSqlText(p_pagetype) + "', ModifyDate='" + v_pagetype + "' where pagetype='" + EscapeSqlText(currentPageType) + "'";
                        DallaRa.DBModule.GetExecuteNonQuery(msgString, "LeoMaster", true);

                        msgString = "Select * from [" + tb + "]  where pagetype='" + EscapeSqlText(p_pagetype) + "'";

                        DataTable jx_dt;
                        jx_dt = DallaRa.DBModule.GetDataTable(msgString, "LeoMaster", true);


                        for (int kn = 0; kn < jx_dt.Rows.Count; kn++)
                        {
                            // Each LeoUser row keeps the old name in pagetype and the new one in
                            // NewName, with RecordType "Ren". Margin and orientation come from the
                            // arguments, not from the row.
                            msgString = "Insert into [" + tb + "](pagetype,value,Modifydate,DisplayFlag,RecordType,NewName,margin,orientation) Values('" +
                                       EscapeSqlText(currentPageType) + "','" + EscapeSqlText(jx_dt.Rows[kn]["value"]) + "','" + v_pagetype + "'," + jx_dt.Rows[kn]["DisplayFlag"] + ",'" + v_editFlag + "','" + EscapeSqlText(v_stringnew) + "','" + EscapeSqlText(v_margin) + "','" + EscapeSqlText(v_oriention) + "')";
                            DallaRa.DBModule.GetExecuteNonQuery(msgString, "LeoUser", true, "LeoStar");
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

        }
        /// <summary>
        /// Fills BunchBox with Bunch and All and selects Bunch, matching how LoadPageSettings maps
        /// stored entry 10.
        /// </summary>
        private void FillBunchItems()
        {
            isLoading = true;
            string[] oArr = new string[2] { "Bunch", "All" };
            BunchBox.ItemsSource = oArr;
            BunchBox.SelectedIndex = 0;
            isLoading = false;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; for example it's
        /// becomes it''s. Null and DBNull both convert to an empty string.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
        #endregion

        #region 計算

        /// <summary>
        /// Computes where each cell starts on the front and back sheets, and the size of one cell,
        /// from the page size, the margins and the gaps in FrontSheetGrid.
        /// </summary>
        private void ComputeLayout()
        {
            double lx = Convert.ToDouble(PageWidthBox.Text);
            double hx = Convert.ToDouble(PageHeightBox.Text);
            double dx = Convert.ToDouble(LeftMarginBox.Text);
            double bxd = Convert.ToDouble(RightMarginBox.Text);
            double oi = Convert.ToDouble(TopMarginBox.Text);
            double v1 = Convert.ToDouble(BottomMarginBox.Text);
            // 把cell寬高組合好成 array


            int vc = 0, hc = 0;
            int ax;
            ax = Convert.ToInt32(GridCombo.SelectedItem);
            int yx;
            yx = Convert.ToInt32(GridCombo.SelectedItem.ToString());
            double hop, vip;
            hop = 0;
            vip = 0;
            DataRowView eP;
            // Column 1 of each grid row is "H" or "V"; other values count toward neither and are
            // skipped in both passes.
            for (int q = 0; q < FrontSheetGrid.Items.Count; q++)
            {
                 eP = (DataRowView)FrontSheetGrid.Items[q];
                if (eP.Row[1].ToString() == "H")
                {
                    hc++;
                }
                if (eP.Row[1].ToString() == "V")
                {
                    vc++;
                }
            }
            double[] hSizes = new double[hc];
            double[] vSizes = new double[vc];
            hc = 0;
            vc = 0;
            for (int w = 0; w < FrontSheetGrid.Items.Count; w++)
            {
                eP = (DataRowView)FrontSheetGrid.Items[w];
                // Every grid row's size column is overwritten with the single DetailTextBox value
                // before it is read. So all gaps get the same size, and the grid's own per-row
                // values are discarded.
                // The isInitializing guard keeps HandleNumericTextChanged from reacting to this
                // programmatic reset, which runs before Row[2] is set.
                if (DetailTextBox.Text == "") { isInitializing = true; DetailTextBox.Text = "0"; isInitializing = false; }
                eP.Row[2] = DetailTextBox.Text;

                if (eP.Row[1].ToString() == "H")
                {
                    hSizes[hc] = Convert.ToDouble(eP.Row[2]);
                    hc++;
                }
                if (eP.Row[1].ToString() == "V")
                {
                    vSizes[vc] = Convert.ToDouble(eP.Row[2]);
                    vc++;
                }
            }
            double[] ti = null;
            double[] tv = null;
            // Builds the gap sequence between cells: one H row gives [h0], two give [h1,h0,h1] and
            // three give [h2,h1,h2,h0,h2,h1,h2]. With hc rows there are 2^hc cells and 2^hc - 1
            // gaps. With zero rows ti stays null and no gap is read.
            if (hc == 1)
            {
                ti = new double[1];
                ti[0] = hSizes[0];
            }
            else if (hc == 2)
            {
                ti = new double[3];
                ti[0] = hSizes[1];
                ti[1] = hSizes[0];
                ti[2] = hSizes[1];

            }
            else if (hc == 3)
            {
                ti = new double[7];
                ti[0] = hSizes[2];
                ti[1] = hSizes[1];
                ti[2] = hSizes[2];

                ti[3] = hSizes[0];
                ti[4] = hSizes[2];
                ti[5] = hSizes[1];
                ti[6] = hSizes[2];
            }
            if (vc == 1)
            {
                tv = new double[1];
                tv[0] = vSizes[0];
            }
            else if (vc == 2)
            {
                tv = new double[3];
                tv[0] = vSizes[1];
                tv[1] = vSizes[0];
                tv[2] = vSizes[1];

            }
            else if (vc == 3)
            {
                tv = new double[7];
                tv[0] = vSizes[2];
                tv[1] = vSizes[1];
                tv[2] = vSizes[2];
                tv[3] = vSizes[0];
                tv[4] = vSizes[2];
                tv[5] = vSizes[1];
                tv[6] = vSizes[2];
            }
            // vi1 counts cells along x (2^vc) and vi along y (2^hc). For example, vc = 2 gives 4
            // positions across.
            int vi1 = (int)Math.Pow(2d, (double)vc);
            int vi = (int)Math.Pow(2d, (double)hc);
            // Pass 0 is the front sheet and starts x at the left margin. Pass 1 is the back sheet;
            // it swaps the left and right margins, so x starts at the right margin value.
            for (int e = 0; e < 2; e++)
            {
                baseCoordinates[e] = new string[vi1][];
                if (e == 1)
                {
                    // Change AND Sweap
                    dx = bxd;
                    bxd = Convert.ToDouble(LeftMarginBox.Text);
                }
                for (int r = 0; r < vi1; r++)
                {
                    // x accumulates the V gaps: with left margin 10 and gaps [5,5,5], the four x
                    // values are 10, 15, 20 and 25.
                    if (r == 0) { hop = dx; }
                    else { hop += tv[r - 1]; }
                    baseCoordinates[e][r] = new string[vi];
                    for (int t = 0; t < vi; t++)
                    {
                        if (t == 0) { vip = oi; }
                        else { vip += ti[t - 1]; }

                        // Each coordinate is stored as the text "x,y".
                        baseCoordinates[e][r][t] = hop + "," + vip;
                    }
                }
            }
            double a1 = 0;
            double a2 = 0;
            if (tv != null) a1 = tv.Sum();
            if (ti != null) a2 = ti.Sum();

            // After the swap, dx + bxd is unchanged, so the width is the same for both sheets. For
            // example, (210 - 10 - 10 - 15) / 4 = 43.75.
            CellWidth = (lx - dx - bxd - a1) / vi1;
            CellHeight = (hx - oi - v1 - a2) / vi;

        }
        #endregion









    }
}
