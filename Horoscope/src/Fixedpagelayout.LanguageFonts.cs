/*
 * Applies the language-dependent font families and sizes to the layout window's ribbon, menus,
 * labels, combo boxes and text boxes. A single private method reads the window's shared Fonts set
 * and its three size fields, DefaultFontSize, BodyFontSize and HeadingFontSize, and copies them
 * onto each named control. Tabs mostly get TabFont at body size, groups and plain buttons
 * DefaultFont, and galleries, split buttons and inputs HeadingFont. LanguageCode alone decides the
 * family of five selector controls, picked from fixed font names instead of the Fonts set. Midway
 * it calls ApplyCurrentMasterLanguage, and at the end it asks layoutControls, when present, to
 * refresh its own fonts.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Printing;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Must run after Fonts, the size fields and LanguageCode hold their final values, because
        /// it copies them once rather than binding to them; a later change shows up only when this
        /// is called again. Every control field is dereferenced without a null check, so a call
        /// before they are assigned throws NullReferenceException. Calling it repeatedly is
        /// harmless: each line overwrites, and every LanguageCode path assigns the five selector
        /// fonts, so no value from an earlier language is left behind.
        /// </summary>
        private void ApplyLanguageFonts()
        {
            // In WPF, FontFamily and FontSize inherit down the element tree, so values put on the
            // ribbon group and MainRibbon reach any descendant that gets no value of its own; the
            // explicit assignments further down override the inherited value for each control they
            // name.
            this.chartRibbonGroup.FontFamily = this.Fonts.DefaultFont;
            // DefaultFontSize is assigned here without a cast while later lines cast it to double;
            // both yield the same double value that FontSize requires.
            this.chartRibbonGroup.FontSize = this.DefaultFontSize;
            this.MainRibbon.FontFamily = this.Fonts.DefaultFont;
            this.MainRibbon.FontSize = this.DefaultFontSize;
            this.printButton.FontFamily = this.Fonts.DefaultFont;
            this.printButton.FontSize = this.DefaultFontSize;
            // The style filter label and combo are the only controls given StyleFont, and they
            // pair it with body size rather than heading size.
            this.styleFilterLabel.FontFamily = this.Fonts.StyleFont;
            this.styleFilterLabel.FontSize = (double)this.BodyFontSize;
            this.StyleFilterCombo.FontFamily = this.Fonts.StyleFont;
            this.StyleFilterCombo.FontSize = (double)this.BodyFontSize;
            // The five selector controls below take their family from LanguageCode, not from
            // Fonts. Trace: code 5 first gets Arial Unicode MS here, then UnicodeTelugu in the
            // next test; code 13 skips this block and gets only BhashitaComplex; any other code,
            // say 2, keeps Arial Unicode MS.
            if (this.LanguageCode != 13)
            {
                // The type is written in full because both System.Windows.Media and System.Drawing
                // are imported and each defines FontFamily, so the bare name would be ambiguous
                // and fail to compile.
                this.OptionComboBox.FontFamily = new System.Windows.Media.FontFamily("Arial Unicode MS");
                this.LanguageComboBox.FontFamily = new System.Windows.Media.FontFamily("Arial Unicode MS");
                this.languageLabel.FontFamily = new System.Windows.Media.FontFamily("Arial Unicode MS");
                this.layoutComboBox.FontFamily = new System.Windows.Media.FontFamily("Arial Unicode MS");
                this.pageComboBox.FontFamily = new System.Windows.Media.FontFamily("Arial Unicode MS");
            }
            // This test follows the block above instead of joining it in one if/else chain, so
            // code 5 is assigned twice and the later UnicodeTelugu value is the one that stays.
            if (this.LanguageCode == 5)
            {
                this.OptionComboBox.FontFamily = new System.Windows.Media.FontFamily("UnicodeTelugu");
                this.LanguageComboBox.FontFamily = new System.Windows.Media.FontFamily("UnicodeTelugu");
                this.languageLabel.FontFamily = new System.Windows.Media.FontFamily("UnicodeTelugu");
                this.layoutComboBox.FontFamily = new System.Windows.Media.FontFamily("UnicodeTelugu");
                this.pageComboBox.FontFamily = new System.Windows.Media.FontFamily("UnicodeTelugu");
            }
            else if (this.LanguageCode == 13)
            {
                this.OptionComboBox.FontFamily = new System.Windows.Media.FontFamily("BhashitaComplex");
                this.LanguageComboBox.FontFamily = new System.Windows.Media.FontFamily("BhashitaComplex");
                this.languageLabel.FontFamily = new System.Windows.Media.FontFamily("BhashitaComplex");
                this.layoutComboBox.FontFamily = new System.Windows.Media.FontFamily("BhashitaComplex");
                this.pageComboBox.FontFamily = new System.Windows.Media.FontFamily("BhashitaComplex");
            }
            // Sizes for the five selector controls are set here, after whichever family branch
            // ran, so every language code gives them HeadingFontSize.
            this.OptionComboBox.FontSize = (double)this.HeadingFontSize;
            this.LanguageComboBox.FontSize = (double)this.HeadingFontSize;
            // nameLabel, unlike languageLabel beside it, takes its family from Fonts.HeadingFont
            // and so does not follow the LanguageCode branches.
            this.nameLabel.FontFamily = this.Fonts.HeadingFont;
            this.nameLabel.FontSize = (double)this.HeadingFontSize;
            this.languageLabel.FontSize = (double)this.HeadingFontSize;
            this.layoutComboBox.FontSize = (double)this.HeadingFontSize;
            this.pageComboBox.FontSize = (double)this.HeadingFontSize;
            // The chart, page, date and time labels use BodyFont at body size, the same pairing
            // given later to the rows and columns labels.
            this.chartLabel.FontFamily = this.Fonts.BodyFont;
            this.chartLabel.FontSize = (double)this.BodyFontSize;
            this.pageLabel.FontFamily = this.Fonts.BodyFont;
            this.pageLabel.FontSize = (double)this.BodyFontSize;
            this.dateLabel.FontFamily = this.Fonts.BodyFont;
            this.dateLabel.FontSize = (double)this.BodyFontSize;
            this.timeLabel.FontFamily = this.Fonts.BodyFont;
            this.timeLabel.FontSize = (double)this.BodyFontSize;
            // File command buttons get DefaultFont at default size, matching the print button set
            // at the top.
            this.saveButton.FontFamily = this.Fonts.DefaultFont;
            this.saveButton.FontSize = (double)this.DefaultFontSize;
            this.openButton.FontFamily = this.Fonts.DefaultFont;
            this.openButton.FontSize = (double)this.DefaultFontSize;
            this.newButton.FontFamily = this.Fonts.DefaultFont;
            this.newButton.FontSize = (double)this.DefaultFontSize;
            this.previewButton.FontFamily = this.Fonts.DefaultFont;
            this.previewButton.FontSize = (double)this.DefaultFontSize;
            this.printPreviewButton.FontFamily = this.Fonts.DefaultFont;
            this.printPreviewButton.FontSize = (double)this.DefaultFontSize;
            this.exportButton.FontFamily = this.Fonts.DefaultFont;
            this.exportButton.FontSize = (double)this.DefaultFontSize;
            // Split buttons, categories and settings items use HeadingFont at heading size while
            // the group fields get DefaultFont; a control's own value wins over anything it would
            // inherit from a parent.
            this.MonthSplitButton.FontFamily = this.Fonts.HeadingFont;
            this.MonthSplitButton.FontSize = (double)this.HeadingFontSize;
            this.FontSizeButton.FontFamily = this.Fonts.HeadingFont;
            this.FontSizeButton.FontSize = (double)this.HeadingFontSize;
            this.settingsGroup.FontFamily = this.Fonts.DefaultFont;
            this.settingsGroup.FontSize = (double)this.DefaultFontSize;
            this.settingsSplitButton.FontFamily = this.Fonts.HeadingFont;
            this.settingsSplitButton.FontSize = (double)this.HeadingFontSize;
            // symbolGallery is the only control given SymbolFont, and its size comes straight from
            // Fonts.SymbolFontSize instead of from the window's size fields.
            this.symbolGallery.FontFamily = this.Fonts.SymbolFont;
            this.symbolGallery.FontSize = this.Fonts.SymbolFontSize;
            // The numbered settings items are assigned out of numeric order; that has no effect,
            // since each line touches only its own control.
            this.settingsItem1.FontFamily = this.Fonts.HeadingFont;
            this.settingsItem1.FontSize = (double)this.HeadingFontSize;
            this.settingsItem2.FontFamily = this.Fonts.HeadingFont;
            this.settingsItem2.FontSize = (double)this.HeadingFontSize;
            this.settingsItem5.FontFamily = this.Fonts.HeadingFont;
            this.settingsItem5.FontSize = (double)this.HeadingFontSize;
            this.settingsItem6.FontFamily = this.Fonts.HeadingFont;
            this.settingsItem6.FontSize = (double)this.HeadingFontSize;
            this.settingsItem3.FontFamily = this.Fonts.HeadingFont;
            this.settingsItem3.FontSize = (double)this.HeadingFontSize;
            this.settingsItem4.FontFamily = this.Fonts.HeadingFont;
            this.settingsItem4.FontSize = (double)this.HeadingFontSize;
            this.HourSplitButton.FontFamily = this.Fonts.HeadingFont;
            this.HourSplitButton.FontSize = (double)this.HeadingFontSize;
            this.DaySplitButton.FontFamily = this.Fonts.HeadingFont;
            this.DaySplitButton.FontSize = (double)this.HeadingFontSize;
            this.DayCategory.FontFamily = this.Fonts.HeadingFont;
            this.DayCategory.FontSize = (double)this.HeadingFontSize;
            this.MonthCategory.FontFamily = this.Fonts.HeadingFont;
            this.MonthCategory.FontSize = (double)this.HeadingFontSize;
            this.viewGroup.FontFamily = this.Fonts.DefaultFont;
            this.viewGroup.FontSize = (double)this.DefaultFontSize;
            this.zoomGroup.FontFamily = this.Fonts.DefaultFont;
            this.zoomGroup.FontSize = (double)this.DefaultFontSize;
            this.pageSetupGroup.FontFamily = this.Fonts.DefaultFont;
            this.pageSetupGroup.FontSize = (double)this.DefaultFontSize;
            this.marginGroup.FontFamily = this.Fonts.DefaultFont;
            this.marginGroup.FontSize = (double)this.DefaultFontSize;
            // The options group's family and size are set apart, with the split button and gallery
            // in between; each property is independent, so the interleaving changes nothing.
            this.optionsGroup.FontFamily = this.Fonts.DefaultFont;
            this.optionsSplitButton.FontFamily = this.Fonts.HeadingFont;
            this.optionsGallery.FontFamily = this.Fonts.HeadingFont;
            this.optionsGroup.FontSize = (double)this.DefaultFontSize;
            this.optionsSplitButton.FontSize = (double)this.HeadingFontSize;
            this.optionsGallery.FontSize = (double)this.HeadingFontSize;
            // Ribbon tabs, here and for insert, design, chart, home and view, all take TabFont at
            // BodyFontSize rather than at a tab-specific size.
            this.homeRibbonTab.FontFamily = this.Fonts.TabFont;
            this.homeRibbonTab.FontSize = (double)this.BodyFontSize;
            this.insertRibbonTab.FontFamily = this.Fonts.TabFont;
            this.insertRibbonTab.FontSize = (double)this.BodyFontSize;
            this.insertGroup.FontFamily = this.Fonts.DefaultFont;
            this.insertGroup.FontSize = (double)this.DefaultFontSize;
            this.tableGroup.FontFamily = this.Fonts.DefaultFont;
            this.tableGroup.FontSize = (double)this.DefaultFontSize;
            this.imageGroup.FontFamily = this.Fonts.DefaultFont;
            this.imageGroup.FontSize = (double)this.DefaultFontSize;
            this.textGroup.FontFamily = this.Fonts.DefaultFont;
            this.textGroup.FontSize = (double)this.DefaultFontSize;
            this.shapeGroup.FontFamily = this.Fonts.DefaultFont;
            this.shapeGroup.FontSize = (double)this.DefaultFontSize;
            this.symbolGroup.FontFamily = this.Fonts.DefaultFont;
            this.symbolGroup.FontSize = (double)this.DefaultFontSize;
            this.lineGroup.FontFamily = this.Fonts.DefaultFont;
            this.lineGroup.FontSize = (double)this.DefaultFontSize;
            this.designRibbonTab.FontFamily = this.Fonts.TabFont;
            this.designRibbonTab.FontSize = (double)this.BodyFontSize;
            this.chartRibbonTab.FontFamily = this.Fonts.TabFont;
            this.chartRibbonTab.FontSize = (double)this.BodyFontSize;
            // Among the numbered chart groups and buttons below, chartSplitButton alone gets
            // HeadingFont at heading size.
            this.chartGroup1.FontFamily = this.Fonts.DefaultFont;
            this.chartGroup1.FontSize = (double)this.DefaultFontSize;
            this.chartGroup2.FontFamily = this.Fonts.DefaultFont;
            this.chartGroup2.FontSize = (double)this.DefaultFontSize;
            this.chartGroup3.FontFamily = this.Fonts.DefaultFont;
            this.chartGroup3.FontSize = (double)this.DefaultFontSize;
            this.chartGroup4.FontFamily = this.Fonts.DefaultFont;
            this.chartGroup4.FontSize = (double)this.DefaultFontSize;
            this.chartButton1.FontFamily = this.Fonts.DefaultFont;
            this.chartButton1.FontSize = (double)this.DefaultFontSize;
            this.chartButton2.FontFamily = this.Fonts.DefaultFont;
            this.chartButton2.FontSize = (double)this.DefaultFontSize;
            this.chartButton3.FontFamily = this.Fonts.DefaultFont;
            this.chartButton3.FontSize = (double)this.DefaultFontSize;
            this.chartSplitButton.FontFamily = this.Fonts.HeadingFont;
            this.chartSplitButton.FontSize = (double)this.HeadingFontSize;
            this.chartButton4.FontFamily = this.Fonts.DefaultFont;
            this.chartButton4.FontSize = (double)this.DefaultFontSize;
            this.chartButton5.FontFamily = this.Fonts.DefaultFont;
            this.chartButton5.FontSize = (double)this.DefaultFontSize;
            this.chartButton6.FontFamily = this.Fonts.DefaultFont;
            this.chartButton6.FontSize = (double)this.DefaultFontSize;
            this.chartButton7.FontFamily = this.Fonts.DefaultFont;
            this.chartButton7.FontSize = (double)this.DefaultFontSize;
            this.chartButton8.FontFamily = this.Fonts.DefaultFont;
            this.chartButton8.FontSize = (double)this.DefaultFontSize;
            this.chartButton9.FontFamily = this.Fonts.DefaultFont;
            this.chartButton9.FontSize = (double)this.DefaultFontSize;
            this.chartButton10.FontFamily = this.Fonts.DefaultFont;
            this.chartButton10.FontSize = (double)this.DefaultFontSize;
            this.chartButton11.FontFamily = this.Fonts.DefaultFont;
            this.chartButton11.FontSize = (double)this.DefaultFontSize;
            // The secondary ayanamsa split button here and the main and plain ones further down
            // all get heading values, as does the ayanamsa gallery, while the ayanamsa group,
            // button and both menu items get default values.
            this.AyanamsaSplitButtonSecondary.FontFamily = this.Fonts.HeadingFont;
            this.AyanamsaSplitButtonSecondary.FontSize = (double)this.HeadingFontSize;
            this.ayanamsaGroup.FontFamily = this.Fonts.DefaultFont;
            this.ayanamsaGroup.FontSize = (double)this.DefaultFontSize;
            this.ayanamsaButton.FontFamily = this.Fonts.DefaultFont;
            this.ayanamsaButton.FontSize = (double)this.DefaultFontSize;
            this.ayanamsaGallery.FontFamily = this.Fonts.HeadingFont;
            this.ayanamsaGallery.FontSize = (double)this.HeadingFontSize;
            this.ayanamsaMenuItem.FontFamily = this.Fonts.DefaultFont;
            this.ayanamsaMenuItem.FontSize = (double)this.DefaultFontSize;
            // HomeTab is a separate field from homeRibbonTab set earlier; both receive TabFont at
            // body size.
            this.HomeTab.FontFamily = this.Fonts.TabFont;
            this.HomeTab.FontSize = (double)this.BodyFontSize;
            this.birthGroup.FontFamily = this.Fonts.DefaultFont;
            this.birthGroup.FontSize = (double)this.DefaultFontSize;
            this.birthDateGroup.FontFamily = this.Fonts.DefaultFont;
            this.birthDateGroup.FontSize = (double)this.DefaultFontSize;
            this.yearGroup.FontFamily = this.Fonts.DefaultFont;
            this.yearGroup.FontSize = (double)this.DefaultFontSize;
            // Year galleries, categories and the birth year split button use heading values, while
            // yearMenuItem and the birth and year groups use default values.
            this.birthYearGallery.FontFamily = this.Fonts.HeadingFont;
            this.birthYearGallery.FontSize = (double)this.HeadingFontSize;
            this.BirthYearSplitButton.FontFamily = this.Fonts.HeadingFont;
            this.BirthYearSplitButton.FontSize = (double)this.HeadingFontSize;
            this.firstYearGallery.FontFamily = this.Fonts.HeadingFont;
            this.firstYearGallery.FontSize = (double)this.HeadingFontSize;
            this.FirstYearCategory.FontFamily = this.Fonts.HeadingFont;
            this.FirstYearCategory.FontSize = (double)this.HeadingFontSize;
            this.yearMenuItem.FontFamily = this.Fonts.DefaultFont;
            this.yearMenuItem.FontSize = (double)this.DefaultFontSize;
            this.lastYearGallery.FontFamily = this.Fonts.HeadingFont;
            this.lastYearGallery.FontSize = (double)this.HeadingFontSize;
            this.LastYearCategory.FontFamily = this.Fonts.HeadingFont;
            this.LastYearCategory.FontSize = (double)this.HeadingFontSize;
            this.YearGallery.FontFamily = this.Fonts.HeadingFont;
            this.YearGallery.FontSize = (double)this.HeadingFontSize;
            this.ayanamsaMainMenuItem.FontFamily = this.Fonts.DefaultFont;
            this.ayanamsaMainMenuItem.FontSize = (double)this.DefaultFontSize;
            this.AyanamsaSplitButtonMain.FontFamily = this.Fonts.HeadingFont;
            this.AyanamsaSplitButtonMain.FontSize = (double)this.HeadingFontSize;
            this.AyanamsaSplitButton.FontFamily = this.Fonts.HeadingFont;
            this.AyanamsaSplitButton.FontSize = (double)this.HeadingFontSize;
            this.settingsMenuItem.FontFamily = this.Fonts.DefaultFont;
            this.settingsMenuItem.FontSize = (double)this.DefaultFontSize;
            this.helpMenuItem.FontFamily = this.Fonts.DefaultFont;
            this.helpMenuItem.FontSize = (double)this.DefaultFontSize;
            // Row and column labels use body values, while their combo boxes use heading values.
            this.rowsLabel.FontFamily = this.Fonts.BodyFont;
            this.rowsLabel.FontSize = (double)this.BodyFontSize;
            this.columnsLabel.FontFamily = this.Fonts.BodyFont;
            this.columnsLabel.FontSize = (double)this.BodyFontSize;
            this.RowsComboBox.FontFamily = this.Fonts.HeadingFont;
            this.RowsComboBox.FontSize = (double)this.HeadingFontSize;
            this.ColumnComboBox.FontFamily = this.Fonts.HeadingFont;
            this.ColumnComboBox.FontSize = (double)this.HeadingFontSize;
            // Eight page buttons are set one by one; nothing loops over them, so another button
            // needs its own pair of lines.
            this.pageButton1.FontFamily = this.Fonts.DefaultFont;
            this.pageButton1.FontSize = (double)this.DefaultFontSize;
            this.pageButton2.FontFamily = this.Fonts.DefaultFont;
            this.pageButton2.FontSize = (double)this.DefaultFontSize;
            this.pageButton3.FontFamily = this.Fonts.DefaultFont;
            this.pageButton3.FontSize = (double)this.DefaultFontSize;
            this.pageButton4.FontFamily = this.Fonts.DefaultFont;
            this.pageButton4.FontSize = (double)this.DefaultFontSize;
            this.pageButton5.FontFamily = this.Fonts.DefaultFont;
            this.pageButton5.FontSize = (double)this.DefaultFontSize;
            this.pageButton6.FontFamily = this.Fonts.DefaultFont;
            this.pageButton6.FontSize = (double)this.DefaultFontSize;
            this.pageButton7.FontFamily = this.Fonts.DefaultFont;
            this.pageButton7.FontSize = (double)this.DefaultFontSize;
            this.pageButton8.FontFamily = this.Fonts.DefaultFont;
            this.pageButton8.FontSize = (double)this.DefaultFontSize;
            // StyleCombo is a different control from StyleFilterCombo, which got StyleFont near
            // the top; here it and the name and range inputs use heading values.
            this.styleFilterText.FontFamily = this.Fonts.HeadingFont;
            this.styleFilterText.FontSize = (double)this.HeadingFontSize;
            this.StyleCombo.FontFamily = this.Fonts.HeadingFont;
            this.StyleCombo.FontSize = (double)this.HeadingFontSize;
            this.NameTextBox.FontFamily = this.Fonts.HeadingFont;
            this.NameTextBox.FontSize = (double)this.HeadingFontSize;
            this.StyleText.FontFamily = this.Fonts.HeadingFont;
            this.StyleText.FontSize = (double)this.HeadingFontSize;
            this.startSplitButton.FontFamily = this.Fonts.HeadingFont;
            this.startSplitButton.FontSize = (double)this.HeadingFontSize;
            this.endSplitButton.FontFamily = this.Fonts.HeadingFont;
            this.endSplitButton.FontSize = (double)this.HeadingFontSize;
            this.startTextBox.FontFamily = this.Fonts.HeadingFont;
            this.startTextBox.FontSize = (double)this.HeadingFontSize;
            this.endTextBox.FontFamily = this.Fonts.HeadingFont;
            this.endTextBox.FontSize = (double)this.HeadingFontSize;
            this.toolsGroup.FontFamily = this.Fonts.DefaultFont;
            this.toolsGroup.FontSize = (double)this.DefaultFontSize;
            this.displayGroup.FontFamily = this.Fonts.DefaultFont;
            this.displayGroup.FontSize = (double)this.DefaultFontSize;
            this.windowGroup.FontFamily = this.Fonts.DefaultFont;
            this.windowGroup.FontSize = (double)this.DefaultFontSize;
            this.zoomSplitButton.FontFamily = this.Fonts.HeadingFont;
            this.zoomSplitButton.FontSize = (double)this.HeadingFontSize;
            // These editor fields use HeadingFontSize + 3. The addition happens before the cast,
            // in the numeric type of HeadingFontSize, so a heading size of 12 gives 15. Size is
            // set before family on these lines, which makes no difference because the two
            // properties are independent.
            this.columnLabel.FontSize = (double)(this.HeadingFontSize + 3);
            this.columnLabel.FontFamily = this.Fonts.HeadingFont;
            this.columnCombo.FontSize = (double)(this.HeadingFontSize + 3);
            this.columnCombo.FontFamily = this.Fonts.HeadingFont;
            this.fontLabel.FontSize = (double)(this.HeadingFontSize + 3);
            this.fontLabel.FontFamily = this.Fonts.HeadingFont;
            this.fontTextBox.FontSize = (double)(this.HeadingFontSize + 3);
            this.fontTextBox.FontFamily = this.Fonts.HeadingFont;
            this.fontCombo.FontSize = (double)(this.HeadingFontSize + 3);
            this.fontCombo.FontFamily = this.Fonts.HeadingFont;
            this.encodingLabel.FontSize = (double)(this.HeadingFontSize + 3);
            this.encodingLabel.FontFamily = this.Fonts.HeadingFont;
            this.encodingTextBox.FontSize = (double)(this.HeadingFontSize + 3);
            this.encodingTextBox.FontFamily = this.Fonts.HeadingFont;
            this.encodingCombo.FontSize = (double)(this.HeadingFontSize + 3);
            this.encodingCombo.FontFamily = this.Fonts.HeadingFont;
            this.varsLabel.FontSize = (double)(this.HeadingFontSize + 3);
            this.varsLabel.FontFamily = this.Fonts.HeadingFont;
            this.varsTextBox.FontSize = (double)(this.HeadingFontSize + 3);
            this.varsTextBox.FontFamily = this.Fonts.HeadingFont;
            this.varsCombo.FontSize = (double)(this.HeadingFontSize + 3);
            this.varsCombo.FontFamily = this.Fonts.HeadingFont;
            this.contentLabel.FontSize = (double)(this.HeadingFontSize + 3);
            this.contentLabel.FontFamily = this.Fonts.HeadingFont;
            this.contentTextBox.FontSize = (double)(this.HeadingFontSize + 3);
            this.contentTextBox.FontFamily = this.Fonts.HeadingFont;
            this.heightLabel.FontSize = (double)(this.HeadingFontSize + 3);
            this.heightLabel.FontFamily = this.Fonts.HeadingFont;
            this.heightCombo.FontSize = (double)(this.HeadingFontSize + 3);
            this.heightCombo.FontFamily = this.Fonts.HeadingFont;
            this.widthLabel.FontSize = (double)(this.HeadingFontSize + 3);
            this.widthLabel.FontFamily = this.Fonts.HeadingFont;
            this.widthTextBox.FontSize = (double)(this.HeadingFontSize + 3);
            this.widthTextBox.FontFamily = this.Fonts.HeadingFont;
            // The edit, apply and cancel buttons receive only the enlarged size; their family
            // stays whatever value they already carry.
            this.fontEditButton.FontSize = (double)(this.HeadingFontSize + 3);
            this.encodingEditButton.FontSize = (double)(this.HeadingFontSize + 3);
            this.varsEditButton.FontSize = (double)(this.HeadingFontSize + 3);
            this.contentEditButton.FontSize = (double)(this.HeadingFontSize + 3);
            this.contentApplyButton.FontSize = (double)(this.HeadingFontSize + 3);
            this.contentCancelButton.FontSize = (double)(this.HeadingFontSize + 3);
            // The view items, numbered one to twenty-two, each get DefaultFont and are set one by
            // one with no loop.
            this.viewRibbonTab.FontFamily = this.Fonts.TabFont;
            this.viewRibbonTab.FontSize = (double)this.BodyFontSize;
            this.viewItem1.FontFamily = this.Fonts.DefaultFont;
            this.viewItem1.FontSize = (double)this.DefaultFontSize;
            this.viewItem2.FontFamily = this.Fonts.DefaultFont;
            this.viewItem2.FontSize = (double)this.DefaultFontSize;
            this.viewItem3.FontFamily = this.Fonts.DefaultFont;
            this.viewItem3.FontSize = (double)this.DefaultFontSize;
            this.viewItem4.FontFamily = this.Fonts.DefaultFont;
            this.viewItem4.FontSize = (double)this.DefaultFontSize;
            this.viewItem5.FontFamily = this.Fonts.DefaultFont;
            this.viewItem5.FontSize = (double)this.DefaultFontSize;
            this.viewItem6.FontFamily = this.Fonts.DefaultFont;
            this.viewItem6.FontSize = (double)this.DefaultFontSize;
            this.viewItem7.FontFamily = this.Fonts.DefaultFont;
            this.viewItem7.FontSize = (double)this.DefaultFontSize;
            this.viewItem8.FontFamily = this.Fonts.DefaultFont;
            this.viewItem8.FontSize = (double)this.DefaultFontSize;
            this.viewItem9.FontFamily = this.Fonts.DefaultFont;
            this.viewItem9.FontSize = (double)this.DefaultFontSize;
            this.viewItem10.FontFamily = this.Fonts.DefaultFont;
            this.viewItem10.FontSize = (double)this.DefaultFontSize;
            this.viewItem11.FontFamily = this.Fonts.DefaultFont;
            this.viewItem11.FontSize = (double)this.DefaultFontSize;
            this.viewItem12.FontFamily = this.Fonts.DefaultFont;
            this.viewItem12.FontSize = (double)this.DefaultFontSize;
            this.viewItem13.FontFamily = this.Fonts.DefaultFont;
            this.viewItem13.FontSize = (double)this.BodyFontSize;
            this.viewItem14.FontFamily = this.Fonts.DefaultFont;
            this.viewItem14.FontSize = (double)this.DefaultFontSize;
            this.viewItem15.FontFamily = this.Fonts.DefaultFont;
            this.viewItem15.FontSize = (double)this.DefaultFontSize;
            this.viewItem16.FontFamily = this.Fonts.DefaultFont;
            this.viewItem16.FontSize = (double)this.DefaultFontSize;
            this.viewItem17.FontFamily = this.Fonts.DefaultFont;
            this.viewItem17.FontSize = (double)this.DefaultFontSize;
            this.viewItem18.FontFamily = this.Fonts.DefaultFont;
            this.viewItem18.FontSize = (double)this.DefaultFontSize;
            this.viewItem19.FontFamily = this.Fonts.DefaultFont;
            this.viewItem19.FontSize = (double)this.DefaultFontSize;
            this.viewItem20.FontFamily = this.Fonts.DefaultFont;
            this.viewItem20.FontSize = (double)this.DefaultFontSize;
            this.viewItem21.FontFamily = this.Fonts.DefaultFont;
            this.viewItem21.FontSize = (double)this.DefaultFontSize;
            this.viewItem22.FontFamily = this.Fonts.DefaultFont;
            this.viewItem22.FontSize = (double)this.DefaultFontSize;
            // ApplyCurrentMasterLanguage runs between the view items and the slot controls, so all
            // assignments above are in place when it starts, and the slot and options assignments
            // below run after it returns and take precedence for the controls they name.
            this.ApplyCurrentMasterLanguage();
            // OptionsRibbonGroup, unlike every other group field here, receives heading values;
            // slotGallery matches the other galleries.
            this.slotGroup.FontFamily = this.Fonts.DefaultFont;
            this.slotGroup.FontSize = (double)this.DefaultFontSize;
            this.slotMenuItem.FontFamily = this.Fonts.DefaultFont;
            this.slotMenuItem.FontSize = (double)this.DefaultFontSize;
            this.OptionsRibbonGroup.FontFamily = this.Fonts.HeadingFont;
            this.OptionsRibbonGroup.FontSize = (double)this.HeadingFontSize;
            this.slotGallery.FontFamily = this.Fonts.HeadingFont;
            this.slotGallery.FontSize = (double)this.HeadingFontSize;
            // All nine slot buttons get their family first and their size afterwards; splitting
            // the work into two runs has no effect on the result.
            this.SlotButton1.FontFamily = this.Fonts.HeadingFont;
            this.SlotButton2.FontFamily = this.Fonts.HeadingFont;
            this.SlotButton3.FontFamily = this.Fonts.HeadingFont;
            this.SlotButton4.FontFamily = this.Fonts.HeadingFont;
            this.SlotButton5.FontFamily = this.Fonts.HeadingFont;
            this.SlotButton6.FontFamily = this.Fonts.HeadingFont;
            this.SlotButton7.FontFamily = this.Fonts.HeadingFont;
            this.SlotButton8.FontFamily = this.Fonts.HeadingFont;
            this.SlotButton9.FontFamily = this.Fonts.HeadingFont;
            this.SlotButton1.FontSize = (double)this.HeadingFontSize;
            this.SlotButton2.FontSize = (double)this.HeadingFontSize;
            this.SlotButton3.FontSize = (double)this.HeadingFontSize;
            this.SlotButton4.FontSize = (double)this.HeadingFontSize;
            this.SlotButton5.FontSize = (double)this.HeadingFontSize;
            this.SlotButton6.FontSize = (double)this.HeadingFontSize;
            this.SlotButton7.FontSize = (double)this.HeadingFontSize;
            this.SlotButton8.FontSize = (double)this.HeadingFontSize;
            this.SlotButton9.FontSize = (double)this.HeadingFontSize;
            // layoutControls is checked for null before use; when it is null the refresh is
            // skipped and its fonts stay as they were until this method runs again with it
            // present. The call comes last, after every window control has its new values.
            if (this.layoutControls != null)
            {
                this.layoutControls.RefreshFonts();
            }
        }
    }
}
