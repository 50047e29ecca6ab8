/*
 * Lets the user edit named font schemes kept in the fontmaster table, where each scheme is a
 * per-language list of font slots (family, size, style bits) matched by position to the item names
 * in ItemNames. On load it fills its texts, colors and control fonts, then the family, size, item
 * and language lists. Choosing a language loads that language's scheme names. Choosing a scheme
 * parses its stored string into savedFonts and currentFonts, and choosing an item shows that slot
 * in the family, size and style controls. Family, size and style edits rebuild the slot through
 * UpdateItemFont and clear SchemeSaved, so the next language or scheme change first asks whether
 * to save. New, rename, save and delete write to LeoMaster and add a matching record to LeoUser,
 * while apply shifts SchSelect values and refreshes the enclosing Fixedpagelayout.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using DallaRa;
using System.Windows.Input;

namespace Horoscope
{
	public partial class Font_Master : UserControl
	{
		public Font_Master()
		{
			InitializeComponent();
		}

		/// <summary>
		/// UI language code: it picks resMan in InitializeResources, the starting language
		/// selection in LoadFontLists and the fixed family of both language combos in ApplyFont.
		/// </summary>
		public byte LanguageCode;
		/// <summary>
		/// Loading makes the item, language, family and size handlers return at once while lists
		/// are filled. SchemeSaved goes false on any slot edit and makes the next language or
		/// scheme change ask to save. BoldFound, ItalicFound and UnderlineFound mirror bits 1, 2
		/// and 4 of ufStyle for the shown slot. ApplyToSameFont makes UpdateItemFont replace every
		/// slot equal to the selected one instead of only that one.
		/// </summary>
		bool ApplyToSameFont = false, BoldFound = false, ItalicFound = false, Loading = false, SchemeSaved = true, UnderlineFound = false;
		/// <summary>
		/// Size being edited. cmbFnt_SelectionChanged loads it truncated to a whole number, while
		/// the size combo and its key handler set it from their text.
		/// </summary>
		float sSize;
		/// <summary>
		/// currentFonts holds the slots as edited and savedFonts the slots as last loaded or saved;
		/// both are indexed by the same item position used by itemCombo, fontGrid and ItemNames.
		/// </summary>
		internal FontDefinition[] currentFonts, savedFonts;
		/// <summary>
		/// Raised while the scheme combos' items or selection are set in code, so
		/// cmbFontType_SelectionChanged returns without loading a scheme.
		/// </summary>
		bool SchemeListLoading = false;
		/// <summary>
		/// Family name being edited; it is combined with sSize and ufStyle in every MakeFontSpec
		/// call here.
		/// </summary>
		string sfName;
		/// <summary>
		/// ufStyle is the style bit set read through GetFontStyleIndex (1 bold, 2 italic, 4
		/// underline); SchLangCode receives the language code of the last slot edit.
		/// </summary>
		int ufStyle, SchLangCode;
		string FMSchName;
		/// <summary>
		/// Display names of the slots: entry i names slot i in currentFonts and savedFonts, and one
		/// grid row is built per entry.
		/// </summary>
		string[] ItemNames;
		ResourceManager resMan;
		/// <summary>
		/// Raised by cmbFnt_SelectionChanged while it moves the family and size combos to the shown
		/// slot, so UpdateItemFont does not write those values back into the slot.
		/// </summary>
		bool internalChange = false;
		/// <summary>
		/// Families and sizes for this control's own labels, buttons, combos and grid, read by
		/// ApplyFont.
		/// </summary>
		ThemePalette ControlFonts;
		/// <summary>
		/// Language name for the code selected in languageCombo; btnFmNew_Click stores it as the
		/// new row's schLang.
		/// </summary>
		string SchRegLang;

		/// <summary>
		/// Doubles every single quote so the text can sit inside a quoted SQL literal: Sun's
		/// becomes Sun''s. A null value gives an empty string, since Convert.ToString returns empty
		/// for a null object.
		/// </summary>
		private static string SqlText(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		/// <summary>
		/// InitializeResources runs before LoadFontLists because it sets resMan, which
		/// LoadFontLists reads for the language names, and ItemNames is bound only after the slot
		/// arrays exist.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				InitializeResources();
				ApplyColors();
				LoadFontLists();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		internal void InitializeResources()
		{
			try
			{
				// Every label text in SetResources is read through this manager.
				resMan = GlobalState.SetLanguageByIndex(LanguageCode);
				FontDefinition[] sharedFonts = GlobalState.SharedFontSlots;
				// Both fields start on the one shared slot array from GlobalState; loading a
				// scheme in cmbFontType_SelectionChanged replaces them.
				currentFonts = sharedFonts;
				savedFonts = sharedFonts;
				ControlFonts = GlobalState.BuildControlFontScheme();
				SetResources();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		internal void LoadFontLists()
		{
			try
			{
				// While Loading is true, handlers that test it return, so filling the family, size
				// and item lists does not read slots or combos that are not ready yet.
				Loading = true;
				fontFamilyCombo.ItemsSource = null;
				ArrayList arlst = new ArrayList();
				// Family names are collected as strings and sorted, so the list is alphabetical,
				// and cmbFnt_SelectionChanged later selects an entry by matching the slot's family
				// Source string.
				foreach (FontFamily f in Fonts.SystemFontFamilies)
				{
					arlst.Add(f.ToString());
				}
				arlst.Sort();
				foreach (string val in arlst)
				{
					fontFamilyCombo.Items.Add(val);
				}
				fontSizeCombo.Items.Clear();
				// Sizes 1 to 200 are added as strings; cmbFnt_SelectionChanged selects by the
				// string of a whole number, so only a slot size in this range has a matching
				// entry.
				for (int i = 1; i <= 200; i++)
				{
					fontSizeCombo.Items.Add(i.ToString());
				}
				fontSizeCombo.SelectedItem = "9";
				itemCombo.ItemsSource = null;
				itemCombo.ItemsSource = ItemNames;
				languageCombo.ItemsSource = null;
				secondLanguageCombo.ItemsSource = null;
				// Loading is cleared before the language and scheme selections below, so handlers
				// that test it are not skipped for those selections.
				Loading = false;

				string[] text1 = GlobalState.ExpandTemplateSegments(resMan.GetString("LanguageStr"), ref resMan);
				// Each language name is taken from the LanguageStr segments by the code at the
				// same position in InstalledLanguageNameIndexes. Combo index i then maps back to a language
				// code through InstalledLanguageCodes[i].
				string[] FMLabels = new string[GlobalState.InstalledLanguageNameIndexes.Length];
				for (int i = 0; i < GlobalState.InstalledLanguageNameIndexes.Length; i++)
				{
					FMLabels[i] = text1[(int)GlobalState.InstalledLanguageNameIndexes[i]].TrimStart();
				}
				// One sequence feeds both language combos, so position i means the same language
				// in each and the two can be kept in step by index.
				var languageNames = FMLabels.Select(x => x);
				languageCombo.ItemsSource = languageNames;
				secondLanguageCombo.ItemsSource = languageNames;

				// Both combos get the position whose code equals LanguageCode; if several codes
				// match, the last one wins, and if none match nothing is selected here.
				for (int i = 0; i < GlobalState.InstalledLanguageCodes.Length; i++)
				{
					if (GlobalState.InstalledLanguageCodes[i] == LanguageCode)
					{
						languageCombo.SelectedIndex = i;
						secondLanguageCombo.SelectedIndex = i;
					}
				}
				schemeCombo.SelectedItem = GlobalState.FontSchemeName;
				secondSchemeCombo.SelectedItem = GlobalState.FontSchemeName;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Color roles used below: 01 the control background, 02/03 the header and selected-font
		/// labels, 04/05 field labels, 19/20 combos, 09/10 style labels and grid, 14/15 buttons and
		/// splitters, 31 grid lines.
		/// </summary>
		internal void ApplyColors()
		{
			try
			{
				Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
				headerLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
				headerLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

				selectedFontLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
				selectedFontLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				languageTextLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
				languageLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
				schemeLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
				secondSchemeLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
				itemLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
				currentLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
				newLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
				languageTextLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				languageLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				schemeLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				secondSchemeLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				itemLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				currentLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				newLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

				languageCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
				secondLanguageCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
				schemeCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
				secondSchemeCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
				itemCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
				fontFamilyCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
				fontSizeCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
				languageCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
				secondLanguageCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
				schemeCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
				secondSchemeCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
				itemCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
				fontFamilyCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
				fontSizeCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

				// 09 and 10 are the resting pair for the style labels; cmbFnt_SelectionChanged and
				// the bold, italic and underline handlers swap them to mark a style as on.
				itemNameLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				sizeLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				boldLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				italicLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				underlineLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				itemNameLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				sizeLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				boldLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				italicLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				underlineLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

				newSchemeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				renameSchemeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				applySchemeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				saveSchemeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				deleteSchemeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				closeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				boldButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				italicButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				underlineButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				firstItemButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				previousItemButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				nextItemButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				lastItemButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				resetSizeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				applySizeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

				newSchemeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				renameSchemeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				applySchemeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				saveSchemeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				deleteSchemeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				closeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				boldButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				italicButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				underlineButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				firstItemButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				previousItemButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				nextItemButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				lastItemButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				resetSizeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
				applySizeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

				mainSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				bottomSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
				// One style object serves both the column and the row headers of fontGrid.
				Style style = LanguageHelpers.ControlStyle();

				fontGrid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				fontGrid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				fontGrid.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
				fontGrid.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
				fontGrid.RowBackground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				fontGrid.ColumnHeaderStyle = style;
				fontGrid.RowHeaderStyle = style;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		private void SetResources()
		{
			try
			{
				// Each text is the first segment that ExpandTemplateSegments returns for its
				// resource key; FMLang and FMScheme each feed two labels.
				headerLabel.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("FMHeadLabel"), ref resMan)[0];
				languageTextLabel.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("FMLang"), ref resMan)[0];
				languageLabel.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("FMLang"), ref resMan)[0];
				schemeLabel.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("FMScheme"), ref resMan)[0];
				secondSchemeLabel.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("FMScheme"), ref resMan)[0];
				itemLabel.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("FMItem"), ref resMan)[0];
				currentLabel.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("FMLblCurr"), ref resMan)[0];
				newLabel.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("New"), ref resMan)[0];
				newSchemeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("New"), ref resMan)[0];
				saveSchemeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Save"), ref resMan)[0];
				deleteSchemeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Delete"), ref resMan)[0];
				closeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Close"), ref resMan)[0];
				applySchemeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("FMBtnApply"), ref resMan)[0];
				// The rename button takes segment 12 of ColorMasterLabels instead of the first
				// segment of its own key.
				renameSchemeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("ColorMasterLabels"), ref resMan)[12];
				selectedFontLabel.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("FMSelFont"), ref resMan)[0];

				// Fonts are applied after the texts, so each SetResources call also resets the
				// control fonts from ControlFonts.
				ApplyFont();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Size roles from ControlFonts: 22 for the header and selected-font labels, 21 for field
		/// labels, 24 for the scheme buttons, 25 for combos, grid, style and size controls.
		/// </summary>
		private void ApplyFont()
		{
			try
			{
				headerLabel.FontFamily = ControlFonts.TextFamily22;
				headerLabel.FontSize = ControlFonts.TextSize22;
				selectedFontLabel.FontFamily = ControlFonts.TextFamily22;
				selectedFontLabel.FontSize = ControlFonts.TextSize22;
				languageTextLabel.FontFamily = ControlFonts.TextFamily21;
				languageTextLabel.FontSize = ControlFonts.TextSize21;
				languageLabel.FontFamily = ControlFonts.TextFamily21;
				languageLabel.FontSize = ControlFonts.TextSize21;
				schemeLabel.FontFamily = ControlFonts.TextFamily21;
				schemeLabel.FontSize = ControlFonts.TextSize21;
				secondSchemeLabel.FontFamily = ControlFonts.TextFamily21;
				secondSchemeLabel.FontSize = ControlFonts.TextSize21;
				itemLabel.FontFamily = ControlFonts.TextFamily21;
				itemLabel.FontSize = ControlFonts.TextSize21;
				currentLabel.FontFamily = ControlFonts.TextFamily21;
				currentLabel.FontSize = ControlFonts.TextSize21;
				newLabel.FontFamily = ControlFonts.TextFamily21;
				newLabel.FontSize = ControlFonts.TextSize21;
				newSchemeButton.FontFamily = ControlFonts.TextFamily24;
				newSchemeButton.FontSize = ControlFonts.TextSize24;
				renameSchemeButton.FontFamily = ControlFonts.TextFamily24;
				renameSchemeButton.FontSize = ControlFonts.TextSize24;
				saveSchemeButton.FontFamily = ControlFonts.TextFamily24;
				saveSchemeButton.FontSize = ControlFonts.TextSize24;
				applySchemeButton.FontFamily = ControlFonts.TextFamily24;
				applySchemeButton.FontSize = ControlFonts.TextSize24;
				deleteSchemeButton.FontFamily = ControlFonts.TextFamily24;
				deleteSchemeButton.FontSize = ControlFonts.TextSize24;
				closeButton.FontFamily = ControlFonts.TextFamily24;
				closeButton.FontSize = ControlFonts.TextSize24;
				// The two language combos take a family chosen by LanguageCode instead of
				// TextFamily25: code 5 takes UnicodeTelugu, code 13 BhashitaComplex and any other
				// code Arial Unicode MS.
				if (LanguageCode != 13 && LanguageCode != 5)
				{
					languageCombo.FontFamily = new FontFamily("Arial Unicode MS");
					secondLanguageCombo.FontFamily = new FontFamily("Arial Unicode MS");
				}
				else if (LanguageCode == 5)
				{
					//-------Telugu
					languageCombo.FontFamily = new FontFamily("UnicodeTelugu");
					secondLanguageCombo.FontFamily = new FontFamily("UnicodeTelugu");
				}
				else
				{
					languageCombo.FontFamily = new FontFamily("BhashitaComplex");
					secondLanguageCombo.FontFamily = new FontFamily("BhashitaComplex");
				}
				// Only the size of the language combos comes from ControlFonts.
				languageCombo.FontSize = ControlFonts.TextSize25;
				secondLanguageCombo.FontSize = ControlFonts.TextSize25;
				schemeCombo.FontFamily = ControlFonts.TextFamily25;
				schemeCombo.FontSize = ControlFonts.TextSize25;
				itemCombo.FontFamily = ControlFonts.TextFamily25;
				itemCombo.FontSize = ControlFonts.TextSize25;
				itemNameLabel.FontFamily = ControlFonts.TextFamily25;
				itemNameLabel.FontSize = ControlFonts.TextSize25;
				sizeLabel.FontFamily = ControlFonts.TextFamily25;
				sizeLabel.FontSize = ControlFonts.TextSize25;
				fontFamilyCombo.FontFamily = ControlFonts.TextFamily25;
				fontFamilyCombo.FontSize = ControlFonts.TextSize25;
				fontSizeCombo.FontFamily = ControlFonts.TextFamily25;
				fontSizeCombo.FontSize = ControlFonts.TextSize25;
				boldButton.FontFamily = ControlFonts.TextFamily25;
				boldButton.FontSize = ControlFonts.TextSize25;
				italicButton.FontFamily = ControlFonts.TextFamily25;
				italicButton.FontSize = ControlFonts.TextSize25;
				underlineButton.FontFamily = ControlFonts.TextFamily25;
				underlineButton.FontSize = ControlFonts.TextSize25;
				boldLabel.FontFamily = ControlFonts.TextFamily25;
				boldLabel.FontSize = ControlFonts.TextSize25;
				italicLabel.FontFamily = ControlFonts.TextFamily25;
				italicLabel.FontSize = ControlFonts.TextSize25;
				underlineLabel.FontFamily = ControlFonts.TextFamily25;
				underlineLabel.FontSize = ControlFonts.TextSize25;
				secondSchemeCombo.FontFamily = ControlFonts.TextFamily25;
				secondSchemeCombo.FontSize = ControlFonts.TextSize25;
				fontGrid.FontFamily = ControlFonts.TextFamily25;
				fontGrid.FontSize = ControlFonts.TextSize25;
				resetSizeButton.FontFamily = ControlFonts.TextFamily25;
				resetSizeButton.FontSize = ControlFonts.TextSize25;
				applySizeButton.FontFamily = ControlFonts.TextFamily25;
				applySizeButton.FontSize = ControlFonts.TextSize25;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Carries the size change of the shown item over to every other slot of the same family.
		/// itemNameLabel and sizeLabel still hold the family and size captured when the item was
		/// shown, and the size combo holds the new size, so with 10 captured and 12 chosen
		/// FntAdjust is 2 and another slot of that family at 8 becomes 10.
		/// </summary>
		private void btnApply_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// sizeLabel holds the raw float, so it is read as a float and a fractional
				// stored size is accepted. Other errors are reported by the catch.
				float FntAdjust = Convert.ToSingle(fontSizeCombo.SelectedItem.ToString()) - Convert.ToSingle(sizeLabel.Content);

				// The selected slot is skipped because UpdateItemFont has already replaced it;
				// each other match takes the family of GlobalState.DefaultFont, which
				// UpdateItemFont sets on each edit, and is shifted by the same amount.
				for (int i = 0; i < currentFonts.Length; i++)
				{
					if (i != itemCombo.SelectedIndex && currentFonts[i].Family.Source.Equals(itemNameLabel.Content.ToString()))
					{
						currentFonts[i].Family = GlobalState.DefaultFont.Family;
						currentFonts[i].Size = currentFonts[i].Size + FntAdjust;
					}
				}
				// The grid is rebuilt so the shifted sizes show, and the change counts as unsaved.
				DisplayFont();
				SchemeSaved = false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Rebuilds the grid from currentFonts and selects its first row; no slot value changes
		/// here.
		/// </summary>
		private void btnReset_Click(object sender, RoutedEventArgs e)
		{
			DisplayFont();
			SchemeSaved = false;
		}

		private void btnFirst_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The four navigation buttons only move itemCombo's index; the slot shown comes
				// from cmbFnt_SelectionChanged, which reads that index.
				itemCombo.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		private void btnLast_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// With an empty list this sets -1, which clears the selection.
				itemCombo.SelectedIndex = itemCombo.Items.Count - 1;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		private void btnNext_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Next and Previous stop at the ends instead of wrapping.
				if (itemCombo.SelectedIndex < itemCombo.Items.Count - 1)
				{
					itemCombo.SelectedIndex += 1;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		private void btnPrevious_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (itemCombo.SelectedIndex > 0)
				{
					itemCombo.SelectedIndex -= 1;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Common end point of every family, size and style edit. It builds a spec from sfName,
		/// sSize and ufStyle, stores it as GlobalState.DefaultFont and writes it into the selected
		/// slot, or into all equal slots when ApplyToSameFont is set.
		/// </summary>
		private void UpdateItemFont(object sender, RoutedEventArgs e)
		{
			try
			{
				// Values set in code by cmbFnt_SelectionChanged must not be written back over the
				// slot they are showing.
				if (internalChange)
				{
					return;
				}
				GlobalState.DefaultFont = GlobalState.MakeFontSpec(new FontFamily(sfName), sSize, GlobalState.GetTextStyleByIndex(ufStyle));
				if (ApplyToSameFont)
				{
					// The selected definition is captured before the loop, so the selected slot
					// matches itself and is replaced along with the rest.
					FontDefinition currentFont = currentFonts[itemCombo.SelectedIndex];
					for (int i = 0; i < currentFonts.Length; i++)
					{
						if (currentFont.Equals(currentFonts[i]))
						{
							currentFonts[i] = GlobalState.DefaultFont;
						}
					}
				}
				else
				{
					currentFonts[itemCombo.SelectedIndex] = GlobalState.DefaultFont;
				}
				// Records which scheme and language the edit belongs to; the language code comes
				// from languageCombo's position through InstalledLanguageCodes.
				FMSchName = schemeCombo.SelectedItem.ToString();
				SchLangCode = Convert.ToInt32(GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex]);
				// From here a language or scheme change asks to save before loading other data.
				SchemeSaved = false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Handles a change in either language combo, and calls from the scheme buttons after a
		/// table change, where sender is a Button and e is null. With no unsaved edits it reloads
		/// the scheme names for the language; otherwise it asks to save and then calls itself again
		/// with SchemeSaved set true.
		/// </summary>
		private void cmbFontLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				if (Loading)
				{
					return;
				}
				// SchRegLang follows languageCombo even when the save prompt comes next.
				SchRegLang = GlobalState.IntToLanguageName(GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex]);
				if (SchemeSaved)
				{
					// The lists are cleared under SchemeListLoading so
					// cmbFontType_SelectionChanged does not load a scheme from emptied combos.
					SchemeListLoading = true;
					schemeCombo.ItemsSource = null;
					secondSchemeCombo.ItemsSource = null;
					SchemeListLoading = false;
					// Only this language code's schemes with DisplayFlag at least MinDisplayFlag
					// are listed, and both combos share one name array.
					DataRow[] FontRow = DBModule.GetDataTable("select schname from fontmaster where schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] +
						" and DisplayFlag>=" + GlobalState.MinDisplayFlag, "LeoMaster", true).Select();
					var s = FontRow.Select(x => { return x["schname"].ToString(); }).ToArray();
					schemeCombo.ItemsSource = (IEnumerable)s;
					secondSchemeCombo.ItemsSource = (IEnumerable)s;
					// The default scheme is selected under SchemeListLoading, so its fonts are not
					// read here; the cmbFontType_SelectionChanged call at the end loads them once.
					SchemeListLoading = true;
					// Rows are ordered by SchSelect and only the first value is taken, so the
					// default is the scheme with the lowest positive SchSelect for this language;
					// btnApplyScheme_Click sets those values.
					string SelectScheme = DBModule.GetExecuteScalar("select schname from fontmaster where SchSelect>=1 and schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] + 
						" and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by SchSelect", "LeoMaster", true).ToString();
					schemeCombo.SelectedItem = SelectScheme;
					secondSchemeCombo.SelectedItem = SelectScheme;
					SchemeListLoading = false;
					itemCombo.SelectedIndex = 0;
				}
				else
				{
					// Yes saves the edited slots into the scheme still selected in schemeCombo,
					// except that Standard is never written: for Standard, as for No, the edits
					// are dropped by restoring savedFonts.
					if (MessageBox.Show(("There are some unsaved changes in the current scheme" + "\n") + "Do you want to save them now?", "Save Scheme", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes
						&& schemeCombo.SelectedItem.ToString() != "Standard")
					{
						savedFonts = currentFonts;
						SaveFontAttribs();
					}
					else
					{
						currentFonts = savedFonts;
					}
					SchemeSaved = true;
					// The second pass finds SchemeSaved true and takes the reload branch.
					cmbFontLanguage_SelectionChanged(sender, e);
				}
				// Only a combo sender is mirrored into the other language combo by index; button
				// callers skip this step.
				if (sender.GetType() == typeof(ComboBox))
				{
					if (sender == secondLanguageCombo)
					{
						languageCombo.SelectedIndex = secondLanguageCombo.SelectedIndex;

					} else
						secondLanguageCombo.SelectedIndex = languageCombo.SelectedIndex;
				}
				// Loads the selected scheme's fonts for the language; e is passed on but not read
				// there.
				cmbFontType_SelectionChanged(sender, e);

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Shows the slot selected in itemCombo. It captures the family and size into itemNameLabel
		/// and sizeLabel for btnApply_Click, moves the family and size combos to them, and sets the
		/// style flags, sample style and toggle colors from the slot's style bits.
		/// </summary>
		private void cmbFnt_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				if (Loading)
				{
					return;
				}
				// A cleared selection is replaced by index 1 before any slot is read.
				if (itemCombo.SelectedIndex < 0)
				{
					itemCombo.SelectedIndex = 1;
				}
				string FontName = currentFonts[itemCombo.SelectedIndex].Family.Source;
				itemNameLabel.Content = FontName;
				sfName = FontName.ToString();
				sizeLabel.Content = currentFonts[itemCombo.SelectedIndex].Size;
				// The size is truncated to match the whole-number strings of the size combo: 10.5
				// gives sSize 10 and selects 10, while sizeLabel keeps 10.5.
				sSize = (int)currentFonts[itemCombo.SelectedIndex].Size;
				// The style bits come from savedFonts, not currentFonts, at the same index; the
				// sample style below does too.
				ufStyle = GlobalState.GetFontStyleIndex(savedFonts[itemCombo.SelectedIndex].Spec);
				// The two assignments below can raise the family and size handlers; internalChange
				// makes UpdateItemFont ignore them.
				internalChange = true;
				int SizeValue = Convert.ToInt32(sSize);
				fontSizeCombo.SelectedItem = SizeValue.ToString();
				fontFamilyCombo.SelectedItem = sfName.ToString();
				internalChange = false;
				// Bits: 1 bold, 2 italic, 4 underline. ufStyle 5 sets BoldFound and UnderlineFound
				// and clears ItalicFound.
				if ((ufStyle & 1) == 1)
				{
					BoldFound = true;
				}
				else
				{
					BoldFound = false;
				}
				if ((ufStyle & 2) == 2)
				{
					ItalicFound = true;
				}
				else
				{
					ItalicFound = false;
				}
				if ((ufStyle & 4) == 4)
				{
					UnderlineFound = true;
				}
				else
				{
					UnderlineFound = false;
				}
				GlobalState.ApplyTextStyleToTextBox(sampleTextBox, savedFonts[itemCombo.SelectedIndex].Spec);
				// An active style shows 09 and 10 swapped on both its label and its button.
				if (BoldFound)
				{
					boldLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					boldLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					boldButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					boldButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				}
				else
				{
					boldLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					boldLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					boldButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					boldButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				}
				if (ItalicFound)
				{
					italicLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					italicLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					italicButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					italicButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				}
				else
				{
					italicLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					italicLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					italicButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					italicButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				}
				if (UnderlineFound)
				{
					underlineLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					underlineLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					underlineButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					underlineButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				}
				else
				{
					underlineLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					underlineLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					underlineButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					underlineButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				}
				// Keeps the grid row in step; dataGrid_SelectionChanged maps a grid row back to
				// this same item index.
				fontGrid.SelectedIndex = itemCombo.SelectedIndex;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Loads the selected scheme of the selected language: it reads the scheme's schval string,
		/// parses it into slots and resets the item view to the first slot. Unsaved edits are
		/// handled as in the language handler, by a prompt followed by a second call.
		/// </summary>
		private void cmbFontType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				if (SchemeListLoading)
				{
					return;
				}
				if (SchemeSaved)
				{
					// The scheme name is quoted through SqlText; the language code and
					// MinDisplayFlag are placed as numbers.
					string SelectItem = "select schval from fontmaster where schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] + " and schname='" + 
						SqlText(schemeCombo.SelectedItem.ToString()) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;
					string s9 = DBModule.GetExecuteScalar(SelectItem, "LeoMaster", true).ToString();

					// The parsed array becomes both savedFonts and currentFonts, so the loaded
					// scheme starts with nothing pending.
					FontDefinition[] schemeFonts = GlobalState.ParseFontSlots(s9);
					savedFonts = schemeFonts;
					currentFonts = schemeFonts;
					// cmbFnt_SelectionChanged is also called directly: if index 0 was already
					// selected, setting it again changes nothing and the view would keep the
					// earlier scheme's values.
					itemCombo.SelectedIndex = 0;
					cmbFnt_SelectionChanged(sender, e);
				}
				else
				{
					// Same rule as the language handler: Standard is never written, and No
					// restores savedFonts.
					if (MessageBox.Show(("There are some unsaved changes in the current scheme" + "\n") + "Do you want to save them now?", "Save Scheme", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes
						&& schemeCombo.SelectedItem.ToString() != "Standard")
					{
						savedFonts = currentFonts;
						SaveFontAttribs();
					}
					else
					{
						currentFonts = savedFonts;
					}
					SchemeSaved = true;
					cmbFontType_SelectionChanged(sender, e);
				}
				// A combo sender is mirrored to the other scheme combo by index, which works
				// because both combos share one name array.
				if (sender.GetType() == typeof(ComboBox))
				{
					if (sender == secondSchemeCombo)
					{
						schemeCombo.SelectedIndex = secondSchemeCombo.SelectedIndex;
					}
					else
						secondSchemeCombo.SelectedIndex = schemeCombo.SelectedIndex;
				}
				// The grid is rebuilt from the loaded slots.
				DisplayFont();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Family choice. The sample text comes from the resources of the language in
		/// languageCombo, not from LanguageCode, and is shown in the new family with the current
		/// size and style; the edit then goes to UpdateItemFont.
		/// </summary>
		private void cmbFontName_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// The Loading test sits outside try, so while lists are filled nothing is read from
			// the combos.
			if (Loading)
				return;
			try
			{
				sfName = fontFamilyCombo.SelectedItem.ToString();
				ResourceManager langRes = GlobalState.GetLanguageResourceManager(GlobalState.IntToLanguageName(GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex]));
				sampleTextBox.Text = GlobalState.ExpandTemplateSegments(langRes.GetString("FMBtnSample"), ref langRes)[0];
				GlobalState.ApplyFontToTextBox(sampleTextBox, GlobalState.MakeFontSpec(new FontFamily(sfName), sSize, GlobalState.GetTextStyleByIndex(ufStyle)));
				UpdateItemFont(sender, e);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Size chosen from the list is parsed into sSize, previewed on the sample and written to
		/// the slot through UpdateItemFont.
		/// </summary>
		private void cboFntSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (Loading)
				return;
			try
			{
				sSize = (float)Convert.ToDouble(fontSizeCombo.SelectedItem.ToString());
				GlobalState.ApplyFontToTextBox(sampleTextBox, GlobalState.MakeFontSpec(new FontFamily(sfName), sSize, GlobalState.GetTextStyleByIndex(ufStyle)));
				UpdateItemFont(sender, e);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Typed sizes: only top-row digit keys make the combo text be read again. Text that fails
		/// to parse is reported, and then its last character is removed.
		/// </summary>
		private void cboFntSize_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Key >= Key.D0 && e.Key <= Key.D9)
				{
					sSize = (float)Convert.ToDouble(fontSizeCombo.Text.ToString());
					GlobalState.ApplyFontToTextBox(sampleTextBox, GlobalState.MakeFontSpec(new FontFamily(sfName), sSize, GlobalState.GetTextStyleByIndex(ufStyle)));
					UpdateItemFont(sender, e);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
				if (fontSizeCombo.Text.Length > 0)
				{
					fontSizeCombo.Text = fontSizeCombo.Text.Substring(0, (fontSizeCombo.Text.Length - 1));
				}
			}
		}

		/// <summary>
		/// Key.D0 to Key.D9 are the top-row digit keys; numpad digit keys fall outside this range
		/// and are marked handled too.
		/// </summary>
		private void cboFontSize_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Key < Key.D0 || e.Key > Key.D9)
				{
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
				if (this.fontSizeCombo.Text.Length > 0)
				{
					this.fontSizeCombo.Text = (this.fontSizeCombo.Text.Substring(0, (this.fontSizeCombo.Text.Length - 1)));
				}
			}
		}

		//--------Bold
		private void btnFntBld_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Toggles bold on the sample and the button colors, then flips BoldFound.
				if (BoldFound)
				{
					sampleTextBox.FontWeight = FontWeights.Normal;
					boldButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					boldButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				}
				else
				{
					sampleTextBox.FontWeight = FontWeights.Bold;
					boldButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					boldButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				}
				BoldFound = !BoldFound;
				// ufStyle is read back from the sample rather than built from the flags, so the
				// slot receives the style the sample now shows; the full spec is then applied
				// again so family and size stay as edited.
				ufStyle = GlobalState.GetFontStyleIndex(GlobalState.ReadTextStyle(sampleTextBox));
				GlobalState.ApplyFontToTextBox(sampleTextBox, GlobalState.MakeFontSpec(new FontFamily(sfName), sSize, GlobalState.GetTextStyleByIndex(ufStyle)));
				UpdateItemFont(sender, e);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		//------------Italic
		private void btnFntItl_Click(object sender, RoutedEventArgs e)
		{
			// Same toggle pattern as bold, on FontStyle and bit 2.
			try
			{
				if (ItalicFound)
				{
					sampleTextBox.FontStyle = FontStyles.Normal;
					italicButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					italicButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				}
				else
				{
					sampleTextBox.FontStyle = FontStyles.Italic;
					italicButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					italicButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				}
				ItalicFound = !ItalicFound;
				ufStyle = GlobalState.GetFontStyleIndex(GlobalState.ReadTextStyle(sampleTextBox));
				GlobalState.ApplyFontToTextBox(sampleTextBox, GlobalState.MakeFontSpec(new FontFamily(sfName), sSize, GlobalState.GetTextStyleByIndex(ufStyle)));
				UpdateItemFont(sender, e);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		//----------------Underline
		private void btnFntUfr_Click(object sender, RoutedEventArgs e)
		{
			// Same toggle pattern for bit 4; decorations are reset before Underline is set, so it
			// is the only decoration when turned on.
			try
			{
				if (UnderlineFound)
				{
					sampleTextBox.TextDecorations = new TextDecorationCollection();
					underlineButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
					underlineButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				}
				else
				{
					sampleTextBox.TextDecorations = new TextDecorationCollection();
					sampleTextBox.TextDecorations = TextDecorations.Underline;
					underlineButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					underlineButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
				}
				UnderlineFound = !UnderlineFound;
				ufStyle = GlobalState.GetFontStyleIndex(GlobalState.ReadTextStyle(sampleTextBox));
				GlobalState.ApplyFontToTextBox(sampleTextBox, GlobalState.MakeFontSpec(new FontFamily(sfName), sSize, GlobalState.GetTextStyleByIndex(ufStyle)));
				UpdateItemFont(sender, e);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Copies the edited slots into a new scheme for the selected language. The prompt proposes
		/// the current name with -1 appended, so Classic becomes Classic-1.
		/// </summary>
		private void btnFmNew_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				DialogOutcome msgbox = InputDialog.Prompt(new string[] { "Enter the name of the new scheme that you want to create. " + "\n" + "Your current scheme will be copied to the new scheme.", "New Scheme",
					schemeCombo.SelectedItem.ToString() + "-1" });
				if (msgbox.Result == MessageBoxResult.OK)
				{
					string NewSchName = msgbox.Message;
					// A name already used in this language is reported and the prompt reopens
					// through a recursive call; after that call returns, this call still reloads
					// the list and selects the name it was given.
					if (DBModule.GetExecuteScalar("select schname from fontmaster where schname='" + SqlText(NewSchName) + "' and schlangCode=" + 
						GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex], "LeoMaster", true) != null)
					{
						MessageBox.Show("Scheme name already exists\r\nPlease enter different scheme name", "Error", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
						btnFmNew_Click(sender, e);
					}
					else
					{
						string prefVersion = "Add";
						string afterVersion = "";
						// Timestamp as year/month/day hour:minute:second with no zero padding, so
						// five past nine reads 9:5 in its hour and minute part.
						object[] CurDate = { DateTime.Now.Year, "/", DateTime.Now.Month, "/", DateTime.Now.Day, " ", DateTime.Now.Hour, ":", DateTime.Now.Minute, ":", DateTime.Now.Second };
						string zstr = string.Concat(CurDate);
						FontDefinition[] fonts = currentFonts;
						// The scheme row goes to LeoMaster with SchSelect 0, so it is not the
						// applied scheme, and with DisplayFlag taken from MinPrintFlag.
						string s81 = "insert into fontmaster(SchName,schLang,Schval,SchSelect,SchLangCode,ModifyDate,DisplayFlag) values('" + SqlText(NewSchName) + "','" + SqlText(SchRegLang) + "','" + SqlText(GetFontString(fonts)) + "',0,"
							+ GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] + ",'" + zstr + "'," + GlobalState.MinPrintFlag + ")";
						DBModule.GetExecuteNonQuery(s81, "LeoMaster", true);
						// Before each LeoUser record DBModule.CreateTable is called for
						// fontmaster; this record repeats the new row with RecordType Add and an
						// empty NewName.
						DBModule.CreateTable("fontmaster");
						string s82 = "insert into fontmaster(SchName,schLang,Schval,SchSelect,SchLangCode,ModifyDate,DisplayFlag,RecordType,NewName) values('" + 
							SqlText(NewSchName) + "','" + SqlText(SchRegLang) + "','" + SqlText(GetFontString(fonts)) +
							"',0," + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] + ",'" + zstr + "'," + GlobalState.MinPrintFlag + ",'" + prefVersion + "','" + afterVersion + "')";
						DBModule.GetExecuteNonQuery(s82, "LeoUser", true, "LeoStar");
					}
					// Reloads the scheme names for the language and then selects the new scheme in
					// both combos; e is not read by the handlers it reaches, so null is passed.
					cmbFontLanguage_SelectionChanged(sender, null);
					schemeCombo.SelectedItem = NewSchName;
					secondSchemeCombo.SelectedItem = NewSchName;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Closes the editor by removing this control from the Panel returned by
		/// ArrayHelpers.FindAncestor.
		/// </summary>
		private void FontMaster_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				ArrayHelpers.FindAncestor<Panel>(this).Children.Remove(this);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Renames the selected scheme within its language and records the change in LeoUser with
		/// RecordType Ren and the new name in NewName. The Standard scheme cannot be renamed.
		/// </summary>
		private void btnFmRen_Click(object sender, RoutedEventArgs e)
		{
			string prefVersion;
			string afterVersion;
			if (schemeCombo.SelectedItem.ToString() == "Standard")
			{
				MessageBox.Show("Sorry. You cannot rename the Standard Scheme", "Rename Scheme", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
				return;
			}
			DialogOutcome msgbox = InputDialog.Prompt(new string[] { "Enter the new name of the scheme that you want to rename.", "Rename Scheme", schemeCombo.SelectedItem.ToString() });
			if (msgbox.Result == MessageBoxResult.OK)
			{
				string NewSchName = msgbox.Message;
				try
				{
					// The check also finds the scheme itself, so keeping the same name is reported
					// as taken and the prompt reopens.
					if (DBModule.GetExecuteScalar("select schname from fontmaster where schname='" + SqlText(NewSchName) + "' and schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex], "LeoMaster", true) != null)
					{
						MessageBox.Show("Scheme name already exists\r\nPlease enter different scheme name", "Error", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
						btnFmRen_Click(sender, e);
					}
					else
					{
						prefVersion = "Ren";
						afterVersion = NewSchName;
						object[] CurDate = { DateTime.Now.Year, "/", DateTime.Now.Month, "/", DateTime.Now.Day, " ", DateTime.Now.Hour, ":", DateTime.Now.Minute, ":", DateTime.Now.Second };
						string zstr = string.Concat(CurDate);

						// The where clause uses the old name, still selected in schemeCombo, and
						// this update is sent through GetExecuteScalar.
						string s86 = "update fontmaster set schname='" + SqlText(NewSchName) + "',ModifyDate='" + zstr + "' where schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] + " and schname='" + SqlText(schemeCombo.SelectedItem) + "'";
						DBModule.GetExecuteScalar(s86, "LeoMaster", true);
						// The renamed row is read back so the LeoUser record carries its stored
						// values; Rows[0] needs the update to have matched a row, otherwise the
						// catch reports it.
						string s87 = "Select * from fontMaster where schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] + " and schname='" + SqlText(NewSchName) + "'";
						DataTable NwFonts = DBModule.GetDataTable(s87, "LeoMaster", true);
						DBModule.CreateTable("fontmaster");
						string s88 = "insert into fontmaster(SchName,schLang,Schval,SchSelect,SchLangCode,ModifyDate,DisplayFlag,RecordType,NewName) values('" + SqlText(NwFonts.Rows[0]["SchName"].ToString()) +
							"','" + SqlText(NwFonts.Rows[0]["schLang"].ToString()) + "','" + SqlText(NwFonts.Rows[0]["Schval"].ToString()) + "',0," +
							NwFonts.Rows[0]["SchLangCode"].ToString() + ",'" + zstr + "'," + NwFonts.Rows[0]["DisplayFlag"] + ",'" + prefVersion + "','" + SqlText(afterVersion) + "')";
						DBModule.GetExecuteNonQuery(s88, "LeoUser", true, "LeoStar");
					}
					cmbFontLanguage_SelectionChanged(sender, null);
					schemeCombo.SelectedItem = NewSchName;
					secondSchemeCombo.SelectedItem = NewSchName;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
				}
			}
		}

		/// <summary>
		/// Deletes the selected scheme for the selected language after a confirmation that defaults
		/// to No. The Standard scheme cannot be deleted.
		/// </summary>
		private void btnFmDel_Click(object sender, RoutedEventArgs e)
		{
			string prefVersion;
			string afterVersion;
			if (schemeCombo.SelectedItem.ToString() == "Standard")
			{
				MessageBox.Show("Sorry. You cannot Delete the Standard Scheme", "Delete Scheme", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				return;
			}
			if (MessageBox.Show("Are you sure you want to delete the scheme?" + "\n" + "Once done changes can't be reverted.", "Confirm Delete", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
			{
				try
				{
					prefVersion = "Del";
					afterVersion = "";
					object[] CurDate = { DateTime.Now.Year, "/", DateTime.Now.Month, "/", DateTime.Now.Day, " ", DateTime.Now.Hour, ":", DateTime.Now.Minute, ":", DateTime.Now.Second };
					string zstr = string.Concat(CurDate);

					// The row is read before the delete so its values, SchSelect included, can be
					// copied into the Del record; nothing is recorded when no row was found.
					string s83 = "Select * from fontmaster where schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] + " and schname='" + SqlText(schemeCombo.SelectedItem) + "'";
					DataTable NwFonts = DBModule.GetDataTable(s83, "LeoMaster", true);
					string s84 = "delete from fontmaster where schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] + " and schname='" + SqlText(schemeCombo.SelectedItem) + "'";
					DBModule.GetExecuteNonQuery(s84, "LeoMaster", true);
					DBModule.CreateTable("fontmaster");
					if (NwFonts.Rows.Count > 0)
					{
						string s85 = "insert into fontmaster(SchName,schLang,Schval,SchSelect,SchLangCode,ModifyDate,DisplayFlag,RecordType,NewName) values('" + SqlText(NwFonts.Rows[0]["SchName"]) +
							"','" + SqlText(NwFonts.Rows[0]["schLang"]) + "','" + SqlText(NwFonts.Rows[0]["Schval"]) + "'," + NwFonts.Rows[0]["SchSelect"] + "," +
							NwFonts.Rows[0]["SchLangCode"] + ",'" + zstr + "'," + NwFonts.Rows[0]["DisplayFlag"] + ",'" + prefVersion + "','" + afterVersion + "')";
						DBModule.GetExecuteNonQuery(s85, "LeoUser", true, "LeoStar");
					}
					// After the reload the first listed scheme is selected in both combos.
					cmbFontLanguage_SelectionChanged(sender, null);
					schemeCombo.SelectedIndex = 0;
					secondSchemeCombo.SelectedIndex = 0;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
				}
			}
		}

		/// <summary>
		/// Writes the edited slots into the selected scheme: currentFonts becomes savedFonts,
		/// SaveFontAttribs stores it and the scheme counts as saved again. Only an explicit No
		/// cancels.
		/// </summary>
		private void btnFmSave_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (MessageBox.Show("Do you really want to save the scheme?", "Save Scheme", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.No)
				{
					return;
				}
				savedFonts = currentFonts;
				SaveFontAttribs();
				SchemeSaved = true;
				DisplayFont();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Makes the selected scheme the applied one for its language by shifting SchSelect values,
		/// then reloads or refreshes the enclosing Fixedpagelayout when it uses that language.
		/// </summary>
		private void btnApplyScheme_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (MessageBox.Show("Do you really want to apply this FontScheme?", "Apply Scheme", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
				{
					return;
				}
				// Trace with scheme A at 1 and B at 0, applying B: A drops to 0, no row is above
				// 2, and B rises to 1, so the language handler's lowest-positive query now picks
				// B. Applying A while A is at 1 gives 0 and then 1 again. A row at 2 is left alone
				// by both decrements; a row at 3 becomes 2.
				if (DBModule.CountRecord("select count(*) from fontmaster where SchSelect=1 and schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex], "LeoMaster", true) > 0)
				{
					DBModule.GetExecuteNonQuery("update fontmaster set schselect=schselect-1 where schselect=1 and schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex], "LeoMaster", true);
				}
				if (DBModule.CountRecord("select count(*) from fontmaster where SchSelect>2 and schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex], "LeoMaster", true) > 0)
				{
					DBModule.GetExecuteNonQuery("update fontmaster set schselect=schselect-1 where schselect>2 and schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex], "LeoMaster", true);
				}
				string s92 = "update fontmaster set schselect=schselect+1 where schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] + " and schname='" + SqlText(schemeCombo.SelectedItem) + "'";
				DBModule.GetExecuteNonQuery(s92, "LeoMaster", true);
				// The hosting layout reloads its state only when its LanguageCode equals the
				// scheme's language code.
				Fixedpagelayout layout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
				if (layout.LanguageCode == GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex])
				{
					layout.LanguageCode = GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex];
					// SelectionSource is 1 only for the duration of LoadLayoutState and is set
					// back to 0 after it.
					layout.SelectionSource = 1;
					layout.LoadLayoutState();
					layout.SelectionSource = 0;
				}
				// A matching DisplayLanguageCode triggers RefreshLayout, separately from the
				// reload above.
				if (layout.DisplayLanguageCode == GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex])
				{
					layout.RefreshLayout();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Stores savedFonts as the schval of the scheme selected in schemeCombo for the language
		/// in languageCombo, then reads the row back and adds an Upd record to LeoUser. Callers
		/// copy currentFonts into savedFonts first. Errors are shown here and not passed on, so
		/// callers carry on after a failed save.
		/// </summary>
		private void SaveFontAttribs()
		{
			try
			{
				string prefVersion = "Upd";
				string afterVersion = "";
				object[] CurDate = { DateTime.Now.Year, "/", DateTime.Now.Month, "/", DateTime.Now.Day, " ", DateTime.Now.Hour, ":", DateTime.Now.Minute, ":", DateTime.Now.Second };
				string zstr = string.Concat(CurDate);

				string s89 = "update fontmaster set schval='" + SqlText(GetFontString(savedFonts)) + "',ModifyDate='" + zstr + "' where schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] +
					" and schname='" + SqlText(schemeCombo.SelectedItem) + "'";
				DBModule.GetExecuteNonQuery(s89, "LeoMaster", true);
				string s90 = "Select * from fontMaster where schlangCode=" + GlobalState.InstalledLanguageCodes[languageCombo.SelectedIndex] + " and schname='" + SqlText(schemeCombo.SelectedItem) + "'";
				// Rows[0] needs the scheme row to exist; otherwise the catch below reports it and
				// no record is added.
				DataTable NwFonts = DBModule.GetDataTable(s90, "LeoMaster", true);
				DBModule.CreateTable("fontmaster");
				string s91 = "insert into fontmaster(SchName,schLang,Schval,SchSelect,SchLangCode,ModifyDate,DisplayFlag,RecordType,NewName) values('" + SqlText(NwFonts.Rows[0]["SchName"].ToString()) +
					"','" + SqlText(NwFonts.Rows[0]["schLang"].ToString()) + "','" + SqlText(NwFonts.Rows[0]["Schval"].ToString()) + "',0," +
					NwFonts.Rows[0]["SchLangCode"].ToString() + ",'" + zstr + "'," + NwFonts.Rows[0]["DisplayFlag"] + ",'" + prefVersion + "','" + afterVersion + "')";
				DBModule.GetExecuteNonQuery(s91, "LeoUser", true, "LeoStar");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Serializes slots as family#size#style, joined by $, with the last $ removed. Arial 10
		/// with style 1 and Verdana 12.5 with style 0 give Arial#10#1$Verdana#12.5#0. Style is the
		/// same bit set as ufStyle, and the size text follows the current culture, so the decimal
		/// separator can be a comma.
		/// </summary>
		private string GetFontString(FontDefinition[] fonts)
		{
			string FontString = "";
			string familyName = "";
			string sizeText = "";
			string styleText = "";
			try
			{
				for (int i = 0; i < fonts.Length; i++)
				{
					familyName = fonts[i].Family.Source;
					sizeText = fonts[i].Size.ToString();
					styleText = GlobalState.GetFontStyleIndex(fonts[i].Spec).ToString();
					FontString = FontString + familyName + "#" + sizeText + "#" + styleText + "$";
				}
				// For an empty array FontString is empty and this Substring fails; the catch shows
				// it and an empty string is returned.
				FontString = FontString.Substring(0, FontString.Length - 1);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
			return FontString;
		}

		/// <summary>
		/// Rebuilds fontGrid from scratch: one row per ItemNames entry, with family and size from
		/// currentFonts and the bold and italic checks from savedFonts, matched by position i.
		/// ItemNames must not be longer than either array.
		/// </summary>
		private void DisplayFont()
		{
			try
			{
				DataTable dt = new DataTable();
				dt.Columns.AddRange(new DataColumn[] { new DataColumn("Item Name________", typeof(string)), new DataColumn("Font Name___________", typeof(string)), new DataColumn("Font Size____", typeof(double)), new DataColumn("____B____", typeof(bool)), new DataColumn("____I____", typeof(bool)) });
				dt.Columns["Font Size____"].DefaultValue = "0";
				ArrayHelpers.ForEachIndexed<string>(ItemNames, (s, i) => {
					DataRow dr;
					dr = dt.NewRow();
					dr["Item Name________"] = s;
					dr["Font Name___________"] = currentFonts[i].Family.Source;
					dr["Font Size____"] = currentFonts[i].Size;
					// Bold and italic are found by comparing the weight and style names as text;
					// underline has no column.
					dr["____B____"] = (savedFonts[i].Spec.Weight.ToString() == "Bold");
					dr["____I____"] = (savedFonts[i].Spec.Style.ToString() == "Italic");
					dt.Rows.Add(dr);
				});
				// The old view is dropped before the new table's view is bound.
				fontGrid.DataContext = null;
				fontGrid.DataContext = dt.DefaultView;
				// Selecting row 0 leads back to the first item through dataGrid_SelectionChanged.
				fontGrid.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Maps a grid row to the same item position in itemCombo, so clicking a row shows that
		/// slot in the editing controls.
		/// </summary>
		private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				itemCombo.SelectedIndex = fontGrid.SelectedIndex;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}
	}
}
