/*
 * Lets the user define and keep character-by-character translations from a source font to a
 * destination font, stored as six-column rows of a translation table that is reached through
 * DallaRa.DBModule with the "LeoMaster" argument. BuildFontMappers must run first: it creates the
 * two Character_Map pickers that almost every other method reads, applies language and theme,
 * restores the saved font choices and fills the selector of saved pairs. Font changes and
 * completed save, delete and new-mapping actions call BindGrid, which reloads the grid rows for
 * the current pair. Picking a grid row fills the string, number and hex boxes, and typing in a
 * string box recomputes its number and hex boxes through ApllySath. Font names pass through
 * ResolveFontCategory, so a font listed in a FontCategoryMaster category is stored under the first
 * member of that category already used in the translation table.
 */
using System;
using DallaRa;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Resources;
using System.Diagnostics;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for font_mapper.xaml
    /// </summary>
    public sealed partial class Font_Mapper : UserControl
    {
        public Font_Mapper()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Index passed to GlobalState.SetLanguageByIndex and given to each Character_Map as
        /// ResourceIndex; set it before BuildFontMappers, which applies the language.
        /// </summary>
        public byte LanguageId;
        /// <summary>
        /// True only while a grid row is being copied into the boxes; the text-change handlers
        /// return early during that time.
        /// </summary>
        private bool loadedCalled = false;
        /// <summary>
        /// Base size for GridFill: buttons and labels use it as is, and the header uses twice it
        /// (28).
        /// </summary>
        int fontSize = 14;

        FontFamily selectedFontFamily;
        /// <summary>
        /// Set by ApplyLanguage; SetControlsText and btnCopy_Click read their strings from it, so
        /// neither works before the language has been applied.
        /// </summary>
        ResourceManager resourceManager;
        /// <summary>
        /// Source font picker, placed in MappingGrid row 0; its selection supplies Source_font_name
        /// for every query.
        /// </summary>
        Character_Map characterMap1;
        /// <summary>
        /// Destination font picker, placed in row 1; its selection supplies destination_font_name.
        /// </summary>
        Character_Map characterMap2;
        /// <summary>
        /// Joins source and destination names into the single strings shown in MappingSelector;
        /// setSavedMappedFonts builds the items with it, BindGrid matches against it and
        /// MappingSelector_SelectionChanged splits on it, so all three must see the same value.
        /// </summary>
        string fontPairSeparator;

        /// <summary>
        /// Builds and wires both pickers; each call adds two more Character_Map children to
        /// MappingGrid, so it is meant to run once per control.
        /// </summary>
        public void BuildFontMappers()
        {
            #region Character Map
            characterMap1 = new Character_Map();
            // Double-clicking a symbol in the source picker appends it to SourceStringBox.
            characterMap1.PreviewMouseDoubleClick += new MouseButtonEventHandler(txtSrc_PreviewMouseDoubleClick);
            // On a font change the source box takes the new font and the selected index is stored
            // in GlobalState.FontMapperSourceFontIndex, which is later read back to restore the selection. The
            // grid is then rebound for the new pair.
            characterMap1.AddFontChangedHandler(new EventHandler((c, e) =>
            {
                FontFamily fnt = null;
                fnt = (c as Character_Map).cmbFonts.SelectedItem as FontFamily;
                SourceStringBox.SetValue(Control.FontFamilyProperty, fnt);
                GlobalState.FontMapperSourceFontIndex = characterMap1.cmbFonts.SelectedIndex;
                BindGrid();
            }));
            // Row 0 holds the source picker and row 1 the destination picker.
            characterMap1.SetValue(Grid.RowProperty, 0);
            MappingGrid.Children.Add(characterMap1);

            characterMap2 = new Character_Map();
            // Double-clicking a symbol in the destination picker appends it to DestStringBox.
            characterMap2.PreviewMouseDoubleClick += new MouseButtonEventHandler(txtDest_PreviewMouseDoubleClick);
            // The destination handler mirrors the source one but stores its index in
            // GlobalState.FontMapperDestFontIndex.
            characterMap2.AddFontChangedHandler(new EventHandler((c, e) =>
            {
                FontFamily fnt = null;
                fnt = (c as Character_Map).cmbFonts.SelectedItem as FontFamily;
                DestStringBox.SetValue(Control.FontFamilyProperty, fnt);
                GlobalState.FontMapperDestFontIndex = characterMap2.cmbFonts.SelectedIndex;
                BindGrid();
            }));
            characterMap2.SetValue(Grid.RowProperty, 1);
            MappingGrid.Children.Add(characterMap2);


            // The string boxes start in the pickers' current fonts, so typed or loaded characters
            // render in the fonts they map from and to.
            SourceStringBox.SetValue(Control.FontFamilyProperty, characterMap1.GetCurrentFamily());
            DestStringBox.SetValue(Control.FontFamilyProperty, characterMap2.GetCurrentFamily());

            // ApplyLanguage relabels and themes both pickers, so it must come after they exist;
            // BindGrid first loads the rows for the pickers' starting fonts.
            BindGrid();
            ApplyLanguage();


            // Restores the last chosen fonts kept in GlobalState; a selection change may raise the
            // font-changed handler above, which stores the index again and rebinds the grid for
            // the restored pair.
            characterMap1.cmbFonts.SelectedIndex = GlobalState.FontMapperSourceFontIndex;
            characterMap1.SetCurrentFamily(characterMap1.cmbFonts.SelectedItem as FontFamily);


            characterMap2.cmbFonts.SelectedIndex = GlobalState.FontMapperDestFontIndex;
            characterMap2.SetCurrentFamily(characterMap2.cmbFonts.SelectedItem as FontFamily);
            #endregion

            // The selector is filled last, after the fonts are restored, and selects its first
            // saved pair.
            setSavedMappedFonts();
        }
        /// <summary>
        /// Loads the resource set for LanguageId, then relabels the controls (SetControlsText,
        /// which ends in GridFill) and repaints them; any exception is shown in a message box and
        /// not rethrown.
        /// </summary>
        internal void ApplyLanguage()
        {
            try
            {
                resourceManager = GlobalState.SetLanguageByIndex(LanguageId);
                GlobalState.ResetLanguage();

                SetControlsText();
                ApplyTheme();
            }
            catch (Exception ex)
            {
                // new StackFrame() describes the current method, so the message names the method
                // where the error was caught; every catch in this class uses the same pattern.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Repaints every control from GlobalState.FontScheme colours, then calls each picker's own
        /// ApplyTheme; if the pickers are not built yet, the exception lands in the catch and the
        /// grid and selector colours after it are skipped.
        /// </summary>
        internal void ApplyTheme()
        {
            Style modernStyle;
            try
            {
                this.Background = new SolidColorBrush(GlobalState.FontScheme.MainWindow_BGCOLOR);
                HeaderLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.MainWindow_SubHeader_ForeColor);
                HeaderLabel.Background = new SolidColorBrush(GlobalState.FontScheme.MainWindow_SubHeader_BGCOLOR);

                NewButton.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);
                SaveButton.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);
                DeleteButton.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);
                CloseButton.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);
                NewMappingButton.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);
                CopyMappingButton.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);
                SourceFontDecreaseButton.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);
                DestFontDecreaseButton.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);
                SourceFontIncreaseButton.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);
                DestFontIncreaseButton.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);

                NewButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);
                SaveButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);
                DeleteButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);
                CloseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);
                NewMappingButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);
                CopyMappingButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);
                SourceFontDecreaseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);
                DestFontDecreaseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);
                SourceFontIncreaseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);
                DestFontIncreaseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);

                SourceFontNameLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_ForeColor);
                SourceFontStringLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_ForeColor);
                SourceFontNumLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_ForeColor);
                DestFontNameLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_ForeColor);
                DestFontStringLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_ForeColor);
                DestFontNumLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_ForeColor);

                SourceFontNameLabel.Background = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_BgColor);
                SourceFontStringLabel.Background = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_BgColor);
                SourceFontNumLabel.Background = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_BgColor);
                DestFontNameLabel.Background = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_BgColor);
                DestFontStringLabel.Background = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_BgColor);
                DestFontNumLabel.Background = new SolidColorBrush(GlobalState.FontScheme.MainWindow_Label_BgColor);

                SourceStringBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.PgSetup_FontForeColor);
                SourceFontNumBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.PgSetup_FontForeColor);
                SourceHexBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.PgSetup_FontForeColor);
                DestStringBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.PgSetup_FontForeColor);
                DestFontNumBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.PgSetup_FontForeColor);
                DestHexBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.PgSetup_FontForeColor);

                SourceStringBox.Background = new SolidColorBrush(GlobalState.FontScheme.PgSetup_BGColor);
                SourceFontNumBox.Background = new SolidColorBrush(GlobalState.FontScheme.PgSetup_BGColor);
                SourceHexBox.Background = new SolidColorBrush(GlobalState.FontScheme.PgSetup_BGColor);
                DestStringBox.Background = new SolidColorBrush(GlobalState.FontScheme.PgSetup_BGColor);
                DestFontNumBox.Background = new SolidColorBrush(GlobalState.FontScheme.PgSetup_BGColor);
                DestHexBox.Background = new SolidColorBrush(GlobalState.FontScheme.PgSetup_BGColor);

                SplitterTop.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);
                SplitterBottom.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Button_BgColor);
                SplitterTop.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);
                SplitterBottom.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Button_ForeColor);

                characterMap1.ApplyTheme();
                characterMap2.ApplyTheme();

                // One style object serves both the column headers and the row headers.
                modernStyle = LanguageHelpers.ControlStyle();
                TranslationGrid.Background = new SolidColorBrush(GlobalState.FontScheme.PgSetup_BGColor);
                TranslationGrid.Foreground = new SolidColorBrush(GlobalState.FontScheme.PgSetup_FontForeColor);
                TranslationGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.Master_Row_Separator_Color);
                TranslationGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.Master_Row_Separator_Color);
                TranslationGrid.RowBackground = new SolidColorBrush(GlobalState.FontScheme.PgSetup_BGColor);
                TranslationGrid.ColumnHeaderStyle = modernStyle;
                TranslationGrid.RowHeaderStyle = modernStyle;
                MappingSelector.Background = new SolidColorBrush(GlobalState.FontScheme.Master_Selection_Background);
                MappingSelector.Foreground = new SolidColorBrush(GlobalState.FontScheme.Master_Selection_FontForeColor);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Both double-click handlers share CheckIfSymbolSelectedToInsert_Old and differ only in
        /// the box that receives the symbol.
        /// </summary>
        void txtSrc_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CheckIfSymbolSelectedToInsert_Old(SourceStringBox, e);
        }

        void txtDest_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CheckIfSymbolSelectedToInsert_Old(DestStringBox, e);
        }

        /// <summary>
        /// Keeps SourceFontNumBox and SourceHexBox in step with SourceStringBox while the user
        /// types.
        /// </summary>
        void txt_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // While dataGridSrcDest_SelectionChanged is filling the boxes, recomputing would
                // replace the number stored in the row with ApllySath's derived one.
                if (loadedCalled)
                {
                    return;
                }
                this.ApllySath(SourceStringBox, SourceFontNumBox, SourceHexBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }

        }

        /// <summary>
        /// The destination twin of txt_TextChanged: it updates DestFontNumBox and DestHexBox from
        /// DestStringBox.
        /// </summary>
        void txt1_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (loadedCalled)
                {
                    return;
                }
                this.ApllySath(DestStringBox, DestFontNumBox, DestHexBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }

        }
        /// <summary>
        /// Takes the text of the double-clicked element when it is a SymbolView (its SymbolText) or
        /// a plain TextBlock, and adds it at the end of txt, not at the caret; any other element
        /// leaves value null and nothing is added.
        /// </summary>
        void CheckIfSymbolSelectedToInsert_Old(TextBox txt, MouseButtonEventArgs e)
        {

            Type[] bu = { typeof(SymbolView), typeof(TextBlock) };
            string value = null;

            Type type = e.OriginalSource.GetType();

            if (ArrayHelpers.ContainsInAny<Type>(type, bu))
            {
                if (e.OriginalSource is SymbolView)
                {
                    value = (e.OriginalSource as SymbolView).SymbolText.Text;
                }
                else if (e.OriginalSource is TextBlock)
                {
                    value = (e.OriginalSource as TextBlock).Text;
                }
            }

            if (value != null)
            {
                txt.AppendText(value);


            }

        }
        /// <summary>
        /// Closes the mapper by removing this control from the Panel returned by
        /// ArrayHelpers.FindAncestor; an error there is reported, not thrown.
        /// </summary>
        void Root_Parent_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                Panel parent = ArrayHelpers.FindAncestor<Panel>(this);
                parent.Children.Remove(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }

        }
        /// <summary>
        /// Shrinks the source text by one unit unless the size is exactly 1, e.g. 3 → 2 → 1 → 1.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            SourceStringBox.FontSize = SourceStringBox.FontSize != 1 ? SourceStringBox.FontSize - 1 : 1;
        }

        /// <summary>
        /// Grows the source text by one unit, with no upper limit.
        /// </summary>
        private void Button1_Click(object sender, RoutedEventArgs e)
        {
            SourceStringBox.FontSize += 1;

        }

        /// <summary>
        /// Clears only the two string boxes; BindGrid and setSavedMappedFonts call it with null
        /// arguments to reset the editor before loading.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            SourceStringBox.Text = "";
            DestStringBox.Text = "";
        }

        /// <summary>
        /// Saves one translation row keyed by source font, destination font, source string and
        /// source number; it asks before inserting a new key or overwriting an existing one, and
        /// rebinds the grid only when a write took place.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // Both strings are required; the number boxes are not checked and are saved as
                // they stand.
                if (String.IsNullOrEmpty(SourceStringBox.Text))
                {
                    MessageBox.Show("Please provide text in Source String", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    SourceStringBox.Focus();
                    return;
                }
                if (String.IsNullOrEmpty(DestStringBox.Text))
                {
                    MessageBox.Show("Please provide text in Destination String", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    DestStringBox.Focus();
                    return;
                }
                bool saved = false;
                // Doubling apostrophes lets the text sit inside the quoted SQL literals below,
                // e.g. it's becomes it''s.
                string src_str = this.SourceStringBox.Text.Replace("'", "''");
                string dest_str = this.DestStringBox.Text.Replace("'", "''");
                // Font names go through ResolveFontCategory, so a category member is stored under
                // the name its category already uses.
                string srcvalue = EscapeSql(ResolveFontCategory(this.characterMap1.cmbFonts.Text));
                string destvalue = EscapeSql(ResolveFontCategory(this.characterMap2.cmbFonts.Text));
                string src_num = EscapeSql(this.SourceFontNumBox.Text);
                string dest_num = EscapeSql(this.DestFontNumBox.Text);
                string[] str;
                string dbQuery = "select * from translation where Source_font_name = '" + srcvalue + "' and destination_font_name = '" + destvalue + "' and source_font_string = '" + src_str + "' and source_font_num = '" + src_num + "'";

                // A null scalar is taken to mean that no row matches the key; the key leaves out
                // the destination string and number, so those are what an overwrite changes.
                if (DallaRa.DBModule.GetExecuteScalar(dbQuery, "LeoMaster", true) == null)
                {
                    if (MessageBox.Show("Translation does not exists. Do you want to save new?", "Save New",
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The insert has no column list, so the values fill the table's columns in
                        // order: source font, destination font, source string, destination string,
                        // source number, destination number; the grid handler reads them back at
                        // positions 2 to 5.
                        str = new string[13] { "insert into translation values ('", srcvalue, "', '", destvalue, "', '", src_str, "', '", dest_str, "','", src_num, "','", dest_num, "')" };
                        dbQuery = String.Concat(str);
                        DallaRa.DBModule.GetExecuteNonQuery(dbQuery, "LeoMaster", true);
                        saved = true;
                    }
                }
                else
                {
                    if (MessageBox.Show("Translation exists. Do you want to overwrite it?", "Overwrite",
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // Rewrites all six columns of the rows that match the same four-part key
                        // used in the lookup; the first four values equal that key, so in effect
                        // only the destination string and number change.
                        dbQuery = "update translation set Source_font_name = '" + srcvalue + "', destination_font_name = '" + destvalue + "', source_font_string = '" + src_str
                        + "', destination_font_string = '" + dest_str
                        + "', source_font_num = '" + src_num
                        + "', destination_font_num = '" + dest_num
                        + "' where Source_font_name = '" + srcvalue + "' and destination_font_name = '" + destvalue + "' and source_font_string = '" + src_str
                        + "' and source_font_num = '" + src_num + "'";
                        DallaRa.DBModule.GetExecuteNonQuery(dbQuery, "LeoMaster", true);
                        saved = true;
                    }
                }
                if (saved)
                {
                    BindGrid();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Replaces the whole mapping for the current pair with a blank one: after confirmation it
        /// deletes every row of the pair, then inserts one row per code point in the source
        /// picker's CharacterGlyphMap.
        /// </summary>
        private void btnNewMapping_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string srcFont = EscapeSql(ResolveFontCategory(characterMap1.cmbFonts.Text)), destFont = EscapeSql(ResolveFontCategory(characterMap2.cmbFonts.Text));

                if (MessageBox.Show("Are u sure to set new font mapping? Once set it won't be undone!", "Set new",
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Every row of the pair is removed, including entries the user has already
                    // filled in, and this is what the dialog warns cannot be undone.
                    DallaRa.DBModule.GetExecuteNonQuery("Delete from translation where Source_font_name = '" + srcFont + "' and destination_font_name = '" + destFont + "'", "LeoMaster", true);

                    using (DisposableScope scope = new DisposableScope())
                    {
                        ArrayHelpers.ForEach<KeyValuePair<int, ushort>>(characterMap1.CharacterGlyphMap, (c) =>
                        {


                            // Each row maps the character to a single space: for key 65 the row is
                            // (src, dest, 'A', ' ', '0 65', '0 32'), where 32 is the code of the
                            // space; the number columns use the same "0 n" form as ApllySath.
                            DallaRa.DBModule.GetExecuteNonQuery("insert into translation values('" + srcFont + "', '" + destFont + "', '" + Char.ConvertFromUtf32(c.Key).Replace("'", "''") + "', ' ', '0 " + c.Key + "', '0 " + Convert.ToInt32(Convert.ToChar(" ")) + "')", "LeoMaster", true);

                        });

                        // The grid is reloaded with the new rows before the success message
                        // appears.
                        BindGrid();
                    }
                    MessageBox.Show("New Mapping Complete", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Copies the current source→destination mapping onto a third font chosen in a modal
        /// dialog. With F1 as source, F2 as destination and F3 chosen, it deletes every F1→F3 row,
        /// copies each F1→F2 row as F1→F3 with columns 2 to 5 unchanged, then selects F3 in the
        /// destination picker.
        /// </summary>
        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog is owned by the enclosing Fixedpagelayout window and uses its icon.
                Fixedpagelayout fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
                Window chooseFont = new Window();
                chooseFont.Owner = fixedpagelayout;
                chooseFont.Title = "Select New Destination Font to be copied to";
                chooseFont.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                chooseFont.ResizeMode = System.Windows.ResizeMode.NoResize;
                chooseFont.Icon = fixedpagelayout.Icon;
                chooseFont.ShowInTaskbar = false;
                chooseFont.Width = 656;
                chooseFont.Height = 242;

                Character_Map characterMap = new Character_Map();
                // The dialog's picker shows gd1ComponentFonts and takes its caption from item 11
                // of the FontMapper resource strings, so resourceManager must already be set by
                // ApplyLanguage.
                characterMap.gd1ComponentFonts.Visibility = Visibility.Visible;
                characterMap.previewLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("FontMapper"), ref resourceManager)[11];
                characterMap.ResourceIndex = LanguageId;
                characterMap.LoadResources();



                chooseFont.Content = characterMap;
                chooseFont.ShowDialog();
                // Only a DialogResult of true, which the hosted picker must set, goes on to the
                // copy; false or null ends the action.
                bool? resultDialog = chooseFont.DialogResult;
                if (resultDialog == true)
                {
                    if (MessageBox.Show("Are u sure you want to remove old mapping and copy new mapping? Once copied it won't be undone!", "Copy",
                            MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The variable names differ from the table columns: destFont (the source
                        // picker's font) goes into Source_font_name, and srcFont (the font chosen
                        // in the dialog) goes into destination_font_name.
                        string srcFont = EscapeSql(ResolveFontCategory(characterMap.cmbFonts.Text)),
                        destFont = EscapeSql(ResolveFontCategory(characterMap1.cmbFonts.Text)),
                            copyTo = EscapeSql(ResolveFontCategory(characterMap2.cmbFonts.Text));
                        // Earlier F1→F3 rows are cleared first, so repeating a copy does not
                        // duplicate entries.
                        DallaRa.DBModule.GetExecuteNonQuery("Delete from translation where Source_font_name = '" + destFont + "' and destination_font_name = '" + srcFont + "'", "LeoMaster", true);

                        // Reads the F1→F2 rows that will be copied.
                        DataTable dataTable = DallaRa.DBModule.GetDataTable("select * from translation where Source_font_name = '" + destFont + "' and destination_font_name = '" + copyTo + "'", "LeoMaster", true);
                        ArrayHelpers.ForEach<DataRow>(dataTable.AsEnumerable(), d =>
                        {
                            // Columns 2 to 5 are the source string, destination string, source
                            // number and destination number; each is quoted again before it is
                            // written back.
                            DallaRa.DBModule.GetExecuteNonQuery("insert into translation values('" + destFont + "', '" + srcFont + "', '" + d[2].ToString().Replace("'", "''") + "', '" + d[3].ToString().Replace("'", "''") + "', '" + EscapeSql(d[4].ToString()) + "', '" + EscapeSql(d[5].ToString()) + "')", "LeoMaster", true);

                        });
                        // The destination picker receives the dialog's own FontFamily item, so the
                        // copied pair becomes the current one.
                        characterMap2.cmbFonts.SelectedItem = characterMap.cmbFonts.SelectedItem;
                        MessageBox.Show("New Mapping Copied", "Success", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }


        /// <summary>
        /// Shrinks the destination text by one unit unless the size is exactly 1.
        /// </summary>
        private void Button2_Click(object sender, RoutedEventArgs e)
        {
            DestStringBox.FontSize = DestStringBox.FontSize != 1 ? DestStringBox.FontSize - 1 : 1;
        }

        /// <summary>
        /// Grows the destination text by one unit, with no upper limit.
        /// </summary>
        private void Button3_Click(object sender, RoutedEventArgs e)
        {
            DestStringBox.FontSize += 1;

        }

        /// <summary>
        /// Deletes the rows that match source font, destination font, source string and source
        /// number, after confirmation; the lookup and the delete use the same key, so nothing is
        /// removed when the source boxes no longer match a saved row.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string src_str = this.SourceStringBox.Text.Replace("'", "''");
                string srcvalue = EscapeSql(ResolveFontCategory(this.characterMap1.cmbFonts.Text));
                string destvalue = EscapeSql(ResolveFontCategory(this.characterMap2.cmbFonts.Text));
                string src_num = EscapeSql(this.SourceFontNumBox.Text);
                string[] str;

                string dbQuery = "select * from translation where Source_font_name = '" + srcvalue + "' and destination_font_name = '" + destvalue + "' and source_font_string = '" + src_str + "' and source_font_num = '" + src_num + "'";

                if (DallaRa.DBModule.GetExecuteScalar(dbQuery, "LeoMaster", true) == null)
                {
                    MessageBox.Show("Translation does not exists. Deletion cannot be done.", "No deletion", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    if (MessageBox.Show("Translation exists. Are you sure you want to delete it?", "Delete",
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        str = new string[9] { "delete from translation where Source_font_name = '", srcvalue, "' and destination_font_name = '", destvalue, "' and source_font_string = '", src_str, "' and source_font_num = '", src_num, "'" };
                        dbQuery = String.Concat(str);
                        DallaRa.DBModule.GetExecuteNonQuery(dbQuery, "LeoMaster", true);

                        BindGrid();

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Fills both halves of the editor from the chosen row: positions 2 and 4 are the source
        /// string and number, and 3 and 5 are the destination string and number. Each hex box is
        /// rebuilt from its string, with each UTF-16 unit in upper-case hex joined by '+', e.g.
        /// "Ab" gives 41+62.
        /// </summary>
        private void dataGridSrcDest_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection change that only removes rows, such as clearing ItemsSource, adds
            // nothing and is ignored.
            if (e.AddedItems.Count < 1)
            {
                return;
            }

            // Cast<string> requires every column of the row to hold a string.
            string[] rowValue = ((System.Data.DataRowView)(e.AddedItems[0])).Row.ItemArray.Cast<string>().ToArray<string>();

            // The flag is raised around the box writes so the text-change handlers keep the saved
            // number values and do not recompute them.
            loadedCalled = true;
            this.SourceStringBox.Text = rowValue[2];
            this.SourceFontNumBox.Text = rowValue[4];

            string uni = string.Empty;
            foreach (var item in rowValue[2])
            {
                uni += Convert.ToInt32(item).ToString("X") + "+";
            }
            // The trailing '+' is cut off unless the string was empty.
            this.SourceHexBox.Text = string.IsNullOrEmpty(uni) ? uni : uni.Substring(0, uni.Length - 1);

            this.DestStringBox.Text = rowValue[3];
            this.DestFontNumBox.Text = rowValue[5];
            uni = string.Empty;
            foreach (var item in rowValue[3])
            {
                uni += Convert.ToInt32(item).ToString("X") + "+";
            }
            this.DestHexBox.Text = string.IsNullOrEmpty(uni) ? uni : uni.Substring(0, uni.Length - 1);
            loadedCalled = false;
        }
        /// <summary>
        /// Reloads the grid for the pair chosen in the two pickers, with both names passed through
        /// ResolveFontCategory. It clears the string boxes first; when the pair has rows it shows
        /// them ordered by source string, selects the first and points MappingSelector at the pair,
        /// and otherwise it empties the grid and clears the selector.
        /// </summary>
        void BindGrid()
        {
            try
            {
                string val;
                // Both pickers must have a SelectedItem; a null item throws here and the error is
                // only reported.
                string src_value = EscapeSql(ResolveFontCategory(characterMap1.cmbFonts.SelectedItem.ToString())), dest_value = EscapeSql(ResolveFontCategory(characterMap2.cmbFonts.SelectedItem.ToString()));
                btnNew_Click(null, null);

                val = "select distinct Source_font_name, destination_font_name from translation where Source_font_name = '" + src_value + "' and destination_font_name = '" + dest_value + "'";
                // The distinct query only tests whether the pair has any rows; the full rows are
                // fetched next.
                if (DallaRa.DBModule.GetDataTable(val, "LeoMaster", true).Rows.Count > 0)
                {
                    val = "select * from translation where Source_font_name = '" + src_value + "' and destination_font_name = '" + dest_value
                        + "' order by source_font_string";
                    DataTable dataTable = DallaRa.DBModule.GetDataTable(val, "LeoMaster", true);

                    // Columns 2 and 3 hold the source and destination strings, so the next lines
                    // give each the font of its own picker.
                    TranslationGrid.ItemsSource = dataTable.DefaultView;
                    (TranslationGrid.Columns[2] as DataGridTextColumn).FontFamily = characterMap1.cmbFonts.SelectedItem as FontFamily;
                    (TranslationGrid.Columns[3] as DataGridTextColumn).FontFamily = characterMap2.cmbFonts.SelectedItem as FontFamily;
                    if (TranslationGrid.Items.Count > 0)
                    {
                        // Selecting the first row hands it to the grid's selection handler, so the
                        // editor shows an entry.
                        TranslationGrid.SelectedIndex = 0;
                    }

                    // The selector key uses the picker names, not the ResolveFontCategory results,
                    // so a pair stored under another category member may match no entry and leave
                    // the selector without a selection.
                    string selectedPair = characterMap1.cmbFonts.SelectedItem.ToString() + fontPairSeparator + characterMap2.cmbFonts.SelectedItem.ToString();
                    MappingSelector.SelectedValue = selectedPair;
                }
                else
                {


                    TranslationGrid.ItemsSource = null;
                    // Index -1 clears the selector, and MappingSelector_SelectionChanged ignores
                    // that index.
                    MappingSelector.SelectedIndex = -1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Fills MappingSelector with every distinct saved pair as one "source + separator +
        /// destination" string, sorted by that string, and selects the first; when there are no
        /// rows it binds nothing.
        /// </summary>
        void setSavedMappedFonts()
        {
            try
            {
                string val;
                // ItemsSource is cleared before Items.Clear because WPF does not allow Items to be
                // changed while ItemsSource is in use.
                MappingSelector.ItemsSource = null;
                MappingSelector.Items.Clear();
                ResolveFontCategory(characterMap1.cmbFonts.SelectedItem.ToString());
                ResolveFontCategory(characterMap2.cmbFonts.SelectedItem.ToString());
                btnNew_Click(null, null);

                DataTable dt;
                // || is SQL string concatenation, so each row yields one string such as F1,
                // separator, F2, aliased as Column.
                val = "select distinct Source_font_name || '" + fontPairSeparator
                    + "' || destination_font_name as Column from  translation order by Source_font_name || '" + fontPairSeparator
                    + "' || destination_font_name";
                dt = DallaRa.DBModule.GetDataTable(val, "LeoMaster", true);

                if (dt.Rows.Count > 0)
                {
                    MappingSelector.ItemsSource = dt.AsEnumerable().Select<DataRow, string>(row => { return row["Column"].ToString(); });
                    // Selecting the first entry lets the selection handler move both pickers to
                    // that saved pair.
                    MappingSelector.SelectedIndex = 0;
                }
                else
                {
                    MappingSelector.ItemsSource = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Splits the chosen pair string on fontPairSeparator and selects the two halves in the
        /// pickers as new FontFamily objects; index -1 (nothing selected) is ignored. A string
        /// without the separator gives a one-element array, so navigate[1] throws and the error is
        /// only reported.
        /// </summary>
        private void MappingSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (MappingSelector.SelectedIndex != -1)
                {
                    string img = MappingSelector.SelectedItem.ToString();

                    string[] navigate = img.Split(new string[] { fontPairSeparator }, StringSplitOptions.None);

                    string setSrcFontName = navigate[0], setDestFontName = navigate[1];


                    characterMap1.cmbFonts.SelectedItem = new FontFamily(setSrcFontName);
                    characterMap2.cmbFonts.SelectedItem = new FontFamily(setDestFontName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }


        }


        #region APPL_LOGIC
        /// <summary>
        /// Sets fixed fonts and sizes from fontSize and GlobalState.FontScheme, then gives
        /// LanguageId to both pickers and has them load their own resources; SetControlsText calls
        /// it last.
        /// </summary>
        private void GridFill()
        {
            try
            {
                HeaderLabel.FontFamily = GlobalState.FontScheme.Arial;
                HeaderLabel.FontSize = fontSize * 2;

                NewButton.FontFamily = GlobalState.FontScheme.Microsoft_Sans_Serif;
                NewButton.FontSize = fontSize;
                SaveButton.FontFamily = GlobalState.FontScheme.Microsoft_Sans_Serif;
                SaveButton.FontSize = fontSize;
                DeleteButton.FontFamily = GlobalState.FontScheme.Microsoft_Sans_Serif;
                DeleteButton.FontSize = fontSize;
                CloseButton.FontFamily = GlobalState.FontScheme.Microsoft_Sans_Serif;
                CloseButton.FontSize = fontSize;
                NewMappingButton.FontFamily = GlobalState.FontScheme.Microsoft_Sans_Serif;
                NewMappingButton.FontSize = fontSize;
                CopyMappingButton.FontFamily = GlobalState.FontScheme.Microsoft_Sans_Serif;
                CopyMappingButton.FontSize = fontSize;

                SourceFontNameLabel.FontFamily = GlobalState.FontScheme.Arial_Unicode_MS_1;
                SourceFontNameLabel.FontSize = fontSize;
                SourceFontStringLabel.FontFamily = GlobalState.FontScheme.Arial_Unicode_MS_1;
                SourceFontStringLabel.FontSize = fontSize;
                SourceFontNumLabel.FontFamily = GlobalState.FontScheme.Arial_Unicode_MS_1;
                SourceFontNumLabel.FontSize = fontSize;
                DestFontNameLabel.FontFamily = GlobalState.FontScheme.Arial_Unicode_MS_1;
                DestFontNameLabel.FontSize = fontSize;
                DestFontStringLabel.FontFamily = GlobalState.FontScheme.Arial_Unicode_MS_1;
                DestFontStringLabel.FontSize = fontSize;
                DestFontNumLabel.FontFamily = GlobalState.FontScheme.Arial_Unicode_MS_1;
                DestFontNumLabel.FontSize = fontSize;

                characterMap1.ResourceIndex = LanguageId;
                characterMap1.LoadResources();

                characterMap2.ResourceIndex = LanguageId;
                characterMap2.LoadResources();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Splits the FontMapper resource string with ExpandTemplateSegments and assigns items 0 to
        /// 10 by position (9 to NewMappingButton, 10 to CopyMappingButton; btnCopy_Click reads 11).
        /// The four action buttons each take item 0 of their own resource.
        /// </summary>
        void SetControlsText()
        {

            try
            {
                string[] WindowItems = GlobalState.ExpandTemplateSegments(resourceManager.GetString("FontMapper"), ref resourceManager);

                HeaderLabel.Content = WindowItems[0];
                characterMap1.previewLabel.Content = WindowItems[1] + " :";
                characterMap2.previewLabel.Content = WindowItems[2] + " :";
                SourceFontNameLabel.Content = WindowItems[3];
                SourceFontStringLabel.Content = WindowItems[4];
                SourceFontNumLabel.Content = WindowItems[5];
                DestFontNameLabel.Content = WindowItems[6];
                DestFontStringLabel.Content = WindowItems[7];
                DestFontNumLabel.Content = WindowItems[8];
                CopyMappingButton.Content = WindowItems[10];
                NewMappingButton.Content = WindowItems[9];


                NewButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("New"), ref resourceManager)[0];
                SaveButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Save"), ref resourceManager)[0];
                DeleteButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Delete"), ref resourceManager)[0];
                CloseButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Close"), ref resourceManager)[0];

                GridFill();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }


        }

        /// <summary>
        /// Builds two views of the text in src_tbs, one entry per UTF-16 unit joined by '+':
        /// dest1_tbs gets "0 " plus the decimal code and dest2_tbs the upper-case hex. For "Ab"
        /// that is "0 65+0 98" and "41+62"; empty text gives two empty boxes.
        /// </summary>
        void ApllySath(TextBox src_tbs, TextBox dest1_tbs, TextBox dest2_tbs)
        {
            try
            {
                string src_str = src_tbs.Text,
              dest1_str = string.Empty, dest2_str = string.Empty;
                foreach (var item in src_str)
                {
                    int itemValue = Convert.ToInt32(item);
                    dest2_str += itemValue.ToString("X") + "+";
                    dest1_str += "0 " + itemValue.ToString() + "+";
                }
                // Drops the final '+' unless nothing was added.
                dest2_tbs.Text = string.IsNullOrEmpty(dest2_str) ? dest2_str : dest2_str.Substring(0, dest2_str.Length - 1);
                dest1_tbs.Text = string.IsNullOrEmpty(dest1_str) ? dest1_str : dest1_str.Substring(0, dest1_str.Length - 1);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        /// <summary>
        /// Maps a font name to the name its mapping is stored under. For a font listed in a
        /// FontCategoryMaster category, it returns the first font in that category's list that
        /// already appears in the translation table; if none does, or the font has no category, the
        /// input comes back unchanged. E.g. with the list A*#*B*#*C and only B in use, C resolves
        /// to B.
        /// </summary>
        public string ResolveFontCategory(string value)
        {
            string validFontNameIfCategoryExists = value;
            if (HasFontCategory(value))
            {
                string fontCategoryName = FindCategoryName(value);
                string[] fonts_Name = GetCategoryFonts(fontCategoryName);
                foreach (string font in fonts_Name)
                {
                    if (IsFontUsed(font))
                    {
                        validFontNameIfCategoryExists = font;
                        break;
                    }
                }
            }
            return validFontNameIfCategoryExists;

        }


        /// <summary>
        /// Reads every FontCategoryMaster row, splits its FontList on "*#*" with empty pieces
        /// dropped, and returns the name of the first category whose list holds fontName exactly
        /// (case-sensitive); it returns null when none does, including when the table is empty.
        /// </summary>
        public string FindCategoryName(string fontName)
        {
            string dbQuery = "Select FontCategoryName,FontList  from FontCategoryMaster";
            DataTable dt = DallaRa.DBModule.GetDataTable(dbQuery, "LeoMaster", true);
            string[] separator = { "*#*" };
            string[] result = null;
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string fonts = Convert.ToString(dt.Rows[i]["FontList"]);
                    string allFonts = fonts;
                    string[] array = allFonts.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    result = array;
                    if (result.Contains(fontName))
                    {
                        return Convert.ToString(dt.Rows[i]["FontCategoryName"]);
                    }
                }

            }
            return null;

        }

        /// <summary>
        /// Returns the FontList of the named category split on "*#*", taken from the first matching
        /// row only; an unknown name yields an empty array, so ResolveFontCategory's loop then
        /// keeps its input.
        /// </summary>
        public string[] GetCategoryFonts(string fontCategoryName)
        {

            string[] result = new string[0];
            string dbQuery = "Select FontCategoryName,FontList  from FontCategoryMaster where FontCategoryName='" + EscapeSql(fontCategoryName) + "'";


            DataTable dataTable = DallaRa.DBModule.GetDataTable(dbQuery, "LeoMaster", true);
            string[] separator = { "*#*" };
            int rows = dataTable.Rows.Count;
            if (rows > 0)
            {
                string fonts_Name = Convert.ToString(dataTable.Rows[0]["FontList"]);
                string allFonts = fonts_Name;
                string[] array = allFonts.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                result = array;
            }
            return result;


        }

        /// <summary>
        /// Returns every font in the font's category, or a one-element array holding the font
        /// itself when it has no category.
        /// </summary>
        public string[] ExpandFontList(string fontName)
        {
            string[] result = new string[0];

            string[] font_Name = { fontName };
            if (HasFontCategory(fontName))
            {
                string fontCategoryName = FindCategoryName(fontName);
                result = GetCategoryFonts(fontCategoryName);

            }
            else
            {
                result = font_Name;
            }
            return result;



        }


        /// <summary>
        /// True when FindCategoryName finds a category with a non-empty name.
        /// </summary>
        public bool HasFontCategory(string fontName)
        {
            bool result = false;
            string fontCategoryName = FindCategoryName(fontName);

            if (!string.IsNullOrEmpty(fontCategoryName))
            {
                result = true;
            }
            return result;

        }

        /// <summary>
        /// True when the font appears as source or as destination in any translation row; UNION
        /// merges the two lookups, and a single row is enough.
        /// </summary>
        public bool IsFontUsed(string font)
        {
            bool result = false;
            string dbQuery;
            dbQuery = "select Source_font_name from Translation  where Source_font_name='" + EscapeSql(font) + "'" +
                   "  Union select destination_font_name  from Translation where destination_font_name='" + EscapeSql(font) + "'";

            DataTable dataTable = DallaRa.DBModule.GetDataTable(dbQuery, "LeoMaster", true);
            int rows = dataTable.Rows.Count;
            if (rows > 0)
            {
                result = true;
            }
            return result;

        }

        /// <summary>
        /// Doubles every apostrophe so the value can sit between single quotes in a SQL literal;
        /// null comes back as null, which string concatenation then treats as empty.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }

}
