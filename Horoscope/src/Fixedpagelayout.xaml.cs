/*
 * Repaints this window's controls from a shared colour palette. ApplyThemeColors reads each colour
 * role from ChartData.ChartPalette when it runs, wraps it in a new SolidColorBrush, and assigns it
 * to the Foreground and often the Background of tab controls, ribbon items, labels, combo boxes,
 * text boxes and buttons. Because the palette is read on every call, calling the method again
 * after the palette changes repaints the window with the new colours. The steps must stay in
 * order: plain button colours are set first, then DateOffsetSign decides which sign button is
 * overwritten with the selected colours, and three helper calls run last, after all plain colours
 * are in place.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window, IComponentConnector
    {
        /// <summary>
        /// Takes no arguments and returns nothing. Its only inputs are ChartData.ChartPalette,
        /// DateOffsetSign and DateOffsetUnit, and its effects are the brush assignments plus the
        /// calls to ApplySlotColors, RebuildValueGrid and ApplyCurrentMasterColor at the end. The
        /// roles map like this throughout: captions and labels take TextColor, value controls take
        /// InputForeground and sometimes InputBackground, buttons take ButtonForeground and
        /// ButtonBackground, and containers take PanelBackground. As with any WPF control access,
        /// it must run on the thread that owns the window.
        /// </summary>
        void ApplyThemeColors()
        {
            // Every entry in Items is cast to TabItem, so this tab control may hold only TabItem
            // objects. Any other item, such as a plain string added as a tab, throws
            // InvalidCastException here and stops the rest of the method. With zero items the loop
            // does nothing, and only the control itself is coloured below.
            for (int i = 0; i < ChartTabControl.Items.Count; i++)
            {
                ((TabItem)ChartTabControl.Items[i]).Background = new SolidColorBrush(ChartData.ChartPalette.PanelBackground);
                ((TabItem)ChartTabControl.Items[i]).Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            }
            // The control body is coloured separately because the TabItem assignments above do not
            // reach the TabControl's own Background and Foreground.
            ChartTabControl.Background = new SolidColorBrush(ChartData.ChartPalette.PanelBackground);
            ChartTabControl.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // GraphTabs follows the same rule as the chart tabs: every item must be a TabItem or
            // the cast throws.
            for (int i = 0; i < GraphTabs.Items.Count; i++)
            {
                ((TabItem)GraphTabs.Items[i]).Background = new SolidColorBrush(ChartData.ChartPalette.PanelBackground);
                ((TabItem)GraphTabs.Items[i]).Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            }
            GraphTabs.Background = new SolidColorBrush(ChartData.ChartPalette.PanelBackground);
            GraphTabs.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // SecondaryTabControl uses the same two roles, PanelBackground and TextColor, for both
            // its headers and its body.
            for (int i = 0; i < SecondaryTabControl.Items.Count; i++)
            {
                ((TabItem)SecondaryTabControl.Items[i]).Background = new SolidColorBrush(ChartData.ChartPalette.PanelBackground);
                ((TabItem)SecondaryTabControl.Items[i]).Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            }
            SecondaryTabControl.Background = new SolidColorBrush(ChartData.ChartPalette.PanelBackground);
            SecondaryTabControl.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // TertiaryTabControl is the last of the four tab controls. After it, the method
            // switches from loops to one assignment per named control, so a control added to the
            // window needs its own line below before it follows the palette.
            for (int i = 0; i < TertiaryTabControl.Items.Count; i++)
            {
                ((TabItem)TertiaryTabControl.Items[i]).Background = new SolidColorBrush(ChartData.ChartPalette.PanelBackground);
                ((TabItem)TertiaryTabControl.Items[i]).Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            }
            TertiaryTabControl.Background = new SolidColorBrush(ChartData.ChartPalette.PanelBackground);
            TertiaryTabControl.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // The two tool buttons take the button roles rather than TextColor, so a palette can
            // give buttons a contrast different from plain text.
            toolButton1.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            toolButton2.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            toolButton1.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            toolButton2.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);

            // The font size button and the numbered ribbon tabs take TextColor. Each assignment is
            // independent, so their order in this block has no effect on the result.
            FontSizeButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonTab1.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonTab2.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonTab4.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonTab3.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // Controls that show a value, such as this gallery and the settingValue entries, take
            // InputForeground, while their captions take TextColor. This keeps the two roles
            // visually apart.
            fontSizeGallery.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingLabel1.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            settingLabel2.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel3.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel4.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel5.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel6.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel7.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel8.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel9.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel10.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel11.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel12.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel13.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel14.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            settingLabel15.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // The assignments are not in numeric order, so search by name when looking for a
            // particular settingValue or settingLabel line.
            settingValue15.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingLabel16.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            // All three Ayanamsa split buttons take InputForeground, matching the setting value
            // controls rather than the labels.
            AyanamsaSplitButtonMain.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            AyanamsaSplitButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            AyanamsaSplitButtonSecondary.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue14.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue17.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue4.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue5.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue7.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue18.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue8.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);

            settingValue1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue9.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue10.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue19.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue11.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue12.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue6.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue3.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            settingValue2.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);

            // The font gallery label and the gallery follow the same label-and-value split between
            // TextColor and InputForeground.
            fontGalleryLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            fontGallery.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);

            // Only the header button's background is set here; its foreground is set further down.
            // MainRibbon takes InputBackground here and its foreground later, so both of its
            // brushes come from the input roles, not the panel roles.
            headerButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            MainRibbon.Background = new SolidColorBrush(ChartData.ChartPalette.InputBackground);

            // The header title label is the only control given HeaderTextColor, so header text can
            // differ from ordinary TextColor on the same PanelBackground.
            headerPanel.Background = new SolidColorBrush(ChartData.ChartPalette.PanelBackground);
            headerTitleLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.HeaderTextColor);

            // Both gallery categories get a button background but the input foreground, so their
            // text matches the value controls instead of the button text.
            galleryCategory.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            galleryCategory.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            FontGalleryCategory.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            FontGalleryCategory.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);

            // These combo boxes get only a foreground; this method leaves their background as it
            // is, unlike the combo boxes further down that also take InputBackground.
            headerButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            inputComboBox1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            StyleFilterCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);

            FontComboBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            OptionComboBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            inputComboBox2.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            layoutComboBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            inputComboBox3.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            optionLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            inputLabel2.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            inputLabel3.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            fontLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            inputLabel4.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            groupLabel1.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            inputLabel1.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            nameLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            groupLabel2.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            groupLabel3.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            groupLabel4.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            groupLabel5.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // The split buttons in this group take InputForeground. DaySplitButton and
            // MonthSplitButton below take TextColor instead, so changing one palette role does not
            // recolour the other group.
            splitButton1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            BirthYearSplitButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            splitButton2.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            splitButton3.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);

            menuLabel1.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuLabel2.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            dateLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            // The day and month split buttons are coloured as text, while the two date split
            // buttons that follow use the input role.
            DaySplitButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            MonthSplitButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            dateSplitButton1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            dateSplitButton2.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            menuLabel3.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuLabel4.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuValue1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            menuValue2.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            menuValue3.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            menuValue4.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            menuValue5.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);

            // The home ribbon tab, HomeTab and the numbered ribbon items take TextColor, while the
            // ribbonValue entries among them take InputForeground.
            homeRibbonTab.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            ribbonItem1.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonItem2.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonItem3.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonItem4.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonItem5.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonItem6.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonItem7.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonItem8.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonItem9.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonItem10.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonItem11.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            ribbonValue1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            ribbonValue2.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            ribbonValue3.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            ribbonItem12.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            HomeTab.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // The name text box, style combo and style text use InputForeground; this method does
            // not assign their backgrounds.
            inputTextBox1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            NameTextBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            StyleCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            StyleText.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);

            galleryValue1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            galleryValue2.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            inputValue1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            inputValue2.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            // Foreground is an inherited property in WPF. Ribbon children without a local
            // Foreground pick up this brush, while controls given their own brush in this method
            // keep theirs, because a local value takes precedence over an inherited one.
            MainRibbon.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);

            // The column labels and column items are coloured as text, and columnValue and
            // ColumnComboBox as values.
            columnLabel1.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            columnLabel2.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            columnValue.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            ColumnComboBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            columnItem1.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            columnItem2.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            columnItem3.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            columnItem4.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            columnItem5.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            columnItem6.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            columnItem7.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            columnItem8.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // Each page button gets both button roles, so its colours come entirely from the
            // palette rather than from whatever its style would otherwise supply.
            pageButton3.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            pageButton3.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            pageButton2.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            pageButton2.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            pageButton1.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            pageButton1.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            pageButton4.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            pageButton4.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);

            groupLabel6.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // The content and preview grids are fixed to white whatever the palette holds.
            // Brushes.White is a shared frozen brush, so no new brush is allocated for these two
            // on each call.
            contentGrid.Background = Brushes.White;
            previewGrid.Background = Brushes.White;

            // All twenty-two menu items take TextColor. They are set one at a time, so a new menu
            // item needs its own line here.
            menuItem1.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem2.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem3.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem4.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            menuItem5.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem6.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem7.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem8.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem9.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem10.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            menuItem11.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem12.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem13.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem14.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem15.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem16.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem17.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem18.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem19.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem20.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem21.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            menuItem22.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // The page labels and section captions take TextColor and the two page values take
            // InputForeground, continuing the label-and-value split.
            pageLabel1.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            pageValue1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            pageLabel2.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            pageValue2.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            columnCaption.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            fontCaption.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            encodingCaption.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            varsCaption.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            extraCaption.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // Unlike the earlier combo and text boxes, each of these gets InputBackground as well
            // as InputForeground. Pairing the two input roles keeps their text on a background
            // chosen by the same palette.
            columnCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            columnCombo.Background = new SolidColorBrush(ChartData.ChartPalette.InputBackground);
            fontCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            fontCombo.Background = new SolidColorBrush(ChartData.ChartPalette.InputBackground);

            fontTextBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            fontTextBox.Background = new SolidColorBrush(ChartData.ChartPalette.InputBackground);
            encodingCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            encodingCombo.Background = new SolidColorBrush(ChartData.ChartPalette.InputBackground);

            encodingTextBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            encodingTextBox.Background = new SolidColorBrush(ChartData.ChartPalette.InputBackground);
            varsCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            varsCombo.Background = new SolidColorBrush(ChartData.ChartPalette.InputBackground);

            varsTextBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            varsTextBox.Background = new SolidColorBrush(ChartData.ChartPalette.InputBackground);
            extraCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            extraCombo.Background = new SolidColorBrush(ChartData.ChartPalette.InputBackground);

            // DocumentForeground is used nowhere else in the method, so the preview document's
            // text colour can be tuned without touching labels or value controls.
            previewDocument.Foreground = new SolidColorBrush(ChartData.ChartPalette.DocumentForeground);

            // The four edit buttons, and the apply and cancel buttons after them, each take both
            // button roles.
            fontEditButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            fontEditButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            encodingEditButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            encodingEditButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);

            varsEditButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            varsEditButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            extraEditButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            extraEditButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);

            contentApplyButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            contentApplyButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            contentCancelButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            contentCancelButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);

            // The six slot buttons, the offset button and both sign buttons get plain button
            // colours first. The sign-button block further down overwrites two of them, and
            // ApplySlotColors runs afterwards, so any colour that method gives these buttons takes
            // precedence over the values set here.
            SlotButton1.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            SlotButton2.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            SlotButton3.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            SlotButton4.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            SlotButton5.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            SlotButton6.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            offsetButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            firstSignButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            secondSignButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);

            // These are the backgrounds for the same nine buttons, set in the same order as the
            // foregrounds above.
            SlotButton1.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            SlotButton2.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            SlotButton3.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            SlotButton4.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            SlotButton5.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            SlotButton6.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            offsetButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            firstSignButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            secondSignButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);

            // The offset and slot labels take TextColor, like the other captions.
            offsetLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);
            slotLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            offsetLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.TextColor);

            // The offset value, its text box and the unit button take InputForeground. The unit
            // button gets no background in this method, unlike the slot and sign buttons.
            offsetValue.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            OffsetTextBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            offsetUnitButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);

            // DateOffsetSign decides which sign button looks selected: 0 highlights
            // firstSignButton, and any other value, such as 1 or -1, highlights secondSignButton.
            // Both buttons are set in each branch, so the button not chosen goes back to plain
            // colours even if an earlier call had highlighted it.
            if (DateOffsetSign == 0)
            {
                // The order inside the branch does not matter because each button gets its own
                // pair of brushes. What matters is that this block comes after the plain
                // sign-button colours set earlier, which it overrides.
                secondSignButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
                secondSignButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
                firstSignButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.SelectedButtonForeground);
                firstSignButton.Background = new SolidColorBrush(ChartData.ChartPalette.SelectedButtonBackground);
            }
            else
            {
                // Example: with DateOffsetSign equal to 1, firstSignButton ends with
                // ButtonForeground and ButtonBackground, and secondSignButton ends with
                // SelectedButtonForeground and SelectedButtonBackground.
                firstSignButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
                firstSignButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
                secondSignButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.SelectedButtonForeground);
                secondSignButton.Background = new SolidColorBrush(ChartData.ChartPalette.SelectedButtonBackground);
            }

            // The cast fits DateOffsetUnit to the byte parameter, so the unit value passes through
            // unchanged only if it lies between 0 and 255. The call comes after the slot buttons
            // were given plain colours, so whatever it assigns replaces them.
            ApplySlotColors((byte)DateOffsetUnit);
            // RebuildValueGrid runs only after every fixed control already carries a palette
            // brush, and applying the theme runs it again each time.
            RebuildValueGrid();
            // ApplyCurrentMasterColor is the last step, so any brush it assigns to a control
            // touched earlier in this method replaces the palette value set here.
            ApplyCurrentMasterColor();
        }
    }
}
