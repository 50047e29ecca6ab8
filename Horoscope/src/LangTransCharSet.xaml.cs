/*
 * Edits per-font-pair character sets kept in the LangTransCharSet table, one row per source and
 * destination font name, with list columns for eight character categories. BuildCharacterMap adds
 * a Character_Map as the source-font picker and wires its events, then fills the category combo,
 * captions, theme colours and the pair combo. Choosing a pair, target font or category runs
 * read_save_file, which splits the row's columns into the arr_ fields and their length counters.
 * Set_listValues_byResultType then copies the chosen category into up to three list boxes. The
 * user edits those lists through characterTextBox and the add, remove, up and down buttons, and
 * Save joins them back into delimited strings and inserts or updates the row. The shared
 * isUpdating flag stops the pair and target combo handlers from reacting to changes made in code,
 * and processMode picks whether keys are stored plain or swapped with a trailing star.
 */
using DallaRa;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LangTransCharSet.xaml
    /// </summary>
    public sealed partial class LangTransCharSet : UserControl
    {
        /// <summary>
        /// Only loads the XAML. sourceCharMap, the captions, the theme and the pair list are set up
        /// later by BuildCharacterMap, which the owner has to call before the handlers that touch
        /// sourceCharMap can work.
        /// </summary>
        public LangTransCharSet()
        {
            InitializeComponent();
        }

        // [Variable Declaration Part]
        #region "Variable Declaration Part"

        public byte LanguageIndex = 2;
        /// <summary>
        /// Base size that LoadFontColor gives the buttons, labels and list boxes. The title gets
        /// 1.5 times it, so a value of 12 gives an 18-point title.
        /// </summary>
        int fontSize = 0;
        /// <summary>
        /// Set by LoadResourceManager from GlobalState.SetLanguageByIndex. setLabelCaption reads
        /// its captions from it, so it has to be filled before captions are built.
        /// </summary>
        ResourceManager rm;
        /// <summary>
        /// Separator between items inside one stored list column. GetCharList joins list box items
        /// with it, read_save_file splits columns with it, and GetChar0 and GetChar1 use it to
        /// split each replace entry into its left and right halves.
        /// </summary>
        string listDelimiter;
        /// <summary>
        /// Separator between entries of the LeftReplaceWith and RightReplaceWith columns.
        /// GetCharList2 writes each entry as left, listDelimiter, right and puts this between
        /// entries; read_save_file splits on it first, then GetChar0 and GetChar1 split each entry
        /// on listDelimiter.
        /// </summary>
        string pairDelimiter = "";
        /// <summary>
        /// Items of categoryComboBox. The selected index is the category number used by the
        /// switches in Set_listValues_byResultType, categoryComboBox_SelectionChanged and
        /// Insert_LanguageTransCharSet, from 0 (find and replace) to 7 (right shift).
        /// </summary>
        string[] categoryNames;
        /// <summary>
        /// Unstarred font names taken from the last selected pair by PairComboBox_SelectionChanged.
        /// categoryComboBox_SelectionChanged reloads the row for these names when the category
        /// changes.
        /// </summary>
        string sourceFontName;
        string targetFontName;
        /// <summary>
        /// Each arr_ field holds one database list column split into items, and the mi_ or mb_
        /// field next to it holds the length of its longest item as computed by MaxLenStr.
        /// Set_listValues_byResultType fills a list box only when that length is above 0, so an
        /// array holding a single empty string shows as an empty list.
        /// </summary>
        string[] arr_findcharlist;
        string[] arr_replacecharlist;
        /// <summary>
        /// The int counters and the byte ones below all take MaxLenStr's byte result. Only whether
        /// they are above 0 matters to the display code.
        /// </summary>
        int mi_findcharlist = 0;
        int mi_replacecharlist = 0;
        string[] arr_indpvowellist;
        string[] arr_depvowellist1;
        string[] arr_depvowellist2;
        int mi_indpvowellist = 0;
        int mi_depvowellist1 = 0;
        int mi_depvowellist2 = 0;
        string[] arr_consolist1;
        string[] arr_consolist2;
        byte mb_consolist1 = 0;
        byte mb_consolist2 = 0;

        string[] arr_halfcharleft;
        string[] arr_halfcharright;
        byte mb_halfcharleft = 0;
        byte mb_halfcharright = 0;

        string[] arr_symblist;
        string[] arr_digitlist;
        byte mb_symblist = 0;
        byte mb_digitlist = 0;

        string[] arr_leftsubistchar;
        string[] arr_rightsubistchar;
        byte mb_leftsubistchar = 0;
        byte mb_rightsubistchar = 0;

        /// <summary>
        /// arr_leftshiftchar and arr_rightshiftchar hold plain items. arr_leftreplace and
        /// arr_rightreplace hold entries of the form left, listDelimiter, right, split from their
        /// columns on pairDelimiter.
        /// </summary>
        string[] arr_leftshiftchar;
        string[] arr_leftreplace;
        string[] arr_rightshiftchar;
        string[] arr_rightreplace;
        byte mb_leftshiftchar = 0;
        byte mb_leftreplace = 0;
        byte mb_rightshiftchar = 0;
        byte mb_rightreplace = 0;

        /// <summary>
        /// Created by BuildCharacterMap. Its fontComboBox is the source font selector, and a
        /// double-click on it feeds characterTextBox.
        /// </summary>
        Character_Map sourceCharMap;
        /// <summary>
        /// Raised while code changes targetFontComboBox or pairComboBox.
        /// TargetFontComboBox_SelectionChanged and PairComboBox_SelectionChanged then return at
        /// once, instead of rebuilding the pair and reloading the lists for each intermediate
        /// selection.
        /// </summary>
        bool isUpdating = false;
        /// <summary>
        /// Replaced by a new Font_Mapper on each SplitFontName or MapFontName call.
        /// </summary>
        Font_Mapper fontMapper;

        /// <summary>
        /// Joins source and destination names into the strings shown in pairComboBox. The SQL in
        /// Fill_LangTransCharSet_From_Database builds those strings with it and
        /// PairComboBox_SelectionChanged splits them on it, so a delimiter that occurs inside a
        /// font name would split that name.
        /// </summary>
        string fontPairDelimiter;
        /// <summary>
        /// 0 stores a pair under its source and mapped target names as they are. 1 swaps them and
        /// appends a star to each, so mapped source A and target B are stored as B* and A*.
        /// ProcessButton_Click toggles it, and PairComboBox_SelectionChanged sets it from the star
        /// on a pair's first part. read_save_file, Insert_LanguageTransCharSet and btnDelete_Click
        /// build the key from it.
        /// </summary>
        byte processMode;
        #endregion

        // [Control Creation Part]
        #region "Control Creation Part"
        public void BuildCharacterMap()
        {
            // The order matters. The map has to be in the grid with a font selected before
            // ApplyBrushes calls its ApplyTheme, setLabelCaption sets its previewLabel, and
            // Fill_LangTransCharSet_From_Database reads its selected font.
            try
            {
                sourceCharMap = new Character_Map();
                //----------------Event----------------------
                sourceCharMap.PreviewMouseDoubleClick += new MouseButtonEventHandler(SymbolList_MouseDoubleClick);
                // Font changes in the map retarget characterTextBox and the list boxes, and reload
                // the target fonts paired with the new source.
                sourceCharMap.AddFontChangedHandler(new EventHandler(SourCharMap_SelectedIndexChanged));
                sourceCharMap.saveButton.Visibility = Visibility.Collapsed;
                sourceCharMap.fontComboBox.Width = sourceCharMap.symbolPanel.Width;
                sourceCharMap.fontComboBox.HorizontalAlignment = HorizontalAlignment.Left;

                // Placed in row 1 of mainGrid across columns 0 to 5.
                Grid.SetRow(sourceCharMap, 1);
                Grid.SetColumn(sourceCharMap, 0);
                Grid.SetColumnSpan(sourceCharMap, 6);
                mainGrid.Children.Add(sourceCharMap);

                // Selecting the first font and loading its targets with the -1 sentinel makes the
                // first matching target the selection.
                sourceCharMap.fontComboBox.SelectedIndex = 0;
                Load_SourceFontName("-1", sourceCharMap.fontComboBox.SelectedItem.ToString());

                //---------------------------------------------
                this.FillcmbResultType();
                // LoadResourceManager leads to setLabelCaption and then LoadFontColor, so this one
                // call sets both captions and fonts.
                this.LoadResourceManager();
                this.ApplyBrushes();
                // Loaded last. It selects the first pair while isUpdating is raised, so
                // PairComboBox_SelectionChanged returns early and the lists are not filled from
                // that pair here.
                Fill_LangTransCharSet_From_Database();
            }
            catch (Exception ex)
            {
                // Most methods here catch any exception and show its message, followed by the name
                // of the method whose catch ran, taken from a StackFrame built at that point. A
                // failure therefore leaves the screen as it was when the exception was thrown.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        #endregion

        // [Method Part]
        #region "Sub and Function Part"

        #region Common
        private void SymbolList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Routes map double-clicks into characterTextBox.
            AddCharacterOnDoubleClick(characterTextBox, e);
        }

        /// <summary>
        /// Takes the text of the element actually under the pointer: a SymbolView's SymbolText or a
        /// plain TextBlock. Any other source leaves letter null, and nothing is added. The text is
        /// appended, not assigned, so several double-clicks build a multi-character sequence. Each
        /// append raises characterTextBox_TextChanged, which refreshes the code boxes.
        /// </summary>
        private void AddCharacterOnDoubleClick(TextBox txt, MouseButtonEventArgs e)
        {
            try
            {
                string letter = null;
                if (e.OriginalSource is SymbolView)
                {
                    letter = ((SymbolView)e.OriginalSource).SymbolText.Text;
                }
                else if (e.OriginalSource is System.Windows.Controls.TextBlock)
                {
                    string str = ((System.Windows.Controls.TextBlock)e.OriginalSource).Text;
                    letter = str;
                }

                if (letter != null)
                {
                    txt.AppendText(letter);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Runs when the map's font changes. It applies the font to characterTextBox and the three
        /// list boxes, then rebuilds the target list for the new source with the -1 sentinel so the
        /// first target is selected.
        /// </summary>
        private void SourCharMap_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                var source = (sender as Character_Map).fontComboBox.SelectedItem as FontFamily;
                TextElement.SetFontFamily(characterTextBox, source);
                SourCharMap_FontFamilyChanged(source);
                // HasItems is checked because SelectedItem.ToString would throw on an empty combo.
                if (sourceCharMap.fontComboBox.HasItems)
                {
                    Load_SourceFontName("-1", sourceCharMap.fontComboBox.SelectedItem.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Rebuilds targetFontComboBox for one source font. It reads the distinct destination
        /// values stored with the mapped source name and expands each through SplitFontName. It
        /// then adds the installed system fonts whose Source equals one of the expanded names,
        /// skipping ones already added. selectedFont is either the -1 sentinel, which selects the
        /// first target, or a family name to select. Finally it selects the matching pair in
        /// pairComboBox; with no stored rows it leaves the targets empty and clears the pair
        /// selection and the list boxes.
        /// </summary>
        private void Load_SourceFontName(string selectedFont, string sourceName)
        {
            try
            {
                // Raised for the whole rebuild, so clearing, filling and selecting targets and
                // pairs does not run the two combo handlers.
                isUpdating = true;

                // Stored source names are mapped names, so the lookup uses MapFontName's result
                // rather than the displayed name.
                string mappedSource = MapFontName(sourceName);
                // ItemsSource is cleared first because WPF does not allow Items.Clear and
                // Items.Add while an ItemsSource is set.
                targetFontComboBox.ItemsSource = null;
                targetFontComboBox.Items.Clear();

                // The font name is placed in a quoted literal after SqlText doubles its quotes.
                string query = "select distinct Source_font_name, Destination_font_name " +
                        " from LangTransCharSet " +
                        " where Source_font_name='" + SqlText(mappedSource) + "' " +
                        " order by Source_font_name";
                DataTable dt = DBModule.GetDataTable(query, "LeoMaster", true);
                int i = dt.Rows.Count;

                string destinationNames = "";
                string[] fontNames = new string[] { };

                if (i > 0)
                {
                    for (int row = 0; row < i; row++)
                    {
                        destinationNames = Convert.ToString(dt.Rows[row]["Destination_font_name"]);
                        fontNames = SplitFontName(destinationNames);

                        // Each expanded name is matched by exact, case-sensitive equality with an
                        // installed family's Source. Names with no installed font add nothing, and
                        // Contains stops a font named by two rows from being added twice.
                        foreach (var fontName in fontNames)
                        {
                            foreach (FontFamily var in Fonts.SystemFontFamilies.OrderBy(X => X.Source))
                            {
                                if (var.Source == fontName && !(targetFontComboBox.Items.Contains(var)))
                                    targetFontComboBox.Items.Add(var);
                            }
                        }
                    }

                    // -1 is the sentinel for no preferred target.
                    if (selectedFont == "-1")
                    {
                        targetFontComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        // Otherwise the family named by the caller is selected, as
                        // Insert_LanguageTransCharSet requests after a save.
                        targetFontComboBox.SelectedItem = new FontFamily(selectedFont);
                    }

                    // The pair text must match a pairComboBox item exactly. In mode 0 it is the
                    // source name as given, the delimiter and the mapped target. In mode 1 it is
                    // the target name, a star, the delimiter, the mapped source and a star: target
                    // B and mapped source A give B*, the delimiter, A*, which
                    // PairComboBox_SelectionChanged reads back as mode 1.
                    string pair = sourceName + fontPairDelimiter + MapFontName(targetFontComboBox.SelectedItem.ToString());

                    if (processMode == 1)
                    {
                        pair = targetFontComboBox.SelectedItem.ToString() + "*" + fontPairDelimiter + MapFontName(sourceName) + "*";
                    }

                    // Setting SelectedValue to text that no item has leaves the pair combo with no
                    // selection. isUpdating keeps PairComboBox_SelectionChanged from reloading
                    // here.
                    pairComboBox.SelectedValue = pair;
                }
                else
                {
                    // No stored destinations for this source: targets, pair selection and list
                    // boxes are emptied, while the arr_ fields keep their values.
                    targetFontComboBox.ItemsSource = null;
                    pairComboBox.SelectedIndex = -1;
                    Fill_BlankCharacter();
                }
                // The guard is cleared here, and also in the catch below, so the combo handlers
                // work again after an exception.
                isUpdating = false;
            }
            catch (System.Exception ex)
            {
                isUpdating = false;
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Doubles each single quote, so a name such as D'Arc stays inside its quoted SQL literal
        /// as D''Arc. Null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Each change to the typed or appended characters refreshes findTextBox and hexTextBox.
        /// </summary>
        private void characterTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                ShowCharacterCodes(characterTextBox, findTextBox, hexTextBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Writes each UTF-16 unit of the source text twice: as a decimal code prefixed by 0 and a
        /// space, and as uppercase unpadded hex. Each list is joined with plus signs, so for AB the
        /// decimal box gets 0 65+0 66 and the hex box 41+42. The trailing plus is cut with
        /// Substring, and empty text gives two empty strings. A character outside the basic plane
        /// shows as two codes, one per surrogate.
        /// </summary>
        private void ShowCharacterCodes(TextBox source, TextBox decimalBox, TextBox hexBox)
        {
            try
            {
                string text = source.Text;
                string hexCodes = string.Empty;
                string decimalCodes = string.Empty;

                foreach (char letter in text)
                {
                    int code = Convert.ToInt32(letter);
                    decimalCodes = decimalCodes + "0 " + code.ToString() + "+";
                    hexCodes = hexCodes + code.ToString("X") + "+";
                }

                hexBox.Text = string.IsNullOrEmpty(hexCodes) ? hexCodes : hexCodes.Substring(0, hexCodes.Length - 1);
                decimalBox.Text = string.IsNullOrEmpty(decimalCodes) ? decimalCodes : decimalCodes.Substring(0, decimalCodes.Length - 1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// The list boxes use the source font, so stored characters show as they look in that font.
        /// </summary>
        private void SourCharMap_FontFamilyChanged(FontFamily source)
        {
            try
            {
                list1ListBox.FontFamily = source;
                list2ListBox.FontFamily = source;
                list3ListBox.FontFamily = source;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Each line after the first reads characterTextBox.FontSize after the first line has
        /// already raised it. From 12, the text box becomes 13 and the three list boxes 14.
        /// </summary>
        private void btnFontInc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TextElement.SetFontSize(characterTextBox, characterTextBox.FontSize + 1);
                TextElement.SetFontSize(list1ListBox, characterTextBox.FontSize + 1);
                TextElement.SetFontSize(list2ListBox, characterTextBox.FontSize + 1);
                TextElement.SetFontSize(list3ListBox, characterTextBox.FontSize + 1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Lower bound of 1. As in btnFontInc_Click, the list boxes read the already lowered text
        /// box size: from 12 the text box becomes 11 and the lists 10, and from 2 the text box
        /// becomes 1 and the lists stay at 1.
        /// </summary>
        private void btnFontDec_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TextElement.SetFontSize(characterTextBox, (characterTextBox.FontSize == 1) ? 1 : characterTextBox.FontSize - 1);
                TextElement.SetFontSize(list1ListBox, (characterTextBox.FontSize == 1) ? 1 : characterTextBox.FontSize - 1);
                TextElement.SetFontSize(list2ListBox, (characterTextBox.FontSize == 1) ? 1 : characterTextBox.FontSize - 1);
                TextElement.SetFontSize(list3ListBox, (characterTextBox.FontSize == 1) ? 1 : characterTextBox.FontSize - 1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Lists every installed font, ordered by Source, as a possible target and selects the
        /// first. isUpdating is not raised, so that selection runs
        /// TargetFontComboBox_SelectionChanged, which builds the pair text for the current source
        /// and loads its row, if any.
        /// </summary>
        private void Fill_SourceFontName()
        {
            try
            {
                targetFontComboBox.ItemsSource = null;
                targetFontComboBox.Items.Clear();
                foreach (FontFamily var in Fonts.SystemFontFamilies.OrderBy(X => X.Source))
                {
                    targetFontComboBox.Items.Add(var);
                }
                if (targetFontComboBox.HasItems)
                {
                    targetFontComboBox.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Binds the category names and selects the first, which raises
        /// categoryComboBox_SelectionChanged for category 0.
        /// </summary>
        private void FillcmbResultType()
        {
            try
            {
                categoryComboBox.Items.Clear();
                categoryComboBox.ItemsSource = categoryNames;
                categoryComboBox.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        #region Language
        /// <summary>
        /// Loads the resources for LanguageIndex into rm, has GlobalState build its font scheme,
        /// then sets captions. The scheme must exist before setLabelCaption runs, because that ends
        /// in LoadFontColor, which reads GlobalState.FontScheme.
        /// </summary>
        internal void LoadResourceManager()
        {
            try
            {
                ResourceManager resourceMan = GlobalState.SetLanguageByIndex(LanguageIndex);
                rm = resourceMan;
                GlobalState.BuildControlFontScheme();
                setLabelCaption();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Gives each control a new SolidColorBrush from the matching GlobalState.ThemeColors
        /// entry, grouped as title, buttons, labels, text boxes and lists. It also asks the
        /// character map to theme itself, which needs BuildCharacterMap to have created it.
        /// </summary>
        internal void ApplyBrushes()
        {
            try
            {
                this.Background = new SolidColorBrush(GlobalState.ThemeColors.FormBackground);
                titleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TitleForeground);
                titleLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.TitleBackground);

                fontIncreaseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                fontDecreaseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                addList1Button.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                removeList1Button.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                btnUpList1.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                downList1Button.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                addList2Button.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                removeList2Button.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                upList2Button.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                btnDownList2.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                btnAddList3.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                removeList3Button.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                upList3Button.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                downList3Button.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                newButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                saveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                deleteButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                cancelButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                closeButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);

                fontIncreaseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                fontDecreaseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                addList1Button.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                removeList1Button.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                btnUpList1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                downList1Button.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                addList2Button.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                removeList2Button.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                upList2Button.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                btnDownList2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                btnAddList3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                removeList3Button.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                upList3Button.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                downList3Button.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                newButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                saveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                deleteButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                cancelButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                closeButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);

                findHeaderLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
                replaceHeaderLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
                thirdHeaderLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
                sourceFontLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
                targetFontLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
                list1Label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
                list2Label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
                list3Label.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
                list1SubLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
                list2SubLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);
                list3SubLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.LabelForeground);

                findHeaderLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
                replaceHeaderLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
                thirdHeaderLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
                sourceFontLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
                targetFontLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
                list1Label.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
                list2Label.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
                list3Label.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
                list1SubLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
                list2SubLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);
                list3SubLabel.Background = new SolidColorBrush(GlobalState.ThemeColors.LabelBackground);

                characterTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextBoxForeground);
                findTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextBoxForeground);
                hexTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextBoxForeground);

                characterTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBoxBackground);
                findTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBoxBackground);
                hexTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.TextBoxBackground);

                targetFontComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ListBackground);
                targetFontComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ListForeground);
                categoryComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ListBackground);
                categoryComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ListForeground);

                list1ListBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ListForeground);
                list1ListBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ListBackground);
                list2ListBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ListForeground);
                list2ListBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ListBackground);
                list3ListBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ListForeground);
                list3ListBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ListBackground);

                sourceCharMap.ApplyTheme();

                pairComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ListBackground);
                pairComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ListForeground);

                processButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                processButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Sets sizes from fontSize on the buttons, labels and lists. Font families are set only on
        /// the title, the five action buttons and the three header labels; the other controls keep
        /// their XAML families. It ends by passing LanguageIndex to the character map and having it
        /// load its own resources.
        /// </summary>
        internal void LoadFontColor()
        {
            try
            {
                titleLabel.FontFamily = GlobalState.FontScheme.TitleFont;
                titleLabel.FontSize = fontSize * 1.5;

                newButton.FontFamily = GlobalState.FontScheme.ButtonFont;
                newButton.FontSize = fontSize;
                saveButton.FontFamily = GlobalState.FontScheme.ButtonFont;
                saveButton.FontSize = fontSize;
                deleteButton.FontFamily = GlobalState.FontScheme.ButtonFont;
                deleteButton.FontSize = fontSize;
                cancelButton.FontFamily = GlobalState.FontScheme.ButtonFont;
                cancelButton.FontSize = fontSize;
                closeButton.FontFamily = GlobalState.FontScheme.ButtonFont;
                closeButton.FontSize = fontSize;

                fontIncreaseButton.FontSize = fontSize;
                fontDecreaseButton.FontSize = fontSize;
                btnUpList1.FontSize = fontSize;
                upList2Button.FontSize = fontSize;
                upList3Button.FontSize = fontSize;
                downList1Button.FontSize = fontSize;
                btnDownList2.FontSize = fontSize;
                downList3Button.FontSize = fontSize;
                addList1Button.FontSize = fontSize;
                addList2Button.FontSize = fontSize;
                btnAddList3.FontSize = fontSize;
                removeList1Button.FontSize = fontSize;
                removeList2Button.FontSize = fontSize;
                removeList3Button.FontSize = fontSize;

                findHeaderLabel.FontFamily = GlobalState.FontScheme.LabelFont;
                findHeaderLabel.FontSize = fontSize;
                replaceHeaderLabel.FontFamily = GlobalState.FontScheme.LabelFont;
                replaceHeaderLabel.FontSize = fontSize;
                thirdHeaderLabel.FontFamily = GlobalState.FontScheme.LabelFont;
                thirdHeaderLabel.FontSize = fontSize;
                sourceFontLabel.FontSize = fontSize;
                targetFontLabel.FontSize = fontSize;
                list1Label.FontSize = fontSize;
                list2Label.FontSize = fontSize;
                list3Label.FontSize = fontSize;
                list1SubLabel.FontSize = fontSize;
                list2SubLabel.FontSize = fontSize;
                list3SubLabel.FontSize = fontSize;

                list1ListBox.FontSize = fontSize;
                list2ListBox.FontSize = fontSize;
                list3ListBox.FontSize = fontSize;

                sourceCharMap.ResourceIndex = LanguageIndex;
                sourceCharMap.LoadResources();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Splits the FontMapper resource with GlobalState.ExpandTemplateSegments and uses segments
        /// 1, 3, 4 and 5, so that resource has to expand to at least six segments. A shorter result
        /// throws into the catch, and the later captions and LoadFontColor are skipped. The button
        /// captions take segment 0 of their own resources.
        /// </summary>
        private void setLabelCaption()
        {
            try
            {
                string[] captions;
                captions = GlobalState.ExpandTemplateSegments(rm.GetString("FontMapper"), ref rm);
                // UpdateProcessCaptions later overwrites this preview caption with fixed English
                // text once a pair is chosen or the mode changes.
                sourceCharMap.previewLabel.Content = captions[1] + " :";
                findHeaderLabel.Content = captions[3];
                replaceHeaderLabel.Content = captions[4];
                thirdHeaderLabel.Content = captions[5];

                newButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("New"), ref rm)[0];
                saveButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Save"), ref rm)[0];
                deleteButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Delete"), ref rm)[0];
                cancelButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Cancel"), ref rm)[0];
                closeButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Close"), ref rm)[0];
                LoadFontColor();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        #region Addlist
        /// <summary>
        /// Wraps the current characterTextBox text in a TextHolder2. With chkAdd checked it is
        /// always appended, duplicates included; otherwise it is appended only when ContainsSymbol
        /// finds no item with the same text. The new item becomes the selection, and when a
        /// duplicate is skipped the previous selection stays. Empty text is not filtered and
        /// becomes an empty item.
        /// </summary>
        private void AddListToListbox(ListBox lst, CheckBox chkAdd)
        {
            try
            {
                var symbol = new TextHolder2(characterTextBox.Text);
                int index = lst.SelectedIndex;

                if (chkAdd.IsChecked == true)
                {
                    lst.Items.Add(symbol);
                    index = lst.Items.Count - 1;
                }
                else
                {
                    if (!ContainsSymbol(lst, symbol))
                    {
                        lst.Items.Add(symbol);
                        index = lst.Items.Count - 1;
                    }
                }

                lst.SelectedIndex = index;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Linear scan comparing GetText results with ordinal string equality. Every item has to be
        /// a TextHolder2, or the cast throws.
        /// </summary>
        private bool ContainsSymbol(ListBox lst, TextHolder2 symbol)
        {
            bool found = false;
            int count = lst.Items.Count;
            for (int i = 0; i < count; i++)
            {
                TextHolder2 item = (TextHolder2)lst.Items[i];
                if (item.GetText() == symbol.GetText())
                {
                    found = true;
                    break;
                }
            }
            return found;
        }
        #endregion

        #region Remove List
        /// <summary>
        /// Removes the selected item and reselects by position, so the same index now shows the
        /// item after it; removing the last item moves the selection to the new last. With three
        /// items, removing index 2 selects 1, and removing index 0 selects index 0, which now holds
        /// the former item 1. Removing the only item gives -1, no selection.
        /// </summary>
        private void RemoveListFromListbox(ListBox lst)
        {
            try
            {
                if (lst.SelectedItem == null)
                    return;
                int index = lst.SelectedIndex;

                var itemscount = lst.Items.Count;
                lst.Items.Remove(lst.SelectedItem);
                if (index == itemscount - 1)
                {
                    index--;
                }
                lst.SelectedIndex = index;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        #region UpList
        /// <summary>
        /// Moves the selected item one place up by removing it and inserting it at index minus 1,
        /// then reselects it; at index 0 nothing moves. GetCharList saves items in list order, so
        /// this order is the stored order.
        /// </summary>
        private void UpListFromListbox(ListBox lst)
        {
            try
            {
                if (lst.SelectedItem == null)
                    return;
                int index = lst.SelectedIndex;

                if (index > 0)
                {
                    TextHolder2 prevsymbol = (TextHolder2)lst.SelectedItem;
                    lst.Items.Remove(lst.SelectedItem);
                    index -= 1;
                    lst.Items.Insert(index, prevsymbol);
                }

                lst.SelectedIndex = index;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        #region DownList
        /// <summary>
        /// Same as UpListFromListbox in the other direction; the last item stays put.
        /// </summary>
        private void DownListFromListbox(ListBox lst)
        {
            try
            {
                if (lst.SelectedItem == null)
                    return;
                int index = lst.SelectedIndex;
                var itemscount = lst.Items.Count;
                if (index < itemscount - 1)
                {
                    TextHolder2 prevsymbol = (TextHolder2)lst.SelectedItem;
                    lst.Items.Remove(lst.SelectedItem);
                    index += 1;
                    lst.Items.Insert(index, prevsymbol);
                }

                lst.SelectedIndex = index;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        #region Common From ListBox
        /// <summary>
        /// Copies the newly selected item's text into characterTextBox, which also refreshes the
        /// code boxes.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var lstbox = (ListBox)sender;
                if (lstbox.SelectedIndex != -1) characterTextBox.Text = lstbox.SelectedItem.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Runs before the click changes the selection, so it copies the item that was selected
        /// before. A click on the already selected item raises no SelectionChanged, so this is what
        /// puts that item's text back into characterTextBox after edits there.
        /// </summary>
        private void ListBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var lstbox = (ListBox)sender;
                if (lstbox.SelectedIndex != -1) characterTextBox.Text = lstbox.SelectedItem.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        #region Read Save File

        /// <summary>
        /// Changing the category clears all arr_ fields and rereads the row for the last selected
        /// pair. It then shows the chosen category and sets how many list grids are visible:
        /// categories 1, 6 and 7 use three lists, 0 and 2 to 5 use two, and any other index uses
        /// one.
        /// </summary>
        private void categoryComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string source = sourceFontName;
                string target = targetFontName;
                int index = categoryComboBox.SelectedIndex;
                if (index != -1)
                {
                    // Clearing first means that when no row is found the counters are already 0,
                    // and no list is filled from an earlier pair.
                    Reset_CharacterLists();
                    read_save_file(source, target);
                    Set_listValues_byResultType(index);

                    switch (index)
                    {
                        case 1:
                        case 6:
                        case 7:
                            {
                                Determine_ResultType_Visibility(3);
                                break;
                            }
                        case 0:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            {
                                Determine_ResultType_Visibility(2);
                                break;
                            }
                        default:
                            {
                                Determine_ResultType_Visibility(1);
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Parses the selected pair text into processMode and the two font names, selects both
        /// fonts, updates the mode captions and loads the row. A star at the end of the first part
        /// marks mode 1, where the first part is the target: B*, delimiter, A* gives source A and
        /// target B. parts[1] is read, so text without the delimiter throws into the catch.
        /// </summary>
        private void PairComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (isUpdating)
                {
                    return;
                }

                if (pairComboBox.SelectedIndex != -1)
                {
                    string pair = pairComboBox.SelectedItem.ToString();
                    string[] parts = pair.Split(new string[] { fontPairDelimiter }, StringSplitOptions.None);
                    if (parts[0].EndsWith("*"))
                    {
                        processMode = 1;
                        sourceFontName = parts[1].Replace("*", "");
                        targetFontName = parts[0].Replace("*", "");
                    }
                    else
                    {
                        processMode = 0;
                        sourceFontName = parts[0];
                        targetFontName = parts[1];
                    }

                    // The source font is selected on the character map. The target is selected
                    // under isUpdating, so TargetFontComboBox_SelectionChanged does not rebuild
                    // the pair text from the new selection.
                    this.sourceCharMap.fontComboBox.SelectedItem = new FontFamily(sourceFontName);
                    isUpdating = true;
                    targetFontComboBox.SelectedItem = new FontFamily(targetFontName);
                    isUpdating = false;
                    UpdateProcessCaptions();
                    read_save_file(sourceFontName, targetFontName);
                    // read_save_file applies processMode itself, so it is given the unstarred
                    // names.
                    Set_listValues_byResultType(categoryComboBox.SelectedIndex);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Clears the three list boxes, sets the description and list captions for the category,
        /// and fills each list whose counter is above 0 from its arr_ field. For categories 6 and 7
        /// the replace entries are split, with left halves going to list 2 and right halves to list
        /// 3. A category outside 0 to 7 leaves the lists empty and the captions unchanged.
        /// </summary>
        private void Set_listValues_byResultType(int resultType)
        {
            try
            {
                Fill_BlankCharacter();

                switch (resultType)
                {
                    case 0:
                        descriptionTextBlock.Text = "Description: Below list Find and Replace the corresponding character to eliminate duplicacy";
                        list1Label.Content = "Find(Chars)";
                        list2Label.Content = "Replace(Chars)";
                        list3Label.Content = "";

                        if (mi_findcharlist > 0) Fill_ListBox(list1ListBox, arr_findcharlist);
                        if (mi_replacecharlist > 0) Fill_ListBox(list2ListBox, arr_replacecharlist);
                        break;
                    case 1:
                        descriptionTextBlock.Text = "Description: Below list contains the vowels list such as Independant vowels and dependent vowels(matras)";
                        list1Label.Content = "Independent Vowels";
                        list2Label.Content = "Dependent Vowels1";
                        list3Label.Content = "Dependent Vowels2";
                        if (mi_indpvowellist > 0) Fill_ListBox(list1ListBox, arr_indpvowellist);
                        if (mi_depvowellist1 > 0) Fill_ListBox(list2ListBox, arr_depvowellist1);
                        if (mi_depvowellist2 > 0) Fill_ListBox(list3ListBox, arr_depvowellist2);
                        break;
                    case 2:
                        descriptionTextBlock.Text = "Description: Below list contains consonant with Consonant1(one chars) and Consonant2(two or more chars) ";
                        list1Label.Content = "Consonant1";
                        list2Label.Content = "Consonant2";
                        list3Label.Content = "";

                        if (mb_consolist1 > 0) Fill_ListBox(list1ListBox, arr_consolist1);
                        if (mb_consolist2 > 0) Fill_ListBox(list2ListBox, arr_consolist2);
                        break;
                    case 3:
                        descriptionTextBlock.Text = "Description: Below list contains half characters of both side Left and Right";
                        list1Label.Content = "Half Chars(Left)";
                        list2Label.Content = "Half Chars(Right)";
                        list3Label.Content = "";

                        if (mb_halfcharleft > 0) Fill_ListBox(list1ListBox, arr_halfcharleft);
                        if (mb_halfcharright > 0) Fill_ListBox(list2ListBox, arr_halfcharright);
                        break;
                    case 4:
                        descriptionTextBlock.Text = "Description: Below list contains Special symbols and Digit(numeric)";
                        list1Label.Content = "Symbols";
                        list2Label.Content = "Digits";
                        list3Label.Content = "";

                        if (mb_symblist > 0) Fill_ListBox(list1ListBox, arr_symblist);
                        if (mb_digitlist > 0) Fill_ListBox(list2ListBox, arr_digitlist);
                        break;
                    case 5:
                        descriptionTextBlock.Text = "Description: Below list contains complementary characters of both side Left and Right";
                        list1Label.Content = "ComplChars(Left)";
                        list2Label.Content = "ComplChars(Right)";
                        list3Label.Content = "";
                        if (mb_leftsubistchar > 0) Fill_ListBox(list1ListBox, arr_leftsubistchar);
                        if (mb_rightsubistchar > 0) Fill_ListBox(list2ListBox, arr_rightsubistchar);

                        break;
                    case 6:
                        descriptionTextBlock.Text = "Description: Below list contains Left shifting characters and their corresponding replacement on target Language(font)";
                        list1Label.Content = "LeftShift Chars";
                        list2Label.Content = "Left Replaced(Char)";
                        list3Label.Content = "Right Replaced(Char)";
                        if (mb_leftshiftchar > 0) Fill_ListBox(list1ListBox, arr_leftshiftchar);
                        // Each replace entry holds a left and right character joined by
                        // listDelimiter, shown side by side in lists 2 and 3.
                        if (mb_leftreplace > 0) Fill_ListBox(list2ListBox, GetChar0(arr_leftreplace));
                        if (mb_leftreplace > 0) Fill_ListBox(list3ListBox, GetChar1(arr_leftreplace));
                        break;
                    case 7:
                        descriptionTextBlock.Text = "Description: Below list contains Right shifting characters and their corresponding replacement on target Language(font)";
                        list1Label.Content = "RightShift Chars";
                        list2Label.Content = "Left Replace(Char)";
                        list3Label.Content = "Right Replace(Char)";
                        if (mb_rightshiftchar > 0) Fill_ListBox(list1ListBox, arr_rightshiftchar);
                        if (mb_rightreplace > 0) Fill_ListBox(list2ListBox, GetChar0(arr_rightreplace));
                        if (mb_rightreplace > 0) Fill_ListBox(list3ListBox, GetChar1(arr_rightreplace));
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Left half of each replace entry: the text before the first listDelimiter. An entry with
        /// no delimiter is returned whole, and one empty entry gives one empty string.
        /// </summary>
        private string[] GetChar0(string[] arrs)
        {
            int count = arrs.Length;
            string[] result = new string[count];

            for (int i = 0; i < count; i++)
            {
                var item = arrs[i];
                var str = item.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                result[i] = str[0];
            }
            return result;
        }

        /// <summary>
        /// Right half of each replace entry: the text between the first and second listDelimiter.
        /// An entry with no delimiter has no index 1 and throws IndexOutOfRangeException, which
        /// ends the caller's fill in its catch with list 3 left empty.
        /// </summary>
        private string[] GetChar1(string[] arrs)
        {
            int count = arrs.Length;
            string[] result = new string[count];

            for (int i = 0; i < count; i++)
            {
                var item = arrs[i];
                var str = item.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                result[i] = str[1];
            }
            return result;
        }

        /// <summary>
        /// 1 shows list1Grid only, 2 shows lists 1 and 2, and 3 shows all three; any other value
        /// leaves visibility as it was.
        /// </summary>
        private void Determine_ResultType_Visibility(int visibleLists)
        {
            try
            {
                if (visibleLists == 1)
                {
                    list1Grid.Visibility = Visibility.Visible;
                    list2Grid.Visibility = Visibility.Collapsed;
                    list3Grid.Visibility = Visibility.Collapsed;
                }
                else if (visibleLists == 2)
                {
                    list1Grid.Visibility = Visibility.Visible;
                    list2Grid.Visibility = Visibility.Visible;
                    list3Grid.Visibility = Visibility.Collapsed;
                }
                else if (visibleLists == 3)
                {
                    list1Grid.Visibility = Visibility.Visible;
                    list2Grid.Visibility = Visibility.Visible;
                    list3Grid.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Replaces the list's items with one new TextHolder2 per string, in array order, so the
        /// display order is the stored order.
        /// </summary>
        private void Fill_ListBox(ListBox lst, string[] str)
        {
            try
            {
                lst.ItemsSource = null;
                lst.Items.Clear();
                string str1;
                foreach (string var in str)
                {
                    str1 = var;
                    var symbol = new TextHolder2(str1);
                    lst.Items.Add(symbol);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Length of the longest string, 0 for an empty array or one holding only empty strings.
        /// The cast to byte keeps the low 8 bits, so a longest item of 300 characters gives 44 and
        /// one of 256 gives 0.
        /// </summary>
        private byte MaxLenStr(string[] arr)
        {
            int len = 0;
            foreach (string item in arr)
            {
                if (len < item.Length)
                {
                    len = item.Length;
                }
            }
            return (byte)len;
        }
        #endregion

        #region Save
        /// <summary>
        /// When both fonts are chosen, builds the pair text from the displayed source name and the
        /// mapped target and selects it under isUpdating. It then clears the arrays and loads the
        /// row for the two fonts. The text is built in the unstarred form whatever processMode is,
        /// while read_save_file still applies the mode to its lookup.
        /// </summary>
        private void TargetFontComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (isUpdating)
                {
                    return;
                }

                if (sourceCharMap.fontComboBox.SelectedIndex != -1 && targetFontComboBox.SelectedIndex != -1)
                {
                    var sf = sourceCharMap.fontComboBox.SelectedItem.ToString();
                    var df = targetFontComboBox.SelectedItem.ToString();
                    var pair = sf + fontPairDelimiter + MapFontName(df);
                    isUpdating = true;
                    pairComboBox.SelectedValue = pair;
                    isUpdating = false;
                    Reset_CharacterLists();
                    read_save_file(sf, df);
                    Set_listValues_byResultType(categoryComboBox.SelectedIndex);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Checks that a source font, a target font and a category are selected, in that order, and
        /// stops with an error at the first missing one. It then asks for confirmation before
        /// saving.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sourceCharMap.fontComboBox.SelectedIndex == -1)
                {
                    MessageBox.Show("Please select source font", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (targetFontComboBox.SelectedIndex == -1)
                {
                    MessageBox.Show("Please select target font", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (categoryComboBox.SelectedIndex == -1)
                {
                    MessageBox.Show("Please select character category", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (MessageBox.Show("Do you want to save this character set?", "Save", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    Insert_LanguageTransCharSet();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Saves the category shown in the lists into the row for the current pair. The key names
        /// come from MapFontName of the displayed names and, in mode 1, are swapped and starred
        /// exactly as read_save_file and btnDelete_Click build them. A count query picks INSERT for
        /// a new pair or UPDATE for an existing one. Only the current category's columns are
        /// written, so other categories in an existing row are kept.
        /// </summary>
        private void Insert_LanguageTransCharSet()
        {
            try
            {
                string sourceName = MapFontName(sourceCharMap.fontComboBox.Text.Trim());
                string targetName = MapFontName(targetFontComboBox.Text.Trim());

                if (processMode == 1)
                {
                    targetName = MapFontName(sourceCharMap.fontComboBox.Text.Trim()) + "*";
                    sourceName = MapFontName(targetFontComboBox.Text.Trim()) + "*";
                }

                string query = "Select  count(*) as Num " +
                    " from LangTransCharSet " +
                    " where Source_font_name = '" + SqlText(sourceName) + "' " +
                    " and destination_font_name = '" + SqlText(targetName) + "'";

                // Zero selects each case's INSERT, any other count its UPDATE; the UPDATE changes
                // every row with this key.
                int count = Convert.ToInt32(DBModule.GetExecuteScalar(query, "LeoMaster", true));
                int ResultType = categoryComboBox.SelectedIndex;
                // Shift categories store lists 2 and 3 as pairs, so all three lists must have the
                // same length. GetCharList2 reads list 3 at list 2's indices.
                if (ResultType == 6 || ResultType == 7)
                {
                    if (list1ListBox.Items.Count != list2ListBox.Items.Count || list2ListBox.Items.Count != list3ListBox.Items.Count)
                    {
                        MessageBox.Show("Number of character in All three list must be equal", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                // Find and replace work by position, so both lists must match in length. Other
                // categories save lists of any length.
                if (ResultType == 0 && list1ListBox.Items.Count != list2ListBox.Items.Count)
                {
                    MessageBox.Show("Number of character in Find List & Replace List must be equal", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                string thirdList = "";
                string secondList = "";
                string[] paramNames = new string[] { "" };
                string[] paramValues = new string[] { "" };
                string firstList = "";

                switch (ResultType)
                {
                    case 0:
                        // Each case joins its lists with GetCharList, which gives null for an
                        // empty list, and sets query, paramNames and paramValues. Names and values
                        // are matched by position, so both arrays are listed in the same order.
                        firstList = GetCharList(list1ListBox);
                        secondList = GetCharList(list2ListBox);

                        if (count == 0)
                        {
                            query = "Insert into LangTransCharSet (Source_font_name, Destination_font_name," +
                                "FromChars, ToChars ) values (@f1,@f2,@p1,@p2)";

                            paramNames = new string[] { "@f1", "@f2", "@p1", "@p2" };
                            paramValues = new string[] { sourceName, targetName, firstList, secondList };
                        }
                        else
                        {
                            query = "Update  LangTransCharSet " +
                                " Set FromChars=@p1, ToChars=@p2 " +
                                " where Source_font_name=@f1 and   Destination_font_name=@f2 ";
                            paramNames = new string[] { "@p1", "@p2", "@f1", "@f2" };
                            paramValues = new string[] { firstList, secondList, sourceName, targetName };
                        }
                        break;
                    case 1:
                        {
                            firstList = GetCharList(list1ListBox);
                            secondList = GetCharList(list2ListBox);
                            thirdList = GetCharList(list3ListBox);

                            if (count == 0)
                            {
                                query = "Insert into LangTransCharSet (Source_font_name, Destination_font_name,"
                                    + "IndpendentVowelList , DependentVowelList1,DependentVowelList2 ) "
                                    + "values (@f1,@f2,@p1,@p2,@p3)";

                                paramNames = new string[] { "@f1", "@f2", "@p1", "@p2", "@p3" };
                                paramValues = new string[] { sourceName, targetName, firstList, secondList, thirdList };
                            }
                            else
                            {
                                query = "Update  LangTransCharSet "
                                    + " Set IndpendentVowelList=@p1, DependentVowelList1 =@p2 , DependentVowelList2 =@p3 "
                                    + " where Source_font_name=@f1 and Destination_font_name=@f2";

                                paramNames = new string[] { "@p1", "@p2", "@p3", "@f1", "@f2" };
                                paramValues = new string[] { firstList, secondList, thirdList, sourceName, targetName };
                            }
                            break;
                        }
                    case 2:
                        {
                            firstList = GetCharList(list1ListBox);
                            secondList = GetCharList(list2ListBox);

                            if (count == 0)
                            {
                                query = "Insert into LangTransCharSet (Source_font_name, Destination_font_name,"
                                    + "ConsonantList1 , ConsonantList2 ) values (@f1,@f2,@p1,@p2)";

                                paramNames = new string[] { "@f1", "@f2", "@p1", "@p2" };
                                paramValues = new string[] { sourceName, targetName, firstList, secondList };
                            }
                            else
                            {
                                query = "Update  LangTransCharSet "
                                  + " Set ConsonantList1=@p1, ConsonantList2 =@p2 "
                                  + " where Source_font_name=@f1 and Destination_font_name=@f2";

                                paramNames = new string[] { "@p1", "@p2", "@f1", "@f2" };
                                paramValues = new string[] { firstList, secondList, sourceName, targetName };
                            }
                            break;
                        }
                    case 3:
                        {
                            firstList = GetCharList(list1ListBox);
                            secondList = GetCharList(list2ListBox);

                            if (count == 0)
                            {
                                query = "Insert into LangTransCharSet (Source_font_name, Destination_font_name,"
                                    + "HalfCharLeft , HalfCharRight) values (@f1,@f2,@p1,@p2)";

                                paramNames = new string[] { "@f1", "@f2", "@p1", "@p2" };
                                paramValues = new string[] { sourceName, targetName, firstList, secondList };
                            }
                            else
                            {
                                query = "Update  LangTransCharSet "
                                   + " Set HalfCharLeft=@p1, HalfCharRight =@p2 "
                                   + " where Source_font_name=@f1 and Destination_font_name=@f2";

                                paramNames = new string[] { "@p1", "@p2", "@f1", "@f2" };
                                paramValues = new string[] { firstList, secondList, sourceName, targetName };
                            }
                            break;
                        }
                    case 4:
                        {
                            firstList = GetCharList(list1ListBox);
                            secondList = GetCharList(list2ListBox);

                            if (count == 0)
                            {
                                query = "Insert into LangTransCharSet (Source_font_name, Destination_font_name,"
                                   + "SpecialSymbol , Digit) values (@f1,@f2,@p1,@p2)";

                                paramNames = new string[] { "@f1", "@f2", "@p1", "@p2" };
                                paramValues = new string[] { sourceName, targetName, firstList, secondList };
                            }
                            else
                            {
                                query = "Update  LangTransCharSet "
                                   + " Set SpecialSymbol=@p1, Digit=@p2 "
                                   + " where Source_font_name=@f1 and Destination_font_name=@f2";

                                paramNames = new string[] { "@p1", "@p2", "@f1", "@f2" };
                                paramValues = new string[] { firstList, secondList, sourceName, targetName };
                            }
                            break;
                        }
                    case 5:
                        {
                            firstList = GetCharList(list1ListBox);
                            secondList = GetCharList(list2ListBox);

                            if (count == 0)
                            {
                                query = "Insert into LangTransCharSet (Source_font_name, Destination_font_name,"
                                   + "LeftSubsChar, RightSubsChar) values (@f1,@f2,@p1,@p2)";

                                paramNames = new string[] { "@f1", "@f2", "@p1", "@p2" };
                                paramValues = new string[] { sourceName, targetName, firstList, secondList };
                            }
                            else
                            {
                                query = "Update  LangTransCharSet "
                                   + " Set LeftSubsChar = @p1, RightSubsChar =@p2 "
                                   + " where Source_font_name=@f1 and Destination_font_name=@f2";

                                paramNames = new string[] { "@p1", "@p2", "@f1", "@f2" };
                                paramValues = new string[] { firstList, secondList, sourceName, targetName };
                            }
                            break;
                        }
                    case 6:
                        {
                            firstList = GetCharList(list1ListBox);
                            // Lists 2 and 3 become one column of left and right pairs, in the form
                            // read_save_file splits back, first with pairDelimiter and then with
                            // listDelimiter.
                            secondList = GetCharList2(list2ListBox, list3ListBox);

                            if (count == 0)
                            {
                                query = "Insert into LangTransCharSet (Source_font_name, Destination_font_name,"
                                   + "LeftShiftChar, LeftReplaceWith) values (@f1,@f2,@p1,@p2)";

                                paramNames = new string[] { "@f1", "@f2", "@p1", "@p2" };
                                paramValues = new string[] { sourceName, targetName, firstList, secondList };
                            }
                            else
                            {
                                query = "Update  LangTransCharSet "
                                   + " Set LeftShiftChar = @p1, LeftReplaceWith =@p2 "
                                   + " where Source_font_name=@f1 and Destination_font_name=@f2";

                                paramNames = new string[] { "@p1", "@p2", "@f1", "@f2" };
                                paramValues = new string[] { firstList, secondList, sourceName, targetName };
                            }
                            break;
                        }
                    case 7:
                        {
                            firstList = GetCharList(list1ListBox);
                            secondList = GetCharList2(list2ListBox, list3ListBox);

                            if (count == 0)
                            {
                                query = "Insert into LangTransCharSet (Source_font_name, Destination_font_name,"
                                   + "RightShiftChar, RightReplaceWith) values (@f1,@f2,@p1,@p2)";

                                paramNames = new string[] { "@f1", "@f2", "@p1", "@p2" };
                                paramValues = new string[] { sourceName, targetName, firstList, secondList };
                            }
                            else
                            {
                                query = "Update  LangTransCharSet "
                                   + " Set RightShiftChar = @p1, RightReplaceWith =@p2 "
                                   + " where Source_font_name=@f1 and Destination_font_name=@f2";

                                paramNames = new string[] { "@p1", "@p2", "@f1", "@f2" };
                                paramValues = new string[] { firstList, secondList, sourceName, targetName };
                            }
                            break;
                        }
                }

                // The stars are removed, and in post-process mode the names are swapped back, only
                // for reloading the screen. The database key written above keeps them.
                targetName = targetName.Replace("*", "");
                sourceName = sourceName.Replace("*", "");
                if (processMode == 1)
                {
                    string swappedName = targetName;
                    targetName = sourceName;
                    sourceName = swappedName;
                }

                // Runs the INSERT or UPDATE chosen above with its parameters; the message appears
                // only when a row was affected.
                if (DBModule.GetExecuteNonQuery(query, paramNames, paramValues, "LeoMaster", true) > 0)
                {
                    MessageBox.Show("Character set is saved successfully");
                }
                // Reloads in this order: first the pair list, so the pair text that
                // Load_SourceFontName selects can be found; then the target list with the saved
                // target selected; then the row and the same category.
                Fill_LangTransCharSet_From_Database();
                // targetName is passed as the font to select and sourceName as the source, after
                // the swap above has restored display order in mode 1.
                Load_SourceFontName(targetName, sourceName);
                read_save_file(sourceName, targetName);
                Set_listValues_byResultType(ResultType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Joins the items' texts with listDelimiter and cuts the trailing one by its length, so
        /// items a, b and c give a, listDelimiter, b, listDelimiter, c. An empty list returns null,
        /// not an empty string.
        /// </summary>
        private string GetCharList(ListBox lst)
        {
            string temp = null;
            int ct = lst.Items.Count;
            if (ct > 0)
            {
                temp = "";
                for (int i = 0; i < ct; i++)
                {
                    TextHolder2 symb = (TextHolder2)lst.Items[i];
                    temp = temp + symb.GetText() + listDelimiter;
                }
                temp = temp.Substring(0, temp.Length - listDelimiter.Length);
            }
            return temp;
        }

        /// <summary>
        /// Builds one entry per item of lst, pairing it with the item at the same index of lst2.
        /// Each entry is the lst text, listDelimiter, then the lst2 text, and entries are joined
        /// with pairDelimiter, with the trailing one cut by its length. An empty lst returns null.
        /// lst2 must have at least as many items as lst, which the equal-count check in the save
        /// ensures for categories 6 and 7.
        /// </summary>
        private string GetCharList2(ListBox lst, ListBox lst2)
        {
            string fin = null;
            int ct = lst.Items.Count;

            if (ct > 0)
            {
                fin = "";
                for (int i = 0; i < ct; i++)
                {
                    TextHolder2 symb = (TextHolder2)lst.Items[i];
                    TextHolder2 symb2 = (TextHolder2)lst2.Items[i];
                    fin = fin + symb.GetText() + listDelimiter + symb2.GetText();
                    fin += pairDelimiter;
                }
                fin = fin.Substring(0, fin.Length - pairDelimiter.Length);
            }
            return fin;
        }
        #endregion

        #region Client & Database
        /// <summary>
        /// Turns one stored destination value into the array of names that
        /// Font_Mapper.ExpandFontList returns for it. Load_SourceFontName matches each of those
        /// names against installed fonts.
        /// </summary>
        public string[] SplitFontName(string fontName)
        {
            string[] fordbFontName = new string[] { };
            fontMapper = new Font_Mapper();
            fordbFontName = fontMapper.ExpandFontList(fontName);

            return fordbFontName;
        }
        /// <summary>
        /// Gives the name that Font_Mapper.ResolveFontCategory returns, which is the form stored in
        /// the table's name columns; the initial assignment is replaced by that result.
        /// </summary>
        public string MapFontName(string fontName)
        {
            string fordbFontName = fontName;
            fontMapper = new Font_Mapper();
            fordbFontName = fontMapper.ResolveFontCategory(fontName);

            return fordbFontName;
        }
        /// <summary>
        /// Refills pairComboBox with each distinct source and destination pair from the table. The
        /// pairs are joined in SQL with the standard || operator and fontPairDelimiter, and sorted
        /// by that joined text. The first pair is selected under isUpdating, so no row is loaded
        /// here; an empty table leaves the combo empty.
        /// </summary>
        private void Fill_LangTransCharSet_From_Database()
        {
            try
            {
                isUpdating = true;
                pairComboBox.ItemsSource = null;
                pairComboBox.Items.Clear();

                MapFontName(sourceCharMap.fontComboBox.SelectedItem.ToString());

                string query = "select distinct Source_font_name || '" + fontPairDelimiter + "' || destination_font_name as Column " +
                    "from  LangTransCharSet order by Source_font_name || '" + fontPairDelimiter + "' || destination_font_name";

                DataTable dt = DBModule.GetDataTable(query, "LeoMaster", true);
                int j = dt.Rows.Count;
                if (j > 0)
                {
                    // The items are the Column strings of the returned rows, produced by a LINQ
                    // projection over the DataTable.
                    pairComboBox.ItemsSource = dt.AsEnumerable().Select(row => row["Column"].ToString());
                    pairComboBox.SelectedIndex = 0;
                }
                else
                {
                    pairComboBox.ItemsSource = null;
                }
                isUpdating = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Loads the row for one font pair into the arr_ fields. Both names go through MapFontName;
        /// in mode 1 they are swapped and starred, so source A and target B are looked up as B* and
        /// A*. Every list column is split, not just the current category's, and the counters are
        /// recomputed. With no row, the list boxes are cleared and the arr_ fields and counters are
        /// left unchanged.
        /// </summary>
        private void read_save_file(string source, string target)
        {
            try
            {
                source = MapFontName(source);
                target = MapFontName(target);
                string mappedSource = source;
                string mappedTarget = target;

                if (processMode == 1)
                {
                    source = mappedTarget + "*";
                    target = mappedSource + "*";
                }
                string query = "Select  *  " +
                    " from LangTransCharSet " +
                    " where Source_font_name = '" + SqlText(source) + "' " +
                    " and destination_font_name = '" + SqlText(target) + "'";

                DataTable dt = DBModule.GetDataTable(query, "LeoMaster", true);
                if (dt.Rows.Count > 0)
                {
                    // A NULL column comes back as DBNull.Value, not null, so this test passes.
                    // DBNull.Value.ToString gives an empty string, which splits into one empty
                    // item of length 0, so that list shows as empty.
                    if (dt.Rows[0]["FromChars"] != null)
                    {
                        var x = dt.Rows[0]["FromChars"].ToString();
                        arr_findcharlist = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }
                    if (dt.Rows[0]["ToChars"] != null)
                    {
                        var x = dt.Rows[0]["ToChars"].ToString();
                        arr_replacecharlist = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }

                    if (dt.Rows[0]["IndpendentVowelList"] != null)
                    {
                        var x = dt.Rows[0]["IndpendentVowelList"].ToString();
                        arr_indpvowellist = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }
                    if (dt.Rows[0]["DependentVowelList1"] != null)
                    {
                        var x = dt.Rows[0]["DependentVowelList1"].ToString();
                        arr_depvowellist1 = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }
                    if (dt.Rows[0]["DependentVowelList2"] != null)
                    {
                        var x = dt.Rows[0]["DependentVowelList2"].ToString();
                        arr_depvowellist2 = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }
                    if (dt.Rows[0]["ConsonantList1"] != null)
                    {
                        var x = dt.Rows[0]["ConsonantList1"].ToString();
                        arr_consolist1 = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }
                    if (dt.Rows[0]["ConsonantList2"] != null)
                    {
                        var x = dt.Rows[0]["ConsonantList2"].ToString();
                        arr_consolist2 = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }
                    if (dt.Rows[0]["HalfCharLeft"] != null)
                    {
                        var x = dt.Rows[0]["HalfCharLeft"].ToString();
                        arr_halfcharleft = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }
                    if (dt.Rows[0]["HalfCharRight"] != null)
                    {
                        var x = dt.Rows[0]["HalfCharRight"].ToString();
                        arr_halfcharright = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }

                    if (dt.Rows[0]["SpecialSymbol"] != null)
                    {
                        var x = dt.Rows[0]["SpecialSymbol"].ToString();
                        arr_symblist = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }
                    if (dt.Rows[0]["Digit"] != null)
                    {
                        var x = dt.Rows[0]["Digit"].ToString();
                        arr_digitlist = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }

                    if (dt.Rows[0]["LeftSubsChar"] != null)
                    {
                        var x = dt.Rows[0]["LeftSubsChar"].ToString();
                        arr_leftsubistchar = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }
                    if (dt.Rows[0]["RightSubsChar"] != null)
                    {
                        var x = dt.Rows[0]["RightSubsChar"].ToString();
                        arr_rightsubistchar = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }

                    if (dt.Rows[0]["LeftShiftChar"] != null)
                    {
                        var x = dt.Rows[0]["LeftShiftChar"].ToString();
                        arr_leftshiftchar = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }
                    if (dt.Rows[0]["RightShiftChar"] != null)
                    {
                        var x = dt.Rows[0]["RightShiftChar"].ToString();
                        arr_rightshiftchar = x.Split(new string[] { listDelimiter }, StringSplitOptions.None);
                    }
                    // Replace columns are split on pairDelimiter into whole left-and-right
                    // entries; GetChar0 and GetChar1 split those further on listDelimiter.
                    if (dt.Rows[0]["LeftReplaceWith"] != null)
                    {
                        var x = dt.Rows[0]["LeftReplaceWith"].ToString();
                        arr_leftreplace = x.Split(new string[] { pairDelimiter }, StringSplitOptions.None);
                    }
                    if (dt.Rows[0]["RightReplaceWith"] != null)
                    {
                        var x = dt.Rows[0]["RightReplaceWith"].ToString();
                        arr_rightreplace = x.Split(new string[] { pairDelimiter }, StringSplitOptions.None);
                    }

                    // Counters must follow any change to the arrays, because they, not the arrays,
                    // decide which lists are filled.
                    UpdateListLengths();
                }
                else
                {
                    Fill_BlankCharacter();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Sets each arr_ field to one empty string rather than null, so MaxLenStr, Fill_ListBox
        /// and GetChar0 can run on it. It then recomputes the counters, which all become 0.
        /// </summary>
        private void Reset_CharacterLists()
        {
            try
            {
                string empty = "";
                arr_findcharlist = new string[] { empty };
                arr_replacecharlist = new string[] { empty };
                arr_indpvowellist = new string[] { empty };
                arr_depvowellist1 = new string[] { empty };
                arr_depvowellist2 = new string[] { empty };
                arr_consolist1 = new string[] { empty };
                arr_consolist2 = new string[] { empty };
                arr_halfcharleft = new string[] { empty };
                arr_halfcharright = new string[] { empty };
                arr_symblist = new string[] { empty };
                arr_digitlist = new string[] { empty };
                arr_leftsubistchar = new string[] { empty };
                arr_rightsubistchar = new string[] { empty };
                arr_leftshiftchar = new string[] { empty };
                arr_rightshiftchar = new string[] { empty };
                arr_leftreplace = new string[] { empty };
                arr_rightreplace = new string[] { empty };

                UpdateListLengths();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        private void UpdateListLengths()
        {
            mi_findcharlist = MaxLenStr(arr_findcharlist);
            mi_replacecharlist = MaxLenStr(arr_replacecharlist);
            mi_indpvowellist = MaxLenStr(arr_indpvowellist);
            mi_depvowellist1 = MaxLenStr(arr_depvowellist1);
            mi_depvowellist2 = MaxLenStr(arr_depvowellist2);
            mb_consolist1 = MaxLenStr(arr_consolist1);
            mb_consolist2 = MaxLenStr(arr_consolist2);
            mb_halfcharleft = MaxLenStr(arr_halfcharleft);
            mb_halfcharright = MaxLenStr(arr_halfcharright);
            mb_symblist = MaxLenStr(arr_symblist);
            mb_digitlist = MaxLenStr(arr_digitlist);
            mb_leftsubistchar = MaxLenStr(arr_leftsubistchar);
            mb_rightsubistchar = MaxLenStr(arr_rightsubistchar);
            mb_leftshiftchar = MaxLenStr(arr_leftshiftchar);
            mb_leftreplace = MaxLenStr(arr_leftreplace);
            mb_rightshiftchar = MaxLenStr(arr_rightshiftchar);
            mb_rightreplace = MaxLenStr(arr_rightreplace);
        }

        /// <summary>
        /// Empties the three list boxes; the arr_ fields and counters are not touched.
        /// </summary>
        private void Fill_BlankCharacter()
        {
            list1ListBox.ItemsSource = null;
            list2ListBox.ItemsSource = null;
            list3ListBox.ItemsSource = null;
            list1ListBox.Items.Clear();
            list2ListBox.Items.Clear();
            list3ListBox.Items.Clear();
        }

        /// <summary>
        /// Discards unsaved list edits by rereading the stored row for the displayed font names and
        /// showing the current category again. read_save_file maps those names and, in mode 1,
        /// swaps them. Nothing happens without a selected category.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string sourceName = sourceCharMap.fontComboBox.Text.Trim();
                string targetName = targetFontComboBox.Text.Trim();
                int index = categoryComboBox.SelectedIndex;
                if (index != -1)
                {
                    read_save_file(sourceName, targetName);
                    Set_listValues_byResultType(index);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        #endregion

        #region Load Control
        #region Button
        /// <summary>
        /// One handler for the three add buttons, told apart by their XAML names and each paired
        /// with its own list box and duplicate checkbox. The names must match exactly, including
        /// the mixed forms such as btnAddList3; a button with another name does nothing.
        /// </summary>
        private void btnAddList1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var button = (Button)sender;
                if (button.Name == "addList1Button")
                {
                    AddListToListbox(list1ListBox, addList1CheckBox);
                }
                else if (button.Name == "addList2Button")
                {
                    AddListToListbox(list2ListBox, addList2CheckBox);
                }
                else if (button.Name == "btnAddList3")
                {
                    AddListToListbox(list3ListBox, addList3CheckBox);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Same name-based dispatch as the add handler, here to RemoveListFromListbox.
        /// </summary>
        private void btnRemoveList1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var button = (Button)sender;
                if (button.Name == "removeList1Button")
                {
                    RemoveListFromListbox(list1ListBox);
                }
                else if (button.Name == "removeList2Button")
                {
                    RemoveListFromListbox(list2ListBox);
                }
                else if (button.Name == "removeList3Button")
                {
                    RemoveListFromListbox(list3ListBox);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Same dispatch to UpListFromListbox; note the first button's name is btnUpList1.
        /// </summary>
        private void btnUpList1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var button = (Button)sender;
                if (button.Name == "btnUpList1")
                {
                    UpListFromListbox(list1ListBox);
                }
                else if (button.Name == "upList2Button")
                {
                    UpListFromListbox(list2ListBox);
                }
                else if (button.Name == "upList3Button")
                {
                    UpListFromListbox(list3ListBox);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Same dispatch to DownListFromListbox; the second button's name is btnDownList2.
        /// </summary>
        private void btnDownList1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var button = (Button)sender;
                if (button.Name == "downList1Button")
                {
                    DownListFromListbox(list1ListBox);
                }
                else if (button.Name == "btnDownList2")
                {
                    DownListFromListbox(list2ListBox);
                }
                else if (button.Name == "downList3Button")
                {
                    DownListFromListbox(list3ListBox);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion
        #endregion

        #region Header

        /// <summary>
        /// Closes the screen by removing this control from the Panel that ArrayHelpers.FindAncestor
        /// returns for it.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        #region Selected IndexChanged Event

        #region NEW
        /// <summary>
        /// Starts a new pair by listing every installed font as a possible target. The row is
        /// created by the next save, when the count query finds no existing key.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Fill_SourceFontName();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion

        #region PROCESS
        /// <summary>
        /// Toggles processMode between 0 and 1 and updates only the captions. The lists are not
        /// reloaded, so the new key form takes effect at the next load, save or delete.
        /// </summary>
        private void ProcessButton_Click(object sender, RoutedEventArgs e)
        {
            processMode++;
            if (processMode > 1)
            {
                processMode = 0;
            }
            UpdateProcessCaptions();
        }

        /// <summary>
        /// Mode 1 captions the character map preview Target Font and sourceFontLabel Source Font;
        /// mode 0 reverses both.
        /// </summary>
        private void UpdateProcessCaptions()
        {
            if (processMode == 1)
            {
                processButton.Content = "PostProcess";
                sourceFontLabel.Content = "Source Font";
                sourceCharMap.previewLabel.Content = "Target Font";
            }
            else
            {
                processButton.Content = "PreProcess";
                sourceFontLabel.Content = "Target Font";
                sourceCharMap.previewLabel.Content = "Source Font";
            }
        }
        #endregion

        #region DELETE
        /// <summary>
        /// Deletes the whole row for the pair, which covers every category. The key is built the
        /// same way as in save, using the mapped font names.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string sourceName = MapFontName(sourceCharMap.fontComboBox.Text.Trim());
                string targetName = MapFontName(targetFontComboBox.Text.Trim());

                if (processMode == 1)
                {
                    targetName = MapFontName(sourceCharMap.fontComboBox.Text.Trim()) + "*";
                    sourceName = MapFontName(targetFontComboBox.Text.Trim()) + "*";
                }

                string query = "Select  count(*) as Num " +
                    " from LangTransCharSet " +
                    " where Source_font_name = '" + SqlText(sourceName) + "' " +
                    " and destination_font_name = '" + SqlText(targetName) + "'";

                int count = Convert.ToInt32(DBModule.GetExecuteScalar(query, "LeoMaster", true));

                // With no stored row, a confirmed delete only clears the list boxes.
                if (count == 0)
                {
                    if (MessageBox.Show("Do you want to delete this Character Set ?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        Fill_BlankCharacter();
                        return;
                    }
                }
                else
                {
                    // With a row, a confirmed delete removes it and drops the current target from
                    // targetFontComboBox. pairComboBox and the arr_ fields keep their values until
                    // the next reload.
                    if (MessageBox.Show("Do you want to delete this Character Set ?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        query = "Delete from LangTransCharSet where Source_font_name = @f1 and destination_font_name = @f2";
                        DBModule.GetExecuteNonQuery(query, new string[] { "@f1", "@f2" }, new string[] { sourceName, targetName }, "LeoMaster", true);
                        targetFontComboBox.Items.Remove(targetFontComboBox.SelectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        #endregion
        #endregion
    }
}
