/*
 * Lets the user maintain named font categories in the FontCategoryMaster table, where each row
 * holds a category name, a list of system font family names joined with "*#*", and an integer font
 * code. Reload sets captions, colours and fonts, fills the available list with installed font
 * families and fills the category combo; picking a category loads its stored fonts into the
 * selected list. Add and remove buttons move families between the two lists, and a search box
 * filters the available list by prefix. Save chooses insert, overwrite or rename from intRenameCat
 * (set by New or Rename) and from whether the name already exists, after refusing any font that
 * another category already holds.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.ComponentModel;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    public sealed partial class FontCategoryMaster : UserControl
    {
        /// <summary>
        /// Passed to GlobalState.SetLanguageByIndex in LoadResources, so it must be set before
        /// Reload for the chosen resource set to be used.
        /// </summary>
        public byte LanguageId;
        private bool bAddingFont;
        /// <summary>
        /// Sizes applied by SetFontType: buttons and captions use intbtnfontSize (the title 1.5
        /// times it), the two font lists use intLabelSize.
        /// </summary>
        private int intbtnfontSize;
        private int intLabelSize;
        private FontFamily fontMatterLabel;
        
                
        /// <summary>
        /// Resource manager returned for LanguageId; SetCaptionsValues reads every caption from it
        /// and passes it by ref to ExpandTemplateSegments.
        /// </summary>
        private ResourceManager rsCook;
        /// <summary>
        /// Name of the category last loaded from the combo. A rename save uses it as the old name
        /// in the WHERE clause and excludes it from the duplicate-font check, so it must still hold
        /// the pre-rename name when Save runs.
        /// </summary>
        private string category;
        /// <summary>
        /// Save mode flag: 0 inserts or overwrites the name in the combo text, 1 renames the row
        /// named by category. New and Rename set it; Save resets it to 0 once it reaches the reload
        /// step.
        /// </summary>
        private int intRenameCat;
        
        /// <summary>
        /// Resources come first because captions and the colour scheme must exist before
        /// ApplyColors reads them; then the available list is filled unfiltered, then the combo is
        /// filled and its first category selected.
        /// </summary>
        public void Reload()
        {
            
            LoadResources();
            ApplyColors();
            LoadFontCategory(string.Empty);
            LoadFontCatCombo();
            
        }
        
        internal void LoadResources()
        {
            // The language is selected before the scheme is built and captions are set, since
            // SetCaptionsValues ends in SetFontType, which reads fonts from
            // GlobalState.FontScheme.
            rsCook = GlobalState.SetLanguageByIndex(LanguageId);
            GlobalState.BuildControlFontScheme();
            SetCaptionsValues();         
        }

        private void SetCaptionsValues()
        {
            
            // Each caption takes one element of what ExpandTemplateSegments returns for a resource
            // key; the rename caption reuses element 12 of the ColorMasterLabels entry instead of
            // a key of its own.
            NewCategoryButton.Content = GlobalState.ExpandTemplateSegments(rsCook.GetString("New"), ref rsCook)[0];
            RenameButton.Content = GlobalState.ExpandTemplateSegments(rsCook.GetString("ColorMasterLabels"), ref rsCook)[12];
            SaveButton.Content = GlobalState.ExpandTemplateSegments(rsCook.GetString("Save"), ref rsCook)[0];
            CloseButton.Content = GlobalState.ExpandTemplateSegments(rsCook.GetString("Close"), ref rsCook)[0];
            DeleteButton.Content = GlobalState.ExpandTemplateSegments(rsCook.GetString("Delete"), ref rsCook)[0];

            // Fonts are applied here, so every caption reload also refreshes font families and
            // sizes.
            SetFontType();
            
        }

        #region CommonMethods


        /// <summary>
        /// Every brush is built from GlobalState.FontScheme, so this is only meaningful after
        /// LoadResources has built the scheme.
        /// </summary>
        internal void ApplyColors()
        {
            this.Background = new SolidColorBrush(GlobalState.FontScheme.strBackColor);
            TitleLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.strLabelFont);
            TitleLabel.Background = new SolidColorBrush(GlobalState.FontScheme.strStatusBackColor);
            CategoryComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.strControlBackColor);
            CategoryComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.strControlFontColor);
            SearchBox.Background = new SolidColorBrush(GlobalState.FontScheme.strTextBackColor);
            SearchBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.strTextForeColor);
            
            NameLabel.Background = new SolidColorBrush(GlobalState.FontScheme.strLabelBackColor);
            ListLabel.Background = new SolidColorBrush(GlobalState.FontScheme.strLabelBackColor);
            CodeLabel.Background = new SolidColorBrush(GlobalState.FontScheme.strLabelBackColor);
            SearchLabel.Background = new SolidColorBrush(GlobalState.FontScheme.strLabelBackColor);
            NameLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.strLabelTextColor);
            ListLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.strLabelTextColor);
            CodeLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.strLabelTextColor);
            SearchLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.strLabelTextColor);

            NewCategoryButton.Background = new SolidColorBrush(GlobalState.FontScheme.strButtonBackColor);
            RenameButton.Background = new SolidColorBrush(GlobalState.FontScheme.strButtonBackColor);
            SaveButton.Background = new SolidColorBrush(GlobalState.FontScheme.strButtonBackColor);
            DeleteButton.Background = new SolidColorBrush(GlobalState.FontScheme.strButtonBackColor);
            CloseButton.Background = new SolidColorBrush(GlobalState.FontScheme.strButtonBackColor);
            
            NewCategoryButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.strButtonTextColor);
            RenameButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.strButtonTextColor);
            SaveButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.strButtonTextColor);
            DeleteButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.strButtonTextColor);
            CloseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.strButtonTextColor);

            AddFontButton.Background = new SolidColorBrush(GlobalState.FontScheme.strButtonBackColor);
            RemoveFontButton.Background = new SolidColorBrush(GlobalState.FontScheme.strButtonBackColor);
            AddFontButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.strButtonTextColor);
            RemoveFontButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.strButtonTextColor);
            
            AvailableFontsList.Foreground = new SolidColorBrush(GlobalState.FontScheme.strControlFontColor);
            AvailableFontsList.Background = new SolidColorBrush(GlobalState.FontScheme.strControlBackColor);
            SelectedFontsList.Foreground = new SolidColorBrush(GlobalState.FontScheme.strControlFontColor);
            SelectedFontsList.Background = new SolidColorBrush(GlobalState.FontScheme.strControlBackColor);

           
        }


        /// <summary>
        /// The four field labels share fontMatterLabel and the button size, while the two lists use
        /// the list font and intLabelSize.
        /// </summary>
        void SetFontType()
        {
            TitleLabel.FontFamily = GlobalState.FontScheme.fontMGothaMasterLabel;
            TitleLabel.FontSize = intbtnfontSize * 1.5;
            NewCategoryButton.FontFamily = GlobalState.FontScheme.fontMasterButton;
            NewCategoryButton.FontSize = intbtnfontSize;
            RenameButton.FontFamily = GlobalState.FontScheme.fontMasterButton;
            RenameButton.FontSize = intbtnfontSize;
            SaveButton.FontFamily = GlobalState.FontScheme.fontMasterButton;
            SaveButton.FontSize = intbtnfontSize;
            DeleteButton.FontFamily = GlobalState.FontScheme.fontMasterButton;
            DeleteButton.FontSize = intbtnfontSize;
            CloseButton.FontFamily = GlobalState.FontScheme.fontMasterButton;
            CloseButton.FontSize = intbtnfontSize;

            AddFontButton.FontSize = intbtnfontSize;
            RemoveFontButton.FontSize = intbtnfontSize;
            AvailableFontsList.FontFamily = GlobalState.FontScheme.fontMyriadWebMasterLabel;
            AvailableFontsList.FontSize = intLabelSize;
            SelectedFontsList.FontFamily = GlobalState.FontScheme.fontMyriadWebMasterLabel;
            SelectedFontsList.FontSize = intLabelSize;
            ListLabel.FontFamily = GlobalState.FontScheme.fontMatterLabel;
            ListLabel.FontSize = intbtnfontSize;
            CodeLabel.FontFamily = GlobalState.FontScheme.fontMatterLabel;
            CodeLabel.FontSize = intbtnfontSize;
            SearchLabel.FontFamily = GlobalState.FontScheme.fontMatterLabel;
            SearchLabel.FontSize = intbtnfontSize;
            NameLabel.FontFamily = GlobalState.FontScheme.fontMatterLabel;
            NameLabel.FontSize = intbtnfontSize;
            
        }

        /// <summary>
        /// Rebuilds the available list from the installed font families sorted by Source name. An
        /// empty or whitespace-only search lists all of them; otherwise only families whose name
        /// starts with the text, ignoring case, are kept, so "ar" keeps "Arial" and "Arial Black"
        /// but not "Candara". Items are FontFamily objects, not strings.
        /// </summary>
        void LoadFontCategory(string ftSearch)
        {
            // Trimming here makes a search of only spaces behave like an empty one.
            ftSearch = ftSearch.Trim();
            AvailableFontsList.Items.Clear();
            if (ftSearch == "")
            {
                foreach (FontFamily s in Fonts.SystemFontFamilies.OrderBy(s => s.Source))
                {
                    AvailableFontsList.Items.Add(s);
                    
                }
            }
            else
            {
                foreach (FontFamily s in Fonts.SystemFontFamilies.OrderBy(s => s.Source))
                {
                   // The ignoreCase overload with a null culture compares under the current
                   // culture.
                   if (s.Source.StartsWith(ftSearch, true, null))
                    {
                        AvailableFontsList.Items.Add(s);
                    }

                }
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Brien becomes O''Brien; null is returned as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
        #endregion CommonMethods

        #region Buttonclick
        /// <summary>
        /// Copies the selected family to the selected list unless an equal item is already there;
        /// the family stays in the available list. The available selection then steps forward so
        /// repeated clicks walk down the list, and the selected list highlights its last item.
        /// </summary>
        void AddFontToCat(object sender, RoutedEventArgs e)
        {
            if (AvailableFontsList.SelectedItem == null)
            {
                return;
            }

            
            int indexSelelctedItem = AvailableFontsList.SelectedIndex;
            int countBrushes = AvailableFontsList.Items.Count;
            string ftName = AvailableFontsList.SelectedItem.ToString();
            
            if (!SelectedFontsList.Items.Contains(AvailableFontsList.SelectedItem))
            {
                SelectedFontsList.Items.Add(AvailableFontsList.SelectedItem);

            }
            
            // Selection moves to the next item, or back one when the last item was used: with 5
            // items, index 4 goes to 3 and index 2 goes to 3; with a single item the selection is
            // cleared.
            if (countBrushes > 1)
            {
                if (indexSelelctedItem == (countBrushes - 1))
                {
                    AvailableFontsList.SelectedIndex = indexSelelctedItem - 1;
                }
                else
                {
                    AvailableFontsList.SelectedIndex = indexSelelctedItem + 1;
                }
                
            }
            else
            {
                AvailableFontsList.SelectedIndex = -1;
            }
                
            AvailableFontsList.ScrollIntoView(AvailableFontsList.SelectedItem);

            // The last item is the family just added, unless it was already present and nothing
            // was appended.
            if (SelectedFontsList.Items.Count > 0)
            {
                SelectedFontsList.SelectedIndex = SelectedFontsList.Items.Count - 1;
                SelectedFontsList.ScrollIntoView(SelectedFontsList.SelectedItem);
            }
        }

        /// <summary>
        /// Removes the highlighted family from the selected list and keeps the highlight at the
        /// same index, so the next family moves into view; when the last one is removed the index
        /// steps back. Example: with 3 items, removing index 2 selects index 1; removing the only
        /// item leaves index -1.
        /// </summary>
        void btnToLeft_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedFontsList.SelectedItem == null)
            {
                return;
            }

            int indexSelectedItem = SelectedFontsList.SelectedIndex;
            int countFonts = SelectedFontsList.Items.Count;
            SelectedFontsList.Items.Remove(SelectedFontsList.SelectedItem);
            if (indexSelectedItem == countFonts - 1)
            {
                indexSelectedItem--;
            }
            SelectedFontsList.SelectedIndex = indexSelectedItem;
            SelectedFontsList.ScrollIntoView(SelectedFontsList.SelectedItem);
        }

        /// <summary>
        /// Refilters on each keystroke; LoadFontCategory trims again, so this trim only matters for
        /// readability.
        /// </summary>
        void txtCategoryFont_TextChanged(object sender, TextChangedEventArgs e)
        {
            LoadFontCategory(SearchBox.Text.Trim());


        }

        /// <summary>
        /// Only sets up a new name: on OK the combo text becomes the entered name (default: current
        /// name plus "-1") and mode 0 is kept. The selected list is left as it is, so the next Save
        /// writes the current fonts under the new name; nothing is stored until then.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            intRenameCat = 0;
            DialogOutcome ftcat = InputDialog.InputBox("Enter the name of the Font Category that you want to create.\nYour current Font Category will be copied to the new category.", "New Category", CategoryComboBox.Text + "-1");
            if (ftcat.Result == MessageBoxResult.OK)
            {
                CategoryComboBox.Text = ftcat.Message;
                intRenameCat = 0;
            }
        }

        /// <summary>
        /// Loads the chosen category: its name goes into category, its FontCode into FontCodeBox
        /// and its FontList into the selected list. When no row matches, the list stays cleared
        /// from the step above and the code box is unchanged.
        /// </summary>
        private void cmbFontNebat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string fontList = "";
            if (CategoryComboBox.SelectedIndex != -1)
            {
                SelectedFontsList.Items.Clear();
                category = CategoryComboBox.SelectedItem.ToString();
                DataTable ftTable = new DataTable();
                ftTable = DBModule.GetDataTable("Select FontCategoryName,FontList,FontCode  from FontCategoryMaster where FontCategoryName='" + SqlText(category) + "'", "LeoMaster", true);
                if (ftTable.Rows.Count > 0)
                {
                    fontList = ftTable.Rows[0]["FontList"].ToString();
                    FontCodeBox.Text = ftTable.Rows[0]["FontCode"].ToString();
                    Load_Category_Env(fontList);
                }
            }
            else if (!CategoryComboBox.HasItems)
            {
                Load_Category_Env(fontList);
            }
        }

        /// <summary>
        /// Turns a stored "*#*"-joined list back into FontFamily items, in stored order, for
        /// example "Arial*#*Tahoma" gives Arial then Tahoma. Names with no exactly matching
        /// installed family are dropped silently.
        /// </summary>
        void Load_Category_Env(string fontList)
        {

            string[] stringSeparators = new string[] { "*#*" };
            string[] filterList = fontList.Split(stringSeparators, StringSplitOptions.None);

            // WPF does not allow Items to be changed while ItemsSource is set, so it is detached
            // before clearing and adding.
            SelectedFontsList.ItemsSource = null;
            SelectedFontsList.Items.Clear();
            foreach (string f in filterList)
            {

                foreach (FontFamily s in Fonts.SystemFontFamilies.OrderBy(s => s.Source))
                {
                    if (s.Source == f)
                    {
                        SelectedFontsList.Items.Add(s);
                    }
                }
            }
        }


        /// <summary>
        /// Fills the combo with all category names in name order, selects the first and shows its
        /// code; with an empty table nothing is selected and the code box is cleared. category ends
        /// holding the first row's name.
        /// </summary>
        private void LoadFontCatCombo()
        {
            CategoryComboBox.Items.Clear();
            DataTable ftwa = new DataTable();
            ftwa = DBModule.GetDataTable("Select  FontCategoryName,FontCode  from FontCategoryMaster order by FontCategoryName", "LeoMaster", true);
            int i = ftwa.Rows.Count;
            if (i > 0)
            {
                for (int x = 0; x < i; x++)
                {
                    CategoryComboBox.Items.Add(ftwa.Rows[x]["FontCategoryName"].ToString());
                    category = ftwa.Rows[0]["FontCategoryName"].ToString();

                }
                CategoryComboBox.SelectedIndex = 0;
                FontCodeBox.Text = ftwa.Rows[0]["FontCode"].ToString();
            }
            else
            {
                CategoryComboBox.SelectedIndex = -1;
                FontCodeBox.Text = "";
            }
        }

        /// <summary>
        /// Returns true when at least one row has this name after trimming; Save uses it to tell a
        /// new name from an existing one.
        /// </summary>
        bool checkfontName(string fontcatname)
        {
            fontcatname = fontcatname.Trim();
            bool strMsg = false;
            object cnt = DBModule.GetExecuteScalar("Select  count(*) as Num  from FontCategoryMaster Where FontCategoryName='" + SqlText(fontcatname) + "'", "LeoMaster", true);
            if (Convert.ToInt32(cnt) > 0)
            {
                strMsg = true;
            }
            else
            {
                strMsg = false;
            }

            return strMsg;
        }
        /// <summary>
        /// Down or Enter in the control this handler is attached to moves focus into the available
        /// list.
        /// </summary>
        private void lstAvailable_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down || e.Key == Key.Return)
            {
                AvailableFontsList.Focus();
            }
        }
        /// <summary>
        /// Up on the first available font returns focus to the search box, pairing with the handler
        /// above to move between the two.
        /// </summary>
        private void lstCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (AvailableFontsList.SelectedIndex == 0 && (e.Key == Key.Up))
            {
                if (SearchBox.Focusable)
                {
                    SearchBox.Focus();
                }
            }
           
        }

        /// <summary>
        /// Joins the Source names of the selected families with "*#*", the format Load_Category_Env
        /// splits, for example Arial and Tahoma give "Arial*#*Tahoma". A non-empty result always
        /// ends with the three-character separator, which is cut off; an empty list gives "".
        /// </summary>
        private string ReturnFontList()
        {
            string FontNameList = string.Empty;
            string ColorName;
            FontNameList = "";
            foreach (FontFamily item in SelectedFontsList.Items)
            {
                ColorName = item.Source;
                FontNameList = FontNameList + ColorName + "*#*";
            }
            if (FontNameList.Length >= 3)
            {
                FontNameList = FontNameList.Substring(0, FontNameList.Length - 3);
            }

            return FontNameList;
        }


        /// <summary>
        /// Builds one statement by mode: 0 inserts a row, 1 updates list and code for the given
        /// name, 2 also renames, matching the old name held in category. FontCode is written as an
        /// unquoted number and text values go through SqlText.
        /// </summary>
        private void SaveRecord(byte saveMode, string tableName, string FontCategoryName, string FontList, int FontCode)
        {
            string xQuery = string.Empty;
            switch (saveMode)
            {
                case 0: //Insert

                    xQuery = "Insert into [" + tableName + "](FontCategoryName, FontList, FontCode) Values('" + SqlText(FontCategoryName) + "','" + SqlText(FontList) + "'," + FontCode + ")";

                    break;
                case 1: //Update Existing
                    xQuery = "Update [" + tableName + "] Set FontList='" + SqlText(FontList) + "',FontCode=" + FontCode + " where FontCategoryName='" + SqlText(FontCategoryName) + "'";
                    
                    break;
                case 2: //Update Renamed
                    xQuery = "Update [" + tableName + "] Set FontCategoryName='" + SqlText(FontCategoryName) + "', FontList = '" + SqlText(FontList) + "',FontCode=" + FontCode + " where FontCategoryName='" + SqlText(category) + "'";
                    break;
            }
            DBModule.GetExecuteNonQuery(xQuery, "LeoMaster", true);

        }
        /// <summary>
        /// Returns true and shows a message when any font in ftlist already appears in another
        /// category. ftnm "-1" compares against every row; any other value skips the row with that
        /// name so a category does not clash with itself. Only the first clashing category is
        /// reported, and an empty ftlist never clashes because empty entries are removed.
        /// </summary>
        bool Fontisreplicated(string ftlist, string ftnm)
        {
            bool chk = false;
            string fontcate;
            string strSql;
            string[] stringSeparators = new string[] { "*#*" };
            string[] Seloldfonts = ftlist.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
            if (ftnm == "-1")
            {
                strSql = "Select FontCategoryName,FontList  from FontCategoryMaster";
            }
            else
            {
                strSql = "Select FontCategoryName,FontList  from FontCategoryMaster where FontCategoryName <>'" + SqlText(ftnm) + "' ";
            }
            DataTable ftDataTable = DBModule.GetDataTable(strSql, "LeoMaster", true);
            int nCount = ftDataTable.Rows.Count;
            if (nCount > 0)
            {


                string[] stringSeparators2;
                fontcate = "";
                for (int v = 0; v < nCount; v++)
                {
                    fontcate = Convert.ToString(ftDataTable.Rows[v]["FontCategoryName"]);
                    string ftlisout = Convert.ToString(ftDataTable.Rows[v]["FontList"]);
                    string[] stringSeparators2tot = new string[] { "*#*" };
                    stringSeparators2 = ftlisout.Split(stringSeparators2tot, StringSplitOptions.RemoveEmptyEntries);

                    string fontwc;
                    chk = IsAnyfontIncategory(Seloldfonts, stringSeparators2, out fontwc);

                    if (chk)
                    {
                        MessageBox.Show(fontwc + " font already exists in " + fontcate + " Category", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                        break;
                    }

                }
            }
            return chk;
        }


        /// <summary>
        /// Looks for the first name in SeloldColr that also occurs in DBColor using exact,
        /// case-sensitive comparison, and returns that name through exstcat; both loops stop at the
        /// first match.
        /// </summary>
        bool IsAnyfontIncategory(string[] SeloldColr, string[] DBColor, out string exstcat)
        {
            exstcat = "";
            bool blnExists = false;
            for (int i = 0; i < SeloldColr.Length; i++)
            {
                for (int v = 0; v < DBColor.Length; v++)
                {
                    if (SeloldColr[i] == DBColor[v])
                    {
                        exstcat = SeloldColr[i];
                        blnExists = true;
                        break;
                    }
                }
                if (blnExists)
                {
                    break;
                }
            }
            return blnExists;
        }
        #endregion Buttonclick

        /// <summary>
        /// On OK the combo text becomes the new name and mode 1 is set, while category still holds
        /// the old name that Save will match on; cancelling leaves mode 0.
        /// </summary>
        private void btnRename_Click(object sender, RoutedEventArgs e)
        {
            intRenameCat = 0;
            DialogOutcome ftcat = InputDialog.InputBox("Enter the new name for font category " + CategoryComboBox.Text.Trim() + ".\nYour current font category list will be copied to new category.", "Rename Category", CategoryComboBox.Text + "-1");
            if (ftcat.Result == MessageBoxResult.OK)
            {
                CategoryComboBox.Text = ftcat.Message;
                intRenameCat = 1;
            }
        }

        /// <summary>
        /// Validates the name and the code, then picks one of three writes; each path that writes
        /// shows "Record Saved", and the early returns leave the form and mode unchanged.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            string fontcatname = CategoryComboBox.Text.Trim();
            if (string.IsNullOrEmpty(fontcatname))
            {
                MessageBox.Show("Font category name cannot be empty", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            
            string ft;
            ft = ReturnFontList();
            // FontCodeBox must hold an integer. Empty or non-numeric text is rejected with a
            // message here, before anything is written.
            int fontcode;
            if (!int.TryParse(FontCodeBox.Text, out fontcode))
            {
                MessageBox.Show("Font code must be a number", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Mode 0: a new name is checked against every category and inserted; an existing name
            // needs confirmation and is checked against all other categories before being updated.
            // Answering No skips the write but still reaches the reload below.
            if (intRenameCat == 0)
            {
                if (!checkfontName(fontcatname))
                {
                    if (!Fontisreplicated(ft, "-1"))
                    {
                        SaveRecord(0, "FontCategoryMaster", fontcatname, ft, fontcode);
                        MessageBox.Show("Record Saved", "Saved", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {

                        return;
                    }
                }
                else if (MessageBox.Show("Already Exit, Overwrite it?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.Yes)
                {
                    if (!Fontisreplicated(ft, fontcatname))
                    {
                        SaveRecord(1, "FontCategoryMaster", fontcatname, ft, fontcode);
                        MessageBox.Show("Record Saved", "Saved", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else if (intRenameCat == 1)
            {
                // Mode 1: the new name must not exist yet; after confirmation, fonts are checked
                // against every category except the old one and the row is renamed in place.
                if (!checkfontName(fontcatname))
                {
                    if (MessageBox.Show("You want to rename it?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.Yes)
                    {
                        if (!Fontisreplicated(ft, category))
                        {
                            SaveRecord(2, "FontCategoryMaster", fontcatname, ft, fontcode);
                            MessageBox.Show("Record Saved", "Saved", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Name Already exists. Please select a new name.", "Exists", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

            }
            // Resets the mode and refreshes the combo, then reselects the saved name so its fonts
            // and code are loaded again.
            intRenameCat = 0;
            LoadFontCatCombo();
            CategoryComboBox.SelectedValue = fontcatname;

        }

        /// <summary>
        /// Needs a category actually picked in the combo, since typed text alone has no
        /// SelectedItem; after confirmation the row with that name is deleted and the combo
        /// reloaded, which selects the first remaining category.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (CategoryComboBox.SelectedIndex == -1)
            {
                MessageBox.Show("No Record Exist for category " + CategoryComboBox.Text, "Record Not Exist", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (MessageBox.Show("Are you sure to delete this record?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                DBModule.GetExecuteNonQuery("Delete from FontCategoryMaster where FontCategoryName = '" + SqlText(CategoryComboBox.SelectedItem.ToString()) + "'", "LeoMaster", true);
                MessageBox.Show("Record Deleted Successfully...", "Deleted", MessageBoxButton.OK, MessageBoxImage.Information);

                LoadFontCatCombo();
            }
        }

        /// <summary>
        /// Closes the form by removing this control from the nearest Panel ancestor that
        /// ArrayHelpers.FindAncestor returns.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            var panel = ArrayHelpers.FindAncestor<Panel>(this);
            panel.Children.Remove(this);
        }


        /// <summary>
        /// Only builds the XAML content; filling the lists, captions and colours is left to Reload.
        /// </summary>
        public FontCategoryMaster()
        {
            this.InitializeComponent();
        }
    }
}
