using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window, IComponentConnector
    {
        /// <summary>
        /// Recolours the whole window from GlobalState.ThemeColors. Every property gets its own new
        /// SolidColorBrush, so no two controls share a brush instance. Run it again after the
        /// palette changes, because controls keep whatever brush they were last given.
        /// </summary>
        void ApplyThemeColors()
        {
            // Every item in each tab control is cast to TabItem. An item of any other type throws
            // InvalidCastException and stops the rest of the recolouring. An empty Items
            // collection skips the loop and only the control itself is recoloured.
            for (int i = 0; i < ChartTabControl.Items.Count; i++)
            {
                ((TabItem)ChartTabControl.Items[i]).Background = new SolidColorBrush(GlobalState.ThemeColors.PanelBackground);
                ((TabItem)ChartTabControl.Items[i]).Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            }
            // The tab items were recoloured above, and the control's own background and text
            // colour are set here as well. This covers the area that no tab item occupies.
            ChartTabControl.Background = new SolidColorBrush(GlobalState.ThemeColors.PanelBackground);
            ChartTabControl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            for (int i = 0; i < GraphTabs.Items.Count; i++)
            {
                ((TabItem)GraphTabs.Items[i]).Background = new SolidColorBrush(GlobalState.ThemeColors.PanelBackground);
                ((TabItem)GraphTabs.Items[i]).Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            }
            GraphTabs.Background = new SolidColorBrush(GlobalState.ThemeColors.PanelBackground);
            GraphTabs.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            for (int i = 0; i < SecondaryTabControl.Items.Count; i++)
            {
                ((TabItem)SecondaryTabControl.Items[i]).Background = new SolidColorBrush(GlobalState.ThemeColors.PanelBackground);
                ((TabItem)SecondaryTabControl.Items[i]).Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            }
            SecondaryTabControl.Background = new SolidColorBrush(GlobalState.ThemeColors.PanelBackground);
            SecondaryTabControl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            for (int i = 0; i < TertiaryTabControl.Items.Count; i++)
            {
                ((TabItem)TertiaryTabControl.Items[i]).Background = new SolidColorBrush(GlobalState.ThemeColors.PanelBackground);
                ((TabItem)TertiaryTabControl.Items[i]).Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            }
            TertiaryTabControl.Background = new SolidColorBrush(GlobalState.ThemeColors.PanelBackground);
            TertiaryTabControl.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            // Ribbon tool buttons use the button pair from the palette, not the text pair that
            // plain labels use.
            toolButton1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            toolButton2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);

            toolButton1.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            toolButton2.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);

            FontSizeButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonTab1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonTab2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonTab4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonTab3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            // Editable or selectable ribbon parts take InputForeground, and static captions take
            // TextColor. Follow the same split when adding a control.
            fontSizeGallery.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingLabel1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            settingLabel2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel5.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel6.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel7.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel8.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel9.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel10.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel11.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel12.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel13.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel14.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            settingLabel15.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            settingValue15.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingLabel16.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            AyanamsaSplitButtonMain.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            AyanamsaSplitButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            AyanamsaSplitButtonSecondary.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue14.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue17.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue5.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue7.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue18.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue8.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);

            settingValue1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue9.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue10.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue19.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue11.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue12.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue6.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            settingValue2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);

            fontGalleryLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            fontGallery.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);

            headerButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            // The ribbon background uses InputBackground, while the header panel below it uses
            // PanelBackground.
            MainRibbon.Background = new SolidColorBrush(GlobalState.ThemeColors.InputBackground);

            headerPanel.Background = new SolidColorBrush(GlobalState.ThemeColors.PanelBackground);
            headerTitle.Foreground = new SolidColorBrush(GlobalState.ThemeColors.HeaderTextColor);

            galleryCategory.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            galleryCategory.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            FontGalleryCategory.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            FontGalleryCategory.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);

            headerButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            inputComboBox1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            StyleFilterCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);

            FontComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            OptionComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            inputComboBox2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            layoutComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            inputComboBox3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            optionLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            inputLabel2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            inputLabel3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            fontLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            inputLabel4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            groupLabel1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            inputLabel1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            nameLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            groupLabel2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            groupLabel3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            groupLabel4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            groupLabel5.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            splitButton1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            BirthYearSplitButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            splitButton2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            splitButton3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);

            menuLabel1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuLabel2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            dateLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            // The day and month split buttons take TextColor, unlike the other split buttons,
            // which take InputForeground.
            DaySplitButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            MonthSplitButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            dateSplitButton1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            dateSplitButton2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            menuLabel3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuLabel4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuValue1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            menuValue2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            menuValue3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            menuValue4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            menuValue5.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);

            homeRibbonTab.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            ribbonItem1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonItem2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonItem3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonItem4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonItem5.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonItem6.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonItem7.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonItem8.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonItem9.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonItem10.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonItem11.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            ribbonValue1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            ribbonValue2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            ribbonValue3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            ribbonItem12.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            HomeTab.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            inputTextBox1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            NameTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            StyleCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            StyleText.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);

            galleryValue1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            galleryValue2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            inputValue1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            inputValue2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            // The ribbon foreground is assigned after many of its child items. Each of those
            // children has its own Foreground set here, so a child keeps its own value rather than
            // the ribbon's.
            MainRibbon.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);

            columnLabel1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            columnLabel2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            columnValue.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            ColumnComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            columnItem1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            columnItem2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            columnItem3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            columnItem4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            columnItem5.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            columnItem6.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            columnItem7.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            columnItem8.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            pageButton3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            pageButton3.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            pageButton2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            pageButton2.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            pageButton1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            pageButton1.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            pageButton4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            pageButton4.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);

            groupLabel6.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            // These two grids are set to white whatever the theme is, so the preview area stays
            // white in every palette.
            contentGrid.Background = Brushes.White;
            previewGrid.Background = Brushes.White;

            menuItem1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            menuItem5.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem6.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem7.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem8.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem9.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem10.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            menuItem11.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem12.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem13.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem14.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem15.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem16.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem17.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem18.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem19.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem20.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem21.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            menuItem22.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            pageLabel1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            pageValue1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            pageLabel2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            pageValue2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            columnCaption.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            fontCaption.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            encodingCaption.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            varsCaption.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            extraCaption.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            columnCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            columnCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.InputBackground);
            fontCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            fontCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.InputBackground);

            fontTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            fontTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.InputBackground);
            encodingCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            encodingCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.InputBackground);

            encodingTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            encodingTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.InputBackground);
            varsCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            varsCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.InputBackground);

            varsTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            varsTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.InputBackground);
            extraCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            extraCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.InputBackground);

            // The preview document uses its own DocumentForeground colour, separate from the
            // window's text and input colours.
            previewDocument.Foreground = new SolidColorBrush(GlobalState.ThemeColors.DocumentForeground);

            fontEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            fontEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            encodingEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            encodingEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);

            varsEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            varsEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            extraEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            extraEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);

            contentApplyButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            contentApplyButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            contentCancelButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            contentCancelButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);

            SlotButton1.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            SlotButton2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            SlotButton3.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            SlotButton4.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            SlotButton5.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            SlotButton6.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            // The offset button and both sign buttons get the plain button colours here first. The
            // sign buttons are then overridden further down to show which one is selected.
            offsetButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            firstSignButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
            secondSignButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);

            SlotButton1.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            SlotButton2.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            SlotButton3.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            SlotButton4.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            SlotButton5.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            SlotButton6.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            offsetButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            firstSignButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
            secondSignButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);

            offsetLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);
            slotLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            offsetLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.TextColor);

            offsetValue.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            OffsetTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);
            offsetUnitButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.InputForeground);

            // This block must stay after the general button pass above. Moving it earlier would
            // let that pass overwrite the selection highlight. A DateOffsetSign of 0 highlights
            // firstSignButton, and any other value highlights secondSignButton. Exactly one of the
            // two is always shown as selected.
            if (DateOffsetSign == 0)
            {
                secondSignButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                secondSignButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                firstSignButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.SelectedButtonForeground);
                firstSignButton.Background = new SolidColorBrush(GlobalState.ThemeColors.SelectedButtonBackground);
            }
            else
            {
                firstSignButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ButtonForeground);
                firstSignButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ButtonBackground);
                secondSignButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.SelectedButtonForeground);
                secondSignButton.Background = new SolidColorBrush(GlobalState.ThemeColors.SelectedButtonBackground);
            }

            // These three calls run last so that they can set colours of their own on top of the
            // ones assigned above. The cast to byte keeps only the low eight bits of
            // DateOffsetUnit. For example, a value of 257 would be passed as 1.
            ApplySlotColors((byte)DateOffsetUnit);
            // The value grid is rebuilt after the palette colours are applied, so any cells it
            // creates are made while the current palette is in effect.
            RebuildValueGrid();
            // The master colour is applied last, so anything it sets takes precedence over the
            // palette colours assigned earlier in this method.
            ApplyCurrentMasterColor();
        }
    }
}
