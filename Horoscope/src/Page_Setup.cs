/*
 * Provides a WPF screen for editing named page layouts, each stored as one semicolon-joined value
 * string per page name in a PageSetup table. It loads a page's values into numeric boxes and lets
 * the user cycle the display unit through three modes. It draws a scaled preview of the page, its
 * margins and its bands. Start-up runs through wind_Loaded, which fills captions, lists and colors
 * before GetPageSizefromType fills the boxes and Update_Paper_Properties redraws. Save, rename and
 * delete change the table through one DBModule call form and append a change record tagged Add,
 * Upd, Ren or Del through another. The flags chkValue, chkBack and chkMM are set around
 * programmatic edits so the change handlers skip their work while boxes and lists are being
 * refilled.
 */
using System;
using DallaRa;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
namespace Horoscope {
    public sealed partial class Page_Setup : System.Windows.Controls.UserControl {
        /// <summary>
        /// Builds the XAML-defined element tree; a failure here is shown as a message instead of
        /// propagating, so the control is still constructed.
        /// </summary>
        public Page_Setup() {
            try {
                this.InitializeComponent();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        #region " Local Declaration "
        /// <summary>
        /// Index handed to GlobalState.SetLanguageByIndex on every LoadResources call; it must be
        /// set before the control loads, because wind_Loaded calls LoadResources first.
        /// </summary>
        public byte LanguageCode = 0;
        /// <summary>
        /// Font size that Setting applies to labels, buttons and TitleLabel.
        /// </summary>
        private int fontsize = 20;
        /// <summary>
        /// Font size that Setting applies to text boxes, combo boxes and TitleTextLabel.
        /// </summary>
        private int labelsize = 12;
        /// <summary>
        /// Current unit mode, 0, 1 or 2. It picks the conversion used by the mode button, save and
        /// load, sets the arrow-key step size and indexes vBtn for the mode button caption;
        /// GetPageSize reads it from the first field of a page's value string.
        /// </summary>
        byte printertype = 0;
        /// <summary>
        /// 0 makes the next save insert or overwrite under the shown name; 1, set only when a
        /// rename dialog is confirmed, makes it rename the rows named selected_paper_text. A save
        /// that reaches its end puts it back to 0.
        /// </summary>
        byte savetype = 0;
        /// <summary>
        /// Mode button captions indexed by printertype and filled by Get_PageSetup; null until
        /// then, so a mode change before resources load throws into the catch.
        /// </summary>
        string[] vBtn;
        /// <summary>
        /// Holds Key.Back after Backspace is released in a numeric box, so txt_width_TextChanged
        /// can tell a period left by deletion from one just typed.
        /// </summary>
        private Key bckchk = Key.None;
        /// <summary>
        /// While true, cmb_Pagetype_SelectionChanged returns at once; it is set around page-list
        /// rebuilds and index changes so they don't trigger a nested reload.
        /// </summary>
        private bool chkBack = false;
        /// <summary>
        /// While true, the numeric boxes' key and text handlers and Update_Paper_Properties return
        /// early; it is set while several boxes are rewritten so the preview is not drawn from
        /// half-updated values.
        /// </summary>
        private bool chkValue = false;
        /// <summary>
        /// Set while the printer and border lists are refilled or the stored printer is selected;
        /// of the shown handlers only cmb_hard_border_SelectionChanged reads it.
        /// </summary>
        private bool chkMM = false;
        /// <summary>
        /// Resource set for the chosen language, replaced on every LoadResources call and passed by
        /// ref to GlobalState.ExpandTemplateSegments.
        /// </summary>
        System.Resources.ResourceManager rm;
        /// <summary>
        /// Page name captured when the rename dialog opens; Save_Page_Size option 2 renames the
        /// rows carrying this name and logs it as the old name.
        /// </summary>
        string selected_paper_text = string.Empty;

        
        #endregion

        #region " Local Functions "
        #region " Other Functions "
        /// <summary>
        /// Multiplies by 25.4, the inch-to-millimetre factor, and rounds to two decimals by
        /// formatting with f2 and parsing the text back. Both steps use the current culture, so the
        /// round trip also works where the decimal separator is a comma. Example: 8.5 gives 215.9.
        /// </summary>
        internal static double ToMillimeters(double lcaldval) {
            try {
                return Convert.ToDouble(String.Format("{0:f2}", lcaldval * 25.4));
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
                return 0;
            }
        }
        /// <summary>
        /// Multiplies by 99.27 with the same two-decimal rounding; this is the scale
        /// Btn_MSave_Click stores. Example: 2 gives 198.54.
        /// </summary>
        internal static double ToCustomUnitScale(double lcaldval) {
            try {
                return Convert.ToDouble(String.Format("{0:f2}", lcaldval * 99.27));
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
                return 0;
            }
        }
        /// <summary>
        /// Inverse of ToMillimeters, rounded to two decimals: 215.9 gives 8.5. Because every helper
        /// rounds, chained conversions can drift by a hundredth.
        /// </summary>
        internal static double ToInches(double lcaldval) {
            try {
                return Convert.ToDouble(String.Format("{0:f2}", lcaldval / 25.4));
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
                return 0;
            }
        }
        /// <summary>
        /// Millimetres to the stored scale by way of inches, rounding at each step: 254 gives 10,
        /// then 992.7. Used when the mode button leaves mode 1 and when saving from mode 1.
        /// </summary>
        internal static double ConvertCustomRoundTrip(double lcaldval) {
            try {
                return ToCustomUnitScale(ToInches(lcaldval));
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
                return 0;
            }
        }
        /// <summary>
        /// Stored scale back to mode-0 units, rounded to two decimals: 992.7 gives 10. Used when
        /// entering mode 0 and when loading a mode-0 record.
        /// </summary>
        internal static double FromCustomUnitScale(double lcaldval) {
            try {
                return Convert.ToDouble(String.Format("{0:f2}", lcaldval / 99.27));
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
                return 0;
            }
        }
        /// <summary>
        /// Stored scale to millimetres through FromCustomUnitScale and ToMillimeters: 992.7 gives
        /// 10, then 254. Used when loading a mode-1 record.
        /// </summary>
        internal static double ConvertMetricRoundTrip(double lcaldval) {
            try {
                return ToMillimeters(FromCustomUnitScale(lcaldval));
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
                return 0;
            }
        }
        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling each apostrophe, so
        /// Letter's becomes Letter''s. Convert.ToString of null or DBNull yields an empty string,
        /// and the null test maps any null result to empty as well.
        /// </summary>
        private static string SqlText(object value) {
            string text = Convert.ToString(value);
            return text == null ? string.Empty : text.Replace("'", "''");
        }
        /// <summary>
        /// Order matters: rm must hold the language's resources before Get_PageSetup reads captions
        /// from it, and GlobalState.BuildControlFontScheme runs before Setting, called at the end
        /// of Get_PageSetup, reads GlobalState.FontScheme fonts.
        /// </summary>
        internal void LoadResources() {
            try {
                this.rm = GlobalState.SetLanguageByIndex(this.LanguageCode);
                GlobalState.BuildControlFontScheme();
                Get_PageSetup();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Refills the printer list with each Printer_Master_New name whose DisplayFlag is at least
        /// GlobalState.MinDisplayFlag, in query order. With no try block, a failed query propagates
        /// to the caller's catch.
        /// </summary>
        private void Show_Printers() {
            string Qry = "select printer_name from Printer_Master_New where DisplayFlag>=" + GlobalState.MinDisplayFlag;
            DataTable dt = new DataTable();
            dt = DallaRa.DBModule.GetDataTable(Qry, "LeoMaster", true);
            chkMM = true;
            PrinterComboBox.Items.Clear();
            if (dt.Rows.Count > 0) {
                for (int i = 0; i < dt.Rows.Count; i++) {
                    PrinterComboBox.Items.Add(dt.Rows[i]["printer_name"].ToString());
                }
            }
            chkMM = false;
        }
        /// <summary>
        /// Brushes come from GlobalState.FontScheme, so the scheme must exist before this runs;
        /// each call creates fresh SolidColorBrush objects, so it can be repeated after the scheme
        /// changes.
        /// </summary>
        internal void ApplyColorScheme() {
            Label lbl;
            TextBox txt;
            ComboBox cmb;
            Button btn;

            try {
                // Only the direct children of FieldGrid are visited, matched by exact runtime
                // type, so a subclass of Label or Button, or a control nested inside another
                // panel, is not colored by this loop.
                foreach (UIElement ui in FieldGrid.Children) {
                    if (ui.GetType() == typeof(System.Windows.Controls.Label)) {
                        System.Windows.Controls.Label lb = (System.Windows.Controls.Label)ui;
                        lbl = lb;
                        lbl.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                        lbl.Background = new SolidColorBrush(GlobalState.FontScheme.TextLabelBackground);
                    } else if (ui.GetType() == typeof(System.Windows.Controls.TextBox)) {
                        System.Windows.Controls.TextBox tb = (System.Windows.Controls.TextBox)ui;
                        txt = tb;
                        txt.Background = new SolidColorBrush(GlobalState.FontScheme.EntryBackground);
                        txt.Foreground = new SolidColorBrush(GlobalState.FontScheme.EntryForeground);
                    }
                    else if (ui.GetType() == typeof(System.Windows.Controls.ComboBox)) {
                        System.Windows.Controls.ComboBox cmobox = (System.Windows.Controls.ComboBox)ui;
                        cmb = cmobox;
                        cmb.Background = new SolidColorBrush(GlobalState.FontScheme.DropDownBackground);
                        cmb.Foreground = new SolidColorBrush(GlobalState.FontScheme.DropDownForeground);
                    }
                    else if (ui.GetType() == typeof(System.Windows.Controls.Button)) {
                        System.Windows.Controls.Button bt = (System.Windows.Controls.Button)ui;
                        btn = bt;
                        btn.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                        btn.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                    }
                    else if (ui.GetType() == typeof(System.Windows.Controls.Viewbox)) {
                        // A Viewbox is expected to hold a StackPanel whose children are all
                        // Buttons. Any other content makes a cast throw, and the catch then skips
                        // every named element below.
                        System.Windows.Controls.Viewbox sv = (System.Windows.Controls.Viewbox)ui;
                        var stackpanel = (System.Windows.Controls.StackPanel)sv.Child;
                        foreach (var bts in stackpanel.Children) {
                            System.Windows.Controls.Button bt = (System.Windows.Controls.Button)bts;
                            bt.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                            bt.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                        }
                    }
                }
                // After the loop, named parts are colored. ColorLabel, DimensionLabel and both
                // preview frames use zab. HeaderBandLabel, HeaderLabel and UpperRightLabel use
                // zad, and PreviewLabel with the two bottom labels use zaa. The center and ruler
                // labels and both splitters take the command-button background.
                this.Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);
                TitleLabel.Background = new SolidColorBrush(GlobalState.FontScheme.CaptionBackground);
                TitleLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
                ColorLabel.Background = new SolidColorBrush(GlobalState.FontScheme.zab);
                DimensionLabel.Background = new SolidColorBrush(GlobalState.FontScheme.zab);
                PreviewBorder.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.zab);
                SecondPreviewBorder.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.zab);
                HeaderBandLabel.Background = new SolidColorBrush(GlobalState.FontScheme.zad);
                HeaderLabel.Background = new SolidColorBrush(GlobalState.FontScheme.zad);
                UpperRightLabel.Background = new SolidColorBrush(GlobalState.FontScheme.zad);
                PreviewLabel.Background = new SolidColorBrush(GlobalState.FontScheme.zaa);
                BottomLabel.Background = new SolidColorBrush(GlobalState.FontScheme.zaa);
                BottomRightLabel.Background = new SolidColorBrush(GlobalState.FontScheme.zaa);
                CenterLabel.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                CenterLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                RulerLabel.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                RulerLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                LeftSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                RightSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Asks for a name through InputDialog.fwe, whose array holds the prompt, the title and the
        /// default text. The default appends -1 to the current name, so A4 suggests A4-1.
        /// </summary>
        private void Btn_MNew_Click(object sender, RoutedEventArgs e) {
            try {
                savetype = 0;
                DialogOutcome rslt = InputDialog.fwe(new string[] { "Enter the name of the new Page that you want to create.\nYour current Page will be copied to the new Page.", "New Page", PageNameComboBox.Text + "-1" });
                if (rslt.Result == MessageBoxResult.OK) {
                    savetype = 0;
                    // On OK only the screen changes: the name box takes the entry and the four
                    // spacing boxes are zeroed. Nothing is written until Save, which with savetype
                    // 0 inserts the new name.
                    this.PageNameComboBox.Text = rslt.Message;
                    Spacing4Box.Text = "0";
                    Spacing2Box.Text = "0";
                    Spacing3Box.Text = "0";
                    Spacing1Box.Text = "0";
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Closes the screen by removing this control from the nearest Panel above it; nothing is
        /// saved here, so unsaved edits are dropped.
        /// </summary>
        private void Btn_MOk_Click(object sender, RoutedEventArgs e) {
            try {
                ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// The current name goes into selected_paper_text before the dialog opens, because the name
        /// box is then overwritten. Save_Page_Size option 2 needs the old name for its WHERE
        /// clause.
        /// </summary>
        private void Btn_MRename_Click(object sender, RoutedEventArgs e) {
            try {
                string currPageType = PageNameComboBox.Text;
                Page_Setup parentE = this;
                parentE.selected_paper_text = currPageType;
                savetype = 0;
                DialogOutcome rslt = InputDialog.fwe(new string[] { "Enter the name of the Page that you want to rename.\nYour current Page will be renameed to this Page.", "Rename Page", PageNameComboBox.Text });
                // savetype becomes 1 only on OK; cancelling leaves it 0, so the next Save acts as
                // a plain save under the shown name.
                if (rslt.Result == MessageBoxResult.OK) {
                    savetype = 1;
                    PageNameComboBox.Text = rslt.Message;
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Cycles the unit mode 0→1→2→0 and rewrites all eleven numeric boxes from the previous
        /// mode's units into the new one. chkValue is held during the rewrite so the boxes'
        /// TextChanged handlers neither normalise nor redraw per box.
        /// </summary>
        private void Btn_Mmu_Ic_Click(object sender, RoutedEventArgs e) {
            try {
                // printertype advances before any box is parsed, so text that doesn't parse
                // reaches the catch with the mode already changed.
                printertype += 1;
                if (printertype > 2) {
                    printertype = 0;
                }
                switch (printertype) {
                    case 0:
                        chkValue = true;
                        // Entering mode 0 from stored-scale whole numbers divides by 99.27 and
                        // shows two decimals: 821 gives 8.27.
                        FieldHeightBox.Text = string.Format("{0:f2}", FromCustomUnitScale(Convert.ToDouble(FieldHeightBox.Text)));
                        FieldWidthBox.Text = string.Format("{0:f2}", FromCustomUnitScale(Convert.ToDouble(FieldWidthBox.Text)));
                        LeftMarginBox.Text = string.Format("{0:f2}", FromCustomUnitScale(Convert.ToDouble(LeftMarginBox.Text)));
                        RightMarginBox.Text = string.Format("{0:f2}", FromCustomUnitScale(Convert.ToDouble(RightMarginBox.Text)));
                        TopMarginBox.Text = string.Format("{0:f2}", FromCustomUnitScale(Convert.ToDouble(TopMarginBox.Text)));
                        BottomMarginBox.Text = string.Format("{0:f2}", FromCustomUnitScale(Convert.ToDouble(BottomMarginBox.Text)));
                        Spacing1Box.Text = string.Format("{0:f2}", FromCustomUnitScale(Convert.ToDouble(Spacing1Box.Text)));
                        Spacing2Box.Text = string.Format("{0:f2}", FromCustomUnitScale(Convert.ToDouble(Spacing2Box.Text)));
                        Spacing3Box.Text = string.Format("{0:f2}", FromCustomUnitScale(Convert.ToDouble(Spacing3Box.Text)));
                        Spacing4Box.Text = string.Format("{0:f2}", FromCustomUnitScale(Convert.ToDouble(Spacing4Box.Text)));
                        LineSpacingBox.Text = string.Format("{0:f2}", FromCustomUnitScale(Convert.ToDouble(LineSpacingBox.Text)));
                        chkValue = false;
                        break;
                    case 1:
                        chkValue = true;
                        // Entering mode 1 multiplies by 25.4 and shows one decimal: 8.27 becomes
                        // 210.06 in ToMillimeters and is shown as 210.1.
                        FieldHeightBox.Text = string.Format("{0:f1}", ToMillimeters(Convert.ToDouble(FieldHeightBox.Text)));
                        FieldWidthBox.Text = string.Format("{0:f1}", ToMillimeters(Convert.ToDouble(FieldWidthBox.Text)));
                        LeftMarginBox.Text = string.Format("{0:f1}", ToMillimeters(Convert.ToDouble(LeftMarginBox.Text)));
                        RightMarginBox.Text = string.Format("{0:f1}", ToMillimeters(Convert.ToDouble(RightMarginBox.Text)));
                        TopMarginBox.Text = string.Format("{0:f1}", ToMillimeters(Convert.ToDouble(TopMarginBox.Text)));
                        BottomMarginBox.Text = string.Format("{0:f1}", ToMillimeters(Convert.ToDouble(BottomMarginBox.Text)));
                        Spacing1Box.Text = string.Format("{0:f1}", ToMillimeters(Convert.ToDouble(Spacing1Box.Text)));
                        Spacing2Box.Text = string.Format("{0:f1}", ToMillimeters(Convert.ToDouble(Spacing2Box.Text)));
                        Spacing3Box.Text = string.Format("{0:f1}", ToMillimeters(Convert.ToDouble(Spacing3Box.Text)));
                        Spacing4Box.Text = string.Format("{0:f1}", ToMillimeters(Convert.ToDouble(Spacing4Box.Text)));
                        LineSpacingBox.Text = string.Format("{0:f1}", ToMillimeters(Convert.ToDouble(LineSpacingBox.Text)));
                        chkValue = false;
                        break;
                    case 2:
                        chkValue = true;
                        // Entering mode 2 converts millimetres to the stored scale, and
                        // Convert.ToInt32 rounds to the nearest whole number, ties to even: 210
                        // becomes 8.27, then 820.96, shown as 821.
                        FieldHeightBox.Text = Convert.ToInt32(ConvertCustomRoundTrip(Convert.ToDouble(FieldHeightBox.Text))).ToString();
                        FieldWidthBox.Text = Convert.ToInt32(ConvertCustomRoundTrip(Convert.ToDouble(FieldWidthBox.Text))).ToString();
                        LeftMarginBox.Text = Convert.ToInt32(ConvertCustomRoundTrip(Convert.ToDouble(LeftMarginBox.Text))).ToString();
                        RightMarginBox.Text = Convert.ToInt32(ConvertCustomRoundTrip(Convert.ToDouble(RightMarginBox.Text))).ToString();
                        TopMarginBox.Text = Convert.ToInt32(ConvertCustomRoundTrip(Convert.ToDouble(TopMarginBox.Text))).ToString();
                        BottomMarginBox.Text = Convert.ToInt32(ConvertCustomRoundTrip(Convert.ToDouble(BottomMarginBox.Text))).ToString();
                        Spacing1Box.Text = Convert.ToInt32(ConvertCustomRoundTrip(Convert.ToDouble(Spacing1Box.Text))).ToString();
                        Spacing2Box.Text = Convert.ToInt32(ConvertCustomRoundTrip(Convert.ToDouble(Spacing2Box.Text))).ToString();
                        Spacing3Box.Text = Convert.ToInt32(ConvertCustomRoundTrip(Convert.ToDouble(Spacing3Box.Text))).ToString();
                        Spacing4Box.Text = Convert.ToInt32(ConvertCustomRoundTrip(Convert.ToDouble(Spacing4Box.Text))).ToString();
                        LineSpacingBox.Text = Convert.ToInt32(ConvertCustomRoundTrip(Convert.ToDouble(LineSpacingBox.Text))).ToString();
                        chkValue = false;
                        break;
                }
                // Reached only when every box parsed; the caption then matches the new mode.
                ModeButton.Content = vBtn[printertype];
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Handles selections the user makes; programmatic list rebuilds set chkBack so this
        /// returns at once. The name kept in GlobalState.ExecutablePath is what wind_Loaded reopens
        /// next time, and the page is then reloaded and the preview redrawn.
        /// </summary>
        private void cmb_Pagetype_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            try {
                if (this.chkBack) return;
                GlobalState.ExecutablePath = PageNameComboBox.Text;
                // A null SelectedItem throws into the catch; GetPageSizefromType stores the name
                // in GlobalState.ExecutablePath again after reselecting it.
                GetPageSizefromType(PageNameComboBox.SelectedItem.ToString());
                Update_Paper_Properties();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Rebuilds the page-name list, reselects the given name and loads its values. chkBack
        /// covers the ItemsSource reset and reselection, which raise SelectionChanged, and is
        /// cleared before GetPageSize so later user choices are handled.
        /// </summary>
        private void GetPageSizefromType(string cmbtxt) {
            try {
                chkBack = true;
                PageNameComboBox.ItemsSource = null;
                // Only names whose DisplayFlag is at least GlobalState.MinDisplayFlag are listed,
                // sorted; the list is a LINQ projection over the fetched DataTable, enumerated by
                // the combo box.
                PageNameComboBox.ItemsSource = DallaRa.DBModule.GetDataTable("Select pagetype from PageSetup where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by pagetype", "LeoMaster", true).AsEnumerable().Select(xDataRow => xDataRow["pagetype"].ToString());
                PageNameComboBox.SelectedItem = cmbtxt;
                GlobalState.ExecutablePath = PageNameComboBox.Text;
                chkBack = false;
                GetPageSize(cmbtxt);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Redraws the preview. A single scale factor, pixels per page unit, maps every box value
        /// to a preview size. It returns early while chkValue is set, and a box that doesn't parse
        /// sends it to the catch partway, with some parts already resized.
        /// </summary>
        private void Update_Paper_Properties() {
            double actHeight = 1;
            double ratioWidth = 1;
            try {
                if (this.chkValue) return;
                double autoRatio =  default(double);
                // The scale is the smaller of the width and height ratios, so the page fits both
                // ways. Example: a 400×600 preview and an 8.5×11 page give 47.06 and 54.55; 47.06
                // wins and the page draws at about 400×517.6. The ratios use PreviewBorder's
                // current actual size, which earlier runs of this method set.
                ratioWidth = PreviewBorder.ActualWidth / Convert.ToDouble(FieldWidthBox.Text);
                autoRatio = PreviewBorder.ActualHeight / Convert.ToDouble(FieldHeightBox.Text);
                if (ratioWidth<=autoRatio) {
                    actHeight = ratioWidth;
                }
                else {
                    actHeight = autoRatio;
                }
                // A zero width or height gives an infinite ratio from floating division, so the
                // other ratio is chosen; the 0.04 floor keeps very large page values from
                // shrinking the preview to nothing.
                if (actHeight < 0.04) actHeight = 0.04;
                PreviewBorder.Width = actHeight * Convert.ToDouble(FieldWidthBox.Text);
                PreviewBorder.Height = actHeight * Convert.ToDouble(FieldHeightBox.Text);
                // The gap between two preview pages is LineSpacingBox scaled the same way.
                double gapbetwheel = actHeight * Convert.ToDouble(LineSpacingBox.Text);
                // Two columns, set by cmb_printer_name_SelectionChanged for printers whose
                // Total_Pages is false, split the width into two borders, each half the width less
                // half the gap and half the page height. The gap is split between their inner
                // margins. Example: scale 47.06, width 8.5, gap 0.5 gives 200 − 11.8 = 188.2 per
                // border.
                if((ColumnsBox.Text=="2")){
                    PreviewBorder.Width = actHeight * (Convert.ToDouble(FieldWidthBox.Text) / 2) - gapbetwheel / 2;
                    PreviewBorder.Height = actHeight * (Convert.ToDouble(FieldHeightBox.Text) / 2);
                    SecondPreviewBorder.Width = actHeight * (Convert.ToDouble(FieldWidthBox.Text) / 2) - gapbetwheel / 2;
                    SecondPreviewBorder.Height = actHeight * (Convert.ToDouble(FieldHeightBox.Text) / 2);
                    PreviewBorder.Margin = new Thickness(1, 1, gapbetwheel / 2, 1);
                    SecondPreviewBorder.Margin = new Thickness(gapbetwheel / 2, 1, 1, 1);
                }else{
                    // With one column the second border is sized to zero, so it takes no room even
                    // if it is visible.
                    SecondPreviewBorder.Width = 0;
                    SecondPreviewBorder.Height = 0;
                }
                // Each band gets the scaled left and right margins, and its height comes from a
                // spacing box. HeaderLabel uses Spacing1, FooterLabel Spacing3, LowerLabel
                // Spacing4 and BottomLabel Spacing2. Only HeaderLabel and BottomLabel also carry
                // the top and bottom margins.
                HeaderLabel.Margin = new Thickness(actHeight * Convert.ToDouble(LeftMarginBox.Text), actHeight * Convert.ToDouble(TopMarginBox.Text), actHeight * Convert.ToDouble(RightMarginBox.Text), 0);
                HeaderLabel.Height = actHeight * Convert.ToDouble(Spacing1Box.Text);
                FooterLabel.Margin = new Thickness(actHeight * Convert.ToDouble(LeftMarginBox.Text), 0, actHeight * Convert.ToDouble(RightMarginBox.Text), 0);
                FooterLabel.Height = actHeight * Convert.ToDouble(Spacing3Box.Text);
                LowerLabel.Margin = new Thickness(actHeight * Convert.ToDouble(LeftMarginBox.Text), 0, actHeight * Convert.ToDouble(RightMarginBox.Text), 0);
                LowerLabel.Height = actHeight * Convert.ToDouble(Spacing4Box.Text);
                BottomLabel.Margin = new Thickness(actHeight * Convert.ToDouble(LeftMarginBox.Text), 0, actHeight * Convert.ToDouble(RightMarginBox.Text), actHeight * Convert.ToDouble(BottomMarginBox.Text));
                BottomLabel.Height = actHeight * Convert.ToDouble(Spacing2Box.Text);
                CenterLabel.Margin = new Thickness(actHeight * Convert.ToDouble(LeftMarginBox.Text), 0, actHeight * Convert.ToDouble(RightMarginBox.Text), 0);

                // The right-hand labels repeat the left-hand ones field for field: UpperRight with
                // Header, MiddleRight with Footer, LowerRight with Lower, BottomRight with Bottom.
                UpperRightLabel.Margin = new Thickness(actHeight * Convert.ToDouble(LeftMarginBox.Text), actHeight * Convert.ToDouble(TopMarginBox.Text), actHeight * Convert.ToDouble(RightMarginBox.Text), 0);
                UpperRightLabel.Height = actHeight * Convert.ToDouble(Spacing1Box.Text);
                MiddleRightLabel.Margin = new Thickness(actHeight * Convert.ToDouble(LeftMarginBox.Text), 0, actHeight * Convert.ToDouble(RightMarginBox.Text), 0);
                MiddleRightLabel.Height = actHeight * Convert.ToDouble(Spacing3Box.Text);
                LowerRightLabel.Margin = new Thickness(actHeight * Convert.ToDouble(LeftMarginBox.Text), 0, actHeight * Convert.ToDouble(RightMarginBox.Text), 0);
                LowerRightLabel.Height = actHeight * Convert.ToDouble(Spacing4Box.Text);
                BottomRightLabel.Margin = new Thickness(actHeight * Convert.ToDouble(LeftMarginBox.Text), 0, actHeight * Convert.ToDouble(RightMarginBox.Text), actHeight * Convert.ToDouble(BottomMarginBox.Text));
                BottomRightLabel.Height = actHeight * Convert.ToDouble(Spacing2Box.Text);

                RulerLabel.Margin = new Thickness(actHeight * Convert.ToDouble(LeftMarginBox.Text), 0, actHeight * Convert.ToDouble(RightMarginBox.Text), 0);

                // The center and ruler heights are the scaled page height less the top margin and
                // the four spacings, clamped to 1 pixel when negative. Example: height 11, top
                // 0.5, each spacing 1, scale 47.06 gives 47.06 × 6.5 = 305.9.
                double act_height_mid = (actHeight * Convert.ToDouble(FieldHeightBox.Text) - actHeight * Convert.ToDouble(TopMarginBox.Text) - actHeight * Convert.ToDouble(Spacing1Box.Text) - actHeight * Convert.ToDouble(Spacing3Box.Text) - actHeight * Convert.ToDouble(Spacing2Box.Text) - actHeight * Convert.ToDouble(Spacing4Box.Text));
                CenterLabel.Height = (act_height_mid < 0) ? 1 : act_height_mid;
                RulerLabel.Height = (act_height_mid < 0) ? 1 : act_height_mid;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Start-up order: captions and fonts, then the design list, then colors. The design list
        /// comes before the page load so DesignComboBox already holds the names GetPageSize
        /// selects. An exception at any step, such as a missing Borders folder in
        /// Update_wheel_list, skips the steps after it.
        /// </summary>
        private void wind_Loaded(object sender, RoutedEventArgs e) {
            try {
                LoadResources();
                Get_pd_MasterList();
                ApplyColorScheme();
                // Opens the page named in GlobalState.ExecutablePath, or, when that is empty, the
                // first visible page name in sort order, fetched as a single value with LIMIT 1.
                GetPageSizefromType(string.IsNullOrEmpty(GlobalState.ExecutablePath) ? DallaRa.DBModule.GetExecuteScalar("Select pagetype from PageSetup where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by pagetype Limit 1", "LeoMaster", true).ToString() : GlobalState.ExecutablePath);
                Update_Paper_Properties();
                Update_wheel_list();
                Show_Printers();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Fills DesignComboBox with each distinct design name whose DisplayFlag is at least
        /// GlobalState.MinDisplayFlag, sorted; with no try block, failures reach wind_Loaded's
        /// catch.
        /// </summary>
        private void Get_pd_MasterList() {
            string Qry = "Select distinct DesignName from PageDesignMaster where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by DesignName";
            DataTable dt = new DataTable();
            dt = DallaRa.DBModule.GetDataTable(Qry, "LeoMaster", true);

            DesignComboBox.Items.Clear();
            if (dt.Rows.Count > 0) {
                foreach (DataRow dr in dt.Rows) {
                    DesignComboBox.Items.Add(dr["DesignName"].ToString());
                }
            }
        }
        /// <summary>
        /// All field captions come from one resource string split by
        /// GlobalState.ExpandTemplateSegments. The indexes below are positions in that list and
        /// need at least 23 segments; a shorter list throws partway, the catch reports it and
        /// Setting is skipped, so fonts stay unset.
        /// </summary>
        private void Get_PageSetup() {
            try {
                string[] paperSize = GlobalState.ExpandTemplateSegments(rm.GetString("PageSetupStr"), ref rm);
                TitleLabel.Content = paperSize[0];
                NameLabel.Content = paperSize[1];
                WidthLabel.Content = paperSize[2];
                SizeLabel.Content = paperSize[3];
                ValueLabel.Content = paperSize[4];
                // vBtn is ordered by mode, not by segment: mode 0 shows segment 6, mode 1 segment
                // 7 and mode 2 segment 5.
                this.vBtn = new string[3];
                this.vBtn[0] = paperSize[6];
                this.vBtn[1] = paperSize[7];
                this.vBtn[2] = paperSize[5];
                // Until a page loads, the mode button shows the same text as ValueLabel;
                // GetPageSize then replaces it with the mode's caption.
                ModeButton.Content = paperSize[4];
                ColumnLabel.Content = paperSize[8];
                LeftMarginLabel.Content = paperSize[9];
                RightMarginLabel.Content = paperSize[10];
                TopMarginLabel.Content = paperSize[11];
                BottomMarginLabel.Content = paperSize[12];
                Spacing2Label.Content = paperSize[13];
                // The command buttons take the first segment of their own resource strings, and
                // RenameButton takes segment 12 of ColorMasterLabels.
                NewButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("New"), ref rm)[0];
                SaveButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Save"), ref rm)[0];
                OkButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("OK"), ref rm)[0];
                DeleteButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Delete"), ref rm)[0];
                SpacingLabel.Content = paperSize[18];
                PrinterLabel.Content = paperSize[18];
                DesignLabel.Content = paperSize[19];
                PrinterNameLabel.Content = paperSize[20];
                PagesLabel.Content = paperSize[21];
                OrientationLabel.Content = paperSize[22];
                RenameButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("ColorMasterLabels"), ref rm)[12];
                Setting();
                return;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Reads the page's value string, whose fields split on semicolons are: mode; width;
        /// height; the left, right, top and bottom margins; four spacings; line spacing; printer
        /// name; design name. The first field sets printertype, and each later field is converted
        /// from the stored scale into that mode's units before it is placed.
        /// </summary>
        private void GetPageSize(string SelectedPageType) {
            try {
                string strRow = default(string);
                // The name is matched with LIKE and quoted through SqlText, among pages whose
                // DisplayFlag is at least GlobalState.MinDisplayFlag.
                string my_page_type_sql = "Select value from PageSetup where pagetype like '" + SqlText(SelectedPageType) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag + "";
                strRow = DallaRa.DBModule.GetExecuteScalar(my_page_type_sql, "LeoMaster", true).ToString();
                if (strRow.Length >= 0) {
                    string[] vals = strRow.Split(';');
                    this.printertype = Convert.ToByte(vals[0]);
                    // chkValue stays set while the boxes are filled, so their TextChanged handlers
                    // skip normalising and redrawing.
                    chkValue = true;
                    for (int i = 1; i <= vals.Length-1; i++) {
                        // Example: a stored 820.96 becomes 8.27 in mode 0, and 8.27 then 210.06 mm
                        // in mode 1; in mode 2 neither case matches and stored numbers are kept as
                        // they are.
                        switch (printertype) {
                            case 0:
                                vals[i] = FromCustomUnitScale(Convert.ToDouble(vals[i])).ToString();
                                break;
                            case 1:
                                vals[i] = ConvertMetricRoundTrip(Convert.ToDouble(vals[i])).ToString();
                                break;
                        }
                        switch (i) {
                            case 1:
                                FieldWidthBox.Text = vals[i];
                                break;
                            case 2:
                                FieldHeightBox.Text = vals[i];
                                break;
                            case 3:
                                LeftMarginBox.Text = vals[i];
                                break;
                            case 4:
                                RightMarginBox.Text = vals[i];
                                break;
                            case 5:
                                TopMarginBox.Text = vals[i];
                                break;
                            case 6:
                                BottomMarginBox.Text = vals[i];
                                break;
                            // The four spacing fields are read, but their boxes are set to 0
                            // whatever is stored.
                            case 7:
                                Spacing1Box.Text = "0";
                                break;
                            case 8:
                                Spacing2Box.Text = "0";
                                break;
                            case 9:
                                Spacing3Box.Text = "0";
                                break;
                            case 10:
                                Spacing4Box.Text = "0";
                                break;
                            case 11:
                                LineSpacingBox.Text = vals[i];
                                break;
                            case 12:
                                chkMM = true;
                                PrinterComboBox.SelectedItem = vals[i].ToString();
                                chkMM = false;
                                break;
                            case 13:
                                DesignComboBox.SelectedItem = vals[i].ToString();
                                break;
                        }
                    }
                    chkValue = false;
                    // Set once all fields are in, so the caption names the mode just read from the
                    // record.
                    ModeButton.Content = vBtn[printertype];
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// One handler serves every numeric box, since sender is cast to TextBox. Up and Down step
        /// the value by the precision the mode displays: 0.01, 0.1 or 1.
        /// </summary>
        private void txt_width_KeyUp(object sender, KeyEventArgs e) {
            try {
                if (chkValue) return;
                TextBox currText = (TextBox)sender;
                if (e.Key == System.Windows.Input.Key.Up | e.Key == System.Windows.Input.Key.Down) {
                    double i = 1;
                    if (e.Key == System.Windows.Input.Key.Down) {
                        i = -1;
                    }
                    chkValue = true;
                    if (printertype == 0) {
                        currText.Text = (Convert.ToDouble(currText.Text) + i * 0.01).ToString();
                    }
                    else if (printertype == 1) {
                        currText.Text = (Convert.ToDouble(currText.Text) + i * 0.1).ToString();
                    }
                    else {
                        currText.Text = (Convert.ToSingle(currText.Text) + i).ToString();
                    }
                    // Negative results are reset to 0: Down on 0.005 in mode 0 gives -0.005, shown
                    // as 0.
                    if (Convert.ToDouble(currText.Text) < 0) {
                        currText.Text = "0";
                    }
                    // chkValue is cleared before the redraw, because Update_Paper_Properties
                    // returns early while it is set; TextChanged from the step itself was
                    // suppressed.
                    chkValue = false;
                    Update_Paper_Properties();
                }
                else if (e.Key == System.Windows.Input.Key.OemPeriod | e.Key == System.Windows.Input.Key.Decimal) {
                    if (currText.Text.Contains(".")) {
                        e.Handled = true;
                    }
                    bckchk = Key.None;
                }
                else if (e.Key == System.Windows.Input.Key.Back) {
                    bckchk = e.Key;
                }
                else if (e.Key == System.Windows.Input.Key.Right | e.Key == System.Windows.Input.Key.Left | e.Key == System.Windows.Input.Key.Home | e.Key == System.Windows.Input.Key.End | e.Key == System.Windows.Input.Key.Delete) {
                    e.Handled = false;
                }
                else if (ArrayHelpers.IsNonDigitKey(e)) {
                    e.Handled = true;
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
                // On any failure, for example text that doesn't parse, the last character of the
                // text is removed, whichever key was pressed.
                TextBox errText = (TextBox)sender;
                if (errText.Text.Length > 0) {
                    errText.Text = errText.Text.Substring(0, errText.Text.Length - 1);
                }
            }
        }
        /// <summary>
        /// Normalises edits before the redraw: an emptied box becomes 0, and text ending in a
        /// period not reached by Backspace gets 1 appended, so 2. becomes 2.1 and stays parseable.
        /// Setting Text here raises TextChanged again, and chkValue makes that nested call return
        /// at once.
        /// </summary>
        private void txt_width_TextChanged(object sender, TextChangedEventArgs e) {
            try {
                if (chkValue) return;
                TextBox currText = (TextBox)sender;
                chkValue = true;
                if (string.IsNullOrEmpty(currText.Text)) {
                    currText.Text = "0";
                }
                else if (currText.Text[currText.Text.Length - 1] == '.' && bckchk != System.Windows.Input.Key.Back) {
                    currText.Text += "1";
                    this.bckchk = Key.None;
                }
                chkValue = false;
                Update_Paper_Properties();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Looks up the chosen printer's first matching row and reads Total_Pages as a boolean.
        /// False gives two columns, an editable line spacing and a visible second preview; true
        /// gives one column with line spacing disabled and the second preview collapsed.
        /// </summary>
        private void cmb_printer_name_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            try {
                DataRow printerRow = DallaRa.DBModule.GetDataTable("Select * from Printer_Master_New where Printer_Name = '" + SqlText(PrinterComboBox.SelectedItem.ToString()) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by Printer_Name", "LeoMaster", true).Rows[0];
                bool singlePage = Convert.ToBoolean(printerRow["Total_Pages"]);
                if (!singlePage) {
                    // ColumnsBox holding "2" is what Update_Paper_Properties tests for the
                    // two-column layout.
                    ColumnsBox.Text = "2";
                    LineSpacingBox.IsEnabled = true;
                    SecondPreviewBorder.Visibility = Visibility.Visible;
                }
                else {
                    LineSpacingBox.IsEnabled = false;
                    ColumnsBox.Text = "1";
                    SecondPreviewBorder.Visibility = Visibility.Collapsed;
                }
                Update_Paper_Properties();
            }
            catch (Exception) {
            }
        }
        /// <summary>
        /// Converts the boxes back to the stored scale for the current mode and joins them into the
        /// value string. It then inserts, overwrites or renames depending on savetype and on
        /// whether the name exists. A non-empty name and a selected printer and design are
        /// required; a missing selection throws while the string is built, and nothing is written.
        /// </summary>
        private void Btn_MSave_Click(object sender, RoutedEventArgs e) {
            try {
                string SelectedType = PageNameComboBox.Text;
                if (string.IsNullOrEmpty(SelectedType)) {
                    MessageBox.Show("Blank Page Name", "Blank", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                double pageHeight = 0;
                double pageWidth = 0;
                double marginLeft = 0;
                double marginRight = 0;
                double marginTop = 0;
                double marginBottom = 0;
                double spacing1 = 0;
                double spacing2 = 0;
                double spacing3 = 0;
                double spacing4 = 0;
                double lineSpacing = 0;
                // Mode 0 scales by 99.27, mode 1 goes millimetres to inches to the stored scale,
                // and mode 2 values are already in the stored scale and are only rounded to whole
                // numbers. Example: a width of 8.27 in mode 0 or 210 in mode 1 both save as
                // 820.96.
                switch (printertype) {
                    case 0:
                        pageHeight = ToCustomUnitScale(Convert.ToDouble(FieldHeightBox.Text));
                        pageWidth = ToCustomUnitScale(Convert.ToDouble(FieldWidthBox.Text));
                        marginLeft = ToCustomUnitScale(Convert.ToDouble(LeftMarginBox.Text));
                        marginRight = ToCustomUnitScale(Convert.ToDouble(RightMarginBox.Text));
                        marginTop = ToCustomUnitScale(Convert.ToDouble(TopMarginBox.Text));
                        marginBottom = ToCustomUnitScale(Convert.ToDouble(BottomMarginBox.Text));
                        spacing1 = ToCustomUnitScale(Convert.ToDouble(Spacing1Box.Text));
                        spacing2 = ToCustomUnitScale(Convert.ToDouble(Spacing2Box.Text));
                        spacing3 = ToCustomUnitScale(Convert.ToDouble(Spacing3Box.Text));
                        spacing4 = ToCustomUnitScale(Convert.ToDouble(Spacing4Box.Text));
                        lineSpacing = ToCustomUnitScale(Convert.ToDouble(LineSpacingBox.Text));
                        break;
                    case 1:
                        pageHeight = ConvertCustomRoundTrip(Convert.ToDouble(FieldHeightBox.Text));
                        pageWidth = ConvertCustomRoundTrip(Convert.ToDouble(FieldWidthBox.Text));
                        marginLeft = ConvertCustomRoundTrip(Convert.ToDouble(LeftMarginBox.Text));
                        marginRight = ConvertCustomRoundTrip(Convert.ToDouble(RightMarginBox.Text));
                        marginTop = ConvertCustomRoundTrip(Convert.ToDouble(TopMarginBox.Text));
                        marginBottom = ConvertCustomRoundTrip(Convert.ToDouble(BottomMarginBox.Text));
                        spacing1 = ConvertCustomRoundTrip(Convert.ToDouble(Spacing1Box.Text));
                        spacing2 = ConvertCustomRoundTrip(Convert.ToDouble(Spacing2Box.Text));
                        spacing3 = ConvertCustomRoundTrip(Convert.ToDouble(Spacing3Box.Text));
                        spacing4 = ConvertCustomRoundTrip(Convert.ToDouble(Spacing4Box.Text));
                        lineSpacing = ConvertCustomRoundTrip(Convert.ToDouble(LineSpacingBox.Text));
                        break;
                    case 2:
                        pageHeight = Convert.ToInt32(Convert.ToDouble(FieldHeightBox.Text.ToString()));
                        pageWidth = Convert.ToInt32(Convert.ToDouble(FieldWidthBox.Text.ToString()));
                        marginLeft = Convert.ToInt32(Convert.ToDouble(LeftMarginBox.Text.ToString()));
                        marginRight = Convert.ToInt32(Convert.ToDouble(RightMarginBox.Text.ToString()));
                        marginTop = Convert.ToInt32(Convert.ToDouble(TopMarginBox.Text.ToString()));
                        marginBottom = Convert.ToInt32(Convert.ToDouble(BottomMarginBox.Text.ToString()));
                        spacing1 = Convert.ToInt32(Convert.ToDouble(Spacing1Box.Text.ToString()));
                        spacing2 = Convert.ToInt32(Convert.ToDouble(Spacing2Box.Text.ToString()));
                        spacing3 = Convert.ToInt32(Convert.ToDouble(Spacing3Box.Text.ToString()));
                        spacing4 = Convert.ToInt32(Convert.ToDouble(Spacing4Box.Text.ToString()));
                        lineSpacing = Convert.ToInt32(Convert.ToDouble(LineSpacingBox.Text.ToString()));
                        break;
                }
                // The mode field is written as 2 because every number is now in the stored scale,
                // so a page saved here reopens in mode 2. The field order must match the index
                // switch in GetPageSize.
                string my_page_str = "2".ToString() + ";" 
                    + pageWidth.ToString() + ";" 
                    + pageHeight.ToString() + ";" 
                    + marginLeft.ToString() + ";" 
                    + marginRight.ToString() + ";" 
                    + marginTop.ToString() + ";" 
                    + marginBottom.ToString() + ";" 
                    + spacing1.ToString() + ";" 
                    + spacing2.ToString() + ";" 
                    + spacing3.ToString() + ";"
                    + spacing4.ToString() + ";"
                    + lineSpacing.ToString() + ";"
                    + PrinterComboBox.SelectedItem.ToString() + ";"
                    + DesignComboBox.SelectedItem.ToString();
                // With savetype 0, a name with no row is inserted and announced. An existing one,
                // matched with no DisplayFlag filter, is overwritten only after the user answers
                // Yes.
                if(savetype==0){
                    if(DallaRa.DBModule.GetExecuteScalar("Select value from PageSetup where pagetype like '" + SqlText(SelectedType) + "'", "LeoMaster", true)==null){
                        Save_Page_Size(0, "PageSetup", SelectedType, my_page_str);
                        MessageBox.Show("Record Saved", "Saved", MessageBoxButton.OK, MessageBoxImage.Information);
                        Business_help_pageSetup();
                    }
                    else {
                        if (MessageBox.Show("Already Exit, Overwrite it?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.Yes) {
                            Save_Page_Size(1, "PageSetup", SelectedType, my_page_str);
                            Business_help_pageSetup();
                        }
                    }
                } else if (savetype==1){
                    if (DallaRa.DBModule.GetExecuteScalar("Select value from PageSetup where pagetype like '" + SqlText(SelectedType) + "'", "LeoMaster", true) == null) {
                        if (MessageBox.Show("You want to rename it?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.Yes) {
                            Save_Page_Size(2, "PageSetup", SelectedType, my_page_str);
                            Business_help_pageSetup();
                        }
                    }
                    else {
                        MessageBox.Show("Name Already exists. Please select a new name.", "Exists", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                // After a completed or declined save, savetype returns to 0 and the list and boxes
                // reload from the database for the shown name.
                savetype = 0;
                GetPageSizefromType(SelectedType);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Asks the hosting Fixedpagelayout to reload its page types, so its printing options list
        /// the change. The host is reached three parents up, through two Grids; hosting this
        /// control anywhere else makes a cast throw, and the catch reports it.
        /// </summary>
        private void Business_help_pageSetup() {
            try {
                LeoPrintingOpt printingopt = ((Fixedpagelayout)((Grid)((Grid)this.Parent).Parent).Parent).PrintingOptions;
                if (printingopt != null) {
                    printingopt.LoadPageTypes();
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Writes the change to the page table with the "LeoMaster" arguments, then appends a
        /// record of it to the same-named table with the "LeoUser" and "LeoStar" arguments, where
        /// RecordType tags the kind of change. Opt 0 adds a page, 1 replaces its value and 2
        /// renames it from selected_paper_text to PageType.
        /// </summary>
        private void Save_Page_Size(byte Opt, string TableName, string PageType, string Val) {
            try {
                string MyQry = string.Empty;
                string Edit_Remarks = "";
                DateTime moddate = DateTime.Now;
                // In this format string, / and : are replaced by the current culture's date and
                // time separators.
                string mydateStr = moddate.ToString("yyyy/MM/dd HH:mm:ss");
                DallaRa.DBModule.CreateTable(TableName);
                switch (Opt) {
                    case 0: {           //Add
                            string insrt = "Add";
                            // New rows get DisplayFlag GlobalState.MinPrintFlag; the log row
                            // repeats the insert with RecordType Add and an empty NewName.
                            MyQry = "Insert into [" + TableName + "](pagetype,value,Modifydate,DisplayFlag) Values('" + SqlText(PageType) + "','" + SqlText(Val) + "','" + mydateStr + "'," + GlobalState.MinPrintFlag + ")";
                            DallaRa.DBModule.GetExecuteNonQuery(MyQry, "LeoMaster", true);
                            MyQry = "Insert into [" + TableName + "](pagetype,value,Modifydate,DisplayFlag,RecordType,NewName) Values('" + SqlText(PageType) + "','" + SqlText(Val) + "','" + mydateStr + "'," + GlobalState.MinPrintFlag + ",'" + insrt + "','" + SqlText(Edit_Remarks) + "')";
                            DallaRa.DBModule.GetExecuteNonQuery(MyQry, "LeoUser", true,"LeoStar");
                            break;
                        }
                    case 1: {           // Edit
                            string updt = "Upd";
                            // The update matches the name exactly, and the row is read back so the
                            // log stores its value and DisplayFlag as they stand after the update.
                            MyQry = "Update [" + TableName + "] Set value='" + SqlText(Val) + "',ModifyDate='" + mydateStr + "' where pagetype='" + SqlText(PageType) + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(MyQry, "LeoMaster", true);
                            MyQry = "Select * from [" + TableName + "]  where pagetype='" + SqlText(PageType) + "'";
                            DataTable dt3 = DallaRa.DBModule.GetDataTable(MyQry, "LeoMaster", true);
                            if (dt3.Rows.Count > 0) {
                                MyQry = "Insert into [" + TableName + "](pagetype,value,Modifydate,DisplayFlag,RecordType,NewName) Values('" + SqlText(dt3.Rows[0]["pagetype"]) + "','" + SqlText(dt3.Rows[0]["value"]) + "','" + mydateStr + "'," + dt3.Rows[0]["DisplayFlag"]
                                           + ",'" + updt + "','" + SqlText(Edit_Remarks) + "')";
                                DallaRa.DBModule.GetExecuteNonQuery(MyQry, "LeoUser", true,"LeoStar");
                            }
                            break;
                        }
                    case 2: {           // Rename
                            string updt = "Ren";
                            string pg_new_rename_name = PageType;
                            // Rows named selected_paper_text take the new name. They are reread
                            // under that name, and each is logged with the old name as pagetype
                            // and the new one in NewName.
                            MyQry = "Update [" + TableName + "] Set pagetype='" + SqlText(PageType) + "', ModifyDate='" + mydateStr + "' where pagetype='" + SqlText(selected_paper_text) + "'";
                            DallaRa.DBModule.GetExecuteNonQuery(MyQry, "LeoMaster", true);
                            MyQry = "Select * from [" + TableName + "]  where pagetype='" + SqlText(PageType) + "'";
                            DataTable dt3 = DallaRa.DBModule.GetDataTable(MyQry, "LeoMaster", true);
                            for (int j = 0; j < dt3.Rows.Count; j++) {
                                MyQry = "Insert into [" + TableName + "](pagetype,value,Modifydate,DisplayFlag,RecordType,NewName) Values('" + SqlText(selected_paper_text) + "','" + SqlText(dt3.Rows[j]["value"]) + "','" + mydateStr + "'," + dt3.Rows[j]["DisplayFlag"]
                                           + ",'" + updt + "','" + SqlText(pg_new_rename_name) + "')";
                                DallaRa.DBModule.GetExecuteNonQuery(MyQry, "LeoUser", true,"LeoStar");
                            }
                            break;
                        }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Needs a selected page name; without one the exception goes to the catch before anything
        /// is deleted. After confirmation, that page's rows are read first so they can still be
        /// logged with RecordType Del once the delete has removed them.
        /// </summary>
        private void Btn_Mdel_Click(object sender, RoutedEventArgs e) {
            try {
                if (MessageBox.Show("Are you sure to delete this record?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
                    string insrt = "Del";
                    string Edit_Remarks = "";
                    DateTime moddate = DateTime.Now;
                    string modifydatefinal = moddate.ToString("yyyy/MM/dd HH:mm:ss");
                    DallaRa.DBModule.CreateTable("pagesetup");

                    DataTable dt4 = DallaRa.DBModule.GetDataTable("Select * from [pagesetup]  where pagetype='" + SqlText(PageNameComboBox.SelectedItem.ToString()) + "'", "LeoMaster", true);
                    DallaRa.DBModule.GetExecuteNonQuery("Delete from pagesetup where pagetype = '" + SqlText(PageNameComboBox.SelectedItem.ToString()) + "'", "LeoMaster",true);

                    for (int j = 0; j < dt4.Rows.Count; j++) {
                        DallaRa.DBModule.GetExecuteNonQuery("Insert into [pagesetup](pagetype,value,Modifydate,DisplayFlag,RecordType,NewName) Values('" + SqlText(dt4.Rows[j]["pagetype"]) + "','" + SqlText(dt4.Rows[j]["value"]) + "','" + modifydatefinal + "'," + dt4.Rows[j]["DisplayFlag"] + ",'" + insrt + "','" + SqlText(Edit_Remarks) + "')", "LeoUser", true,"LeoStar");
                    }

                    // The first entry is selected with chkBack set, so the selection handler
                    // doesn't reload mid-change; GetPageSizefromType then rebuilds the list and
                    // loads that page, and the host's page types are refreshed.
                    chkBack = true;
                    PageNameComboBox.SelectedIndex = 0;
                    chkBack = false;
                    GetPageSizefromType( PageNameComboBox.Text);
                    Business_help_pageSetup();
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Applies fonts from GlobalState.FontScheme to FieldGrid's direct children, matched by
        /// exact type. Labels get zdl at fontsize, text and combo boxes zdx at labelsize, and
        /// buttons, including those in a Viewbox's StackPanel, zct at fontsize. It uses the same
        /// traversal and Viewbox expectation as ApplyColorScheme.
        /// </summary>
        private void Setting() {
            Label lbl;
            TextBox txt;
            ComboBox cmb;

            try {
                foreach (UIElement ui in FieldGrid.Children) {
                    if (ui.GetType() == typeof(System.Windows.Controls.Label)) {
                        System.Windows.Controls.Label lb = (System.Windows.Controls.Label)ui;
                        lbl = lb;
                        lbl.FontFamily = GlobalState.FontScheme.zdl;
                        lbl.FontSize = fontsize;
                    }
                    else if (ui.GetType() == typeof(System.Windows.Controls.TextBox)) {
                        System.Windows.Controls.TextBox tb = (System.Windows.Controls.TextBox)ui;
                        txt = tb;
                        txt.FontFamily = GlobalState.FontScheme.zdx;
                        txt.FontSize = labelsize;
                    }
                    else if (ui.GetType() == typeof(System.Windows.Controls.ComboBox)) {
                        System.Windows.Controls.ComboBox cmobox = (System.Windows.Controls.ComboBox)ui;
                        cmb = cmobox;
                        cmb.FontFamily = GlobalState.FontScheme.zdx;
                        cmb.FontSize = labelsize;
                    }
                    else if (ui.GetType() == typeof(System.Windows.Controls.Button)) {
                        System.Windows.Controls.Button bt = (System.Windows.Controls.Button)ui;
                        bt.FontFamily = GlobalState.FontScheme.zct;
                        bt.FontSize = fontsize;
                    }
                    else if (ui.GetType() == typeof(System.Windows.Controls.Viewbox)) {
                        System.Windows.Controls.Viewbox sv = (System.Windows.Controls.Viewbox)ui;
                        var stackpanel = (System.Windows.Controls.StackPanel)sv.Child;
                        foreach (var bts in stackpanel.Children) {
                            System.Windows.Controls.Button bt = (System.Windows.Controls.Button)bts;
                            bt.FontFamily = GlobalState.FontScheme.zct;
                            bt.FontSize = fontsize;
                        }
                    }
                }

                // The title labels and CenterLabel are set by name because they sit outside
                // FieldGrid's direct children or need other fonts; CenterLabel gets only a family,
                // so its size is left as it was.
                TitleLabel.FontFamily = GlobalState.FontScheme.zcb;
                TitleLabel.FontSize = fontsize;
                TitleTextLabel.FontFamily = GlobalState.FontScheme.zdx;
                TitleTextLabel.FontSize = labelsize;
                CenterLabel.FontFamily = GlobalState.FontScheme.zdx;
                
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        #endregion
        #endregion


        #region " Wheel Design "
        /// <summary>
        /// Lists the PNG files in the Borders folder under GlobalState.InstallFolder by file name
        /// alone, taking the text after the last backslash. With no try block, a missing folder
        /// throws to wind_Loaded's catch.
        /// </summary>
        private void Update_wheel_list() {
            string[] myfiles = System.IO.Directory.GetFiles(GlobalState.InstallFolder + "\\DataBase\\Images\\Borders\\", "*.png");
            ArrayList al = new ArrayList();
            foreach (string s in myfiles) {
                string[] s1 = s.Split('\\');
                al.Add(s1[s1.Length - 1]);
            }
            // Sorted with the default comparer, then None is put first: b.png and a.png give None,
            // a.png, b.png.
            al.Sort();
            al.Insert(0, "None");
            // chkMM suppresses the border handler during the rebind. It is cleared before
            // SelectedIndex = 0, so that selection does run the handler, with None, which turns
            // the preview background white.
            chkMM = true;
            BorderComboBox.ItemsSource = null;
            BorderComboBox.ItemsSource = al;
            chkMM = false;
            BorderComboBox.SelectedIndex = 0;
        }
        /// <summary>
        /// Ignored while lists are rebound or when nothing is selected. The first preview is reset
        /// to white; a chosen file is then loaded from the Borders folder and stretched over both
        /// preview borders, which share one brush.
        /// </summary>
        private void cmb_hard_border_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            
            if (chkMM) return;
            if (BorderComboBox.SelectedItem == null) return;
            string selItem = BorderComboBox.SelectedItem.ToString();
            PreviewBorder.Background = Brushes.White;
            if (selItem != "None") {
                string mypath = GlobalState.InstallFolder + "\\DataBase\\Images\\Borders\\";
                ImageBrush M_linebackground = new ImageBrush();
                M_linebackground.ImageSource = new BitmapImage(new Uri(mypath + selItem));
                M_linebackground.Stretch = System.Windows.Media.Stretch.Fill;
                M_linebackground.TileMode = System.Windows.Media.TileMode.None;
                PreviewBorder.Background = M_linebackground;
                SecondPreviewBorder.Background = M_linebackground;
            }
        }
        #endregion // " Wheel Design "
    }

    
    /// <summary>
    /// The names under which Fixedpagelayout's Page Size button (its Page_Master) and Multi_Window
    /// drive this screen.
    /// </summary>
    public sealed partial class Page_Setup {
        /// <summary>
        /// Lets a host recolor this screen after the color scheme changes. Only ApplyColorScheme
        /// runs, so captions and fonts are left as they are.
        /// </summary>
        public void LoadPageMasterColors() {
            ApplyColorScheme();
        }
        // The flag is not read: the screen reloads its resources and lists on every change.
        public void MastersChangeLanguage(bool reload) {
            // Re-reads the language, rebuilds the font scheme, and re-captions and re-fonts the
            // fields; LoadResources does not reapply colors, which are left to
            // LoadPageMasterColors.
            LoadResources();
        }
    }
}
