/*
 * Edits named printable text blocks of four lines, each line with its own alignment, colour index
 * and font index, stored per language in PrintingText_Master. On load the control localizes its
 * captions and fills the language, scheme, alignment and name lists, then shows the record for the
 * selected name and language. Three flags mute the selection and text handlers while code itself
 * moves controls. CC_Ind tracks the focused line so the shared pickers edit that line's fields,
 * and each edit rebuilds the preview grid. Saves and deletes write to LeoMaster and add a log row
 * with a RecordType to the LeoUser database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Data;
using DallaRa;
using System.Windows.Documents;
using System.Resources;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for TextPage_Master.xaml
    /// </summary>
    public partial class TextPage_Master : UserControl
    {
        /// <summary>
        /// Read by ChangeLanguage, FillLanguage and SetControlsFont but never assigned in this
        /// class, so the host must set it before the control loads; left at 0 it takes the
        /// small-caption branch in ChangeLanguage.
        /// </summary>
        public byte LanguageCode;

        /// <summary>
        /// Raised around every programmatic change to alignComboBox, colorPicker and
        /// fontSchemeComboBox; the three picker handlers return at once while it is true.
        /// </summary>
        private bool MyTextInital = false;
        /// <summary>
        /// Raised while scheme combos are refilled or reselected and while record text is loaded
        /// into the boxes; cmbSchemes_SelectionChanged and TextBoxes_TextChanged return while it is
        /// true.
        /// </summary>
        private bool SchemeGrpInitial = false;
        /// <summary>
        /// Raised while the name list is rebuilt or reselected after a save;
        /// cmbName_SelectionChanged returns while it is true.
        /// </summary>
        private bool InitialPrintableText = false;

        private ResourceManager rm;

        Color BackColor = new Color();
        Color ForeColor = new Color();
        Color right_BackColor = new Color();
        Color right_ForeColor = new Color();

        FontDefinition line_FontItem;
        FontDefinition line_FontItem2;
        FontDefinition right_FontItem;
        FontDefinition right_FontItem2;

        /// <summary>
        /// CC_Colors holds the current colour scheme, indexed by the CC_Line values and paired by
        /// position with ColorItems; cmbFontIndex holds the current font scheme's slots, indexed by
        /// the FC_Line values and by fontSchemeComboBox positions.
        /// </summary>
        Color[] CC_Colors;
        FontDefinition[] cmbFontIndex;

        /// <summary>
        /// Caption sizes set by ChangeLanguage, which runs from UserControl_Loaded; the initial 20
        /// is replaced there, either by 12 or by 18 for titles and 14 for the rest.
        /// </summary>
        int TitleFontSize = 20;
        int LanguageFontSize = 20;

        /// <summary>
        /// The texts the preview draws, separate from the text boxes; TextBoxes_TextChanged and
        /// UpdateRichTextBoxString copy into them, and an empty value leaves that line out of the
        /// preview.
        /// </summary>
        string MyMytext_Name1 = string.Empty;
        string MyMytext_Name2 = string.Empty;
        string MyMytext_Name3 = string.Empty;
        string MyMytext_Name4 = string.Empty;

        int line_Alignment1 = 2;
        int line_Alignment2 = 2;
        int line_Alignment3 = 2;
        int line_Alignment4 = 2;

        int FC_Line1 = 19;
        int FC_Line2 = 20;
        int FC_Line3 = 21;
        int FC_Line4 = 22;

        int CC_Line1 = 60;
        int CC_Line2 = 61;
        int CC_Line3 = 62;
        int CC_Line4 = 63;

        /// <summary>
        /// The 23 captions shown in fontSchemeComboBox; a caption's position is the index stored in
        /// FC_Line and read from cmbFontIndex, so reordering or inserting entries shifts every
        /// stored font index.
        /// </summary>
        string[] FontItems = { "Bottom Notes", "Bottom Notes Bold", "Left Label", "Left Label Bold", "Right Text", "Right Text Large", "Right Text Small", "Top Label", "Top Label Bold", "Chart", "Prediction Text1", "Prediction Text2", "Prediction Text3", "ComboBox", "Menubar Button", "Prod Name", "HindiK Text ", "Hindi Text", "English Text", "FooterLine1", "FooterLine2", "FooterLine3", "FooterLine4" };
        /// <summary>
        /// The 72 colour names paired with CC_Colors by FillSchemeColors; a name's position is the
        /// index stored in CC_Line, so entries must only be appended, since inserting one moves the
        /// saved indexes onto other colours.
        /// </summary>
        string[] ColorItems = { "FrmBackColor", "TopBackColor", "TopForeColor", "LeftBackColor", "LeftForeColor", "LeftSelectBackColor", "LeftSelectForeColor", "LeftBoundryColor",
                                "RightBackColor", "RightForeColor", "RightSelectBackColor", "RightSelectForeColor", "RightBoundryColor",
                                "ButtonBackColor", "ButtonForeColor", "ButtonSelectBackColor", "ButtonSelectForeColor", "ButtonBoundryColor",
                                "CmbBackColor", "CmbForeColor", "CmbSelectBackColor", "CmbSelectForeColor", "CmbBoundryColor",
                                "CmbScrollBarColor", "BottomText",
                                "PredictionBackColor", "PredictionForeColor", "PredictionSelectBackColor", "PredictionSelectForeColor", "PredictionScrollBarColor", "ChartlineColor",
                                "Planet0", "Planet1", "Planet2", "Planet3", "Planet4", "Planet5", "Planet6", "Planet7", "Planet8", "Planet9", "Planet10", "Planet11", "Planet12",
                                "Rasi1", "Rasi2", "Rasi3", "Rasi4", "Rasi5", "Rasi6", "Rasi7", "Rasi8", "Rasi9", "Rasi10", "Rasi11", "Rasi12"
                                ,"ArrowColor",
                                "Title Page Prod. Name", "Title Page Prod. Version", "Title Page Prod. Creator", "Title Page Comp. Name", "Title Page Comp. Address", "Title Page Comp. Phone Num.", "Title Page Comp. Email & Web", "Title Page Copyright", "Title Page Background"
                                
                                ,"Graph and Chart Back Color","Graph Grid Line Light Color","Graph Grid Line Dark Color","Graph Bar Result Color1","Graph Bar Result Color2","Graph Line Result Color3"
                                
                                };


        int CC_Ind = 1;
        /// <summary>
        /// The constructor only builds the XAML tree; all data filling happens in
        /// UserControl_Loaded.
        /// </summary>
        public TextPage_Master()
        {
            InitializeComponent();
        }

        #region CommonMethods
        //---------- Language Change
        internal void ChangeLanguage()
        {
            try
            {
                // The resource set for LanguageCode is fetched first, because every caption in
                // SetLanguageChanges and FillLanguage is read from it.
                rm = GlobalState.SetLanguageByIndex(LanguageCode);
                GlobalState.BuildControlFontScheme();

                // Languages 0 and 11 use smaller captions (12) than the others (18 for titles, 14
                // for the rest).
                if (LanguageCode == 0 || LanguageCode == 11)
                {
                    TitleFontSize = 12;
                    LanguageFontSize = 12;
                }

                else
                {
                    TitleFontSize = 18;
                    LanguageFontSize = 14;
                }

                // Captions are set only after the sizes, since SetControlsFont at the end of
                // SetLanguageChanges reads TitleFontSize and LanguageFontSize.
                SetLanguageChanges();
            }

            catch (Exception ex)
            {
                // On any error the message and the current method's name, taken from a fresh
                // StackFrame, are shown and the method returns; most methods in this class end
                // with this same handler.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- Fill Laguage
        internal void FillLanguage()
        {
            try
            {
                // ItemsSource is cleared before the new list is assigned, which also drops the
                // current selection, so SelectedIndex is -1 until the loop below finds a match.
                languageComboBox.ItemsSource = null;

                // The names come from one expanded resource list, while selection goes through
                // InstalledLanguageCodes; both installed arrays must list languages in the same
                // order, position j of one describing position j of the other.
                string[] strTitle = GlobalState.ExpandTemplateSegments(rm.GetString("LanguageStr"), ref rm);
                // One combo entry is built per code in InstalledLanguageNameIndexes, each picking its caption
                // from the expanded LanguageStr list.
                string[] LangArr = new string[GlobalState.InstalledLanguageNameIndexes.Length];

                for (int j = 0; j < GlobalState.InstalledLanguageNameIndexes.Length; j++)
                {
                    // Each name is picked by its index in the expanded list, with leading spaces
                    // removed; an index past the end of that list throws and leaves the combo
                    // empty.
                    LangArr[j] = strTitle[GlobalState.InstalledLanguageNameIndexes[j]].TrimStart();
                }
                System.Collections.Generic.IEnumerable<string> itemsource = LangArr.Select(x => x);
                languageComboBox.ItemsSource = itemsource;

                // The combo index maps to a language code through InstalledLanguageCodes; the same
                // mapping is used everywhere a language is read from this combo.
                for (int i = 0; i < GlobalState.InstalledLanguageCodes.Length; i++)
                {
                    // When LanguageCode is not installed no index matches, the selection stays at
                    // -1, and UserControl_Loaded then skips loading a record.
                    if (GlobalState.InstalledLanguageCodes[i] == LanguageCode)
                        languageComboBox.SelectedIndex = i;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Sets every caption from resources: the AstrologerMasterStr list is read by position (1,
        /// 5, 6 and 7), buttons read single-entry keys at index 0, and a few labels keep fixed
        /// English text. It then applies fonts through SetControlsFont.
        /// </summary>
        private void SetLanguageChanges()
        {

            try
            {
                //--------------------- Get String Array from  the Resource File
                string[] strTitle = GlobalState.ExpandTemplateSegments(rm.GetString("AstrologerMasterStr"), ref rm);
                string[] strSubTitle;

                //--------------------- Panel 
                printableTextLabel.Content = "Printable Text";

                //--------------------- Left Panel
                descriptionLabel.Content = strTitle[1];

                topHeadingLabel.Content = "TopHeading";
               
                lblTextLine1.Content = "Text-Line1";
                line2Label.Content = "Text-Line2";

                newButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("New"), ref rm)[0];
                saveButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Save"), ref rm)[0];
                
                btnDelete.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Delete"), ref rm)[0];
                
                line4Label.Content = strTitle[5];

                btnOK.Content = GlobalState.ExpandTemplateSegments(rm.GetString("OK"), ref rm)[0];
               

                //--------------------- Middle Panel
                strSubTitle = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptStringsNm"), ref rm);
                // The default check box takes position 11 of a separate AstroOptStringsNm list
                // rather than AstrologerMasterStr.
                chkMakedefault.Content = strSubTitle[11];

                schemeLabel.Content = strTitle[6];
                fontSchemeLabel.Content = strTitle[7];
                line3Label.Content = "Text-Line3";

                //--------------------- Right Panel
                fontMasterLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("FMLang"), ref rm)[0];
               
                //--------------------- Set the Fonts Families
                SetControlsFont();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- Set the Font of the Controls
        private void SetControlsFont()
        {
            // Headings, the default check box and the four buttons use TitleFontSize, while
            // combos, the colour picker and the line labels use LanguageFontSize; families come
            // from GlobalState.FontScheme's zdl, zdx and zct members as assigned below.
            try
            {
                printableTextLabel.FontFamily = GlobalState.FontScheme.zdx;
                printableTextLabel.FontSize = (double)LanguageFontSize;

                // The language combo gets a family chosen by code alone: codes 5 and 13 each get
                // their own family and every other code shares one, regardless of the scheme
                // families used by the other controls.
                if (LanguageCode != 13 && LanguageCode != 5)
                    languageComboBox.FontFamily = new System.Windows.Media.FontFamily("Arial Unicode MS");
                else if (LanguageCode == 5)
                    languageComboBox.FontFamily = new System.Windows.Media.FontFamily("UnicodeTelugu");
                else
                    languageComboBox.FontFamily = new System.Windows.Media.FontFamily("BhashitaComplex");
                languageComboBox.FontSize = (double)LanguageFontSize;

                
                fontMasterLabel.FontFamily = GlobalState.FontScheme.zdl;
                fontMasterLabel.FontSize = (double)TitleFontSize;
               

                line4Label.FontFamily = GlobalState.FontScheme.zdl;
                line4Label.FontSize = (double)TitleFontSize;

                descriptionLabel.FontFamily = GlobalState.FontScheme.zdl;
                descriptionLabel.FontSize = (double)TitleFontSize;

                fontSchemeLabel.FontFamily = GlobalState.FontScheme.zdl;
                fontSchemeLabel.FontSize = (double)TitleFontSize;

                schemeLabel.FontFamily = GlobalState.FontScheme.zdl;
                schemeLabel.FontSize = (double)TitleFontSize;

                chkMakedefault.FontFamily = GlobalState.FontScheme.zdl;
                chkMakedefault.FontSize = (double)TitleFontSize;

                cmbSchemeItems.FontFamily = GlobalState.FontScheme.zdx;
                cmbSchemeItems.FontSize = (double)LanguageFontSize;

                schemeComboBox.FontFamily = GlobalState.FontScheme.zdx;
                schemeComboBox.FontSize = (double)LanguageFontSize;

                textNameComboBox.FontFamily = GlobalState.FontScheme.zdx;
                textNameComboBox.FontSize = (double)LanguageFontSize;

                colorPicker.FontFamily = GlobalState.FontScheme.zdx;
                colorPicker.FontSize = (double)LanguageFontSize;

                fontSchemeComboBox.FontFamily = GlobalState.FontScheme.zdx;
                fontSchemeComboBox.FontSize = (double)LanguageFontSize;

                alignComboBox.FontFamily = GlobalState.FontScheme.zdx;
                alignComboBox.FontSize = (double)LanguageFontSize;

                alignLabel.FontFamily = GlobalState.FontScheme.zdx;
                alignLabel.FontSize = (double)LanguageFontSize;

                topHeadingLabel.FontFamily = GlobalState.FontScheme.zdx;
                topHeadingLabel.FontSize = (double)LanguageFontSize;
                
                lblTextLine1.FontFamily = GlobalState.FontScheme.zdx;
                lblTextLine1.FontSize = (double)LanguageFontSize;

                line2Label.FontFamily = GlobalState.FontScheme.zdx;
                line2Label.FontSize = (double)LanguageFontSize;

                line3Label.FontFamily = GlobalState.FontScheme.zdx;
                line3Label.FontSize = (double)LanguageFontSize;


                //--------------  Buttons
                newButton.FontFamily = GlobalState.FontScheme.zct;
                newButton.FontSize = (double)TitleFontSize;

                btnOK.FontFamily = GlobalState.FontScheme.zct;
                btnOK.FontSize = (double)TitleFontSize;

                saveButton.FontFamily = GlobalState.FontScheme.zct;
                saveButton.FontSize = (double)TitleFontSize;

                btnDelete.FontFamily = GlobalState.FontScheme.zct;
                btnDelete.FontSize = (double)TitleFontSize;

            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- Set the Color of the Controls
        internal void SetControlsColor()
        {
            // Direct children of colorGrid are recoloured by exact type, so a control derived from
            // Label, TextBox, ComboBox or Button, or one nested inside another panel, is not
            // matched by the loop.
            try
            {
                //-------------------- Set the Main Form Color
                this.Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);

                //-------------------- Getting the Controls in the Main Form and Set Its ColorScheme
                foreach (UIElement ctrl in colorGrid.Children)
                {
                    // GetType() is compared for equality, not tested with "is", so only the exact
                    // WPF control types take these colours.
                    if (ctrl.GetType() == typeof(System.Windows.Controls.Label))
                    {
                        Label lbl = (Label)ctrl;
                        lbl.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                        lbl.Background = new SolidColorBrush(GlobalState.FontScheme.TextLabelBackground);
                    }
                    else if (ctrl.GetType() == typeof(System.Windows.Controls.TextBox))
                    {
                        //------ Text Box
                        TextBox Tbx = (TextBox)ctrl;
                        Tbx.Background = new SolidColorBrush(GlobalState.FontScheme.EntryBackground);

                        Tbx.Foreground = new SolidColorBrush(GlobalState.FontScheme.EntryForeground);
                    }
                    else if (ctrl.GetType() == typeof(System.Windows.Controls.ComboBox))
                    {
                        //------ Combo Box
                        ComboBox cmb = (ComboBox)ctrl;
                        cmb.Background = new SolidColorBrush(GlobalState.FontScheme.DropDownBackground);
                        cmb.Foreground = new SolidColorBrush(GlobalState.FontScheme.DropDownForeground);
                    }
                    else if (ctrl.GetType() == typeof(System.Windows.Controls.Button))
                    {
                        //------ Button
                        Button btn = (Button)ctrl;
                        btn.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                        btn.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
                    }
                }
                //-------------------- Getting the Controls in the Main Form and Set Its ColorScheme

                    newButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                    newButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);

                    btnOK.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                    btnOK.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);

                    saveButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                    saveButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);

                    btnDelete.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
                    btnDelete.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);

                    printableTextLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
                    printableTextLabel.Background = new SolidColorBrush(GlobalState.FontScheme.CaptionBackground);

                    chkMakedefault.Foreground = new SolidColorBrush(GlobalState.FontScheme.CaptionForeground);
                    chkMakedefault.Background = new SolidColorBrush(GlobalState.FontScheme.CaptionBackground);

                    colorPicker.Background = new SolidColorBrush(GlobalState.FontScheme.DropDownBackground);
                    colorPicker.Foreground = new SolidColorBrush(GlobalState.FontScheme.DropDownForeground);


            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- Escape quotes for SQL text literals
        private static string SqlSafe(string pValue)
        {
            // Doubling each single quote keeps a value inside its quoted SQL literal, so "it's"
            // becomes "it''s"; a null value is passed back as null.
            return pValue == null ? null : pValue.Replace("'", "''");
        }

        #endregion
        
        #region ---------------------- Control Events
        //---------- Setting the User Control Loading Event Methods:
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // ChangeLanguage sets rm, which FillLanguage needs, so the order of these two calls
            // matters.
            ChangeLanguage();
            // Fills the language list and selects the entry for LanguageCode; that selection is
            // what the record lookup at the end of this method reads.
            FillLanguage();
            // Colours run after ChangeLanguage, which has already called
            // GlobalState.BuildControlFontScheme before this reads GlobalState.FontScheme.
            SetControlsColor();

            // Schemes must be filled before the record is shown, since ShowPrintableTextDetails
            // reads CC_Colors and cmbFontIndex through SetSchemes.
            FillSchemes();
            // Alignment items must exist before any record sets alignComboBox.SelectedIndex,
            // otherwise the index cannot be shown.
            FillAlignment();
            // This selects the first name with the name handler muted, so the record is loaded
            // explicitly just below instead of through cmbName_SelectionChanged.
            FillPrintableTextDetails();

            if (languageComboBox.SelectedIndex != -1)
            {
                // The selected combo position is turned into a language code through
                // InstalledLanguageCodes, the same mapping FillLanguage used.
                int SchLangCode = GlobalState.InstalledLanguageCodes[languageComboBox.SelectedIndex];
                // Uses the combo's text, which follows the first name selected by
                // FillPrintableTextDetails; with no names the text is empty, and a lookup that
                // finds no row takes the reset path.
                ShowPrintableTextDetails(textNameComboBox.Text, SchLangCode);
            }
        }

        //--------- The Start Function of the UserControl
        private void FillSchemes()
        {
            // Fills both scheme lists, the font caption list and the colour picker, then applies
            // the first colour and font scheme with default line indexes.
            try
            {
                //------------------------ Fill ComoBox with Schemes
                string pSchLangCode = string.Join<byte>(",", GlobalState.InstalledLanguageCodes);

                // Keeps the scheme combos from firing cmbSchemes_SelectionChanged while they are
                // refilled; SetSchemes is called once at the end instead.
                SchemeGrpInitial = true;

                schemeComboBox.ItemsSource = null;
                cmbSchemeItems.ItemsSource = null;

                // Colour schemes are listed by name, limited to rows whose DisplayFlag reaches
                // GlobalState.MinDisplayFlag.
                cmbSchemeItems.ItemsSource = from DataRow dr in DBModule.GetDataTable("select schname from colormaster where DisplayFlag>=" + GlobalState.MinDisplayFlag, "LeoMaster", true).Select()
                                             select dr["schname"].ToString();

                // Each font scheme shows as "language - name", for example "English - Standard",
                // sorted by language; SetSchemes later splits this caption on " - " to find the
                // scheme again.
                schemeComboBox.ItemsSource = from DataRow dr in DBModule.GetDataTable("select schLang, schname from FontMaster where schLangCode in (" + pSchLangCode + ") and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by schlang", "LeoMaster", true).Select()
                                             select dr["schLang"] + " - " + (string)dr["schname"];

                // The first entries are selected while SchemeGrpInitial is still set, so
                // cmbSchemes_SelectionChanged ignores these changes.
                if (schemeComboBox.HasItems)
                    schemeComboBox.SelectedIndex = 0;

                if (cmbSchemeItems.HasItems)
                    cmbSchemeItems.SelectedIndex = 0;

                SchemeGrpInitial = false;
                // This flag covers the font caption swap; FillSchemeColors raises and clears the
                // same flag itself, so it is already false when that call returns.
                MyTextInital = true;
                fontSchemeComboBox.ItemsSource = null;
                fontSchemeComboBox.ItemsSource = FontItems;
                // This throws if colormaster has no visible schemes, since SelectedItem is then
                // null; the catch then skips SetSchemes.
                FillSchemeColors(cmbSchemeItems.SelectedItem.ToString());
                MyTextInital = false;

                // Plain scheme names contain no '#', so SetSchemes splits each into one part and
                // applies the default indexes 60 to 63 and 19 to 22 until a record supplies its
                // own.
                SetSchemes(cmbSchemeItems.SelectedItem.ToString(), schemeComboBox.SelectedItem.ToString());
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- Fill the Schemes
        private void FillSchemeColors(string pSchemeName)
        {
            // The scheme is found by name with LIKE and its stored value is turned into a Color
            // array by Colour_Master.ColorSplitter; the first match is used if several rows match.
            object ExecuteScalar = DBModule.GetExecuteScalar("select schvalue from colormaster where schname like '" + SqlSafe(pSchemeName) + "'", "LeoMaster", true);
            // CC_Colors must hold at least ColorItems.Length values, or the loop below throws on a
            // short scheme.
            CC_Colors = Colour_Master.ColorSplitter(ExecuteScalar.ToString());

            KeyValuePair<Color, string>[] itemsSource = new KeyValuePair<Color, string>[ColorItems.Length];        // Creating Keyvalue pair collection for colors with respect to the name of the color
            for (int i = 0; i < ColorItems.Length; i++)                                                             // Fill the array with the colorvalue and the name 
            {
                itemsSource[i] = new KeyValuePair<Color, string>(CC_Colors[i], ColorItems[i]);
            }
            // The picker is cleared and refilled under the guard so the colour handler does not
            // store the picker's passing index as a line's colour.
            MyTextInital = true;
            colorPicker.Clear();
            colorPicker.InitializeColors(itemsSource);                // Fill the custom color picker with key value pair
            MyTextInital = false;
        }

        //---------- Align the Font
        private void FillAlignment()
        {
            // The order Left, Right, Center must match MyAlign's 0, 1 and 2 and the saved
            // TextAlign values; reordering this list changes how stored records align.
            MyTextInital = true;
            string[] alignArr = new string[] { "Left", "Right", "Center" };
            alignComboBox.ItemsSource = null;
            alignComboBox.ItemsSource = alignArr;
            MyTextInital = false;
        }

        //-------- FillPrintableTextDetails
        private void FillPrintableTextDetails()
        {
            try
            {
                // Suppresses cmbName_SelectionChanged while the name list is rebuilt; the caller
                // loads the details itself.
                InitialPrintableText = true;
                textNameComboBox.ItemsSource = null;

                // Names are listed once each across all languages and sorted, so a name saved only
                // in one language still appears while another language is selected.
                textNameComboBox.ItemsSource = from DataRow dr in DBModule.GetDataTable("select distinct [TextName] from [PrintingText_Master] where DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by [TextName]", "LeoMaster", true).Select()
                                               select dr["TextName"].ToString();

                // The first name is selected under the guard, so no record loads here; callers
                // load details themselves.
                if (textNameComboBox.Items.Count > 0)
                    textNameComboBox.SelectedIndex = 0;

                InitialPrintableText = false;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //-------- To Show the PrintableText Details
        private void ShowPrintableTextDetails(string pTextname, int pLanguageCode)
        {
            // Loads one name in one language into the four boxes, the default check box, the
            // pickers and the preview, or resets them all when no such row exists.
            try
            {
                // The name is matched with LIKE and only the first returned row is used below, so
                // extra rows for the same name and language are ignored.
                string SqlCmd = "select  * from PrintingText_Master where SchLangCode=" + pLanguageCode + " and TextName like '" + SqlSafe(pTextname) + "' order by TextName";

                DataTable dtTable = DBModule.GetDataTable(SqlCmd, "LeoMaster", true);
                string strMyText = "";

                // A name with no record in this language resets the lines, indexes and pickers to
                // the defaults, so a new language version starts clean.
                if (dtTable.Rows.Count < 1)
                {
                    // These are set with SchemeGrpInitial clear, so the preview clearing relies on
                    // TextBoxes_TextChanged copying the empty boxes into the MyMytext fields,
                    // since UpdateRichTextBox below draws those fields.
                    line1TextBox.Text = "";
                    txtLine2.Text = "";
                    line3TextBox.Text = "";
                    line4TextBox.Text = "";

                    MyTextInital = true;
                    line_Alignment1 = line_Alignment2 = line_Alignment3 = line_Alignment4 = 2;
                    CC_Line1 = 60;
                    CC_Line2 = 61;
                    CC_Line3 = 62;
                    CC_Line4 = 63;
                    FC_Line1 = 19;
                    FC_Line2 = 20;
                    FC_Line3 = 21;
                    FC_Line4 = 22;
                    alignComboBox.SelectedIndex = line_Alignment1;
                    colorPicker.SelectedIndex = CC_Line1;
                    fontSchemeComboBox.SelectedIndex = FC_Line1;
                    MyTextInital = false;
                    chkMakedefault.IsChecked = false;
                    UpdateRichTextBox();
                    
                    return;
                }


                // The stored text is read before anything else changes, since the language combo
                // assignment below can fire other handlers.
                strMyText = dtTable.Rows[0]["value"].ToString();

                //-----------------Align

                string[] line_Align = dtTable.Rows[0]["TextAlign"].ToString().Split(',');

                // The language combo is synced to the record's language code; Array.IndexOf gives
                // -1 for a code not in InstalledLanguageCodes, which clears the selection.
                byte tmpShort = Convert.ToByte(dtTable.Rows[0]["SchLangCode"]);
                languageComboBox.SelectedIndex = Array.IndexOf(GlobalState.InstalledLanguageCodes, tmpShort);

                // Only a stored 1 checks the box; 0 or any other number clears it.
                int itempDefault = Convert.ToInt32(dtTable.Rows[0]["IsDefault"]);
                if (itempDefault == 1)
                    chkMakedefault.IsChecked = true;
                else
                    chkMakedefault.IsChecked = false;


                //------------- Fill the text lines
                SchemeGrpInitial = true;
                // The stored value joins the four lines with "*#*" and ends with a trailing
                // separator, so a saved record splits into five parts; indexes 0 to 3 are the
                // lines. A value with fewer than three separators throws here and the catch below
                // leaves the form half filled.
                string[] txtLine = strMyText.Split(new string[] { "*#*" }, StringSplitOptions.None);
                line1TextBox.Text = txtLine[0];
                string strLine2 = string.Empty;
                strLine2 = txtLine[1];

                txtLine2.Text = strLine2.ToString();
                line3TextBox.Text = txtLine[2];
                line4TextBox.Text = txtLine[3];
                SchemeGrpInitial = false;
                //-------------

                //---------------- Set Alignmat
                line_Alignment1 = Convert.ToInt32(line_Align[0]);
                line_Alignment2 = Convert.ToInt32(line_Align[1]);
                line_Alignment3 = Convert.ToInt32(line_Align[2]);
                line_Alignment4 = Convert.ToInt32(line_Align[3]);

                MyTextInital = true;
                alignComboBox.SelectedIndex = line_Alignment1;
                MyTextInital = false;

                // The stored scheme strings carry the scheme name plus four indexes each, so this
                // restores the colour list, the font slots and the per-line indexes together.
                SetSchemes(dtTable.Rows[0]["ColorSch"].ToString(), dtTable.Rows[0]["FontSch"].ToString());

                // The MyMytext fields are set directly because TextBoxes_TextChanged was muted
                // while the boxes were filled, and the preview draws only those fields.
                UpdateRichTextBoxString(line1TextBox.Text, txtLine2.Text, line3TextBox.Text, line4TextBox.Text);
                UpdateRichTextBox();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- Set the Schemes 
        private void SetSchemes(string pColorScheme, string pFontScheme)
        {
            // Parses "name#i1#i2#i3#i4" strings, for example "Dark#60#61#62#63" gives scheme
            // "Dark" and CC_Line1 to CC_Line4 of 60 to 63; a bare name gives one part and takes
            // the defaults below.
            try
            {
                //--------------- colorSchems
                string[] ColorScheme = pColorScheme.Split('#');
                string[] FontScheme = pFontScheme.Split('#');
                // The test is Length > 2 but indexes up to 4 are read, so a string with only two
                // or three '#' parts throws and drops into the catch with the indexes partly set.
                if (ColorScheme.Length > 2)
                {
                    CC_Line1 = Convert.ToInt32(ColorScheme[1]);
                    CC_Line2 = Convert.ToInt32(ColorScheme[2]);
                    CC_Line3 = Convert.ToInt32(ColorScheme[3]);
                    CC_Line4 = Convert.ToInt32(ColorScheme[4]);
                }
                else
                {
                    // Same defaults as the field initializers and the reset path of
                    // ShowPrintableTextDetails, so a bare scheme name falls back to the same
                    // colours.
                    CC_Line1 = 60;
                    CC_Line2 = 61;
                    CC_Line3 = 62;
                    CC_Line4 = 63;
                }

                if (FontScheme.Length > 2)
                {
                    FC_Line1 = Convert.ToInt32(FontScheme[1]);
                    FC_Line2 = Convert.ToInt32(FontScheme[2]);
                    FC_Line3 = Convert.ToInt32(FontScheme[3]);
                    FC_Line4 = Convert.ToInt32(FontScheme[4]);
                }
                else
                {
                    // The default font indexes 19 to 22 match the field initializers and the reset
                    // path, so a bare font caption gives the footer slots.
                    FC_Line1 = 19;
                    FC_Line2 = 20;
                    FC_Line3 = 21;
                    FC_Line4 = 22;
                }

                // The colour list has to be reloaded before any CC_Colors lookup below, since the
                // indexes refer to the chosen scheme's colours.
                FillSchemeColors(ColorScheme[0]);

                // Setting the selected scheme name here would otherwise re-enter
                // cmbSchemes_SelectionChanged and call this method again.
                SchemeGrpInitial = true;
                // Selection is by the string itself, so it only takes effect when the name matches
                // an entry in the list exactly.
                cmbSchemeItems.SelectedItem = ColorScheme[0];
                SchemeGrpInitial = false;

                //--------------- colorSchems

                //-----------------
                MyTextInital = true;
                colorPicker.SelectedIndex = CC_Line1;
                MyTextInital = false;
                //-----------------

                BackColor = CC_Colors[CC_Line1];
                ForeColor = CC_Colors[CC_Line2];
                right_BackColor = CC_Colors[CC_Line3];
                right_ForeColor = CC_Colors[CC_Line4];
                line1TextBox.Foreground = new SolidColorBrush(BackColor);
                txtLine2.Foreground = new SolidColorBrush(ForeColor);
                line3TextBox.Foreground = new SolidColorBrush(right_BackColor);
                line4TextBox.Foreground = new SolidColorBrush(right_ForeColor);

                //--------------- FontSchems   

                string[] FontCaption = FontScheme[0].Split(new string[] { " - " }, StringSplitOptions.None);

                string sqlCmd = "select Schval from Fontmaster where schlang like '" + SqlSafe(FontCaption[0]) + "' and Schname like '" + SqlSafe(FontCaption[1]) + "'";
                object objText = DBModule.GetExecuteScalar(sqlCmd, "LeoMaster", true);

                // An unknown language and scheme pair falls back to the English Standard font
                // scheme so cmbFontIndex is never left unset.
                if (objText == null)
                {
                    sqlCmd = "select Schval from Fontmaster where schlang like 'English' and Schname like 'Standard'";
                    objText = DBModule.GetExecuteScalar(sqlCmd, "LeoMaster", true);
                }
                // After the fallback the result is converted to text; the fallback is tried only
                // once, so if it also finds no row ToString runs on null and the catch below ends
                // the method.
                string strMyText = objText.ToString();

                // The stored font value is parsed into the slot array that the FC indexes and
                // fontSchemeComboBox positions refer to.
                cmbFontIndex = GlobalState.ParseFontSlots(strMyText);
                //--------------- Set Font Schemes

                MyTextInital = true;
                fontSchemeComboBox.SelectedIndex = FC_Line1;
                MyTextInital = false;

                // Guarded for the same reason as the colour scheme combo above: this assignment
                // would re-run SetSchemes.
                SchemeGrpInitial = true;
                schemeComboBox.SelectedItem = FontScheme[0];
                SchemeGrpInitial = false;

                // Each line's font is looked up by its FC index, so an index beyond the parsed
                // slots throws here and leaves the text boxes with their previous fonts.
                line_FontItem = cmbFontIndex[FC_Line1];
                line_FontItem2 = cmbFontIndex[FC_Line2];
                right_FontItem = cmbFontIndex[FC_Line3];
                right_FontItem2 = cmbFontIndex[FC_Line4];


                // The text boxes get the same fonts as the preview, so editing already shows each
                // line in its chosen family and size.
                SetTextBoxFont(line1TextBox, line_FontItem);
                SetTextBoxFont(txtLine2, line_FontItem2);
                SetTextBoxFont(line3TextBox, right_FontItem);
                SetTextBoxFont(line4TextBox, right_FontItem2);
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Copies only family, size and weight to the box; style and decorations are applied only
        /// to the preview TextBlocks in UpdateRichTextBox.
        /// </summary>
        private void SetTextBoxFont(TextBox txt, FontDefinition fontItem)
        {
            try
            {
                txt.FontFamily = fontItem.Family;
                txt.FontSize = fontItem.Size;
                txt.FontWeight = fontItem.Spec.Weight;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- To update the the RichText Box
        private void UpdateRichTextBox()
        {
            // Rows are assigned in order of the non-empty lines only, so an empty line leaves no
            // gap: lines 1 and 3 filled give rows 0 and 1.
            int index = 0;
            TextBlock text;
            try
            {
                // The grid is emptied first so repeated calls replace the preview instead of
                // stacking blocks.
                mygrid.Children.Clear();
                if (MyMytext_Name1 != "")
                {
                    //---------------- first textblock...............
                    text = new TextBlock();
                    text.Text = MyMytext_Name1;
                    // MyAlign turns the stored index into a TextAlignment, with unknown values
                    // shown as Left.
                    text.TextAlignment = MyAlign(line_Alignment1);

                    text.Foreground = new SolidColorBrush(BackColor);
                    text.FontFamily = line_FontItem.Family;
                    text.FontSize = line_FontItem.Size;
                    text.FontStyle = line_FontItem.Spec.Style;
                    text.FontWeight = line_FontItem.Spec.Weight;
                    text.TextDecorations = line_FontItem.Spec.Decorations;

                    Grid.SetRow(text, index);

                    mygrid.Children.Add(text);              // Adding each text block in to the grid
                    index++;
                }

                if (MyMytext_Name2 != "")
                {
                    //---------------- second text block..........
                    text = new TextBlock();
                    text.Text = MyMytext_Name2;
                    text.TextAlignment = MyAlign(line_Alignment2);
                    text.Foreground = new SolidColorBrush(ForeColor);
                    text.FontFamily = line_FontItem2.Family;
                    text.FontSize = line_FontItem2.Size;
                    text.FontStyle = line_FontItem2.Spec.Style;
                    text.FontWeight = line_FontItem2.Spec.Weight;
                    text.TextDecorations = line_FontItem2.Spec.Decorations;
                    Grid.SetRow(text, index);
                    mygrid.Children.Add(text);
                    index++;
                }

                if (MyMytext_Name3 != "")
                {
                    //---------------- third text block..........
                    text = new TextBlock();
                    text.Text = MyMytext_Name3;
                    text.TextAlignment = MyAlign(line_Alignment3);
                    text.Foreground = new SolidColorBrush(right_BackColor);
                    text.FontFamily = right_FontItem.Family;
                    text.FontSize = right_FontItem.Size;
                    text.FontStyle = right_FontItem.Spec.Style;
                    text.FontWeight = right_FontItem.Spec.Weight;
                    text.TextDecorations = right_FontItem.Spec.Decorations;
                    Grid.SetRow(text, index);
                    mygrid.Children.Add(text);
                    index++;

                }

                if (MyMytext_Name4 != "")
                {
                    //---------------- fourth text block............
                    text = new TextBlock();
                    text.Text = MyMytext_Name4;
                    text.TextAlignment = MyAlign(line_Alignment4);
                    text.Foreground = new SolidColorBrush(right_ForeColor);
                    text.FontFamily = right_FontItem2.Family;
                    text.FontSize = right_FontItem2.Size;
                    text.FontStyle = right_FontItem2.Spec.Style;
                    text.FontWeight = right_FontItem2.Spec.Weight;
                    text.TextDecorations = right_FontItem2.Spec.Decorations;
                    Grid.SetRow(text, index);
                    // The last block does not advance the row counter, since no later line uses
                    // it.
                    mygrid.Children.Add(text);
                }

                // With no line text the empty RichTextBox is shown in place of the Viewbox, so the
                // preview area is never a blank scaled grid.
                if (mygrid.Children.Count == 0)
                {
                    // The Viewbox is collapsed while empty, so nothing is scaled when no line has
                    // text.
                    RichTextBox1.Visibility = System.Windows.Visibility.Visible;
                    previewViewbox.Visibility = System.Windows.Visibility.Collapsed;
                }

                else
                {
                    // With at least one line, the Viewbox scales the grid of text blocks to fit
                    // the preview area.
                    RichTextBox1.Visibility = System.Windows.Visibility.Collapsed;
                    previewViewbox.Visibility = System.Windows.Visibility.Visible;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //--------  Change the Aligment Style to Enum Style
        private TextAlignment MyAlign(int pAlign)
        {
            // Any value other than 0, 1 or 2, such as -1 from a cleared alignment combo, keeps the
            // Left default.
            TextAlignment r = TextAlignment.Left;

            if (pAlign == 0)
                r = TextAlignment.Left;
            else if (pAlign == 1)
                r = TextAlignment.Right;
            else if (pAlign == 2)
                r = TextAlignment.Center;

            return r;
        }

        //------- Update Text Changs
        private void UpdateRichTextBoxString(string pTxtLine1, string pTxtLine2, string pTxtLine3, string pTxtLin4)
        {
            // Only stores the four texts; the caller must call UpdateRichTextBox afterwards to
            // redraw the preview.
            MyMytext_Name1 = pTxtLine1;
            MyMytext_Name2 = pTxtLine2;
            MyMytext_Name3 = pTxtLine3;
            MyMytext_Name4 = pTxtLin4;
        }

        //------- Check Record exist or not
        private bool IsRecordExist(string TextName)
        {
            string SqlCmd;
            object objList;
            bool retValue = false;
            try
            {
                // Matches the name in any language; a non-null scalar counts as an existing
                // record, and an error returns false after the message.
                SqlCmd = "select value from PrintingText_Master where  TextName like '" + SqlSafe(TextName) + "'";
                objList = DBModule.GetExecuteScalar(SqlCmd, "LeoMaster", true);
                if (objList != null)
                    retValue = true;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

            return retValue;
        }

        //------- Check Record exist or not
        private bool HasRecords(string TextName)
        {
            string SqlCmd;
            object objList;
            bool retValue = false;
            try
            {
                // Checks for the name in any language, not just the selected one; pbtnSave_Click
                // uses a false result to make a first record the default.
                SqlCmd = "select value from PrintingText_Master where TextName like '" + SqlSafe(TextName) + "'";
                objList = DBModule.GetExecuteScalar(SqlCmd, "LeoMaster", true);
                if (objList != null)
                    retValue = true;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

            return retValue;
        }

        //--------  Check what is the already a default is exist
        private bool IsDefault(string pTextName, int pSchLgCode)
        {
            string SqlCmd;
            object objList;
            bool retValue = false;
            try
            {
                // True only when a row for this name and language has IsDefault=1; an error also
                // yields false.
                SqlCmd = "select value from PrintingText_Master where IsDefault=1 and SchLangCode=" + pSchLgCode + " and  TextName like '" + SqlSafe(pTextName) + "'";
                objList = DBModule.GetExecuteScalar(SqlCmd, "LeoMaster", true);
                if (objList != null)
                    retValue = true;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

            return retValue;
        }

        //----------- Print Text Name Change
        private void cmbName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skipped while the name list is being refilled or while a save is re-selecting the
            // saved name.
            if (InitialPrintableText)
                return;
            try
            {
                // The text is loaded only when both a name and a language are selected; otherwise
                // nothing changes.
                string strMyText = "";
                int langcode = 0;

                if (textNameComboBox.SelectedIndex != -1)
                {
                    if (languageComboBox.SelectedIndex != -1)
                    {
                        // The selected language position is mapped to a code through
                        // InstalledLanguageCodes, as in UserControl_Loaded.
                        langcode = GlobalState.InstalledLanguageCodes[languageComboBox.SelectedIndex];

                        string str = textNameComboBox.SelectedItem.ToString();
                        strMyText = str;
                        // The editable combo's text is set to the selected item so later saves and
                        // deletes read this name.
                        textNameComboBox.Text = strMyText;
                        ShowPrintableTextDetails(strMyText, langcode);
                    }
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //-----------Schemes Change
        private void cmbSchemes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SchemeGrpInitial)
                return;

            try
            {
                // Either combo can be empty during a refill; SetSchemes needs both names.
                if (cmbSchemeItems.SelectedItem == null || schemeComboBox.SelectedItem == null)
                    return;

                // Both combos are re-read together, so changing either reapplies both; plain names
                // carry no indexes, so every line's colour and font index returns to the defaults.
                SetSchemes(cmbSchemeItems.SelectedItem.ToString(), schemeComboBox.SelectedItem.ToString());

                //--------------------- Update the Rich Text Box after Selecting the Schemes
                UpdateRichTextBox();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //-------- Fonts Change
        private void cmbFontSchemeItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // MyTextInital is raised whenever the code itself moves the pickers, so that
            // programmatic selection does not overwrite a line's stored index.
            if (MyTextInital == true)
                return;

            try
            {
                // CC_Ind records which text line last took focus (1 to 4); the font, colour and
                // alignment pickers edit only that line.
                if (CC_Ind == 1)
                {
                    // The picker position becomes the line's font index and is also used directly
                    // as the slot in cmbFontIndex, so choosing the sixth caption stores 5, the
                    // "Right Text Large" slot.
                    FC_Line1 = fontSchemeComboBox.SelectedIndex;
                    line_FontItem = cmbFontIndex[FC_Line1];
                    SetTextBoxFont(line1TextBox, line_FontItem);
                }

                // This is a separate if, not an else, but CC_Ind holds one value, so only one
                // branch runs.
                if (CC_Ind == 2)
                {
                    FC_Line2 = fontSchemeComboBox.SelectedIndex;
                    line_FontItem2 = cmbFontIndex[FC_Line2];
                    SetTextBoxFont(txtLine2, line_FontItem2);
                }

                if (CC_Ind == 3)
                {
                    FC_Line3 = fontSchemeComboBox.SelectedIndex;
                    right_FontItem = cmbFontIndex[FC_Line3];
                    SetTextBoxFont(line3TextBox, right_FontItem);
                }

                else if (CC_Ind == 4)
                {
                    FC_Line4 = fontSchemeComboBox.SelectedIndex;
                    right_FontItem2 = cmbFontIndex[FC_Line4];
                    SetTextBoxFont(line4TextBox, right_FontItem2);
                }

                // The preview is redrawn after any line's font changes, since its blocks copy
                // fonts when they are built.
                UpdateRichTextBox();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
       
        //-------- Color Scheme Item Change
        private void cmbColorSchemeItems_SelectionChanged(object sender, Color e)
        {
            if (MyTextInital == true)
                return;

            try
            {
                // The Color argument is not read; the picker's SelectedIndex picks the colour from
                // CC_Colors, so the picker must list colours in CC_Colors order, as
                // FillSchemeColors builds it.
                if (CC_Ind == 1)
                {
                    CC_Line1 = colorPicker.SelectedIndex;
                    BackColor = CC_Colors[CC_Line1];
                    line1TextBox.Foreground = new SolidColorBrush(BackColor);
                }

                if (CC_Ind == 2)
                {
                    CC_Line2 = colorPicker.SelectedIndex;
                    ForeColor = CC_Colors[CC_Line2];
                    txtLine2.Foreground = new SolidColorBrush(ForeColor);
                }

                if (CC_Ind == 3)
                {
                    CC_Line3 = colorPicker.SelectedIndex;
                    right_BackColor = CC_Colors[CC_Line3];
                    line3TextBox.Foreground = new SolidColorBrush(right_BackColor);
                }

                else if (CC_Ind == 4)
                {
                    CC_Line4 = colorPicker.SelectedIndex;
                    right_ForeColor = CC_Colors[CC_Line4];
                    line4TextBox.Foreground = new SolidColorBrush(right_ForeColor);
                }

                // The preview is rebuilt so its TextBlocks take the new colour, which they copy
                // when created.
                UpdateRichTextBox();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- TextChange_Line1
        private void txtLine1_GotFocus(object sender, RoutedEventArgs e)
        {

            // Focus moves the shared pickers onto this line's stored settings; the flag keeps
            // those selection changes from being written back as edits.
            try
            {
                CC_Ind = 1;
                MyTextInital = true;
                alignComboBox.SelectedIndex = line_Alignment1;
                colorPicker.SelectedIndex = CC_Line1;
                fontSchemeComboBox.SelectedIndex = FC_Line1;
                MyTextInital = false;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //-------- Text Change
        private void TextBoxes_TextChanged(object sender, TextChangedEventArgs e)
        {
            // While a record is being loaded the boxes are filled one by one; skipping here avoids
            // previewing a mix of old and new lines.
            if (SchemeGrpInitial == true)
                return;

            try
            {
                // All four lines are copied on any change, so the preview always matches every
                // box, not only the one edited.
                MyMytext_Name1 = line1TextBox.Text;
                MyMytext_Name2 = txtLine2.Text;
                MyMytext_Name3 = line3TextBox.Text;
                MyMytext_Name4 = line4TextBox.Text;

                // Redrawing on each keystroke keeps the preview current; it uses the colours and
                // fonts already stored for each line.
                UpdateRichTextBox();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- TextChange_Line2
        private void txtLine2_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                CC_Ind = 2;
                MyTextInital = true;
                alignComboBox.SelectedIndex = line_Alignment2;

                colorPicker.SelectedIndex = CC_Line2;
                fontSchemeComboBox.SelectedIndex = FC_Line2;
                MyTextInital = false;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- TextChange_Line3
        private void txtLine3_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                CC_Ind = 3;
                MyTextInital = true;
                alignComboBox.SelectedIndex = line_Alignment3;

                colorPicker.SelectedIndex = CC_Line3;
                fontSchemeComboBox.SelectedIndex = FC_Line3;
                MyTextInital = false;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- TextChange_Line4
        private void txtLine4_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                CC_Ind = 4;
                MyTextInital = true;
                alignComboBox.SelectedIndex = line_Alignment4;
                colorPicker.SelectedIndex = CC_Line4;
                fontSchemeComboBox.SelectedIndex = FC_Line4;
                MyTextInital = false;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- To make the combo box empty
        private void pbtnNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the name and the four texts are cleared; alignment, colour and font indexes
                // and the default box keep the previous record's values and are saved with the new
                // name.
                textNameComboBox.Text = "";
                line1TextBox.Text = "";
                txtLine2.Text = "";
                line3TextBox.Text = "";
                line4TextBox.Text = "";
                // Focus goes to the name combo so a new name can be typed before saving.
                textNameComboBox.Focus();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //------- To set the Default
        private int SetDefault(string pTextName, int pSchLgCode)
        {
            // Moves the default for a name to one language: the first update clears IsDefault for
            // the name in every language and the second sets it for pSchLgCode, each run against
            // both databases.
            int OnlyDefaultForAllLanguages = 0;
            string SqlCmd;
            try
            {
                //-------- To set IsDefault to false for All the Languages whose textname is equal to current textbox textname
                SqlCmd = "Update [PrintingText_Master] Set [IsDefault]=" + OnlyDefaultForAllLanguages + ",ModifyDate='" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "' where  TextName like '" + SqlSafe(pTextName) + "'";
                DBModule.GetExecuteNonQuery(SqlCmd, "LeoMaster", true);
                DBModule.GetExecuteNonQuery(SqlCmd, "LeoUser", true, "LeoStar");

                //-------- To set IsDefault to True for Current Language and Current textname
                SqlCmd = "Update [PrintingText_Master] Set [IsDefault]=1,ModifyDate='" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "' where SchLangCode=" + pSchLgCode + " and  TextName like '" + SqlSafe(pTextName) + "'";
                DBModule.GetExecuteNonQuery(SqlCmd, "LeoMaster", true);
                DBModule.GetExecuteNonQuery(SqlCmd, "LeoUser", true, "LeoStar");
                // Returns 1 on success and 0 after an error, and the caller stores this as the
                // IsDefault written to the user log.
                return 1;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

            return 0;

        }

        //-------- To save all
        private void pbtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //----------- Variable Declaration
                int langcode = GlobalState.InstalledLanguageCodes[languageComboBox.SelectedIndex];
                string SchLangCode = GlobalState.IntToLanguageName(langcode);
                string strMyText = "";
                int makedefault = 0;

                string SqlCmd;
                // IsChecked is a nullable bool, so only true counts; false and null both give 0.
                if (chkMakedefault.IsChecked == true)
                    makedefault = 1;
                else
                    makedefault = 0;

                // The name is trimmed before every lookup and insert, while the four text lines
                // are saved as typed.
                string tmptxtName = textNameComboBox.Text.Trim();
                string Text1 = line1TextBox.Text;
                string Text2 = txtLine2.Text;
                string Text3 = line3TextBox.Text;
                string Text4 = line4TextBox.Text;

                // Alignment indexes are saved as "a,b,c,d", the form ShowPrintableTextDetails
                // splits on commas.
                string Types = line_Alignment1.ToString() + "," + line_Alignment2.ToString() + "," + line_Alignment3.ToString() + "," + line_Alignment4.ToString();
                // Saved as "scheme#c1#c2#c3#c4", the format SetSchemes parses back.
                string colorSch = cmbSchemeItems.SelectedItem.ToString() + "#" + CC_Line1.ToString() + "#" + CC_Line2.ToString() + "#" + CC_Line3.ToString() + "#" + CC_Line4.ToString();
                // The font scheme is saved with its full "language - name" caption, which
                // SetSchemes splits again on load.
                string FontSch = schemeComboBox.SelectedItem.ToString() + "#" + FC_Line1.ToString() + "#" + FC_Line2.ToString() + "#" + FC_Line3.ToString() + "#" + FC_Line4.ToString();
                string Condition = "Add";
                string NewName = "";
                // Month, day, hour, minute and second are not zero-padded here, unlike the
                // yyyy/MM/dd HH:mm:ss form SetDefault writes.
                string ModifyDate = "" + DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
                //----------------------------------------------------

                if (tmptxtName.Length > 0)
                {
                    if (MessageBox.Show("Are you sure you want to save this Data?", "Save", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        //------------------------ To Create the Table with PrintingText_Master if Not Exist
                        DBModule.CreateTable("PrintingText_Master");
                        //------------------------
                        strMyText = (Text1 + "*#*" + Text2 + "*#*" + Text3 + "*#*" + Text4 + "*#*");       // Concantenating all the Text's with ' * # * '
                        //------------------------ 

                        SqlCmd = "select value from PrintingText_Master where SchLangCode=" + langcode + " and  TextName like '" + SqlSafe(tmptxtName) + "'";
                        object objText = DBModule.GetExecuteScalar(SqlCmd, "LeoMaster", true);
                        if (objText == null)
                        {
                            // Placeholder names "@p1" to "@p10" are matched by position with the
                            // ten values in Parameters.
                            string[] P = new string[10];
                            for (int i = 0; i < 10; i++)
                            {
                                P[i] = "@p" + (i + 1);
                            }
                            Condition = "Add";
                            object[] Parameters = new object[10];

                            int displaydfault;

                            // The first record for a name in any language becomes its default, so
                            // every saved name keeps a default.
                            if (HasRecords(tmptxtName) == false)
                            {
                                displaydfault = 1;
                            }
                            else
                            {
                                displaydfault = makedefault;
                            }

                            SqlCmd = "Insert into [PrintingText_Master](SchLangCode,SchLang,TextAlign,TextName,Value,Modifydate,DisplayFlag,ColorSch,FontSch,IsDefault) Values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)";
                            Parameters[0] = langcode;
                            
                            Parameters[1] = SchLangCode;
                            Parameters[2] = Types;
                            Parameters[3] = tmptxtName;
                            Parameters[4] = strMyText;
                            Parameters[5] = ModifyDate;
                            // New records take GlobalState.MinPrintFlag as their DisplayFlag.
                            Parameters[6] = GlobalState.MinPrintFlag;
                            Parameters[7] = colorSch;
                            Parameters[8] = FontSch;
                            Parameters[9] = displaydfault;

                            // The LeoMaster insert runs before SetDefault, so SetDefault finds the
                            // new row and can mark it the default.
                            DBModule.GetExecuteNonQuery(SqlCmd, P, Parameters, "LeoMaster", true);

                            // When the box is checked, SetDefault clears the name's default in
                            // other languages and its result replaces displaydfault for the log
                            // row.
                            if (makedefault == 1)
                                displaydfault = SetDefault(tmptxtName, langcode);

                            //To Save Records in UseLeoMaster DataBase

                            P = new string[12];
                            for (int i = 0; i < 12; i++)
                            {
                                P[i] = "@p" + (i + 1);
                            }

                            Parameters = new object[12];

                            SqlCmd = "Insert into [PrintingText_Master](SchLangCode,SchLang,TextAlign,TextName,Value,Modifydate,DisplayFlag,ColorSch,FontSch,IsDefault,RecordType,NewName) Values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)";

                            Parameters[0] = langcode;

                            Parameters[1] = SchLangCode;
                            Parameters[2] = Types;
                            Parameters[3] = tmptxtName;
                            Parameters[4] = strMyText;
                            Parameters[5] = ModifyDate;
                            Parameters[6] = GlobalState.MinPrintFlag;
                            Parameters[7] = colorSch;
                            Parameters[8] = FontSch;
                            Parameters[9] = displaydfault;
                            Parameters[10] = Condition;
                            Parameters[11] = NewName;

                            // The log goes to the LeoUser database, passing "LeoStar" as an extra
                            // argument.
                            DBModule.GetExecuteNonQuery(SqlCmd, P, Parameters, "LeoUser", true, "LeoStar");
                            // The name list is rebuilt so a newly added name appears before it is
                            // reselected below.
                            FillPrintableTextDetails();
                        }

                        else
                        {
                            // Declining the overwrite skips both writes but still falls through to
                            // the reload below.
                            if (MessageBox.Show("Already Exit, Overwrite it?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                // Nine placeholders are used here; their order follows the SQL
                                // below, not the table columns.
                                string[] P = new string[9];
                                for (int i = 0; i < 9; i++)
                                {
                                    P[i] = "@p" + (i + 1);
                                }

                                Condition = "Upd";
                                int displaydfault;
                                // An update keeps an existing default even when the box is
                                // unchecked; unchecking never clears the default here.
                                if (makedefault == 1)
                                {
                                    displaydfault = makedefault;
                                }
                                else if (IsDefault(tmptxtName, langcode))
                                {
                                    displaydfault = 1;
                                }
                                else
                                {
                                    displaydfault = makedefault;
                                }


                                // @p1 is the name and @p9 the language code, so the parameter
                                // order below does not follow the column order.
                                SqlCmd = "Update [PrintingText_Master] Set  SchLang=@p2,TextAlign=@p3,[value]=@p4,ModifyDate=@p5,ColorSch=@p6,FontSch=@p7,IsDefault=@p8  where SchLangCode=@p9 and TextName like @p1";

                                object[] Parameters = new object[9];
                                Parameters[0] = tmptxtName;
                                

                                Parameters[1] = SchLangCode;
                                Parameters[2] = Types;

                                Parameters[3] = strMyText;

                                Parameters[4] = ModifyDate;
                                Parameters[5] = colorSch;
                                Parameters[6] = FontSch;
                                Parameters[7] = displaydfault;
                                Parameters[8] = langcode;
                                // The update matches on language code and name, so rows for the
                                // same name in other languages are left unchanged.
                                DBModule.GetExecuteNonQuery(SqlCmd, P, Parameters, "LeoMaster", true);

                                if (makedefault == 1)
                                    displaydfault = SetDefault(tmptxtName, langcode);

                                //To Save Records in UseLeoMaster DataBase
                                P = new string[12];
                                for (int i = 0; i < 12; i++)
                                {
                                    P[i] = "@p" + (i + 1);
                                }

                                Parameters = new object[12];

                                SqlCmd = "Insert into [PrintingText_Master](SchLangCode,SchLang,TextAlign,TextName,Value,Modifydate,DisplayFlag,ColorSch,FontSch,IsDefault,RecordType,NewName) Values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)";

                                Parameters[0] = langcode;

                                Parameters[1] = SchLangCode;
                                Parameters[2] = Types;
                                Parameters[3] = tmptxtName;
                                Parameters[4] = strMyText;
                                Parameters[5] = ModifyDate;
                                Parameters[6] = GlobalState.MinPrintFlag;
                                Parameters[7] = colorSch;
                                Parameters[8] = FontSch;
                                Parameters[9] = displaydfault;
                                Parameters[10] = Condition;
                                Parameters[11] = NewName;

                                DBModule.GetExecuteNonQuery(SqlCmd, P, Parameters, "LeoUser", true, "LeoStar");
                                FillPrintableTextDetails();
                            }
                        }

                       

                        //------------------------ Sets current TextName in Row after Refresh.
                        InitialPrintableText = true;

                        // Reloading from storage replaces the form, so after a declined overwrite
                        // the stored record comes back and unsaved edits are lost.
                        ShowPrintableTextDetails(tmptxtName, langcode);
                        // Selecting the saved name happens with InitialPrintableText set, so the
                        // name handler does not load the record a second time.
                        textNameComboBox.SelectedItem = tmptxtName;
                        InitialPrintableText = false;

                    }
                }
                else
                    MessageBox.Show("Text is Blank", "Error");
            }

            catch (Exception ex)
            {

                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }

        }

        //------- To Delete Particular Things
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // "Del" is written as the RecordType of the log row for this delete.
                string MyStatus = "Del";
                string NewName = "";
                String CurrentDate = "" + DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
                string SqlCmd;

                // The record deleted is for the selected language only; rows for the same name in
                // other languages stay.
                int langcode = GlobalState.InstalledLanguageCodes[languageComboBox.SelectedIndex];

                // A non-default record may always be deleted. A default one is deleted below only
                // when it is the single record matched for this name and language.
                if (IsDefault(textNameComboBox.Text, langcode) == false)
                {
                    // The confirmation is asked only on this non-default path; the default path
                    // below deletes without asking.
                    if (MessageBox.Show("Delete this data", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        //------------------------ To Create the Table with PrintingText_Master if Not Exist
                        DBModule.CreateTable("PrintingText_Master");
                        // The row is read before the delete so its values can be logged
                        // afterwards.
                        SqlCmd = "select * from PrintingText_Master where SchLangCode=" + langcode + " and  TextName = '" + SqlSafe(textNameComboBox.Text) + "' COLLATE NOCASE";
                        DataTable dtable = DBModule.GetDataTable(SqlCmd, "LeoMaster", true);

                        SqlCmd = "Delete from [PrintingText_Master] where SchLangCode=" + langcode + " and TextName = '" + SqlSafe(textNameComboBox.Text) + "' COLLATE NOCASE";
                        DBModule.GetExecuteNonQuery(SqlCmd, "LeoMaster", true);

                        string[] P = new string[12];
                        for (int i = 0; i < 12; i++)
                        {
                            P[i] = "@p" + (i + 1);
                        }
                        object[] Parameters = new object[12];

                        // A log row is written only when a row was read before the delete, and
                        // only the first such row is logged.
                        if (dtable.Rows.Count > 0)
                        {
                            // The log row keeps the deleted values with the current time and
                            // RecordType "Del".
                            SqlCmd = "Insert into [PrintingText_Master](SchLangCode,SchLang,TextAlign,TextName,Value,Modifydate,DisplayFlag,ColorSch,FontSch,IsDefault,RecordType,NewName) Values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)";
                            Parameters[0] = dtable.Rows[0]["SchLangCode"];
                            Parameters[1] = dtable.Rows[0]["SchLang"];
                            Parameters[2] = dtable.Rows[0]["TextAlign"];
                            Parameters[3] = dtable.Rows[0]["TextName"];
                            Parameters[4] = dtable.Rows[0]["Value"];
                            // The log row takes the current time as its date; every other value is
                            // copied from the deleted row.
                            Parameters[5] = CurrentDate;
                            Parameters[6] = dtable.Rows[0]["DisplayFlag"];
                            Parameters[7] = dtable.Rows[0]["ColorSch"];
                            Parameters[8] = dtable.Rows[0]["FontSch"];
                            Parameters[9] = dtable.Rows[0]["IsDefault"];
                            Parameters[10] = MyStatus;
                            Parameters[11] = NewName;
                            DBModule.GetExecuteNonQuery(SqlCmd, P, Parameters, "LeoUser", true, "LeoStar");
                        }
                        // After the list is rebuilt, the details shown are for whatever name the
                        // combo's text now holds.
                        FillPrintableTextDetails();
                        ShowPrintableTextDetails(textNameComboBox.Text.Trim(), langcode);
                    }

                }
                else
                {
                    // Counts rows for this name and language with LIKE, unlike the NOCASE equality
                    // used in the other path.
                    SqlCmd = "select count(*) from PrintingText_Master where SchLangCode=" + langcode + " and  TextName like '" + SqlSafe(textNameComboBox.Text) + "'";
                    object obj = DBModule.GetExecuteScalar(SqlCmd, "LeoMaster", true);
                    int count = Convert.ToInt32(obj);

                    // A default record is deleted only when exactly one row matches; otherwise the
                    // message below is shown and nothing is removed.
                    if (count == 1)
                    {
                        //------------------------ To Create the Table with PrintingText_Master if Not Exist
                        DBModule.CreateTable("PrintingText_Master");
                        SqlCmd = "select * from PrintingText_Master where SchLangCode=" + langcode + " and  TextName like '" + SqlSafe(textNameComboBox.Text) + "'";
                        DataTable dtable = DBModule.GetDataTable(SqlCmd, "LeoMaster", true);

                        // This delete matches with LIKE, the same form the count above used, so it
                        // removes the row that was counted.
                        SqlCmd = "Delete from [PrintingText_Master] where SchLangCode=" + langcode + " and TextName like '" + SqlSafe(textNameComboBox.Text) + "'";
                        DBModule.GetExecuteNonQuery(SqlCmd, "LeoMaster", true);

                        string[] P = new string[12];
                        for (int i = 0; i < 12; i++)
                        {
                            P[i] = "@p" + (i + 1);
                        }
                        object[] Parameters = new object[12];

                        if (dtable.Rows.Count > 0)
                        {
                            SqlCmd = "Insert into [PrintingText_Master](SchLangCode,SchLang,TextAlign,TextName,Value,Modifydate,DisplayFlag,ColorSch,FontSch,IsDefault,RecordType,NewName) Values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)";
                            Parameters[0] = dtable.Rows[0]["SchLangCode"];
                            Parameters[1] = dtable.Rows[0]["SchLang"];
                            Parameters[2] = dtable.Rows[0]["TextAlign"];
                            Parameters[3] = dtable.Rows[0]["TextName"];
                            Parameters[4] = dtable.Rows[0]["Value"];
                            Parameters[5] = CurrentDate;
                            Parameters[6] = dtable.Rows[0]["DisplayFlag"];
                            Parameters[7] = dtable.Rows[0]["ColorSch"];
                            Parameters[8] = dtable.Rows[0]["FontSch"];
                            Parameters[9] = dtable.Rows[0]["IsDefault"];
                            Parameters[10] = MyStatus;
                            Parameters[11] = NewName;
                            DBModule.GetExecuteNonQuery(SqlCmd, P, Parameters, "LeoUser", true, "LeoStar");
                        }
                        // As in the other path, the list is refreshed and the record under the
                        // combo's current text is shown.
                        FillPrintableTextDetails();
                        ShowPrintableTextDetails(textNameComboBox.Text.Trim(), langcode);
                    }

                    else
                        MessageBox.Show("Default Text cannot delete");
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }


        //---------- Exit
        private void pbtnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes the page by removing it from the nearest Panel that holds it.
                ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        //---------- Align Text
        private void cmbAlign1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Alignment index 0 is Left, 1 Right, 2 Center, matching MyAlign.
                if (MyTextInital == true)
                    return;

                // The picker position is stored as the focused line's alignment index, which
                // MyAlign reads as 0 Left, 1 Right and 2 Center.
                if (CC_Ind == 1)
                {
                    int Index = alignComboBox.SelectedIndex;
                    line_Alignment1 = Index;
                }

                else if (CC_Ind == 2)
                {
                    int Index = alignComboBox.SelectedIndex;
                    line_Alignment2 = Index;
                }

                else if (CC_Ind == 3)
                {
                    int Index = alignComboBox.SelectedIndex;
                    line_Alignment3 = Index;
                }

                else if (CC_Ind == 4)
                {
                    int Index = alignComboBox.SelectedIndex;
                    line_Alignment4 = Index;
                }

                // The preview is redrawn so the changed line takes its new alignment at once.
                UpdateRichTextBox();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        } 
        #endregion
    }
}
