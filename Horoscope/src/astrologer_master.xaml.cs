/*
 * Lets the user edit astrologer header records: up to four text lines, each with its own
 * alignment, colour index and font slot, stored in the Astrology_Master table and shown as a live
 * preview. Loading a record goes through ShowAstrologerDetails and SetSchemes, which turn the
 * stored strings back into the per-line index fields, the palette (colorNos) and the font slots
 * (Style1); UpdateRichTextBox then draws the preview from those fields. One shared set of pickers
 * (alignment, colour, font) edits whichever line box last got focus, as tracked by alignChange.
 * The flags isCalc, isFillAlignment and isChanging are raised while code sets selections itself,
 * so the matching handlers return early instead of writing values back or reloading. Save and
 * Delete write to the "LeoMaster" store and also append a copy of each written row to the
 * "LeoUser" store, with RecordType set to "Add", "Upd" or "Del".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Data;
using DallaRa;
using System.Diagnostics;

namespace Horoscope
{
    public partial class Astrologer_Master : UserControl
    {
        public Astrologer_Master()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Language code for the screen's text. ChangeLanguage, FillLanguage and SetAstroMasterFont
        /// all read it. The default 0 gets the 12-point sizes in ChangeLanguage.
        /// </summary>
        public byte LanguageCode = 0;
        string[] mAstroOptConstants;
        /// <summary>
        /// Colours looked up in colorNos by the four LineNScheme indexes. They are used for the
        /// text box foregrounds and the preview lines.
        /// </summary>
        Color Line1Color, Line2Color, Line3Color, Line4Color;
        /// <summary>
        /// Raised while code sets AlignmentCombo, ColorPicker or LineFontCombo, so that their
        /// selection handlers return without copying the new index into the per-line fields.
        /// </summary>
        bool isFillAlignment;

        /// <summary>
        /// Font definitions for the four lines, taken from Style1 at the LineNFontStyle indexes.
        /// </summary>
        FontDefinition style1, style2, style3, style4;

        /// <summary>
        /// Raised while code sets the scheme combos or the line texts. cmbSchemes_SelectionChanged
        /// and TextBoxes_TextChanged return early while it is set.
        /// </summary>
        bool isCalc = false;
        /// <summary>
        /// Resource manager returned by GlobalState.SetLanguageByIndex. FillLanguage,
        /// FillAstroOptions and SetLanguageChanges all read strings from it, so ChangeLanguage must
        /// run before any of them.
        /// </summary>
        System.Resources.ResourceManager rm;

        /// <summary>
        /// Line texts the preview draws from. UpdateRichTextBox reads these fields, not the text
        /// boxes, so they must be refreshed through TextBoxes_TextChanged or
        /// UpdateRichTextBoxString before a redraw.
        /// </summary>
        string strLine2;
        string strLine3;
        string strLine4;
        string strLine1;
        /// <summary>
        /// Given to LineFontCombo as its item source in FillSchemes.
        /// </summary>
        string[] ff;
        /// <summary>
        /// Paired index by index with colorNos in FillSchemeColors to build the ColorPicker
        /// entries. The loop runs over colorNames.Length, so the palette needs at least that many
        /// colours.
        /// </summary>
        string[] colorNames;
        /// <summary>
        /// Palette of the current colour scheme, parsed from the colormaster schvalue by
        /// Colour_Master.ColorSplitter. Each LineNScheme value and ColorPicker.SelectedIndex is an
        /// index into it.
        /// </summary>
        System.Windows.Media.Color[] colorNos;
        /// <summary>
        /// Raised while the name list is refilled or Save selects the saved name, so
        /// cmbName_SelectionChanged does not load details as a side effect.
        /// </summary>
        bool isChanging = false;
        /// <summary>
        /// Font slots parsed from the font scheme's Schval. The LineNFontStyle values and
        /// LineFontCombo.SelectedIndex are indexes into this array.
        /// </summary>
        FontDefinition[] Style1;
        /// <summary>
        /// Which line (1 to 4) the shared pickers currently edit, set by the txtLineN_GotFocus
        /// handlers. While it is 0, the picker handlers change no line but still redraw the
        /// preview.
        /// </summary>
        int alignChange;
        /// <summary>
        /// Per-line alignment codes: 0 is Left, 1 is Right, 2 is Center, the same order as
        /// FillAlignment and TextAlign. Save joins them with commas into column f2.
        /// </summary>
        int alignLine1;
        int alignLine2;
        int alignLine3;
        int alignLine4;
        /// <summary>
        /// Per-line colour indexes into colorNos. Save writes them after the colour scheme name,
        /// each preceded by '#', into AOCS.
        /// </summary>
        int Line1Scheme;
        int Line2Scheme;
        int Line3Scheme;
        int Line4Scheme;
        /// <summary>
        /// Per-line font slot indexes into Style1. Save writes them after the font scheme name,
        /// each preceded by '#', into AOFS.
        /// </summary>
        int Line1FontStyle;
        int Line2FontStyle;
        int Line3FontStyle;
        int Line4FontStyle;
        /// <summary>
        /// Sizes chosen in ChangeLanguage. The title size goes to labels and buttons; the FM size
        /// goes to text boxes and combo boxes.
        /// </summary>
        int AstroMasterTitleFontSize;
        int AstroMasterFMFontSize;

        /// <summary>
        /// Switches the resource language, rebuilds the shared font scheme and picks the font
        /// sizes, then relabels the controls. The sizes must be set before SetLanguageChanges,
        /// because that method ends by applying them in SetAstroMasterFont.
        /// </summary>
        internal void ChangeLanguage()
        {
            try
            {
                rm = GlobalState.SetLanguageByIndex(LanguageCode);
                GlobalState.BuildControlFontScheme();
                // Codes 0 and 11 use 12 points for both sizes; every other code uses 18 for titles
                // and 14 for fields.
                if (LanguageCode == 0 || LanguageCode == 11)
                {
                    AstroMasterTitleFontSize = 12;
                    AstroMasterFMFontSize = 12;
                }
                else
                {
                    AstroMasterTitleFontSize = 18;
                    AstroMasterFMFontSize = 14;
                }
                SetLanguageChanges();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Refills the lists in the same order as the Loaded handler, except that it also loads the
        /// option constants and does not repeat the alignment list or the colours. It then shows
        /// the record whose name is in the name combo.
        /// </summary>
        internal void ControlFillingFunctions()
        {
            FillLanguage();
            FillAstroOptions();
            FillSchemes();
            FillAstrologerDetails();
            // InstalledLanguageCodes is indexed by combo position. The index is -1 when
            // FillLanguage found no code equal to LanguageCode, and then nothing is shown.
            if (LanguageCombo.SelectedIndex != -1)
            {
                int languageCode = GlobalState.InstalledLanguageCodes[LanguageCombo.SelectedIndex];
                ShowAstrologerDetails(AstrologerNameCombo.Text, languageCode);
            }
        }
        #region SetAstroMasterColor
        /// <summary>
        /// Applies the theme colours. The loop matches the direct children of ContentGrid by exact
        /// type, so subclasses of Label, TextBox, ComboBox or Button are skipped there. The named
        /// controls are then set one by one, which also covers the buttons, the caption, the check
        /// box and the picker.
        /// </summary>
        internal void SetAstroMasterColor()
        {
            try
            {
                this.Background = new SolidColorBrush(GlobalState.ThemeColors.MenuPanelBc);
                foreach (UIElement c in ContentGrid.Children)
                {
                    if (c.GetType() == typeof(Label))
                    {
                        Label myLabel = (Label)c;
                        myLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AAMLabelFontC);
                        myLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.AAMLabelBackColC);
                    }
                    else if (c.GetType() == typeof(TextBox))
                    {
                        TextBox myTextBox = (TextBox)c;
                        myTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.AAMTextBoxBackColC);
                        myTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AAMTextBoxFontC);
                    }
                    else if (c.GetType() == typeof(ComboBox))
                    {
                        ComboBox myComboBox = (ComboBox)c;
                        myComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.AAMComboBoxBackColC);
                        myComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AAMComboBoxFontC);
                    }
                    else if (c.GetType() == typeof(Button))
                    {
                        Button myButton = (Button)c;
                        myButton.Background = new SolidColorBrush(GlobalState.ThemeColors.AAMButtonBackColC);
                        myButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AAMButtonFontC);
                    }
                }
                NewButton.Background = new SolidColorBrush(GlobalState.ThemeColors.AAMButtonBackColC);
                NewButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AAMButtonFontC);
                OkButton.Background = new SolidColorBrush(GlobalState.ThemeColors.AAMButtonBackColC);
                OkButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AAMButtonFontC);

                SaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.AAMButtonBackColC);
                SaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AAMButtonFontC);

                DeleteButton.Background = new SolidColorBrush(GlobalState.ThemeColors.AAMButtonBackColC);
                DeleteButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AAMButtonFontC);

                TitleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AAMCaptionLabelFontC);
                TitleLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.AAMCaptionLabelBackColC);
                DefaultCheckBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AAMCaptionLabelFontC);
                DefaultCheckBox.Background = new SolidColorBrush(GlobalState.ThemeColors.AAMCaptionLabelBackColC);
                ColorPicker.Background = new SolidColorBrush(GlobalState.ThemeColors.AAMComboBoxBackColC);
                ColorPicker.Foreground = new SolidColorBrush(GlobalState.ThemeColors.AAMComboBoxFontC);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
        #endregion
        #region Astrologer Master
        #region Event_Section
        /// <summary>
        /// Start-up order matters. ChangeLanguage fills rm before FillLanguage reads it.
        /// FillSchemes fills colorNos and Style1 before ShowAstrologerDetails indexes them.
        /// FillAstrologerDetails selects the first name silently, so the explicit
        /// ShowAstrologerDetails call is what loads it.
        /// </summary>
        private void Astrologer_Master_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ChangeLanguage();
                FillLanguage();
                SetAstroMasterColor();
                FillSchemes();
                FillAlignment();
                FillAstrologerDetails();

                if (LanguageCombo.SelectedIndex != -1)
                {
                    int languageCode = GlobalState.InstalledLanguageCodes[LanguageCombo.SelectedIndex];
                    ShowAstrologerDetails(AstrologerNameCombo.Text, languageCode);
                }
               
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Deletes every row of the typed name in the selected language. The rows are read first,
        /// and each one is then re-inserted into the user store as a "Del" record with the current
        /// time. A record that is the default for this language is deleted only when exactly one
        /// row matches; otherwise the user gets a message.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string UMode = "Del",UName="";
                DateTime dat = DateTime.Now;
                // Date and time parts are not zero-padded: month 3 and minute 5 come out as "3"
                // and "5". SetDefault uses the padded yyyy/MM/dd HH:mm:ss form instead.
                string strDatTim = dat.Year + "/" + dat.Month + "/" + dat.Day + " " + dat.Hour + ":" + dat.Minute + ":" + dat.Second;
                DataTable dt;
                string strSQL = "";
                // Read before the confirmation box. With no language selected the index is -1, the
                // lookup throws, and the catch shows the message.
                int id = GlobalState.InstalledLanguageCodes[LanguageCombo.SelectedIndex];

                if (MessageBox.Show("Delete this data", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (!IsDefault(AstrologerNameCombo.Text, id))
                    {
                        DBModule.CreateTable("Astrology_Master");

                        // A non-default record is matched by equality under COLLATE NOCASE. The
                        // default branch below matches with LIKE.
                        strSQL = "Select * from [Astrology_Master] where SchLangCode=" + id + " and f3 = '" + SqlText(AstrologerNameCombo.Text) + "' COLLATE NOCASE";

                        // The rows are copied into dt before the delete, so that they can still be
                        // written to the user store afterwards.
                        dt = DBModule.GetDataTable(strSQL, "LeoMaster", true);

                        strSQL = "Delete from [Astrology_Master] where SchLangCode=" + id + " and f3 = '" + SqlText(AstrologerNameCombo.Text) + "' COLLATE NOCASE";
                        DBModule.GetExecuteNonQuery(strSQL, "LeoMaster", true);

                        //Deleted data to be backuped;
                        object[] rowValue = new object[14];
                        // Parameter names @p1 to @p14, in the same order as the columns in the
                        // insert and the slots in rowValue.
                        string[] fieldname1 = new string[14];
                        for (int i = 0; i < 14; i++)
                            fieldname1[i] = "@p" + (i + 1);
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            strSQL = "Insert into [Astrology_Master](SchLangCode,SchLang,category,f2,f3,f4,Value,Modifydate,AOCS,AOFS,IsDefault,DisplayFlag,RecordType,NewName) Values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14)";
                            rowValue[0] = dt.Rows[i]["SchLangCode"];
                            rowValue[1] = dt.Rows[i]["SchLang"];
                            rowValue[2] = dt.Rows[i]["category"];
                            rowValue[3] = dt.Rows[i]["f2"];
                            rowValue[4] = dt.Rows[i]["f3"];
                            rowValue[5] = dt.Rows[i]["f4"];
                            rowValue[6] = dt.Rows[i]["Value"];
                            // Modifydate gets the deletion time rather than the stored value.
                            // RecordType is "Del" and NewName is empty.
                            rowValue[7] = (string)strDatTim;
                            rowValue[8] = dt.Rows[i]["AOCS"];
                            rowValue[9] = dt.Rows[i]["AOFS"];
                            rowValue[10] = dt.Rows[i]["IsDefault"];
                            rowValue[11] = dt.Rows[i]["DisplayFlag"];
                            rowValue[12] = (string)UMode;
                            rowValue[13] = (string)UName;

                            DBModule.GetExecuteNonQuery(strSQL, fieldname1, rowValue, "LeoUser", true, "LeoStar");
                        }
                        // Refreshes the name list (and the ribbon through UpdateRibbonAstrologer),
                        // then reloads the details for the name now in the combo text.
                        FillAstrologerDetails();

                        ShowAstrologerDetails(AstrologerNameCombo.Text.Trim(), id);
                    }
                    else
                    {
                        // The count uses LIKE on the name within this language. The delete below
                        // goes ahead only if the count is exactly 1.
                        string selectQuerry = "select count(*) from Astrology_Master where SchLangCode=" + id + " and "
                             + " f3 like '" + SqlText(AstrologerNameCombo.Text) + "'";
                        object obj = DBModule.GetExecuteScalar(selectQuerry, "LeoMaster", true);
                        if (Convert.ToInt32(obj) == 1)
                        {
                            strSQL = "Select * from [Astrology_Master] where SchLangCode=" + id + " and f3 like '" + SqlText(AstrologerNameCombo.Text) + "'";

                            dt = DBModule.GetDataTable(strSQL, "LeoMaster", true);

                            strSQL = "Delete from [Astrology_Master] where SchLangCode=" + id + " and f3 like '" + SqlText(AstrologerNameCombo.Text) + "'";
                            DBModule.GetExecuteNonQuery(strSQL, "LeoMaster", true);

                            //Deleted data to be backuped;
                            object[] rowValue = new object[14];
                            string[] fieldname1 = new string[14];
                            for (int i = 0; i < 14; i++)
                                fieldname1[i] = "@p" + (i + 1);
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                strSQL = "Insert into [Astrology_Master](SchLangCode,SchLang,category,f2,f3,f4,Value,Modifydate,AOCS,AOFS,IsDefault,DisplayFlag,RecordType,NewName) Values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14)";
                                rowValue[0] = dt.Rows[i]["SchLangCode"];
                                rowValue[1] = dt.Rows[i]["SchLang"];
                                rowValue[2] = dt.Rows[i]["category"];
                                rowValue[3] = dt.Rows[i]["f2"];
                                rowValue[4] = dt.Rows[i]["f3"];
                                rowValue[5] = dt.Rows[i]["f4"];
                                rowValue[6] = dt.Rows[i]["Value"];
                                rowValue[7] = (string)strDatTim;
                                rowValue[8] = dt.Rows[i]["AOCS"];
                                rowValue[9] = dt.Rows[i]["AOFS"];
                                rowValue[10] = dt.Rows[i]["IsDefault"];
                                rowValue[11] = dt.Rows[i]["DisplayFlag"];
                                rowValue[12] = (string)UMode;
                                rowValue[13] = (string)UName;


                                DBModule.GetExecuteNonQuery(strSQL, fieldname1, rowValue, "LeoUser", true, "LeoStar");
                            }
                            FillAstrologerDetails();

                            ShowAstrologerDetails(AstrologerNameCombo.Text.Trim(), id);
                        }
                        else
                            MessageBox.Show("Default footer cannot delete");
                    }

                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
        private void chkboxDefault_CheckedChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                bool status = DefaultCheckBox.IsChecked == true;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Loads the record for the chosen name in the current language. Both combos need a
        /// selection, and the handler returns at once while isChanging is set.
        /// </summary>
        private void cmbName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int schlangcode = 0;
            string s = "";
            try
            {
                
                if (isChanging)
                    return;
                s = "";
                    if (AstrologerNameCombo.SelectedIndex != -1 && LanguageCombo.SelectedIndex != -1)
                    {
                        schlangcode = GlobalState.InstalledLanguageCodes[LanguageCombo.SelectedIndex];

                        s = AstrologerNameCombo.SelectedItem.ToString();
                        // Copies the selection into the combo text, which Save, Delete and reloads
                        // read as the current name.
                        AstrologerNameCombo.Text = s;
                        ShowAstrologerDetails(s, schlangcode);

                    }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Runs for both the colour and the font scheme combo. It returns while isCalc is set,
        /// because SetSchemes reassigns both combos under that flag and would otherwise re-enter
        /// this handler. A list entry without a '#' part makes SetSchemes use the default indexes,
        /// 60 to 63 for colours and 19 to 22 for fonts.
        /// </summary>
        private void cmbSchemes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (isCalc)
                    return;
                if ((ColorSchemeCombo.SelectedItem == null) || (FontSchemeCombo.SelectedItem == null))
                    return; 
                   
                SetSchemes(ColorSchemeCombo.SelectedItem.ToString(), FontSchemeCombo.SelectedItem.ToString());

                UpdateRichTextBox();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        #endregion

        #region User_Defined_Functions
        /// <summary>
        /// Lists the distinct names across all languages whose DisplayFlag is at least
        /// MinDisplayFlag, sorted by name. Index 0 is selected under isChanging, so no details load
        /// here. The ribbon is then asked to reload its categories.
        /// </summary>
        private void FillAstrologerDetails()
        {
            try
            {
                isChanging = true;
                AstrologerNameCombo.ItemsSource = null;
                DataRow[] dr = DBModule.GetDataTable("select distinct f3 from Astrology_Master where DisplayFlag>="+GlobalState.MinDisplayFlag+" order by f3", "LeoMaster", true).Select();
                // The item source is a LINQ projection over the row array, so each item is the f3
                // text.
                AstrologerNameCombo.ItemsSource = dr.Select(r => r["f3"].ToString());

                if (AstrologerNameCombo.Items.Count > 0)
                    AstrologerNameCombo.SelectedIndex = 0;
                isChanging = false;
                UpdateRibbonAstrologer();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Expands the AstroOptConstantStr resource into mAstroOptConstants; needs rm from
        /// ChangeLanguage.
        /// </summary>
        private void FillAstroOptions()
        {
            try
            {
                string[] mstr;
                mstr = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptConstantStr"), ref rm);
                mAstroOptConstants = mstr;

            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Fills the colour scheme and font scheme lists and applies the first of each. Font
        /// schemes are limited to the language codes in InstalledLanguageCodes.
        /// </summary>
        private void FillSchemes()
        {
            try
            {
                // Joins the installed codes into the IN list: codes {0, 5} become "0,5".
                string schStr = string.Join<byte>(",", GlobalState.InstalledLanguageCodes);
                
                // isCalc keeps the index-0 selections below from running
                // cmbSchemes_SelectionChanged.
                isCalc = true;
                FontSchemeCombo.ItemsSource = null;
                ColorSchemeCombo.ItemsSource = null;
                DataRow[] dr1 = DBModule.GetDataTable("select schname from colormaster where DisplayFlag>="+GlobalState.MinDisplayFlag, "LeoMaster",true).Select();
                ColorSchemeCombo.ItemsSource = dr1.Select(r => r["schname"].ToString());
                DataRow[] dr = DBModule.GetDataTable("select schLang, schname from FontMaster where schLangCode in (" + schStr + ") and DisplayFlag>=" + GlobalState.MinDisplayFlag+" order by schlang", "LeoMaster",true).Select();

                // Entries read "schLang - schname". SetSchemes later splits them on " - " to look
                // up the font row.
                FontSchemeCombo.ItemsSource = dr.Select(r => r["schLang"] + " - " + r["schname"]);
                if (ColorSchemeCombo.HasItems)
                    ColorSchemeCombo.SelectedIndex = 0;
                if (FontSchemeCombo.HasItems)
                    FontSchemeCombo.SelectedIndex = 0;

                isCalc = false;
                // isFillAlignment stops the picker handlers while the font list and the palette
                // are rebuilt.
                isFillAlignment = true;
                LineFontCombo.ItemsSource = null;
                LineFontCombo.ItemsSource = ff;

                // Both scheme combos need an item here; an empty list makes SelectedItem null and
                // the call throws into the catch. SetSchemes loads the palette again for the same
                // name.
                FillSchemeColors(ColorSchemeCombo.SelectedItem.ToString());
                SetSchemes(ColorSchemeCombo.SelectedItem.ToString(), FontSchemeCombo.SelectedItem.ToString());
                isFillAlignment = false;

            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Reads the named scheme's palette into colorNos and rebuilds the ColorPicker entries as
        /// (colour, name) pairs. It has no catch of its own, so errors reach the caller's handler.
        /// isFillAlignment covers the Clear and InitializeColors calls, so any selection events
        /// they raise are ignored.
        /// </summary>
        private void FillSchemeColors(string cmbScheme)
        {
            colorNos = Colour_Master.ColorSplitter(DBModule.GetExecuteScalar("select schvalue from colormaster where schname like '" + SqlText(cmbScheme)+"' and DisplayFlag>="+GlobalState.MinDisplayFlag, "LeoMaster",true).ToString());
            KeyValuePair<Color, string>[] p = new KeyValuePair<Color, string>[colorNames.Length];
            for (int i = 0; i < colorNames.Length; i++) p[i] = new KeyValuePair<Color, string>(colorNos[i], colorNames[i]);
            isFillAlignment = true;
            this.ColorPicker.Clear();
            this.ColorPicker.InitializeColors(p);
            isFillAlignment = false;
        }
        /// <summary>
        /// The order Left, Right, Center matches TextAlign's codes 0, 1 and 2, so
        /// AlignmentCombo.SelectedIndex can be stored as the alignment code directly.
        /// </summary>
        private void FillAlignment()
        {
            isFillAlignment = true;
            string[] al = new string[3] { "Left", "Right", "Center" };
            AlignmentCombo.ItemsSource = null;
            AlignmentCombo.ItemsSource = al;
            isFillAlignment = false;
        }
        #endregion
        #region Event_Functions

        /// <summary>
        /// Clears the name and the first three line boxes and puts focus on the name, ready for a
        /// new entry.
        /// </summary>
        private void pbtnNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AstrologerNameCombo.Text = "";
                Line1TextBox.Text = "";
                Line2TextBox.Text = "";
                Line3TextBox.Text = "";
                AstrologerNameCombo.Focus();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Closes the screen by removing this control from the nearest ancestor Panel.
        /// </summary>
        private void pbtnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
      
        /// <summary>
        /// Saves the typed name for the selected language. If no category 1 row exists yet it
        /// inserts one; otherwise, after a second confirmation, it updates that row. Either way a
        /// copy goes to the user store as an "Add" or "Upd" record, and the saved record is
        /// reloaded.
        /// </summary>
        private void pbtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int languageCode = GlobalState.InstalledLanguageCodes[LanguageCombo.SelectedIndex];
                string schLang = GlobalState.IntToLanguageName(languageCode);
                int isDefault = 0;
                if (DefaultCheckBox.IsChecked == true)
                    isDefault = 1;
                else
                    isDefault = 0;

                string TName = AstrologerNameCombo.Text.Trim(),Line1=Line1TextBox.Text,Line2=Line2TextBox.Text,Line3=Line3TextBox.Text;
                // Alignment codes joined by commas: all lines centred give "2,2,2,2".
                string alignments = alignLine1 + "," + alignLine2 + "," + alignLine3 + "," + alignLine4;
                // Scheme name followed by the four colour indexes, e.g. a scheme "Classic" with
                // the default indexes gives "Classic#60#61#62#63". SetSchemes splits this on '#'.
                string colorScheme = ColorSchemeCombo.SelectedItem.ToString() + "#" + Line1Scheme + "#" + Line2Scheme + "#" + Line3Scheme + "#" + Line4Scheme;
                // Same layout for fonts, e.g. "English - Standard#19#20#21#22". The first part
                // keeps the " - " that SetSchemes splits again.
                string fontScheme = FontSchemeCombo.SelectedItem.ToString() + "#" + Line1FontStyle + "#" + Line2FontStyle + "#" + Line3FontStyle + "#" + Line4FontStyle;
                string UMode = "Add", UName = "";

                if (TName.Length > 0)
                {
                    if (MessageBox.Show("Are you sure you want to save this Astrologer Data?", "Save", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        System.Text.StringBuilder af = new System.Text.StringBuilder();
                        af.Append(Line1 + "*#*");
                        af.Append(Line2 + "*#*");
                        af.Append(Line3 + "*#*");
                        af.Append(Line4TextBox.Text + "*#*");

                        DBModule.CreateTable("Astrology_Master");
                        // Looks only for the category 1 row of this name in this language, matched
                        // with LIKE. A null result means the name is new here.
                        string strSQLd = "select value from Astrology_Master where category=1 and SchLangCode=" + languageCode+" and  f3 like '"+SqlText(TName)+"'";
                        object obj = DBModule.GetExecuteScalar(strSQLd, "LeoMaster", true);

                        object[] rowValue = new object[12];
                        String[] fieldname = new string[12];
                        for (int i = 0; i < 12; i++)
                            fieldname[i] = "@p" + (i + 1);

                        // For a new entry, the first record of a name in any language becomes the
                        // default even if the box is unchecked, because HasRecords does not filter
                        // by language.
                        if (obj == null)
                        {
                            int isDefaultTemp;
                            if (!HasRecords(TName))
                                isDefaultTemp = 1;
                            else
                                isDefaultTemp = isDefault;

                            // The new row gets category 1, f4 of 0 and MinPrintFlag as its
                            // DisplayFlag.
                            strSQLd = "Insert into [Astrology_Master](SchLangCode,SchLang,category,f2,f3,f4,Value,Modifydate,AOCS,AOFS,IsDefault,DisplayFlag) Values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)";
                            rowValue[0] = (int)languageCode;
                            rowValue[1] = (string)schLang;
                            rowValue[2] = 1;
                            rowValue[3] = (string)alignments;
                            rowValue[4] = (string)TName;
                            rowValue[5] = 0; rowValue[6] = (string)af.ToString();
                            rowValue[7] = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
                            rowValue[8] = (string)colorScheme;
                            rowValue[9] = (string)fontScheme;
                            rowValue[10] = (int)isDefaultTemp;
                            rowValue[11] = GlobalState.MinPrintFlag;
                            DBModule.GetExecuteNonQuery(strSQLd, fieldname, rowValue, "LeoMaster",true);
                            // SetDefault returns 1 on success and 0 on failure. That result, not
                            // the box state, is what the user-store copy records as IsDefault.
                            if (isDefault == 1)
                                isDefaultTemp = SetDefault(TName, languageCode);
                            

                            //To Save in USER DB
                            
                                rowValue = new object[14];
                                fieldname = new string[14];
                                for (int i = 0; i < 14; i++)
                                    fieldname[i] = "@p" + (i + 1);

                                strSQLd = "Insert into [Astrology_Master](SchLangCode,SchLang,category,f2,f3,f4,Value,Modifydate,AOCS,AOFS,IsDefault,DisplayFlag,RecordType,NewName) Values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14)";
                                rowValue[0] = (int)languageCode;
                                rowValue[1] = (string)schLang;
                                rowValue[2] = 1;
                                rowValue[3] = (string)alignments;
                                rowValue[4] = (string)TName;
                                rowValue[5] = 0; rowValue[6] = (string)af.ToString();
                                rowValue[7] = System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day + " " + System.DateTime.Now.Hour + ":" + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second;
                                rowValue[8] = (string)colorScheme;
                                rowValue[9] = (string)fontScheme;
                                rowValue[10] = (int)isDefaultTemp;
                                rowValue[11] = GlobalState.MinPrintFlag; rowValue[12] = (string)UMode;
                                rowValue[13] = (string)UName;

                                DBModule.GetExecuteNonQuery(strSQLd, fieldname, rowValue, "LeoUser", true, "LeoStar");
                           
                            FillAstrologerDetails();
                        }
                        else if (MessageBox.Show("Already Exit, Overwrite it?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // In the overwrite branch, a checked box sets the default. An
                            // unchecked box keeps an existing default flag, so an overwrite never
                            // clears IsDefault.
                            UMode = "Upd";
                            int isDefaultTemp;
                            if (isDefault == 1)
                                isDefaultTemp = isDefault;
                            else if (IsDefault(TName, languageCode))
                                isDefaultTemp = 1;
                            else
                                isDefaultTemp = isDefault;

                            // The parameters are named, not ordered: @p1 is the name and is used
                            // only in the WHERE clause, @p10 is category 1 and @p11 is the
                            // language code, as filled below.
                            strSQLd = "Update [Astrology_Master] Set  SchLang=@p2,f2=@p3,f4=@p4,[value]=@p5,ModifyDate=@p6,AOCS=@p7,AOFS=@p8,IsDefault=@p9  where category=@p10 and SchLangCode=@p11 and f3 like @p1";
                            fieldname = new string[11];
                            for (int i = 0; i < 11; i++) fieldname[i] = "@p" + (i + 1);
                            rowValue[0] = (string)TName;
                            rowValue[1] = (string)schLang;
                            rowValue[2] = (string)alignments;
                            rowValue[3] = 0;
                            rowValue[4] = (string)af.ToString();
                            rowValue[5] = System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day + " " + System.DateTime.Now.Hour + ":" + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second;
                            rowValue[6] = (string)colorScheme;
                            rowValue[7] = (string)fontScheme;
                            rowValue[8] = (int)isDefaultTemp;
                            rowValue[9] = 1;
                            rowValue[10] = languageCode;
                            DBModule.GetExecuteNonQuery(strSQLd, fieldname, rowValue, "LeoMaster", true);
                            // Same as for a new entry: the other languages of the name lose the
                            // default, and this language keeps it.
                            if (isDefault == 1)
                                isDefaultTemp = SetDefault(TName, languageCode);
                            rowValue = new object[14];
                            fieldname = new string[14];
                            for (int i = 0; i < 14; i++)
                                fieldname[i] = "@p" + (i + 1);
                            strSQLd = "Insert into [Astrology_Master](SchLangCode,SchLang,category,f2,f3,f4,Value,Modifydate,AOCS,AOFS,IsDefault,DisplayFlag,RecordType,NewName) Values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14)";
                            rowValue[0] = (int)languageCode;
                            rowValue[1] = (string)schLang;
                            rowValue[2] = 1;
                            rowValue[3] = (string)alignments;
                            rowValue[4] = (string)TName;
                            rowValue[5] = 0; rowValue[6] = (string)af.ToString();
                            rowValue[7] = System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day + " " + System.DateTime.Now.Hour + ":" + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second;
                            rowValue[8] = (string)colorScheme;
                            rowValue[9] = (string)fontScheme;
                            rowValue[10] = (int)isDefaultTemp;
                            rowValue[11] = GlobalState.MinPrintFlag;
                            rowValue[12] = (string)UMode;
                            rowValue[13] = (string)UName;

                            DBModule.GetExecuteNonQuery(strSQLd, fieldname, rowValue, "LeoUser", true, "LeoStar");
                            FillAstrologerDetails();
                        }
                        // isChanging stops the SelectedItem assignment from loading the record a
                        // second time through cmbName_SelectionChanged.
                        isChanging = true;
                        ShowAstrologerDetails(TName, languageCode);
                        AstrologerNameCombo.SelectedItem=TName;
                        isChanging = false;
                    }
                }
                else
                {
                    MessageBox.Show("Astrologer Name is Blank", "Error");
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Makes one language's record of a name the default. The first update clears IsDefault and
        /// f4 for that name in every language; the second sets IsDefault for the given language. In
        /// the reverse order the second update would wipe out the new flag. It returns 1 when both
        /// updates ran and 0 after an error.
        /// </summary>
        private int SetDefault(string strLine1, int schLangCode)
        {
           
            try
            {
               
                string selectQuerry;
                DateTime dat = DateTime.Now;
                selectQuerry = "Update [Astrology_Master] Set f4=0,[IsDefault]=" + 0 + ",ModifyDate='" + dat.ToString("yyyy/MM/dd HH:mm:ss") + "' where  f3 like '" + SqlText(strLine1) + "'";
                DBModule.GetExecuteNonQuery(selectQuerry, "LeoMaster", true);
                selectQuerry = "Update [Astrology_Master] Set f4=0,[IsDefault]=" + 1 + ",ModifyDate='" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "' where SchLangCode=" + schLangCode + " and  f3 like '" + SqlText(strLine1) + "'";
                DBModule.GetExecuteNonQuery(selectQuerry, "LeoMaster", true);

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
                return 0;
            }
        }

        
        #endregion

        /// <summary>
        /// Fills the language list in InstalledLanguageNameIndexes order and selects the entry whose
        /// InstalledLanguageCodes value equals LanguageCode. The two arrays must line up index by
        /// index.
        /// </summary>
        internal void FillLanguage()
        {
            try
            {

                LanguageCombo.ItemsSource = null;
                // Language names from the resource, looked up by each entry of
                // InstalledLanguageNameIndexes.
                string[] LangStr = GlobalState.ExpandTemplateSegments(rm.GetString("LanguageStr"), ref rm);
                string[] lan1;
                lan1 = new string[GlobalState.InstalledLanguageNameIndexes.Length];

                for (int i = 0; i < GlobalState.InstalledLanguageNameIndexes.Length; i++)
                {
                    // LangStr is indexed by the code, so every code in InstalledLanguageNameIndexes must be a
                    // valid index into the resource list.
                    lan1[i] = LangStr[GlobalState.InstalledLanguageNameIndexes[i]].TrimStart();
                }
                IEnumerable<string> lan;
                lan = lan1.Select(a => a);

                LanguageCombo.ItemsSource = lan;

                // Clearing ItemsSource above reset the selection, so if no code equals
                // LanguageCode the index stays -1. With duplicate codes, the last one wins.
                for (int i = 0; i < GlobalState.InstalledLanguageCodes.Length; i++)
                    if (GlobalState.InstalledLanguageCodes[i] == LanguageCode)
                        LanguageCombo.SelectedIndex = i;
              
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Applies the theme font families and the sizes chosen in ChangeLanguage. As in
        /// SetAstroMasterColor, the loop matches the direct children by exact type, and the named
        /// controls follow. Labels and buttons take the title size; text boxes and combos take the
        /// field size.
        /// </summary>
        private void SetAstroMasterFont()
        {
            try
            {
                FontLabel.FontFamily = GlobalState.ThemeColors.AAMTitleFontFamilyC;
                FontLabel.FontSize = AstroMasterTitleFontSize;
                foreach (UIElement c in ContentGrid.Children)
                {
                    if (c.GetType() == typeof(Label))
                    {
                        Label myLabel = (Label)c;
                        myLabel.FontFamily = GlobalState.ThemeColors.AAMLabelFontFamilyC;
                        myLabel.FontSize = AstroMasterTitleFontSize;
                    }
                    else if (c.GetType() == typeof(TextBox))
                    {
                        TextBox myTextBox = (TextBox)c;
                        myTextBox.FontFamily = GlobalState.ThemeColors.AAMTextBoxFontFamilyC;
                        myTextBox.FontSize = AstroMasterFMFontSize;
                    }
                    else if (c.GetType() == typeof(ComboBox))
                    {
                        ComboBox myComboBox = (ComboBox)c;
                        myComboBox.FontFamily = GlobalState.ThemeColors.AAMTextBoxFontFamilyC;
                        myComboBox.FontSize = AstroMasterFMFontSize;
                    }
                    else if (c.GetType() == typeof(Button))
                    {
                        Button myButton = (Button)c;
                        myButton.FontFamily = GlobalState.ThemeColors.AAMButtonFontFamilyC;
                        myButton.FontSize = AstroMasterTitleFontSize;
                    }
                }
                TitleLabel.FontFamily = GlobalState.ThemeColors.AAMTitleFontFamilyC;
                TitleLabel.FontSize = AstroMasterTitleFontSize;
                // Language codes 5 and 13 each get their own family for the language list; all
                // other codes share a third.
                if (LanguageCode != 13 && LanguageCode != 5)
                    LanguageCombo.FontFamily = new System.Windows.Media.FontFamily("Arial Unicode MS");
                else if (LanguageCode == 5)
                    LanguageCombo.FontFamily = new System.Windows.Media.FontFamily("UnicodeTelugu");
                else
                    LanguageCombo.FontFamily = new System.Windows.Media.FontFamily("BhashitaComplex");

                LanguageCombo.FontSize = AstroMasterFMFontSize;
                FontLanguageLabel.FontFamily = GlobalState.ThemeColors.AAMLabelFontFamilyC;
                FontLanguageLabel.FontSize = AstroMasterTitleFontSize;
                DefaultCheckBox.FontFamily = GlobalState.ThemeColors.AAMLabelFontFamilyC;
                DefaultCheckBox.FontSize = AstroMasterTitleFontSize;
                ColorSchemeCombo.FontFamily = GlobalState.ThemeColors.AAMTextBoxFontFamilyC;
                ColorSchemeCombo.FontSize = AstroMasterFMFontSize;
                FontSchemeCombo.FontFamily = GlobalState.ThemeColors.AAMTextBoxFontFamilyC;
                FontSchemeCombo.FontSize = AstroMasterFMFontSize;
                AstrologerNameCombo.FontFamily = GlobalState.ThemeColors.AAMTextBoxFontFamilyC;
                AstrologerNameCombo.FontSize = AstroMasterFMFontSize;
                AlignmentCombo.FontFamily = GlobalState.ThemeColors.AAMTextBoxFontFamilyC;
                AlignmentCombo.FontSize = AstroMasterFMFontSize;
                AlignmentLabel.FontFamily = GlobalState.ThemeColors.AAMTextBoxFontFamilyC;
                AlignmentLabel.FontSize = AstroMasterFMFontSize;

                NewButton.FontFamily = GlobalState.ThemeColors.AAMPushButtonFontFamilyC;
                NewButton.FontSize = AstroMasterTitleFontSize;
                OkButton.FontFamily = GlobalState.ThemeColors.AAMPushButtonFontFamilyC;
                OkButton.FontSize = AstroMasterTitleFontSize;
                SaveButton.FontFamily = GlobalState.ThemeColors.AAMPushButtonFontFamilyC;
                SaveButton.FontSize = AstroMasterTitleFontSize;
                DeleteButton.FontFamily = GlobalState.ThemeColors.AAMPushButtonFontFamilyC;
                DeleteButton.FontSize = AstroMasterTitleFontSize;
        
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
        /// <summary>
        /// Reads an option string of the form "key:value;key:value". Only the first entry is used:
        /// its value after ':' is parsed as an integer, and any non-zero value checks the default
        /// box. "a:1;b:0" checks it; "a:0" clears it.
        /// </summary>
        private void SetAstroOptions(string sIn)
        {
            try
            {
                string[] lAstroOpt = sIn.Split(';');
                isCalc = true;
                    for (int j = 0; j < lAstroOpt.Length; j++)
                    {
                        if (j == 0)
                            DefaultCheckBox.IsChecked = Convert.ToBoolean(Convert.ToInt32(lAstroOpt[j].Split(':')[1]));
                    }
                isCalc = false;

            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Puts the localized texts on the labels and buttons, then applies the fonts.
        /// AstrologerMasterStr must expand to at least ten segments (indexes 0 to 9), and
        /// AstroOptStringsNm to at least twelve, since index 11 is the check box text.
        /// </summary>
        private void SetLanguageChanges()
        {
            try
            {
                string[] strArray;
                strArray = GlobalState.ExpandTemplateSegments(rm.GetString("AstrologerMasterStr"), ref rm);
                TitleLabel.Content = strArray[0];
                SchemeLabel.Content = strArray[1];
                ColorLabel.Content = strArray[2];
                LineTextLabel.Content = strArray[3];
                LineLabel3.Content = strArray[4];

                NewButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("New"), ref rm)[0];
                SaveButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Save"), ref rm)[0];
                DeleteButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Delete"), ref rm)[0];
                PreviewLabel.Content = strArray[5];

                OkButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("OK"), ref rm)[0];
                string[] lFontSchemestr = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptStringsNm"), ref rm);
                DefaultCheckBox.Content = lFontSchemestr[11];
                ColorSchemeLabel.Content = strArray[6];
                FontSchemeItemLabel.Content = strArray[7];
                FontLabel.Content = strArray[8];
                LineLabel4.Content = strArray[9];
                FontLanguageLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("FMLang"), ref rm)[0];
                SetAstroMasterFont();

            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Turns the stored scheme strings into the per-line indexes, then resolves the palette
        /// colours and font slots and applies them to the four text boxes. A stored value carries
        /// four indexes after the name; a plain name gives the defaults. The combos and pickers are
        /// set under isCalc and isFillAlignment, so their handlers stay quiet.
        /// </summary>
        private void SetSchemes(string schName, string fontName)
        {
            try
            {
                // "Classic#60#61#62#63" splits into the name at index 0 and the colour indexes at
                // 1 to 4.
                string[] spl = schName.Split('#');
                string[] spl1 = fontName.Split('#');
                if (spl.Length > 2)
                {
                    Line1Scheme = Convert.ToInt32(spl[1]);
                    Line2Scheme = Convert.ToInt32(spl[2]);
                    Line3Scheme = Convert.ToInt32(spl[3]);
                    Line4Scheme = Convert.ToInt32(spl[4]);
                }
                else
                {
                    Line1Scheme = 60;
                    Line2Scheme = 61;
                    Line3Scheme = 62;
                    Line4Scheme = 63;
                }
                if (spl1.Length > 2)
                {
                    Line1FontStyle = Convert.ToInt32(spl1[1]);
                    Line2FontStyle = Convert.ToInt32(spl1[2]);
                    Line3FontStyle = Convert.ToInt32(spl1[3]);
                    Line4FontStyle = Convert.ToInt32(spl1[4]);
                }
                else
                {
                    Line1FontStyle = 19;
                    Line2FontStyle = 20;
                    Line3FontStyle = 21;
                    Line4FontStyle = 22;
                }
                // Reloads the palette for the scheme name before colorNos is indexed below.
                FillSchemeColors(spl[0]);
                
                isCalc = true;
                ColorSchemeCombo.SelectedItem = spl[0];
                isCalc = false;
                isFillAlignment = true;
                ColorPicker.SelectedIndex = Line1Scheme;
                isFillAlignment = false;
                Line1Color = colorNos[Line1Scheme];
                Line2Color = colorNos[Line2Scheme];
                Line3Color = colorNos[Line3Scheme];
                Line4Color = colorNos[Line4Scheme];
                Line1TextBox.Foreground = new SolidColorBrush(Line1Color);
                Line2TextBox.Foreground = new SolidColorBrush(Line2Color);
                Line3TextBox.Foreground = new SolidColorBrush(Line3Color);
                Line4TextBox.Foreground = new SolidColorBrush(Line4Color);
                string[] temp;
                // Splits "English - Standard" into the language and the scheme name for the
                // Fontmaster lookup, so the text must contain " - ".
                temp = spl1[0].Split(new string[]{" - "},StringSplitOptions.None);
                object schemeFont;
                schemeFont = DBModule.GetExecuteScalar("select Schval from Fontmaster where schlang like '" + SqlText(temp[0]) + "' and Schname like '" + SqlText(temp[1]) + "' and DisplayFlag>="+GlobalState.MinDisplayFlag, "LeoMaster",true);
                // When no matching font row is visible, the English "Standard" row is used
                // instead.
                if (schemeFont == null)
                {
                    fontName = "English-Standard";
                    schemeFont = DBModule.GetExecuteScalar("select Schval from Fontmaster where schlang like 'English' and Schname like 'Standard' and DisplayFlag>="+GlobalState.MinDisplayFlag, "LeoMaster",true);
                }
                string schemeFontString = schemeFont.ToString();
                // Style1 is rebuilt from the scheme's Schval, so every LineNFontStyle index must
                // lie within the parsed slots.
                Style1 = GlobalState.ParseFontSlots(schemeFontString);

                isFillAlignment = true;
                LineFontCombo.SelectedIndex = Line1FontStyle;
                isFillAlignment = false;
                isCalc = true;
                FontSchemeCombo.SelectedItem = spl1[0];
                isCalc = false;
                style1 = Style1[Line1FontStyle];
                style2 = Style1[Line2FontStyle];
                style3 = Style1[Line3FontStyle];
                style4 = Style1[Line4FontStyle];
                SetTextBoxFont(Line1TextBox, style1);
                SetTextBoxFont(Line2TextBox, style2);
                SetTextBoxFont(Line3TextBox, style3);
                SetTextBoxFont(Line4TextBox, style4);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Copies the family, size and weight of a font definition to a text box. Face and
        /// decorations are applied only in the preview.
        /// </summary>
        private void SetTextBoxFont(TextBox m, FontDefinition z)
        {
            try
            {
                m.FontFamily = z.Family;
                m.FontSize = z.Size;
                m.FontWeight = z.Spec.styleWeight;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Loads the first row for this name and language, matched with LIKE and limited by
        /// DisplayFlag. It fills the line boxes, the default box, the alignments and the schemes,
        /// then redraws the preview. With no row, the boxes are cleared and the defaults applied.
        /// Either way colorNos and Style1 must already be filled by FillSchemes.
        /// </summary>
        private void ShowAstrologerDetails(string TName, int schLangCode)
        {
            try
            {
                string strSQLd = "select  * from Astrology_Master where SchLangCode=" + schLangCode + " and f3 like '" + SqlText(TName)+"' and DisplayFlag>="+GlobalState.MinDisplayFlag + " order by f3";
                DataTable dt = DBModule.GetDataTable(strSQLd, "LeoMaster", true);
                string display = "";
                if (dt.Rows.Count < 1)
                {
                    Line1TextBox.Text = "";
                    Line2TextBox.Text = "";
                    Line3TextBox.Text = "";
                    Line4TextBox.Text = "";
                    isFillAlignment = true;
                    // Defaults: every line centred (code 2), colours 60 to 63, font slots 19 to 22
                    // — the same fallbacks SetSchemes uses.
                    alignLine1 = 2; alignLine2 = 2; alignLine3 = 2; alignLine4 = 2;
                    Line1Scheme = 60; Line2Scheme = 61; Line3Scheme = 62; Line4Scheme = 63;
                    Line1FontStyle = 19; Line2FontStyle = 20; Line3FontStyle = 21; Line4FontStyle = 22;
                    AlignmentCombo.SelectedIndex = alignLine1;
                    ColorPicker.SelectedIndex = Line1Scheme;
                    LineFontCombo.SelectedIndex = Line1FontStyle;
                    isFillAlignment = false;
                    Line1Color = colorNos[Line1Scheme]; Line2Color = colorNos[Line2Scheme]; Line3Color = colorNos[Line3Scheme]; Line4Color = colorNos[Line4Scheme];
                    Line1TextBox.Foreground = new SolidColorBrush(Line1Color);
                    Line2TextBox.Foreground = new SolidColorBrush(Line2Color);
                    Line3TextBox.Foreground = new SolidColorBrush(Line3Color);
                    Line4TextBox.Foreground = new SolidColorBrush(Line4Color);
                    style1 = Style1[Line1FontStyle]; style2 = Style1[Line2FontStyle]; style3 = Style1[Line3FontStyle]; style4 = Style1[Line4FontStyle];
                    SetTextBoxFont(Line1TextBox, style1);
                    SetTextBoxFont(Line2TextBox, style2);
                    SetTextBoxFont(Line3TextBox, style3);
                    SetTextBoxFont(Line4TextBox, style4);
                    DefaultCheckBox.IsChecked = false;
                    UpdateRichTextBox();
                    return;
                }
                else
                {
                    display = dt.Rows[0]["value"].ToString();
                     string[] temp3 =dt.Rows[0]["f2"].ToString().Split(',');

                     Byte lc =Convert.ToByte( dt.Rows[0]["SchLangCode"]);
                     // Moves the language combo to the row's language code; a code not installed
                     // gives -1.
                     LanguageCombo.SelectedIndex =Array.IndexOf(GlobalState.InstalledLanguageCodes,lc);

                     int isDefault = Convert.ToInt32(dt.Rows[0]["IsDefault"]);
                     if (isDefault == 1)
                     {
                         DefaultCheckBox.IsChecked = true;
                     }
                     else
                     {
                         DefaultCheckBox.IsChecked = false;
                     }

                    // isCalc stops TextBoxes_TextChanged from redrawing once per box. The preview
                    // strings are set in one step by UpdateRichTextBoxString below.
                    isCalc = true;
                    string lstr = display;
                    // "A*#*B*#**#**#*" splits into "A", "B", "", "" and a trailing empty part. At
                    // least four parts are needed.
                    String[] strLine = lstr.Split(new string[]{"*#*"},StringSplitOptions.None);
                    Line1TextBox.Text = strLine[0];
                    string name1 = string.Empty;
                    name1 = strLine[1];
                    Line2TextBox.Text = name1.ToString();
                    Line3TextBox.Text = strLine[2];
                    Line4TextBox.Text = strLine[3];
                    isCalc = false;
                    alignLine1 = Convert.ToInt32(temp3[0]);
                    alignLine2 = Convert.ToInt32(temp3[1]);
                    alignLine3 = Convert.ToInt32(temp3[2]);
                    alignLine4 = Convert.ToInt32(temp3[3]);
                    isFillAlignment = true;
                    AlignmentCombo.SelectedIndex = alignLine1;
                    isFillAlignment = false;
                    // AOCS and AOFS hold the strings Save built, so the stored indexes replace the
                    // current ones here.
                    SetSchemes(dt.Rows[0]["AOCS"].ToString(), dt.Rows[0]["AOFS"].ToString());
                    UpdateRichTextBoxString(Line1TextBox.Text, Line2TextBox.Text, Line3TextBox.Text, Line4TextBox.Text);
                    UpdateRichTextBox();
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Copies all four boxes into the preview strings and redraws. It returns while isCalc is
        /// set.
        /// </summary>
        private void TextBoxes_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (isCalc)
                    return;
                strLine1 = Line1TextBox.Text;
                strLine2 = Line2TextBox.Text;
                strLine3 = Line3TextBox.Text;
                strLine4 = Line4TextBox.Text;
                UpdateRichTextBox();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Asks the nearest LeoPrintingOpt ancestor to reload its categories; does nothing when the
        /// control is not hosted inside one.
        /// </summary>
        private void UpdateRibbonAstrologer()
        {
            LeoPrintingOpt l;
            l = ArrayHelpers.FindAncestor<LeoPrintingOpt>(this);
            if (l != null)
            {
                l.LoadCategories();
            }
        }
        private void UpdateRichTextBox_Old()
        {
            try
            {
                FlowDocument myFlowDocument = new FlowDocument();

                Paragraph myParagraph1 = new Paragraph();
                myParagraph1.TextAlignment = System.Windows.TextAlignment.Center;
                myParagraph1.Foreground = new SolidColorBrush(Line1Color);
                GlobalState.ApplyFontToParagraph(myParagraph1, style1);
                myParagraph1.Inlines.Add(new Run(strLine1));
                myParagraph1.Margin = new Thickness(0);
                myFlowDocument.Blocks.Add(myParagraph1);

                TextRange myTextRange = new TextRange(myFlowDocument.ContentEnd, myFlowDocument.ContentEnd);
                myTextRange.Text ="\n"+ strLine2;
                GlobalState.ApplyFontToTextRange(myTextRange, style2);
                myTextRange.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(Line2Color));

                myTextRange = new TextRange(myFlowDocument.ContentEnd, myFlowDocument.ContentEnd);
                myTextRange.Text="\n"+strLine3;
                GlobalState.ApplyFontToTextRange(myTextRange, style3);
                myTextRange.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(Line3Color));

                myTextRange = new TextRange(myFlowDocument.ContentEnd, myFlowDocument.ContentEnd);
                myTextRange.Text="\n"+strLine4;
                GlobalState.ApplyFontToTextRange(myTextRange, style4);
                myTextRange.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(Line4Color));
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }
        private void UpdateRichTextBox()
        {
            try
            {
                PreviewGrid.Children.Clear();

                int i = 0;
                if (strLine1 != "")
                {
                    ++i;
                    System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                    tb.Text = strLine1;
                    tb.TextAlignment = TextAlign(alignLine1);
                    tb.Foreground = new SolidColorBrush(Line1Color);
                    tb.FontFamily = style1.Family;
                    tb.FontSize = style1.Size;
                    tb.FontStyle = style1.Spec.styleFace;
                    tb.FontWeight = style1.Spec.styleWeight;
                    tb.TextDecorations = style1.Spec.styleDecoration;
                    Grid.SetRow(tb, i - 1);
                    PreviewGrid.Children.Add(tb);
                }
                if (strLine2 != "")
                {
                    ++i;
                    System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                    tb.Text = strLine2;
                    tb.TextAlignment = TextAlign(alignLine2);
                    tb.Foreground = new SolidColorBrush(Line2Color);
                    tb.FontFamily = style2.Family;
                    tb.FontSize = style2.Size;
                    tb.FontStyle = style2.Spec.styleFace;
                    tb.FontWeight = style2.Spec.styleWeight;
                    tb.TextDecorations = style2.Spec.styleDecoration;
                    Grid.SetRow(tb, i - 1);
                    PreviewGrid.Children.Add(tb);
                }
                if (strLine3 != "")
                {
                    ++i;
                    System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                    tb.Text = strLine3;
                    tb.TextAlignment = TextAlign(alignLine3);
                    tb.Foreground = new SolidColorBrush(Line3Color);
                    tb.FontFamily = style3.Family;
                    tb.FontSize = style3.Size;
                    tb.FontStyle = style3.Spec.styleFace;
                    tb.FontWeight = style3.Spec.styleWeight;
                    tb.TextDecorations = style3.Spec.styleDecoration;
                    Grid.SetRow(tb, i - 1);
                    PreviewGrid.Children.Add(tb);
                }
                if (strLine4 != "")
                {
                    System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                    tb.Text = strLine4;
                    tb.TextAlignment = TextAlign(alignLine4);
                    tb.Foreground = new SolidColorBrush(Line4Color);
                    tb.FontFamily = style4.Family;
                    tb.FontSize = style4.Size;
                    tb.FontStyle = style4.Spec.styleFace;
                    tb.FontWeight = style4.Spec.styleWeight;
                    tb.TextDecorations = style4.Spec.styleDecoration;
                    Grid.SetRow(tb, i);
                    PreviewGrid.Children.Add(tb);
                }
                if (PreviewGrid.Children.Count == 0)
                {
                    PreviewRichTextBox.Visibility = System.Windows.Visibility.Visible;
                    PreviewViewbox.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    PreviewRichTextBox.Visibility = System.Windows.Visibility.Collapsed;
                    PreviewViewbox.Visibility = System.Windows.Visibility.Visible;
                }


            }
            catch (Exception ex) { MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name); }
        }

        /// <summary>
        /// Maps a stored alignment code to a TextAlignment: 0 Left, 1 Right, 2 Center. Any other
        /// value, -1 included, gives Left.
        /// </summary>
        private TextAlignment TextAlign(int j)
        {
            TextAlignment ta = TextAlignment.Left;

            if (j == 0)
                ta = System.Windows.TextAlignment.Left;
            else if (j == 1)
                ta = System.Windows.TextAlignment.Right;
            else if (j == 2)
                ta = System.Windows.TextAlignment.Center;
            return ta;
        }

        /// <summary>
        /// Sets the preview strings without redrawing; the caller calls UpdateRichTextBox
        /// afterwards.
        /// </summary>
        private void UpdateRichTextBoxString(string strL1,string strL2, string strL3,string strL4)
        {
            strLine1 = strL1;
            strLine2 = strL2;
            strLine3 = strL3;
            strLine4 = strL4;
        }
        /// <summary>
        /// True when any row of any language has this name, matched with LIKE.
        /// </summary>
        private bool IsRecordExist(string TName)
        {
            bool isRecordExist = false;
            string selectQuerry = "select value from Astrology_Master where  f3 like '" + SqlText(TName)+"'";
            object obj = DBModule.GetExecuteScalar(selectQuerry, "LeoMaster", true);
            if (obj != null)
                isRecordExist = true;
            return isRecordExist;
        }

        /// <summary>
        /// True when any row of any language has this name. Save uses it to make a name's first
        /// record the default.
        /// </summary>
        private bool HasRecords(string c)
        {
            bool tmpbool = false;
            string selectQuerry = "select value from Astrology_Master where f3 like '" + SqlText(c)+"'";
            object obj = DBModule.GetExecuteScalar(selectQuerry, "LeoMaster", true);
            if (obj != null)
            {
                tmpbool = true;
            }
            return tmpbool;
        }

        /// <summary>
        /// True when this name has a row in this language with IsDefault set to 1.
        /// </summary>
        private bool IsDefault(string strLine1, int schlangcode)
        {
            bool strDefault = false;
            String selectQuerry;
            selectQuerry = "select value from Astrology_Master where IsDefault=1 and SchLangCode=" + schlangcode + " and  f3 like '" + SqlText(strLine1) + "'";
            object obj;
            obj = DBModule.GetExecuteScalar(selectQuerry, "LeoMaster", true);
            if (obj != null)
                strDefault = true;
            else
                strDefault = false;
            return strDefault;
        }

        /// <summary>
        /// Doubles single quotes so that a value can sit inside a quoted SQL literal: "it's"
        /// becomes "it''s". A null value gives the empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            if (value == null)
                return "";
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Stores the chosen alignment for the line that has focus, then redraws. It returns while
        /// isFillAlignment is set, which stops programmatic selections from being written back.
        /// </summary>
        private void cmbAlign1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFillAlignment)
                return;

            if (alignChange == 1)
            {
                alignLine1 = AlignmentCombo.SelectedIndex;
            }
            else if (alignChange == 2)
            {
                alignLine2 = AlignmentCombo.SelectedIndex;
            }
            else if (alignChange == 3)
            {
                alignLine3 = AlignmentCombo.SelectedIndex;
            }
            else if (alignChange == 4)
            {
                alignLine4 = AlignmentCombo.SelectedIndex;
            }
            UpdateRichTextBox();
        }
  
        private void txtLine1_GotFocus(object sender, RoutedEventArgs e)
        {
            alignChange = 1;
            isFillAlignment = true;
            AlignmentCombo.SelectedIndex = alignLine1;
            ColorPicker.SelectedIndex = Line1Scheme;
            LineFontCombo.SelectedIndex = Line1FontStyle;
            isFillAlignment = false;
        }

        private void txtLine2_GotFocus(object sender, RoutedEventArgs e)
        {
            alignChange = 2;
            isFillAlignment = true;
            AlignmentCombo.SelectedIndex = alignLine2;
            ColorPicker.SelectedIndex = Line2Scheme;
            LineFontCombo.SelectedIndex = Line2FontStyle;
            isFillAlignment = false;
        }

        private void txtLine3_GotFocus(object sender, RoutedEventArgs e)
        {
            alignChange = 3;
            isFillAlignment = true;
            AlignmentCombo.SelectedIndex = alignLine3;
            ColorPicker.SelectedIndex = Line3Scheme;
            LineFontCombo.SelectedIndex = Line3FontStyle;
            isFillAlignment = false;
        }

        private void txtLine4_GotFocus(object sender, RoutedEventArgs e)
        {
            alignChange = 4;
            isFillAlignment = true;
            AlignmentCombo.SelectedIndex = alignLine4;
            ColorPicker.SelectedIndex = Line4Scheme;
            LineFontCombo.SelectedIndex = Line4FontStyle;
            isFillAlignment = false;
        }

        /// <summary>
        /// Stores the chosen font slot for the focused line, applies it to that line's box and
        /// redraws. It returns while isFillAlignment is set.
        /// </summary>
        private void cmbFontSchemeItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFillAlignment)
                return;

            if (alignChange == 1)
            {
                Line1FontStyle = LineFontCombo.SelectedIndex;
                style1 = Style1[Line1FontStyle];
                SetTextBoxFont(Line1TextBox, style1);
            }
            else if (alignChange == 2)
            {
                Line2FontStyle = LineFontCombo.SelectedIndex;
                style2 = Style1[Line2FontStyle];
                SetTextBoxFont(Line2TextBox, style2);
            }
            else if (alignChange == 3)
            {
                Line3FontStyle = LineFontCombo.SelectedIndex;
                style3 = Style1[Line3FontStyle];
                SetTextBoxFont(Line3TextBox, style3);
            }
            else if (alignChange == 4)
            {
                Line4FontStyle = LineFontCombo.SelectedIndex;
                style4 = Style1[Line4FontStyle];
                SetTextBoxFont(Line4TextBox, style4);
            }
            UpdateRichTextBox();
        }
        /// <summary>
        /// Stores the picker's selected index as the focused line's colour index, recolours that
        /// box and redraws. The colour argument is not used; the index decides the colour. It
        /// returns while isFillAlignment is set.
        /// </summary>
        private void cmbColorSchemeItems_SelectionChanged(object sender, System.Windows.Media.Color e)
        {
            if (isFillAlignment)
                return;

            if (alignChange == 1)
            {
                Line1Scheme = ColorPicker.SelectedIndex;
                Line1Color = colorNos[Line1Scheme];
                Line1TextBox.Foreground = new SolidColorBrush(Line1Color);
            }
            else if (alignChange == 2)
            {
                Line2Scheme = ColorPicker.SelectedIndex;
                Line2Color = colorNos[Line2Scheme];
                Line2TextBox.Foreground = new SolidColorBrush(Line2Color);
            }
            else if (alignChange == 3)
            {
                Line3Scheme = ColorPicker.SelectedIndex;
                Line3Color = colorNos[Line3Scheme];
                Line3TextBox.Foreground = new SolidColorBrush(Line3Color);
            }
            else if (alignChange == 4)
            {
                Line4Scheme = ColorPicker.SelectedIndex;
                Line4Color = colorNos[Line4Scheme];
                Line4TextBox.Foreground = new SolidColorBrush(Line4Color);
            }
            UpdateRichTextBox();
        }
    }
    #endregion
}
