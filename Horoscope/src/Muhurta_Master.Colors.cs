/*
 * Paints the Muhurta_Master control and its named child controls with colours read from
 * GlobalState.ThemeColors. SetMuhurtaMasterColor runs through grouped assignments, each pairing a
 * kind of control (panels, labels, drop-down lists, radio buttons, check-box labels, command
 * buttons) with one foreground and background pair of theme members. It finishes by handing each
 * ColorCheckBox found directly in CheckBoxGrid to ApplyCheckBoxBrushes. All work sits in a single
 * try block, so any exception stops the remaining assignments and is reported in a message box.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Muhurta_Master.xaml
    /// </summary>
    public partial class Muhurta_Master : UserControl
    {
        /// <summary>
        /// Takes no arguments and reads the theme at call time, so it must be called again after
        /// GlobalState.ThemeColors changes. SolidColorBrush is built from a Color struct, so later
        /// edits to the theme object do not reach brushes that already exist. The XAML-named fields
        /// must already be created; if one is still null, the resulting exception goes to the
        /// handler below.
        /// </summary>
        internal void SetMuhurtaMasterColor()
        {
            // Assignments run top to bottom, so an exception partway through leaves the earlier
            // controls recoloured and the later ones with their old brushes.
            try
            {
                // The control, SettingsGrid and the sub-panels all use ScreenBackground, so they read as one
                // surface. Change them together, or mismatched patches will show between the
                // panels.
                this.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
                // Foreground and background are drawn from separate theme members, CaptionForeground and CaptionBackground, so
                // the contrast between them depends on the theme's values for that pair.
                FirstDayLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CaptionForeground);
                // FirstDayLabel is the only control in this method that takes the
                // CaptionForeground and CaptionBackground pair.
                FirstDayLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CaptionBackground);

                // Each of these six statements creates its own brush, so the panels hold separate
                // brush instances that share one colour.
                SettingsGrid.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
                CheckBoxGrid.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
                FirstPanel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
                CalendarPanel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
                FourthPanel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);
                // Any other panel added to the XAML is not covered by these lines and keeps its
                // default background until it is listed here.
                SixthPanel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.ScreenBackground);

                // Title and item labels use a different pair, TextLabelForeground on TextLabelBackground, from FirstDayLabel
                // above.
                FirstTimeLabel.Foreground = SecondTitleLabel.Foreground = FourthTitleLabel.Foreground = ItemLabel4.Foreground = ItemLabel5.Foreground = ItemLabel6.Foreground = ItemLabel7.Foreground = ItemLabel8.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextLabelForeground);
                // A chained assignment gives every label in the chain the same SolidColorBrush
                // instance, created once at the right-hand end. Changing that brush on one label
                // would therefore change all eight.
                FirstTimeLabel.Background = SecondTitleLabel.Background = FourthTitleLabel.Background = ItemLabel4.Background = ItemLabel5.Background = ItemLabel6.Background = ItemLabel7.Background = ItemLabel8.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.TextLabelBackground);

                // Every drop-down list uses the same pair, DropDownForeground on DropDownBackground: ComboBox1 to ComboBox6 here
                // and the RowCombo, AspectCombo and later ComboBox groups below. Keep these in
                // step when adding another list.
                ComboBox1.Foreground = ComboBox2.Foreground = ComboBox3.Foreground = ComboBox4.Foreground = ComboBox5.Foreground = ComboBox6.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
                // ComboBox1 to ComboBox6 share one background brush and, from the line above, one
                // foreground brush.
                ComboBox1.Background = ComboBox2.Background = ComboBox3.Background = ComboBox4.Background = ComboBox5.Background = ComboBox6.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
                // ApplyButton takes only a background here, from DropDownBackground rather than a
                // command-button member. Its foreground is never set in this method, so it keeps
                // whatever it already had.
                ApplyButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
                // Every radio button in this chain, covering the Direction, Direction8,
                // FirstPanel, Calendar and Option groups, shares one EntryForeground brush. The
                // out-of-order Direction8Radio9 and Direction8Radio8 make no difference, because
                // every target gets the same value.
                DirectionRadio1.Foreground = DirectionRadio2.Foreground = DirectionRadio3.Foreground = DirectionRadio4.Foreground = DirectionRadio5.Foreground = Direction8Radio1.Foreground = Direction8Radio2.Foreground = Direction8Radio3.Foreground = Direction8Radio4.Foreground = Direction8Radio5.Foreground = Direction8Radio6.Foreground
                                                                                                                     = Direction8Radio7.Foreground = Direction8Radio9.Foreground = Direction8Radio8.Foreground = FirstPanelRadioA.Foreground = FirstPanelRadioB.Foreground = FirstPanelRadioC.Foreground = CalendarRadio1.Foreground = CalendarRadio2.Foreground = OptionRadioA.Foreground = OptionRadioB.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                // Mirrors the chain above, with one shared EntryBackground brush for the same
                // twenty-one radio buttons.
                DirectionRadio1.Background = DirectionRadio2.Background = DirectionRadio3.Background = DirectionRadio4.Background = DirectionRadio5.Background = Direction8Radio1.Background = Direction8Radio2.Background = Direction8Radio3.Background = Direction8Radio4.Background = Direction8Radio5.Background = Direction8Radio6.Background
                                                                                                                            = Direction8Radio7.Background = Direction8Radio9.Background = Direction8Radio8.Background = FirstPanelRadioA.Background = FirstPanelRadioB.Background = FirstPanelRadioC.Background = CalendarRadio1.Background = CalendarRadio2.Background = OptionRadioA.Background = OptionRadioB.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.EntryBackground);

                // The action buttons use their own pair, CommandButtonForeground on CommandButtonBackground, separate from ApplyButton.
                ActionButton1.Background = ActionButton2.Background = ActionButton3.Background = ActionButton4.Background = ActionButton5.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonBackground);
                // Background is set before foreground for these buttons, the opposite of most
                // groups. The order has no effect because the two properties are independent.
                ActionButton1.Foreground = ActionButton2.Foreground = ActionButton3.Foreground = ActionButton4.Foreground = ActionButton5.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.CommandButtonForeground);

                // ColorCheck1 to ColorCheck10 are coloured through their BoxLabel member rather than
                // the control itself. Any ColorCheck control left out of this chain and of
                // CheckBoxGrid keeps its previous colours.
                FifthPanelRadioA.Foreground = FifthPanelRadioB.Foreground = FifthPanelRadioC.Foreground = FifthPanelRadioD.Foreground = FifthPanelRadioE.Foreground = FifthPanelRadioF.Foreground = FifthPanelRadioG.Foreground = FifthPanelRadioH.Foreground = ColorCheck1.BoxLabel.Foreground = ColorCheck2.BoxLabel.Foreground
                                                                                                                                    = HoraRadio01.Foreground = HoraRadio02.Foreground = HoraRadio03.Foreground = HoraRadio04.Foreground = HoraRadio09.Foreground = HoraRadio10.Foreground = HoraRadio11.Foreground = HoraRadio12.Foreground
                                                                                                                                    = HoraRadio05.Foreground = HoraRadio06.Foreground = HoraRadio07.Foreground = HoraRadio08.Foreground = HoraRadio13.Foreground = HoraRadio14.Foreground = HoraRadio15.Foreground = HoraRadio16.Foreground
                                                                                                                                    = ColorCheck3.BoxLabel.Foreground = ColorCheck4.BoxLabel.Foreground
                                                                                                                                    = ColorCheck5.BoxLabel.Foreground = ColorCheck6.BoxLabel.Foreground = ColorCheck7.BoxLabel.Foreground = ColorCheck8.BoxLabel.Foreground = ColorCheck9.BoxLabel.Foreground = ColorCheck10.BoxLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.EntryForeground);

                // Same targets as the foreground chain above, in the same order, so each
                // FifthPanel radio, Hora radio and ColorCheck label ends up with an
                // EntryBackground brush. That brush may still be replaced by the
                // ApplyCheckBoxBrushes pass at the end.
                FifthPanelRadioA.Background = FifthPanelRadioB.Background = FifthPanelRadioC.Background = FifthPanelRadioD.Background = FifthPanelRadioE.Background = FifthPanelRadioF.Background = FifthPanelRadioG.Background = FifthPanelRadioH.Background = ColorCheck1.BoxLabel.Background = ColorCheck2.BoxLabel.Background
                                                                                                                                    = HoraRadio01.Background = HoraRadio02.Background = HoraRadio03.Background = HoraRadio04.Background = HoraRadio09.Background = HoraRadio10.Background = HoraRadio11.Background = HoraRadio12.Background
                                                                                                                                    = HoraRadio05.Background = HoraRadio06.Background = HoraRadio07.Background = HoraRadio08.Background = HoraRadio13.Background = HoraRadio14.Background = HoraRadio15.Background = HoraRadio16.Background
                                                                                                                                    = ColorCheck3.BoxLabel.Background = ColorCheck4.BoxLabel.Background
                                                                                                                                    = ColorCheck5.BoxLabel.Background = ColorCheck6.BoxLabel.Background = ColorCheck7.BoxLabel.Background = ColorCheck8.BoxLabel.Background = ColorCheck9.BoxLabel.Background = ColorCheck10.BoxLabel.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.EntryBackground);

                // The RowCombo lists use the drop-down colours but get a new brush instance,
                // separate from the one shared by ComboBox1 to ComboBox6.
                RowCombo01.Background = RowCombo02.Background = RowCombo03.Background = RowCombo04.Background = RowCombo05.Background = RowCombo06.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
                // The foreground here is set after the background, the reverse of the ComboBox
                // lines above, with the same result.
                RowCombo01.Foreground = RowCombo02.Foreground = RowCombo03.Foreground = RowCombo04.Foreground = RowCombo05.Foreground = RowCombo06.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

                // AspectCombo02 comes last in the chain, but since every target receives the same
                // brush the order does not matter.
                AspectCombo01.Foreground = AspectCombo03.Foreground = AspectCombo04.Foreground = AspectCombo05.Foreground = AspectCombo06.Foreground = AspectCombo02.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);
                // Background chain for the same six AspectCombo lists, in the same order as the
                // foreground chain above.
                AspectCombo01.Background = AspectCombo03.Background = AspectCombo04.Background = AspectCombo05.Background = AspectCombo06.Background = AspectCombo02.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);


                // Only these six lists are coloured here, numbered in steps of three from 7 to 22.
                // A list with any other number needs to be added to both this line and the next.
                ComboBox7.Background = ComboBox10.Background = ComboBox13.Background = ComboBox16.Background = ComboBox19.Background = ComboBox22.Background = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownBackground);
                // Foreground for the same six lists, again as one shared DropDownForeground brush.
                ComboBox7.Foreground = ComboBox10.Foreground = ComboBox13.Foreground = ComboBox16.Foreground = ComboBox19.Foreground = ComboBox22.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.ThemeColors.DropDownForeground);

                // OfType looks only at the direct Children of CheckBoxGrid, so a ColorCheckBox
                // nested inside another container in the grid is skipped. ToList takes a snapshot,
                // so ForEach walks a fixed list in the grid's child order.
                List<ColorCheckBox> chk = CheckBoxGrid.Children.OfType<ColorCheckBox>().ToList();
                // This runs last, so whatever ApplyCheckBoxBrushes sets overrides the BoxLabel brushes
                // assigned above for any ColorCheckBox that sits directly in CheckBoxGrid. If this
                // step is moved earlier, those earlier assignments win instead.
                chk.ForEach(ApplyCheckBoxBrushes);

            }
            catch (Exception ex)
            {
                // Shows the exception message followed by the name of the method that StackFrame
                // reports for the current frame. Execution then returns normally, and any
                // assignments not yet reached stay unapplied.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }

        }
    }
}
