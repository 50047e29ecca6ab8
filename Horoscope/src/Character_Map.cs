/*
 * A WPF user control that shows the characters of a chosen system font as a grid of symbol tiles.
 * The user clicks a tile to select it, double-clicks to append it to a text box, and can copy that
 * text or export the font's character table to an XPS file. The constructor fills the font list
 * sorted by name, picks the first entry, builds the tiles and applies colours. Each later font
 * change rebuilds the tiles through LoadSymbols and then raises fontChanged. Selection lives in
 * selectedIndex and selectedSymbol: LoadSymbols resets them, SelectSymbol sets them and
 * InsertSymbol reads them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using Microsoft.Win32;
using System.Resources;
using System.Threading;
using System.Windows.Markup;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Character_Map.xaml
    /// </summary>
    public sealed partial class Character_Map : UserControl
    {
        /// <summary>
        /// Maps each code point to its glyph index, taken from the first typeface of the family
        /// that yields a glyph typeface. LoadSymbols sets it and SaveAsXps enumerates it to lay out
        /// the exported page.
        /// </summary>
        public IDictionary<int, ushort> CharacterGlyphMap; //This is the character map of current FontFamily
        /// <summary>
        /// Passed to GlobalState.SetLanguageByIndex by LoadResources, so it must be set before that
        /// call.
        /// </summary>
        public byte ResourceIndex;
        /// <summary>
        /// The size that ApplyFonts gives the preview label and the OK and Cancel buttons.
        /// </summary>
        int fontSize;

        /// <summary>The font list (font_mapper's name for fontComboBox).</summary>
        public ComboBox cmbFonts
        {
            get { return fontComboBox; }
        }

        FontFamily mapFontFamily;
        GlyphTypeface glyphTypeface;

        /// <summary>
        /// Index of the selected tile in symbolPanel.Children, or -1 when nothing is selected.
        /// InsertSymbol and FontComboBox_PreviewKeyDown both test it against -1.
        /// </summary>
        int selectedIndex = -1;
 
        SymbolView selectedSymbol;

        ResourceManager resourceManager;

        /// <summary>
        /// The Z-index the selected tile had before SelectSymbol raised it to 150;
        /// ClearSymbolSelection puts it back.
        /// </summary>
        int previousZIndex = 0;
        /// <summary>
        /// Backing delegate for the font-changed notification, invoked by
        /// FontComboBox_SelectionChanged after the tiles are rebuilt.
        /// </summary>
        EventHandler fontChanged;
        /// <summary>
        /// Adds a handler without a lock. It reads the current delegate, builds the combined one,
        /// and swaps it in only if the field still holds the value read. If another thread changed
        /// the field meanwhile, CompareExchange returns the newer value and the loop retries with
        /// it, so concurrent adds cannot drop handlers.
        /// </summary>
        public void AddFontChangedHandler(EventHandler handler)
        {
            EventHandler eventHandler = this.fontChanged;
            EventHandler eventHandler1;
            do
            {
                eventHandler1 = eventHandler;
                EventHandler eventHandler2 = (EventHandler)Delegate.Combine(eventHandler1, handler);
                eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.fontChanged, eventHandler2, eventHandler1);
            }
            while ((object)eventHandler != (object)eventHandler1);
        }
        /// <summary>
        /// Same retry loop as AddFontChangedHandler, using Delegate.Remove. If the handler is not
        /// in the list, the delegate is unchanged and the swap still succeeds.
        /// </summary>
        public void RemoveFontChangedHandler(EventHandler handler)
        {
            EventHandler eventHandler = this.fontChanged;
            EventHandler eventHandler1;
            do
            {
                eventHandler1 = eventHandler;
                EventHandler eventHandler2 = (EventHandler)Delegate.Remove(eventHandler1, handler);
                eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.fontChanged, eventHandler2, eventHandler1);
            }
            while ((object)eventHandler != (object)eventHandler1);
        }
        /// <summary>
        /// One transform shared by whichever tile is selected; scale 1,1 leaves the tile's size as
        /// it is.
        /// </summary>
        ScaleTransform selectionTransform = new ScaleTransform(1, 1);
        public FontFamily GetCurrentFamily()
        {
            return currentFamily;
        }

        public void SetCurrentFamily(FontFamily family)
        {
            currentFamily = family;
        }
        public Character_Map()
        {
            InitializeComponent();

            // Ordered by Source so the list is alphabetical and index 0 is the first name.
            fontComboBox.ItemsSource = Fonts.SystemFontFamilies.OrderBy(r => r.Source);
            fontComboBox.SelectedIndex = 0;
            SetCurrentFamily(fontComboBox.SelectedItem as FontFamily);

            // Builds the tiles for the family picked just above; ApplyTheme then recolours them.
            LoadSymbols();
            ApplyTheme();
        }

        /// <summary>
        /// Undoes the visuals of SelectSymbol: removes the scale, restores the thin black right and
        /// bottom border, and resets the Z-index. selectedIndex and selectedSymbol are left as they
        /// are.
        /// </summary>
        public void ClearSymbolSelection()
        {
            if (selectedSymbol != null)
            {
                selectedSymbol.RenderTransform = null;
                selectedSymbol.BorderThickness = new Thickness(0, 0, 1, 1);
                selectedSymbol.BorderBrush = new SolidColorBrush(Colors.Black);
                Panel.SetZIndex(selectedSymbol, previousZIndex);
            }
        }

        /// <summary>
        /// Order matters: the language call returns the resourceManager, the font scheme is built
        /// next, and ApplyLanguage then uses both.
        /// </summary>
        internal void LoadResources()
        {
            resourceManager = GlobalState.SetLanguageByIndex(ResourceIndex);
            GlobalState.BuildControlFontScheme();
            ApplyLanguage();
        }
        /// <summary>
        /// Every brush comes from GlobalState.FontScheme. The call to ApplySymbolColors at the end
        /// recolours tiles that already exist.
        /// </summary>
        internal void ApplyTheme()
        {
            Background = new SolidColorBrush(GlobalState.FontScheme.ScreenBackground);
            previewLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
            previewLabel.Background = new SolidColorBrush(GlobalState.FontScheme.TextLabelBackground);
            infoLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
            infoLabel.Background = new SolidColorBrush(GlobalState.FontScheme.TextLabelBackground);

            saveButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            copyButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            okButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            cancelButton.Background = new SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);

            saveButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            copyButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            okButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            cancelButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);

            outputTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.EntryForeground);
            outputTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.EntryBackground);

            fontComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.DropDownBackground);
            fontComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.DropDownForeground);
            ApplySymbolColors();
        }
        /// <summary>
        /// Exports one fixed page listing each entry of CharacterGlyphMap as "code : glyph", with
        /// the glyph drawn in the selected family.
        /// </summary>
        void SaveAsXps(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                FileName = this.fontComboBox.Text,
                DefaultExt = ".xps",
                Filter = "XPS Document (.xps)|*.xps"
            };

            // Continues only when the user confirms the dialog.
            if (saveFileDialog.ShowDialog().Value)
            {

                // Removes any older file so the XPS package is created fresh rather than opened
                // from it; File.Delete does not throw when the file is absent.
                File.Delete(saveFileDialog.FileName);
                using (var scope = new DisposableScope())
                {
                    FixedDocument fixedDocument = new FixedDocument();

                    PageContent pageContent = new PageContent();

                    //Used for storing the page layout
                    FixedPage fp = new FixedPage();
                    fp.Width = 820;

                    var sfontFamily = this.fontComboBox.SelectedItem as FontFamily;
                    var wrapPanel = new WrapPanel();
                    wrapPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;


                    wrapPanel.Width = fp.Width - 100;
                    // With the panel 720 wide (820 - 100) and cells 120 wide, each row holds 6
                    // entries; this is the 6.0 used for the page height below.
                    wrapPanel.ItemWidth = 120;
                    wrapPanel.ItemHeight = 30;


                    foreach (var item in CharacterGlyphMap)
                    {
                        StackPanel sp = new StackPanel();
                        sp.Orientation = System.Windows.Controls.Orientation.Horizontal;
                        Label lbl = new Label() { };
                        lbl.FontSize = 15;
                        // The key is shown as a decimal number, for example 65 beside the glyph
                        // "A".
                        lbl.Content = item.Key;
                        sp.Children.Add(lbl);

                        lbl = new Label();
                        lbl.FontSize = 15;
                        lbl.Content = " : ";
                        sp.Children.Add(lbl);


                        lbl = new Label();
                        lbl.FontSize = 15;
                        lbl.FontFamily = sfontFamily;
                        // Char.ConvertFromUtf32 yields a surrogate pair for code points above
                        // 0xFFFF, so supplementary keys render here too.
                        lbl.Content = Char.ConvertFromUtf32(item.Key);
                        sp.Children.Add(lbl);
                        wrapPanel.Children.Add(sp);


                    }
                    // Height is rows times 30. For 100 entries: ceil(100 / 6.0) = 17 rows, so the
                    // page is 510 high.
                    fp.Height = (int)Math.Ceiling(CharacterGlyphMap.Count / 6.0) * wrapPanel.ItemHeight;

                    fp.Children.Add(wrapPanel);
                    pageContent.Child = fp;
                    fixedDocument.Pages.Add(pageContent);

                    XpsDocument xpsd = new XpsDocument(saveFileDialog.FileName,
                        System.IO.FileAccess.ReadWrite);


                    // Writes the fixed document into the package; Close then finishes the file
                    // before the message box reports its path.
                    XpsDocument.CreateXpsDocumentWriter(xpsd).Write(fixedDocument);
                    xpsd.Close();
                }
                MessageBox.Show("File Created " + saveFileDialog.FileName);
            }
        }
        //Window Close
        void CloseWindow(object sender, RoutedEventArgs e)
        {
            // The control must be the direct content of a window opened with ShowDialog, because
            // DialogResult can only be set on such a window. The result is true for OK and false
            // for any other sender.
            var window = this.Parent as Window;
            window.DialogResult = sender == okButton;
            window.Close();
        }
        /// <summary>
        /// Rebuilds the tile grid for the family selected in the combo box. The old tiles are
        /// cleared, so the selection state is reset with them. The loop uses the first typeface
        /// that yields a glyph typeface and then breaks, so at most one typeface fills the grid.
        /// </summary>
        void LoadSymbols()
        {
            if (symbolPanel != null)
            {
                using (var scope = new DisposableScope())
                {
                    symbolPanel.Children.Clear();
                    selectedIndex = -1;
                    selectedSymbol = null;
                    FontFamily selectedFamily = fontComboBox.SelectedItem as FontFamily;
                    // Sets the inherited font so the tiles and the output box both render in the
                    // chosen family.
                    TextElement.SetFontFamily(symbolPanel, selectedFamily);
                    TextElement.SetFontFamily(outputTextBox, selectedFamily);
                    foreach (var typeface in selectedFamily.GetTypefaces())
                    {
                        typeface.TryGetGlyphTypeface(out glyphTypeface);

                        if (glyphTypeface == null)
                            continue;
                        // For these script names a fixed Unicode block of 128 code points is shown
                        // instead of the font's own map, for example 0x0900 to 0x097F here.
                        if (fontComboBox.SelectedValue.ToString() == "UnicodeHindi")
                        {
                            int start = 0x0900, end = 0x097F;
                            AddUnicodeRange(start, end);
                            break;
                        }
                        if (fontComboBox.SelectedValue.ToString() == "UnicodeGujarati")
                        {
                            int start = 0x0A80, end = 0x0AFF;
                            AddUnicodeRange(start, end);
                            break;
                        }
                        if (fontComboBox.SelectedValue.ToString() == "UnicodePunjabi")
                        {
                            int start = 0x0A00, end = 0x0A7F;
                            AddUnicodeRange(start, end);
                            break;
                        }
                        if (fontComboBox.SelectedValue.ToString() == "UnicodeBengali")
                        {
                            int start = 0x0980, end = 0x09FF;
                            AddUnicodeRange(start, end);
                            break;
                        }
                        if (fontComboBox.SelectedValue.ToString() == "UnicodeTamil")
                        {
                            int start = 0x0B80, end = 0x0BFF;
                            AddUnicodeRange(start, end);
                            break;
                        }
                        if (fontComboBox.SelectedValue.ToString() == "UnicodeTelugu")
                        {
                            int start = 0x0C00, end = 0x0C7F;
                            AddUnicodeRange(start, end);
                            break;
                        }
                        if (fontComboBox.SelectedValue.ToString() == "UnicodeOriya")
                        {
                            int start = 0x0B00, end = 0x0B7F;
                            AddUnicodeRange(start, end);
                            break;
                        }
                        if (fontComboBox.SelectedValue.ToString() == "UnicodeMalayalam")
                        {
                            int start = 0x0D00, end = 0x0D7F;
                            AddUnicodeRange(start, end);
                            break;
                        }



                        // Every code point in the map gets one tile, and i counts them for the
                        // height below.
                        CharacterGlyphMap = glyphTypeface.CharacterToGlyphMap;

                        int i = 0;
                        foreach (var item in CharacterGlyphMap)
                        {

                            SymbolView sv = new SymbolView();

                            sv.SymbolText.Text = Char.ConvertFromUtf32(item.Key);
                            sv.SymbolRoot.Background = new SolidColorBrush(GlobalState.FontScheme.TextLabelBackground);
                            sv.SymbolText.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);

                            symbolPanel.Children.Add(sv);
                            i++;
                        }

                        // Worked example: 240 tiles give ceil(240 * 25 / 24.0) = 250, plus 10%, so
                        // the panel is 275 high.
                        double height = Math.Ceiling(i * 25 / 24.0);
                        symbolPanel.Height = height + (height * 0.1);
                        break;

                    }
                }
            }
        }


        /// <summary>
        /// Adds one tile per code point from start to end inclusive, whether or not the font has a
        /// glyph for it.
        /// </summary>
        void AddUnicodeRange(int start, int end)
        {
            for (int i = start; i <= end; i++)
            {
                SymbolView sv = new SymbolView();
                // Formats i as hex and parses it back, so value always equals i; for example
                // 0x0905 gives "905", which parses to 2309.
                string str = i.ToString("X");
                // convert to int
                int value = int.Parse(str, System.Globalization.NumberStyles.HexNumber);
                string hexCharString = Char.ConvertFromUtf32(value).ToString();
                sv.SymbolText.Text = hexCharString;
                sv.SymbolRoot.Background = new SolidColorBrush(GlobalState.FontScheme.TextLabelBackground);
                sv.SymbolText.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
                symbolPanel.Children.Add(sv);
            }
            // For a 128-point block: ceil(128 * 25 / 24.0) = 134, plus 13.4, so the panel is 147.4
            // high.
            double height = Math.Ceiling((end - start + 1) * 25 / 24.0);
            symbolPanel.Height = height + (height * 0.1);
        }

        /// <summary>
        /// Records the tile's index and gives it a thicker red border. It saves the current
        /// Z-index, then raises the tile to 150 so it draws over its neighbours. Callers clear the
        /// previous selection first, as the mouse handler does; otherwise the old tile keeps its
        /// highlight.
        /// </summary>
        void SelectSymbol(SymbolView symbol)
        {
            selectedIndex = symbolPanel.Children.IndexOf(symbol);
            symbol.RenderTransform = selectionTransform;
            symbol.BorderThickness = new Thickness(1, 1, 2, 2);
            symbol.BorderBrush = new SolidColorBrush(Colors.Red);
            previousZIndex = Panel.GetZIndex(symbol);
            Panel.SetZIndex(symbol, 150);

            selectedSymbol = symbol;

        }

        void FontComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The tiles are rebuilt before listeners are told, so handlers see the grid for the
            // new font.
            LoadSymbols();
            if (this.fontChanged != null)
            {
                this.fontChanged(this, new System.EventArgs());
            }
        }

        void FontComboBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // While a tile is selected, key presses are marked handled and never reach the combo
            // box, so the keyboard cannot change the font. With no selection (-1) they pass
            // through.
            e.Handled = selectedIndex != -1;
        }

        /// <summary>
        /// A click usually lands on an element inside a tile. The handler checks the source itself
        /// and then one logical parent up; anything nested deeper gives null and the click is
        /// ignored.
        /// </summary>
        void SymbolPanel_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SymbolView symbolView = null;
            if (e.OriginalSource is SymbolView)
            {
                symbolView = e.OriginalSource as SymbolView;
            }
            else
            {
                FrameworkElement originalSource = e.OriginalSource as FrameworkElement;
                if (originalSource != null)
                {
                    symbolView = originalSource.Parent as SymbolView;
                }
            }
            if (symbolView != null)
            {
                ClearSymbolSelection();
                SelectSymbol(symbolView);
                // A double-click both selects the tile and appends its character.
                if (e.ClickCount == 2)
                {
                    InsertSymbol(sender, e);
                }
            }
        }

        /// <summary>
        /// Appends the selected tile's text, with BeginChange and EndChange grouping the edit into
        /// one undo unit. Nothing happens when selectedIndex is -1.
        /// </summary>
        void InsertSymbol(object sender, RoutedEventArgs e)
        {
            if (selectedIndex != -1)
            {
                outputTextBox.BeginChange();
                outputTextBox.AppendText((symbolPanel.Children[selectedIndex] as SymbolView).SymbolText.Text);
                outputTextBox.EndChange();
            }
        }

        void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            // Puts the whole content of the output box on the clipboard as Unicode text.
            Clipboard.SetData(DataFormats.UnicodeText, outputTextBox.Text);
        }

        void ApplyFonts()
        {
            previewLabel.FontFamily = GlobalState.FontScheme.zbj;
            previewLabel.FontSize = fontSize;
            okButton.FontFamily = GlobalState.FontScheme.zct;
            okButton.FontSize = fontSize;
            cancelButton.FontFamily = GlobalState.FontScheme.zct;
            cancelButton.FontSize = fontSize;
        }

        void ApplyLanguage()
        {
            // ExpandTemplateSegments returns an indexable result. The OK label takes element 12 of
            // the FontMapper string and the Cancel label takes element 0 of the Cancel string.
            okButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("FontMapper"), ref resourceManager)[12];
            cancelButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Cancel"), ref resourceManager)[0];
            ApplyFonts();
        }

        /// <summary>
        /// The cast in the foreach holds because LoadSymbols and AddUnicodeRange add only
        /// SymbolView children.
        /// </summary>
        void ApplySymbolColors()
        {
            foreach (SymbolView item in symbolPanel.Children)
            {
                item.SymbolRoot.Background = new SolidColorBrush(GlobalState.FontScheme.TextLabelBackground);
                item.SymbolText.Foreground = new SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
            }
        }

        /// <summary>
        /// Read and written through GetCurrentFamily and SetCurrentFamily; the constructor sets it
        /// to the first listed font.
        /// </summary>
        FontFamily currentFamily;
    }
}
